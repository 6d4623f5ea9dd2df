/*
 * Wraps an ActiveX info-view control as a Windows Forms control, forwarding each property and
 * method to the live COM object returned by GetOcx and raising .NET events when that object calls
 * back. Every forwarding member has the same shape: cast GetOcx to the needed interface, throw
 * InvalidActiveXStateException when the cast fails, make the call, then keep the wrapper alive
 * until the call returns. Events are bridged by two nested sink objects built in the constructor.
 * The first handler added on a connection point connects its sink through Advise, and Unadvise
 * disconnects it when the matching count falls from one. The sinks read this control's handler
 * fields at fire time, so those fields, the cookies and the counts are state shared by the event
 * accessors, Advise, Unadvise and the sinks.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms;

namespace DormeTra.ToolBoxes;

/// <summary>
/// Exposes the ICmnVisual, ICmnVisualUIHelper and ICmnVisualUIHelperCallbackEvents members by
/// delegating each one to the hosted COM object; the attributes make it visible to designers and
/// the toolbox.
/// </summary>
[DesignTimeVisible(true)]
[ToolboxItem(true)]
public class WFInfoView : AxHost, ICmnVisual, ICmnVisualUIHelper, ICmnVisualUIHelperCallbackEvents
{
	/// <summary>
	/// Connection cookie for the IWFInfoViewEvents connection point; zero means no sink is
	/// connected, which is the condition Advise checks before connecting.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int iCookieIWFInfoViewEvents;

	/// <summary>
	/// Count of handlers charged against that cookie across both OnSetSeverity and OnDisplayString;
	/// Unadvise disconnects only when it is 1.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	internal int iCookieIWFInfoViewEventsRefCount;

	/// <summary>
	/// Sink object handed to the IWFInfoViewEvents connection point; it calls back into this
	/// control's handler fields.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal IWFInfoViewEventsClass pIWFInfoViewEventsClass;

	/// <summary>
	/// Cookie for the ICmnVisualUIHelperCallback connection point, shared by the five UI-helper
	/// events; zero means not connected.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int iCookieICmnVisualUIHelperCallback;

	/// <summary>
	/// Shared handler count for that connection point, changed only by Advise and Unadvise while
	/// holding the lock on this control.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	internal int iCookieICmnVisualUIHelperCallbackRefCount;

	/// <summary>
	/// Sink object advised on the UI-helper callback connection point.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal ICmnVisualUIHelperCallbackClass pICmnVisualUIHelperCallbackClass;

	/// <summary>
	/// Combined delegate behind OnSetSeverity; it is null when no handler is attached, and the sink
	/// skips dispatch in that case.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal SetSeverityHandler pSetSeverityHandler;

	/// <summary>
	/// Combined delegate behind OnDisplayString, read by the sink each time it fires.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal DisplayStringHandler pDisplayStringHandler;

	/// <summary>
	/// The remaining handler fields back the five UI-helper events under the same rule: null means
	/// no subscriber, and the sink skips the call.
	/// </summary>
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

	/// <summary>
	/// Hidden from designer serialization, so the value is never written into generated form code
	/// and is read from the live control on each access.
	/// </summary>
	[Bindable(true)]
	[DispId(-519)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public bool BorderVisible
	{
		// The bool crosses the COM boundary as a one-byte value in both directions.
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			// When GetOcx yields null or an object without IWFInfoView, the call cannot be
			// forwarded, so this throws, naming the member and whether it was a get or a set.
			if (GetOcx() is not IWFInfoView iWFInfoView)
			{
				throw new InvalidActiveXStateException("BorderVisible", ActiveXInvokeKind.PropertyGet);
			}
			bool borderVisible = iWFInfoView.BorderVisible;
			// Keeps this wrapper reachable until the COM call returns, so it cannot be collected
			// and finalized while the native object is in use; every forwarding member ends the
			// same way.
			GC.KeepAlive(this);
			return borderVisible;
		}
		[param: MarshalAs(UnmanagedType.U1)]
		set
		{
			if (GetOcx() is not IWFInfoView iWFInfoView)
			{
				throw new InvalidActiveXStateException("BorderVisible", ActiveXInvokeKind.PropertySet);
			}
			iWFInfoView.BorderVisible = value;
			GC.KeepAlive(this);
		}
	}

	/// <summary>
	/// Browsable(false) keeps this out of the property grid; the enum value passes unchanged in
	/// both directions.
	/// </summary>
	[DispId(22)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[Browsable(false)]
	public WFINFOVIEWCOLUMNORDER Columns
	{
		get
		{
			if (GetOcx() is not IWFInfoView iWFInfoView)
			{
				throw new InvalidActiveXStateException("Columns", ActiveXInvokeKind.PropertyGet);
			}
			WFINFOVIEWCOLUMNORDER columns = iWFInfoView.Columns;
			GC.KeepAlive(this);
			return columns;
		}
		set
		{
			if (GetOcx() is not IWFInfoView iWFInfoView)
			{
				throw new InvalidActiveXStateException("Columns", ActiveXInvokeKind.PropertySet);
			}
			iWFInfoView.Columns = value;
			GC.KeepAlive(this);
		}
	}

	/// <summary>
	/// Errors, Warnings, Info, Buttons and Progress are boolean flags forwarded unchanged, with the
	/// same get/set shape and one-byte marshaling as BorderVisible.
	/// </summary>
	[Bindable(true)]
	[DispId(23)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public bool Errors
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			if (GetOcx() is not IWFInfoView iWFInfoView)
			{
				throw new InvalidActiveXStateException("Errors", ActiveXInvokeKind.PropertyGet);
			}
			bool errors = iWFInfoView.Errors;
			GC.KeepAlive(this);
			return errors;
		}
		[param: MarshalAs(UnmanagedType.U1)]
		set
		{
			if (GetOcx() is not IWFInfoView iWFInfoView)
			{
				throw new InvalidActiveXStateException("Errors", ActiveXInvokeKind.PropertySet);
			}
			iWFInfoView.Errors = value;
			GC.KeepAlive(this);
		}
	}

	[Bindable(true)]
	[DispId(24)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public bool Warnings
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			if (GetOcx() is not IWFInfoView iWFInfoView)
			{
				throw new InvalidActiveXStateException("Warnings", ActiveXInvokeKind.PropertyGet);
			}
			bool warnings = iWFInfoView.Warnings;
			GC.KeepAlive(this);
			return warnings;
		}
		[param: MarshalAs(UnmanagedType.U1)]
		set
		{
			if (GetOcx() is not IWFInfoView iWFInfoView)
			{
				throw new InvalidActiveXStateException("Warnings", ActiveXInvokeKind.PropertySet);
			}
			iWFInfoView.Warnings = value;
			GC.KeepAlive(this);
		}
	}

	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[DispId(25)]
	[Bindable(true)]
	public bool Info
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			if (GetOcx() is not IWFInfoView iWFInfoView)
			{
				throw new InvalidActiveXStateException("Info", ActiveXInvokeKind.PropertyGet);
			}
			bool info = iWFInfoView.Info;
			GC.KeepAlive(this);
			return info;
		}
		[param: MarshalAs(UnmanagedType.U1)]
		set
		{
			if (GetOcx() is not IWFInfoView iWFInfoView)
			{
				throw new InvalidActiveXStateException("Info", ActiveXInvokeKind.PropertySet);
			}
			iWFInfoView.Info = value;
			GC.KeepAlive(this);
		}
	}

	[DispId(26)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[Bindable(true)]
	public bool Buttons
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			if (GetOcx() is not IWFInfoView iWFInfoView)
			{
				throw new InvalidActiveXStateException("Buttons", ActiveXInvokeKind.PropertyGet);
			}
			bool buttons = iWFInfoView.Buttons;
			GC.KeepAlive(this);
			return buttons;
		}
		[param: MarshalAs(UnmanagedType.U1)]
		set
		{
			if (GetOcx() is not IWFInfoView iWFInfoView)
			{
				throw new InvalidActiveXStateException("Buttons", ActiveXInvokeKind.PropertySet);
			}
			iWFInfoView.Buttons = value;
			GC.KeepAlive(this);
		}
	}

	[Bindable(true)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[DispId(29)]
	public bool Progress
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			if (GetOcx() is not IWFInfoView iWFInfoView)
			{
				throw new InvalidActiveXStateException("Progress", ActiveXInvokeKind.PropertyGet);
			}
			bool progress = iWFInfoView.Progress;
			GC.KeepAlive(this);
			return progress;
		}
		[param: MarshalAs(UnmanagedType.U1)]
		set
		{
			if (GetOcx() is not IWFInfoView iWFInfoView)
			{
				throw new InvalidActiveXStateException("Progress", ActiveXInvokeKind.PropertySet);
			}
			iWFInfoView.Progress = value;
			GC.KeepAlive(this);
		}
	}

	/// <summary>
	/// Read-only from this wrapper, since it has no setter; changes can also arrive through the
	/// OnSetSeverity event.
	/// </summary>
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[DispId(30)]
	[Browsable(false)]
	public WFINFOVIEWSEVERITY Severity
	{
		get
		{
			if (GetOcx() is not IWFInfoView iWFInfoView)
			{
				throw new InvalidActiveXStateException("Severity", ActiveXInvokeKind.PropertyGet);
			}
			WFINFOVIEWSEVERITY severity = iWFInfoView.Severity;
			GC.KeepAlive(this);
			return severity;
		}
	}

	/// <summary>
	/// Passes the control's class ID to AxHost, then resets the cookies, counts and handler fields
	/// and builds both event sinks; if any of that throws, the flag stays false and the finally
	/// disposes the half-built control before the exception leaves.
	/// </summary>
	public WFInfoView()
		: base("C0A33861-CDBF-4843-8D51-E2A802A3F889")
	{
		bool flag = false;
		try
		{
			iCookieIWFInfoViewEvents = 0;
			iCookieIWFInfoViewEventsRefCount = 0;
			pSetSeverityHandler = null;
			pDisplayStringHandler = null;
			pIWFInfoViewEventsClass = new IWFInfoViewEventsClass(this);
			iCookieICmnVisualUIHelperCallback = 0;
			iCookieICmnVisualUIHelperCallbackRefCount = 0;
			pSetMessageStringHandler = null;
			pSetHelpHandler = null;
			pSetToolTipHandler = null;
			pEnterModalHandler = null;
			pLeaveModalHandler = null;
			pICmnVisualUIHelperCallbackClass = new ICmnVisualUIHelperCallbackClass(this);
			// Set last, so only a setup that completes every step skips the disposal.
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				Dispose(disposing: true);
			}
		}
	}

	/// <summary>
	/// Integer-ID form through ICmnVisualUIHelper; its ref parameters come in the order Enabled,
	/// Checked, the reverse of the typed overload below.
	/// </summary>
	public virtual void GetCommandState(int CommandID, ref bool Enabled, ref bool Checked)
	{
		if (GetOcx() is not ICmnVisualUIHelper cmnVisualUIHelper)
		{
			throw new InvalidActiveXStateException("GetCommandState", ActiveXInvokeKind.MethodInvoke);
		}
		cmnVisualUIHelper.GetCommandState(CommandID, ref Enabled, ref Checked);
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Typed overload through IWFInfoView; parameters are Checked then Enabled, and they are passed
	/// on as out, so any value the caller stored in them beforehand is not sent to the control.
	/// </summary>
	public void GetCommandState(WFINFOVIEWCOMMAND Command, ref bool Checked, ref bool Enabled)
	{
		if (GetOcx() is not IWFInfoView iWFInfoView)
		{
			throw new InvalidActiveXStateException("GetCommandState", ActiveXInvokeKind.MethodInvoke);
		}
		iWFInfoView.GetCommandState(Command, out Checked, out Enabled);
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Integer-ID command path through the UI-helper interface; the typed overload below goes
	/// through IWFInfoView instead.
	/// </summary>
	public virtual void ExecuteCommand(int CommandID)
	{
		if (GetOcx() is not ICmnVisualUIHelper cmnVisualUIHelper)
		{
			throw new InvalidActiveXStateException("ExecuteCommand", ActiveXInvokeKind.MethodInvoke);
		}
		cmnVisualUIHelper.ExecuteCommand(CommandID);
		GC.KeepAlive(this);
	}

	public void ExecuteCommand(WFINFOVIEWCOMMAND Command)
	{
		if (GetOcx() is not IWFInfoView iWFInfoView)
		{
			throw new InvalidActiveXStateException("ExecuteCommand", ActiveXInvokeKind.MethodInvoke);
		}
		iWFInfoView.ExecuteCommand(Command);
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Attaches through ICmnVisual after passing the argument through
	/// ICmnVisualConvertInParameter.ObjectToObject; Int_Detach below undoes it on the same
	/// interface.
	/// </summary>
	public virtual void Int_Attach(object IproObject)
	{
		if (GetOcx() is not ICmnVisual cmnVisual)
		{
			throw new InvalidActiveXStateException("Int_Attach", ActiveXInvokeKind.MethodInvoke);
		}
		cmnVisual.Int_Attach(ICmnVisualConvertInParameter.ObjectToObject(IproObject));
		GC.KeepAlive(this);
	}

	public virtual void Int_Detach()
	{
		if (GetOcx() is not ICmnVisual cmnVisual)
		{
			throw new InvalidActiveXStateException("Int_Detach", ActiveXInvokeKind.MethodInvoke);
		}
		cmnVisual.Int_Detach();
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Returns the native value from the control as an nint unchanged; this wrapper neither tracks
	/// nor releases it.
	/// </summary>
	public virtual nint GetMenu(int CommandID)
	{
		if (GetOcx() is not ICmnVisualUIHelper cmnVisualUIHelper)
		{
			throw new InvalidActiveXStateException("GetMenu", ActiveXInvokeKind.MethodInvoke);
		}
		nint menu = cmnVisualUIHelper.GetMenu(CommandID);
		GC.KeepAlive(this);
		return menu;
	}

	/// <summary>
	/// GetMenuString and GetMessageString return the control's string for a command ID as it is,
	/// with no null or empty check here.
	/// </summary>
	public virtual string GetMenuString(int CommandID)
	{
		if (GetOcx() is not ICmnVisualUIHelper cmnVisualUIHelper)
		{
			throw new InvalidActiveXStateException("GetMenuString", ActiveXInvokeKind.MethodInvoke);
		}
		string menuString = cmnVisualUIHelper.GetMenuString(CommandID);
		GC.KeepAlive(this);
		return menuString;
	}

	public virtual string GetMessageString(int CommandID)
	{
		if (GetOcx() is not ICmnVisualUIHelper cmnVisualUIHelper)
		{
			throw new InvalidActiveXStateException("GetMessageString", ActiveXInvokeKind.MethodInvoke);
		}
		string messageString = cmnVisualUIHelper.GetMessageString(CommandID);
		GC.KeepAlive(this);
		return messageString;
	}

	/// <summary>
	/// This method and the help-ID setters below forward their integers unchanged; no range is
	/// checked on this side.
	/// </summary>
	public virtual void SetUILang(int lID)
	{
		if (GetOcx() is not ICmnVisualUIHelper cmnVisualUIHelper)
		{
			throw new InvalidActiveXStateException("SetUILang", ActiveXInvokeKind.MethodInvoke);
		}
		cmnVisualUIHelper.SetUILang(lID);
		GC.KeepAlive(this);
	}

	public virtual void SetCommandHelpID(int CommandID, int HelpID)
	{
		if (GetOcx() is not ICmnVisualUIHelper cmnVisualUIHelper)
		{
			throw new InvalidActiveXStateException("SetCommandHelpID", ActiveXInvokeKind.MethodInvoke);
		}
		cmnVisualUIHelper.SetCommandHelpID(CommandID, HelpID);
		GC.KeepAlive(this);
	}

	public virtual void SetHelpID(int HelpID)
	{
		if (GetOcx() is not ICmnVisualUIHelper cmnVisualUIHelper)
		{
			throw new InvalidActiveXStateException("SetHelpID", ActiveXInvokeKind.MethodInvoke);
		}
		cmnVisualUIHelper.SetHelpID(HelpID);
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Document-level attach through IWFInfoView, separate from Int_Attach above, which goes
	/// through ICmnVisual and a different conversion helper.
	/// </summary>
	public void Attach(object Document)
	{
		if (GetOcx() is not IWFInfoView iWFInfoView)
		{
			throw new InvalidActiveXStateException("Attach", ActiveXInvokeKind.MethodInvoke);
		}
		iWFInfoView.Attach(IWFInfoViewConvertInParameter.ObjectToObject(Document));
		GC.KeepAlive(this);
	}

	public void Detach()
	{
		if (GetOcx() is not IWFInfoView iWFInfoView)
		{
			throw new InvalidActiveXStateException("Detach", ActiveXInvokeKind.MethodInvoke);
		}
		iWFInfoView.Detach();
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Holds a new CActivationContext for exactly the span of base creation. On failure the finally
	/// disposes it and the exception propagates; on success it is disposed after the try and the
	/// created object is returned.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	protected override object CreateInstanceCore(Guid clsid)
	{
		CActivationContext cActivationContext = default(CActivationContext);
		object result;
		CActivationContext cActivationContext2 = new CActivationContext();
		bool created = false;
		try
		{
			cActivationContext = cActivationContext2;
			GC.KeepAlive(this);
			result = base.CreateInstanceCore(clsid);
			created = true;
		}
		finally
		{
			if (!created)
			{
				cActivationContext.Dispose();
			}
		}
		cActivationContext.Dispose();
		return result;
	}

	/// <summary>
	/// Messages 44 and 78 skip AxHost's handling and go straight to DefWndProc; every other message
	/// takes the normal base path.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	protected override void WndProc(ref Message m)
	{
		switch (m.Msg)
		{
		case 44:
		case 78:
			break;
		default:
			base.WndProc(ref m);
			return;
		}
		DefWndProc(ref m);
	}

	/// <summary>
	/// Connects pEvents to the connection point whose interface GUID comes from type, but only for
	/// the first counted subscriber. With a zero cookie it looks up the point, advises, releases
	/// the point and counts one only if a nonzero cookie came back; with a live cookie it just
	/// counts. Example: adding OnSetSeverity then OnDisplayString connects once and leaves the
	/// count at 2.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	internal void Advise(Type type, ref int iCookie, ref int iRefCount, object pEvents)
	{
		// Locking on the control serializes cookie and count updates across threads and across
		// both connection points.
		Monitor.Enter(this);
		try
		{
			if (iCookie == 0)
			{
				IConnectionPoint ppCP = null;
				IConnectionPointContainer obj = (IConnectionPointContainer)GetOcx();
				Guid guid = type.GUID;
				obj.FindConnectionPoint(ref guid, out ppCP);
				ppCP.Advise(pEvents, out iCookie);
				// The connection point is released right away; the stored cookie is what Unadvise
				// later passes to identify the connection.
				Marshal.ReleaseComObject(ppCP);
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

	/// <summary>
	/// Disconnects only when the last counted subscriber leaves. From a count of 2, a removal just
	/// drops it to 1. The next removal sees a live cookie with count 1, looks up the point again,
	/// unadvises, zeroes the cookie and leaves 0, so a later add reconnects.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	internal void Unadvise(Type type, ref int iCookie, ref int iRefCount)
	{
		Monitor.Enter(this);
		try
		{
			if (iCookie != 0 && iRefCount == 1)
			{
				IConnectionPoint ppCP = null;
				IConnectionPointContainer obj = (IConnectionPointContainer)GetOcx();
				Guid guid = type.GUID;
				obj.FindConnectionPoint(ref guid, out ppCP);
				ppCP.Unadvise(iCookie);
				Marshal.ReleaseComObject(ppCP);
				// Zeroing the cookie makes the next Advise reconnect instead of only counting.
				iCookie = 0;
			}
			// This decrement runs even with no live cookie; the remove accessors call this only for
			// a handler they actually removed.
			iRefCount--;
		}
		finally
		{
			Monitor.Exit(this);
		}
	}

	/// <summary>
	/// Each add counts once on the shared IWFInfoViewEvents connection, even when the same delegate
	/// is added twice; two removals of it then each change the field and make two Unadvise calls.
	/// </summary>
	public event SetSeverityHandler OnSetSeverity
	{
		add
		{
			// The field is updated before Advise, so the handler is already in place when the
			// connection comes up.
			pSetSeverityHandler += value;
			Advise(typeof(IWFInfoViewEvents), ref iCookieIWFInfoViewEvents, ref iCookieIWFInfoViewEventsRefCount, pIWFInfoViewEventsClass);
		}
		remove
		{
			// A remove calls Unadvise only when the delegate was actually removed, so removing one
			// that was never added leaves the shared count alone.
			SetSeverityHandler previous = pSetSeverityHandler;
			pSetSeverityHandler -= value;
			if (!object.ReferenceEquals(previous, pSetSeverityHandler))
			{
				Unadvise(typeof(IWFInfoViewEvents), ref iCookieIWFInfoViewEvents, ref iCookieIWFInfoViewEventsRefCount);
			}
		}
	}

	/// <summary>
	/// Shares the cookie and count with OnSetSeverity, so the connection stays up while either
	/// event has a handler.
	/// </summary>
	public event DisplayStringHandler OnDisplayString
	{
		add
		{
			pDisplayStringHandler += value;
			Advise(typeof(IWFInfoViewEvents), ref iCookieIWFInfoViewEvents, ref iCookieIWFInfoViewEventsRefCount, pIWFInfoViewEventsClass);
		}
		remove
		{
			DisplayStringHandler previous = pDisplayStringHandler;
			pDisplayStringHandler -= value;
			if (!object.ReferenceEquals(previous, pDisplayStringHandler))
			{
				Unadvise(typeof(IWFInfoViewEvents), ref iCookieIWFInfoViewEvents, ref iCookieIWFInfoViewEventsRefCount);
			}
		}
	}

	/// <summary>
	/// The five UI-helper events share one cookie and count; the accessors are virtual, so a
	/// subclass can override them.
	/// </summary>
	public virtual event ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler OnSetMessageString
	{
		add
		{
			pSetMessageStringHandler += value;
			Advise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount, pICmnVisualUIHelperCallbackClass);
		}
		remove
		{
			ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler previous = pSetMessageStringHandler;
			pSetMessageStringHandler -= value;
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
			pSetHelpHandler += value;
			Advise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount, pICmnVisualUIHelperCallbackClass);
		}
		remove
		{
			ICmnVisualUIHelperCallbackEvents.SetHelpHandler previous = pSetHelpHandler;
			pSetHelpHandler -= value;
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
			pSetToolTipHandler += value;
			Advise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount, pICmnVisualUIHelperCallbackClass);
		}
		remove
		{
			ICmnVisualUIHelperCallbackEvents.SetToolTipHandler previous = pSetToolTipHandler;
			pSetToolTipHandler -= value;
			if (!object.ReferenceEquals(previous, pSetToolTipHandler))
			{
				Unadvise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount);
			}
		}
	}

	/// <summary>
	/// Same accessor pattern as OnSetMessageString, on the same shared connection and count.
	/// </summary>
	public virtual event ICmnVisualUIHelperCallbackEvents.EnterModalHandler OnEnterModal
	{
		add
		{
			pEnterModalHandler += value;
			Advise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount, pICmnVisualUIHelperCallbackClass);
		}
		remove
		{
			ICmnVisualUIHelperCallbackEvents.EnterModalHandler previous = pEnterModalHandler;
			pEnterModalHandler -= value;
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
			pLeaveModalHandler += value;
			Advise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount, pICmnVisualUIHelperCallbackClass);
		}
		remove
		{
			ICmnVisualUIHelperCallbackEvents.LeaveModalHandler previous = pLeaveModalHandler;
			pLeaveModalHandler -= value;
			if (!object.ReferenceEquals(previous, pLeaveModalHandler))
			{
				Unadvise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount);
			}
		}
	}

	/// <summary>
	/// Sink advised on the IWFInfoViewEvents point; the native control calls its Fire methods,
	/// which dispatch to the handler fields on pParent.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	internal class IWFInfoViewEventsClass : CEventClass, IWFInfoViewEvents
	{
		public WFInfoView pParent;

		public IWFInfoViewEventsClass(WFInfoView pparent)
		{
			pParent = pparent;
		}

		/// <summary>
		/// Snapshots the invocation list, so handlers added or removed during dispatch do not
		/// change this round. Each handler is called in its own try; an exception from one is
		/// swallowed, so the rest still run and nothing propagates back to the native caller.
		/// </summary>
		public virtual void FireSetSeverity(WFINFOVIEWSEVERITY Severity)
		{
			if (pParent.pSetSeverityHandler != null)
			{
				Delegate[] invocationList = pParent.pSetSeverityHandler.GetInvocationList();
				for (int i = 0; i < invocationList.Length; i++)
				{
					Delegate @delegate = invocationList[i];
					if (!(@delegate == null))
					{
						try
						{
							((SetSeverityHandler)@delegate)(Severity);
						}
						catch
						{
						}
					}
				}
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Text is passed by ref through every handler in turn, so each sees the previous one's
		/// result and the last writer decides what returns. If the first handler sets "A" and the
		/// second appends "B", the caller gets "AB".
		/// </summary>
		public virtual void FireDisplayString(int Code, ref string Text)
		{
			if (pParent.pDisplayStringHandler != null)
			{
				Delegate[] invocationList = pParent.pDisplayStringHandler.GetInvocationList();
				for (int i = 0; i < invocationList.Length; i++)
				{
					Delegate @delegate = invocationList[i];
					if (!(@delegate == null))
					{
						try
						{
							((DisplayStringHandler)@delegate)(Code, ref Text);
						}
						catch
						{
						}
					}
				}
			}
			GC.KeepAlive(this);
		}
	}

	/// <summary>
	/// Sink for the UI-helper callback point; it dispatches the five callbacks to pParent's handler
	/// fields with the same snapshot-and-swallow loop.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	internal class ICmnVisualUIHelperCallbackClass : CEventClass, ICmnVisualUIHelperCallback
	{
		public WFInfoView pParent;

		public ICmnVisualUIHelperCallbackClass(WFInfoView pparent)
		{
			pParent = pparent;
		}

		/// <summary>
		/// The message string arrives as a BSTR and is handed to each handler unchanged.
		/// </summary>
		public virtual void FireSetMessageString([MarshalAs(UnmanagedType.BStr)] string MessageString)
		{
			if (pParent.pSetMessageStringHandler != null)
			{
				Delegate[] invocationList = pParent.pSetMessageStringHandler.GetInvocationList();
				for (int i = 0; i < invocationList.Length; i++)
				{
					Delegate @delegate = invocationList[i];
					if (!(@delegate == null))
					{
						try
						{
							((ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler)@delegate)(MessageString);
						}
						catch
						{
						}
					}
				}
			}
			GC.KeepAlive(this);
		}

		public virtual void FireSetHelp(int ID)
		{
			if (pParent.pSetHelpHandler != null)
			{
				Delegate[] invocationList = pParent.pSetHelpHandler.GetInvocationList();
				for (int i = 0; i < invocationList.Length; i++)
				{
					Delegate @delegate = invocationList[i];
					if (!(@delegate == null))
					{
						try
						{
							((ICmnVisualUIHelperCallbackEvents.SetHelpHandler)@delegate)(ID);
						}
						catch
						{
						}
					}
				}
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// ToolTip is chained by ref like Text above, so each handler sees, and may replace, the
		/// tooltip left by the previous one.
		/// </summary>
		public virtual void FireSetToolTip(int ID, [MarshalAs(UnmanagedType.BStr)] ref string ToolTip)
		{
			if (pParent.pSetToolTipHandler != null)
			{
				Delegate[] invocationList = pParent.pSetToolTipHandler.GetInvocationList();
				for (int i = 0; i < invocationList.Length; i++)
				{
					Delegate @delegate = invocationList[i];
					if (!(@delegate == null))
					{
						try
						{
							((ICmnVisualUIHelperCallbackEvents.SetToolTipHandler)@delegate)(ID, ref ToolTip);
						}
						catch
						{
						}
					}
				}
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Cancel is chained by ref, so a later handler can clear a cancel set by an earlier one;
		/// only the value after the last handler returns to the caller.
		/// </summary>
		public virtual void FireEnterModal([MarshalAs(UnmanagedType.U1)] ref bool Cancel)
		{
			if (pParent.pEnterModalHandler != null)
			{
				Delegate[] invocationList = pParent.pEnterModalHandler.GetInvocationList();
				for (int i = 0; i < invocationList.Length; i++)
				{
					Delegate @delegate = invocationList[i];
					if (!(@delegate == null))
					{
						try
						{
							((ICmnVisualUIHelperCallbackEvents.EnterModalHandler)@delegate)(ref Cancel);
						}
						catch
						{
						}
					}
				}
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Takes no arguments, so handlers are simply called in order; a throwing handler does not
		/// stop the others.
		/// </summary>
		public virtual void FireLeaveModal()
		{
			if (pParent.pLeaveModalHandler != null)
			{
				Delegate[] invocationList = pParent.pLeaveModalHandler.GetInvocationList();
				for (int i = 0; i < invocationList.Length; i++)
				{
					Delegate @delegate = invocationList[i];
					if (!(@delegate == null))
					{
						try
						{
							((ICmnVisualUIHelperCallbackEvents.LeaveModalHandler)@delegate)();
						}
						catch
						{
						}
					}
				}
			}
			GC.KeepAlive(this);
		}
	}

	/// <summary>
	/// Text is marshaled as a BSTR by reference, so a handler can hand a replacement string back to
	/// the caller.
	/// </summary>
	public delegate void DisplayStringHandler(int Code, [MarshalAs(UnmanagedType.BStr)] ref string Text);

	/// <summary>
	/// Receives the severity value passed by the control's callback.
	/// </summary>
	public delegate void SetSeverityHandler(WFINFOVIEWSEVERITY Severity);
}
