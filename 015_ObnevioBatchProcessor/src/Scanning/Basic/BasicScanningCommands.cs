/*
 * Builds the command set for the basic scanning mode and handles those commands when they are
 * clicked or refreshed. Each Create hook runs the base version first and then adds its own Command
 * objects, each with a name, ID, metadata, rank and Clicked/Update handlers. Several hooks are
 * overridden with empty bodies, so the base versions of them do not run through this class.
 * Handlers call the base handler and then switch on the command ID, reading shared state from
 * BPManager.Instance and ScanSettings.Current. The Tools dialogs read and write the image
 * processes of the current BasicDocumentClass.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Obnevio.Base;
using Obnevio.BatchProcessor;
using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.BatchProcessor.Processes;
using Obnevio.BatchProcessor.Processes.Proxies;
using Obnevio.BatchProcessor.UI;
using Obnevio.Collections;
using Obnevio.ComponentModel;
using Obnevio.Project;

namespace Obnevio.BatchProcessor.Scanning.Basic
{
	/// <summary>
	/// Also acts as its own comparer, so OCR language lists can be sorted with Sort(this).
	/// </summary>
	public class BasicScanningCommands : ObnevioScanningCommands, IComparer<Display<string>>
	{
		#region Constructors and Destructors

		public BasicScanningCommands( RightToLeft rtl )
		  : base( rtl )
		{ }

		#endregion //Constructors and Destructors

		#region Methods

		/// <summary>
		/// Empty override: the base version of this hook does not run, so this class adds no
		/// command through it.
		/// </summary>
		protected override void CreateActionScanSampleImage()
		{}

		protected override void CreateActionImportSampleImage()
		{}

		protected override void CreateActionSetSampleImageAsDefault()
		{}

		protected override void CreateActionSplitDocument()
		{}

		protected override void CreateActionMoveToNewFolder()
		{}

		protected override void CreateActionCommands()
		{
			// The base commands are created before the basic-mode actions and tools are added.
			base.CreateActionCommands();
			CreateActionNewDocument();
			CreateActionDone();
			CreateToolsOcrSettings();
			CreateToolsEnhancements();
		}

		protected override void CreateEditCommands()
		{
			base.CreateEditCommands();
			CreateEditDeleteAllPages();
		}

		protected override void CreateViewCommands()
		{
			base.CreateViewCommands();
			CreateViewSwap();
		}

		protected override void CreateScanStart()
		{
			base.CreateScanStart();

			// Scan.Start is created by the base hook just above, so the lookup by ID finds it; its
			// metadata gains the StoreSession display name.
			BaseProject.CommandManager["Scan.Start"].AddMetadata( EnumAttribute.GetDisplayName<SessionItemType>( SessionItemType.StoreSession ) );
		}
		#region Action Commands

		protected virtual void CreateActionNewDocument()
		{
			Command cmd = new Command();

			cmd.Name = Resources.Command_NewDocument;
			cmd.Description = Resources.Command_NewDocumentDesc;
			cmd.ID = "Action.NewDocument";
			cmd.IconFile = Resources.NewDocument;
			// ActionCommand metadata and the StoreDocument display name are attached as tags
			// alongside the command.
			cmd.AddMetadata( ActionCommand );
			cmd.AddMetadata( EnumAttribute.GetDisplayName<SessionItemType>( SessionItemType.StoreDocument ) );
			cmd.SuggestedRank = 25;

			cmd.Clicked += ActionItemClicked;
			cmd.Update += ActionItemUpdated;

			AddCommand( cmd );
		}

		protected virtual void CreateActionDone()
		{
			Command cmd = new Command();

			cmd.Name = Resources.Command_Done;
			cmd.Description = Resources.Command_DoneDesc;
			cmd.IconFile = Resources.Done;
			cmd.ID = "Action.Done";
			cmd.AddMetadata( ActionCommand );
			cmd.SuggestedRank = 25;

			cmd.Clicked += ActionItemClicked;
			cmd.Update += ActionItemUpdated;

			AddCommand( cmd );
		}

		/// <summary>
		/// The base handler runs first for every action command; the switch then adds behaviour
		/// only for the two IDs created in this class.
		/// </summary>
		protected override void ActionItemClicked( Object sender, CommandClickedArgs args )
		{
			base.ActionItemClicked( sender, args );
			switch( args.Command.ID )
			{
				case "Action.NewDocument":
					// With no documents in the session, New Document does nothing.
					if( BPManager.Instance.CurrentSession.DocumentManager.Count > 0 )
					{
						// Stores all documents by clicking the existing Action.StoreAll command,
						// so the normal store path and its checks are reused.
						BaseProject.CommandManager["Action.StoreAll"].Click( BPManager.Instance.CurrentItem );

						// The count is read again after storing: zero means every document was
						// stored, and anything left means some were kept back.
						if( BPManager.Instance.CurrentSession.DocumentManager.Count == 0 )
						{
							// Everything was stored, so selection moves back to the current
							// document class's properties to start the next document.
							BPManager.Instance.ItemProcessor.SelectItem( ScanSession.CurrentDocumentClass.DocumentProperties ); 
							
						}
						else
						{
							try
							{
								// Documents remain, so the output viewer is brought forward to
								// show them; a failure here is logged instead of rethrown, so the
								// click does not fail.
								BPManager.Instance.MainForm.Activate( BPManager.Instance.OutputViewer );
							}
							catch( Exception ex )
							{
								Logging.ScanningLogger.Current.HandleError( ex );
							}
						}
					}
					break;
				case "Action.Done":
					// Done always ends in File.Exit once no documents are left, either at once or
					// after Action.StoreAll empties the session.
					if( BPManager.Instance.CurrentSession.DocumentManager.Count > 0 )
					{
						BaseProject.CommandManager["Action.StoreAll"].Click( BPManager.Instance.CurrentItem );

						if( BPManager.Instance.CurrentSession.DocumentManager.Count == 0 )
						{
							BaseProject.CommandManager["File.Exit"].Click( null );
						}
						else
						{
							try
							{
								BPManager.Instance.MainForm.Activate( BPManager.Instance.OutputViewer );
							}
							catch( Exception ex )
							{
								Logging.ScanningLogger.Current.HandleError( ex );
							}
						}
					}
					else
					{
						BaseProject.CommandManager["File.Exit"].Click( null );
					}
					break;
			}
		}
		#endregion // Action Commands

		protected override void ActionItemUpdated( object source, Command e )
		{
			base.ActionItemUpdated( source, e );

			switch( e.ID )
			{
				case "Action.NewDocument":
					// New Document is enabled only when the session holds documents and scanning
					// is not going into an existing document.
					e.Enabled = BPManager.Instance.CurrentSession.DocumentManager.Count > 0 && ScanSettings.Current.ScanningIntoDocument == false;
					break;
				case "Action.Done":
					e.Enabled = true;
					break;
			}
			// Applied after the switch, so every action command routed through this handler,
			// including the base ones, is disabled while the engine runs.
			e.Enabled &= !BPManager.Instance.CurrentSession.EngineManager.IsEngineRunning;
		}
		protected override void CreateScanRescan()
		{
			base.CreateScanRescan();

			// Scan.Rescan comes from the base hook and is tagged with the StoreDocument display
			// name.
			BaseProject.CommandManager["Scan.Rescan"].AddMetadata( EnumAttribute.GetDisplayName<SessionItemType>( SessionItemType.StoreDocument ) );
		}
		#region Edit Commands

		/// <summary>
		/// The Delete All Pages command is handled by DeleteSelectedDocument, which removes the
		/// whole current document.
		/// </summary>
		protected virtual void CreateEditDeleteAllPages()
		{
			Command cmd = new Command();

			cmd.Name = Resources.Command_DeleteAllPages;
			cmd.Description = Resources.Command_DeleteAllPagesDesc;
			cmd.ID = "Edit.DeleteAllPages";
			cmd.AddMetadata( FileCommand );
			cmd.SuggestedRank = 25;

			cmd.Clicked += EditItemClicked;
			cmd.Update += EditItemUpdate;

			AddCommand( cmd );
		}

		protected override void EditItemClicked( Object sender, CommandClickedArgs args )
		{
			base.EditItemClicked( sender, args );

			switch( args.Command.ID )
			{
				case "Edit.DeleteAllPages":
					DeleteSelectedDocument();
					break;
			}
		}

		protected virtual void DeleteSelectedDocument()
		{
			// Only a Document as the current item is deleted; any other item type makes this a
			// no-op.
			Document doc = BPManager.Instance.CurrentItem as Document;
			if( doc != null )
			{
				bool doDelete = true;

				// Confirmation is asked only when the ConfirmDelete setting is on; otherwise the
				// delete goes ahead at once.
				if ( ScanSettings.Current.ConfirmDelete )
				{ 
					doDelete = (BPManager.ShowMessageBox( Resources.ConfirmDeleteDocument, MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes);
				
				}

                // Short-circuit order matters: DeleteItem runs only after a Yes, and selection
                // changes only if the delete reports success.
                if( doDelete && BPManager.Instance.ItemProcessor.DeleteItem( doc ) )
				{
					BPManager.Instance.ItemProcessor.SelectItem( ScanSession.CurrentDocumentClass.DocumentProperties ); 
				}
			}
		}

		protected override void DeleteSelectedPage()
		{
			// Narrows the selection to the current page alone, so the base deletion removes just
			// that page and not any wider multi-page selection.
			IList<Page> pags = new List<Page>();

			pags.Add( BPManager.Instance.CurrentPage );
			BPManager.Instance.SetSelectedPages( pags );
			
			base.DeleteSelectedPage();
		}

		protected override void EditItemUpdate( object source, Command e )
		{
			base.EditItemUpdate( source, e );

			switch( e.ID )
			{
				case "Edit.DeleteAllPages":
					// Needs at least one document and an idle engine.
					e.Enabled = BPManager.Instance.CurrentSession.DocumentManager.Count > 0 && BPManager.Instance.CurrentSession.EngineManager.IsEngineRunning == false;
					break;

				case "Edit.DeletePage":
					// Enabled whenever a current page exists; this replaces whatever the base
					// update set for this ID.
					e.Enabled = BPManager.Instance.CurrentPage != null;
					break;
			}
		}
		#endregion // Edit Commands

		#region View Commands

		protected virtual void CreateViewSwap()
		{
			Command cmd = new Command();

			cmd.Name = Resources.Command_Swap;
			cmd.Description = Resources.Command_SwapDesc;
			cmd.ID = "View.Swap";
			cmd.AddMetadata( FileCommand );
			cmd.SuggestedRank = 25;

			cmd.Clicked += swapViews;
			AddCommand( cmd );
		}

		protected virtual void OnSwapViews()
		{
			// The stored orientation is flipped first, and the docking below reads the new value.
			ScanSettings.Current.DisplaySettings.BasicModeOrientation = !ScanSettings.Current.DisplaySettings.BasicModeOrientation;

			Obnevio.UI.AbstractUIForm mainFrame = BPManager.Instance.MainForm;
			// In right-to-left layouts the two dock positions are swapped, e.g. orientation true
			// docks at FloatingLeft in left-to-right and at FloatingCenter in right-to-left.
			bool isRightToLeft = mainFrame.RightToLeft == RightToLeft.Yes;

			if( ScanSettings.Current.DisplaySettings.BasicModeOrientation )
			{
				mainFrame.DockTo( BPManager.Instance.PropertyViewer, 
					null, 
					isRightToLeft ? Obnevio.UI.DockLocation.FloatingCenter : Obnevio.UI.DockLocation.FloatingLeft );
			}
			else
			{
				mainFrame.DockTo( BPManager.Instance.PropertyViewer, 
					null, 
					isRightToLeft?Obnevio.UI.DockLocation.FloatingLeft: Obnevio.UI.DockLocation.FloatingCenter );
			}
		}

		/// <summary>
		/// Event adapter that forwards the click to the overridable OnSwapViews.
		/// </summary>
		void swapViews( object sender, CommandClickedArgs args )
		{
			OnSwapViews();
		}
		#endregion // View Commands


		protected override void CreateActionCreateDocument()
		{
			//Removed in Basic
		}

		#region Tools Commands

		protected virtual void CreateToolsOcrSettings()
		{
			Command cmd = new Command();

			cmd.Name = Resources.Command_OcrSettings;
			cmd.Description = Resources.Command_OcrSettingsDesc;
			cmd.IconFile = Resources.OcrSettings;
			cmd.ID = "Tools.OCR";
			cmd.AddMetadata( FileCommand );
			cmd.AddMetadata( EnumAttribute.GetDisplayName<SessionItemType>( SessionItemType.StoreSession ) );
			cmd.SuggestedRank = 25;

			cmd.Clicked += Tools_ItemClicked;
			cmd.Update += Tools_ItemUpdated;

			AddCommand( cmd );
		}

		protected virtual void CreateToolsEnhancements()
		{
			Command cmd = new Command();

			cmd.Name = Resources.Command_Enhancements;
			cmd.Description = Resources.Command_EnhancementsDesc;
			cmd.IconFile = Resources.Enhancements;
			cmd.ID = "Tools.Enhancements";
			cmd.AddMetadata( FileCommand );
			cmd.AddMetadata( EnumAttribute.GetDisplayName<SessionItemType>( SessionItemType.StoreSession ) );
			cmd.SuggestedRank = 25;

			cmd.Clicked += Tools_ItemClicked;
			cmd.Update += Tools_ItemUpdated;

			AddCommand( cmd );
		}

		
		
		/// <summary>
		/// Both tool commands are enabled only while no engine is running.
		/// </summary>
		static void Tools_ItemUpdated( object source, Command e )
		{
			e.Enabled = BPManager.Instance.CurrentSession.EngineManager.IsEngineRunning == false;
		}

		void Tools_ItemClicked( object sender, CommandClickedArgs args )
		{
			switch( args.Command.ID )
			{
				case "Tools.OCR":
					ShowOcrDialog();

					break;
				case "Tools.Enhancements":
					ShowEnhancementDialog();
					break;
			}
		}

		/// <summary>
		/// Collects every OCR engine the factory offers, shows them with their languages, and
		/// writes the chosen engine and options back into the document class's image processes.
		/// Without an IOcrProcessFactory the method does nothing.
		/// </summary>
		protected virtual void ShowOcrDialog()
		{
			Dictionary<Type, OCRProcessProxy> ocrProcesses = new Dictionary<Type, OCRProcessProxy>();
			Dictionary<Type, List<Display<string>>> ocrLanguages = new Dictionary<Type, List<Display<string>>>();

			BasicDocumentClass documentClass = (BasicDocumentClass)ScanSession.CurrentDocumentClass;
			IOcrProcessFactory factory = documentClass.ImageProcesses.Factory as IOcrProcessFactory;

			if( factory != null )
			{
				OCRProcessProxy ocrProcess = null;

				// ImageProcesses collection may have an OCR step off because that engine cannot decolumnize or optimize.
				// If it does we want to use the same engine
				foreach( ProcessProxy proc in documentClass.ImageProcesses )
				{
					if( proc.IsOcrProcess )
					{
						ocrProcess = proc as OCRProcessProxy;
						break;
					}
				}

				if( ocrProcess == null )
				{
					// No OCR process in the list and no factory default: the error is shown and
					// the dialog is never opened.
					if ( factory.DefaultOcrProcess == null )
					{
						Exception error = ER.NewInvalidOperationException( 201 );

						BPManager.ShowErrorBox( error.Message );
						BaseProject.ShowErrorMessage( error, true );

						return;
					}

					ocrProcess = (OCRProcessProxy)factory.CreateProcess( factory.DefaultOcrProcess );
					// A default engine created here starts disabled and is not yet in
					// ImageProcesses; it is added only if the user confirms with OCR on.
					ocrProcess.Enabled = false;
				}
				Type selectedEngineType = ocrProcess.GetType();

				List<Display<Type>> engines = new List<Display<Type>>();
				Display<Type> selectedEngine = null;
				Display<string> currentLanguage = null;

				// Builds one entry per engine type: a display name from DisplayNameAttribute or
				// the type name, a new proxy, and its sorted language list. Both dictionaries are
				// keyed by engine type.
				foreach( Type ocrProcessType in factory.OcrProcesses )
				{
					object[] attribs = ocrProcessType.GetCustomAttributes( typeof( System.ComponentModel.DisplayNameAttribute ), true );
					if( attribs.Length > 0 )
					{
						engines.Add( new Display<Type>( ocrProcessType, ((System.ComponentModel.DisplayNameAttribute)attribs[0]).DisplayName ) );
					}
					else
					{
						engines.Add( new Display<Type>( ocrProcessType, ocrProcessType.Name ) );
					}
					if( ocrProcessType == ocrProcess.GetType() )
						selectedEngine = engines[engines.Count - 1];
					// Each engine gets its own proxy so the dialog can query its capabilities and
					// languages without touching the configured process.
					OCRProcessProxy proc = (OCRProcessProxy)factory.CreateProcess( ocrProcessType );

					List<Display<string>> languages = new List<Display<string>>();

					foreach( string language in proc.SupportedLanguages.Keys )
					{
						Display<string> display = new Display<string>( language, proc.SupportedLanguages[language] );
						languages.Add( display );

						// The current language is picked only from the current engine's list, by
						// matching DisplayValue to its CurrentLanguage.
						if( ( selectedEngineType == ocrProcessType )
							&& ( display.DisplayValue == ocrProcess.CurrentLanguage ) )
						{
							currentLanguage = display;
						}
					}
					// Sorted by DisplayValue using Compare below.
					languages.Sort( this );

					ocrProcesses.Add( ocrProcessType, proc );
					ocrLanguages.Add( ocrProcessType, languages );
				}

				Display<Type>[] engineArray = engines.ToArray();

				using( OcrSettingsDialog dlg = new OcrSettingsDialog() )
				{
					dlg.SupportsDecolumnize = ocrProcess.SupportsDecolumnize;
					dlg.SupportsOptimization = ocrProcess.SupportsOptimization;

					// The starting language list is looked up by the current engine's type, so
					// that type is expected to be one of factory.OcrProcesses.
					dlg.SetEngineLanguages( ocrLanguages[ocrProcess.GetType()].ToArray() );
					dlg.CurrentLanguage = currentLanguage;
					dlg.SetEngines( engineArray );
					dlg.SelectedEngine = selectedEngine;
					dlg.Decolumnize = ocrProcess.Decolumnize;
					dlg.Optimization = ocrProcess.OcrOptimization;
					dlg.ShouldOcr = ocrProcess.Enabled;
					// When the user picks another engine, the capability flags and language list
					// switch to that engine's proxy, and its CurrentLanguage is preselected if
					// found; if none matches, the previous language selection is left unchanged.
					dlg.OcrEngineChanged += ( s, _ ) =>
					{
						Display<Type> ocrEngine = (Display<Type>)dlg.SelectedEngine;
						dlg.SupportsDecolumnize = ocrProcesses[ocrEngine.Value].SupportsDecolumnize;
						dlg.SupportsOptimization = ocrProcesses[ocrEngine.Value].SupportsOptimization;
						dlg.SetEngineLanguages( ocrLanguages[ocrEngine.Value].ToArray() );
						foreach( Display<string> lang in ocrLanguages[ocrEngine.Value] )
						{
							if( lang.DisplayValue == ocrProcesses[ocrEngine.Value].CurrentLanguage )
							{
								dlg.CurrentLanguage = lang;
								break;
							}
						}
					};

					dlg.RightToLeftLayout = true;
					dlg.RightToLeft = BPManager.Instance.MainForm.RightToLeft;

					if( dlg.ShowDialog( BPManager.Instance.MainForm ) == DialogResult.OK )
					{
						// Turning OCR off only disables the existing process; it stays in the list
						// with its engine and options.
						if( !dlg.ShouldOcr )
						{
							ocrProcess.Enabled = false;
						}
						else
						{
							Display<Type> ocrEngine = (Display<Type>)dlg.SelectedEngine;

							// A new engine type replaces the old process with that engine's proxy
							// from the dictionary, so the new process starts from that proxy's
							// settings before the dialog values are applied below.
							if( ocrEngine.Value != ocrProcess.GetType() )
							{
								documentClass.ImageProcesses.Remove( ocrProcess );
								ocrProcess = ocrProcesses[ocrEngine.Value];
								documentClass.ImageProcesses.Add( ocrProcess );
							}
							else if( !documentClass.ImageProcesses.Contains( ocrProcess ) )
							{
								documentClass.ImageProcesses.Add( ocrProcess );
							}

							ocrProcess.OcrOptimization = dlg.Optimization;
							ocrProcess.Decolumnize = dlg.Decolumnize;
							ocrProcess.Enabled = true;

							Display<string> currLang = (Display<string>)dlg.CurrentLanguage;
							// The chosen language is stored by its DisplayValue, the same form
							// used to match CurrentLanguage when the dialog opened.
							ocrProcess.CurrentLanguage = currLang.DisplayValue;
						}
					}
				}
			}
		}

		/// <summary>
		/// Loads the enhancement processes into the dialog, lets the user test them on a sample
		/// image using copies, and writes the settings back only on OK.
		/// </summary>
		protected virtual void ShowEnhancementDialog()
		{
			using( EnhancementsDialog dlg = new EnhancementsDialog() )
			{
				BasicDocumentClass docClass = (BasicDocumentClass)ScanSession.CurrentDocumentClass;
				ImageProcesses processes = docClass.ImageProcesses;

				// Page Removal
				PageRemovalProcessProxy pageRemovalProcess = (PageRemovalProcessProxy)processes["PageRemoval"];

				// Blank-page removal passes EnumData.Second as its value; SetProcessesProperties
				// writes the dialog value back to the same field.
				dlg.EnableProcess( Enhancements.BlankPage,
					pageRemovalProcess.Enabled,
					pageRemovalProcess.PageRemovalCriteria.EnumData.Second );

				//Invert
				InvertPagedProcessProxy invertProcess = (InvertPagedProcessProxy)processes["Invert"];
				dlg.EnableProcess( Enhancements.Invert, invertProcess.Enabled );

				//Rotate
				RotatePagedProcessProxy rotateProcess = (RotatePagedProcessProxy)processes["Rotate"];
				if( rotateProcess.Enabled )
				{
					// Rotation maps to dialog values as Right 90, UpsideDown 180 and Left 270;
					// Auto enables AutoRotate instead.
					switch( rotateProcess.Rotation )
					{
						case Rotation.Auto:
							dlg.EnableProcess( Enhancements.AutoRotate, true );
							// With auto or no rotation, FixedRotate is still preset to 90 so the
							// dialog shows a starting angle if the user switches to it.
							dlg.SetProcessValue( Enhancements.FixedRotate, 90 );
							break;
						case Rotation.Right:
							dlg.EnableProcess( Enhancements.FixedRotate, true, 90 );
							break;
						case Rotation.UpsideDown:
							dlg.EnableProcess( Enhancements.FixedRotate, true, 180 );
							break;
						case Rotation.Left:
							dlg.EnableProcess( Enhancements.FixedRotate, true, 270 );
							break;
					}
				}
				else
				{
					dlg.SetProcessValue( Enhancements.FixedRotate, 90 );
				}

				//Deskew
				DeskewPagedProcessProxy deskewProcess = (DeskewPagedProcessProxy)processes["Deskew"];
				dlg.EnableProcess( Enhancements.Deskew, deskewProcess.Enabled );

				//Despeckle
				DespecklePagedProcessProxy despeckleProcess = (DespecklePagedProcessProxy)processes["Despeckle"];
				// The speckle size enum is always set to Medium; only its integer data varies and
				// goes to the dialog, matching how SetProcessesProperties rebuilds it.
				despeckleProcess.SpeckleSize.EnumValue = ( SpeckleSize.Medium );
				dlg.EnableProcess( Enhancements.Despeckle, despeckleProcess.Enabled, despeckleProcess.SpeckleSize.EnumData );

				//HLineRemove
				LineRemovalPagedProcessProxy hLineRemovalProcess = (LineRemovalPagedProcessProxy)processes["HLineRemove"];

				dlg.EnableProcess( Enhancements.HLineRemoval, hLineRemovalProcess.Enabled );

				//VLineRemove
				LineRemovalPagedProcessProxy vLineRemovalProcess = (LineRemovalPagedProcessProxy)processes["VLineRemove"];

				dlg.EnableProcess( Enhancements.VLineRemoval, vLineRemovalProcess.Enabled );

				dlg.ScanSampleImage += ( _, __ ) =>
				{
					// Scans one page as the sample; a null page or one without an image file shows
					// a message and keeps the previous sample.
					Page newPage = BPManager.Instance.SessionProcessor.ScanSinglePage();
					if( newPage != null && !string.IsNullOrEmpty( newPage.ImageFile ) )
					{
						dlg.SampleImageFile = newPage.ImageFile;
					}
					else
					{
						BPManager.ShowMessageBox( Resources.NoSampleImageScanned );
					}
					
				};
				dlg.OcrOnlyProcesses = docClass.OcrOnlyEnhancements;

				dlg.ImportSampleImage += ( _, __ ) =>
				{
					SampleImage sampleImage = new SampleImage();
					if( sampleImage.ImportSampleImage() )
					{
						dlg.SampleImageFile = sampleImage.ImageFile;
					}
				};

				// Test copies are new instances of the same proxy types with the same keys, so
				// keyed lookups work on them and test runs leave the real processes untouched.
				ImageProcesses testProcesses = new ImageProcesses();
				foreach( ProcessProxy proc in processes )
				{
					ProcessProxy newProc = (ProcessProxy)Activator.CreateInstance( proc.GetType() );
					newProc.Key = proc.Key;
					testProcesses.Add( newProc );
				}

				dlg.Test += ( _, __ ) =>
				{
					// The dialog's current choices are copied into the test copies before every
					// test run, so each run reflects the latest edits.
					SetProcessesProperties( dlg, testProcesses );

					// Nothing is tested when no enhancement is enabled.
					if( dlg.EnabledProcesses.Count > 0 )
					{
						SampleImage sampleImage = new SampleImage();
						sampleImage.ImageFile = dlg.SampleImageFile;

						TestProcesses( testProcesses, sampleImage.ImageFile );
						dlg.SetTestedSampleImageFile( sampleImage.ImageFile );
					}
				};

				dlg.RightToLeftLayout = true;
				dlg.RightToLeft = BPManager.Instance.MainForm.RightToLeft;

				if( dlg.ShowDialog( BPManager.Instance.MainForm ) == DialogResult.OK )
				{
					// Only on OK are the dialog settings written to the real processes, and the
					// OCR-only list is replaced in full rather than merged.
					SetProcessesProperties( dlg, processes );

					docClass.OcrOnlyEnhancements.Clear();
					docClass.OcrOnlyEnhancements.AddRange( dlg.OcrOnlyProcesses );
				}
			}
		}

		/// <summary>
		/// Any failure from the test run is shown in an error details dialog over the main form
		/// instead of being rethrown into the event handler. The session processor must be a
		/// ScanSessionProcessor for the cast to work.
		/// </summary>
		static void TestProcesses( ProcessList testProcesses, string filename )
		{
			try
			{
				((Obnevio.BatchProcessor.Runtime.ScanSessionProcessor)BPManager.Instance.SessionProcessor).TestProcesses( testProcesses, filename );
			}
			catch( Exception ex )
			{
				using( var form = new Obnevio.UI.ErrorDetailsDialog( ex ) )
				{
					form.RightToLeftLayout = true;
					form.RightToLeft = BPManager.Instance.MainForm.RightToLeft;
					form.ShowDialog( BPManager.Instance.MainForm );
				}
			}
		}

		/// <summary>
		/// Copies the dialog state into a process list looked up by the same keys as above. Every
		/// process's IsTemporary flag comes from whether its enhancement is in the dialog's
		/// OCR-only list.
		/// </summary>
		static void SetProcessesProperties( EnhancementsDialog dlg, ProcessList imageProcesses )
		{
			//PageRemoval
			PageRemovalProcessProxy pageRemovalProcess = (PageRemovalProcessProxy)imageProcesses["PageRemoval"];

			//Invert
			InvertPagedProcessProxy invertProcess = (InvertPagedProcessProxy)imageProcesses["Invert"];
			invertProcess.Enabled = dlg.IsProcessEnabled( Enhancements.Invert );
			invertProcess.IsTemporary = dlg.OcrOnlyProcesses.Contains( Enhancements.Invert );

			//Rotate
			RotatePagedProcessProxy rotateProcess = (RotatePagedProcessProxy)imageProcesses["Rotate"];
			// AutoRotate takes priority over FixedRotate when both report enabled.
			if( dlg.IsProcessEnabled( Enhancements.AutoRotate ) )
			{
				rotateProcess.IsTemporary = dlg.OcrOnlyProcesses.Contains( Enhancements.AutoRotate );
				rotateProcess.Enabled = true;
				rotateProcess.Rotation = Rotation.Auto;
			}
			else if( dlg.IsProcessEnabled( Enhancements.FixedRotate ) )
			{
				rotateProcess.IsTemporary = dlg.OcrOnlyProcesses.Contains( Enhancements.FixedRotate );
				rotateProcess.Enabled = true;
				// Angles map back as 90 Right, 180 UpsideDown, 270 Left; any other value, e.g. 45,
				// falls to Right.
				switch( dlg.GetProcessValue( Enhancements.FixedRotate ) )
				{
					case 90:
						rotateProcess.Rotation = Rotation.Right;
						break;
					case 180:
						rotateProcess.Rotation = Rotation.UpsideDown;
						break;
					case 270:
						rotateProcess.Rotation = Rotation.Left;
						break;
					default:
						rotateProcess.Rotation = Rotation.Right;
						break;
				}
			}
			else
			{
				// With rotation off the mode is reset to Auto and IsTemporary is left as it was.
				rotateProcess.Rotation = Rotation.Auto;
				rotateProcess.Enabled = false;
			}

			//Deskew
			DeskewPagedProcessProxy deskewProcess = (DeskewPagedProcessProxy)imageProcesses["Deskew"];

			deskewProcess.IsTemporary = dlg.OcrOnlyProcesses.Contains( Enhancements.Deskew );
			deskewProcess.Enabled = dlg.IsProcessEnabled( Enhancements.Deskew );

			//Despeckle 
			DespecklePagedProcessProxy despeckleProcess = (DespecklePagedProcessProxy)imageProcesses["Despeckle"];

			despeckleProcess.IsTemporary = dlg.OcrOnlyProcesses.Contains( Enhancements.Despeckle );
			despeckleProcess.Enabled = dlg.IsProcessEnabled( Enhancements.Despeckle );
			int speckleSizeData = dlg.GetProcessValue( Enhancements.Despeckle );
			// Rebuilt with Medium and the dialog's number, e.g. a value of 3 gives (Medium, 3).
			despeckleProcess.SpeckleSize = new EnumWithData<SpeckleSize, int>( SpeckleSize.Medium, speckleSizeData );

			//HLineRemove
			LineRemovalPagedProcessProxy hLineRemovalProcess = (LineRemovalPagedProcessProxy)imageProcesses["HLineRemove"];

			hLineRemovalProcess.IsTemporary = dlg.OcrOnlyProcesses.Contains( Enhancements.HLineRemoval );
			hLineRemovalProcess.Enabled = dlg.IsProcessEnabled( Enhancements.HLineRemoval );
			// Both line-removal processes share one proxy type, so the orientation is set
			// explicitly each time to keep each key tied to its direction.
			hLineRemovalProcess.LineOrientation = LineOrientation.Horizontal;

			//VLineRemove
			LineRemovalPagedProcessProxy vLineRemovalProcess = (LineRemovalPagedProcessProxy)imageProcesses["VLineRemove"];

			vLineRemovalProcess.IsTemporary = dlg.OcrOnlyProcesses.Contains( Enhancements.VLineRemoval );
			vLineRemovalProcess.Enabled = dlg.IsProcessEnabled( Enhancements.VLineRemoval ); ;
			vLineRemovalProcess.LineOrientation = LineOrientation.Vertical;

			pageRemovalProcess.IsTemporary = dlg.OcrOnlyProcesses.Contains( Enhancements.BlankPage );
			pageRemovalProcess.Enabled = dlg.IsProcessEnabled( Enhancements.BlankPage );
			pageRemovalProcess.PageRemovalCriteria.EnumData.Second = dlg.GetProcessValue( Enhancements.BlankPage );
		}

		#endregion // Tools Commands

		/// <summary>
		/// Orders languages by DisplayValue using String.CompareTo, which compares with the current
		/// culture's rules.
		/// </summary>
		public int Compare( Display<string> x, Display<string> y )
		{
			return x.DisplayValue.CompareTo( y.DisplayValue );
		}

		#endregion //Methods
	}
}
