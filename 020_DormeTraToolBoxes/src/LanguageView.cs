/*
 * Wraps a COM-hosted language list control for Windows Forms: each property and method fetches the
 * underlying control through GetOcx, casts it to the matching interface, forwards the call and
 * keeps the wrapper alive until the call returns. Events run the other way: the control calls into
 * one of two nested sink objects, which read the matching delegate field on the parent and invoke
 * each subscriber in turn. The sinks are connected lazily: the first subscription to any event of
 * a group runs Advise, which finds the connection point and stores its cookie, and later
 * subscriptions only raise a shared count that Unadvise lowers until the last removal disconnects.
 * Every member that forwards to the control throws InvalidActiveXStateException when no control
 * instance is available.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
using System.Windows.Forms;

namespace DormeTra.ToolBoxes
{
    /// <summary>
    /// Shown in the toolbox and designer; the class both hosts the control and implements the
    /// shared visual interfaces, so callers can use it through ICmnVisual, ICmnVisualUIHelper or
    /// ICmnVisualUIHelperCallbackEvents as well as through its own members.
    /// </summary>
    [DesignTimeVisible(true)]
    [ToolboxItem(true)]
    public class LanguageView : AxHost, ICmnVisual, ICmnVisualUIHelper, ICmnVisualUIHelperCallbackEvents
    {
        /// <summary>
        /// Signature of OnAddLanguage; Cancel is passed by reference through every subscriber in
        /// turn, so the value left by the last one that writes it is what the firing sink's caller
        /// gets back.
        /// </summary>
        public delegate void AddLanguageHandler(int Language, ref bool Cancel);

        /// <summary>
        /// Signature of OnLanguageChanged; Enabled crosses the interop boundary as a one-byte
        /// boolean.
        /// </summary>
        public delegate void LanguageChangedHandler(int Language, [MarshalAs(UnmanagedType.U1)] bool Enabled);

        /// <summary>
        /// Signature of OnLanguageChanging: combines the one-byte Enabled flag of
        /// LanguageChangedHandler with the by-reference Cancel of AddLanguageHandler.
        /// </summary>
        public delegate void LanguageChangingHandler(int Language, [MarshalAs(UnmanagedType.U1)] bool Enabled, ref bool Cancel);

        /// <summary>
        /// Connection cookie for the language event sink; 0 means not connected, and Advise
        /// connects only while it is 0.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int iCookieILanguageViewEvents;

        /// <summary>
        /// Number of live subscriptions across OnAddLanguage, OnLanguageChanged and
        /// OnLanguageChanging together; Unadvise disconnects when it is at 1.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int iCookieILanguageViewEventsRefCount;

        /// <summary>
        /// Single sink object handed to the connection point for all three language events; created
        /// once in the constructor so the same instance is advised every time.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal ILanguageViewEventsClass pILanguageViewEventsClass;

        /// <summary>
        /// Cookie for the UI helper callback connection, with the same rule as
        /// iCookieILanguageViewEvents: 0 means disconnected.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int iCookieICmnVisualUIHelperCallback;

        /// <summary>
        /// Shared subscription count for the five UI helper callback events.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int iCookieICmnVisualUIHelperCallbackRefCount;

        /// <summary>
        /// Sink for the UI helper callbacks, created in the constructor and passed to Advise.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal ICmnVisualUIHelperCallbackClass pICmnVisualUIHelperCallbackClass;

        /// <summary>
        /// Multicast delegate behind OnAddLanguage; null when nobody is subscribed. The sink reads
        /// this field at fire time, so it is the one place these handlers are stored.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal AddLanguageHandler pAddLanguageHandler;

        /// <summary>
        /// Backing delegate for OnLanguageChanged, read by
        /// ILanguageViewEventsClass.FireLanguageChanged.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal LanguageChangedHandler pLanguageChangedHandler;

        /// <summary>
        /// Backing delegate for OnLanguageChanging, read by
        /// ILanguageViewEventsClass.FireLanguageChanging.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal LanguageChangingHandler pLanguageChangingHandler;

        /// <summary>
        /// First of five backing delegates for the UI helper callback events; each is read by the
        /// Fire method of the same name in ICmnVisualUIHelperCallbackClass.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler pSetMessageStringHandler;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal ICmnVisualUIHelperCallbackEvents.SetHelpHandler pSetHelpHandler;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal ICmnVisualUIHelperCallbackEvents.SetToolTipHandler pSetToolTipHandler;

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ICmnVisualUIHelperCallbackEvents.EnterModalHandler pEnterModalHandler;

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ICmnVisualUIHelperCallbackEvents.LeaveModalHandler pLeaveModalHandler;

        /// <summary>
        /// Receives the language events from the control through the connection point and turns
        /// each into a call on the parent's matching delegate field; it holds no handlers of its
        /// own.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal class ILanguageViewEventsClass : CEventClass, ILanguageViewEvents
        {
            /// <summary>
            /// Owner whose delegate fields are read on every fire; set once by the constructor.
            /// </summary>
            public LanguageView pParent;

            public ILanguageViewEventsClass(LanguageView pparent)
            {
                pParent = pparent;
            }

            /// <summary>
            /// Invokes each subscriber separately and swallows any exception it throws, so one
            /// failing handler neither stops the rest nor propagates back into the control. Cancel
            /// threads through them in order: if the first sets it true and the second leaves it
            /// alone, the caller sees true; if the second then sets false, false wins.
            /// </summary>
            public virtual void FireAddLanguage(int Language, ref bool Cancel)
            {
                // Copying the field to a local first means subscriptions added or removed while
                // handlers run affect only the next firing.
                AddLanguageHandler pAddLanguageHandler = pParent.pAddLanguageHandler;
                if (pAddLanguageHandler != null)
                {
                    // Splitting the multicast delegate lets each handler get its own try block;
                    // invoking it whole would stop at the first throw.
                    Delegate[] invocationList = pAddLanguageHandler.GetInvocationList();
                    for (int i = 0; i < invocationList.Length; i++)
                    {
                        Delegate delegate2 = invocationList[i];
                        if (!(delegate2 == null))
                        {
                            try
                            {
                                ((AddLanguageHandler)delegate2)(Language, ref Cancel);
                            }
                            catch
                            {
                            }
                        }
                    }
                }

                // Keeps the sink reachable until dispatch has finished.
                GC.KeepAlive(this);
            }

            /// <summary>
            /// Same dispatch pattern as FireAddLanguage; nothing flows back to the control, so a
            /// handler's failure is simply dropped.
            /// </summary>
            public virtual void FireLanguageChanged(int Language, [MarshalAs(UnmanagedType.U1)] bool Enabled)
            {
                LanguageChangedHandler pLanguageChangedHandler = pParent.pLanguageChangedHandler;
                if (pLanguageChangedHandler != null)
                {
                    Delegate[] invocationList = pLanguageChangedHandler.GetInvocationList();
                    for (int i = 0; i < invocationList.Length; i++)
                    {
                        Delegate delegate2 = invocationList[i];
                        if (!(delegate2 == null))
                        {
                            try
                            {
                                ((LanguageChangedHandler)delegate2)(Language, Enabled);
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
            /// Same pattern again; Cancel is shared by all subscribers, so the last handler to
            /// write it decides the value returned to the control.
            /// </summary>
            public virtual void FireLanguageChanging(int Language, [MarshalAs(UnmanagedType.U1)] bool Enabled, ref bool Cancel)
            {
                LanguageChangingHandler pLanguageChangingHandler = pParent.pLanguageChangingHandler;
                if (pLanguageChangingHandler != null)
                {
                    Delegate[] invocationList = pLanguageChangingHandler.GetInvocationList();
                    for (int i = 0; i < invocationList.Length; i++)
                    {
                        Delegate delegate2 = invocationList[i];
                        if (!(delegate2 == null))
                        {
                            try
                            {
                                ((LanguageChangingHandler)delegate2)(Language, Enabled, ref Cancel);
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
        /// Counterpart of ILanguageViewEventsClass for the UI helper callbacks: the control calls
        /// these methods and each forwards to the parent's delegate field of the matching name.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal class ICmnVisualUIHelperCallbackClass : CEventClass, ICmnVisualUIHelperCallback
        {
            public LanguageView pParent;

            public ICmnVisualUIHelperCallbackClass(LanguageView pparent)
            {
                pParent = pparent;
            }

            /// <summary>
            /// Forwards the message string to every OnSetMessageString handler, one at a time, with
            /// exceptions ignored per handler.
            /// </summary>
            public virtual void FireSetMessageString(string MessageString)
            {
                ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler pSetMessageStringHandler = pParent.pSetMessageStringHandler;
                if (pSetMessageStringHandler != null)
                {
                    Delegate[] invocationList = pSetMessageStringHandler.GetInvocationList();
                    for (int i = 0; i < invocationList.Length; i++)
                    {
                        Delegate delegate2 = invocationList[i];
                        if (!(delegate2 == null))
                        {
                            try
                            {
                                ((ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler)delegate2)(MessageString);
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
            /// Passes the id to each OnSetHelp handler; nothing is returned to the control.
            /// </summary>
            public virtual void FireSetHelp(int ID)
            {
                ICmnVisualUIHelperCallbackEvents.SetHelpHandler pSetHelpHandler = pParent.pSetHelpHandler;
                if (pSetHelpHandler != null)
                {
                    Delegate[] invocationList = pSetHelpHandler.GetInvocationList();
                    for (int i = 0; i < invocationList.Length; i++)
                    {
                        Delegate delegate2 = invocationList[i];
                        if (!(delegate2 == null))
                        {
                            try
                            {
                                ((ICmnVisualUIHelperCallbackEvents.SetHelpHandler)delegate2)(ID);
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
            /// ToolTip is shared by reference across handlers: with two subscribers, the second
            /// sees whatever text the first wrote, and its own write is the one returned.
            /// </summary>
            public virtual void FireSetToolTip(int ID, ref string ToolTip)
            {
                ICmnVisualUIHelperCallbackEvents.SetToolTipHandler pSetToolTipHandler = pParent.pSetToolTipHandler;
                if (pSetToolTipHandler != null)
                {
                    Delegate[] invocationList = pSetToolTipHandler.GetInvocationList();
                    for (int i = 0; i < invocationList.Length; i++)
                    {
                        Delegate delegate2 = invocationList[i];
                        if (!(delegate2 == null))
                        {
                            try
                            {
                                ((ICmnVisualUIHelperCallbackEvents.SetToolTipHandler)delegate2)(ID, ref ToolTip);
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
            /// Cancel behaves as in FireAddLanguage: each handler may change it and the last write
            /// reaches the caller.
            /// </summary>
            public virtual void FireEnterModal(ref bool Cancel)
            {
                ICmnVisualUIHelperCallbackEvents.EnterModalHandler pEnterModalHandler = pParent.pEnterModalHandler;
                if (pEnterModalHandler != null)
                {
                    Delegate[] invocationList = pEnterModalHandler.GetInvocationList();
                    for (int i = 0; i < invocationList.Length; i++)
                    {
                        Delegate delegate2 = invocationList[i];
                        if (!(delegate2 == null))
                        {
                            try
                            {
                                ((ICmnVisualUIHelperCallbackEvents.EnterModalHandler)delegate2)(ref Cancel);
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
            /// Takes no arguments; with no subscribers it does nothing beyond keeping the sink
            /// alive.
            /// </summary>
            public virtual void FireLeaveModal()
            {
                ICmnVisualUIHelperCallbackEvents.LeaveModalHandler pLeaveModalHandler = pParent.pLeaveModalHandler;
                if (pLeaveModalHandler != null)
                {
                    Delegate[] invocationList = pLeaveModalHandler.GetInvocationList();
                    for (int i = 0; i < invocationList.Length; i++)
                    {
                        Delegate delegate2 = invocationList[i];
                        if (!(delegate2 == null))
                        {
                            try
                            {
                                ((ICmnVisualUIHelperCallbackEvents.LeaveModalHandler)delegate2)();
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
        /// The base constructor receives the control's class id string. All cookies and counts
        /// start at 0 and every delegate null, so the first subscription to either event group
        /// connects its sink.
        /// </summary>
        public LanguageView()
            : base("F18E300F-115B-47EA-B7F6-E8F97131C7D6")
        {
            bool flag = false;
            try
            {
                iCookieILanguageViewEvents = 0;
                iCookieILanguageViewEventsRefCount = 0;
                pAddLanguageHandler = null;
                pLanguageChangedHandler = null;
                pLanguageChangingHandler = null;
                pILanguageViewEventsClass = new ILanguageViewEventsClass(this);
                iCookieICmnVisualUIHelperCallback = 0;
                iCookieICmnVisualUIHelperCallbackRefCount = 0;
                pSetMessageStringHandler = null;
                pSetHelpHandler = null;
                pSetToolTipHandler = null;
                pEnterModalHandler = null;
                pLeaveModalHandler = null;
                pICmnVisualUIHelperCallbackClass = new ICmnVisualUIHelperCallbackClass(this);
                // Set only after every field is ready; if anything above throws, it stays false
                // and the finally block disposes the partly built control before the exception
                // leaves.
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
        /// Maps to the control's property with dispatch id -519. Hidden from designer
        /// serialization, so the designer writes no code for it and it must be set at run time.
        /// Both accessors throw InvalidActiveXStateException, naming the property and whether a get
        /// or set failed, when GetOcx returns null.
        /// </summary>
        [Bindable(BindableSupport.Yes)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(-519)]
        public bool BorderVisible
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // GetOcx yields the hosted control, or null when none exists; the null-coalescing
                // throw turns that into an exception naming this property.
                ILanguageView oCXNoDemand = (ILanguageView)GetOcx() ?? throw new InvalidActiveXStateException("BorderVisible", ActiveXInvokeKind.PropertyGet);
                bool borderVisible = oCXNoDemand.BorderVisible;
                // Keeps the wrapper reachable until the COM call has returned.
                GC.KeepAlive(this);
                return borderVisible;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                ILanguageView oCXNoDemand = (ILanguageView)GetOcx() ?? throw new InvalidActiveXStateException("BorderVisible", ActiveXInvokeKind.PropertySet);
                oCXNoDemand.BorderVisible = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Passes the argument through ILanguageViewConvertInParameter.ObjectToObject and hands the
        /// result to the control's Attach; Detach below goes through the same ILanguageView
        /// interface.
        /// </summary>
        public void Attach(object RecognitionLanguages)
        {
            ILanguageView oCXNoDemand = (ILanguageView)GetOcx() ?? throw new InvalidActiveXStateException("Attach", ActiveXInvokeKind.MethodInvoke);
            oCXNoDemand.Attach(ILanguageViewConvertInParameter.ObjectToObject(RecognitionLanguages));
            GC.KeepAlive(this);
        }

        public void Detach()
        {
            ILanguageView oCXNoDemand = (ILanguageView)GetOcx() ?? throw new InvalidActiveXStateException("Detach", ActiveXInvokeKind.MethodInvoke);
            oCXNoDemand.Detach();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Integer-id overload routed through ICmnVisualUIHelper; it takes Enabled before Checked,
        /// while the LANGUAGEVIEWCOMMAND overload below takes Checked before Enabled, so callers
        /// switching overloads must swap arguments.
        /// </summary>
        public virtual void GetCommandState(int CommandID, ref bool Enabled, ref bool Checked)
        {
            ICmnVisualUIHelper oCXNoDemand = (ICmnVisualUIHelper)GetOcx() ?? throw new InvalidActiveXStateException("GetCommandState", ActiveXInvokeKind.MethodInvoke);
            oCXNoDemand.GetCommandState(CommandID, ref Enabled, ref Checked);
            GC.KeepAlive(this);
        }

        public void GetCommandState(LANGUAGEVIEWCOMMAND Command, ref bool Checked, ref bool Enabled)
        {
            ILanguageView oCXNoDemand = (ILanguageView)GetOcx() ?? throw new InvalidActiveXStateException("GetCommandState", ActiveXInvokeKind.MethodInvoke);
            // The control fills both as out parameters, so whatever the caller passed in is
            // ignored and overwritten.
            oCXNoDemand.GetCommandState(Command, out Checked, out Enabled);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Same split as GetCommandState: integer ids go through ICmnVisualUIHelper,
        /// LANGUAGEVIEWCOMMAND values through ILanguageView.
        /// </summary>
        public virtual void ExecuteCommand(int CommandID)
        {
            ICmnVisualUIHelper oCXNoDemand = (ICmnVisualUIHelper)GetOcx() ?? throw new InvalidActiveXStateException("ExecuteCommand", ActiveXInvokeKind.MethodInvoke);
            oCXNoDemand.ExecuteCommand(CommandID);
            GC.KeepAlive(this);
        }

        public void ExecuteCommand(LANGUAGEVIEWCOMMAND Command)
        {
            ILanguageView oCXNoDemand = (ILanguageView)GetOcx() ?? throw new InvalidActiveXStateException("ExecuteCommand", ActiveXInvokeKind.MethodInvoke);
            oCXNoDemand.ExecuteCommand(Command);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Dispatch id 23; hidden from designer serialization like BorderVisible.
        /// </summary>
        [Bindable(BindableSupport.Yes)]
        [DispId(23)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowRecents
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                ILanguageView oCXNoDemand = (ILanguageView)GetOcx() ?? throw new InvalidActiveXStateException("ShowRecents", ActiveXInvokeKind.PropertyGet);
                bool showRecents = oCXNoDemand.ShowRecents;
                GC.KeepAlive(this);
                return showRecents;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                ILanguageView oCXNoDemand = (ILanguageView)GetOcx() ?? throw new InvalidActiveXStateException("ShowRecents", ActiveXInvokeKind.PropertySet);
                oCXNoDemand.ShowRecents = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Dispatch id 24; same accessor pattern and serialization rule as ShowRecents.
        /// </summary>
        [Bindable(BindableSupport.Yes)]
        [DispId(24)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HighlightRecents
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                ILanguageView oCXNoDemand = (ILanguageView)GetOcx() ?? throw new InvalidActiveXStateException("HighlightRecents", ActiveXInvokeKind.PropertyGet);
                bool highlightRecents = oCXNoDemand.HighlightRecents;
                GC.KeepAlive(this);
                return highlightRecents;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                ILanguageView oCXNoDemand = (ILanguageView)GetOcx() ?? throw new InvalidActiveXStateException("HighlightRecents", ActiveXInvokeKind.PropertySet);
                oCXNoDemand.HighlightRecents = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// LanguageName and LanguageImage are ref here but out at the control, so their incoming
        /// values are discarded; LanguageImage comes back as a COM IStream.
        /// </summary>
        public void GetLanguageInformation(int Language, ref string LanguageName, ref System.Runtime.InteropServices.ComTypes.IStream LanguageImage)
        {
            ILanguageView oCXNoDemand = (ILanguageView)GetOcx() ?? throw new InvalidActiveXStateException("GetLanguageInformation", ActiveXInvokeKind.MethodInvoke);
            oCXNoDemand.GetLanguageInformation(Language, out LanguageName, out LanguageImage);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Passes the object through ICmnVisualConvertInParameter.ObjectToObject before giving it
        /// to ICmnVisual.Int_Attach; Int_Detach below uses the same interface.
        /// </summary>
        public virtual void Int_Attach(object IproObject)
        {
            ICmnVisual oCXNoDemand = (ICmnVisual)GetOcx() ?? throw new InvalidActiveXStateException("Int_Attach", ActiveXInvokeKind.MethodInvoke);
            oCXNoDemand.Int_Attach(ICmnVisualConvertInParameter.ObjectToObject(IproObject));
            GC.KeepAlive(this);
        }

        public virtual void Int_Detach()
        {
            ICmnVisual oCXNoDemand = (ICmnVisual)GetOcx() ?? throw new InvalidActiveXStateException("Int_Detach", ActiveXInvokeKind.MethodInvoke);
            oCXNoDemand.Int_Detach();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Returns the control's menu handle for the command id as a raw IntPtr.
        /// </summary>
        public virtual IntPtr GetMenu(int CommandID)
        {
            ICmnVisualUIHelper oCXNoDemand = (ICmnVisualUIHelper)GetOcx() ?? throw new InvalidActiveXStateException("GetMenu", ActiveXInvokeKind.MethodInvoke);
            IntPtr menu = oCXNoDemand.GetMenu(CommandID);
            GC.KeepAlive(this);
            return menu;
        }

        /// <summary>
        /// GetMenuString and GetMessageString both return the control's text for a command id
        /// through ICmnVisualUIHelper.
        /// </summary>
        public virtual string GetMenuString(int CommandID)
        {
            ICmnVisualUIHelper oCXNoDemand = (ICmnVisualUIHelper)GetOcx() ?? throw new InvalidActiveXStateException("GetMenuString", ActiveXInvokeKind.MethodInvoke);
            string menuString = oCXNoDemand.GetMenuString(CommandID);
            GC.KeepAlive(this);
            return menuString;
        }

        public virtual string GetMessageString(int CommandID)
        {
            ICmnVisualUIHelper oCXNoDemand = (ICmnVisualUIHelper)GetOcx() ?? throw new InvalidActiveXStateException("GetMessageString", ActiveXInvokeKind.MethodInvoke);
            string messageString = oCXNoDemand.GetMessageString(CommandID);
            GC.KeepAlive(this);
            return messageString;
        }

        /// <summary>
        /// Passes the id straight to ICmnVisualUIHelper.SetUILang.
        /// </summary>
        public virtual void SetUILang(int lID)
        {
            ICmnVisualUIHelper oCXNoDemand = (ICmnVisualUIHelper)GetOcx() ?? throw new InvalidActiveXStateException("SetUILang", ActiveXInvokeKind.MethodInvoke);
            oCXNoDemand.SetUILang(lID);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// SetCommandHelpID ties a help id to one command; SetHelpID below takes only a help id.
        /// </summary>
        public virtual void SetCommandHelpID(int CommandID, int HelpID)
        {
            ICmnVisualUIHelper oCXNoDemand = (ICmnVisualUIHelper)GetOcx() ?? throw new InvalidActiveXStateException("SetCommandHelpID", ActiveXInvokeKind.MethodInvoke);
            oCXNoDemand.SetCommandHelpID(CommandID, HelpID);
            GC.KeepAlive(this);
        }

        public virtual void SetHelpID(int HelpID)
        {
            ICmnVisualUIHelper oCXNoDemand = (ICmnVisualUIHelper)GetOcx() ?? throw new InvalidActiveXStateException("SetHelpID", ActiveXInvokeKind.MethodInvoke);
            oCXNoDemand.SetHelpID(HelpID);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Each add stores the delegate and then makes sure the language event sink is connected;
        /// each remove that unhooks the delegate drops one count. The three language events share
        /// one connection and one count.
        /// </summary>
        public event AddLanguageHandler OnAddLanguage
        {
            // Every add runs Advise, so the shared count rises by one per subscription on any of
            // the three language events; only the first one connects.
            add
            {
                pAddLanguageHandler = (AddLanguageHandler)Delegate.Combine(pAddLanguageHandler, value);
                Advise(typeof(ILanguageViewEvents), ref iCookieILanguageViewEvents, ref iCookieILanguageViewEventsRefCount, pILanguageViewEventsClass);
            }
            remove
            {
                // Delegate.Remove returns the same instance when value is not subscribed, so the
                // reference check keeps a remove of an unknown handler from lowering the count.
                AddLanguageHandler previous = pAddLanguageHandler;
                pAddLanguageHandler = (AddLanguageHandler)Delegate.Remove(pAddLanguageHandler, value);
                if (!object.ReferenceEquals(previous, pAddLanguageHandler))
                {
                    Unadvise(typeof(ILanguageViewEvents), ref iCookieILanguageViewEvents, ref iCookieILanguageViewEventsRefCount);
                }
            }
        }

        /// <summary>
        /// Same counting as OnAddLanguage on the shared language connection; removing the last
        /// OnLanguageChanged handler disconnects only if the other two events have none left.
        /// </summary>
        public event LanguageChangedHandler OnLanguageChanged
        {
            add
            {
                pLanguageChangedHandler = (LanguageChangedHandler)Delegate.Combine(pLanguageChangedHandler, value);
                Advise(typeof(ILanguageViewEvents), ref iCookieILanguageViewEvents, ref iCookieILanguageViewEventsRefCount, pILanguageViewEventsClass);
            }
            remove
            {
                LanguageChangedHandler previous = pLanguageChangedHandler;
                pLanguageChangedHandler = (LanguageChangedHandler)Delegate.Remove(pLanguageChangedHandler, value);
                if (!object.ReferenceEquals(previous, pLanguageChangedHandler))
                {
                    Unadvise(typeof(ILanguageViewEvents), ref iCookieILanguageViewEvents, ref iCookieILanguageViewEventsRefCount);
                }
            }
        }

        /// <summary>
        /// Third user of the language connection and count, with the same add and remove rules.
        /// </summary>
        public event LanguageChangingHandler OnLanguageChanging
        {
            add
            {
                pLanguageChangingHandler = (LanguageChangingHandler)Delegate.Combine(pLanguageChangingHandler, value);
                Advise(typeof(ILanguageViewEvents), ref iCookieILanguageViewEvents, ref iCookieILanguageViewEventsRefCount, pILanguageViewEventsClass);
            }
            remove
            {
                LanguageChangingHandler previous = pLanguageChangingHandler;
                pLanguageChangingHandler = (LanguageChangingHandler)Delegate.Remove(pLanguageChangingHandler, value);
                if (!object.ReferenceEquals(previous, pLanguageChangingHandler))
                {
                    Unadvise(typeof(ILanguageViewEvents), ref iCookieILanguageViewEvents, ref iCookieILanguageViewEventsRefCount);
                }
            }
        }

        /// <summary>
        /// The five UI helper events share iCookieICmnVisualUIHelperCallback and its count the way
        /// the language events share theirs; subscribing to any of them connects the callback sink.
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
                // Only an actual removal lowers the shared count, as in OnAddLanguage.
                if (!object.ReferenceEquals(previous, pSetMessageStringHandler))
                {
                    Unadvise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount);
                }
            }
        }

        /// <summary>
        /// Same add and remove rules as OnSetMessageString.
        /// </summary>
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

        /// <summary>
        /// Same add and remove rules as OnSetMessageString.
        /// </summary>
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

        /// <summary>
        /// Same add and remove rules as OnSetMessageString.
        /// </summary>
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

        /// <summary>
        /// Last of the five; removing its final handler disconnects only if no other UI helper
        /// event still holds a subscription, since the count is shared.
        /// </summary>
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
        /// Locks on the control so concurrent subscriptions cannot both see cookie 0 and connect
        /// twice. The first call finds the connection point by the event interface's GUID, advises
        /// the sink and stores the cookie; later calls just add one to the count. Example: three
        /// handlers added across the language events give one connection and a count of 3.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void Advise(Type type, ref int iCookie, ref int iRefCount, object pEvents)
        {
            Monitor.Enter(this);
            try
            {
                if (iCookie == 0)
                {
                    IConnectionPoint ppCP = null;
                    IConnectionPointContainer connectionPointContainer = (IConnectionPointContainer)GetOcx();
                    Guid gUID = type.GUID;
                    connectionPointContainer.FindConnectionPoint(ref gUID, out ppCP);
                    ppCP.Advise(pEvents, out iCookie);
                    // The connection point is needed only to advise; its runtime wrapper is
                    // released right away, while the cookie keeps the connection.
                    Marshal.ReleaseComObject(ppCP);
                    // A zero cookie means the advise produced no connection, so the count stays as
                    // it was and the next subscription tries again.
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
        /// Under the same lock, disconnects only when this is the last subscription (count 1) and a
        /// cookie exists, then clears the cookie so the next Advise reconnects. The count is
        /// lowered on every call. Example: count 3 goes to 2 with no COM call; at 1 the sink is
        /// unadvised, the cookie becomes 0 and the count 0.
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
                    IConnectionPointContainer connectionPointContainer = (IConnectionPointContainer)GetOcx();
                    Guid gUID = type.GUID;
                    connectionPointContainer.FindConnectionPoint(ref gUID, out ppCP);
                    ppCP.Unadvise(iCookie);
                    Marshal.ReleaseComObject(ppCP);
                    iCookie = 0;
                }

                iRefCount--;
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Creates a CActivationContext, holds it across the base creation call and disposes it
        /// afterwards: in the finally block when creation throws, otherwise just before returning
        /// the new instance. If the CActivationContext constructor itself throws, nothing has been
        /// stored and nothing is disposed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override object CreateInstanceCore(Guid clsid)
        {
            CActivationContext cActivationContext = null;
            object result;
            CActivationContext cActivationContext2 = new CActivationContext();
            bool flag = false;
            try
            {
                cActivationContext = cActivationContext2;
                GC.KeepAlive(this);
                result = base.CreateInstanceCore(clsid);
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    cActivationContext?.Dispose();
                }
            }

            cActivationContext.Dispose();
            return result;
        }

        /// <summary>
        /// Messages 78 and 44 bypass AxHost's handling and go straight to the default window
        /// procedure; every other message takes the normal AxHost path.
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
