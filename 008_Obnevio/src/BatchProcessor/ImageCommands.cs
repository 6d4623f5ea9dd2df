/*
 * Builds the image-view commands (rotation, zoom, display style and pan tool), registers them with
 * the shared command manager, and routes their click and update callbacks to the current image
 * viewer. Create runs each builder in a fixed order. Most builders pass their command through
 * AddCommand, which lets a subclass veto it, records it locally and registers it globally. The
 * display-style group and the zoom combo look other commands up by ID in the manager, so those
 * commands must already be registered when they are built. Zoom presets are parsed once from a
 * resource string into a static array that all instances share, and the combo's text is read back
 * into a percentage by GetZoomValueFromCombo.
 */
using Obnevio.BatchProcessor.UI;
using Obnevio.UI;
using Obnevio.Project;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Drawing;
using System.Windows.Forms;

using Obnevio.Collections;

namespace Obnevio.BatchProcessor
{
    /// <summary>
    /// Holds the commands this instance created, in creation order. Enumeration yields only these,
    /// not the manager's whole set.
    /// </summary>
    public class ImageCommands : IEnumerable<Command>
    {
        /// <summary>
        /// Set once in the constructor. Only AssignIconToCommand reads it, so icons assigned
        /// through IconFile are never mirrored.
        /// </summary>
        private bool rtl;       // RTL flag used to determine icons

        /// <summary>
        /// Receives a command only if it was registered, either through AddCommand or directly in
        /// CreateZoomBox. Vetoed commands and unregistered zoom presets never appear here.
        /// </summary>
        private readonly List<Command> commands = new List<Command>();

        /// <summary>
        /// Only RightToLeft.Yes turns mirroring on; No and Inherit both leave it off.
        /// </summary>
        public ImageCommands(RightToLeft rtl)
        {
            this.rtl = (rtl == RightToLeft.Yes);
        }

        /// <summary>
        /// Produces a 16x16 bitmap for Icon and a 32x32 bitmap for LargeIcon from one source icon.
        /// The resized Icon copies are disposed by the using blocks, but the bitmaps from ToBitmap
        /// are new objects that the command keeps.
        /// </summary>
        private void AssignIconToCommand(Command cmd, Icon icon)
        {
            // Check if the RightToLeft is shown.  If it is, we flip the icons horizontally before assigning
            using (Icon smallicon = new Icon(icon, new Size(16, 16)))
            {
                Image image = smallicon.ToBitmap();
                if (rtl)
                {
                    // Mirrors the bitmap in place, without rotating it, before it is handed to the
                    // command.
                    image.RotateFlip(RotateFlipType.RotateNoneFlipX);
                }
                cmd.Icon = image;
            }
            using (Icon largeicon = new Icon(icon, new Size(32, 32)))
            {
                Image image = largeicon.ToBitmap();
                if (rtl)
                {
                    image.RotateFlip(RotateFlipType.RotateNoneFlipX);
                }
                cmd.LargeIcon = image;
            }
        }

        /// <summary>
        /// Returns -1 when OnBeforeAddCommand rejects the command, and otherwise whatever the
        /// manager's Add returns. The command goes into the local list before the global
        /// registration. Every caller in this class ignores the return value.
        /// </summary>
        protected int AddCommand(Command command)
        {
            if (!OnBeforeAddCommand(command))
                return -1;

            command.ResourceDescription.LookupResourceString = false;
            command.ResourceName.LookupResourceString = false;

            commands.Add(command);
            return BaseProject.CommandManager.Add(command);
        }

        /// <summary>
        /// Base hook accepts everything. An override that returns false keeps the command out of
        /// both the local list and the manager.
        /// </summary>
        protected virtual bool OnBeforeAddCommand(Command command)
        {
            return true;
        }

        /// <summary>
        /// Builders run in this order: rotation, then zoom, then view. CreateZoomBox runs after the
        /// zoom-in and zoom-out commands exist, and CreateViewChoice registers the six style
        /// commands before the group that references them.
        /// </summary>
        public virtual void Create()
        {
            // image rotate commands
            CreateImageRotate90();
            CreateImageRotate180();
            CreateImageRotate270();

            // zoom commands
            CreateZoomIn();
            CreateZoomOut();
            CreateZoomBox();

            // other view commands
            CreateViewChoice();
            CreatePanTool();
            CreateZoomFitWidth();
            CreateZoomFitHeight();
            CreateZoomFitWindow();
        }

        /// <summary>
        /// Shares the view-style handlers. Its toggle and checked state are handled there under the
        /// ID Image.PanTool.
        /// </summary>
        protected virtual void CreatePanTool()
        {
            Command cmd = new Command();
            cmd.Name = Resources.Command_ImageHandTool;
            cmd.Description = Resources.Command_ImageHandToolDesc;
            cmd.IconFile = Resources.Hand;
            cmd.DefaultKey = Keys.Control | Keys.H;
            cmd.ID = "Image.PanTool";
            cmd.AddMetadata(Resources.ImageCommand);
            cmd.Clicked += ViewImageTextClicked;
            cmd.Update += ViewImageTextUpdate;

            AddCommand(cmd);
        }

        /// <summary>
        /// The six style commands are created first because the group fetches its items from the
        /// manager by ID. The group's own ID has no case in ViewImageTextClicked, so clicking the
        /// group itself does nothing in the base handler. Its update swaps the group icon to match
        /// the current style.
        /// </summary>
        protected virtual void CreateViewChoice()
        {
            CreateViewImage();
            CreateViewText();
            CreateViewImageBeforeText();
            CreateViewImageAfterText();
            CreateViewImageAboveText();
            CreateViewImageBelowText();

            CommandGroup cmd = new CommandGroup();
            cmd.Name = Resources.ViewImage;
            cmd.Description = Resources.ViewImageDesc;
            cmd.IconFile = Resources.Image;
            cmd.ID = "View.Choice";
            cmd.AddMetadata(Resources.ImageCommand);
            cmd.AddMetadata(ShortcutKeyDialog.HideIndicator);
            cmd.Clicked += ViewImageTextClicked;
            cmd.Update += ViewImageTextUpdate;
            // The order of these calls sets the order of the items inside the group.
            cmd.Items.Add(BaseProject.CommandManager["View.Image"]);
            cmd.Items.Add(BaseProject.CommandManager["View.Text"]);
            cmd.Items.Add(BaseProject.CommandManager["View.ImageBeforeText"]);
            cmd.Items.Add(BaseProject.CommandManager["View.ImageAfterText"]);
            cmd.Items.Add(BaseProject.CommandManager["View.ImageAboveText"]);
            cmd.Items.Add(BaseProject.CommandManager["View.ImageBelowText"]);
            AddCommand(cmd);
        }

        protected virtual void CreateViewImage()
        {
            Command cmd = new Command();
            cmd.Name = Resources.ViewImage;
            cmd.Description = Resources.ViewImageDesc;
            cmd.IconFile = Resources.Image;
            cmd.ID = "View.Image";
            cmd.DefaultKey = Keys.Control | Keys.I;
            cmd.AddMetadata(Resources.ImageCommand);
            cmd.Clicked += ViewImageTextClicked;
            cmd.Update += ViewImageTextUpdate;
            AddCommand(cmd);
        }

        protected virtual void CreateViewText()
        {
            Command cmd = new Command();
            cmd.Name = Resources.ViewText;
            cmd.Description = Resources.ViewTextDesc;
            cmd.IconFile = Resources.Text;
            cmd.DefaultKey = Keys.Control | Keys.T;
            cmd.ID = "View.Text";
            cmd.AddMetadata(Resources.ImageCommand);
            cmd.Clicked += ViewImageTextClicked;
            cmd.Update += ViewImageTextUpdate;
            AddCommand(cmd);
        }

        protected virtual void CreateViewImageBeforeText()
        {
            Command cmd = new Command();
            cmd.Name = Resources.ViewImageBeforeText;
            cmd.Description = Resources.ViewImageBeforeTextDesc;
            // This command and the image-after-text command get their icons through
            // AssignIconToCommand, so only these two are mirrored in right-to-left layouts. The
            // other style commands use IconFile and are never mirrored.
            AssignIconToCommand(cmd, Resources.ImageBeforeText);
            cmd.DefaultKey = Keys.Control | Keys.Shift | Keys.I;
            cmd.ID = "View.ImageBeforeText";
            cmd.AddMetadata(Resources.ImageCommand);
            cmd.Clicked += ViewImageTextClicked;
            cmd.Update += ViewImageTextUpdate;
            AddCommand(cmd);
        }

        protected virtual void CreateViewImageAfterText()
        {
            Command cmd = new Command();
            cmd.Name = Resources.ViewImageAfterText;
            cmd.Description = Resources.ViewImageAfterTextDesc;
            AssignIconToCommand(cmd, Resources.ImageAfterText);
            cmd.DefaultKey = Keys.Control | Keys.Shift | Keys.T;
            cmd.ID = "View.ImageAfterText";
            cmd.AddMetadata(Resources.ImageCommand);
            cmd.Clicked += ViewImageTextClicked;
            cmd.Update += ViewImageTextUpdate;
            AddCommand(cmd);
        }

        protected virtual void CreateViewImageAboveText()
        {
            Command cmd = new Command();
            cmd.Name = Resources.ViewImageAboveText;
            cmd.Description = Resources.ViewImageAboveTextDesc;
            cmd.ID = "View.ImageAboveText";
            cmd.DefaultKey = Keys.Control | Keys.Alt | Keys.I;
            cmd.IconFile = Resources.ImageAboveText;

            cmd.AddMetadata(Resources.ImageCommand);
            cmd.Clicked += ViewImageTextClicked;
            cmd.Update += ViewImageTextUpdate;
            AddCommand(cmd);
        }

        protected virtual void CreateViewImageBelowText()
        {
            Command cmd = new Command();
            cmd.Name = Resources.ViewImageBelowText;
            cmd.Description = Resources.ViewImageBelowTextDesc;
            cmd.ID = "View.ImageBelowText";
            cmd.DefaultKey = Keys.Control | Keys.Alt | Keys.T;
            cmd.IconFile = Resources.ImageBelowText;

            cmd.AddMetadata(Resources.ImageCommand);
            cmd.Clicked += ViewImageTextClicked;
            cmd.Update += ViewImageTextUpdate;
            AddCommand(cmd);
        }

        /// <summary>
        /// Builds one Command per preset, plus the editable zoom combo. A preset whose Value is -1
        /// is built but never registered or stored, so it exists only as an entry in the combo's
        /// choices.
        /// </summary>
        protected virtual void CreateZoomBox()
        {
            //Creating Zoom choices for dropdown
            Command zoom;
            for (int i = 0; i < ZoomValues.Length; i++)
            {
                zoom = new Command();
                zoom.Name = ZoomValues[i].DisplayValue;
                zoom.AddMetadata(Resources.Zoom);
                // Keeps the preset order. For example, the third preset gets rank 3.
                zoom.SuggestedRank = i + 1;
                zoom.Clicked += ZoomClicked;
                zoom.Update += ZoomUpdate;
                //Create new Commands for them
                if (zoomValues[i].Value != -1)
                {
                    zoom.Description = string.Format(CultureInfo.CurrentCulture, Resources.ZoomItemDesc, ZoomValues[i].DisplayValue);
                    // A preset with Value 200 gets the ID "Image.Zoom.200". ZoomClicked's default
                    // branch parses that suffix back into the zoom level.
                    zoom.ID = "Image.Zoom." + ZoomValues[i].Value.ToString(CultureInfo.CurrentCulture);
                    AddCommand(zoom);
                }
            }

            // A command for typing in a zoom manually
            CommandChoice cmd = new CommandChoice();
            cmd.AllowCustomEdit = true;
            cmd.Description = Resources.ZoomDesc;
            cmd.Name = Resources.Zoom;
            cmd.ID = "Image.Zoom";
            cmd.AddMetadata(Resources.ImageCommand);
            cmd.AddMetadata(ShortcutKeyDialog.HideIndicator);
            cmd.SuggestedRank = 1;

            // Every preset becomes a choice, including the -1 entry. The preset whose Value is 100
            // is preselected; if several match, the last wins, and if none match, nothing is
            // preselected.
            foreach (Collections.Display<int> zoomValue in ZoomValues)
            {
                cmd.Choices.Add(zoomValue);
                if (zoomValue.Value == 100)
                {
                    cmd.SelectedText = zoomValue.DisplayValue;
                    cmd.SelectedObject = zoomValue;
                }
            }

            // Registered directly rather than through AddCommand. OnBeforeAddCommand cannot veto
            // this command, and its resource lookup flags are left unchanged.
            BaseProject.CommandManager.Add(cmd);

            cmd.TextChanged += ZoomComboBoxTextChanged; // is called when a user selects an item
            cmd.Update += ZoomUpdate;

            // Added to the local list by hand, since AddCommand was bypassed.
            commands.Add(cmd);
        }

        /// <summary>
        /// Reads the registered Image.Zoom combo, so CreateZoomBox must have run and the combo must
        /// have at least one choice, or the index below throws. Text equal to the last choice's
        /// display text yields -1. Otherwise the percent sign is stripped and the text is parsed as
        /// a double in the current culture, rounded, and parsed again as an int. For example,
        /// "150.6%" becomes 150.6, then 151. Text that parses neither way, such as "abc", yields
        /// 100.
        /// </summary>
        protected static int GetZoomValueFromCombo
        {
            get
            {
                CommandChoice cmd = (CommandChoice)BaseProject.CommandManager["Image.Zoom"];
                string currentCombo = cmd.SelectedText;

                //Get the value to set each time just to see what the combo box shows
                List<object> zoomChoices = cmd.Choices;
                //The last choice is the fit-to-window entry
                string fitScreen = ((Display<int>)zoomChoices[zoomChoices.Count - 1]).DisplayValue; 
                if (currentCombo == fitScreen)
                    return -1;
                double zoomPercent;
                if (double.TryParse(currentCombo.Replace(Resources.ZoomComboPercentSign, string.Empty), out zoomPercent))
                    currentCombo = ((int)Math.Round(zoomPercent)).ToString(CultureInfo.CurrentCulture);
                int zoomValue;
                if (int.TryParse(currentCombo.Replace(Resources.ZoomComboPercentSign, string.Empty), out zoomValue))
                    return zoomValue;
                else
                    return 100;
            }
        }

        /// <summary>
        /// Runs when the combo text changes. A result of -1 fits the image to the window; any other
        /// value is applied as the zoom percentage. Requires the viewer to be a DisplayControl,
        /// because the cast is direct.
        /// </summary>
        private static void ZoomComboBoxTextChanged(object sender, EventArgs e)
        {
            int zoomValue = GetZoomValueFromCombo;
            if (zoomValue == -1)
                ((DisplayControl)BPManager.Instance.ImageViewer).ImageControl.ZoomFit(ImageZoomFit.FitWindow);
            else
                ((DisplayControl)BPManager.Instance.ImageViewer).ImageControl.Zoom = zoomValue;
        }

        /// <summary>
        /// Shares ZoomClicked and ZoomUpdate with the other zoom commands. ZoomClicked also writes
        /// the new zoom level into the combo right after zooming out.
        /// </summary>
        protected virtual void CreateZoomOut()
        {
            Command cmd = new Command();
            cmd.Name = Resources.ZoomOut;
            cmd.Text = Resources.ZoomOut_Text;
            cmd.Description = Resources.ZoomOutDesc;
            cmd.ID = "Image.ZoomOut";
            cmd.DefaultKey = Keys.Control
                | Keys.Space
                | Keys.LButton
                | Keys.MButton
                | Keys.Back
                | Keys.ShiftKey
                | Keys.F17;
            cmd.IconFile = Resources.ZoomOutIcon;
            cmd.AddMetadata(Resources.ImageCommand);
            cmd.AddMetadata(Resources.Zoom);
            cmd.SuggestedRank = 10;
            AddCommand(cmd);
            cmd.Clicked += ZoomClicked;
            cmd.Update += ZoomUpdate;
        }

        /// <summary>
        /// Like zoom out, but without a SuggestedRank. Its click also refreshes the combo text at
        /// once.
        /// </summary>
        protected virtual void CreateZoomIn()
        {
            Command cmd = new Command();
            cmd.Name = Resources.ZoomIn;
            cmd.Text = Resources.ZoomIn_Text;
            cmd.Description = Resources.ZoomInDesc;
            cmd.IconFile = Resources.ZoomInIcon;
            cmd.ID = "Image.ZoomIn";
            cmd.DefaultKey = Keys.Control
                | Keys.Space
                | Keys.LButton
                | Keys.RButton
                | Keys.Back
                | Keys.ShiftKey
                | Keys.F17;
            cmd.AddMetadata(Resources.ImageCommand);
            cmd.AddMetadata(Resources.Zoom);
            AddCommand(cmd);
            cmd.Clicked += ZoomClicked;
            cmd.Update += ZoomUpdate;
        }

        /// <summary>
        /// The fit commands leave the combo text alone when clicked. ZoomUpdate rewrites that text
        /// on a later update once it differs from the control's zoom.
        /// </summary>
        protected virtual void CreateZoomFitWidth()
        {
            Command cmd = new Command();
            cmd.Name = Resources.ZoomFitWidth;
            cmd.Description = Resources.ZoomFitWidth_Desc;
            cmd.ID = "Image.ZoomFitWidth";
            cmd.AddMetadata(Resources.ImageCommand);
            cmd.AddMetadata(Resources.Zoom);
            AddCommand(cmd);
            cmd.Clicked += ZoomClicked;
            cmd.Update += ZoomUpdate;
        }

        protected virtual void CreateZoomFitHeight()
        {
            Command cmd = new Command();
            cmd.Name = Resources.ZoomFitHeight;
            cmd.Description = Resources.ZoomFitHeight_Desc;
            cmd.ID = "Image.ZoomFitHeight";
            cmd.AddMetadata(Resources.ImageCommand);
            cmd.AddMetadata(Resources.Zoom);
            AddCommand(cmd);
            cmd.Clicked += ZoomClicked;
            cmd.Update += ZoomUpdate;
        }

        protected virtual void CreateZoomFitWindow()
        {
            Command cmd = new Command();
            cmd.Name = Resources.ZoomFitWindow;
            cmd.Description = Resources.ZoomFitWindowDesc;
            cmd.ID = "Image.ZoomFitWindow";
            cmd.AddMetadata(Resources.ImageCommand);
            cmd.AddMetadata(Resources.Zoom);
            AddCommand(cmd);
            cmd.Clicked += ZoomClicked;
            cmd.Update += ZoomUpdate;
        }

        /// <summary>
        /// All three rotation commands share RotateClicked and RotateUpdated, which tell them apart
        /// by ID.
        /// </summary>
        protected virtual void CreateImageRotate270()
        {
            Command cmd = new Command();
            cmd.Name = Resources.Rotate270;
            cmd.Description = Resources.Rotate270Desc;
            cmd.ID = "Image.Rotate270";
            cmd.DefaultKey = Keys.Control | Keys.L;
            cmd.IconFile = Resources.RotateLeft;
            cmd.AddMetadata(Resources.ImageCommand);
            AddCommand(cmd);
            cmd.Clicked += RotateClicked;
            cmd.Update += RotateUpdated;
        }

        /// <summary>
        /// The only rotation command with no default key and no icon.
        /// </summary>
        protected virtual void CreateImageRotate180()
        {
            Command cmd = new Command();
            cmd.Name = Resources.Rotate180;
            cmd.Description = Resources.Rotate180Desc;
            cmd.ID = "Image.Rotate180";
            cmd.AddMetadata(Resources.ImageCommand);
            AddCommand(cmd);
            cmd.Clicked += RotateClicked;
            cmd.Update += RotateUpdated;
        }

        protected virtual void CreateImageRotate90()
        {
            Command cmd = new Command();
            cmd.Name = Resources.Rotate90;
            cmd.Description = Resources.Rotate90Desc;
            cmd.ID = "Image.Rotate90";
            cmd.DefaultKey = Keys.Control | Keys.R;
            cmd.AddMetadata(Resources.ImageCommand);
            cmd.IconFile = Resources.RotateRight;
            AddCommand(cmd);
            cmd.Clicked += RotateClicked;
            cmd.Update += RotateUpdated;
        }

        /// <summary>
        /// Caches the style last seen while updating View.Choice and is shared by all view
        /// commands. Only the View.Choice branch writes it, so the six style items report their
        /// checked state from this cache rather than from the control.
        /// </summary>
        ImageTextDisplayStyle oldStyle;
        /// <summary>
        /// Enables every view command only when the viewer is a DisplayControl. For View.Choice,
        /// the icon is reassigned only when the style differs from the cache, so repeated updates
        /// with an unchanged style do no work. The other IDs only set Checked, plus Enabled for the
        /// pan tool.
        /// </summary>
        protected virtual void ViewImageTextUpdate(object source, Command e)
        {
            DisplayControl control = BPManager.Instance.ImageViewer as DisplayControl;
            e.Enabled = (control != null);

            if (e.ID == "View.Choice")
            {
                if (control == null)
                {
                    // With no control, the group falls back to the plain image icon once. Later
                    // calls find the cache already set to Image and skip the assignment.
                    if (oldStyle != ImageTextDisplayStyle.Image)
                    {
                        e.IconFile = Resources.Image;
                        oldStyle = ImageTextDisplayStyle.Image;

                    }
                    return;
                }
                else if (oldStyle != control.DisplayStyle)
                {
                    oldStyle = control.DisplayStyle;
                    switch (control.DisplayStyle)
                    {
                        case ImageTextDisplayStyle.Image:
                            e.IconFile = Resources.Image;
                            break;
                        case ImageTextDisplayStyle.Text:
                            e.IconFile = Resources.Text;
                            break;
                        case ImageTextDisplayStyle.ImageBeforeText:
                            e.IconFile = Resources.ImageBeforeText;
                            break;
                        case ImageTextDisplayStyle.ImageAfterText:
                            e.IconFile = Resources.ImageAfterText;
                            break;
                        case ImageTextDisplayStyle.ImageAboveText:
                            e.IconFile = Resources.ImageAboveText;
                            break;
                        case ImageTextDisplayStyle.ImageBelowtext:
                            e.IconFile = Resources.ImageBelowText;
                            break;
                    }
                }

                return;
            }

            // Without a control, the item commands stay disabled and keep their previous checked
            // state.
            if (control == null)
                return;

            switch (e.ID)
            {
                case "Image.PanTool":
                    // The pan tool needs an ImageControl to be enabled. It shows as checked only
                    // while the hand tool is active.
                    e.Enabled = (control.ImageControl != null);
                    e.Checked = (control.ImageControl != null)
                        && control.ImageControl.CurrentTool == ImageControlTools.Hand;
                    break;
                case "View.Image":
                    // Compares against the cache, so these checks follow the style the View.Choice
                    // update last recorded.
                    e.Checked = (oldStyle == ImageTextDisplayStyle.Image);
                    break;
                case "View.Text":
                    e.Checked = (oldStyle == ImageTextDisplayStyle.Text);
                    break;
                case "View.ImageBeforeText":
                    e.Checked = (oldStyle == ImageTextDisplayStyle.ImageBeforeText);
                    break;
                case "View.ImageAfterText":
                    e.Checked = (oldStyle == ImageTextDisplayStyle.ImageAfterText);
                    break;
                case "View.ImageAboveText":
                    e.Checked = (oldStyle == ImageTextDisplayStyle.ImageAboveText);
                    break;
                case "View.ImageBelowText":
                    e.Checked = (oldStyle == ImageTextDisplayStyle.ImageBelowtext);
                    break;
            }
        }

        /// <summary>
        /// Does nothing when the viewer is not a DisplayControl. The pan tool toggles between Hand
        /// and Normal, and every other tool state returns to Hand. Each style command sets
        /// DisplayStyle; icons and checks catch up on the next update pass through the cache.
        /// </summary>
        protected virtual void ViewImageTextClicked(object sender, CommandClickedArgs args)
        {
            DisplayControl control = BPManager.Instance.ImageViewer as DisplayControl;

            if (control != null)
            {
                switch (args.Command.ID)
                {
                    case "Image.PanTool":
                        if (control.SafeImageControl.CurrentTool != ImageControlTools.Hand)
                        {
                            control.SafeImageControl.CurrentTool = ImageControlTools.Hand;
                        }
                        else
                        {
                            control.SafeImageControl.CurrentTool = ImageControlTools.Normal;
                        }
                        break;
                    case "View.Image":
                        control.DisplayStyle = ImageTextDisplayStyle.Image;
                        break;
                    case "View.Text":
                        control.DisplayStyle = ImageTextDisplayStyle.Text;
                        break;
                    case "View.ImageBeforeText":
                        control.DisplayStyle = ImageTextDisplayStyle.ImageBeforeText;
                        break;
                    case "View.ImageAfterText":
                        control.DisplayStyle = ImageTextDisplayStyle.ImageAfterText;
                        break;
                    case "View.ImageAboveText":
                        control.DisplayStyle = ImageTextDisplayStyle.ImageAboveText;
                        break;
                    case "View.ImageBelowText":
                        control.DisplayStyle = ImageTextDisplayStyle.ImageBelowtext;
                        break;
                }
            }
        }

        /// <summary>
        /// Disables each zoom command while no image file is loaded. For the combo, the text is
        /// replaced with the current zoom, formatted by ZoomFormat, whenever the parsed value
        /// differs or the text lacks the percent sign. For example, typed "150" at zoom 150 still
        /// gets rewritten so the sign appears.
        /// </summary>
        protected virtual void ZoomUpdate(object source, Command e)
        {
            if (String.IsNullOrEmpty(BPManager.Instance.ImageViewer.CurrentImageFile))
            {
                e.Enabled = false;
                return;
            }

            switch (e.ID)
            {
                case "Image.Zoom":
                    if ((GetZoomValueFromCombo != ((DisplayControl)BPManager.Instance.ImageViewer).ImageControl.Zoom)
                        ||  !((CommandChoice)e).SelectedText.EndsWith(Resources.ZoomComboPercentSign, StringComparison.CurrentCulture))
                    {
                        ((CommandChoice)e).SelectedText = String.Format(
                            System.Globalization.CultureInfo.CurrentCulture,
                            Resources.ZoomFormat,
                            ((DisplayControl)BPManager.Instance.ImageViewer).ImageControl.Zoom);
                    }
                    e.Enabled = true;
                    break;
                default:
                    e.Enabled = true;
                    break;
            }
        }

        /// <summary>
        /// Requires the viewer to be a DisplayControl. Zoom in and zoom out push the new level into
        /// the combo at once, while fit commands leave the combo text for ZoomUpdate to correct.
        /// Other IDs fall to the preset parser.
        /// </summary>
        protected virtual void ZoomClicked(object sender, CommandClickedArgs args)
        {

            ImageControl imageControl = ((DisplayControl)BPManager.Instance.ImageViewer).ImageControl;
            switch (args.Command.ID)
            {
                case "Image.ZoomIn":
                    imageControl.ZoomIn();
                    ((CommandChoice)BaseProject.CommandManager["Image.Zoom"]).SelectedText = String.Format(
                        System.Globalization.CultureInfo.CurrentCulture,
                        Resources.ZoomFormat,
                        imageControl.Zoom);
                    break;
                case "Image.ZoomOut":
                    imageControl.ZoomOut();
                    ((CommandChoice)BaseProject.CommandManager["Image.Zoom"]).SelectedText = String.Format(
                        System.Globalization.CultureInfo.CurrentCulture,
                        Resources.ZoomFormat,
                        imageControl.Zoom);
                    break;
                case "Image.ZoomFitWidth":
                    imageControl.ZoomFit(ImageZoomFit.FitWidth);
                    break;
                case "Image.ZoomFitHeight":
                    imageControl.ZoomFit(ImageZoomFit.FitHeight);
                    break;
                case "Image.ZoomFitWindow":
                    imageControl.ZoomFit(ImageZoomFit.FitWindow);
                    break;
                default:
                    // The combo's own ID, "Image.Zoom", has no trailing dot, so it never reaches
                    // the parse below. The fit, in and out IDs were already matched above.
                    if (args.Command.ID.StartsWith("Image.Zoom."))
                    {
                        try
                        {
                            // For "Image.Zoom.75" the suffix "75" becomes 75. Any exception from
                            // parsing or from setting Zoom is caught and ignored, leaving the zoom
                            // as it was.
                            int zoomValue = Convert.ToInt32(args.Command.ID.Substring("Image.Zoom.".Length), System.Globalization.CultureInfo.CurrentCulture);
                            imageControl.Zoom = zoomValue;
                        }
                        catch
                        {
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Rotation is enabled only while an image file is loaded.
        /// </summary>
        protected virtual void RotateUpdated(object source, Command e)
        {
            if (String.IsNullOrEmpty(BPManager.Instance.ImageViewer.CurrentImageFile))
            {
                e.Enabled = false;
                return;
            }

            e.Enabled = true;
        }

        /// <summary>
        /// Rotates the image shown in the viewer, then asks the thumbnail viewer, if there is one,
        /// to redraw the current page. An unmatched ID still triggers that redraw.
        /// </summary>
        protected virtual void RotateClicked(object sender, CommandClickedArgs args)
        {
            Obnevio.UI.ImageControl control = ((DisplayControl)BPManager.Instance.ImageViewer).ImageControl;
            switch (args.Command.ID)
            {
                case "Image.Rotate90":
                    control.RotateImage(Obnevio.UI.ImageRotation.Ninety);
                    break;
                case "Image.Rotate180":
                    control.RotateImage(Obnevio.UI.ImageRotation.OneEighty);
                    break;
                case "Image.Rotate270":
                    control.RotateImage(Obnevio.UI.ImageRotation.TwoSeventy);
                    break;
            }

            // Update thumbnails
            if (BPManager.Instance.ThumbnailViewer != null)
            {
                BPManager.Instance.ThumbnailViewer.UpdatePage(BPManager.Instance.CurrentPage);
            }
        }

        /// <summary>
        /// Static cache shared by every instance. It stays null until ZoomValues is first read.
        /// </summary>
        private static Collections.Display<int>[] zoomValues;
        public static Collections.Display<int>[] ZoomValues
        {
            get
            {
                if (zoomValues == null)
                    LoadZoomValues();
                return zoomValues;
            }
        }
        /// <summary>
        /// Splits the resource on its delimiter into alternating pieces: display text at even
        /// indexes and integer values at odd indexes. Six pieces give three entries, and entry 1
        /// pairs pieces 2 and 3. An odd trailing piece is dropped. A value piece that is not an
        /// integer makes int.Parse throw.
        /// </summary>
        private static void LoadZoomValues()
        {
            string[] pairs = Resources.ZoomCombo.Split(new string[] { Resources.ZoomComboDelimiter }, StringSplitOptions.None);
            zoomValues = new Collections.Display<int>[pairs.Length / 2];
            for (int i = 0; i < pairs.Length / 2; i++)
                zoomValues[i] = new Collections.Display<int>(int.Parse(pairs[i * 2 + 1], System.Globalization.CultureInfo.CurrentCulture), pairs[i * 2]);
        }

        #region IEnumerable<Command> Members

        /// <summary>
        /// Yields only the locally recorded commands, including the zoom combo but not vetoed
        /// commands or the -1 preset.
        /// </summary>
        public IEnumerator<Command> GetEnumerator()
        {
            return ((IEnumerable<Command>)commands).GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((System.Collections.IEnumerable)commands).GetEnumerator();
        }

        #endregion
    }
}
