/*
 * Hosts an ActiveX scanner-parameters control and defines two converter helpers that the other
 * wrappers share. Attach passes the scanner object through
 * IScannerParametersDialogConvertInParameter, and the Show properties and MeasurementUnits read
 * and write the control live through IScannerParametersDialog. Int_Attach and Int_Detach go
 * through ICmnVisual instead. Advise and Unadvise manage a connection cookie and subscription
 * count under the wrapper's monitor, with the same logic as EditorView. Every member needs the
 * created control, and throws InvalidActiveXStateException if GetOcx returns null.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;

/// <summary>
/// Utility class to convert the input parameter if required.
/// </summary>
internal class IEditorViewConvertInParameter
{
	/// <summary>
	/// Used by EditorView.Attach and EditorViewControl.Load. It returns
	/// GlobalInConverter.ObjectToObject's result unchanged.
	/// </summary>
	public static object ObjectToObject(object obj)
	{
        return GlobalInConverter.ObjectToObject(obj);
	}
}
internal class IScannerParametersDialogConvertInParameter
{
    /// <summary>
    /// Converter applied by Attach below before the scanner object reaches the control.
    /// </summary>
    public static object ObjectToObject(object obj)
    {
        return GlobalInConverter.ObjectToObject(obj);
    }
}

namespace DormeTra.ToolBoxes
{
	/// <summary>
	/// Implements ICmnVisual through Int_Attach and Int_Detach, alongside the
	/// IScannerParametersDialog members that all go through the same GetOcx result.
	/// </summary>
	[DesignTimeVisibleAttribute(true), ToolboxItem(true)]
public class ScannerParametersDialog : AxHost, ICmnVisual
{
    /// <summary>
    /// Class id handed to AxHost, which uses it to create this control.
    /// </summary>
    public ScannerParametersDialog() : base("F5013A5C-E1D0-4254-9CDB-0A37C6F808BC")
    {
    }

    /// <summary>
    /// The scanner object is converted first, and the converted value is what the control receives.
    /// The conversion and the forward happen only after the null check passes.
    /// </summary>
    public void Attach(
        object Scanner)
    {
        IScannerParametersDialog oc = (IScannerParametersDialog)GetOcx();
        if (oc == null)
        {
            throw new AxHost.InvalidActiveXStateException("Attach", AxHost.ActiveXInvokeKind.MethodInvoke);
        }

        oc.Attach(IScannerParametersDialogConvertInParameter.ObjectToObject(Scanner));
    }

    /// <summary>
    /// Forwards with no arguments. The wrapper holds no scanner reference to clear.
    /// </summary>
    public void Detach()
    {
        IScannerParametersDialog oc = (IScannerParametersDialog)GetOcx();
        if (oc == null)
        {
            throw new AxHost.InvalidActiveXStateException("Detach", AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        oc.Detach();
    }

    /// <summary>
    /// The parent window handle goes to the control as a raw IntPtr. IntPtr.Zero and stale handles
    /// are not checked here.
    /// </summary>
    public void ShowCtrl(
        IntPtr hParentHWND)
    {
        IScannerParametersDialog oc = (IScannerParametersDialog)GetOcx();
        if (oc == null)
        {
            throw new AxHost.InvalidActiveXStateException("ShowCtrl", AxHost.ActiveXInvokeKind.MethodInvoke);
        }

        oc.ShowCtrl(hParentHWND);
    }

    /// <summary>
    /// Bool forwarded both ways. The getter ends with GC.KeepAlive, so the wrapper stays reachable
    /// until the control's getter has returned.
    /// </summary>
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden),
    BindableAttribute(BindableSupport.Yes), DispId(40)]
    public bool MultiPageInterface
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            IScannerParametersDialog oc = (IScannerParametersDialog)GetOcx();
            if (oc == null)
            {
                throw new AxHost.InvalidActiveXStateException("MultiPageInterface", AxHost.ActiveXInvokeKind.PropertyGet);
            }

            bool retVal = oc.MultiPageInterface;
            GC.KeepAlive(this);
            return retVal;
        }
        [param: MarshalAs(UnmanagedType.U1)]
        set
        {
            IScannerParametersDialog oc = (IScannerParametersDialog)GetOcx();
            if (oc == null)
            {
                throw new AxHost.InvalidActiveXStateException("MultiPageInterface", AxHost.ActiveXInvokeKind.PropertySet);
            }
            oc.MultiPageInterface = (bool)value;

        }
    }

    /// <summary>
    /// Visibility flag for one dialog option, read live from the control. The setter forwards the
    /// value without comparing it to the current one.
    /// </summary>
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden), BindableAttribute(BindableSupport.Yes), DispId(42)]
    public bool ShowBrightness
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            IScannerParametersDialog oc = (IScannerParametersDialog)GetOcx();
            if (oc == null)
            {
                throw new AxHost.InvalidActiveXStateException("ShowBrightness", AxHost.ActiveXInvokeKind.PropertyGet);
            }

            bool retVal = oc.ShowBrightness;
            GC.KeepAlive(this);
            return retVal;
        }
        [param: MarshalAs(UnmanagedType.U1)]
        set
        {
            IScannerParametersDialog oc = (IScannerParametersDialog)GetOcx();
            if (oc == null)
            {
                throw new AxHost.InvalidActiveXStateException("ShowBrightness", AxHost.ActiveXInvokeKind.PropertySet);
            }
            oc.ShowBrightness = (bool)value;

        }
    }
    /// <summary>
    /// Separate dispatch member from ShowBrightness, so the wrapper keeps no link between the two
    /// flags.
    /// </summary>
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden), BindableAttribute(BindableSupport.Yes), DispId(43)]
    public bool ShowAutoBrightness
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            IScannerParametersDialog oc = (IScannerParametersDialog)GetOcx();
            if (oc == null)
            {
                throw new AxHost.InvalidActiveXStateException("ShowAutoBrightness", AxHost.ActiveXInvokeKind.PropertyGet);
            }

            bool retVal = oc.ShowAutoBrightness;
            GC.KeepAlive(this);
            return retVal;
        }
        [param: MarshalAs(UnmanagedType.U1)]
        set
        {
            IScannerParametersDialog oc = (IScannerParametersDialog)GetOcx();
            if (oc == null)
            {
                throw new AxHost.InvalidActiveXStateException("ShowAutoBrightness", AxHost.ActiveXInvokeKind.PropertySet);
            }
            oc.ShowAutoBrightness = (bool)value;

        }
    }
    /// <summary>
    /// Pass-through flag. If the control is absent, both get and set throw instead of returning or
    /// ignoring a value.
    /// </summary>
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden), BindableAttribute(BindableSupport.Yes), DispId(44)]
    public bool ShowContrast
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            IScannerParametersDialog oc = (IScannerParametersDialog)GetOcx();
            if (oc == null)
            {
                throw new AxHost.InvalidActiveXStateException("ShowContrast", AxHost.ActiveXInvokeKind.PropertyGet);
            }

            bool retVal = oc.ShowContrast;
            GC.KeepAlive(this);
            return retVal;
        }
        [param: MarshalAs(UnmanagedType.U1)]
        set
        {
            IScannerParametersDialog oc = (IScannerParametersDialog)GetOcx();
            if (oc == null)
            {
                throw new AxHost.InvalidActiveXStateException("ShowContrast", AxHost.ActiveXInvokeKind.PropertySet);
            }
            oc.ShowContrast = (bool)value;

        }
    }
    /// <summary>
    /// Bool forwarded unchanged. Hidden serialization means it must be set in code after the
    /// control is created.
    /// </summary>
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden), BindableAttribute(BindableSupport.Yes), DispId(45)]
    public bool ShowPaperSource
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            IScannerParametersDialog oc = (IScannerParametersDialog)GetOcx();
            if (oc == null)
            {
                throw new AxHost.InvalidActiveXStateException("ShowPaperSource", AxHost.ActiveXInvokeKind.PropertyGet);
            }

            bool retVal = oc.ShowPaperSource;
            GC.KeepAlive(this);
            return retVal;
        }
        [param: MarshalAs(UnmanagedType.U1)]
        set
        {
            IScannerParametersDialog oc = (IScannerParametersDialog)GetOcx();
            if (oc == null)
            {
                throw new AxHost.InvalidActiveXStateException("ShowPaperSource", AxHost.ActiveXInvokeKind.PropertySet);
            }
            oc.ShowPaperSource = (bool)value;

        }
    }
    /// <summary>
    /// Independent of ShowPaperSource in the wrapper. Each flag is its own call to the control.
    /// </summary>
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden), BindableAttribute(BindableSupport.Yes), DispId(46)]
    public bool ShowPaperSize
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            IScannerParametersDialog oc = (IScannerParametersDialog)GetOcx();
            if (oc == null)
            {
                throw new AxHost.InvalidActiveXStateException("ShowPaperSize", AxHost.ActiveXInvokeKind.PropertyGet);
            }

            bool retVal = oc.ShowPaperSize;
            GC.KeepAlive(this);
            return retVal;
        }
        [param: MarshalAs(UnmanagedType.U1)]
        set
        {
            IScannerParametersDialog oc = (IScannerParametersDialog)GetOcx();
            if (oc == null)
            {
                throw new AxHost.InvalidActiveXStateException("ShowPaperSize", AxHost.ActiveXInvokeKind.PropertySet);
            }
            oc.ShowPaperSize = (bool)value;

        }
    }
    /// <summary>
    /// Live pass-through. Reading it right after a set returns what the control kept.
    /// </summary>
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden), BindableAttribute(BindableSupport.Yes), DispId(47)]
    public bool ShowResolution
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            IScannerParametersDialog oc = (IScannerParametersDialog)GetOcx();
            if (oc == null)
            {
                throw new AxHost.InvalidActiveXStateException("ShowResolution", AxHost.ActiveXInvokeKind.PropertyGet);
            }

            bool retVal = oc.ShowResolution;
            GC.KeepAlive(this);
            return retVal;
        }
        [param: MarshalAs(UnmanagedType.U1)]
        set
        {
            IScannerParametersDialog oc = (IScannerParametersDialog)GetOcx();
            if (oc == null)
            {
                throw new AxHost.InvalidActiveXStateException("ShowResolution", AxHost.ActiveXInvokeKind.PropertySet);
            }
            oc.ShowResolution = (bool)value;

        }
    }
    /// <summary>
    /// Same get and set shape as the other Show flags, with its own dispatch id.
    /// </summary>
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden), BindableAttribute(BindableSupport.Yes), DispId(48)]
    public bool ShowOrientation
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            IScannerParametersDialog oc = (IScannerParametersDialog)GetOcx();
            if (oc == null)
            {
                throw new AxHost.InvalidActiveXStateException("ShowOrientation", AxHost.ActiveXInvokeKind.PropertyGet);
            }

            bool retVal = oc.ShowOrientation;
            GC.KeepAlive(this);
            return retVal;
        }
        [param: MarshalAs(UnmanagedType.U1)]
        set
        {
            IScannerParametersDialog oc = (IScannerParametersDialog)GetOcx();
            if (oc == null)
            {
                throw new AxHost.InvalidActiveXStateException("ShowOrientation", AxHost.ActiveXInvokeKind.PropertySet);
            }
            oc.ShowOrientation = (bool)value;

        }
    }
    /// <summary>
    /// Bool forwarded both ways. Any dependency on other options is handled inside the control.
    /// </summary>
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden), BindableAttribute(BindableSupport.Yes), DispId(49)]
    public bool ShowADF
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            IScannerParametersDialog oc = (IScannerParametersDialog)GetOcx();
            if (oc == null)
            {
                throw new AxHost.InvalidActiveXStateException("ShowADF", AxHost.ActiveXInvokeKind.PropertyGet);
            }

            bool retVal = oc.ShowADF;
            GC.KeepAlive(this);
            return retVal;
        }
        [param: MarshalAs(UnmanagedType.U1)]
        set
        {
            IScannerParametersDialog oc = (IScannerParametersDialog)GetOcx();
            if (oc == null)
            {
                throw new AxHost.InvalidActiveXStateException("ShowADF", AxHost.ActiveXInvokeKind.PropertySet);
            }
            oc.ShowADF = (bool)value;

        }
    }
    /// <summary>
    /// Pass-through flag, separate from ShowADF in the wrapper.
    /// </summary>
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden), BindableAttribute(BindableSupport.Yes), DispId(50)]
    public bool ShowDuplexMode
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            IScannerParametersDialog oc = (IScannerParametersDialog)GetOcx();
            if (oc == null)
            {
                throw new AxHost.InvalidActiveXStateException("ShowDuplexMode", AxHost.ActiveXInvokeKind.PropertyGet);
            }

            bool retVal = oc.ShowDuplexMode;
            GC.KeepAlive(this);
            return retVal;
        }
        [param: MarshalAs(UnmanagedType.U1)]
        set
        {
            IScannerParametersDialog oc = (IScannerParametersDialog)GetOcx();
            if (oc == null)
            {
                throw new AxHost.InvalidActiveXStateException("ShowDuplexMode", AxHost.ActiveXInvokeKind.PropertySet);
            }
            oc.ShowDuplexMode = (bool)value;

        }
    }
    /// <summary>
    /// Live bool property. If the control throws, the exception reaches the caller unchanged.
    /// </summary>
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden), BindableAttribute(BindableSupport.Yes), DispId(51)]
    public bool ShowUIMode
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            IScannerParametersDialog oc = (IScannerParametersDialog)GetOcx();
            if (oc == null)
            {
                throw new AxHost.InvalidActiveXStateException("ShowUIMode", AxHost.ActiveXInvokeKind.PropertyGet);
            }

            bool retVal = oc.ShowUIMode;
            GC.KeepAlive(this);
            return retVal;
        }
        [param: MarshalAs(UnmanagedType.U1)]
        set
        {
            IScannerParametersDialog oc = (IScannerParametersDialog)GetOcx();
            if (oc == null)
            {
                throw new AxHost.InvalidActiveXStateException("ShowUIMode", AxHost.ActiveXInvokeKind.PropertySet);
            }
            oc.ShowUIMode = (bool)value;

        }
    }
    /// <summary>
    /// Forwarded flag with the same null check as its neighbours.
    /// </summary>
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden), BindableAttribute(BindableSupport.Yes), DispId(52)]
    public bool ShowColorMode
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            IScannerParametersDialog oc = (IScannerParametersDialog)GetOcx();
            if (oc == null)
            {
                throw new AxHost.InvalidActiveXStateException("ShowColorMode", AxHost.ActiveXInvokeKind.PropertyGet);
            }

            bool retVal = oc.ShowColorMode;
            GC.KeepAlive(this);
            return retVal;
        }
        [param: MarshalAs(UnmanagedType.U1)]
        set
        {
            IScannerParametersDialog oc = (IScannerParametersDialog)GetOcx();
            if (oc == null)
            {
                throw new AxHost.InvalidActiveXStateException("ShowColorMode", AxHost.ActiveXInvokeKind.PropertySet);
            }
            oc.ShowColorMode = (bool)value;

        }
    }
    /// <summary>
    /// Bool read and written on the control each time. Nothing is cached here.
    /// </summary>
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden), BindableAttribute(BindableSupport.Yes), DispId(53)]
    public bool ShowDropoutColor
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            IScannerParametersDialog oc = (IScannerParametersDialog)GetOcx();
            if (oc == null)
            {
                throw new AxHost.InvalidActiveXStateException("ShowDropoutColor", AxHost.ActiveXInvokeKind.PropertyGet);
            }

            bool retVal = oc.ShowDropoutColor;
            GC.KeepAlive(this);
            return retVal;
        }
        [param: MarshalAs(UnmanagedType.U1)]
        set
        {
            IScannerParametersDialog oc = (IScannerParametersDialog)GetOcx();
            if (oc == null)
            {
                throw new AxHost.InvalidActiveXStateException("ShowDropoutColor", AxHost.ActiveXInvokeKind.PropertySet);
            }
            oc.ShowDropoutColor = (bool)value;

        }
    }
    /// <summary>
    /// Last of the Show flags. Like the others, it changes no wrapper state.
    /// </summary>
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden), BindableAttribute(BindableSupport.Yes), DispId(54)]
    public bool ShowScanArea
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            IScannerParametersDialog oc = (IScannerParametersDialog)GetOcx();
            if (oc == null)
            {
                throw new AxHost.InvalidActiveXStateException("ShowScanArea", AxHost.ActiveXInvokeKind.PropertyGet);
            }

            bool retVal = oc.ShowScanArea;
            GC.KeepAlive(this);
            return retVal;
        }
        [param: MarshalAs(UnmanagedType.U1)]
        set
        {
            IScannerParametersDialog oc = (IScannerParametersDialog)GetOcx();
            if (oc == null)
            {
                throw new AxHost.InvalidActiveXStateException("ShowScanArea", AxHost.ActiveXInvokeKind.PropertySet);
            }
            oc.ShowScanArea = (bool)value;

        }
    }
    /// <summary>
    /// UNITTYPE passed through both ways. The wrapper converts no measurements, and it forwards
    /// undefined enum values as given.
    /// </summary>
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden), BindableAttribute(BindableSupport.Yes), DispId(60)]
    public UNITTYPE MeasurementUnits
    {
        get
        {
            IScannerParametersDialog oc = (IScannerParametersDialog)GetOcx();
            if (oc == null)
            {
                throw new AxHost.InvalidActiveXStateException("MeasurementUnits", AxHost.ActiveXInvokeKind.PropertyGet);
            }

            UNITTYPE retVal = oc.MeasurementUnits;
            GC.KeepAlive(this);
            return retVal;
        }
        set
        {
            IScannerParametersDialog oc = (IScannerParametersDialog)GetOcx();
            if (oc == null)
            {
                throw new AxHost.InvalidActiveXStateException("MeasurementUnits", AxHost.ActiveXInvokeKind.PropertySet);
            }
            oc.MeasurementUnits = value;

        }
    }

    //CmnVisual methods
    public virtual void Int_Attach(
        object IproObject)
    {
        // Goes through the ICmnVisual interface with ICmnVisualConvertInParameter, a different
        // entry point and converter from Attach.
        ICmnVisual oc = (ICmnVisual)GetOcx();
        if (oc == null)
        {
            throw new AxHost.InvalidActiveXStateException("Int_Attach", AxHost.ActiveXInvokeKind.MethodInvoke);
        }

        oc.Int_Attach(ICmnVisualConvertInParameter.ObjectToObject(IproObject));
    }

    /// <summary>
    /// Counterpart of Int_Attach through ICmnVisual. It changes no wrapper fields.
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
    /// Under the wrapper's monitor, connects the sink only when the cookie is zero, and counts the
    /// subscription only if a nonzero cookie came back. Later calls only add one. For example,
    /// count 0 with cookie 0 becomes cookie c with count 1, and the next call makes the count 2.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal void Advise(Type type, ref int iCookie, ref int iRefCount, object pEvents)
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
                // The cookie alone is kept. Unadvise finds the connection point again by GUID, so
                // this reference is released at once.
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
    /// Disconnects only when a connection is open and the count is 1, then zeroes the cookie. The
    /// count drops by one on every call, so 2 becomes 1 with the connection kept, and 1 becomes 0
    /// with it closed.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal void Unadvise(Type type, ref int iCookie, ref int iRefCount)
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
    /// The control is created inside a CActivationContext, which is disposed when creation returns
    /// or throws.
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
    /// Message numbers 0x002c and 0x004e go to DefWndProc and skip AxHost's handling. All others
    /// take the AxHost path.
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
