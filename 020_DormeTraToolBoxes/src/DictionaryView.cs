/*
 * Wraps an ActiveX control, created from a fixed class id, as a Windows Forms control and forwards
 * every property and method to it. Each member fetches the live control with GetOcx and casts it
 * to the interface that declares the member. It throws InvalidActiveXStateException when there is
 * no control yet, and otherwise passes the call straight through. Events live in per-event
 * delegate fields that two sink objects read when the control calls back. The first subscription
 * connects the matching sink to the control's connection point through Advise, and the last
 * unsubscribe disconnects it through Unadvise, with one cookie and one count per sink interface
 * changed only under a lock on this object.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
namespace DormeTra.ToolBoxes
{
	/// <summary>
	/// The int-based command members come from ICmnVisualUIHelper and are virtual, so subclasses
	/// can override them; the DICTIONARYVIEWCOMMAND overloads go through IDictionaryView instead
	/// and are not virtual.
	/// </summary>
	[DesignTimeVisible(true)]
	[ToolboxItem(true)]
	public class DictionaryView : AxHost, ICmnVisual, ICmnVisualUIHelper, ICmnVisualUIHelperCallbackEvents
	{
		/// <summary>
		/// Connection cookie for the IDictionaryViewEvents sink; 0 means not connected, and Advise
		/// and Unadvise test it to decide whether to touch the connection point at all.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal int iCookieIDictionaryViewEvents;

		/// <summary>
		/// Number of live subscriptions summed across OnAddDictionary, OnDictionaryChanged and
		/// OnDictionaryChanging; the sink is disconnected only when a remove finds this at 1.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal int iCookieIDictionaryViewEventsRefCount;

		/// <summary>
		/// Sink handed to the connection point; when the control fires, it reads the three
		/// dictionary handler fields below.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal IDictionaryViewEventsClass pIDictionaryViewEventsClass;

		/// <summary>
		/// Same roles as the two fields above, but for the ICmnVisualUIHelperCallback connection
		/// that serves the five UI helper events.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal int iCookieICmnVisualUIHelperCallback;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal int iCookieICmnVisualUIHelperCallbackRefCount;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal ICmnVisualUIHelperCallbackClass pICmnVisualUIHelperCallbackClass;

		/// <summary>
		/// Multicast handler lists behind the public events; internal so the sink classes can read
		/// them at fire time, and null while an event has no subscribers.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal AddDictionaryHandler pAddDictionaryHandler;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal DictionaryChangedHandler pDictionaryChangedHandler;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal DictionaryChangingHandler pDictionaryChangingHandler;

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
		/// Name and Cancel are by reference: handlers run one after another on the same variables,
		/// so a later handler sees an earlier one's edits and the final values go back to the
		/// control.
		/// </summary>
		public delegate void AddDictionaryHandler(int Language, int ID, ref string Name, ref bool Cancel);

		/// <summary>
		/// Enabled is marshalled as a one-byte Boolean, matching the sink method that raises this
		/// event.
		/// </summary>
		public delegate void DictionaryChangedHandler(int Language, int ID, string Name, [MarshalAs(UnmanagedType.U1)] bool Enabled);

		/// <summary>
		/// Like DictionaryChangedHandler, plus a by-reference Cancel flag that handlers can set and
		/// that is returned to the control.
		/// </summary>
		public delegate void DictionaryChangingHandler(int Language, int ID, string Name, [MarshalAs(UnmanagedType.U1)] bool Enabled, ref bool Cancel);

		/// <summary>
		/// Hidden from designer serialization, so a value set in the designer is not written to the
		/// form's code; both accessors read or write the live control and fail if it has not been
		/// created.
		/// </summary>
		[DispId(-519)]
		[Bindable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool BorderVisible
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				IDictionaryView iDictionaryView = (IDictionaryView)GetOcx();
				if (iDictionaryView == null)
				{
					throw new InvalidActiveXStateException("BorderVisible", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				bool borderVisible = iDictionaryView.BorderVisible;
				// GC.KeepAlive keeps this wrapper reachable until the COM call has returned; every
				// forwarding member below ends the same way.
				GC.KeepAlive(this);
				return borderVisible;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				IDictionaryView iDictionaryView = (IDictionaryView)GetOcx();
				if (iDictionaryView == null)
				{
					throw new InvalidActiveXStateException("BorderVisible", AxHost.ActiveXInvokeKind.PropertySet);
				}
				iDictionaryView.BorderVisible = value;
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// AxHost uses the class id string passed to base to create the ActiveX control.
		/// </summary>
		public DictionaryView()
			: base("94C8ED19-7F12-4B72-B531-0231B9AE58D1")
		{
			// flag becomes true only after every field is set; if any step throws, the finally
			// block disposes the half-built control and the exception still propagates.
			bool flag = false;
			try
			{
				iCookieIDictionaryViewEvents = 0;
				iCookieIDictionaryViewEventsRefCount = 0;
				pAddDictionaryHandler = null;
				pDictionaryChangedHandler = null;
				pDictionaryChangingHandler = null;
				// Both sink objects exist from construction on, but neither is connected to the
				// control until the first handler is added to one of its events.
				pIDictionaryViewEventsClass = new IDictionaryViewEventsClass(this);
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
		/// VerticalDictionaries goes through IDictionaryViewConvertInParameter.ObjectToObject
		/// before it reaches the control.
		/// </summary>
		public void Attach(object VerticalDictionaries)
		{
			IDictionaryView iDictionaryView = (IDictionaryView)GetOcx();
			if (iDictionaryView == null)
			{
				throw new InvalidActiveXStateException("Attach", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			iDictionaryView.Attach(IDictionaryViewConvertInParameter.ObjectToObject(VerticalDictionaries));
			GC.KeepAlive(this);
		}

		public void Detach()
		{
			IDictionaryView iDictionaryView = (IDictionaryView)GetOcx();
			if (iDictionaryView == null)
			{
				throw new InvalidActiveXStateException("Detach", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			iDictionaryView.Detach();
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Its by-reference order is Enabled then Checked, the reverse of the DICTIONARYVIEWCOMMAND
		/// overload below, so callers must match arguments by position with care.
		/// </summary>
		public virtual void GetCommandState(int CommandID, ref bool Enabled, ref bool Checked)
		{
			ICmnVisualUIHelper iCmnVisualUIHelper = (ICmnVisualUIHelper)GetOcx();
			if (iCmnVisualUIHelper == null)
			{
				throw new InvalidActiveXStateException("GetCommandState", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			iCmnVisualUIHelper.GetCommandState(CommandID, ref Enabled, ref Checked);
			GC.KeepAlive(this);
		}

		public void GetCommandState(DICTIONARYVIEWCOMMAND Command, ref bool Checked, ref bool Enabled)
		{
			IDictionaryView iDictionaryView = (IDictionaryView)GetOcx();
			if (iDictionaryView == null)
			{
				throw new InvalidActiveXStateException("GetCommandState", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// The control receives both flags as out parameters, so the values the caller passed
			// in are not seen by it and are overwritten with what it returns.
			iDictionaryView.GetCommandState(Command, out Checked, out Enabled);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// This overload takes a raw int and goes through ICmnVisualUIHelper; the next one takes
		/// DICTIONARYVIEWCOMMAND and goes through IDictionaryView.
		/// </summary>
		public virtual void ExecuteCommand(int CommandID)
		{
			ICmnVisualUIHelper iCmnVisualUIHelper = (ICmnVisualUIHelper)GetOcx();
			if (iCmnVisualUIHelper == null)
			{
				throw new InvalidActiveXStateException("ExecuteCommand", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			iCmnVisualUIHelper.ExecuteCommand(CommandID);
			GC.KeepAlive(this);
		}

		public void ExecuteCommand(DICTIONARYVIEWCOMMAND Command)
		{
			IDictionaryView iDictionaryView = (IDictionaryView)GetOcx();
			if (iDictionaryView == null)
			{
				throw new InvalidActiveXStateException("ExecuteCommand", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			iDictionaryView.ExecuteCommand(Command);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Int_Attach and Int_Detach go through ICmnVisual, apart from Attach and Detach above,
		/// which go through IDictionaryView.
		/// </summary>
		public virtual void Int_Attach(object IproObject)
		{
			ICmnVisual iCmnVisual = (ICmnVisual)GetOcx();
			if (iCmnVisual == null)
			{
				throw new InvalidActiveXStateException("Int_Attach", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// The argument goes through ICmnVisualConvertInParameter.ObjectToObject before it
			// reaches the control.
			iCmnVisual.Int_Attach(ICmnVisualConvertInParameter.ObjectToObject(IproObject));
			GC.KeepAlive(this);
		}

		public virtual void Int_Detach()
		{
			ICmnVisual iCmnVisual = (ICmnVisual)GetOcx();
			if (iCmnVisual == null)
			{
				throw new InvalidActiveXStateException("Int_Detach", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			iCmnVisual.Int_Detach();
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Returns the IntPtr the control gives back for the command, unchanged.
		/// </summary>
		public virtual IntPtr GetMenu(int CommandID)
		{
			ICmnVisualUIHelper iCmnVisualUIHelper = (ICmnVisualUIHelper)GetOcx();
			if (iCmnVisualUIHelper == null)
			{
				throw new InvalidActiveXStateException("GetMenu", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			IntPtr menu = iCmnVisualUIHelper.GetMenu(CommandID);
			GC.KeepAlive(this);
			return menu;
		}

		public virtual string GetMenuString(int CommandID)
		{
			ICmnVisualUIHelper iCmnVisualUIHelper = (ICmnVisualUIHelper)GetOcx();
			if (iCmnVisualUIHelper == null)
			{
				throw new InvalidActiveXStateException("GetMenuString", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			string menuString = iCmnVisualUIHelper.GetMenuString(CommandID);
			GC.KeepAlive(this);
			return menuString;
		}

		public virtual string GetMessageString(int CommandID)
		{
			ICmnVisualUIHelper iCmnVisualUIHelper = (ICmnVisualUIHelper)GetOcx();
			if (iCmnVisualUIHelper == null)
			{
				throw new InvalidActiveXStateException("GetMessageString", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			string messageString = iCmnVisualUIHelper.GetMessageString(CommandID);
			GC.KeepAlive(this);
			return messageString;
		}

		/// <summary>
		/// lID is forwarded unchanged; no range check is made on this side.
		/// </summary>
		public virtual void SetUILang(int lID)
		{
			ICmnVisualUIHelper iCmnVisualUIHelper = (ICmnVisualUIHelper)GetOcx();
			if (iCmnVisualUIHelper == null)
			{
				throw new InvalidActiveXStateException("SetUILang", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			iCmnVisualUIHelper.SetUILang(lID);
			GC.KeepAlive(this);
		}

		public virtual void SetCommandHelpID(int CommandID, int HelpID)
		{
			ICmnVisualUIHelper iCmnVisualUIHelper = (ICmnVisualUIHelper)GetOcx();
			if (iCmnVisualUIHelper == null)
			{
				throw new InvalidActiveXStateException("SetCommandHelpID", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			iCmnVisualUIHelper.SetCommandHelpID(CommandID, HelpID);
			GC.KeepAlive(this);
		}

		public virtual void SetHelpID(int HelpID)
		{
			ICmnVisualUIHelper iCmnVisualUIHelper = (ICmnVisualUIHelper)GetOcx();
			if (iCmnVisualUIHelper == null)
			{
				throw new InvalidActiveXStateException("SetHelpID", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			iCmnVisualUIHelper.SetHelpID(HelpID);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// All three dictionary events share one connection to IDictionaryViewEvents. Every add
		/// raises the shared reference count, and every remove that takes a handler out lowers it.
		/// </summary>
		public event AddDictionaryHandler OnAddDictionary
		{
			add
			{
				// Every add calls Advise, even for a handler already in the list, so each add adds
				// one to the shared count.
				pAddDictionaryHandler = (AddDictionaryHandler)Delegate.Combine(pAddDictionaryHandler, value);
				// Example: the first add on any of the three events finds cookie 0, connects the
				// sink and sets the count to 1; a second add, on this event or another of the
				// three, only raises the count to 2.
				Advise(typeof(IDictionaryViewEvents), ref iCookieIDictionaryViewEvents, ref iCookieIDictionaryViewEventsRefCount, pIDictionaryViewEventsClass);
			}
			remove
			{
				// The old list is kept because Delegate.Remove returns the same instance when the
				// handler was not in it; only a real removal lowers the count.
				AddDictionaryHandler previous = pAddDictionaryHandler;
				pAddDictionaryHandler = (AddDictionaryHandler)Delegate.Remove(pAddDictionaryHandler, value);
				if (!object.ReferenceEquals(previous, pAddDictionaryHandler))
				{
					// Example: with a count of 2, this call only drops it to 1; the next real
					// remove sees 1, disconnects the sink and leaves cookie and count at 0.
					Unadvise(typeof(IDictionaryViewEvents), ref iCookieIDictionaryViewEvents, ref iCookieIDictionaryViewEventsRefCount);
				}
			}
		}

		public event DictionaryChangedHandler OnDictionaryChanged
		{
			add
			{
				pDictionaryChangedHandler = (DictionaryChangedHandler)Delegate.Combine(pDictionaryChangedHandler, value);
				Advise(typeof(IDictionaryViewEvents), ref iCookieIDictionaryViewEvents, ref iCookieIDictionaryViewEventsRefCount, pIDictionaryViewEventsClass);
			}
			remove
			{
				DictionaryChangedHandler previous = pDictionaryChangedHandler;
				pDictionaryChangedHandler = (DictionaryChangedHandler)Delegate.Remove(pDictionaryChangedHandler, value);
				if (!object.ReferenceEquals(previous, pDictionaryChangedHandler))
				{
					Unadvise(typeof(IDictionaryViewEvents), ref iCookieIDictionaryViewEvents, ref iCookieIDictionaryViewEventsRefCount);
				}
			}
		}

		public event DictionaryChangingHandler OnDictionaryChanging
		{
			add
			{
				pDictionaryChangingHandler = (DictionaryChangingHandler)Delegate.Combine(pDictionaryChangingHandler, value);
				Advise(typeof(IDictionaryViewEvents), ref iCookieIDictionaryViewEvents, ref iCookieIDictionaryViewEventsRefCount, pIDictionaryViewEventsClass);
			}
			remove
			{
				DictionaryChangingHandler previous = pDictionaryChangingHandler;
				pDictionaryChangingHandler = (DictionaryChangingHandler)Delegate.Remove(pDictionaryChangingHandler, value);
				if (!object.ReferenceEquals(previous, pDictionaryChangingHandler))
				{
					Unadvise(typeof(IDictionaryViewEvents), ref iCookieIDictionaryViewEvents, ref iCookieIDictionaryViewEventsRefCount);
				}
			}
		}

		/// <summary>
		/// The five UI helper events follow the same add and remove pattern, but share the
		/// ICmnVisualUIHelperCallback cookie and count.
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

		/// <summary>
		/// On the first subscription it connects pEvents to the connection point found by type's
		/// GUID; each later subscription only raises the count.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal void Advise(Type type, ref int iCookie, ref int iRefCount, object pEvents)
		{
			// Locking this serialises cookie and count changes across threads; the finally
			// releases the lock even when a COM call throws.
			Monitor.Enter(this);
			try
			{
				// Cookie 0 means no connection yet, so the connection point is looked up by the
				// interface GUID and pEvents is advised on it.
				if (iCookie == 0)
				{
					Guid gUID = type.GUID;
					IConnectionPoint ppCP = null;
					IConnectionPointContainer connectionPointContainer = (IConnectionPointContainer)GetOcx();
					connectionPointContainer.FindConnectionPoint(ref gUID, out ppCP);
					ppCP.Advise(pEvents, out iCookie);
					// The connection point is released right after use; Unadvise looks it up again
					// by GUID when it needs it.
					Marshal.ReleaseComObject(ppCP);
					// The count rises only when Advise returned a non-zero cookie, so a connection
					// that fails this way leaves both at 0 and the next add tries again.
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
		/// Disconnects only when the last counted subscription goes away; otherwise it only lowers
		/// the count.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal void Unadvise(Type type, ref int iCookie, ref int iRefCount)
		{
			Monitor.Enter(this);
			try
			{
				// The count is checked before it is lowered, so 1 here means this call removes the
				// last subscriber.
				if (iCookie != 0 && iRefCount == 1)
				{
					Guid gUID = type.GUID;
					IConnectionPoint ppCP = null;
					IConnectionPointContainer connectionPointContainer = (IConnectionPointContainer)GetOcx();
					connectionPointContainer.FindConnectionPoint(ref gUID, out ppCP);
					ppCP.Unadvise(iCookie);
					Marshal.ReleaseComObject(ppCP);
					// Resetting the cookie to 0 lets a later Advise reconnect from scratch.
					iCookie = 0;
				}
				// The count is lowered on every call, including the one that disconnected.
				iRefCount--;
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// The ActiveX instance is created inside a using scope of a CActivationContext, which is
		/// disposed when base creation returns or throws.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override object CreateInstanceCore(Guid clsid)
		{
			using (new CActivationContext())
			{
				GC.KeepAlive(this);
				return base.CreateInstanceCore(clsid);
			}
		}

		/// <summary>
		/// Messages 78 and 44 go straight to DefWndProc, bypassing AxHost's own handling; every
		/// other message takes the normal AxHost path.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void WndProc(ref Message m)
		{
			switch (m.Msg)
			{
				case 78:
				case 44:
					DefWndProc(ref m);
					break;
				default:
					base.WndProc(ref m);
					break;
			}
		}
	}
}
