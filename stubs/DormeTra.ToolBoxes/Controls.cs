// Stand-in for the engine's visual toolbox type library: the interface of each ActiveX control that
// the wrappers in 020_DormeTraToolBoxes forward to, and the event sink interface the wrapper's sink
// class implements, with only the members the wrappers call or implement. No control is rebuilt.
using System;
using System.Runtime.InteropServices.ComTypes;

namespace DormeTra.ToolBoxes
{
    public interface ICharacterBar
    {
        void Attach(object Document);
        void Detach();
        void GetCommandState(CHARACTERBARCOMMAND Command, out bool Checked, out bool Enabled);
        void ExecuteCommand(CHARACTERBARCOMMAND Command);
        int LineHeight(int LineCount, CHARACTERBARALIGNMENT Alignment);
        bool Bar { get; set; }
        int BarLineCount { get; set; }
        CHARACTERBARVISIBILITY Visibility { get; set; }
        CHARACTERBARLOCK Lock { get; set; }
        bool SupportedCharactersOnly { get; set; }
        void GetBarSize(ref int Width, ref int Height, CHARACTERBARALIGNMENT Alignment, bool Commit);
        CHARACTERBARRANGE[] CharacterSets { get; set; }
        string RecentCharacters { get; set; }
        void RefreshCharacters();
    }

    public interface ICharacterBarEvents
    {
        void FireSetLineCount(int Count);
        void FireCharacter(ushort Character);
        void FireAddRange(CHARACTERBARRANGE Range, ref bool Cancel);
        void FireRangeChanged(CHARACTERBARRANGE Range, bool Enabled);
        void FireRangeChanging(CHARACTERBARRANGE Range, bool Enabled, ref bool Cancel);
        void FireOfflineSupportedCharacters(ushort[] Characters, ref bool[] Supported);
        void FireOfflineEnabledCharacters(ushort[] Characters, ref bool[] Enabled);
    }

    public interface IConverterView
    {
        bool BorderVisible { get; set; }
        void Attach(object Converter);
        void Detach();
        bool Dirty { get; set; }
        void Reset();
        void Renew();
        void GetCommandState(CONVERTERVIEWCOMMAND Command, out bool Checked, out bool Enabled);
        void ExecuteCommand(CONVERTERVIEWCOMMAND Command);
        bool IncludeStandardProperties { get; set; }
        bool RawView { get; set; }
    }

    public interface IConverterViewEvents
    {
        void FireModified();
        void FireResetApplied();
    }

    public interface IConvertersView
    {
        bool BorderVisible { get; set; }
        void Attach(object Converters);
        void Detach();
        string Selected { get; set; }
        object SelectedConverter { get; }
        void GetCommandState(CONVERTERSVIEWCOMMAND Command, out bool Checked, out bool Enabled);
        void ExecuteCommand(CONVERTERSVIEWCOMMAND Command);
    }

    public interface IConvertersViewEvents
    {
        void FireAddConverter(object Converter, string ConverterName, ref string DisplayName, ref bool Cancel);
        void FireSelectConverter(object Converter, string ConverterName);
        void FireCloneConverter(object Converter, string ConverterName, ref bool Cancel);
        void FireRemoveConverter(object Converter, string ConverterName, ref bool Cancel);
        void FireEditConverter(object Converter, string ConverterName, ref bool Cancel);
    }

    public interface IDetailView
    {
        void Attach(object Document);
        void Detach();
        DETAILVIEWCOLUMNORDER Columns { get; set; }
        void GetCommandState(DETAILVIEWCOMMAND Command, out bool Checked, out bool Enabled);
        void ExecuteCommand(DETAILVIEWCOMMAND Command);
        bool EnablePageDrag { get; set; }
        bool EnablePageDropSameDoc { get; set; }
        bool EnablePageDropOtherDoc { get; set; }
        uint BackColor { get; set; }
        uint TextColor { get; set; }
        bool BorderVisible { get; set; }
        bool EnableTooltips { get; set; }
    }

    public interface IDetailViewEvents
    {
        void FireRemovePages(object Document, ref bool Cancel);
    }

    public interface IDictionaryView
    {
        bool BorderVisible { get; set; }
        void Attach(object VerticalDictionaries);
        void Detach();
        void GetCommandState(DICTIONARYVIEWCOMMAND Command, out bool Checked, out bool Enabled);
        void ExecuteCommand(DICTIONARYVIEWCOMMAND Command);
    }

    public interface IDictionaryViewEvents
    {
        void FireAddDictionary(int Language, int ID, ref string Name, ref bool Cancel);
        void FireDictionaryChanged(int Language, int ID, string Name, bool Enabled);
        void FireDictionaryChanging(int Language, int ID, string Name, bool Enabled, ref bool Cancel);
    }

    public interface IThumbnailView
    {
        void Attach(object IproObject);
        void Detach();
        void UpdateCtrl();
        void GetCommandState(THUMBNAILVIEWCOMMAND Command, out bool Checked, out bool Enabled);
        void ExecuteCommand(THUMBNAILVIEWCOMMAND Command);
        UNITTYPE MeasurementUnits { get; set; }
        bool EnableAlphaBlend { get; set; }
        bool EnableTooltips { get; set; }
        bool BorderVisible { get; set; }
        uint BackgroundColor { get; set; }
        bool EnableMulticolumn { get; set; }
        bool EnablePageDrag { get; set; }
        bool EnablePageDropFromSameDocument { get; set; }
        bool EnablePageDropFromOtherDocument { get; set; }
        uint IconBackgroundColor { get; set; }
        bool OneClickActivate { get; set; }
    }

    public interface IThumbnailViewEvents
    {
        void FireRemovePages(object Document, ref bool Cancel);
    }

    public interface IWFInfoView
    {
        bool BorderVisible { get; set; }
        WFINFOVIEWCOLUMNORDER Columns { get; set; }
        bool Errors { get; set; }
        bool Warnings { get; set; }
        bool Info { get; set; }
        bool Buttons { get; set; }
        bool Progress { get; set; }
        WFINFOVIEWSEVERITY Severity { get; }
        void GetCommandState(WFINFOVIEWCOMMAND Command, out bool Checked, out bool Enabled);
        void ExecuteCommand(WFINFOVIEWCOMMAND Command);
        void Attach(object Document);
        void Detach();
    }

    public interface IWFInfoViewEvents
    {
        void FireSetSeverity(WFINFOVIEWSEVERITY Severity);
        void FireDisplayString(int Code, ref string Text);
    }

    public interface IEditorView
    {
        void Attach(object Document);
        void Detach();
        void UpdateCtrl();
        bool BorderVisible { get; set; }
        TECFORMATS Format { get; set; }
        int Zoom { get; set; }
        bool NonPrintingCharsVisible { get; set; }
        bool MarkersVisible { get; set; }
        bool HeaderFooterVisible { get; set; }
        bool ReadingOrderVisible { get; set; }
        TECMEASUREMENTS Measurement { get; set; }
        bool EnableWordWrap { get; set; }
        bool HighlightFillableFields { get; set; }
        bool RulerVisible { get; set; }
        bool FormattingToolbarVisible { get; set; }
        bool FormDrawingToolbarVisible { get; set; }
        bool FormArrangementToolbarVisible { get; set; }
        bool MarkTextToolbarVisible { get; set; }
        bool CharacterMapVisible { get; set; }
        bool ProofingBarVisible { get; set; }
        bool VerifierVisible { get; set; }
        bool VerifierDynamic { get; set; }
        bool EnableVerifier { get; set; }
        bool EnableNondictWordMarking { get; set; }
        bool EnableIntelliTrain { get; set; }
        int SuspectCharConfidenceThreshold { get; set; }
        uint SuspectCharColor { get; set; }
        uint RejectCharColor { get; set; }
        uint LearntCharColor { get; set; }
        uint MissingCharColor { get; set; }
        uint SuspectWordColor { get; set; }
        uint NondictWordColor { get; set; }
        bool EnablePrintDialog { get; set; }
        void PrintText();
        void PrintTextEx(int FromPage, int ToPage);
        void GetTextExtent(out int Width, out int Height);
        string Text { get; }
        int TextLength { get; }
        int SelStart { get; set; }
        int SelLength { get; set; }
        string SelText { get; set; }
        bool SelBold { get; set; }
        bool SelItalic { get; set; }
        bool SelUnderline { get; set; }
        bool SelStrikeThru { get; set; }
        bool SelSuperscript { get; set; }
        bool SelSubscript { get; set; }
        object SelFontName { get; set; }
        object SelFontSize { get; set; }
        object SelColor { get; set; }
        object SelBkColor { get; set; }
        object SelAlignment { get; set; }
        bool SelBullet { get; set; }
        bool SelNumbering { get; set; }
        object SelLeftIndent { get; set; }
        object SelRightIndent { get; set; }
        object SelHangingIndent { get; set; }
        bool ReadOnly { get; set; }
        void Cut();
        void Copy();
        void Paste();
        void Undo();
        void Redo();
        bool FindText(string FindWhat, TECFINDOPTIONS Options);
        bool ReplaceText(string FindWhat, string ReplaceWith, TECFINDOPTIONS Options);
        bool ReplaceAllText(string FindWhat, string ReplaceWith, TECFINDOPTIONS Options, out int Replaced);
        void ShowFindDialog();
        TECFINDREPLACEBUTTONS ShowFindDialogEx(ref string FindWhat, ref TECFINDOPTIONS Options);
        void ShowReplaceDialog();
        TECFINDREPLACEBUTTONS ShowReplaceDialogEx(ref string FindWhat, ref string ReplaceWith, ref TECFINDOPTIONS Options);
        void StartTraining();
        void ShowTrainEditDialog(IntPtr HwndParent);
        bool IsTrainingDataModified();
        void GetTrainingData(out string FileName, out bool Embedded);
        void SaveTrainingData(string FileName, bool Embedded);
        void ClearTrainingData();
        TECPROOFRESULTS ProofStopOn { get; set; }
        int ProofFindNext(out string Word, out object CharIndices);
        void ProofGetFoundWord(out string Word, out object CharIndices);
        object ProofGetSuggestions();
        string ProofGetChangeTo();
        void ProofSetChangeTo(string Word);
        bool ProofChange(string ChangeTo, bool ChangeAll);
        void StartProofing(bool UseProofingDlg);
        void MergeCells();
        void SplitCells();
        bool ZoneValidationMode { get; set; }
        int ActiveZone { get; set; }
        string ZoneText { get; set; }
        VISBUTTON[] GetCustomToolbarButtons(TECCOMMAND Group);
        void SetCustomToolbarButtons(TECCOMMAND Group, VISBUTTON[] Button);
        bool CustomToolbarVisible { get; set; }
        VISBUTTON[] GetCustomMenuItems(TECCOMMAND Group);
        void SetCustomMenuItems(TECCOMMAND Group, VISBUTTON[] Item);
        bool CustomMenuVisible { get; set; }
        bool DefaultMenuVisible { get; set; }
        VISTOOLTIP[] CustomTooltips { get; set; }
        bool LargeToolbarButtons { get; set; }
        bool ToolTipsVisible { get; set; }
        bool ShortcutKeysInToolTipsVisible { get; set; }
        void GetCommandState(TECCOMMAND Command, out bool Checked, out bool Enabled);
        void ExecuteCommand(TECCOMMAND Command);
        bool SpeechAvailable { get; }
        void SpeakText(int PageIndex);
        void StopSpeaking();
        bool EnableRedactDocumentDialog { get; set; }
        bool EnableProofReadDoneDialog { get; set; }
        int ScrollX { get; set; }
        int ScrollY { get; set; }
        int MaxScrollX { get; }
        int MaxScrollY { get; }
        // Called by EditorViewControl (EditorView.cs).
        void ZoomIn();
        void ZoomOut();
        void ZoomTo(float Zoom);
        void RotateClockWise();
        void RotateCtrClockWise();
        void FitWindow();
        void FitWidth();
        void Refresh();
        void Load(object Workflow);
        void SelectNext();
        void SelectPrevious();
    }

    public interface IEditorViewEvents
    {
        void FireSelChange();
        void FireCharacterProperties(object Char);
        void FirePopupRect();
        void FireTrainingDataChange();
        void FireUserDictRequired();
    }

    public interface IFontView
    {
        bool BorderVisible { get; set; }
        void Attach(object SettingManager);
        void Detach();
        void GetCommandState(FONTVIEWCOMMAND Command, out bool Checked, out bool Enabled);
        void ExecuteCommand(FONTVIEWCOMMAND Command);
    }

    public interface IFontViewEvents
    {
        void FireAddFont(string FontName, ref bool Cancel);
        void FireFontChanged(string FontName, bool Enabled);
        void FireFontChanging(string FontName, bool Enabled, ref bool Cancel);
    }

    public interface IFormView
    {
        bool BorderVisible { get; set; }
        void Attach(object Document);
        void Detach();
        void AttachEngine(object Engine);
        void DetachEngine();
        void GetCommandState(FORMVIEWCOMMAND Command, out bool Checked, out bool Enabled);
        void ExecuteCommand(FORMVIEWCOMMAND Command);
        IntPtr Selection { get; set; }
    }

    public interface IFormViewEvents
    {
        void FireAddingCommand(FORMVIEWCOMMAND Command, ref bool Cancel);
        void FireClosingLibrary(IntPtr UniqueID, ref bool Cancel);
        void FireSettingPageZones(int PageUniqueID, ref bool Cancel);
        void FireApplyingTemplate(int PageUniqueID, ref bool Cancel);
        void FireStartingWorkflow(object WFHandler, int[] PageIDs, ref bool SkipDefault, ref bool Cancel);
    }

    public interface IImageView
    {
        void Attach(object Document);
        void Detach();
        bool BorderVisible { get; set; }
        uint BackColor { get; set; }
        uint TextZoneColor { get; set; }
        uint ImageZoneColor { get; set; }
        uint TableZoneColor { get; set; }
        uint FormZoneColor { get; set; }
        uint AutoZoneColor { get; set; }
        uint IgnoreZoneColor { get; set; }
        IVCSPECZOOMFACTORS Zoom { get; set; }
        bool ZonesVisible { get; set; }
        bool RecommendedZoneVisible { get; set; }
        bool EnableZoneCreating { get; set; }
        bool EnableZoneChange { get; set; }
        bool ArrowsVisible { get; set; }
        VISBUTTON[] GetToolbarButtons(IVCTOOLBARBUTTON Group);
        void SetToolbarButtons(IVCTOOLBARBUTTON Group, VISBUTTON[] Button);
        bool ToolbarVisible { get; set; }
        bool OverviewVisible { get; set; }
        bool ProgressIndicationVisible { get; set; }
        bool LargeToolbarButtons { get; set; }
        VISBUTTON[] GetMenuItems(IVCTOOLBARBUTTON Group);
        void SetMenuItems(IVCTOOLBARBUTTON Group, VISBUTTON[] Item);
        bool MenuVisible { get; set; }
        VISTOOLTIP[] Tooltips { get; set; }
        int ViewWidth { get; }
        int ViewHeight { get; }
        int ScrollXPos { get; }
        int ScrollYPos { get; }
        bool EnableCustomDrawing { get; set; }
        void ConvImgToView(int ImgX, int ImgY, out int ViewX, out int ViewY);
        void ConvViewToImg(int ViewX, int ViewY, out int ImgX, out int ImgY);
        bool EnablePrintDialog { get; set; }
        void PrintImage();
        void PrintImageEx(int FromPage, int ToPage);
        void UpdateCtrlRect(ref IPRORECT Rect);
        void UpdateCtrl();
        void EnsureVisible(ref IPRORECT Rect);
        void HighlightRect(ref IPRORECT Rect);
        void GetCommandState(IVCTOOLBARBUTTON Command, out bool Checked, out bool Enabled);
        void ExecuteCommand(IVCTOOLBARBUTTON Command);
        void ConvImgToDevice(int ImgX, int ImgY, out int DeviceX, out int DeviceY);
        void ConvDeviceToImg(int DeviceX, int DeviceY, out int ImgX, out int ImgY);
        void ConvImgToWindow(int ImgX, int ImgY, out int WindowX, out int WindowY);
        void ConvWindowToImg(int WindowX, int WindowY, out int ImgX, out int ImgY);
        int ActiveZone { get; set; }
        uint VerticalTextZoneColor { get; set; }
        uint LeftVerticalTextZoneColor { get; set; }
        uint RightVerticalTextZoneColor { get; set; }
        bool EnableDrag { get; set; }
        uint TableDividerColor { get; set; }
    }

    public interface IImageViewEvents
    {
        void FireMouseButtonDown(int MButton, int PosX, int PosY);
        void FireMouseButtonUp(int MButton, int PosX, int PosY);
        void FireMouseMovedTo(int PosX, int PosY);
        void FireReorderingFinished();
        void FireBeforeCustomPaint(int left, int top, int Width, int Height, IntPtr DC, ref bool CancelDefaultDrawing);
        void FireAfterCustomPaint(int left, int top, int Width, int Height, IntPtr DC);
        void FireBeforeZoneCustomDrawing(int ZoneIndex, object Rects, bool Active, bool Selected, IntPtr DC, ref bool CancelDefaultDrawing);
        void FireAfterZoneCustomDrawing(int ZoneIndex, object Rects, bool Active, bool Selected, IntPtr DC);
        void FireActiveZoneChanged(int ZoneIndex);
        void FireBeforeZonesChanged();
        void FireAfterZonesChanged(int ZoneIndex, int Change);
    }

    public interface ILanguageView
    {
        bool BorderVisible { get; set; }
        void Attach(object RecognitionLanguages);
        void Detach();
        void GetCommandState(LANGUAGEVIEWCOMMAND Command, out bool Checked, out bool Enabled);
        void ExecuteCommand(LANGUAGEVIEWCOMMAND Command);
        bool ShowRecents { get; set; }
        bool HighlightRecents { get; set; }
        void GetLanguageInformation(int Language, out string LanguageName, out IStream LanguageImage);
    }

    public interface ILanguageViewEvents
    {
        void FireAddLanguage(int Language, ref bool Cancel);
        void FireLanguageChanged(int Language, bool Enabled);
        void FireLanguageChanging(int Language, bool Enabled, ref bool Cancel);
    }

    public interface IScannerParametersDialog
    {
        void Attach(object Scanner);
        void Detach();
        void ShowCtrl(IntPtr hParentHWND);
        bool MultiPageInterface { get; set; }
        bool ShowBrightness { get; set; }
        bool ShowAutoBrightness { get; set; }
        bool ShowContrast { get; set; }
        bool ShowPaperSource { get; set; }
        bool ShowPaperSize { get; set; }
        bool ShowResolution { get; set; }
        bool ShowOrientation { get; set; }
        bool ShowADF { get; set; }
        bool ShowDuplexMode { get; set; }
        bool ShowUIMode { get; set; }
        bool ShowColorMode { get; set; }
        bool ShowDropoutColor { get; set; }
        bool ShowScanArea { get; set; }
        UNITTYPE MeasurementUnits { get; set; }
    }

    public interface ISettingView
    {
        bool BorderVisible { get; set; }
        void Attach(object SettingManager);
        void Detach();
        bool Hexadecimal { get; set; }
        bool ShowHiddens { get; set; }
        bool UserShowHiddens { get; set; }
        string Root { get; set; }
        void GetCommandState(SETTINGVIEWCOMMAND Command, out bool Checked, out bool Enabled);
        void ExecuteCommand(SETTINGVIEWCOMMAND Command);
        bool ShowNumericEnums { get; set; }
    }

    public interface ISettingViewEvents
    {
        void FireAddNode(object SettingNode, string NodeName, ref string DisplayName, ref bool Cancel);
        void FireTranslateValues(object SettingNode, string NodeName, object Values, ref object ValueNames);
        void FireInputError(object SettingNode, string NodeName, string FailedInput);
    }

    public interface IWorkflowAssistantDialog
    {
        void Attach(object Engine);
        void Detach();
        void CreateWorkflow(string WFFile);
        void ModifyWorkflow(string WFFile);
        void ModifyWorkflowEx(string WFFile, int lFirstStepIndex);
        IntPtr ParentWindowHandle { get; set; }
        bool ShowLoadFiles { get; set; }
        bool ShowScanImages { get; set; }
        bool ShowLoadFromSharePoint { get; set; }
        bool ShowLoadFromFTP { get; set; }
        bool ShowLoadFromODMA { get; set; }
        bool ShowLoadFromLotusNotes { get; set; }
        bool ShowOpenOPD { get; set; }
        bool ShowEnhanceImages { get; set; }
        bool ShowZoneImages { get; set; }
        bool ShowRecognize { get; set; }
        bool ShowCorrectResult { get; set; }
        bool ShowSaveToSharePoint { get; set; }
        bool ShowSendInMail { get; set; }
        bool ShowSaveToFTP { get; set; }
        bool ShowSave { get; set; }
        bool ShowSaveToODMA { get; set; }
        bool ShowSaveToClipboard { get; set; }
        bool ShowSaveAsOPD { get; set; }
        bool ShowLoadDigitalCameraFiles { get; set; }
        bool ShowMarkText { get; set; }
        bool ShowExtractFormData { get; set; }
        int EditMode { get; set; }
        bool ShowSaveToDropbox { get; set; }
        bool ShowLoadFromDropbox { get; set; }
        bool ShowSaveToEvernote { get; set; }
        bool ShowLoadFromEvernote { get; set; }
    }

    public interface IWorkflowBar
    {
        void Attach(object Document);
        void Detach();
        void AttachEngine(object Engine);
        void DetachEngine();
        void GetIdealSize(out int Width, out int Height);
        void AdviseSize(int Width, int Height);
        WORKFLOWBARMODE Mode { get; set; }
        bool Compact { get; set; }
        int ButtonWidth { get; set; }
        void GetCommandState(WORKFLOWBARCOMMAND Command, out bool Checked, out bool Enabled);
        void ExecuteCommand(WORKFLOWBARCOMMAND Command);
        string Workflow { get; }
        bool CompactButton { get; set; }
    }

    public interface IWorkflowBarEvents
    {
        void FireAdviseSize(int Width, int Height);
        void FireAddingCommand(WORKFLOWBARCOMMAND Command, ref bool Cancel);
        void FireCommandSelected(WORKFLOWBARCOMMAND Command);
        void FireStartingWorkflow(object WFHandler, WORKFLOWBARMODE Mode, object Type, bool Continued, ref bool SkipDefault, ref bool Cancel);
    }

    public interface IWorkflowView
    {
        void Attach(object Document);
        void Detach();
        void UpdateCtrl();
        void SetDefaultColors();
        void EnsureStationVisible(int StationIndex, bool Partial);
        void HitTest(int x, int y, out WFVHHITTESTRESULT HitRes, out uint ItemID, out uint SubItemID);
        string QueryNodeInfo(int lID, WFVINFOTYPE InfoType);
        void PopupToolTip(int lID);
        void ToggleNode(int lID);
        void CollapseAllNodes();
        void ExpandAllNodes();
        void Clear();
        void Reload();
        WFVVIEWERMODE ViewerMode { get; set; }
        bool ProcessObjectEvents { get; set; }
        bool BorderVisible { get; set; }
        bool TabStop { get; set; }
        uint ViewBKClr { get; set; }
        uint GridLineClr { get; set; }
        uint TooltipTextClr { get; set; }
        uint TooltipBKClr { get; set; }
        uint StationPipeClr { get; set; }
        uint StationTextClr { get; set; }
        uint StationProgressClr { get; set; }
        uint StationProgressTextClr { get; set; }
        uint ObjectProgressClr { get; set; }
        uint ObjectProgressTextClr { get; set; }
        uint ObjectTextClr { get; set; }
        uint SelectedObjectTextClr { get; set; }
        uint ArrowClr { get; set; }
        int StationWidth { get; }
        int StationHeight { get; }
        int WorkflowWidth { get; }
        int WorkflowHeight { get; }
        int StationCount { get; }
        bool ElasticStations { get; set; }
        void Load();
    }

    public interface IWorkflowViewEvents
    {
        void FireWorkflowChanged();
        void FireStationClicked(int lPosX, int lPosY, int lClickEvent, int lStationID, ref bool bEnableDefaultProcessing);
        void FireObjectClicked(int lPosX, int lPosY, int lClickEvent, int lObjectID, ref bool bEnableDefaultProcessing);
        void FireKeyPressed(int lVKeyCode, int lKeyEvent, int lItemID, ref bool bEnableDefaultProcessing);
        void FireViewerModeChanged(WFVVIEWERMODE eNewViewerMode);
    }
}
