/*
 * Hosts an ActiveX workflow view control through the IWorkflowView interface, plus a converter
 * helper in the global namespace. Attach converts the workflow with
 * IWorkflowViewConvertInParameter before handing it to the control, and Load then forwards with no
 * argument. BackColor goes through OcxProperty by name, and Int_Attach and Int_Detach go through
 * ICmnVisual. Advise and Unadvise keep a cookie and count under the wrapper's monitor, as in the
 * other wrappers.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

/// <summary>
/// Utility class to convert the input parameter if required.
/// </summary>
internal class IWorkflowAssistantDialogConvertInParameter
{
    /// <summary>
    /// Returns GlobalInConverter.ObjectToObject's result unchanged, with no extra handling.
    /// </summary>
    public static object ObjectToObject(object obj)
    {
        return GlobalInConverter.ObjectToObject(obj);
    }
}
namespace DormeTra.ToolBoxes
{
/// <summary>
/// Every member fetches the control with GetOcx and throws InvalidActiveXStateException if it has
/// not been created yet.
/// </summary>
[DesignTimeVisibleAttribute(true), ToolboxItem(true)]
public class WorkflowViewControl : AxHost, ICmnVisual 
{
    /// <summary>
    /// Class id that AxHost uses to create this control.
    /// </summary>
    public WorkflowViewControl() : base("8F552E3D-5B89-43EE-86EC-85A93A7C85A4") 
    {
    }

    public void Attach(
        [In(), MarshalAs(UnmanagedType.Struct)]
        ref object Workflow)
    {
        // The ref argument is copied into a local and never written back, so the caller's variable
        // is left as it was.
        object Ref_Workflow1 = Workflow;
        IWorkflowView oc = (IWorkflowView)GetOcx();
        if (oc == null)
        {
            throw new AxHost.InvalidActiveXStateException("Attach", AxHost.ActiveXInvokeKind.MethodInvoke);
        }

        oc.Attach(IWorkflowViewConvertInParameter.ObjectToObject(Ref_Workflow1));
    }

    /// <summary>
    /// Forwards with no arguments. Whatever the control loads comes from what Attach handed it.
    /// </summary>
    public void Load()
    {
        IWorkflowView oc = (IWorkflowView)GetOcx();
        if (oc == null)
        {
            throw new AxHost.InvalidActiveXStateException("Load", AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        oc.Load();
    }

    /// <summary>
    /// Declared without override, so only calls through a WorkflowViewControl-typed reference reach
    /// it. For example, Color.FromArgb(0x12, 0x34, 0x56) goes out as 0x563412.
    /// </summary>
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden),
    BindableAttribute(BindableSupport.Yes), DispId(60)]
    public Color BackColor
    {
        get
        {
            // The unboxing cast requires the stored value to be an int, and any other type throws
            // InvalidCastException.
            return System.Drawing.ColorTranslator.FromOle((int)GetOcxProperty("BackColor"));
        }
        set
        {
            int argvalue = System.Drawing.ColorTranslator.ToOle(value);
            SetOcxProperty("BackColor", argvalue);
        }
    }
    /// <summary>
    /// Name-based property access through OcxProperty, used only by BackColor here.
    /// </summary>
    object GetOcxProperty(string name) => OcxProperty.Get(this, name);
    void SetOcxProperty(string name, object value) => OcxProperty.Set(this, name, value);

    /// <summary>
    /// The MarshalAs IDispatch attribute declares the parameter as a dispatch interface. The value
    /// is converted with ICmnVisualConvertInParameter before being forwarded.
    /// </summary>
    public virtual void Int_Attach(
        [In(), MarshalAs(UnmanagedType.IDispatch)] 
        object IproObject)
    {
        ICmnVisual oc = (ICmnVisual)GetOcx();
        if (oc == null)
        {
            throw new AxHost.InvalidActiveXStateException("Int_Attach", AxHost.ActiveXInvokeKind.MethodInvoke);
        }

        oc.Int_Attach(ICmnVisualConvertInParameter.ObjectToObject(IproObject));
    }

    /// <summary>
    /// Forwards through ICmnVisual without touching any wrapper state.
    /// </summary>
    public virtual void Int_Detach()
    {
        ICmnVisual oc = (ICmnVisual)GetOcx();
        if (oc == null)
        {
            throw new AxHost.InvalidActiveXStateException("Int_Detach", AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        oc.Int_Detach();
    }

    /// <summary>
    /// Private and under the wrapper's monitor. It connects only while the cookie is zero and
    /// counts only on a nonzero cookie, so a first successful call leaves count 1 and each later
    /// call adds one.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    void Advise(Type type, ref int iCookie, ref int iRefCount, object pEvents)
    {
        System.Threading.Monitor.Enter(this);
        try
        {
            if (iCookie == 0)
            {
                System.Runtime.InteropServices.ComTypes.IConnectionPoint Cp = default(System.Runtime.InteropServices.ComTypes.IConnectionPoint);
                System.Runtime.InteropServices.ComTypes.IConnectionPointContainer ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)GetOcx();
                Guid connectionPointGuid = type.GUID;
                ConnectionPointContainer.FindConnectionPoint(ref connectionPointGuid, out Cp);
                Cp.Advise(pEvents, out iCookie);
                Marshal.ReleaseComObject(Cp);
                if (iCookie != 0)
                {
                    iRefCount += 1;
                }
            }
            else
            {
                iRefCount += 1;
            }
        }
        finally
        {
            System.Threading.Monitor.Exit(this);
        }
    }

    /// <summary>
    /// Closes the connection when the count is 1 and a cookie exists, then lowers the count on
    /// every call. For example, 2 becomes 1 with the connection open, and 1 becomes 0 with the
    /// connection closed.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    void Unadvise(Type type, ref int iCookie, ref int iRefCount)
    {
        System.Threading.Monitor.Enter(this);
        try
        {
            if (iCookie != 0 && iRefCount == 1)
            {
                System.Runtime.InteropServices.ComTypes.IConnectionPoint Cp = default(System.Runtime.InteropServices.ComTypes.IConnectionPoint);
                System.Runtime.InteropServices.ComTypes.IConnectionPointContainer ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)GetOcx();
                Guid connectionPointGuid = type.GUID;
                ConnectionPointContainer.FindConnectionPoint(ref connectionPointGuid, out Cp);
                Cp.Unadvise(iCookie);
                Marshal.ReleaseComObject(Cp);
                iCookie = 0;
            }
            iRefCount -= 1;
        }
        finally
        {
            System.Threading.Monitor.Exit(this);
        }
    }

    /// <summary>
    /// Creation runs while a CActivationContext is alive, and the context is disposed when it ends.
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
    /// The two hex message numbers go to DefWndProc, and every other message goes to AxHost.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void WndProc(ref Message m)
    {
        switch(m.Msg)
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
