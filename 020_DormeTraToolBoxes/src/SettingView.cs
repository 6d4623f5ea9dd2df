/*
 * Wraps an ActiveX control as a Windows Forms control. Each public property and method fetches the
 * live control with GetOcx, casts it to ISettingView, ICmnVisual or ICmnVisualUIHelper, and
 * forwards the call; if there is no control, it throws InvalidActiveXStateException instead.
 * Incoming COM events arrive on two sink objects, which read this wrapper's delegate fields and
 * call every subscribed handler in turn. Adding an event handler combines it into its field and
 * calls Advise: the first subscription connects the sink to the control's connection point, and
 * later ones only raise a count. Removing a handler calls Unadvise, which disconnects once the
 * last counted subscriber leaves.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace DormeTra.ToolBoxes;

/// <summary>
/// The designer attributes let the control be placed from the toolbox. The three interfaces are
/// implemented here by forwarding each member to the hosted control, so no behaviour of their own
/// lives in this class.
/// </summary>
[DesignTimeVisible(true)]
[ToolboxItem(true)]
public class SettingView : AxHost, ICmnVisual, ICmnVisualUIHelper, ICmnVisualUIHelperCallbackEvents
{
	/// <summary>
	/// DisplayName and Cancel are passed by reference. A value one handler writes is what the next
	/// handler sees, and the final value goes back to the caller of FireAddNode.
	/// </summary>
	public delegate void AddNodeHandler(object SettingNode, string NodeName, ref string DisplayName, ref bool Cancel);

	/// <summary>
	/// ValueNames is by reference, so handlers fill it in for the given Values. Whatever the last
	/// handler leaves there goes back to the caller of FireTranslateValues.
	/// </summary>
	public delegate void TranslateValuesHandler(object SettingNode, string NodeName, object Values, ref object ValueNames);

	public delegate void InputErrorHandler(object SettingNode, string NodeName, string FailedInput);

	[EditorBrowsable(EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int iCookieISettingViewEvents;

	[EditorBrowsable(EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int iCookieISettingViewEventsRefCount;

	[EditorBrowsable(EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal ISettingViewEventsClass pISettingViewEventsClass;

	[EditorBrowsable(EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int iCookieICmnVisualUIHelperCallback;

	[EditorBrowsable(EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int iCookieICmnVisualUIHelperCallbackRefCount;

	[EditorBrowsable(EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal ICmnVisualUIHelperCallbackClass pICmnVisualUIHelperCallbackClass;

	[EditorBrowsable(EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal AddNodeHandler pAddNodeHandler;

	[EditorBrowsable(EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal TranslateValuesHandler pTranslateValuesHandler;

	[EditorBrowsable(EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal InputErrorHandler pInputErrorHandler;

	[EditorBrowsable(EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler pSetMessageStringHandler;

	[EditorBrowsable(EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal ICmnVisualUIHelperCallbackEvents.SetHelpHandler pSetHelpHandler;

	[EditorBrowsable(EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal ICmnVisualUIHelperCallbackEvents.SetToolTipHandler pSetToolTipHandler;

	[EditorBrowsable(EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal ICmnVisualUIHelperCallbackEvents.EnterModalHandler pEnterModalHandler;

	[EditorBrowsable(EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal ICmnVisualUIHelperCallbackEvents.LeaveModalHandler pLeaveModalHandler;

	public SettingView()
		: base("E442DA83-C234-43CC-93AA-30470A73957D")
	{
		// The flag becomes true only after every field is set. If any step throws, the finally
		// block sees false and disposes the half-built control before the exception propagates.
		bool flag = false;
		try
		{
			iCookieISettingViewEvents = 0;
			iCookieISettingViewEventsRefCount = 0;
			pAddNodeHandler = null;
			pTranslateValuesHandler = null;
			pInputErrorHandler = null;
			// The sink keeps a reference back to this wrapper so its Fire methods can reach the
			// handler fields.
			pISettingViewEventsClass = new ISettingViewEventsClass(this);
			iCookieICmnVisualUIHelperCallback = 0;
			iCookieICmnVisualUIHelperCallbackRefCount = 0;
			pSetMessageStringHandler = null;
			pSetHelpHandler = null;
			pSetToolTipHandler = null;
			pEnterModalHandler = null;
			pLeaveModalHandler = null;
			pICmnVisualUIHelperCallbackClass = new ICmnVisualUIHelperCallbackClass(this);
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				Dispose(true);
			}
		}
	}

	/// <summary>
	/// Marked hidden from designer serialization, so this value is not written into
	/// designer-generated code and is read from the control each time.
	/// </summary>
	[Bindable(true)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[DispId(-519)]
	public bool BorderVisible
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			// GetOcx is fetched on every access rather than cached. A null result means no control
			// instance is available, and the accessor throws instead of returning a default.
			ISettingView oCX = (ISettingView)GetOcx();
			if (oCX == null)
			{
				throw new InvalidActiveXStateException("BorderVisible", ActiveXInvokeKind.PropertyGet);
			}
			bool borderVisible = oCX.BorderVisible;
			// Keeps this wrapper reachable until the COM call above has returned.
			GC.KeepAlive(this);
			return borderVisible;
		}
		[param: MarshalAs(UnmanagedType.U1)]
		set
		{
			ISettingView oCX = (ISettingView)GetOcx();
			if (oCX == null)
			{
				throw new InvalidActiveXStateException("BorderVisible", ActiveXInvokeKind.PropertySet);
			}

			oCX.BorderVisible = value;
			GC.KeepAlive(this);
		}
	}

	/// <summary>
	/// Hands SettingManager to the control after passing it through
	/// ISettingViewConvertInParameter.ObjectToObject. Detach below is its counterpart.
	/// </summary>
	public void Attach(object SettingManager)
	{
		ISettingView oCX = (ISettingView)GetOcx();
		if (oCX == null)
		{
			throw new InvalidActiveXStateException("Attach", ActiveXInvokeKind.MethodInvoke);
		}

		oCX.Attach(ISettingViewConvertInParameter.ObjectToObject(SettingManager));
		GC.KeepAlive(this);
	}

	public void Detach()
	{
		ISettingView oCX = (ISettingView)GetOcx();
		if (oCX == null)
		{
			throw new InvalidActiveXStateException("Detach", ActiveXInvokeKind.MethodInvoke);
		}

		oCX.Detach();
		GC.KeepAlive(this);
	}

	[Bindable(true)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[DispId(24)]
	public bool Hexadecimal
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			ISettingView oCX = (ISettingView)GetOcx();
			if (oCX == null)
			{
				throw new InvalidActiveXStateException("Hexadecimal", ActiveXInvokeKind.PropertyGet);
			}
			bool hexadecimal = oCX.Hexadecimal;
			GC.KeepAlive(this);
			return hexadecimal;
		}
		[param: MarshalAs(UnmanagedType.U1)]
		set
		{
			ISettingView oCX = (ISettingView)GetOcx();
			if (oCX == null)
			{
				throw new InvalidActiveXStateException("Hexadecimal", ActiveXInvokeKind.PropertySet);
			}

			oCX.Hexadecimal = value;
			GC.KeepAlive(this);
		}
	}

	[Bindable(true)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[DispId(25)]
	public bool ShowHiddens
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			ISettingView oCX = (ISettingView)GetOcx();
			if (oCX == null)
			{
				throw new InvalidActiveXStateException("ShowHiddens", ActiveXInvokeKind.PropertyGet);
			}
			bool showHiddens = oCX.ShowHiddens;
			GC.KeepAlive(this);
			return showHiddens;
		}
		[param: MarshalAs(UnmanagedType.U1)]
		set
		{
			ISettingView oCX = (ISettingView)GetOcx();
			if (oCX == null)
			{
				throw new InvalidActiveXStateException("ShowHiddens", ActiveXInvokeKind.PropertySet);
			}

			oCX.ShowHiddens = value;
			GC.KeepAlive(this);
		}
	}

	[Bindable(true)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[DispId(26)]
	public bool UserShowHiddens
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			ISettingView oCX = (ISettingView)GetOcx();
			if (oCX == null)
			{
				throw new InvalidActiveXStateException("UserShowHiddens", ActiveXInvokeKind.PropertyGet);
			}
			bool userShowHiddens = oCX.UserShowHiddens;
			GC.KeepAlive(this);
			return userShowHiddens;
		}
		[param: MarshalAs(UnmanagedType.U1)]
		set
		{
			ISettingView oCX = (ISettingView)GetOcx();
			if (oCX == null)
			{
				throw new InvalidActiveXStateException("UserShowHiddens", ActiveXInvokeKind.PropertySet);
			}

			oCX.UserShowHiddens = value;
			GC.KeepAlive(this);
		}
	}

	[Bindable(true)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[DispId(27)]
	public string Root
	{
		get
		{
			ISettingView oCX = (ISettingView)GetOcx();
			if (oCX == null)
			{
				throw new InvalidActiveXStateException("Root", ActiveXInvokeKind.PropertyGet);
			}
			string root = oCX.Root;
			GC.KeepAlive(this);
			return root;
		}
		set
		{
			ISettingView oCX = (ISettingView)GetOcx();
			if (oCX == null)
			{
				throw new InvalidActiveXStateException("Root", ActiveXInvokeKind.PropertySet);
			}

			oCX.Root = value;
			GC.KeepAlive(this);
		}
	}

	/// <summary>
	/// This overload takes an integer command id and goes through ICmnVisualUIHelper, with Enabled
	/// before Checked. The SETTINGVIEWCOMMAND overload below uses ISettingView and the reverse
	/// order, Checked before Enabled, so callers must match the order of the overload they pick.
	/// </summary>
	public virtual void GetCommandState(int CommandID, ref bool Enabled, ref bool Checked)
	{
		ICmnVisualUIHelper oCX = (ICmnVisualUIHelper)GetOcx();
		if (oCX == null)
		{
			throw new InvalidActiveXStateException("GetCommandState", ActiveXInvokeKind.MethodInvoke);
		}

		oCX.GetCommandState(CommandID, ref Enabled, ref Checked);
		GC.KeepAlive(this);
	}

	public void GetCommandState(SETTINGVIEWCOMMAND Command, ref bool Checked, ref bool Enabled)
	{
		ISettingView oCX = (ISettingView)GetOcx();
		if (oCX == null)
		{
			throw new InvalidActiveXStateException("GetCommandState", ActiveXInvokeKind.MethodInvoke);
		}

		// The control fills both flags as out values, so whatever the caller passed in is
		// overwritten, not read.
		oCX.GetCommandState(Command, out Checked, out Enabled);
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Integer command ids go to ICmnVisualUIHelper; the SETTINGVIEWCOMMAND overload below goes to
	/// ISettingView instead.
	/// </summary>
	public virtual void ExecuteCommand(int CommandID)
	{
		ICmnVisualUIHelper oCX = (ICmnVisualUIHelper)GetOcx();
		if (oCX == null)
		{
			throw new InvalidActiveXStateException("ExecuteCommand", ActiveXInvokeKind.MethodInvoke);
		}

		oCX.ExecuteCommand(CommandID);
		GC.KeepAlive(this);
	}

	public void ExecuteCommand(SETTINGVIEWCOMMAND Command)
	{
		ISettingView oCX = (ISettingView)GetOcx();
		if (oCX == null)
		{
			throw new InvalidActiveXStateException("ExecuteCommand", ActiveXInvokeKind.MethodInvoke);
		}

		oCX.ExecuteCommand(Command);
		GC.KeepAlive(this);
	}

	[Bindable(true)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[DispId(28)]
	public bool ShowNumericEnums
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			ISettingView oCX = (ISettingView)GetOcx();
			if (oCX == null)
			{
				throw new InvalidActiveXStateException("ShowNumericEnums", ActiveXInvokeKind.PropertyGet);
			}
			bool showNumericEnums = oCX.ShowNumericEnums;
			GC.KeepAlive(this);
			return showNumericEnums;
		}
		[param: MarshalAs(UnmanagedType.U1)]
		set
		{
			ISettingView oCX = (ISettingView)GetOcx();
			if (oCX == null)
			{
				throw new InvalidActiveXStateException("ShowNumericEnums", ActiveXInvokeKind.PropertySet);
			}

			oCX.ShowNumericEnums = value;
			GC.KeepAlive(this);
		}
	}

	/// <summary>
	/// Forwarded through ICmnVisual after ICmnVisualConvertInParameter.ObjectToObject; Int_Detach
	/// below is its counterpart on the same interface.
	/// </summary>
	public virtual void Int_Attach(object IproObject)
	{
		ICmnVisual oCX = (ICmnVisual)GetOcx();
		if (oCX == null)
		{
			throw new InvalidActiveXStateException("Int_Attach", ActiveXInvokeKind.MethodInvoke);
		}

		oCX.Int_Attach(ICmnVisualConvertInParameter.ObjectToObject(IproObject));
		GC.KeepAlive(this);
	}

	public virtual void Int_Detach()
	{
		ICmnVisual oCX = (ICmnVisual)GetOcx();
		if (oCX == null)
		{
			throw new InvalidActiveXStateException("Int_Detach", ActiveXInvokeKind.MethodInvoke);
		}

		oCX.Int_Detach();
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Returns the handle exactly as the control gives it; this wrapper does nothing further with
	/// it.
	/// </summary>
	public virtual IntPtr GetMenu(int CommandID)
	{
		ICmnVisualUIHelper oCX = (ICmnVisualUIHelper)GetOcx();
		if (oCX == null)
		{
			throw new InvalidActiveXStateException("GetMenu", ActiveXInvokeKind.MethodInvoke);
		}
		IntPtr menu = oCX.GetMenu(CommandID);
		GC.KeepAlive(this);
		return menu;
	}

	public virtual string GetMenuString(int CommandID)
	{
		ICmnVisualUIHelper oCX = (ICmnVisualUIHelper)GetOcx();
		if (oCX == null)
		{
			throw new InvalidActiveXStateException("GetMenuString", ActiveXInvokeKind.MethodInvoke);
		}
		string menuString = oCX.GetMenuString(CommandID);
		GC.KeepAlive(this);
		return menuString;
	}

	public virtual string GetMessageString(int CommandID)
	{
		ICmnVisualUIHelper oCX = (ICmnVisualUIHelper)GetOcx();
		if (oCX == null)
		{
			throw new InvalidActiveXStateException("GetMessageString", ActiveXInvokeKind.MethodInvoke);
		}
		string messageString = oCX.GetMessageString(CommandID);
		GC.KeepAlive(this);
		return messageString;
	}

	public virtual void SetUILang(int lID)
	{
		ICmnVisualUIHelper oCX = (ICmnVisualUIHelper)GetOcx();
		if (oCX == null)
		{
			throw new InvalidActiveXStateException("SetUILang", ActiveXInvokeKind.MethodInvoke);
		}

		oCX.SetUILang(lID);
		GC.KeepAlive(this);
	}

	public virtual void SetCommandHelpID(int CommandID, int HelpID)
	{
		ICmnVisualUIHelper oCX = (ICmnVisualUIHelper)GetOcx();
		if (oCX == null)
		{
			throw new InvalidActiveXStateException("SetCommandHelpID", ActiveXInvokeKind.MethodInvoke);
		}

		oCX.SetCommandHelpID(CommandID, HelpID);
		GC.KeepAlive(this);
	}

	public virtual void SetHelpID(int HelpID)
	{
		ICmnVisualUIHelper oCX = (ICmnVisualUIHelper)GetOcx();
		if (oCX == null)
		{
			throw new InvalidActiveXStateException("SetHelpID", ActiveXInvokeKind.MethodInvoke);
		}

		oCX.SetHelpID(HelpID);
		GC.KeepAlive(this);
	}
	/// <summary>
	/// Every add calls Advise, even when the connection already exists, because Advise counts each
	/// subscription. Remove lowers that count only if a handler was actually taken out.
	/// </summary>
	public event AddNodeHandler OnAddNode
	{
		add
		{
			pAddNodeHandler = (AddNodeHandler)Delegate.Combine(pAddNodeHandler, value);
			Advise(typeof(ISettingViewEvents), ref iCookieISettingViewEvents, ref iCookieISettingViewEventsRefCount, pISettingViewEventsClass);
		}
		remove
		{
			AddNodeHandler previous = pAddNodeHandler;
			pAddNodeHandler = (AddNodeHandler)Delegate.Remove(pAddNodeHandler, value);
			// Delegate.Remove returns the same instance when the handler was not subscribed. In
			// that case nothing changed, and Unadvise is skipped so the count stays correct.
			if (!object.ReferenceEquals(previous, pAddNodeHandler))
			{
				Unadvise(typeof(ISettingViewEvents), ref iCookieISettingViewEvents, ref iCookieISettingViewEventsRefCount);
			}
		}
	}

	/// <summary>
	/// Same pattern as OnAddNode, sharing the ISettingViewEvents cookie and count.
	/// </summary>
	public event TranslateValuesHandler OnTranslateValues
	{
		add
		{
			pTranslateValuesHandler = (TranslateValuesHandler)Delegate.Combine(pTranslateValuesHandler, value);
			Advise(typeof(ISettingViewEvents), ref iCookieISettingViewEvents, ref iCookieISettingViewEventsRefCount, pISettingViewEventsClass);
		}
		remove
		{
			TranslateValuesHandler previous = pTranslateValuesHandler;
			pTranslateValuesHandler = (TranslateValuesHandler)Delegate.Remove(pTranslateValuesHandler, value);
			if (!object.ReferenceEquals(previous, pTranslateValuesHandler))
			{
				Unadvise(typeof(ISettingViewEvents), ref iCookieISettingViewEvents, ref iCookieISettingViewEventsRefCount);
			}
		}
	}

	/// <summary>
	/// Same pattern again; adding OnAddNode and then OnInputError leaves one connection with a
	/// count of 2.
	/// </summary>
	public event InputErrorHandler OnInputError
	{
		add
		{
			pInputErrorHandler = (InputErrorHandler)Delegate.Combine(pInputErrorHandler, value);
			Advise(typeof(ISettingViewEvents), ref iCookieISettingViewEvents, ref iCookieISettingViewEventsRefCount, pISettingViewEventsClass);
		}
		remove
		{
			InputErrorHandler previous = pInputErrorHandler;
			pInputErrorHandler = (InputErrorHandler)Delegate.Remove(pInputErrorHandler, value);
			if (!object.ReferenceEquals(previous, pInputErrorHandler))
			{
				Unadvise(typeof(ISettingViewEvents), ref iCookieISettingViewEvents, ref iCookieISettingViewEventsRefCount);
			}
		}
	}

	/// <summary>
	/// Callback events follow the OnAddNode pattern but share the ICmnVisualUIHelperCallback cookie
	/// and count. They are virtual, so derived wrappers can override them.
	/// </summary>
	public virtual event ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler OnSetMessageString
	{
		add
		{
			pSetMessageStringHandler = (ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler)Delegate.Combine(pSetMessageStringHandler, value);
			Advise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount, pICmnVisualUIHelperCallbackClass);
		}
		remove
		{
			ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler previous = pSetMessageStringHandler;
			pSetMessageStringHandler = (ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler)Delegate.Remove(pSetMessageStringHandler, value);
			if (!object.ReferenceEquals(previous, pSetMessageStringHandler))
			{
				Unadvise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount);
			}
		}
	}

	public virtual event ICmnVisualUIHelperCallbackEvents.SetHelpHandler OnSetHelp
	{
		add
		{
			pSetHelpHandler = (ICmnVisualUIHelperCallbackEvents.SetHelpHandler)Delegate.Combine(pSetHelpHandler, value);
			Advise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount, pICmnVisualUIHelperCallbackClass);
		}
		remove
		{
			ICmnVisualUIHelperCallbackEvents.SetHelpHandler previous = pSetHelpHandler;
			pSetHelpHandler = (ICmnVisualUIHelperCallbackEvents.SetHelpHandler)Delegate.Remove(pSetHelpHandler, value);
			if (!object.ReferenceEquals(previous, pSetHelpHandler))
			{
				Unadvise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount);
			}
		}
	}

	public virtual event ICmnVisualUIHelperCallbackEvents.SetToolTipHandler OnSetToolTip
	{
		add
		{
			pSetToolTipHandler = (ICmnVisualUIHelperCallbackEvents.SetToolTipHandler)Delegate.Combine(pSetToolTipHandler, value);
			Advise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount, pICmnVisualUIHelperCallbackClass);
		}
		remove
		{
			ICmnVisualUIHelperCallbackEvents.SetToolTipHandler previous = pSetToolTipHandler;
			pSetToolTipHandler = (ICmnVisualUIHelperCallbackEvents.SetToolTipHandler)Delegate.Remove(pSetToolTipHandler, value);
			if (!object.ReferenceEquals(previous, pSetToolTipHandler))
			{
				Unadvise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount);
			}
		}
	}

	public virtual event ICmnVisualUIHelperCallbackEvents.EnterModalHandler OnEnterModal
	{
		add
		{
			pEnterModalHandler = (ICmnVisualUIHelperCallbackEvents.EnterModalHandler)Delegate.Combine(pEnterModalHandler, value);
			Advise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount, pICmnVisualUIHelperCallbackClass);
		}
		remove
		{
			ICmnVisualUIHelperCallbackEvents.EnterModalHandler previous = pEnterModalHandler;
			pEnterModalHandler = (ICmnVisualUIHelperCallbackEvents.EnterModalHandler)Delegate.Remove(pEnterModalHandler, value);
			if (!object.ReferenceEquals(previous, pEnterModalHandler))
			{
				Unadvise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount);
			}
		}
	}

	public virtual event ICmnVisualUIHelperCallbackEvents.LeaveModalHandler OnLeaveModal
	{
		add
		{
			pLeaveModalHandler = (ICmnVisualUIHelperCallbackEvents.LeaveModalHandler)Delegate.Combine(pLeaveModalHandler, value);
			Advise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount, pICmnVisualUIHelperCallbackClass);
		}
		remove
		{
			ICmnVisualUIHelperCallbackEvents.LeaveModalHandler previous = pLeaveModalHandler;
			pLeaveModalHandler = (ICmnVisualUIHelperCallbackEvents.LeaveModalHandler)Delegate.Remove(pLeaveModalHandler, value);
			if (!object.ReferenceEquals(previous, pLeaveModalHandler))
			{
				Unadvise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount);
			}
		}
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	internal void Advise(Type type, ref int iCookie, ref int iRefCount, object pEvents)
	{
		// Locks on this wrapper, the same lock Unadvise takes, so concurrent adds and removes
		// cannot both connect or both disconnect.
		Monitor.Enter(this);
		try
		{
			// Only the first subscriber connects. For example, the first add finds the connection
			// point, sets the cookie and count 1; a second add on the same interface only raises
			// the count to 2.
			if (iCookie == 0)
			{
				System.Runtime.InteropServices.ComTypes.IConnectionPoint ppCP = null;
				System.Runtime.InteropServices.ComTypes.IConnectionPointContainer connectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)GetOcx();
				// The connection point is looked up by the GUID of the sink interface type passed
				// in by the event accessor.
				Guid gUID = type.GUID;
				connectionPointContainer.FindConnectionPoint(ref gUID, out ppCP);
				ppCP.Advise(pEvents, out iCookie);
				// Only the cookie is kept, so the connection point wrapper is released straight
				// after use, and looked up again in Unadvise.
				Marshal.ReleaseComObject(ppCP);
				// If the control handed back a 0 cookie, the count is not raised, and the next add
				// tries to connect again.
				if (iCookie != 0)
				{
					iRefCount++;
				}
			}
			else
			{
				iRefCount++;
			}
		}
		finally
		{
			Monitor.Exit(this);
		}
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	internal void Unadvise(Type type, ref int iCookie, ref int iRefCount)
	{
		Monitor.Enter(this);
		try
		{
			// The sink is disconnected only when the last counted subscriber leaves; earlier
			// removals just lower the count. The count is decremented even when no cookie is held;
			// the remove accessors call this only for a handler they actually removed.
			if(iCookie != 0 && iRefCount == 1)
			{
				System.Runtime.InteropServices.ComTypes.IConnectionPoint ppCP = null;
				System.Runtime.InteropServices.ComTypes.IConnectionPointContainer connectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)GetOcx();
				Guid gUID = type.GUID;
				connectionPointContainer.FindConnectionPoint(ref gUID, out ppCP);
				ppCP.Unadvise(iCookie);
				Marshal.ReleaseComObject(ppCP);
				// Resetting the cookie lets a later Advise reconnect. Continuing the example,
				// after removing both handlers the count falls 2 to 1 to 0, and the disconnect
				// happens on the second removal.
				iCookie = 0;
			}
			iRefCount--;
		}
		finally
		{
			Monitor.Exit(this);
		}
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	protected override object CreateInstanceCore(Guid clsid)
	{
		// An activation context is created for the duration of the base creation. It is disposed
		// on both the failure path, before the rethrow, and the success path, before the instance
		// is returned.
		CActivationContext Context = default;
		object result;
		try
		{
			Context = new CActivationContext();
			GC.KeepAlive(this);
			result = base.CreateInstanceCore(clsid);
		}
		catch
		{
			((IDisposable)Context)?.Dispose();
			throw;
		}
		((IDisposable)Context)?.Dispose();
		return result;
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	protected override void WndProc(ref Message m)
	{
		// These two message numbers go straight to DefWndProc, bypassing AxHost's own handling;
		// every other message takes the normal base path.
		switch (m.Msg)
		{
			case 44:
			case 78:
				DefWndProc(ref m);
				break;
			default:
				base.WndProc(ref m);
				break;
		}
	}

	/// <summary>
	/// Receives ISettingViewEvents calls from the control once Advise has connected it. It raises
	/// the matching SettingView events on pParent.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	internal class ISettingViewEventsClass : CEventClass, ISettingViewEvents
	{
		public SettingView pParent;

		public ISettingViewEventsClass(SettingView pparent)
		{
			pParent = pparent;
		}

		/// <summary>
		/// With no subscribers, no handler is called, but Release(SettingNode) still runs at the
		/// end.
		/// </summary>
		public virtual void FireAddNode(object SettingNode, string NodeName, ref string DisplayName, ref bool Cancel)
		{
			if (pParent.pAddNodeHandler != null)
			{
				checked
				{
					// The invocation list is a snapshot taken at the start. Handlers added or
					// removed while the event is firing do not change this run.
					Delegate[] invocationList = pParent.pAddNodeHandler.GetInvocationList();
					int i = 0;
					int num = invocationList.Length - 1;
					while (i <= num)
					{
						Delegate del = invocationList[i];
						if (del != null)
						{
							// Each handler's exception is discarded so the remaining handlers
							// still run. Each call passes AddRef(SettingNode) through the
							// conversion helper, once per handler, while Release is called only
							// once, after the loop.
							try
							{
								((AddNodeHandler)del)(ISettingViewEventsConvertOutParameter.ObjectToObject(AddRef(SettingNode)), NodeName, ref DisplayName, ref Cancel);
							}
							catch
							{
							}
						}
						i++;
					}
				}
			}
			Release(SettingNode);
			GC.KeepAlive(this);
		}

		public virtual void FireTranslateValues(object SettingNode, string NodeName, object Values, ref object ValueNames)
		{
			if (pParent.pTranslateValuesHandler != null)
			{
				checked
				{
					// Same loop as FireAddNode. Every handler gets the same Values, and ValueNames
					// carries forward from one handler to the next.
					Delegate[] invocationList = pParent.pTranslateValuesHandler.GetInvocationList();
					int i = 0;
					int num = invocationList.Length - 1;
					while (i <= num)
					{
						Delegate del = invocationList[i];
						if (del != null)
						{
							try
							{
								((TranslateValuesHandler)del)(ISettingViewEventsConvertOutParameter.ObjectToObject(AddRef(SettingNode)), NodeName, Values, ref ValueNames);
							}
							catch
							{
							}
						}
						i++;
					}
				}
			}
			Release(SettingNode);
			GC.KeepAlive(this);
		}

		public virtual void FireInputError(object SettingNode, string NodeName, string FailedInput)
		{
			if (pParent.pInputErrorHandler != null)
			{
				checked
				{
					// Unlike the two methods above, SettingNode is handed to handlers as received,
					// with no AddRef or conversion.
					Delegate[] invocationList = pParent.pInputErrorHandler.GetInvocationList();
					int i = 0;
					int num = invocationList.Length - 1;
					while (i <= num)
					{
						Delegate del = invocationList[i];
						if (del != null)
						{
							try
							{
								((InputErrorHandler)del)(SettingNode, NodeName, FailedInput);
							}
							catch
							{
							}
						}
						i++;
					}
				}
			}
			Release(SettingNode);
			GC.KeepAlive(this);
		}
	}

	/// <summary>
	/// Receives ICmnVisualUIHelperCallback calls from the control and raises the five callback
	/// events on pParent. It uses the same snapshot-and-ignore-exceptions loop as
	/// ISettingViewEventsClass.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	internal class ICmnVisualUIHelperCallbackClass : CEventClass, ICmnVisualUIHelperCallback
	{
		public SettingView pParent;

		public ICmnVisualUIHelperCallbackClass(SettingView pparent)
		{
			pParent = pparent;
		}

		public virtual void FireSetMessageString(string MessageString)
		{
			if (pParent.pSetMessageStringHandler != null)
			{
				checked
				{
					Delegate[] invocationList = pParent.pSetMessageStringHandler.GetInvocationList();
					int i = 0;
					int num = invocationList.Length - 1;
					while (i <= num)
					{
						Delegate del = invocationList[i];
						if (del != null)
						{
							try
							{
								((ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler)del)(MessageString);
							}
							catch
							{
							}
						}
						i++;
					}
				}
			}
			GC.KeepAlive(this);
		}

		public virtual void FireSetHelp(int ID)
		{
			if (pParent.pSetHelpHandler != null)
			{
				checked
				{
					Delegate[] invocationList = pParent.pSetHelpHandler.GetInvocationList();
					int i = 0;
					int num = invocationList.Length - 1;
					while (i <= num)
					{
						Delegate del = invocationList[i];
						if (del != null)
						{
							try
							{
								((ICmnVisualUIHelperCallbackEvents.SetHelpHandler)del)(ID);
							}
							catch
							{
							}
						}
						i++;
					}
				}
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// ToolTip is by reference and chains through the handlers. If the first handler sets "A"
		/// and the second appends "B", the caller receives "AB".
		/// </summary>
		public virtual void FireSetToolTip(int ID, ref string ToolTip)
		{
			if (pParent.pSetToolTipHandler != null)
			{
				checked
				{
					Delegate[] invocationList = pParent.pSetToolTipHandler.GetInvocationList();
					int i = 0;
					int num = invocationList.Length - 1;
					while (i <= num)
					{
						Delegate del = invocationList[i];
						if (del != null)
						{
							try
							{
								((ICmnVisualUIHelperCallbackEvents.SetToolTipHandler)del)(ID, ref ToolTip);
							}
							catch
							{
							}
						}
						i++;
					}
				}
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Cancel chains the same way. If one handler sets it true, a later handler sees true and
		/// can set it back to false; the value left after the last handler is returned to the
		/// caller.
		/// </summary>
		public virtual void FireEnterModal(ref bool Cancel)
		{
			if (pParent.pEnterModalHandler != null)
			{
				checked
				{
					Delegate[] invocationList = pParent.pEnterModalHandler.GetInvocationList();
					int i = 0;
					int num = invocationList.Length - 1;
					while (i <= num)
					{
						Delegate del = invocationList[i];
						if (del != null)
						{
							try
							{
								((ICmnVisualUIHelperCallbackEvents.EnterModalHandler)del)(ref Cancel);
							}
							catch
							{
							}
						}
						i++;
					}
				}
			}
			GC.KeepAlive(this);
		}

		public virtual void FireLeaveModal()
		{
			if (pParent.pLeaveModalHandler != null)
			{
				checked
				{
					Delegate[] invocationList = pParent.pLeaveModalHandler.GetInvocationList();
					int i = 0;
					int num = invocationList.Length - 1;
					while (i <= num)
					{
						Delegate del = invocationList[i];
						if (del != null)
						{
							try
							{
								((ICmnVisualUIHelperCallbackEvents.LeaveModalHandler)del)();
							}
							catch
							{
							}
						}
						i++;
					}
				}
			}
			GC.KeepAlive(this);
		}
	}
}
