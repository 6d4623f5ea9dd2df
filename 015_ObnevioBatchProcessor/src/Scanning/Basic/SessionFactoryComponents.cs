/*
 * User interface pieces for the basic scanning mode: a main menu assembled from command ID
 * strings, a large-icon main toolbar, and a toolbar for the document name, target folder and
 * volume. The last toolbar writes user edits into
 * ScanSession.CurrentDocumentClass.DocumentProperties, and also into the selected ScanningDocument
 * when there is one. Its shared Update handler copies those properties back into the controls.
 * Volumes are queried from the repository once, on the first update of the volume combo, and
 * cached so that a chosen name can be mapped back to its VolumeProperties. Its commands are
 * created lazily through virtual factory methods.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Xml.Serialization;
using System.IO;

using Obnevio.Base;
using Obnevio.Base.Menu;
using Obnevio.RepositoryAccess;
using Obnevio.BatchProcessor;
using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.BatchProcessor.Runtime;

using Obnevio.Project;
using Obnevio.Collections;

namespace Obnevio.BatchProcessor.Scanning.Basic
{
    public class BasicMenu : BPMainMenu
    {
        /// <summary>
        /// Builds File, Edit, View and Help menus in that order, each listing commands by ID
        /// string; separators group related commands.
        /// </summary>
        protected override void ConstructMenus()
        {
            LfMenu menu = new LfMenu();
            menu.Name = Resources.FileMenu_Name;
            menu.MenuCategory = MenuItemCategory.File;
            menu.Items.Add("Scan.Start");
            menu.Items.Add("Scan.Stop");
            menu.Items.Add("Scan.Rescan");
            menu.Items.AddSeparator();
            menu.Items.Add("Scan.ChooseEngine");
            menu.Items.AddSeparator();
            menu.Items.Add("Scan.ShowSetup");
            menu.Items.Add("Scan.ShowOptions");
            menu.Items.Add("Scan.ShowSettings");
            menu.Items.AddSeparator();
            menu.Items.Add("Tools.Enhancements");
            menu.Items.Add("Tools.OCR");
            menu.Items.AddSeparator();
            menu.Items.Add("Action.NewDocument");
            menu.Items.Add("Action.Done");
            menu.Items.AddSeparator();
            menu.Items.Add("File.Options");
            menu.Items.Add("File.CustomizeKeyboard");
            menu.Items.AddSeparator();
            menu.Items.Add("File.Exit");

            MainMenu.Menus.Add(menu);


            menu = new LfMenu();
            menu.Name = Resources.EditMenu_Name;
            menu.MenuCategory = MenuItemCategory.Edit;

            menu.Items.Add("Edit.Cut");
            menu.Items.Add("Edit.Copy");
            menu.Items.Add("Edit.Paste");
            
            menu.Items.AddSeparator();
            menu.Items.Add("Action.ClearFields");

            menu.Items.AddSeparator();
            menu.Items.Add("Edit.DeletePage");
            menu.Items.Add("Edit.DeleteAllPages");
         
            menu.Items.AddSeparator();

            // A submenu is attached by giving an LfMenuItem the child LfMenu through its Menu
            // property; the item is then added like a command.
            LfMenu rotateMenu = new LfMenu();
            rotateMenu.Name = Resources.RotateMenu_Name;

            LfMenuItem rotateMenuItem = new LfMenuItem();
            rotateMenuItem.Name = Resources.RotateMenu_Name;
            rotateMenuItem.Menu = rotateMenu;

            rotateMenu.Items.Add("Image.Rotate90");
            rotateMenu.Items.Add("Image.Rotate270");
            rotateMenu.Items.Add("Image.Rotate180");

            menu.Items.Add(rotateMenuItem);

            menu.Items.AddSeparator();
            menu.Items.Add("Scan.InsertPage");

            MainMenu.Menus.Add(menu);

            menu = new LfMenu();
            menu.Name = Resources.ViewMenu_Name;

            // Gets one entry per frame toolbar ID, formed as "View.Toolbar." plus the ID, so an ID
            // "Main" yields "View.Toolbar.Main".
            LfMenu toolbarMenu = new LfMenu();
            LfMenuItem toolbarMenuItem = new LfMenuItem();
            toolbarMenu.Key = "ToolbarMenu";
            toolbarMenuItem.Menu = toolbarMenu;
            toolbarMenuItem.Name = Resources.ToolbarMenu;

            string[] frameToolbarIds = BaseProject.ToolbarSystem.GetFrameToolbarIDs();
            foreach (string id in frameToolbarIds)
            {
                toolbarMenu.Items.Add("View.Toolbar." + id);
            }

            menu.Items.Add(toolbarMenuItem);
            menu.Items.Add("View.StatusBar");
            menu.Items.AddSeparator();
            menu.Items.Add("View.Swap");
            menu.Items.Add("View.Output");
            menu.Items.AddSeparator();

            // Groups the pan tool with the choices for showing the image, the text, or both in a
            // given arrangement.
            LfMenu displayMenu = new LfMenu();
            displayMenu.MenuCategory = MenuItemCategory.Layout;
            LfMenuItem displayMenuItem = new LfMenuItem();
            displayMenuItem.Name = Resources.DisplayMenu;
            displayMenuItem.Menu = displayMenu;
            displayMenu.Items.Add("Image.PanTool");
            displayMenu.Items.AddSeparator();
            displayMenu.Items.Add("View.Image");
            displayMenu.Items.Add("View.Text");
            displayMenu.Items.Add("View.ImageBeforeText");
            displayMenu.Items.Add("View.ImageAfterText");
            displayMenu.Items.Add("View.ImageAboveText");
            displayMenu.Items.Add("View.ImageBelowText");

            menu.Items.Add(displayMenuItem);
            menu.Items.AddSeparator();

            menu.Items.Add("Navigate.FirstPage");
            menu.Items.Add("Navigate.PreviousPage");
            menu.Items.Add("Nagivate.NextPage");
            menu.Items.Add("Navigate.LastPage");
            menu.Items.Add("Navigate.GotoPage");
            menu.Items.AddSeparator();

            // Zoom steps come first, then the three fit modes, separated.
            LfMenu zoomMenu = new LfMenu();
            LfMenuItem zoomMenuItem = new LfMenuItem();
            zoomMenuItem.Menu = zoomMenu;
            zoomMenuItem.Name = Resources.ImageScaleMenu;
            zoomMenu.Items.Add("Image.ZoomIn");
            zoomMenu.Items.Add("Image.ZoomOut");
            zoomMenu.Items.AddSeparator();
            zoomMenu.Items.Add("Image.ZoomFitHeight");
            zoomMenu.Items.Add("Image.ZoomFitWidth");
            zoomMenu.Items.Add("Image.ZoomFitWindow");

            menu.Items.Add(zoomMenuItem);

            MainMenu.Menus.Add(menu);

            // Help Menu

            menu = new LfMenu();
            menu.Name = Resources.HelpMenu_Name;
            menu.MenuCategory = MenuItemCategory.Edit;

            menu.Items.Add("Help.About");
            menu.Items.Add("Help.Contents");
            menu.Items.Add("Help.Translate");
            menu.Items.AddSeparator();
            menu.Items.Add("Help.RefreshCaches");

            MainMenu.Menus.Add(menu);
        }
    }

    public class BasicToolbar : BPToolbar
    {
        /// <summary>
        /// "BasicToolbar" is passed to the base constructor, while the displayed name comes from
        /// resources.
        /// </summary>
        public BasicToolbar()
            : base("BasicToolbar")
        {
            Name = Resources.MainToolbar_Name;
            ConstructItems();
        }

        /// <summary>
        /// Scan.Start is the one button left with the default text placement; every later command
        /// gets its text on the right.
        /// </summary>
        private void ConstructItems()
        {

            LargeIcon = true;

            Items.Add("Scan.Start");
            // Items.Add returns the new index, and -1 is treated as not added, so ShowTextOnRight
            // is only set on an item that exists.
            int i = Items.Add("Scan.Stop");
            if (i != -1)
            {
                Items[i].ShowTextOnRight = true;
            }

            i = Items.Add("Action.Done");
            if (i != -1)
            {
                Items[i].ShowTextOnRight = true;
            }

            Items.AddSeparator();
            i = Items.Add("Scan.Rescan");
            if (i != -1)
            {
                Items[i].ShowTextOnRight = true;
            }

            i = Items.Add("Action.NewDocument");
            if (i != -1)
            {
                Items[i].ShowTextOnRight = true;
            }

            Items.AddSeparator();
            i = Items.Add("Tools.OCR");
            if (i != -1)
            {
                Items[i].ShowTextOnRight = true;
            }

            i = Items.Add("Tools.Enhancements");
            if (i != -1)
            {
                Items[i].ShowTextOnRight = true;
            }

        }
    }

    public class SuperBasicToolbar : BPToolbar
    {
        /// <summary>
        /// These hold the lazily created commands behind the protected properties below; each stays
        /// null until first read.
        /// </summary>
        private Command lfFolderBrowse;
        private CommandText lfFolderPath;
        private CommandText lfDocumentName;


        private CommandChoice lfVolume;
        /// <summary>
        /// Set after the first Update of the volume combo tries to fill its choices and never
        /// reset, so the repository is queried for choices at most once per toolbar.
        /// </summary>
        private bool areVolumesLoaded;
        /// <summary>
        /// Null until GetVolumes first runs; afterwards it holds the fetched VolumeProperties that
        /// UpdateVolume searches by name.
        /// </summary>
        private List<VolumeProperties> volumeCache;

        public SuperBasicToolbar() :
            base("LfFolderBrowserToolbar")
        {
            Name = Resources.FolderBrowserToolbar_Name;
            ConstructItems();
        }

        /// <summary>
        /// Each of these properties creates its command on first read through the matching virtual
        /// Create method and returns that same instance afterwards.
        /// </summary>
        protected Command ObnevioFolderBrowseCommand
        {
            get
            {
                if (lfFolderBrowse == null)
                {
                    lfFolderBrowse = CreateObnevioFolderBrowseCommand();
                }
                return lfFolderBrowse;
            }
        }

        protected CommandText ObnevioFolderCommand
        {
            get
            {
                if (lfFolderPath == null)
                {
                    lfFolderPath = CreateObnevioFolderCommand();
                }
                return lfFolderPath;
            }
        }

        protected CommandChoice ObnevioVolumeCommand
        {
            get
            {
                if (lfVolume == null)
                {
                    lfVolume = CreateObnevioVolumeCommand();
                }
                return lfVolume;
            }
        }

        protected CommandText DocumentNameCommand
        {
            get
            {
                if (lfDocumentName == null)
                {
                    lfDocumentName = CreateDocumentNameCommand();
                }
                return lfDocumentName;
            }
        }

        /// <summary>
        /// Every created command uses CommandUpdate as its Update handler, which switches on the ID
        /// set here. An override must keep the same ID, "LfDocumentName" here, for the control to
        /// be filled.
        /// </summary>
        protected virtual CommandText CreateDocumentNameCommand()
        {
            CommandText lfDocNameCommand = new CommandText();
            lfDocNameCommand.Update += new CommandEventHandler(CommandUpdate);
            lfDocNameCommand.Name = Resources.LfDocumentNameTooltip;
            lfDocNameCommand.ID = "LfDocumentName";
            return lfDocNameCommand;
        }

        /// <summary>
        /// Clicking the folder text command opens the same folder browser as the browse button.
        /// </summary>
        protected virtual CommandText CreateObnevioFolderCommand()
        {
            CommandText lfFolderCommand = new CommandText();
            lfFolderCommand.Update += new CommandEventHandler(CommandUpdate);
            lfFolderCommand.Name = Resources.LfFolderBrowserTooltip;
            lfFolderCommand.ID = "LfFolderPath";
            lfFolderCommand.Clicked += new CommandClickHandler(browse_Clicked);
            return lfFolderCommand;
        }


        protected virtual Command CreateObnevioFolderBrowseCommand()
        {
            Command lfFolderCommand = new Command();
            lfFolderCommand.Update += new CommandEventHandler(CommandUpdate);
            lfFolderCommand.Name = Resources.ChooseLfFolderBrowse;
            lfFolderCommand.ID = "LfFolderBrowse";
            lfFolderCommand.IconFile = Resources.client;
            lfFolderCommand.Clicked += new CommandClickHandler(browse_Clicked);
            return lfFolderCommand;
        }

        /// <summary>
        /// No choices are added here; ConstructItems seeds the current volume and CommandUpdate
        /// loads the full list.
        /// </summary>
        protected virtual CommandChoice CreateObnevioVolumeCommand()
        {
            CommandChoice lfVolCommand = new CommandChoice();
            lfVolCommand.Update += new CommandEventHandler(CommandUpdate);
            lfVolCommand.Name = Resources.VolumeProperties;
            lfVolCommand.ID = "LfVolume";
            return lfVolCommand;
        }

        /// <summary>
        /// Each label is constructed with the control it labels, and both text boxes are 260 wide.
        /// </summary>
        private void ConstructItems()
        {
            LargeIcon = true;

            // Folder text box toolbar item.
            LfToolbarTextBoxItem folderTextBoxItem = new LfToolbarTextBoxItem(ObnevioFolderCommand);
            folderTextBoxItem.TextChanged += new EventHandler(directory_TextChanged);
            folderTextBoxItem.Size = 260;

            // Document Name
            LfToolbarTextBoxItem documentNameBoxItem = new LfToolbarTextBoxItem(DocumentNameCommand);
            documentNameBoxItem.TextChanged += new EventHandler(documentName_TextChanged);
            documentNameBoxItem.Size = 260;

            LfToolbarLabel documentNameLabelItem = new LfToolbarLabel(Resources.LfDocumentNameLabel, documentNameBoxItem);
            documentNameLabelItem.Command.Description = Resources.LfDocumentNameTooltip;

            // Folder Label
            LfToolbarLabel folderLabelItem = new LfToolbarLabel(Resources.LfFolderBrowserLabel, folderTextBoxItem);
            folderLabelItem.Command.Description = Resources.LfFolderBrowserTooltip;

            LfToolbarComboBoxItem obnevioVolumeItem = new LfToolbarComboBoxItem(ObnevioVolumeCommand);
            obnevioVolumeItem.Command.Description = Resources.LfVolumeTooltip;
            // The combo accepts only listed choices. It starts with just the settings' current
            // volume name, so a value shows before the full list is loaded.
            obnevioVolumeItem.AllowUserEdit = false;
            obnevioVolumeItem.DelayLoad = true;
            // Both typing and selection go to the same handler, which reads the combo's
            // SelectedText.
            obnevioVolumeItem.TextChanged += new EventHandler(volumeName_SelectionChanged);
            obnevioVolumeItem.SelectionChanged += new EventHandler(volumeName_SelectionChanged);
            obnevioVolumeItem.CommandChoice.Choices.Add(ScanSession.CurrentSettings.Volume.Name);
            obnevioVolumeItem.CommandChoice.SelectedObject = ScanSession.CurrentSettings.Volume.Name;

            LfToolbarLabel volumeLabel = new LfToolbarLabel(Resources.VolumeProperties, obnevioVolumeItem);
            volumeLabel.Command.Description = Resources.LfVolumeTooltip;

            // Add toolbar items.
            Items.Add(documentNameLabelItem);
            Items.Add(documentNameBoxItem);
            
            Items.AddSeparator();
            Items.Add(folderLabelItem);
            Items.Add(folderTextBoxItem);
            Items.Add(new LfToolbarItem(ObnevioFolderBrowseCommand));
            Items.AddSeparator();
            Items.Add(volumeLabel);
            Items.Add(obnevioVolumeItem);

        }

        /// <summary>
        /// Every text change in the folder box is applied at once, with no confirmation step.
        /// </summary>
        private void directory_TextChanged(object sender, EventArgs e)
        {
            LfToolbarTextBoxItem item = sender as LfToolbarTextBoxItem;
            if (item != null)
                UpdateFolderPath(item.SelectedText);
        }

        /// <summary>
        /// The selected ScanningDocument, if any, is renamed, and the document class properties
        /// always receive the new name.
        /// </summary>
        private void documentName_TextChanged(object sender, EventArgs e)
        {
            LfToolbarTextBoxItem item = sender as LfToolbarTextBoxItem;
            if (item != null)
            {
                ScanningDocument doc = BPManager.Instance.CurrentItem as ScanningDocument;
                if (doc != null)
                {
                    doc.Name = item.SelectedText;
                }

                ScanSession.CurrentDocumentClass.DocumentProperties.DocumentName = item.SelectedText;
            }
        }

        private void volumeName_SelectionChanged(object sender, EventArgs e)
        {
            // The cast assumes the sender is an LfToolbarComboBoxItem; only the volume combo is
            // wired to this handler.
            string name = ((LfToolbarComboBoxItem)sender).SelectedText;

            UpdateVolume(name);
        }

        private void browse_Clicked(object sender, EventArgs e)
        {
            // A null or empty result, such as a cancelled dialog, leaves the folder path
            // unchanged.
            String folderPath = ObnevioDocumentClassHelper.BrowseForFolder(ScanningApplication.ConnectionFactory, ScanSession.CurrentDocumentClass.ConnectionInfo);

            if (!String.IsNullOrEmpty(folderPath))
                UpdateFolderPath(folderPath);
        }

        /// <summary>
        /// Copies the current state into the controls: folder path and document name come from
        /// DocumentProperties, and the volume combo is filled on its first update and then set to
        /// the properties' volume. Other IDs, such as the browse button's, need nothing.
        /// </summary>
        private void CommandUpdate(object source, Command e)
        {
            switch (e.ID)
            {
                case "LfFolderPath":
                    (e as CommandText).SelectedText = ScanSession.CurrentDocumentClass.DocumentProperties.FolderPath;
                    return;
                case "LfDocumentName":
                    (e as CommandText).SelectedText = ScanSession.CurrentDocumentClass.DocumentProperties.DocumentName;
                    return;

                case "LfVolume":
                {
                    CommandChoice comboItem = e as CommandChoice;

                    // The flag is set after the attempt whether or not it succeeded, so the
                    // repository query for choices runs at most once.
                    if (!areVolumesLoaded)
                    {
                        UpdateVolumeChoices(comboItem);
                        areVolumesLoaded = true;
                    }

                    ScanningDocumentProperties docProperties = ScanSession.CurrentDocumentClass.DocumentProperties as ScanningDocumentProperties;

                    // Only ScanningDocumentProperties carry a Volume; with any other properties
                    // type the combo selection is left as it is.
                    if (docProperties != null)
                    {
                        comboItem.SelectedObject = docProperties.Volume.Name;
                        comboItem.SelectedText = docProperties.Volume.Name;
                    }
                }
                    return;
                default:
                    return;
            }
        }

        /// <summary>
        /// Fetches volumes through the connection only when volumeCache is still null and fills the
        /// cache. Names are returned only from the call that fills it; once the cache is set the
        /// returned list is empty.
        /// </summary>
        List<string> GetVolumes()
        {
            List<String> volumeNames = new List<string>();

            if (volumeCache == null)
            {
                volumeCache = new List<VolumeProperties>();
                volumeCache.AddRange(ObnevioDocumentClassHelper.GetVolumes(ScanningApplication.ConnectionFactory, ScanSession.CurrentDocumentClass.ConnectionInfo));

                foreach (VolumeProperties prop in volumeCache)
                    volumeNames.Add(prop.Name);
            }

            return volumeNames;
        }

        private void UpdateVolumeChoices(CommandChoice commandChoice)
        {
            try
            {
                List<String> volumeNames = GetVolumes();

                // Skips names already listed, so the settings volume added at construction is not
                // listed twice.
                foreach (String name in volumeNames)
                {
                    if (!commandChoice.Choices.Contains(name))
                        commandChoice.Choices.Add(name);
                }
            }
            catch (Exception ex)
            {
                // Any exception from the repository query is shown as an error message, and the
                // choices keep what they already had.
                BaseProject.ShowErrorMessage(ex);
            }
        }

        /// <summary>
        /// Finds the first cached volume whose name matches, ignoring case under the invariant
        /// culture. "Archive" matches "ARCHIVE", and sets it on both the document properties and
        /// the selected document. A name with no match changes nothing.
        /// </summary>
        private void UpdateVolume(string volumeName)
        {
            ScanningDocument doc = BPManager.Instance.CurrentItem as ScanningDocument;

            ScanningDocumentProperties docproperties = ScanSession.CurrentDocumentClass.DocumentProperties as ScanningDocumentProperties;

            if (docproperties != null)
            {
                foreach (VolumeProperties volProp in volumeCache)
                {
                    if (String.Equals(volProp.Name, volumeName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        docproperties.Volume = volProp;
                        if (doc != null)
                            doc.Volume = volProp;

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The path is written both to the name of the selected document's parent Folder, when the
        /// parent is a Folder, and to the document class properties.
        /// </summary>
        private void UpdateFolderPath(string folderPath)
        {
            ScanningDocument doc = BPManager.Instance.CurrentItem as ScanningDocument;
            if (doc != null && doc.Parent is Folder)
            {
                ((Folder)doc.Parent).Name = folderPath;
            }

            ScanSession.CurrentDocumentClass.DocumentProperties.FolderPath = folderPath;
        }
    }

}
