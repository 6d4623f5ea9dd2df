/*
 * Extends the batch-processor command set with scanning commands and routes their clicks and
 * enabled-state updates to the current session through the BPManager singleton. The Create methods
 * build commands with an ID, a category in metadata and a rank, and wire them to the shared
 * FileItemClicked, ScanItemClicked or HelpItemClicked handlers. Those handlers switch on the
 * command ID. ScanItemUpdate and ActionItemUpdated turn commands off while the session's engine is
 * running. Stopping a scan and testing image processes run on thread-pool threads. Dialogs open
 * modally over the main form and copy its right-to-left setting.
 */
using System;
using System.Windows.Forms;
using Obnevio.Project;
using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.BatchProcessor.Runtime;
using Obnevio.BatchProcessor.UI;
using Obnevio.ComponentModel;
using Obnevio.UI;
using System.Threading;
using System.Collections.Generic;

namespace Obnevio.BatchProcessor.Scanning
{
	public class ObnevioScanningCommands : Obnevio.BatchProcessor.BPCommands
	{
		/// <summary>
		/// Created on first use and reused for every rotated page that is not current; it points at
		/// a page's image file only while that one page is rotated.
		/// </summary>
		private Obnevio.UI.ImageControl thumbnailRotator;
		public ObnevioScanningCommands(System.Windows.Forms.RightToLeft rtl) : base(rtl) {}

		#region Page actions

		/// <summary>
		/// Rotates the selected thumbnail
		/// </summary>
		protected override void RotateSelectedThumbnails(bool rotateLeft)
		{
			if (thumbnailRotator == null)
				thumbnailRotator = new Obnevio.UI.ImageControl();

			// A left turn is passed as the 270-degree rotation and a right turn as 90 degrees.
			ImageRotation rotation = rotateLeft ? ImageRotation.TwoSeventy : ImageRotation.Ninety;
			foreach(Page page in BPManager.Instance.SelectedPages)
			{
				// The page shown in the viewer is rotated through the viewer's own image control,
				// so the displayed image turns too; every other selected page is rotated by file
				// through the helper control.
				if (BPManager.Instance.CurrentPage != page)
				{
					thumbnailRotator.Filename = page.ImageFile;
					thumbnailRotator.RotateImage(rotation);
					// Detaches the helper control from this page's file before the next page is
					// handled.
					thumbnailRotator.Filename = null;
				}
				else
					((DisplayControl)(object)BPManager.Instance.ImageViewer).ImageControl.RotateImage(rotation);
			}
			base.RotateSelectedThumbnails (rotateLeft);
		}

		/// <summary>
		/// Returns true if the user should see the prompt to create a document when a page is scanned.
		/// </summary>
		protected override bool ShouldPromptToCreateDocument
		{
			get 
			{
				return ScanSettings.Current.GetUISetting(ScanningUISettings.PromptCreateNewDocument); 
			}
		}

		#endregion

		#region Action commands
		protected override void CreateActionScanSampleImage()
		{
			base.CreateActionScanSampleImage();
			// After the base method runs, the command registered under this ID is also tagged with
			// the document-class and document item types.
			BaseProject.CommandManager["Action.ScanSampleImage"].AddMetadata(SessionItemType.DocumentClass.ToString());
			BaseProject.CommandManager["Action.ScanSampleImage"].AddMetadata(SessionItemType.Document.ToString());
		}

		protected override void CreateActionImportSampleImage()
		{
			base.CreateActionImportSampleImage();
			BaseProject.CommandManager["Action.ImportSampleImage"].AddMetadata(SessionItemType.DocumentClass.ToString());
			BaseProject.CommandManager["Action.ImportSampleImage"].AddMetadata(SessionItemType.Document.ToString());
		}
		#endregion

		protected override bool OnBeforeAddCommand(Command command)
		{
			command.Clicked += new CommandClickHandler(command_Clicked);
			return base.OnBeforeAddCommand(command);
		}

		private void command_Clicked(object sender, CommandClickedArgs args) {}


		#region Field Actions
		protected override void OnClearFields(object sender, CommandClickedArgs args)
		{
			// Commits the property viewer's edits before any values are cleared.
			BPManager.Instance.PropertyViewer.Save();
			SessionItemType type = BPManager.Instance.CurrentItem.ItemType;
			ScanSession session = (ScanSession)BPManager.Instance.CurrentSession;
			BPManager.Instance.MainForm.Select();

			// Only session-level and document-level field values are cleared; for a page nothing
			// is removed, but the change notification and the base call below still run.
			switch(type)
			{
					// Session selected
				case SessionItemType.SessionDocumentProps:
					session.DocumentProperties.Fields.FieldValueStore.Clear();
					break;
					// Document selected
				case SessionItemType.DocumentProps:
					((Document)BPManager.Instance.CurrentItem).Fields.FieldValueStore.Clear();
					break;
					// Page selected
				case SessionItemType.PageProps:
					break;
			}
			// Reports the current item as changed with the "FieldValueChanged" reason, whichever
			// case was taken.
			BPManager.Instance.ItemProcessor.UpdateItem(BPManager.Instance.CurrentItem, "FieldValueChanged");
			base.OnClearFields(sender, args);
		}
		protected override void OnUpdateActionClearFields(Command e)
		{
			SessionItemType type = BPManager.Instance.CurrentItem.ItemType;
			// Enabled for the same three item types OnClearFields handles, pages included, even
			// though clearing a page removes nothing.
			e.Enabled = (type == SessionItemType.SessionDocumentProps) || (type == SessionItemType.DocumentProps) || (type == SessionItemType.PageProps);
		}

		#endregion

		#region Override Methods
		protected override void CreateScanCommands()
		{
			// The engine-choice and insert-page commands are added before the base scan commands.
			CreateEngineSelectionCommand();
			CreateInsertPage();
			base.CreateScanCommands ();
		}

		protected override void CreateHelpCommands()
		{
			base.CreateHelpCommands();
		}

		protected override void CreateOtherCommands()
		{
			base.CreateOtherCommands();
			CreateCustomizeKeyboardCommand();
			CreateOptions();
			CreateClearDataCache();
		}

		/// <summary>
		/// Has a Clicked handler but no Update handler, so HelpItemUpdate never sets this command's
		/// enabled state.
		/// </summary>
		private void CreateClearDataCache()
		{
			Command command = new Command(); 
			command.Name = Resources.Command_ClearCache;
			command.Description = Resources.Command_ClearCacheDesc;
			command.ID = "Help.RefreshCaches";
			command.AddMetadata(BPCommands.HelpCommand);
			command.SuggestedRank = 2;
			command.Clicked += new CommandClickHandler(HelpItemClicked);
			this.AddCommand(command);
		}

		protected virtual void CreateCustomizeKeyboardCommand()
		{
			Command command = new Command(); 
			command.Name = Resources.Command_CustomKeyboard;
			command.Description = Resources.Command_CustomKeyboardDesc;
			command.ID = "File.CustomizeKeyboard";
			command.AddMetadata(BPCommands.FileCommand);
			command.SuggestedRank = 2;
			command.Clicked += new CommandClickHandler(FileItemClicked);
			command.Update += new CommandEventHandler(FileItemUpdate);
			this.AddCommand(command);		
		}

		protected virtual void CreateOptions()
		{
			Command command = new Command(); 
			command.Name = Resources.Command_Options;
			command.Description = Resources.Command_OptionsDesc;
			command.ID = "File.Options";
			command.AddMetadata(BPCommands.FileCommand);
			command.SuggestedRank = 1;
			command.Clicked += new CommandClickHandler(FileItemClicked);
			command.Update += new CommandEventHandler(FileItemUpdate);
			this.AddCommand(command);
		}
		protected virtual void CreateInsertPage()
		{
			Command command = new Command();
			command.Name = Resources.Command_InsertPage;
			command.Description = Resources.Command_InsertPageDesc;
			command.ID = "Scan.InsertPage";
			command.AddMetadata(BPCommands.ScanCommand);
			command.SuggestedRank = 1;
			command.Clicked += new CommandClickHandler(ScanItemClicked);
			command.Update += new CommandEventHandler(ScanItemUpdate);
			this.AddCommand(command);
		}
		/// <summary>
		/// Its clicks and updates reach ScanItemClicked and ScanItemUpdate, which match it by its
		/// "Scan.ChooseEngine" ID.
		/// </summary>
		protected virtual void CreateEngineSelectionCommand()
		{
			Command command = new Command();
			command.Name = Resources.Command_ScanChooseEngine;
			command.Description = Resources.Command_ScanChooseEngineDesc;
			command.ID = "Scan.ChooseEngine";
			command.AddMetadata(BPCommands.ScanCommand);
			command.SuggestedRank = 1;
			command.Clicked += new CommandClickHandler(ScanItemClicked);
			command.Update += new CommandEventHandler(ScanItemUpdate);
			this.AddCommand(command);
		}


		/// <summary>
		/// Returns without adding anything when the UI culture name starts with "en" or the
		/// translate URL resource is empty; for example, culture "en-GB" adds nothing, while
		/// "de-DE" with a URL set adds Help.Translate.
		/// </summary>
		protected virtual void CreateTranslationCommand()
		{
			if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("en", StringComparison.CurrentCultureIgnoreCase) || String.IsNullOrEmpty(Resources.TranslateURL))
				return;

			Command command = new Command(); 
			command.Name = Resources.Command_Translation;
			command.Description = Resources.Command_TranslationDesc;
			command.ID = "Help.Translate";
			command.AddMetadata(BPCommands.HelpCommand);
			command.SuggestedRank = 3;
			command.Clicked += new CommandClickHandler(HelpItemClicked);
			command.Update += new CommandEventHandler(HelpItemUpdate);
			this.AddCommand(command);
		}

		/// <summary>
		/// Does not call the base method, so nothing is created for this action here.
		/// </summary>
		protected override void CreateActionRunProcess()
		{
		}

		protected override void CreateActionAddProcessToProfile()
		{
		}

		/// <summary>
		/// The dialog shows 1-based page numbers, and callers use 0-based indexes: index 4 shows as
		/// page 5, and choosing 7 returns 6. A cancelled dialog leaves the result to the base
		/// method.
		/// </summary>
		protected override int ShowGotoPageDialog(int pageIndex, int totalPages)
		{
			using(GotoPageDialog dialog = new GotoPageDialog(totalPages))
			{
				dialog.RightToLeftLayout = true;
				dialog.RightToLeft = BPManager.Instance.MainForm.RightToLeft;
				dialog.PageNumber = pageIndex + 1;
				if (dialog.ShowDialog(BPManager.Instance.MainForm) == DialogResult.OK)
				{
					return dialog.PageNumber -1;
				}
			}
			return base.ShowGotoPageDialog (pageIndex, totalPages);
		}
		#endregion

		#region Scan Methods

		/// <summary>
		/// The base handler runs after every case, including IDs matched here, and any exception
		/// from either is shown as an error message instead of propagating.
		/// </summary>
		protected override void ScanItemClicked(object sender, CommandClickedArgs args)
		{
			try
			{
				switch(args.Command.ID)
				{
					case "Scan.Start" :
						StartScanning();
						break;
					case "Scan.Stop" :
						StopScanning();
						break;
					case "Scan.ShowSetup" :
						ShowScanDialog();
						break;
					case "Scan.ShowOptions" :
						ShowScanOptions();
						break;
					case "Scan.ShowSettings" :
						ShowScanSettings();
						break;
					case "Scan.ChooseEngine" :
						ShowEngineSelectionDialog();
						break;
					case "Scan.InsertPage" :
						ScanInsertPage();
						break;
					case "Scan.Rescan" :
						RescanPage(false);
						break;
					case "Scan.RescanCurrent":
						RescanPage(true);
						break;
					case "Scan.Resume":
						ResumeScanning();
						break;
				}
				base.ScanItemClicked (sender, args);

			}
			catch(Exception ex)
			{
				BaseProject.ShowErrorMessage(ex);
			}
		}

		private static void ResumeScanning()
		{
			BPManager.Instance.SessionProcessor.ResumeScanning();
		}


		protected override void OnTestProcess(object sender, CommandClickedArgs args)
		{
			// The proxy comes from the sender, or else from the current item; if neither is a
			// proxy, nothing happens.
			ProcessProxy proxy = sender as BatchProcessor.ComponentModel.ProcessProxy;
			if (proxy == null)
				proxy = BPManager.Instance.CurrentItem as BatchProcessor.ComponentModel.ProcessProxy;

			if (proxy != null)
			{
				try 
				{
					ScanSession session = (BPManager.Instance.CurrentSession as ScanSession);
					if (session != null)
					{
						// At least one sample image is needed because the test callback always
						// reads the first one.
						if (session.DocumentClass.SampleImages.Count == 0)
						{
							RtlMessageBox.Show(BPManager.Instance.MainForm, Resources.NeedSampleImage, BaseProject.Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
							return;
						}

						// Copies the class's processes up to and including the chosen proxy, so
						// testing stops at that step; with processes A, B, C and B chosen, the
						// list is A, B. Each copied proxy's Parent is set back to the class's own
						// collection after it is added.
						ImageProcesses processToTest = null;
						if (proxy != null)
						{
							processToTest = new ImageProcesses();
							ImageProcesses processes = session.DocumentClass.ImageProcesses;
							foreach(ProcessProxy p in processes)
							{
								processToTest.Add(p);
								p.Parent = processes;
								if (p == proxy)
									break;
							}
						}
						else						
							processToTest = session.DocumentClass.ImageProcesses;						

						// The test runs on a thread-pool thread, so the UI thread returns from the
						// click right away.
						ThreadPool.QueueUserWorkItem(new WaitCallback(this.TestProcessCallback), processToTest);
					}
				}
				catch(Exception ex)
				{
					ErrorDetailsDialog dlg = new ErrorDetailsDialog(ex);
					dlg.RightToLeftLayout = true;
					dlg.RightToLeft = BPManager.Instance.MainForm.RightToLeft;
					dlg.ShowDialog(BPManager.Instance.MainForm);
				}
			}
		}

		private void TestProcessCallback(object stateInfo)
		{
			try 
			{
				// Returns without testing if the state object cannot be cast to ProcessList.
				ProcessList processPath = stateInfo as ProcessList;
				if (processPath == null)
					return;

				Application.DoEvents();
				// Only the file path of the class's first sample image is passed on; the new
				// SampleImage just carries it.
				SampleImage image = new SampleImage(true);
				image.ImageFile = ((ScanSession)BPManager.Instance.CurrentSession).DocumentClass.SampleImages[0].ImageFile;
				((ScanSessionProcessor)BPManager.Instance.SessionProcessor).TestProcesses(processPath, image.ImageFile);			
			}
			catch(Exception ex)
			{
				BaseProject.ShowErrorMessage(ex);
			}
		}	


		/// <summary>
		/// fromContextMenu selects the first selected page instead of the viewer's current page,
		/// and makes it current after the rescan. Nothing happens unless the current item is a
		/// document and a page was found.
		/// </summary>
		protected virtual void RescanPage(bool fromContextMenu)
		{
			try
			{
				Page selectedPage;
				Document currDoc = BPManager.Instance.CurrentItem as Document;
				if (fromContextMenu)
					selectedPage = BPManager.Instance.SelectedPages[0];
				else
					selectedPage = BPManager.Instance.CurrentPage;

				if (selectedPage != null && currDoc != null)	
				{
					BPManager.Instance.SessionProcessor.RescanPage(currDoc, selectedPage);
					if (fromContextMenu)
						BPManager.Instance.CurrentPage = selectedPage;
				}
			}
			catch(Exception ex)
			{
				BaseProject.ShowErrorMessage(ex);
			}
		}

		protected virtual void ScanInsertPage()
		{
			try
			{
				Document currDoc = BPManager.Instance.CurrentItem as Document;
				if (currDoc != null)
				{
					using(InsertNewPageDialog dlg = new InsertNewPageDialog())
					{
						dlg.TotalPageCount = currDoc.Count;
						dlg.PageCount = currDoc.Count;
						dlg.RightToLeftLayout = true;
						dlg.RightToLeft = BPManager.Instance.MainForm.RightToLeft;
						if (dlg.ShowDialog(BPManager.Instance.MainForm) == DialogResult.OK)
						{
							BPManager.ShowMessageBox(Resources.PromptForScan);
							// Turns the dialog's choice into a 0-based insert position: before the
							// first page gives 0, after the last gives the page count, and
							// otherwise the dialog's page number is used. The scan processor gets
							// that position plus one; for a 5-page document, "after last" gives
							// index 5 and passes 6.
							int insertIndex = 0;
							if (dlg.BeforeFirst)
								insertIndex = 0;
							else if (dlg.AfterLast)
								insertIndex = currDoc.Count;
							else
								insertIndex = dlg.PageCount;

							Page page = BPManager.Instance.SessionProcessor.ScanInsertPage(insertIndex + 1);
							// A null page ends the insert and leaves the document unchanged.
							if (page == null) return;
							currDoc.Insert(insertIndex, page);
							// The kept copy, which the next start recovers, gets the page too.
							((IStorageItem)currDoc).Save();
                            // The new page becomes the selected item, and the thumbnails are
                            // refreshed when a thumbnail viewer exists.
                            BPManager.Instance.ItemProcessor.SelectItem(page);
							if (BPManager.Instance.ThumbnailViewer != null)
								BPManager.Instance.ThumbnailViewer.UpdateItem();
						}
					}
				}
			}
			catch(Exception ex)
			{
				BaseProject.ShowErrorMessage(ex);
			}
		}

		protected override void ScanItemUpdate(object source, Command e)
		{
			try
			{		
				switch(e.ID)
				{
					// Start is off while the engine runs, or while the session sends immediately
					// and the processor is still storing; with no session, Start and Stop keep
					// their earlier state.
					case "Scan.Start" :
						if (BPManager.Instance.CurrentSession != null)
							e.Enabled = !(BPManager.Instance.CurrentSession.EngineManager.IsEngineRunning || (BPManager.Instance.CurrentSession.SendImmediately && BPManager.Instance.SessionProcessor.IsStoring));
						break;
					case "Scan.Stop" :
						if (BPManager.Instance.CurrentSession != null)
							e.Enabled = BPManager.Instance.CurrentSession.EngineManager.IsEngineRunning;
						break;
					case "Scan.InsertPage":	
					case "Scan.Rescan" :
						// Insert and rescan need a current page and an idle engine.
						e.Enabled = (BPManager.Instance.CurrentPage != null) && (!BPManager.Instance.CurrentSession.EngineManager.IsEngineRunning);
						break;
					case "Scan.RescanCurrent" :
						// Needs an idle engine and exactly one selected page, because
						// RescanPage(true) works on the first selected page.
						if (BPManager.Instance.CurrentSession.EngineManager.IsEngineRunning)
						{
							e.Enabled = false;
							return;
						}
						e.Enabled = BPManager.Instance.SelectedPages.Count == 1;
						break;
					case "Scan.Resume":
						// Resume is offered only when the processor can resume and the session
						// does not send immediately.
						e.Enabled = BPManager.Instance.SessionProcessor.CanResume && !BPManager.Instance.CurrentSession.SendImmediately;
						break;
					default:
						base.ScanItemUpdate (source, e);
						// Other scan commands keep the base decision but are also turned off while
						// the engine runs.
						e.Enabled &= !BPManager.Instance.CurrentSession.EngineManager.IsEngineRunning;
						break;
				}
			}
			catch(Exception ex)
			{
				BaseProject.ShowErrorMessage(ex);
			}
		}

		protected virtual void ShowScanSettings()
		{
			BPManager.Instance.CurrentSession.EngineManager.CurrentEngine.ShowAdvancedDialog(BPManager.Instance.MainForm.Handle);
		}

		protected virtual void ShowScanOptions()
		{
			BPManager.Instance.CurrentSession.EngineManager.CurrentEngine.ShowOptionsDialog(BPManager.Instance.MainForm.Handle);
		}

		protected virtual void ShowScanDialog()
		{
			BPManager.Instance.CurrentSession.EngineManager.CurrentEngine.ShowSetupDialog(BPManager.Instance.MainForm.Handle);
		}

		/// <summary>
		/// Saves property edits and moves the selection to the session's document manager, or
		/// focuses the image viewer, before processing starts.
		/// </summary>
		protected virtual void StartScanning()
		{
			if (BPManager.Instance.PropertyViewer != null)
				BPManager.Instance.PropertyViewer.Save();

			if (BPManager.Instance.SessionTreeViewer != null)
			{
				BPManager.Instance.SessionTreeViewer.SelectedItem = BPManager.Instance.CurrentSession.DocumentManager;
                ((ICustomSelectionFocus)BPManager.Instance.SessionTreeViewer).SetSelectionFocus(true);
			}
			else
				BPManager.Instance.ImageViewer.Control.Focus();

			BPManager.Instance.SessionProcessor.StartProcessing();
		}

		protected virtual void StopScanning()
		{
			// StopProcessing runs on a thread-pool thread, so the click returns before stopping
			// has finished.
			ThreadPool.QueueUserWorkItem(new WaitCallback(InternalStopScanning));
		}

		private static void InternalStopScanning(object state)
		{
			BPManager.Instance.SessionProcessor.StopProcessing();
		}
		#endregion

		#region Menu Item Clicks
		/// <summary>
		/// Prompts the user to select an engine to be used for scanning.
		/// </summary>
		public static DialogResult ShowChooseEngineDialog()
		{
			try
			{
				// Registers the WIA engine if it is missing, before the available engine names are
				// read.
				EngineManager engineManager = BPManager.Instance.CurrentSession.EngineManager;
				if (! engineManager.HasEngine(typeof(Processes.Proxies.WIAProxy)))
					engineManager.AddEngine(typeof(Processes.Proxies.WIAProxy));
				List<string> availableEngines = new List<string>(engineManager.AvailableEngineNames);
				if (availableEngines.Count > 0)
				{
					using(ChooseEngineDialog dlg = new ChooseEngineDialog(availableEngines))
					{
						dlg.RightToLeftLayout = true;
						dlg.RightToLeft = BPManager.Instance.MainForm.RightToLeft;
						dlg.ShowEngineSetup = ScanSettings.Current.SetupAfterEngineChange;
						string oldEngine = engineManager.CurrentEngineName;
						dlg.SelectedEngine = oldEngine;
						if (dlg.ShowDialog(BPManager.Instance.MainForm) == DialogResult.OK)
						{
							if (!String.IsNullOrEmpty(dlg.SelectedEngine))
							{
								// The engine changes only when none was set or the names differ
								// ignoring case, so picking the same engine keeps the current one.
								if (String.IsNullOrEmpty(oldEngine) || (String.Compare(oldEngine, dlg.SelectedEngine, true) != 0))
									BPManager.Instance.SessionProcessor.ChangeEngine(engineManager.GetEngineTypeFromName(dlg.SelectedEngine));
							}
							if (dlg.ShowEngineSetup)
							{
								Application.DoEvents();
								// Opens setup by clicking the Scan.ShowSetup command, which
								// ScanItemClicked routes to ShowScanDialog.
								BaseProject.CommandManager["Scan.ShowSetup"].Click(BPManager.Instance.MainForm);
							}

							// The checkbox state is saved as the default for the next time this
							// dialog opens.
							ScanSettings.Current.SetupAfterEngineChange = dlg.ShowEngineSetup;
							return DialogResult.OK;
						}
						return DialogResult.Cancel;
					}
				}
			}
			catch (Exception ex)
			{
				ErrorDetailsDialog dlg = new ErrorDetailsDialog(ex);
				dlg.RightToLeftLayout = true;
				dlg.RightToLeft = BPManager.Instance.MainForm.RightToLeft;
				dlg.ShowDialog();
			}
			// Returned after an error and when no engines are available; only a cancelled dialog
			// returns Cancel.
			return DialogResult.OK;
		}

		protected virtual DialogResult ShowEngineSelectionDialog()
		{
			return ShowChooseEngineDialog();
		}

		protected override void FileItemClicked(object sender, CommandClickedArgs args)
		{
			// The base handler runs first, then the two IDs added by this class are handled.
			base.FileItemClicked (sender, args);
			switch(args.Command.ID)
			{
				case "File.CustomizeKeyboard":
					ShowKeyboardCustomizeDialog();
					break;
                case "File.Options":
                    OnShowOptionsDialog();
					break;
			}
		}

		protected override void HelpItemClicked(object sender, CommandClickedArgs args)
		{
			if (args.Command.ID == "Help.About")
			{
				if (BPManager.Instance.MainForm != null)
				{
					using(About dialog = new About(System.Reflection.Assembly.GetEntryAssembly(), Resources.AboutImage))
					{
						dialog.RightToLeftLayout = true;
						dialog.RightToLeft = BPManager.Instance.MainForm.RightToLeft;
						dialog.ShowDialog(BPManager.Instance.MainForm);
					}
				}
			}
			else if (args.Command.ID == "Help.RefreshCaches")
			{
				BaseProject.ResetProjectDataCache();
			}
			else if (args.Command.ID == "Help.Translate")
			{
				// Starts the translate URL resource through the shell, which opens its default
				// handler.
				System.Diagnostics.Process.Start(Resources.TranslateURL);
			}
			else
				base.HelpItemClicked (sender, args);
		}

		protected override void ActionItemUpdated(object source, Command e)
		{
			base.ActionItemUpdated (source, e);
			switch(e.ID)
			{
				case "Action.StoreItem" :
				case "Action.StoreAll" :
					// Storing is turned off while the engine is running, whatever the base update
					// decided.
					if (BPManager.Instance.CurrentSession.EngineManager.IsEngineRunning)
						e.Enabled = false;
					break;
			}
		}

		private void ShowKeyboardCustomizeDialog()
		{
			try
			{
				using(ShortcutKeyDialog dlg = new ShortcutKeyDialog())
				{
					dlg.RightToLeftLayout = true;
					dlg.RightToLeft = BPManager.Instance.MainForm.RightToLeft;

					// The help topic for the shortcut dialog depends on whether the application
					// runs as Basic.
					if (ScanSettings.Current.CommandLine.ApplicationType == ScanningApplicationType.Basic)
						LfHelpProvider.RegisterControl(dlg, "_Customize_Keyboard_Basic");
					else
						LfHelpProvider.RegisterControl(dlg, "_Customize_Keyboard");

					dlg.ShowDialog(BPManager.Instance.MainForm);
				}
			}
			catch(Exception ex)
			{
				BaseProject.ShowErrorMessage(ex);
			}
		}

		protected virtual void OnShowOptionsDialog()
		{
			List<Type> pageTypes = new List<Type>();
			ScanningApplicationType appType = ((ScanSettings)ScanSettings.Current).CommandLine.ApplicationType;
			Type initialSel = null;
			// Standard and Basic get different sets of option pages, and each opens on its first
			// page; any other application type shows no dialog.
			if (appType == ScanningApplicationType.Standard)
			{
				initialSel = typeof(Options.ScanningOptions);
				pageTypes.Add(initialSel);
				pageTypes.Add(typeof(Options.Toolbar));
				pageTypes.Add(typeof(Options.NavigationOptions));
				pageTypes.Add(typeof(Options.ViewOptions));
				pageTypes.Add(typeof(Options.Prompts));
				pageTypes.Add(typeof(Options.ScannedDocumentOptions));
			}
			else if (appType == ScanningApplicationType.Basic)
			{
				initialSel = typeof(Options.BasicOptions);
				pageTypes.Add(initialSel);
				pageTypes.Add(typeof(Options.ScannedDocumentOptions));
			}
			else
				return;

			// In web connection mode a web options page is loaded by its type name and left out if
			// the type cannot be found.
			if (((ScanSettings)ScanSettings.Current).CommandLine.ConnectionMode == ConnectionMode.Web)
			{
				Type type = TypeGetter.GetType("Obnevio.Connection.Web.UI.WebScanOptions, Obnevio.Connection.Web");
				if (type != null)
					pageTypes.Add(type);
			}
			Obnevio.UI.OptionsDialog.ShowOptionsDialogWithPages(BPManager.Instance.MainForm, BPManager.Instance, pageTypes.ToArray(), initialSel);
		}
		#endregion
	}
}
