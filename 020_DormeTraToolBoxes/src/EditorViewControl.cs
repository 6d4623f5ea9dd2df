/*
 * Hosts a second ActiveX control, reached through the IEditorView interface, and adds two
 * global-namespace converter helpers. Each method fetches the created control with GetOcx, throws
 * InvalidActiveXStateException when there is none, and forwards the call. BackColor instead goes
 * through OcxProperty by property name and translates OLE colours. Control creation runs inside a
 * CActivationContext, and two window message numbers bypass AxHost's handling.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Runtime.InteropServices;

/// <summary>
/// Utility class to convert the input parameter if required.
/// </summary>
internal class IImageViewConvertInParameter
{
    /// <summary>
    /// Returns GlobalInConverter.ObjectToObject's result unchanged. Callers hand that result, not
    /// the original object, to the control.
    /// </summary>
    public static object ObjectToObject(object obj)
    {
        return GlobalInConverter.ObjectToObject(obj);
    }
}
/// <summary>
/// Used by WorkflowViewControl.Attach to convert the workflow before passing it to the control.
/// </summary>
internal class IWorkflowViewConvertInParameter
{
    public static object ObjectToObject(object obj)
    {
        return GlobalInConverter.ObjectToObject(obj);
    }
}
namespace DormeTra.ToolBoxes
{
[DesignTimeVisibleAttribute(true), ToolboxItem(true)]
public class EditorViewControl : AxHost
{
    /// <summary>
    /// Class id for AxHost. It differs from EditorView's, so this wrapper creates a different
    /// control even though it casts to the same interface.
    /// </summary>
    public EditorViewControl() : base("60D1DD7A-344C-47DF-B0D4-EAED63A8C9C8") 
    {
    }

    /// <summary>
    /// Zoom-step method with no argument. Any step size is decided by the control.
    /// </summary>
    public void ZoomIn()
    {
        IEditorView oc = (IEditorView)GetOcx();
        if (oc == null)
        {
            throw new AxHost.InvalidActiveXStateException("ZoomIn", AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        oc.ZoomIn();
    }

    public void ZoomOut()
    {
        IEditorView oc = (IEditorView)GetOcx();
        if (oc == null)
        {
            throw new AxHost.InvalidActiveXStateException("ZoomOut", AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        oc.ZoomOut();
    }

    /// <summary>
    /// The float is passed unchanged, and zero or negative values are not filtered here.
    /// </summary>
    public void ZoomTo(
        float Zoom)
    {
        IEditorView oc = (IEditorView)GetOcx();
        if (oc == null)
        {
            throw new AxHost.InvalidActiveXStateException("ZoomTo", AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        oc.ZoomTo(Zoom);
    }

    public void RotateClockWise()
    {
        IEditorView oc = (IEditorView)GetOcx();
        if (oc == null)
        {
            throw new AxHost.InvalidActiveXStateException("RotateClockWise", AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        oc.RotateClockWise();
    }

    public void RotateCtrClockWise()
    {
        IEditorView oc = (IEditorView)GetOcx();
        if (oc == null)
        {
            throw new AxHost.InvalidActiveXStateException("RotateCtrClockWise", AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        oc.RotateCtrClockWise();
    }

    public void FitWindow()
    {
        IEditorView oc = (IEditorView)GetOcx();
        if (oc == null)
        {
            throw new AxHost.InvalidActiveXStateException("FitWindow", AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        oc.FitWindow();
    }

    public void FitWidth()
    {
        IEditorView oc = (IEditorView)GetOcx();
        if (oc == null)
        {
            throw new AxHost.InvalidActiveXStateException("FitWidth", AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        oc.FitWidth();
    }

    /// <summary>
    /// Declared without override, so it hides Control.Refresh. Calls through a Control-typed
    /// reference run the base method, not this forward.
    /// </summary>
    public void Refresh()
    {
        IEditorView oc = (IEditorView)GetOcx();
        if (oc == null)
        {
            throw new AxHost.InvalidActiveXStateException("Refresh", AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        oc.Refresh();
    }

    public void Load(
        [In(), MarshalAs(UnmanagedType.Struct)]
        ref object Workflow)
    {
        // The ref argument is copied into a local and never assigned back, so the caller's
        // variable keeps its original value.
        object Ref_Workflow1 = Workflow;
        IEditorView oc = (IEditorView)GetOcx();
        if (oc == null)
        {
            throw new AxHost.InvalidActiveXStateException("Load", AxHost.ActiveXInvokeKind.MethodInvoke);
        }

        oc.Load(IEditorViewConvertInParameter.ObjectToObject(Ref_Workflow1));
    }

    public void SelectNext()
    {
        IEditorView oc = (IEditorView)GetOcx();
        if (oc == null)
        {
            throw new AxHost.InvalidActiveXStateException("SelectNext", AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        oc.SelectNext();
    }

    public void SelectPrevious()
    {
        IEditorView oc = (IEditorView)GetOcx();
        if (oc == null)
        {
            throw new AxHost.InvalidActiveXStateException("SelectPrevious", AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        oc.SelectPrevious();
    }

    /// <summary>
    /// Declared without override, so only calls through an EditorViewControl-typed reference reach
    /// it. It converts between Color and OLE form. For example, Color.FromArgb(0x12, 0x34, 0x56) is
    /// stored as 0x563412, and reading back yields the same R, G and B.
    /// </summary>
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden), 
    BindableAttribute(BindableSupport.Yes), DispId(1001)]
    public Color BackColor
    {
        get
        {
            // The cast unboxes, so the stored property value must be a boxed int. Any other type
            // throws InvalidCastException.
            return System.Drawing.ColorTranslator.FromOle((int)GetOcxProperty("BackColor"));
        }
        set
        {
            int argvalue = System.Drawing.ColorTranslator.ToOle(value);
            SetOcxProperty("BackColor", argvalue);
        }
    }
    /// <summary>
    /// Property access by name through OcxProperty, rather than through the interface casts the
    /// methods use.
    /// </summary>
    object GetOcxProperty(string name) => OcxProperty.Get(this, name);
    void SetOcxProperty(string name, object value) => OcxProperty.Set(this, name, value);
    /// <summary>
    /// Same creation pattern as EditorView. The activation context is disposed as soon as base
    /// creation finishes or throws.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override object CreateInstanceCore(Guid clsid)
    {
        using (CActivationContext ActCtx = new CActivationContext())
        {
            return base.CreateInstanceCore(clsid);
        }
    }
    /// <summary>
    /// Same two message numbers as EditorView, written here in hex; they go to DefWndProc, and all
    /// other messages go to AxHost.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void WndProc(ref Message m)
    {
        switch (m.Msg)
        {
            case 0x002c:
            case 0x004e:
                this.DefWndProc(ref m);
                break;
            default:
                base.WndProc(ref m);
                break;
        }
    }

}

}
