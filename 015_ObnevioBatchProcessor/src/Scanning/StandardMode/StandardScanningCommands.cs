/*
 * Extends the base scanning command set with three extra commands: a tree toggle, an add-OCR
 * action and a send-immediately switch. Each new command is wired to the overridden Update and
 * Clicked handlers, which run the base handler first and then handle their own IDs. The sample
 * image handlers reuse the current document class's first sample image or create one, then refresh
 * the image viewer. Deleting a document can require confirmation, and OnActionAddProcess refuses a
 * second OCR process, matching the enabled state set for the add-OCR command.
 */
namespace Obnevio.BatchProcessor.Scanning.StandardMode
{
    using System;
    using System.Windows.Forms;
    using ComponentModel;
    using Project;

    public class StandardScanningCommands : ObnevioScanningCommands
    {
        public StandardScanningCommands( RightToLeft rtl )
            : base( rtl )
        {
        }

        protected override void CreateActionCommands()
        {
            // The base actions are created first, and the two extra actions are added after them.
            base.CreateActionCommands();
            CreateActionAddDefaultOcr();
            CreateActionSendImmediately();
        }

        protected override void CreateActionClearAllFields()
        {
            base.CreateActionClearAllFields();
            // The base call comes first; the page type's display name is then added as metadata to
            // the command stored under "Action.ClearFields".
            BaseProject.CommandManager["Action.ClearFields"].AddMetadata( Obnevio.ComponentModel.EnumAttribute.GetDisplayName( SessionItemType.Page ) );
        }

        protected override void OnScanSampleImage( object sender, CommandClickedArgs args )
        {
            var scannedPage = BPManager.Instance.SessionProcessor.ScanSinglePage();
            if (scannedPage == null)
            {
                // A null scan shows a message and changes nothing else, so the sample image list
                // is left as it was.
                BPManager.ShowMessageBox(Resources.NoSampleImageScanned);
            }
            else
            {
                SampleImage sampleImage;
                // Only the first sample image is used: it is reused when present, otherwise a new
                // one is created and added, so a class with none gains exactly one.
                if (ScanSession.CurrentDocumentClass.SampleImages.Count > 0)
                {
                    sampleImage = ScanSession.CurrentDocumentClass.SampleImages[0];
                }
                else
                {
                    sampleImage = new SampleImage();
                    ScanSession.CurrentDocumentClass.SampleImages.Add( sampleImage );
                }

                if (scannedPage != null)
                {
                    // The scanned path replaces the sample image's file only when that file
                    // exists, and only then is the scanned page item cleaned up. Otherwise the
                    // sample image keeps its previous file.
                    if (System.IO.File.Exists(scannedPage.ImageFile))
                    {
                        sampleImage.ImageFile = scannedPage.ImageFile;
                        BPManager.Instance.SessionProcessor.CleanupItem(scannedPage);
                    }
                }

                // The viewer shows whatever file the sample image now holds.
                if (BPManager.Instance.ImageViewer != null)
                {
                    BPManager.Instance.ImageViewer.CurrentImageFile = sampleImage.ImageFile;
                }

                if (BPManager.Instance.ImageViewer != null)
                {
                    BPManager.Instance.ImageViewer.EnsureImageVisible();
                }
            }
        }

        protected override void OnImportSampleImage( object sender, CommandClickedArgs args )
        {
            SampleImage sampleImage;
            if (ScanSession.CurrentDocumentClass.SampleImages.Count > 0)
            {
                sampleImage = ScanSession.CurrentDocumentClass.SampleImages[0];
            }
            else
            {
                sampleImage = new SampleImage();
                ScanSession.CurrentDocumentClass.SampleImages.Add( sampleImage );
            }

            // The viewer is refreshed only after a successful import. Clearing its file first
            // makes the next assignment a change even when the path equals the one already shown.
            // EnsureImageVisible runs whether or not the import succeeded.
            if (sampleImage.ImportSampleImage())
            {
                if (BPManager.Instance.ImageViewer != null)
                {
                    BPManager.Instance.ImageViewer.CurrentImageFile = string.Empty;
                    BPManager.Instance.ImageViewer.CurrentImageFile = sampleImage.ImageFile;
                }
            }

            if (BPManager.Instance.ImageViewer != null)
            {
                BPManager.Instance.ImageViewer.EnsureImageVisible();
            }
        }

        protected override void EditItemClicked( object sender, CommandClickedArgs args )
        {
            // With Confirm Delete on, a document is deleted only once the user agrees.
            if (args.Command.ID == "Edit.Delete" && BPManager.Instance.CurrentItem is Document && ScanSettings.Current.ConfirmDelete
                && BPManager.ShowMessageBox( Resources.ConfirmDeleteDocument, MessageBoxButtons.YesNo, MessageBoxIcon.Question ) != DialogResult.Yes)
            {
                // Because the conditions short-circuit, the dialog appears only for Edit.Delete on
                // a Document with ConfirmDelete on. Any answer other than Yes ends the click
                // without calling the base handler.
                return;
            }
            base.EditItemClicked( sender, args );
        }

        protected override void CreateViewCommands()
        {
            base.CreateViewCommands();
            CreateViewToggleTrees();
        }

        protected virtual void CreateViewToggleTrees()
        {
            var toggleTreeCommand = new Command();
            toggleTreeCommand.Name = Resources.Command_ToggleTrees;
            toggleTreeCommand.Description = Resources.Command_ToggleTreesDesc;
            toggleTreeCommand.ID = "View.ToggleTrees";
            // The shortcut is Ctrl+Alt+Q. All three commands added here use the same suggested
            // rank, View plus three Medium steps.
            toggleTreeCommand.DefaultKey = Keys.Control | Keys.Alt | Keys.Q;
            toggleTreeCommand.AddMetadata( ViewCommand );
            toggleTreeCommand.SuggestedRank = CommandAreaOrder.View + CommandAreaOrder.Medium * 3;
            // ViewItemUpdated and ViewItemClicked are the overrides below, which handle this ID
            // after the base handlers run.
            toggleTreeCommand.Update += this.ViewItemUpdated;
            toggleTreeCommand.Clicked   += this.ViewItemClicked;
            this.AddCommand(toggleTreeCommand);
        }

        protected virtual void CreateActionAddDefaultOcr()
        {
            var addOcrCommand = new Command();
            addOcrCommand.Name = Resources.Command_ActionAddOcr;
            addOcrCommand.Description = Resources.Command_ActionAddOcrDesc;
            addOcrCommand.ID = "Action.AddOcr";
            addOcrCommand.AddMetadata( ActionCommand );
            addOcrCommand.IconFile = Resources.OcrSettings;
            addOcrCommand.SuggestedRank = CommandAreaOrder.View + CommandAreaOrder.Medium * 3;
            // Both added action commands share ActionItemUpdated and ActionItemClicked and are
            // told apart there by ID.
            addOcrCommand.Update += this.ActionItemUpdated;
            addOcrCommand.Clicked   += this.ActionItemClicked;
            this.AddCommand(addOcrCommand);
        }

        protected void CreateActionSendImmediately()
        {
            var sendImmediatelyCommand = new Command();
            sendImmediatelyCommand.Name = Resources.Command_SendImmediately;
            sendImmediatelyCommand.Description = Resources.Command_SendImmediatelyDesc;
            sendImmediatelyCommand.ID = "Action.SendImmediately";
            sendImmediatelyCommand.AddMetadata( ActionCommand );
            sendImmediatelyCommand.IconFile = Resources.SendImmediatelyIcon;
            sendImmediatelyCommand.SuggestedRank = CommandAreaOrder.View + CommandAreaOrder.Medium * 3;
            sendImmediatelyCommand.Update += this.ActionItemUpdated;
            sendImmediatelyCommand.Clicked   += this.ActionItemClicked;
            this.AddCommand(sendImmediatelyCommand);
        }

        protected override void ActionItemClicked( object sender, CommandClickedArgs args )
        {
            base.ActionItemClicked( sender, args );

            switch (args.Command.ID)
            {
                case "Action.AddOcr":
                    // The cast throws InvalidCastException unless the document class's process
                    // factory implements IOcrProcessFactory. Its default OCR process is then
                    // passed to the click of the Action.AddProcess command.
                    var ocrFactory = (IOcrProcessFactory)ScanSession.CurrentDocumentClass.ImageProcesses.Factory;
                    BaseProject.CommandManager["Action.AddProcess"].Click(ocrFactory.DefaultOcrProcess);
                    break;
                case "Action.SendImmediately":
                    // Each click flips the session flag, and ActionItemUpdated shows it as the
                    // command's checked state.
                    ScanSession.CurrentSession.SendImmediately = !ScanSession.CurrentSession.SendImmediately;
                    break;
            }
        }

        protected override void ActionItemUpdated( object source, Command e )
        {
            base.ActionItemUpdated( source, e );

            switch (e.ID)
            {
                case "Action.AddOcr":
                    // Add OCR is enabled only while no engine is running and the document class
                    // has no OCR process yet.
                    e.Enabled = !BPManager.Instance.CurrentSession.EngineManager.IsEngineRunning && !ScanSession.CurrentDocumentClass.ImageProcesses.ContainsOcrProcess();
                    break;
                case "Action.SendImmediately":
                    e.Enabled = true;
                    e.Checked = ScanSession.CurrentSession.SendImmediately;
                    break;
                case "Action.ScanSampleImage":
                case "Action.ImportSampleImage":

                    // The sample image commands are enabled only when the current item is a
                    // Document, Volume or Folder.
                    e.Enabled = BPManager.Instance.CurrentItem.ItemType == SessionItemType.Document
                                || BPManager.Instance.CurrentItem.ItemType == SessionItemType.Volume
                                || BPManager.Instance.CurrentItem.ItemType == SessionItemType.Folder;
                    break;
            }
        }

        protected override void ViewItemUpdated( object source, Command e )
        {
            base.ViewItemUpdated( source, e );

            switch (e.ID)
            {
                case "View.ToggleTrees":
                    // Visibility follows the enabled state, so the command is hidden whenever no
                    // session tree viewer exists.
                    e.Enabled = (BPManager.Instance.SessionTreeViewer != null);
                    e.Visible = e.Enabled;
                    break;
            }
        }

        protected override void ViewItemClicked( object sender, CommandClickedArgs args )
        {
            base.ViewItemClicked( sender, args );

            switch (args.Command.ID)
            {
                case "View.ToggleTrees":
                    var sessionTreeViewer = BPManager.Instance.SessionTreeViewer;

                    if (sessionTreeViewer != null)
                    {
                        // Collapse becomes Expand, Expand becomes Collapse, and any other state
                        // becomes Expand.
                        switch (sessionTreeViewer.ToggleState)
                        {
                            case TreeToggleState.Collapse:
                                sessionTreeViewer.ToggleState = TreeToggleState.Expand;
                                break;
                            case TreeToggleState.Expand:
                                sessionTreeViewer.ToggleState = TreeToggleState.Collapse;
                                break;
                            default:
                                sessionTreeViewer.ToggleState = TreeToggleState.Expand;
                                break;
                        }
                    }
                    break;
            }
        }

        protected override void OnActionAddProcess( Type type )
        {
            var curDoc = ScanSession.CurrentDocumentClass;
            var process = (ProcessProxy)curDoc.ImageProcesses.Factory.CreateProcess( type );

            // A document class may hold only one OCR process. A second one is not added, and the
            // error is both shown in a box and passed to BaseProject.ShowErrorMessage.
            if (process.IsOcrProcess && curDoc.ImageProcesses.ContainsOcrProcess())
            {
                var exception = ER.NewInvalidOperationException( 200 );
                BPManager.ShowErrorBox( exception.Message );
                BaseProject.ShowErrorMessage( exception, true );
                return;
            }
            else
            {
                // After the process is added, the tree toggle is set to Collapse.
                BPManager.Instance.ItemProcessor.AddItem( curDoc.ImageProcesses, process );
                BPManager.Instance.SessionTreeViewer.ToggleState = TreeToggleState.Collapse;
            }
        }
    }
}
