// Stand-in for the engine's visual toolbox type library (the COM interfaces of its ActiveX
// controls): the interfaces all controls share, the sinks of the requests they raise with the
// events the wrappers offer for them, and the enums and structs, with only the members the wrappers
// in 020_DormeTraToolBoxes call or implement. The controls are native and are not rebuilt: AxHost
// cannot host them under Mono. The wrappers name these types in their own namespace (FormView.cs
// writes DormeTra.ToolBoxes.IFormView), so they are declared there.
using System;

namespace DormeTra.ToolBoxes
{
    public interface ICmnVisual
    {
        void Int_Attach(object IproObject);
        void Int_Detach();
    }

    public interface ICmnVisualUIHelper
    {
        void GetCommandState(int CommandID, ref bool Enabled, ref bool Checked);
        void ExecuteCommand(int CommandID);
        IntPtr GetMenu(int CommandID);
        string GetMenuString(int CommandID);
        string GetMessageString(int CommandID);
        void SetUILang(int lID);
        void SetCommandHelpID(int CommandID, int HelpID);
        void SetHelpID(int HelpID);
    }

    public interface ICmnVisualUIHelperCallback
    {
        void FireSetMessageString(string MessageString);
        void FireSetHelp(int ID);
        void FireSetToolTip(int ID, ref string ToolTip);
        void FireEnterModal(ref bool Cancel);
        void FireLeaveModal();
    }

    public interface ICmnVisualUIHelperCallbackEvents
    {
        delegate void SetMessageStringHandler(string MessageString);
        delegate void SetHelpHandler(int ID);
        delegate void SetToolTipHandler(int ID, ref string ToolTip);
        delegate void EnterModalHandler(ref bool Cancel);
        delegate void LeaveModalHandler();
        event SetMessageStringHandler OnSetMessageString;
        event SetHelpHandler OnSetHelp;
        event SetToolTipHandler OnSetToolTip;
        event EnterModalHandler OnEnterModal;
        event LeaveModalHandler OnLeaveModal;
    }

    public interface IResourceUser
    {
        void ResourceAdded(RESOURCE_TYPE Type, object Resource);
        void ResourceChanged(RESOURCE_TYPE Type, object Resource);
        void ResourceDeleted(RESOURCE_TYPE Type, object Resource);
        void ResourceInvalidated(RESOURCE_TYPE Type);
        void ResourceSelectionChanged(RESOURCE_TYPE Type, object Resource);
    }

    public interface IResourceProvider
    {
        void FireGetResources(RESOURCE_TYPE Type, ref object Resources);
        void FireResourceCreated(RESOURCE_TYPE Type, object Resource);
        void FireResourceChanged(RESOURCE_TYPE Type, object Resource);
        void FireResourceSelectionChanged(RESOURCE_TYPE Type, object Resource);
    }

    public interface IResourceProviderEvents
    {
        delegate void GetResourcesHandler(RESOURCE_TYPE Type, ref object Resources);
        delegate void ResourceCreatedHandler(RESOURCE_TYPE Type, object Resource);
        delegate void ResourceChangedHandler(RESOURCE_TYPE Type, object Resource);
        delegate void ResourceSelectionChangedHandler(RESOURCE_TYPE Type, object Resource);
        event GetResourcesHandler OnGetResources;
        event ResourceCreatedHandler OnResourceCreated;
        event ResourceChangedHandler OnResourceChanged;
        event ResourceSelectionChangedHandler OnResourceSelectionChanged;
    }

    // The requests the workflow bar raises, each a sink of its own and its events on the wrapper.
    public interface IWorkflowCreator { void FireCreateWorkflow(); }
    public interface IWorkflowCreatorEvents { delegate void CreateWorkflowHandler(); event CreateWorkflowHandler OnCreateWorkflow; }
    public interface IWorkflowImporter { void FireImportWorkflow(); }
    public interface IWorkflowImporterEvents { delegate void ImportWorkflowHandler(); event ImportWorkflowHandler OnImportWorkflow; }
    public interface IWorkflowModifier { void FireModifyWorkflow(int StepIndex, bool ReadOnly); }
    public interface IWorkflowModifierEvents { delegate void ModifyWorkflowHandler(int StepIndex, bool ReadOnly); event ModifyWorkflowHandler OnModifyWorkflow; }
    public interface IDocumentCreator { void FireCreateDocument(); }
    public interface IDocumentCreatorEvents { delegate void CreateDocumentHandler(); event CreateDocumentHandler OnCreateDocument; }
    public interface IScannerCreator { void FireCreateScanner(); }
    public interface IScannerCreatorEvents { delegate void CreateScannerHandler(); event CreateScannerHandler OnCreateScanner; }
    public interface IDocumentCloser { void FireCloseDocument(); }
    public interface IDocumentCloserEvents { delegate void CloseDocumentHandler(); event CloseDocumentHandler OnCloseDocument; }
    public interface IApplicationCloser { void FireCloseApplication(); }
    public interface IApplicationCloserEvents { delegate void CloseApplicationHandler(); event CloseApplicationHandler OnCloseApplication; }
    public interface IMachineCloser { void FireCloseMachine(); }
    public interface IMachineCloserEvents { delegate void CloseMachineHandler(); event CloseMachineHandler OnCloseMachine; }

    // Enums and structs: the wrappers pass them through and read none of their values.
    public enum RESOURCE_TYPE { }
    public enum UNITTYPE { }
    public enum IVCTOOLBARBUTTON { }
    public enum IVCSPECZOOMFACTORS { }
    public enum CHARACTERBARRANGE { }
    public enum CHARACTERBARCOMMAND { }
    public enum CHARACTERBARALIGNMENT { }
    public enum CHARACTERBARVISIBILITY { }
    public enum CHARACTERBARLOCK { }
    public enum CONVERTERVIEWCOMMAND { }
    public enum CONVERTERSVIEWCOMMAND { }
    public enum DETAILVIEWCOMMAND { }
    public enum DETAILVIEWCOLUMNORDER { }
    public enum DICTIONARYVIEWCOMMAND { }
    public enum FONTVIEWCOMMAND { }
    public enum FORMVIEWCOMMAND { }
    public enum LANGUAGEVIEWCOMMAND { }
    public enum SETTINGVIEWCOMMAND { }
    public enum THUMBNAILVIEWCOMMAND { }
    public enum WFINFOVIEWCOMMAND { }
    public enum WFINFOVIEWSEVERITY { }
    public enum WFINFOVIEWCOLUMNORDER { }
    public enum WFVVIEWERMODE { }
    public enum WFVINFOTYPE { }
    public enum WFVHHITTESTRESULT { }
    public enum WORKFLOWBARCOMMAND { }
    public enum WORKFLOWBARMODE { }
    public enum TECCOMMAND { }
    public enum TECFINDOPTIONS { }
    public enum TECFINDREPLACEBUTTONS { }
    public enum TECPROOFRESULTS { }
    public enum TECMEASUREMENTS { }
    public enum TECFORMATS { }
    public struct VISBUTTON { }
    public struct VISTOOLTIP { }
}
