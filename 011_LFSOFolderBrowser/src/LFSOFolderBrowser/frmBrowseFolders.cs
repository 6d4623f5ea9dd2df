/*
 * Lets the user pick a folder from the repository in ModuleLFFolderBrowser.gLFDatabase by browsing
 * a tree that loads one level at a time. On Load the captions come from resources chosen by
 * Language, and then LoadFolders builds the tinted icon set, adds the root node with its first
 * level of subfolders, and expands the tree down to gstrInitialPath. GetSubFolders turns an entry
 * listing into child nodes. A folder that has subfolders of its own gets a placeholder child, and
 * tvwFolders_BeforeExpand swaps that placeholder for the real children. OK writes the chosen path
 * to gstrSelFolder, and the Closing handler clears it on any other way out. iconGen must be built
 * by LoadFolders before GetSubFolders runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LFSO120Lib;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace LFSOFolderBrowser
{
    internal partial class frmBrowseFolders
    {
        [System.Diagnostics.DebuggerNonUserCode()]
        public frmBrowseFolders()
        {
            // The Load and Closing handlers are attached here, while InitializeComponent wires the
            // tree and button handlers through the designer property setters.
            Closing += frmBrowseFolders_Closing;
            Load += frmBrowseFolders_Load;
            InitializeComponent();
            // LanguageISOToLanguage would fail on a null string, so a null setting leaves Language
            // null, and the resource keys then carry no prefix.
            Language = ModuleLFFolderBrowser.gstrLanguage == null ? null : LanguageISOToLanguage(ModuleLFFolderBrowser.gstrLanguage);
        }

        /// <summary>
        /// Key of the first image in imlSmallStaticIcons, also used as the image key of the
        /// placeholder child nodes.
        /// </summary>
        private const string ICON_CLOSEDFOLDER = "Folder.gif";
        /// <summary>
        /// Created by LoadFolders; GetSubFolders reads icon indexes from it, so no subfolder can be
        /// loaded before LoadFolders has run.
        /// </summary>
        private IconGenerator iconGen;
        /// <summary>
        /// Prefix put before resource names in frmBrowseFolders_Load; null means the unprefixed
        /// strings are used.
        /// </summary>
        private string Language;
        /// <summary>
        /// Win32 colour integers, turned into Color values by ColorTranslator.FromWin32.
        /// </summary>
        private const int Color_lightgreen = 11665329;
        private const int Color_lightyellow = 11665407;
        private const int Color_lightRed = 11645439;
        private const int Color_pink = 16757247;
        private const int Color_lavendar = 16757169;
        private const int Color_lightBlue = 16777137;
        private const int Color_White = 16777215;
        private const int Color_olive = 46009;
        private const int Color_lightOlive = 11588294;
        private const int Color_tan = 9428471;
        private const int Color_lightOrange = 9026297;
        private const int Color_blue = 15251357;
        private const int Color_grey = 12566463;
        private const int Color_green = 8035122;
        private const int Color_brown = 3185095;
        private const int Color_Orange = 877282;
        private const int Color_purple = 7029907;
        private const int Color_steelGrey = 9730411;
        private const int Color_darkgrey = 7303023;
        private const int Color_DarkGreen = 2854710;
        private const int Color_DarkOlive = 4557687;
        private const int Color_Red = 2431681;
        private const int Color_DarkPurple = 10698588;
        private const int Color_DarkBLue = 10836008;
        private const int Color_SuperDarkGrey = 5197647;
        private const int Color_Unspecified = 0;

        // List of standard color pool.
        private static readonly int[] ColorList = new[] { Color_lightgreen, Color_lightyellow, Color_lightRed, Color_pink, Color_lavendar, Color_lightBlue, Color_White, Color_olive, Color_lightOlive, Color_tan, Color_lightOrange, Color_blue, Color_grey, Color_green, Color_brown, Color_Orange, Color_purple, Color_steelGrey, Color_darkgrey, Color_DarkGreen, Color_DarkOlive, Color_Red, Color_DarkPurple, Color_DarkBLue, Color_SuperDarkGrey, Color_Unspecified };

        /// <summary>
        /// Matches by case-sensitive prefix, so "de-AT" gives "deu", but "zh-Hant" or "pt-PT" fall
        /// through to "eng"; the Chinese and Brazilian checks need the full lowercase tag.
        /// </summary>
        public string LanguageISOToLanguage(string strLanguageISO)
        {
            // Maps the language settings of the user interface to the language codes of the resources.
            string strLanguageOut;
            if (strLanguageISO.StartsWith("ar"))
            {
                strLanguageOut = "ara";
            }
            else if (strLanguageISO.StartsWith("de"))
            {
                strLanguageOut = "deu";
            }
            else if (strLanguageISO.StartsWith("es"))
            {
                strLanguageOut = "esp";
            }
            else if (strLanguageISO.StartsWith("zh-hant"))
            {
                strLanguageOut = "cht";
            }
            else if (strLanguageISO.StartsWith("zh-hans"))
            {
                strLanguageOut = "chs";
            }
            else if (strLanguageISO.StartsWith("fr"))
            {
                strLanguageOut = "fra";
            }
            else if (strLanguageISO.StartsWith("he"))
            {
                strLanguageOut = "heb";
            }
            else if (strLanguageISO.StartsWith("it"))
            {
                strLanguageOut = "ita";
            }
            else if (strLanguageISO.StartsWith("ja"))
            {
                strLanguageOut = "jpn";
            }
            else if (strLanguageISO.StartsWith("pt-br"))
            {
                strLanguageOut = "ptb";
            }
            else if (strLanguageISO.StartsWith("ru"))
            {
                strLanguageOut = "rus";
            }
            else if (strLanguageISO.StartsWith("ko"))
            {
                strLanguageOut = "kor";
            }
            else if (strLanguageISO.StartsWith("vi"))
            {
                strLanguageOut = "vnm";
            }
            else if (strLanguageISO.StartsWith("th"))
            {
                strLanguageOut = "tha";
            }
            else if (strLanguageISO.StartsWith("tr"))
            {
                strLanguageOut = "trk";
            }
            else
            {
                strLanguageOut = "eng";
            }
            return strLanguageOut;
        }

        // Returns the Subfolders of a folder in a tree structure
        private void GetSubFolders(ref TreeNode ParentNode, ref bool CheckChildren)
        {

            ILFEntry Folder;
            LFEntryListing collFolders;
            string strEntryName;
            TreeNode NewNode;

            // create the filter template
            LFEntryListingParams FilterTemplate;
            // The listing-parameters object is created from this CLSID through COM rather than
            // with new.
            const string CLSID_LFENTRYLISTINGPARAMS = "1FD52A10-0E62-4C70-ACE8-7F06920F8393";
            // variables for entry coloring

            bool bHasShortcut;
            // Win32 template colour read from the listing; 0 (Color_Unspecified) means no tint.
            int nParentColor;
            IconGenerator.IconEntryType iconType;
            IconGenerator.IconOverlays IconOverlays;
            Color clrNodeColor;
            // Set only when this call switched the cursor itself, so a nested call never resets
            // the cursor its caller set.
            bool bCursorChanged = false;
            try
            {
                if (Cursor != Cursors.WaitCursor)
                {
                    bCursorChanged = true;
                    Cursor = Cursors.WaitCursor;
                }

                // Folder variable holds the folder for which the subfolder should be retrieved
                Folder = (ILFEntry)ModuleLFFolderBrowser.gLFDatabase.GetEntryByID(Conversions.ToInteger(ParentNode.Tag));

                if (Folder.EntryType == Entry_Type.ENTRY_TYPE_SHORTCUT)
                {
                    // A shortcut is followed to its target so that the target's subfolders are
                    // listed.
                    Folder = (ILFEntry)((LFShortcut)Folder).EntryReferenced;
                }
                {
                    LFFolder withBlock = (LFFolder)Folder;

                    int l;
                    TreeNodeCollection ChildNodes = ParentNode.Nodes;
                    var argType = Type.GetTypeFromCLSID(new Guid(CLSID_LFENTRYLISTINGPARAMS));
                    FilterTemplate = (LFEntryListingParams)Activator.CreateInstance(argType);
                    // These columns are what the loop below reads for every row.
                    FilterTemplate.AddStandardColumn(Column_Type.COLUMN_TYPE_DISPLAYNAME);
                    FilterTemplate.AddStandardColumn(Column_Type.COLUMN_TYPE_FLAGS);
                    FilterTemplate.AddStandardColumn(Column_Type.COLUMN_TYPE_LINKTO);
                    FilterTemplate.AddStandardColumn(Column_Type.COLUMN_TYPE_HASCHILDFOLDERS);
                    FilterTemplate.AddStandardColumn(Column_Type.COLUMN_TYPE_TEMPLATE_COLOR);
                    FilterTemplate.IncludeShortcuts = true;
                    FilterTemplate.TocTypeFilter = Entry_Filter.ENTRY_FILTER_FOLDERS;
                    // Rows are read in blocks of 500, and the loop preloads each following block
                    // itself.
                    collFolders = withBlock.GetEntryListing(FilterTemplate, 500);

                    // extract all folders within the folders
                    int j = collFolders.RowCount;
                    // Listing rows are numbered from 1 up to RowCount.
                    for (l = 1; l <= j; l++)
                    {
                        // Preloads 500 rows starting at row 500, 1000 and so on; a listing with
                        // 1200 rows triggers preloads at 500 and 1000.
                        if (l % 500 == 0)
                        {
                            collFolders.PreloadData(l, 500);
                        }

                        // Set the appearance of the node in the tree
                        bHasShortcut = !Information.IsDBNull(collFolders[l, Column_Type.COLUMN_TYPE_LINKTO]);
                        int nFlags = Conversions.ToInteger(collFolders[l, Column_Type.COLUMN_TYPE_FLAGS]);

                        // Flag bit 64 wins over bit 128, so a row with both bits set gets the
                        // RecordFolder icon.
                        if ((nFlags & 64) == 64)
                        {
                            iconType = IconGenerator.IconEntryType.RecordFolder;
                        }
                        else if ((nFlags & 128) == 128)
                        {
                            iconType = IconGenerator.IconEntryType.RecordSeries;
                        }
                        else
                        {
                            iconType = IconGenerator.IconEntryType.Folder;
                        }

                        IconOverlays = IconGenerator.IconOverlays.None;
                        if (bHasShortcut)
                        {
                            IconOverlays |= IconGenerator.IconOverlays.Shortcut;
                        }

                        // Black stands for an untinted icon and is kept when the colour column is
                        // null or 0.
                        clrNodeColor = Color.Black;
                        if (!Information.IsDBNull(collFolders[l, Column_Type.COLUMN_TYPE_TEMPLATE_COLOR]))
                        {
                            nParentColor = Conversions.ToInteger(collFolders[l, Column_Type.COLUMN_TYPE_TEMPLATE_COLOR]);
                            if (nParentColor != Color_Unspecified)
                            {
                                clrNodeColor = ColorTranslator.FromWin32(nParentColor);
                            }
                        }

                        // The closed icon shows normally and the opened one when the node is
                        // selected; both are the nearest match iconGen has for this type, colour
                        // and overlay.
                        int nIconIndex = iconGen.GetNearestIconIndex(
                           iconType,
                           IconGenerator.IconNodeState.Closed,
                           clrNodeColor,
                           IconOverlays
                        );
                        int nSelectedIconIndex = iconGen.GetNearestIconIndex(
                           iconType,
                           IconGenerator.IconNodeState.Opened,
                           clrNodeColor,
                           IconOverlays
                        );
                        strEntryName = collFolders.get_DatumByColTypeAsString(l, Column_Type.COLUMN_TYPE_DISPLAYNAME);

                        // The entry ID serves as both the node key and the Tag, and GetEntryByID
                        // later reads it back from the Tag.
                        string key = collFolders[l, Column_Type.COLUMN_TYPE_ID].ToString();
                        NewNode = ChildNodes.Add(key, strEntryName, nIconIndex);

                        NewNode.SelectedImageIndex = nSelectedIconIndex;
                        NewNode.Tag = key;


                        // check for subfolders
                        // This little bit is extremly HEAVY on loading time.
                        // Subfolder wil only created at the expand event
                        if (CheckChildren & !bHasShortcut)
                        {
                            // assume no subfolders
                            bool Hassubfolder = false;
                            // With CheckChildren set, the next level is loaded right away; the
                            // recursive call passes false, so loading goes only one level deeper.
                            // Shortcut nodes are never loaded this way.
                            GetSubFolders(ref NewNode, ref Hassubfolder);
                        }
                        else if (!bHasShortcut && Conversions.ToBoolean(collFolders[l, Column_Type.COLUMN_TYPE_HASCHILDFOLDERS]))
                        {
                            // if it has subfolders, it must have a child node
                            // so subsequent retrievals of subfolders from this node
                            // can return the correct value for GetNodeCount

                            TreeNode Dummy = NewNode.Nodes.Add("", "", ICON_CLOSEDFOLDER);
                            // Tag "0" marks the placeholder; tvwFolders_BeforeExpand looks for a
                            // single child with Tag 0 to know this node's real children are not
                            // loaded yet.
                            Dummy.Tag = Conversions.ToString(0);
                            Dummy.Collapse();
                        }
                        NewNode.Collapse();
                    }
                }

                // cleanup
                collFolders.Dispose();
                // Restores the cursor only if this call changed it.
                if (bCursorChanged)
                {
                    Cursor = Cursors.Default;
                }
            }
            catch (Exception exc)
            {
                // Errors are shown and then swallowed, so callers go on with whatever nodes were
                // added before the failure.
                Interaction.MsgBox(exc.Message);
                if (bCursorChanged)
                {
                    Cursor = Cursors.Default;
                }
                ProjectData.ClearProjectError();
            }
        }


        /// <summary>
        /// Squared distance between the hue, saturation and lightness parts, with no square root,
        /// which still ranks candidates the same way. With differences of 3, 0 and 4 the result is
        /// 9 + 0 + 16 = 25.
        /// </summary>
        private double GetHSLDistance(ref RGBHSL.HSL first, ref RGBHSL.HSL second)
        {
            double distance = 0;
            distance = Math.Pow(first.H - second.H, 2) + Math.Pow(first.L - second.L, 2) + Math.Pow(first.S - second.S, 2);
            return distance;
        }
        /// <summary>
        /// Replaces nFolderColor with the collection entry closest in HSL. The Collection is
        /// indexed from 1, a tie keeps the earlier entry because the test is strict, and an empty
        /// collection leaves nFolderColor unchanged.
        /// </summary>
        private void GetNearestCommonColor(ref int nFolderColor, Collection collCommonColor)
        {
            var rgb_entry = ColorTranslator.FromWin32(nFolderColor);
            var hsl_entry = RGBHSL.RGB_to_HSL(rgb_entry);
            double dist_nContinue = double.MaxValue;
            int count = collCommonColor.Count;
            for (int i = 1, loopTo = count; i <= loopTo; i++)
            {
                var hsl_otherEntry = RGBHSL.RGB_to_HSL(ColorTranslator.FromWin32(Conversions.ToInteger(collCommonColor[i])));
                double new_dist = GetHSLDistance(ref hsl_entry, ref hsl_otherEntry);
                if (dist_nContinue > new_dist)
                {
                    dist_nContinue = new_dist;
                    nFolderColor = Conversions.ToInteger(collCommonColor[i]);
                }
            }
        }
        private void frmBrowseFolders_Load(object eventSender, EventArgs eventArgs)
        {
            // With Language "deu" the key is "deustr101"; with Language null, C# concatenation
            // gives plain "str101".
            Text = My.Resources.Resources.ResourceManager.GetString(Language + "str101");
            Label1.Text = My.Resources.Resources.ResourceManager.GetString(Language + "str103");
            cmdOK.Text = My.Resources.Resources.ResourceManager.GetString(Language + "str104");
            cmdCancel.Text = My.Resources.Resources.ResourceManager.GetString(Language + "str105");

            // if language file does not fit to ui language of user, than switch back to eng.
            if ((Text ?? "") == "" | (Label1.Text ?? "") == "" | (cmdOK.Text ?? "") == "" | (cmdCancel.Text ?? "") == "")
            {
                // If even one of the four captions is missing for the prefix, all four switch to
                // the unprefixed strings and Language is cleared, so the captions never mix two
                // languages.
                Language = null;
                Text = My.Resources.Resources.ResourceManager.GetString("str101");
                Label1.Text = My.Resources.Resources.ResourceManager.GetString("str103");
                cmdOK.Text = My.Resources.Resources.ResourceManager.GetString("str104");
                cmdCancel.Text = My.Resources.Resources.ResourceManager.GetString("str105");
            }

            LoadFolders();
        }

        // Builds the tree's icons, adds the repository's root folder with its subfolders and opens
        // the tree down to the initial path, which may start with the repository name.
        private void LoadFolders()
        {
            iconGen = new IconGenerator();
            var entryTypes = new[] { IconGenerator.IconEntryType.Folder, IconGenerator.IconEntryType.RecordFolder, IconGenerator.IconEntryType.RecordSeries };
            foreach (var entryType in entryTypes)
            {
                foreach (IconGenerator.IconNodeState nodeState in Enum.GetValues(typeof(IconGenerator.IconNodeState)))
                {
                    // The enum name plus ".gif" gives keys such as "RecordFolder.gif", which match
                    // the names set in imlSmallStaticIcons. Each node state gets the same colour
                    // and greyscale bitmaps.
                    iconGen.set_ObnevioIcon(entryType, nodeState, (Bitmap)imlSmallStaticIcons.Images[entryType + ".gif"]);
                    iconGen[entryType, nodeState] = (Bitmap)imlSmallStaticIcons.Images[entryType + "Greyscale.gif"];
                }
            }
            iconGen.set_DefaultOverlay(IconGenerator.IconOverlays.Shortcut, (Bitmap)imlSmallStaticIcons.Images["Shortcut.bmp"]);
            // Color_Unspecified stands for the untinted icons, which MakeIcon gives for Color.Black.
            iconGen.DefaultColors = Array.ConvertAll(ColorList, c => c == Color_Unspecified ? Color.Black : ColorTranslator.FromWin32(c));
            var dynamicIcons = imlSmallDynamicIcons;
            // Fills the dynamic list with the generated icons, and the tree then uses whatever
            // list comes back through the ref.
            iconGen.AddToIconList(ref dynamicIcons);
            tvwFolders.ImageList = dynamicIcons;

            LFDatabase database = ModuleLFFolderBrowser.gLFDatabase;
            string rootId = Conversions.ToString(database.RootFolder.ID);
            TreeNode root = tvwFolders.Nodes.Add(rootId, database.Name, iconGen.GetNearestIconIndex(IconGenerator.IconEntryType.Folder, IconGenerator.IconNodeState.Closed, Color.Black, IconGenerator.IconOverlays.None));
            root.SelectedImageIndex = iconGen.GetNearestIconIndex(IconGenerator.IconEntryType.Folder, IconGenerator.IconNodeState.Opened, Color.Black, IconGenerator.IconOverlays.None);
            root.Tag = rootId;
            bool checkChildren = false;
            // Passing false loads only the root's direct children; a child with subfolders of its
            // own gets a placeholder.
            GetSubFolders(ref root, ref checkChildren);
            root.Expand();

            TreeNode selected = root;
            // Walks the initial path one backslash-separated name at a time, ignoring case. For
            // "Repo\A\B" in repository "Repo", "Repo" is skipped at the root, then A and B are
            // matched and expanded. An unmatched name stops the walk, and the deepest match is
            // selected.
            foreach (string name in (ModuleLFFolderBrowser.gstrInitialPath ?? "").Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries))
            {
                TreeNode child = selected.Nodes.Cast<TreeNode>().FirstOrDefault(n => string.Equals(n.Text, name, StringComparison.OrdinalIgnoreCase));
                // A root child that has the repository's name is matched before this skip is
                // tried.
                if (child == null && selected == root && string.Equals(name, database.Name, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                if (child == null)
                {
                    break;
                }
                selected = child;
                // Expanding raises BeforeExpand, which replaces the placeholder, so the next name
                // is matched against real children.
                selected.Expand();
            }
            tvwFolders.SelectedNode = selected;
        }

        // The chosen folder's repository path, after the repository name when gPrefixRepository is set.
        private void cmdOK_Click(object eventSender, EventArgs eventArgs)
        {
            if (tvwFolders.SelectedNode == null)
            {
                // With nothing selected the click does nothing and the dialog stays open.
                return;
            }
            var folder = (ILFEntry)ModuleLFFolderBrowser.gLFDatabase.GetEntryByID(Conversions.ToInteger(tvwFolders.SelectedNode.Tag));
            // FullPath is used as the repository returns it, with the repository name put in front
            // only when gPrefixRepository is set.
            ModuleLFFolderBrowser.gstrSelFolder = (ModuleLFFolderBrowser.gPrefixRepository ? ModuleLFFolderBrowser.gLFDatabase.Name : "") + folder.FullPath;
            // DialogResult is set before Close so the Closing handler keeps gstrSelFolder.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void cmdCancel_Click(object eventSender, EventArgs eventArgs)
        {
            // Closing then sees a result other than OK and clears the selection.
            Close();
        }

        // Closing the dialog any way but OK leaves no folder chosen.
        private void frmBrowseFolders_Closing(object eventSender, CancelEventArgs eventArgs)
        {
            // This also covers the window's close box and the close after an expand error.
            if (DialogResult != DialogResult.OK)
            {
                ModuleLFFolderBrowser.gstrSelFolder = "";
            }
        }

        private void tvwFolders_BeforeExpand(object eventSender, TreeViewCancelEventArgs eventArgs)
        {
            {
                var withBlock = eventArgs.Node;
                bool bCursorChanged = false;
                try
                {
                    if (Cursor != Cursors.WaitCursor)
                    {
                        bCursorChanged = true;
                        Cursor = Cursors.WaitCursor;
                    }

                    // Counts only direct children; a single child with Tag 0 is the placeholder
                    // from GetSubFolders. Nodes that are already loaded skip this block, so each
                    // folder is listed only once.
                    if (withBlock.GetNodeCount(false) == 1 && Conversions.ToInteger(withBlock.FirstNode.Tag) == 0)
                    {
                        withBlock.FirstNode.Remove();
                        bool childexists = false;
                        // The cursor is already WaitCursor here, so GetSubFolders leaves it for
                        // this handler to restore.
                        GetSubFolders(ref withBlock, ref childexists);
                    }

                    if (withBlock.GetNodeCount(false) > 0)
                    {
                        Application.DoEvents();
                    }

                    tvwFolders.Refresh();

                    if (bCursorChanged)
                    {
                        Cursor = Cursors.Default;
                    }
                }
                catch (Exception exc)
                {
                    // GetSubFolders shows and swallows its own errors, so this catch sees only
                    // failures from the rest of this handler. The message is left out while the
                    // form is not visible, as during the expands LoadFolders makes from Load.
                    if (Visible)
                        Interaction.MsgBox("Error expanding folder tree. Form will close.  " + exc.Message);
                    if (bCursorChanged)
                    {
                        Cursor = Cursors.Default;
                    }
                    // Closing without OK makes the Closing handler clear gstrSelFolder.
                    Close();
                    ProjectData.ClearProjectError();
                }
            }
        }
    }
}
