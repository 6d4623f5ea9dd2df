using System;
using System.Resources;
using System.Globalization;
using System.ComponentModel;
using Obnevio.ComponentModel;

namespace Obnevio.BatchProcessor
{
	/// <summary>
	/// Strongly-typed and parameterized string resources.
	/// </summary>
	internal sealed class SR
	{						
		private static SR instance;
		private ResourceManager resources;
		private string resourceClass = typeof(SR).Namespace+".Resources";
						
		private SR()
		{
			resources = new ResourceManager (resourceClass, GetType().Assembly);
		}
		
		private static SR Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new SR ();
				}
				return instance;
			}
		}		
		
		/// <summary>
		/// The cached ResourceManager instance used by this class.
		/// </summary>
		public static ResourceManager Resources
		{
			get
			{
				return Instance.resources;
			}
		}

		/// <summary>
		/// Retrieves the object for the specified ID from the cached 
		/// ResourceManager instance.		/// </summary>
		public static object GetObject(string name)
		{
			if (Instance == null)
			{
				return null;
			}
			return (object) Instance.resources.GetObject(name);
		}		

		/// <summary>
		/// Retrieves the localized string for the specified ID from the cached 
		/// ResourceManager instance.		/// </summary>
		public static string GetString(string name)
		{
			if (Instance == null)
			{
				return null;
			}
			return (string) Instance.resources.GetString(name);
		}
				
										
		internal const string ScanningApplicationName = "Obnevio Scanning";
		internal const string ScanningSettingsPath = "\\Obnevio\\Scanning\\";
		internal const string BasicSettingsFile = "BasicSettings.{0}.xml";
		internal const string BasicLayoutFile = "BasicLayout.xml";
		internal const string StandardSettingsFile = "StandardSettings.{0}.xml";
		internal const string StandardLayoutFile = "Layout.xml";
		internal const string ScanningDocumentationPath = "\\Obnevio\\Documentation\\";
		internal const string StandardDocumentPath = "Documents\\";
		internal const string ProcessesFile = "\\Obnevio\\Obnevio Scanning\\ZalriRaProcesses.xml";
		internal const string Processes = "Processes";
		internal const string Engines = "Engines";
		internal const string PropertyBag = "PropertyBag";
		internal const string TokenManager = "TokenManager";
		internal const string ImageProcesses = "ImageProcesses";
		internal const string StatusMessages = "StatusMessages";		
		internal const string EngineManager = "EngineManager";
		internal const string Folder = "Folder";		
		internal const string Tags = "Tags";
		internal const string Tag = "Tag";
		internal const string Count = "Count";
		internal const string Name = "Name";
		internal const string DocumentName = "DocumentName";
		internal const string Value = "Value";
		internal const string Bytes = "Bytes";
		internal const string FolderPath = "FolderPath";
		internal const string Path = "Path";
		internal const string Document = "Document";
		internal const string DocumentProperties = "DocumentProperties";
		internal const string Fields = "Fields";
		internal const string Field = "Field";
		internal const string Volume = "Volume";
		internal const string Template = "Template";
		internal const string TemplateId = "TemplateId";
		internal const string OcrOnlyEnhancements = "OcrOnlyEnhancements";
		internal const string OutputProcessType = "Obnevio.BatchProcessor.Scanning.Output.ScanningOutputProcess, ScanningOutputToObnevio";
		internal const string ElectronicFile = "ElectronicFile";
		internal const string Enhancement = "Enhancement";
		internal const string Enhancements = "Enhancements";
		internal const string Toolbars = "Toolbars";
		internal const string Toolbar = "Toolbar";
		internal const string Visible = "Visible";
		internal const string Id = "Id";
		internal const string Pages = "Pages";
		internal const string ProcessGroup = "ProcessGroup";						
		internal const string Page = "Page";
		internal const string ImageFileXml = "ImageFile";
		internal const string TextFileXml = "TextFile";
		internal const string LocationFileXml = "LocationFile";
		internal const string AnnotationFileXml = "AnnotationFile";						
		internal const string Zero = "0";
		internal const string ProtectedItems = "ProtectedItems";							
		internal const string MainMenuName = "MainMenu";
		internal const string ToolbarMenu = "ToolbarMenu";
		internal const string FileExit = "File.Exit";
		internal const string FileOptions = "File.Options";
		internal const string FileCustomizeKeyboard = "File.CustomizeKeyboard";
		internal const string RefreshDataCache = "Help.RefreshCaches";
		internal const string EditCut = "Edit.Cut";
		internal const string EditCopy = "Edit.Copy";
		internal const string EditPaste = "Edit.Paste";
		internal const string EditDelete = "Edit.Delete";
		internal const string EditEnable = "Edit.Enable";
		internal const string EditRename = "Edit.Rename";
		internal const string EditHelpAbout = "Edit.HelpAbout";
		internal const string EditDeletePage = "Edit.DeletePage";
		internal const string EditDeleteAllPages = "Edit.DeleteAllPages";
		internal const string ActionNewDocument = "Action.NewDocument";        
		internal const string ActionDone = "Action.Done";
		internal const string ActionAddProcess = "Action.AddProcess";
		internal const string ActionAddProcessPrefix = "Action.AddProcess.";
		internal const string ActionAddDocumentClass = "Action.AddDocumentClass";
		internal const string ActionChangeTemplate = "Action.ChangeTemplate";
		internal const string ActionStoreAll = "Action.StoreAll";
		internal const string ActionCreateDocument = "Action.CreateDocument";
		internal const string ActionSplitDocument = "Action.SplitDocument";
		internal const string ActionMoveToNewFolder = "Action.MoveToNewFolder";
		internal const string ActionClearFields = "Action.ClearFields";
		internal const string ActionStoreItem = "Action.StoreItem";
		internal const string ActionAddOcr = "Action.AddOcr";
		internal const string ActionSendImmediately = "Action.SendImmediately";		
		internal const string ActionImportSampleImage = "Action.ImportSampleImage";
		internal const string ActionScanSampleImage = "Action.ScanSampleImage";
		internal const string ScanStart = "Scan.Start";
		internal const string ScanStop = "Scan.Stop";
		internal const string ScanRescan = "Scan.Rescan";
		internal const string ScanRescanCurrent = "Scan.RescanCurrent";
		internal const string ScanResume = "Scan.Resume";
		internal const string ScanShowSetup = "Scan.ShowSetup";
		internal const string ScanShowOptions = "Scan.ShowOptions";
		internal const string ScanShowSettings = "Scan.ShowSettings";
		internal const string ScanChooseEngine = "Scan.ChooseEngine";
		internal const string ScanInsertPage = "Scan.InsertPage";
		internal const string ViewSession = "View.Session";
		internal const string ViewProperties = "View.Properties";
		internal const string ViewErrorLog = "View.ErrorLog";
		internal const string ViewRestoreDefault = "View.RestoreDefault";
		internal const string ViewThumbnails = "View.Thumbnails";
		internal const string ViewOutput = "View.Output";
		internal const string ViewProcessResults = "View.ProcessResults";
		internal const string ViewStatusBar = "View.StatusBar";
		internal const string ViewSwap = "View.Swap";
		internal const string ViewToolbarPrefix = "View.Toolbar.";
		internal const string ViewToggleTrees = "View.ToggleTrees";
		internal const string HelpAbout = "Help.About";
		internal const string HelpContents = "Help.Contents";
		internal const string HelpTranslate = "Help.Translate";
		internal const string NavigateFirstPage = "Navigate.FirstPage";
		internal const string NavigateLastPage = "Navigate.LastPage";
		internal const string NavigateNextPage = "Nagivate.NextPage";
		internal const string NavigatePrevPage = "Navigate.PreviousPage";
		internal const string NavigateNextDocument = "Navigate.NextDocument";
		internal const string NavigatePrevDocument = "Navigate.PrevDocument";
		internal const string NavigateNextError = "Navigate.NextError";
		internal const string NavigatePreviousError = "Navigate.PrevError";
		internal const string NavigateGotoPage = "Navigate.GotoPage";
		internal const string ImageZoomOut = "Image.ZoomOut";
		internal const string ImageZoomIn = "Image.ZoomIn";
		internal const string ImageZoomFitWidth = "Image.ZoomFitWidth";
		internal const string ImageZoomFitHeight = "Image.ZoomFitHeight";
		internal const string ImageZoomFitWindow = "Image.ZoomFitWindow";
		internal const string ImageRotate270 = "Image.Rotate270";
		internal const string ImageRotate180 = "Image.Rotate180";
		internal const string ImageRotate90 = "Image.Rotate90";
		internal const string PanTool = "Image.PanTool";
		internal const string ImageViewImage = "View.Image";
		internal const string ImageViewText = "View.Text";
		internal const string ImageViewImageBeforeText = "View.ImageBeforeText";
		internal const string ImageViewImageAfterText = "View.ImageAfterText";
		internal const string ImageViewImageAboveText = "View.ImageAboveText";
		internal const string ImageViewImageBelowText = "View.ImageBelowText";
		internal const string ViewZoomInThumbnails = "View.ZoomInThumbnails";
		internal const string ViewZoomOutThumbnails = "View.ZoomOutThumbnails";
		internal const string ViewToggleThumbnailMode = "View.ToggleThumbnailMode";
		internal const string ToolsOcr = "Tools.OCR";
		internal const string ToolsEnhancements = "Tools.Enhancements";
		internal const string EntryID = "EntryID";
		internal const string PageNumber = "PageNumber";
		internal const string FieldValueChanged = "FieldValueChanged";
		internal const string ImageFile = "ImageFile";
		internal const string TextFile = "TextFile";
		internal const string LocationFile = "LocationFile";
		internal const string AnnotationFile = "AnnotationFile";
		internal const string DocumentTemplatePropertyName = "Template";		
		internal const string DocumentFieldPropertyPrefix = "Field";
		internal const string DocumentFieldsPropertyName = "Fields";

		internal const string DocumentPropertiesTemplatePropertyName = "Template";
		internal const string DocumentPropertiesDocumentNamePropertyName = "DocumentName";

		internal const string BasicModeToolbar = "BasicToolbar";
		internal const string StandardModeToolbar = "StandardToolbar";         
		internal const string LfFolderBrowserToolbar = "LfFolderBrowserToolbar";
		internal const string LfFolderBrowse = "LfFolderBrowse";
		internal const string LfFolderPath = "LfFolderPath";
		internal const string LfVolume = "LfVolume";
		internal const string LfDocumentName = "LfDocumentName";
		internal const string UsernameToken = "username";
		internal const string ComputerNameToken = "computername";
		internal const string IdToken = "id";
		internal const string ParentToken = "parent";
		internal const string ParentIdToken = "parentid";
		internal const string ParentNameToken = "parentname";

		internal const string LocalHelpChmFile = "ObnevioScanning.chm";

		internal const string Basic_Rotate = "Rotate";
		internal const string Basic_Invert = "Invert";
		internal const string Basic_Despeckle = "Despeckle";
		internal const string Basic_Deskew = "Deskew";
		internal const string Basic_HLineRemoval = "HLineRemove";
		internal const string Basic_VLineRemoval = "VLineRemove";
		internal const string Basic_PageRemoval = "PageRemoval";

		internal const string Prompt_ConfirmDelete = "Del";

		internal const string BasicModeGroupFilter = "[BasicScanning]";
		internal const string StandardModeGroupFilter = "[Scanning]";
		internal const string BasicModeUserFormat = "[BasicScanning-{0}]";
		internal const string StandardModeUserFormat = "[Scanning-{0}]";

		internal const string ClientFormat = "[SETTINGS]{0}";
		internal const string ClientOptionFormat = "[OPTIONS]{0}";
		internal const string ClientAutoNameCounter = "AutonameCounter";
		internal const string ClientDefaultDocName = "AutonameDefDocName";
		internal const string ClientImportTemplateName = "ImportTemplateName";
		internal const string ClientImportVolume = "ImportVolume";

		internal const string WindowLayoutAttr = "WindowLayout";
		internal const string WindowSettingsAttr = "WindowSettings";
		internal const string CalendarTokens = "CalendarTokens";
		internal const string Calendar = "Calendar";
		internal const string ColorFormat = "DefaultColorFormatSNBD";
		internal const string HelpProvider = "HelpProviderMethod";
		internal const string TempDirectory = "TempDirectory";
		internal const string Yes = "Yes";
		internal const string No = "No";
		internal const string ScanEngineAttr = "ScanEngine";
		internal const string ProcessesAttr = "Processes";
		internal const string ToolbarsAttr = "Toolbars";
		internal const string ToolbarsLayoutAttr = "ToolbarsLayout";
		internal const string MaxDropDownLengthAttr = "MaxDropDownLength";
		internal const string DocumentNameAttr = "DocumentName";
		internal const string DocumentNameSettingAttr = "DocumentNameSetting";
		internal const string AutoSignAttr = "AutoSign";        
		internal const string AutoSignSettingAttr = "AutoSignSetting";
		internal const string TextFontSettingAttr = "TextFontSetting";
		internal const string DefaultFont = "Arial, -16, 400, 0";
		internal const string TextFontAttr = "TextFont";
		internal const string TextFontRegKey = "DocumentTextFont";
		internal const string DocumentLengthAttr = "DocumentLength";
		internal const string DocumentCountAttr = "DocumentCount";
		internal const string TemplateSettingAttr = "TemplateSetting";
		internal const string TemplateAttr = "Template";
		internal const string ImportTemplateAttr = "ImportTemplateName";
		internal const string ImportTemplateRegKey = "ImportTemplateName";
		internal const string ScanTemplateRegKey = "ScanTemplate";
		internal const string ScanVolumeSettingAttr = "ScanVolumeSetting";
		internal const string AutonameDefDocNameAttr = "AutonameDefDocName";
		internal const string AutonameDefDocNameRegKey = "AutonameDefDocName";
		internal const string ScanVolumeAttr = "ScanVolume";
		internal const string ScanVolumeRegKey = "ScanVolume";
		internal const string ImportVolumeAttr = "ImportVolume";
		internal const string ImportVolumeRegKey = "ImportVolume";
		internal const string ScanModifiedAttr = "ScanModified";
		internal const string IdAttrValue = "Id:";
		internal const string NameAttrValue = "Name:";
		internal const string SettingsFormat = "{0}:{1}; ";
		internal const string SettingsFormatSingle = "{0}:{1}";
		internal const string SettingsAttr = "AppSettings";
		internal const string CommandsAttr = "Commands";
		internal const string DisabledCommands = "DisabledCommands";
		internal const string HiddenCommands = "HiddenCommands";
		internal const string DisplaySettingsAttr = "DisplaySettings";
	}
}
namespace Obnevio.BatchProcessor
{
	/// <summary>
	/// SRDisplayName is used to localize display properties for public classes in this assembly.
	/// </summary>
	/// <remarks>
	/// Example of using this attribute on a class member variable:
	/// [SRDisplayName ("BPDisplayName")]
	/// </remarks>
	[AttributeUsage (AttributeTargets.All)]
	internal sealed class SRDisplayNameAttribute : DisplayNameAttribute
	{
		private bool replaced;
		
		public SRDisplayNameAttribute (string stringId) : base (stringId) {}
		
		public override string DisplayName
		{
			get
			{
				if (!replaced)
				{
					DisplayNameValue = SR.GetString (base.DisplayName);
					replaced = true;
				}
				return base.DisplayName;
			}
		}
	}
}
namespace Obnevio.BatchProcessor
{
	/// <summary>
	/// SRDescription is used to localize descriptions for public classes in this assembly.
	/// </summary>
	/// <remarks>
	/// Example of using this attribute on a method declaration:
	/// [SRDescription ("BPDescription")]
	/// </remarks>
	[AttributeUsage (AttributeTargets.All)]
	internal sealed class SRDescriptionAttribute : DescriptionAttribute
	{
		private bool replaced;
		
		public SRDescriptionAttribute (string stringId) : base (stringId) {}
		
		public override string Description
		{
			get
			{
				if (!replaced)
				{
					DescriptionValue = SR.GetString (base.Description);
					replaced = true;
				}
				return base.Description;
			}
		}
	}
}
namespace Obnevio.BatchProcessor
{
	/// <summary>
	/// SRCategory is used to localize category names in this assembly.
	/// </summary>
	/// <remarks>
	/// Example of using this attribute on a property definition:
	/// [SRCategory ("BPCategory")]
	/// </remarks>
	[AttributeUsage (AttributeTargets.All)]
	internal sealed class SRCategoryAttribute : CategoryAttribute
	{
		public SRCategoryAttribute (string stringId) : base (stringId) {}
		
		protected override string GetLocalizedString(string value)
		{
			return SR.GetString(value);
		}
	}
}
namespace Obnevio.BatchProcessor
{
	/// <summary>
	/// SRSignatureCategory is used to localize signature category names in this assembly;
	/// for cloud repositories the category is replaced by a hidden one.
	/// </summary>
	/// <remarks>
	/// Example of using this attribute on a property definition:
	/// [SRSignatureCategory ("BPCategory")]
	/// </remarks>
	[AttributeUsage (AttributeTargets.All)]
	internal sealed class SRSignatureCategoryAttribute : CategoryAttribute
	{
		public SRSignatureCategoryAttribute (string stringId) : base (ModifyCategoryIfIsCloud(stringId)) {}

		private static string ModifyCategoryIfIsCloud(string stringId)
		{
			var isCloudRepository = Obnevio.BatchProcessor.Scanning.ScanSettings.Current.IsCloudRepository();
			if(isCloudRepository)
			{
				return "HideAutoSign";
			}
			else
			{
				return stringId;
			}
		}
		
		protected override string GetLocalizedString (String value)
		{
			return SR.GetString (value);
		}
	}
}
namespace Obnevio.BatchProcessor
{
	/// <summary>
	/// SRBitmap is used to localize images in this assembly.
	/// </summary>
	/// <remarks>
	/// Example of using this attribute on a property definition:
	/// [SRBitmap ("BPBitmapName")]
	/// </remarks>
	[AttributeUsage (AttributeTargets.All)]
	internal sealed class SRBitmapAttribute : BitmapAttribute
	{
		public SRBitmapAttribute(string id) : base(id) {}

		protected override object GetObject()
		{
			return SR.GetObject(base.ResourceId);
		}
	}
}
namespace Obnevio.BatchProcessor
{
	/// <summary>
	/// SRInstructionsAttribute is used to localize instructions in this assembly.
	/// </summary>
	/// <remarks>
	/// Example of using this attribute on a class definition:
	/// [SRInstructions("BPStringKeyInstructions")]
	/// </remarks>
	internal sealed class SRInstructionsAttribute : InstructionsAttribute
	{
		public SRInstructionsAttribute(string id) : base(id) {}

		public override String Instructions
		{
			get
			{
				return SR.GetString(InstructionsValue);
			}
		}
	}
}
namespace Obnevio.BatchProcessor
{
	/// <summary>
	/// SREditPanelHeaderAttribute is used to localize header in this assembly.
	/// </summary>
	/// <remarks>
	/// Example of using this attribute on a class definition:
	/// [SREditPanelHeaderAttribute("CategoryScanning")]
	/// </remarks>
	internal sealed class SREditPanelHeaderAttribute : EditPanelHeaderAttribute
	{
		public SREditPanelHeaderAttribute (params string[] categories) : base (categories) {}
		
		protected override string GetLocalizedCategory (string id)
		{
			return SR.GetString (id);
		}
	}
}
