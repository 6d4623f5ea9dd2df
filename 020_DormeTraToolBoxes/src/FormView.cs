/*
 * Wraps an ActiveX control so that a Windows Forms host can call it and receive its events. Each
 * method and property fetches the live control through GetOcx, casts it to IFormView, ICmnVisual
 * or ICmnVisualUIHelper, throws InvalidActiveXStateException when nothing is there, and otherwise
 * forwards the call. Events come back through two sink objects, one per connection interface. The
 * event accessors keep delegate lists in fields of this class, and Advise and Unadvise keep one
 * connection cookie and one reference count per interface under a lock on this instance. Warning
 * 109 reports a new modifier that hides nothing, and many members here carry new.
 */
#pragma warning disable 109
namespace DormeTra.ToolBoxes {
    /// <summary>
    /// The two attributes let a forms designer list this control in its toolbox and show it on a
    /// design surface. The class implements ICmnVisual, ICmnVisualUIHelper and
    /// ICmnVisualUIHelperCallbackEvents, so code that only knows those interfaces can use it; every
    /// call made through them still reaches the ActiveX instance through GetOcx.
    /// </summary>
    [System.ComponentModel.ToolboxItem(true)]
    [System.ComponentModel.DesignTimeVisible(true)]
    public  class FormView : System.Windows.Forms.AxHost, ICmnVisual, ICmnVisualUIHelper, ICmnVisualUIHelperCallbackEvents
    {
        
        
        /// <summary>
        /// Connection cookie for IFormViewEvents. Zero means no sink is connected; Advise sets it
        /// when it connects, and Unadvise puts it back to zero when it disconnects.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int iCookieIFormViewEvents;
        
        /// <summary>
        /// Counts the subscriptions to IFormViewEvents that currently rely on the connection. Every
        /// add accessor of the five IFormView events raises it through Advise, and each effective
        /// removal lowers it through Unadvise.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        internal int iCookieIFormViewEventsRefCount;
        
        /// <summary>
        /// Sink handed to the connection point for IFormViewEvents. It is created once in the
        /// constructor and reused on every reconnect, and it reads the handler fields below through
        /// its parent reference.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal FormView.IFormViewEventsClass pIFormViewEventsClass;
        
        /// <summary>
        /// Connection cookie for ICmnVisualUIHelperCallback. It follows the same
        /// zero-means-disconnected rule as the IFormViewEvents cookie but is tracked on its own, so
        /// the two interfaces connect and disconnect independently.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int iCookieICmnVisualUIHelperCallback;
        
        /// <summary>
        /// Counts the subscriptions across all five UI helper callback events. The connection is
        /// dropped only when this count is 1 at the time of a removal.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int iCookieICmnVisualUIHelperCallbackRefCount;
        
        /// <summary>
        /// Sink for ICmnVisualUIHelperCallback, also built once in the constructor and shared by
        /// the five callback events.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal FormView.ICmnVisualUIHelperCallbackClass pICmnVisualUIHelperCallbackClass;
        
        /// <summary>
        /// Multicast delegate fields that hold the handlers for each event. The sink classes read
        /// them at fire time, so a handler added after connecting is still seen on the next event.
        /// All of them start null, which the Fire methods treat as having no subscribers.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal FormView.AddingCommandHandler pAddingCommandHandler;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal FormView.ClosingLibraryHandler pClosingLibraryHandler;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal FormView.SettingPageZonesHandler pSettingPageZonesHandler;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal FormView.ApplyingTemplateHandler pApplyingTemplateHandler;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal FormView.StartingWorkflowHandler pStartingWorkflowHandler;
        
        /// <summary>
        /// Handler lists for the callback events, whose delegate types are declared on
        /// ICmnVisualUIHelperCallbackEvents rather than on this class.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler pSetMessageStringHandler;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal ICmnVisualUIHelperCallbackEvents.SetHelpHandler pSetHelpHandler;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal ICmnVisualUIHelperCallbackEvents.SetToolTipHandler pSetToolTipHandler;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal ICmnVisualUIHelperCallbackEvents.EnterModalHandler pEnterModalHandler;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal ICmnVisualUIHelperCallbackEvents.LeaveModalHandler pLeaveModalHandler;
        
        /// <summary>
        /// The string passed to AxHost identifies the ActiveX class to create. The body sets no COM
        /// state; it only resets the fields and builds the two sink objects.
        /// </summary>
        public FormView() : 
                base("4C9BD1B8-FCAD-459E-B0C0-52945654337A") {
            // zz_broken is set to true only after every field is assigned, so despite its name
            // true means construction finished. If any step throws before that, the finally block
            // disposes the half-built control and the exception still propagates.
            bool zz_broken = false;
            try {
                this.iCookieIFormViewEvents = 0;
                this.iCookieIFormViewEventsRefCount = 0;
                this.pAddingCommandHandler = null;
                this.pClosingLibraryHandler = null;
                this.pSettingPageZonesHandler = null;
                this.pApplyingTemplateHandler = null;
                this.pStartingWorkflowHandler = null;
                // The sink is built here, before any event can be added, because every add
                // accessor passes it to Advise and would hand null to the connection point if it
                // were missing.
                this.pIFormViewEventsClass = new FormView.IFormViewEventsClass(this);
                this.iCookieICmnVisualUIHelperCallback = 0;
                this.iCookieICmnVisualUIHelperCallbackRefCount = 0;
                this.pSetMessageStringHandler = null;
                this.pSetHelpHandler = null;
                this.pSetToolTipHandler = null;
                this.pEnterModalHandler = null;
                this.pLeaveModalHandler = null;
                // The second sink is built last, so by the time it exists both cookie and count
                // pairs are already zero.
                this.pICmnVisualUIHelperCallbackClass = new FormView.ICmnVisualUIHelperCallbackClass(this);
                zz_broken = true;
            }
            finally {
                // This runs only when an exception left the flag false, so that a failed
                // constructor does not leave the AxHost base holding resources.
                if ((zz_broken == false)) {
                    this.Dispose(true);
                }
            }
        }
        
        /// <summary>
        /// The value is hidden from designer serialization, so it is read from and written to the
        /// running control and is never saved into the form's code. The DispId ties the property to
        /// a fixed dispatch member of the control.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.Runtime.InteropServices.DispId(-519)]
        [System.ComponentModel.Bindable(System.ComponentModel.BindableSupport.Yes)]
        public bool BorderVisible {
            // The bool crosses to the control as a one-byte unsigned value in both directions,
            // because the getter and setter carry the same U1 marshaling.
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get {
                // GetOcx returns the underlying ActiveX object, which is null when the control has
                // not been created yet or has already been torn down, so the null check turns that
                // state into a named exception instead of a NullReferenceException.
                DormeTra.ToolBoxes.IFormView pValue = ((DormeTra.ToolBoxes.IFormView)(this.GetOcx()));
                if ((pValue == null)) {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BorderVisible", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                bool RetVal = pValue.BorderVisible;
                // KeepAlive holds this wrapper reachable until the COM call has returned, so it
                // cannot be finalized while the control is still inside the call. Every forwarding
                // member below ends the same way.
                System.GC.KeepAlive(this);
                return RetVal;
            }
            // The setter follows the same pattern as the getter: the null control check runs
            // first, then the write goes straight to the control, and nothing is cached on the
            // managed side.
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set {
                DormeTra.ToolBoxes.IFormView pValue = ((DormeTra.ToolBoxes.IFormView)(this.GetOcx()));
                if ((pValue == null)) {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BorderVisible", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                pValue.BorderVisible = value;
                System.GC.KeepAlive(this);
            }
        }
        
        /// <summary>
        /// Binds a document object to the control. The argument passes through
        /// IFormViewConvertInParameter.ObjectToObject before it reaches IFormView.Attach.
        /// </summary>
        public new void Attach(object Document) {
            DormeTra.ToolBoxes.IFormView pValue = ((DormeTra.ToolBoxes.IFormView)(this.GetOcx()));
            if ((pValue == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Attach", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // The conversion result, not the caller's object itself, is what the control receives.
            pValue.Attach(IFormViewConvertInParameter.ObjectToObject(Document));
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Undoes Attach on the control. It takes no argument, so the control decides what is
        /// released.
        /// </summary>
        public new void Detach() {
            DormeTra.ToolBoxes.IFormView pValue = ((DormeTra.ToolBoxes.IFormView)(this.GetOcx()));
            if ((pValue == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Detach", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pValue.Detach();
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Same forwarding as Attach, but for an engine object, which also passes through
        /// IFormViewConvertInParameter.ObjectToObject first.
        /// </summary>
        public new void AttachEngine(object Engine) {
            DormeTra.ToolBoxes.IFormView pValue = ((DormeTra.ToolBoxes.IFormView)(this.GetOcx()));
            if ((pValue == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AttachEngine", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pValue.AttachEngine(IFormViewConvertInParameter.ObjectToObject(Engine));
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Counterpart of AttachEngine. It has the same null control check and takes no arguments.
        /// </summary>
        public new void DetachEngine() {
            DormeTra.ToolBoxes.IFormView pValue = ((DormeTra.ToolBoxes.IFormView)(this.GetOcx()));
            if ((pValue == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DetachEngine", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pValue.DetachEngine();
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        /// This numeric-ID overload goes through ICmnVisualUIHelper, takes the flags in Enabled,
        /// Checked order, and passes them as ref, so the control can read them as well as write
        /// them.
        /// </summary>
        public virtual new void GetCommandState(int CommandID, ref bool Enabled, ref bool Checked) {
            DormeTra.ToolBoxes.ICmnVisualUIHelper pValue = ((DormeTra.ToolBoxes.ICmnVisualUIHelper)(this.GetOcx()));
            if ((pValue == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetCommandState", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pValue.GetCommandState(CommandID, ref Enabled, ref Checked);
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        /// This enum overload goes through IFormView and takes the flags in Checked, Enabled order,
        /// the reverse of the int overload. Callers that switch between the two overloads must swap
        /// their arguments.
        /// </summary>
        public new void GetCommandState(DormeTra.ToolBoxes.FORMVIEWCOMMAND Command, ref bool Checked, ref bool Enabled) {
            DormeTra.ToolBoxes.IFormView pValue = ((DormeTra.ToolBoxes.IFormView)(this.GetOcx()));
            if ((pValue == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetCommandState", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // The caller's ref variables are passed as out, so whatever they held on entry is
            // overwritten by the control.
            pValue.GetCommandState(Command, out Checked, out Enabled);
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Runs a command chosen by numeric ID through the UI helper interface. Both ExecuteCommand
        /// overloads share a name but reach different COM interfaces.
        /// </summary>
        public virtual new void ExecuteCommand(int CommandID) {
            DormeTra.ToolBoxes.ICmnVisualUIHelper pValue = ((DormeTra.ToolBoxes.ICmnVisualUIHelper)(this.GetOcx()));
            if ((pValue == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ExecuteCommand", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pValue.ExecuteCommand(CommandID);
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        /// The enum-typed overload is routed through IFormView instead.
        /// </summary>
        public new void ExecuteCommand(DormeTra.ToolBoxes.FORMVIEWCOMMAND Command) {
            DormeTra.ToolBoxes.IFormView pValue = ((DormeTra.ToolBoxes.IFormView)(this.GetOcx()));
            if ((pValue == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ExecuteCommand", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pValue.ExecuteCommand(Command);
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Selection is exposed as a raw IntPtr from dispatch member 26 and is hidden from designer
        /// serialization. The wrapper neither owns nor frees whatever the pointer refers to; it
        /// hands the value through unchanged.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.Runtime.InteropServices.DispId(26)]
        public new System.IntPtr Selection {
            get {
                DormeTra.ToolBoxes.IFormView pValue = ((DormeTra.ToolBoxes.IFormView)(this.GetOcx()));
                if ((pValue == null)) {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Selection", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                System.IntPtr RetVal = pValue.Selection;
                System.GC.KeepAlive(this);
                return RetVal;
            }
            set {
                DormeTra.ToolBoxes.IFormView pValue = ((DormeTra.ToolBoxes.IFormView)(this.GetOcx()));
                if ((pValue == null)) {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Selection", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                pValue.Selection = value;
                System.GC.KeepAlive(this);
            }
        }
        
        /// <summary>
        /// Attaches an object through ICmnVisual. The argument first goes through
        /// ICmnVisualConvertInParameter.ObjectToObject, not the IFormView converter used by Attach.
        /// </summary>
        public virtual new void Int_Attach(object IproObject) {
            DormeTra.ToolBoxes.ICmnVisual pValue = ((DormeTra.ToolBoxes.ICmnVisual)(this.GetOcx()));
            if ((pValue == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Int_Attach", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // Only the converted value reaches the control.
            pValue.Int_Attach(ICmnVisualConvertInParameter.ObjectToObject(IproObject));
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Counterpart of Int_Attach on the same ICmnVisual interface.
        /// </summary>
        public virtual new void Int_Detach() {
            DormeTra.ToolBoxes.ICmnVisual pValue = ((DormeTra.ToolBoxes.ICmnVisual)(this.GetOcx()));
            if ((pValue == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Int_Detach", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pValue.Int_Detach();
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Returns whatever IntPtr the control gives for the command ID. It is not wrapped in any
        /// managed type here.
        /// </summary>
        public virtual new System.IntPtr GetMenu(int CommandID) {
            DormeTra.ToolBoxes.ICmnVisualUIHelper pValue = ((DormeTra.ToolBoxes.ICmnVisualUIHelper)(this.GetOcx()));
            if ((pValue == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetMenu", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.IntPtr RetVal = pValue.GetMenu(CommandID);
            System.GC.KeepAlive(this);
            return RetVal;
        }
        
        /// <summary>
        /// The string comes back from the control through COM marshaling. No empty-string or null
        /// substitution is applied before it is returned.
        /// </summary>
        public virtual new string GetMenuString(int CommandID) {
            DormeTra.ToolBoxes.ICmnVisualUIHelper pValue = ((DormeTra.ToolBoxes.ICmnVisualUIHelper)(this.GetOcx()));
            if ((pValue == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetMenuString", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string RetVal = pValue.GetMenuString(CommandID);
            System.GC.KeepAlive(this);
            return RetVal;
        }
        
        /// <summary>
        /// Same shape as GetMenuString, but it asks the UI helper for the command's message text.
        /// </summary>
        public virtual new string GetMessageString(int CommandID) {
            DormeTra.ToolBoxes.ICmnVisualUIHelper pValue = ((DormeTra.ToolBoxes.ICmnVisualUIHelper)(this.GetOcx()));
            if ((pValue == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetMessageString", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string RetVal = pValue.GetMessageString(CommandID);
            System.GC.KeepAlive(this);
            return RetVal;
        }
        
        /// <summary>
        /// Passes the numeric language identifier straight through with no range check on this
        /// side.
        /// </summary>
        public virtual new void SetUILang(int lID) {
            DormeTra.ToolBoxes.ICmnVisualUIHelper pValue = ((DormeTra.ToolBoxes.ICmnVisualUIHelper)(this.GetOcx()));
            if ((pValue == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetUILang", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pValue.SetUILang(lID);
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Pairs a command ID with a help ID on the control. Both values are forwarded unchecked.
        /// </summary>
        public virtual new void SetCommandHelpID(int CommandID, int HelpID) {
            DormeTra.ToolBoxes.ICmnVisualUIHelper pValue = ((DormeTra.ToolBoxes.ICmnVisualUIHelper)(this.GetOcx()));
            if ((pValue == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCommandHelpID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pValue.SetCommandHelpID(CommandID, HelpID);
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Sets a help ID for the control as a whole, in contrast to the per-command
        /// SetCommandHelpID.
        /// </summary>
        public virtual new void SetHelpID(int HelpID) {
            DormeTra.ToolBoxes.ICmnVisualUIHelper pValue = ((DormeTra.ToolBoxes.ICmnVisualUIHelper)(this.GetOcx()));
            if ((pValue == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetHelpID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            pValue.SetHelpID(HelpID);
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Cancel is passed by reference so subscribers can veto the command. All subscribers share
        /// one variable, as the Fire methods show.
        /// </summary>
        public delegate void AddingCommandHandler(
                        DormeTra.ToolBoxes.FORMVIEWCOMMAND Command, 
                        ref bool Cancel);
        
        /// <summary>
        /// Adding a handler both appends it to the delegate list and requests the shared
        /// IFormViewEvents connection. The first subscription to any of the five IFormView events
        /// opens the connection, and later ones only raise the count.
        /// </summary>
        public event FormView.AddingCommandHandler OnAddingCommand {
            add {
                // Delegate.Combine returns a new list. Adding the same handler twice puts it in
                // the list twice, and it then runs twice per event.
                this.pAddingCommandHandler = ((FormView.AddingCommandHandler)(System.Delegate.Combine(this.pAddingCommandHandler, value)));
                // Advise runs on every add, so the count grows by one per add, including a
                // duplicate add of the same handler.
                this.Advise(typeof(IFormViewEvents), ref this.iCookieIFormViewEvents, ref this.iCookieIFormViewEventsRefCount, this.pIFormViewEventsClass);
            }
            remove {
                // previous is kept so that a removal that changes nothing, such as removing a
                // handler that was never added, can be detected by reference comparison.
                FormView.AddingCommandHandler previous = this.pAddingCommandHandler;
                this.pAddingCommandHandler = ((FormView.AddingCommandHandler)(System.Delegate.Remove(this.pAddingCommandHandler, value)));
                // Removal lowers the shared count only if the handler was in the list.
                if (!object.ReferenceEquals(previous, this.pAddingCommandHandler))
                    this.Unadvise(typeof(IFormViewEvents), ref this.iCookieIFormViewEvents, ref this.iCookieIFormViewEventsRefCount);
            }
        }
        
        /// <summary>
        /// UniqueID is a raw pointer-sized value handed over by the control. Setting Cancel asks
        /// the control to keep the library open.
        /// </summary>
        public delegate void ClosingLibraryHandler(
                        System.IntPtr UniqueID, 
                        ref bool Cancel);
        
        /// <summary>
        /// Shares the IFormViewEvents cookie and count with the other four IFormView events.
        /// Removing this handler can therefore close the connection only when no other subscription
        /// on that interface is left.
        /// </summary>
        public event FormView.ClosingLibraryHandler OnClosingLibrary {
            add {
                this.pClosingLibraryHandler = ((FormView.ClosingLibraryHandler)(System.Delegate.Combine(this.pClosingLibraryHandler, value)));
                this.Advise(typeof(IFormViewEvents), ref this.iCookieIFormViewEvents, ref this.iCookieIFormViewEventsRefCount, this.pIFormViewEventsClass);
            }
            remove {
                FormView.ClosingLibraryHandler previous = this.pClosingLibraryHandler;
                this.pClosingLibraryHandler = ((FormView.ClosingLibraryHandler)(System.Delegate.Remove(this.pClosingLibraryHandler, value)));
                if (!object.ReferenceEquals(previous, this.pClosingLibraryHandler))
                    this.Unadvise(typeof(IFormViewEvents), ref this.iCookieIFormViewEvents, ref this.iCookieIFormViewEventsRefCount);
            }
        }
        
        /// <summary>
        /// PageUniqueID is an int here, while the library event uses an IntPtr identifier.
        /// </summary>
        public delegate void SettingPageZonesHandler(
                        int PageUniqueID, 
                        ref bool Cancel);
        
        public event FormView.SettingPageZonesHandler OnSettingPageZones {
            add {
                this.pSettingPageZonesHandler = ((FormView.SettingPageZonesHandler)(System.Delegate.Combine(this.pSettingPageZonesHandler, value)));
                this.Advise(typeof(IFormViewEvents), ref this.iCookieIFormViewEvents, ref this.iCookieIFormViewEventsRefCount, this.pIFormViewEventsClass);
            }
            remove {
                FormView.SettingPageZonesHandler previous = this.pSettingPageZonesHandler;
                this.pSettingPageZonesHandler = ((FormView.SettingPageZonesHandler)(System.Delegate.Remove(this.pSettingPageZonesHandler, value)));
                if (!object.ReferenceEquals(previous, this.pSettingPageZonesHandler))
                    this.Unadvise(typeof(IFormViewEvents), ref this.iCookieIFormViewEvents, ref this.iCookieIFormViewEventsRefCount);
            }
        }
        
        /// <summary>
        /// This has the same signature as SettingPageZonesHandler but is a distinct delegate type,
        /// so handlers cannot be shared between the two events without a conversion.
        /// </summary>
        public delegate void ApplyingTemplateHandler(
                        int PageUniqueID, 
                        ref bool Cancel);
        
        public event FormView.ApplyingTemplateHandler OnApplyingTemplate {
            add {
                this.pApplyingTemplateHandler = ((FormView.ApplyingTemplateHandler)(System.Delegate.Combine(this.pApplyingTemplateHandler, value)));
                this.Advise(typeof(IFormViewEvents), ref this.iCookieIFormViewEvents, ref this.iCookieIFormViewEventsRefCount, this.pIFormViewEventsClass);
            }
            remove {
                FormView.ApplyingTemplateHandler previous = this.pApplyingTemplateHandler;
                this.pApplyingTemplateHandler = ((FormView.ApplyingTemplateHandler)(System.Delegate.Remove(this.pApplyingTemplateHandler, value)));
                if (!object.ReferenceEquals(previous, this.pApplyingTemplateHandler))
                    this.Unadvise(typeof(IFormViewEvents), ref this.iCookieIFormViewEvents, ref this.iCookieIFormViewEventsRefCount);
            }
        }
        
        /// <summary>
        /// Besides the usual Cancel, SkipDefault lets a subscriber report through its ref value
        /// that it has handled the workflow itself. PageIDs is an array shared by every subscriber
        /// in the list.
        /// </summary>
        public delegate void StartingWorkflowHandler(
                        object WFHandler, 
                        int[] PageIDs, 
                        ref bool SkipDefault, 
                        ref bool Cancel);
        
        /// <summary>
        /// Uses the same add and remove pattern as the other IFormView events and the same shared
        /// cookie.
        /// </summary>
        public event FormView.StartingWorkflowHandler OnStartingWorkflow {
            add {
                this.pStartingWorkflowHandler = ((FormView.StartingWorkflowHandler)(System.Delegate.Combine(this.pStartingWorkflowHandler, value)));
                this.Advise(typeof(IFormViewEvents), ref this.iCookieIFormViewEvents, ref this.iCookieIFormViewEventsRefCount, this.pIFormViewEventsClass);
            }
            remove {
                FormView.StartingWorkflowHandler previous = this.pStartingWorkflowHandler;
                this.pStartingWorkflowHandler = ((FormView.StartingWorkflowHandler)(System.Delegate.Remove(this.pStartingWorkflowHandler, value)));
                if (!object.ReferenceEquals(previous, this.pStartingWorkflowHandler))
                    this.Unadvise(typeof(IFormViewEvents), ref this.iCookieIFormViewEvents, ref this.iCookieIFormViewEventsRefCount);
            }
        }
        
        /// <summary>
        /// The five callback events are virtual and implement ICmnVisualUIHelperCallbackEvents.
        /// Their add and remove logic works on the ICmnVisualUIHelperCallback cookie and count, not
        /// on the IFormView ones.
        /// </summary>
        public virtual event ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler OnSetMessageString {
            add {
                this.pSetMessageStringHandler = ((ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler)(System.Delegate.Combine(this.pSetMessageStringHandler, value)));
                // The first add across OnSetMessageString, OnSetHelp, OnSetToolTip, OnEnterModal
                // and OnLeaveModal connects the callback sink. For example, adding one SetHelp and
                // one SetToolTip handler leaves a single connection with a count of 2.
                this.Advise(typeof(ICmnVisualUIHelperCallback), ref this.iCookieICmnVisualUIHelperCallback, ref this.iCookieICmnVisualUIHelperCallbackRefCount, this.pICmnVisualUIHelperCallbackClass);
            }
            remove {
                ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler previous = this.pSetMessageStringHandler;
                this.pSetMessageStringHandler = ((ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler)(System.Delegate.Remove(this.pSetMessageStringHandler, value)));
                if (!object.ReferenceEquals(previous, this.pSetMessageStringHandler))
                    this.Unadvise(typeof(ICmnVisualUIHelperCallback), ref this.iCookieICmnVisualUIHelperCallback, ref this.iCookieICmnVisualUIHelperCallbackRefCount);
            }
        }
        
        /// <summary>
        /// Uses the same counted connection as OnSetMessageString, so removing this handler only
        /// disconnects when it holds the last subscription.
        /// </summary>
        public virtual event ICmnVisualUIHelperCallbackEvents.SetHelpHandler OnSetHelp {
            add {
                this.pSetHelpHandler = ((ICmnVisualUIHelperCallbackEvents.SetHelpHandler)(System.Delegate.Combine(this.pSetHelpHandler, value)));
                this.Advise(typeof(ICmnVisualUIHelperCallback), ref this.iCookieICmnVisualUIHelperCallback, ref this.iCookieICmnVisualUIHelperCallbackRefCount, this.pICmnVisualUIHelperCallbackClass);
            }
            remove {
                ICmnVisualUIHelperCallbackEvents.SetHelpHandler previous = this.pSetHelpHandler;
                this.pSetHelpHandler = ((ICmnVisualUIHelperCallbackEvents.SetHelpHandler)(System.Delegate.Remove(this.pSetHelpHandler, value)));
                if (!object.ReferenceEquals(previous, this.pSetHelpHandler))
                    this.Unadvise(typeof(ICmnVisualUIHelperCallback), ref this.iCookieICmnVisualUIHelperCallback, ref this.iCookieICmnVisualUIHelperCallbackRefCount);
            }
        }
        
        /// <summary>
        /// Subscribers receive the tooltip text by reference and can replace it. The sink hands the
        /// last written value back to the control.
        /// </summary>
        public virtual event ICmnVisualUIHelperCallbackEvents.SetToolTipHandler OnSetToolTip {
            add {
                this.pSetToolTipHandler = ((ICmnVisualUIHelperCallbackEvents.SetToolTipHandler)(System.Delegate.Combine(this.pSetToolTipHandler, value)));
                this.Advise(typeof(ICmnVisualUIHelperCallback), ref this.iCookieICmnVisualUIHelperCallback, ref this.iCookieICmnVisualUIHelperCallbackRefCount, this.pICmnVisualUIHelperCallbackClass);
            }
            remove {
                ICmnVisualUIHelperCallbackEvents.SetToolTipHandler previous = this.pSetToolTipHandler;
                this.pSetToolTipHandler = ((ICmnVisualUIHelperCallbackEvents.SetToolTipHandler)(System.Delegate.Remove(this.pSetToolTipHandler, value)));
                if (!object.ReferenceEquals(previous, this.pSetToolTipHandler))
                    this.Unadvise(typeof(ICmnVisualUIHelperCallback), ref this.iCookieICmnVisualUIHelperCallback, ref this.iCookieICmnVisualUIHelperCallbackRefCount);
            }
        }
        
        /// <summary>
        /// Cancel by reference lets a subscriber refuse to enter the modal state.
        /// </summary>
        public virtual event ICmnVisualUIHelperCallbackEvents.EnterModalHandler OnEnterModal {
            add {
                this.pEnterModalHandler = ((ICmnVisualUIHelperCallbackEvents.EnterModalHandler)(System.Delegate.Combine(this.pEnterModalHandler, value)));
                this.Advise(typeof(ICmnVisualUIHelperCallback), ref this.iCookieICmnVisualUIHelperCallback, ref this.iCookieICmnVisualUIHelperCallbackRefCount, this.pICmnVisualUIHelperCallbackClass);
            }
            remove {
                ICmnVisualUIHelperCallbackEvents.EnterModalHandler previous = this.pEnterModalHandler;
                this.pEnterModalHandler = ((ICmnVisualUIHelperCallbackEvents.EnterModalHandler)(System.Delegate.Remove(this.pEnterModalHandler, value)));
                if (!object.ReferenceEquals(previous, this.pEnterModalHandler))
                    this.Unadvise(typeof(ICmnVisualUIHelperCallback), ref this.iCookieICmnVisualUIHelperCallback, ref this.iCookieICmnVisualUIHelperCallbackRefCount);
            }
        }
        
        /// <summary>
        /// Last of the five callback events. It shares their cookie and reference count.
        /// </summary>
        public virtual event ICmnVisualUIHelperCallbackEvents.LeaveModalHandler OnLeaveModal {
            add {
                this.pLeaveModalHandler = ((ICmnVisualUIHelperCallbackEvents.LeaveModalHandler)(System.Delegate.Combine(this.pLeaveModalHandler, value)));
                this.Advise(typeof(ICmnVisualUIHelperCallback), ref this.iCookieICmnVisualUIHelperCallback, ref this.iCookieICmnVisualUIHelperCallbackRefCount, this.pICmnVisualUIHelperCallbackClass);
            }
            remove {
                ICmnVisualUIHelperCallbackEvents.LeaveModalHandler previous = this.pLeaveModalHandler;
                this.pLeaveModalHandler = ((ICmnVisualUIHelperCallbackEvents.LeaveModalHandler)(System.Delegate.Remove(this.pLeaveModalHandler, value)));
                if (!object.ReferenceEquals(previous, this.pLeaveModalHandler))
                    this.Unadvise(typeof(ICmnVisualUIHelperCallback), ref this.iCookieICmnVisualUIHelperCallback, ref this.iCookieICmnVisualUIHelperCallbackRefCount);
            }
        }
        
        /// <summary>
        /// Connects a sink to the control's connection point for the interface whose GUID comes
        /// from type, or just counts one more user if a connection already exists. The ref
        /// parameters are the caller's field pair, so one method serves both interfaces.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        internal void Advise(System.Type type, ref int iCookie, ref int iRefCount, object pEvents) {
            // The lock is taken on this instance, the same object Unadvise locks, so the check of
            // the cookie and the change of the count happen as one step even when subscriptions
            // change on several threads.
            System.Threading.Monitor.Enter(this);
            try {
                // Only a zero cookie triggers a real connection. Example: the first add finds the
                // cookie at 0, connects, receives a nonzero cookie and sets the count to 1; a
                // second add takes the else branch and raises the count to 2.
                if ((iCookie == 0)) {
                    System.Runtime.InteropServices.ComTypes.IConnectionPoint cp = null;
                    System.Runtime.InteropServices.ComTypes.IConnectionPointContainer cpc = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(this.GetOcx()));
                    System.Guid tmp = type.GUID;
                    cpc.FindConnectionPoint(ref tmp, out cp);
                    // The connection point writes the new cookie straight into the caller's field
                    // through the ref parameter.
                    cp.Advise(pEvents, out iCookie);
                    // The connection point object is released at once because only the cookie is
                    // needed to disconnect later, and Unadvise looks the point up again.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(cp);
                    // A zero cookie from the connection point leaves the count unchanged, so a
                    // later add tries to connect again instead of counting a link that does not
                    // exist.
                    if ((iCookie != 0)) {
                        iRefCount = (iRefCount + 1);
                    }
                }
                else {
                    // An existing connection is reused, and only the number of subscriptions that
                    // depend on it grows.
                    iRefCount = (iRefCount + 1);
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Reverses one Advise for the given interface. It disconnects only when the last counted
        /// subscription goes away.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        internal void Unadvise(System.Type type, ref int iCookie, ref int iRefCount) {
            System.Threading.Monitor.Enter(this);
            try {
                // The cookie must be set and the count must be exactly 1. Example: with a count of
                // 2, removal only lowers it to 1; the next removal finds 1, disconnects, clears
                // the cookie, and the count ends at 0.
                if (((iCookie != 0) 
                            && (iRefCount == 1))) {
                    System.Runtime.InteropServices.ComTypes.IConnectionPoint cp = null;
                    System.Runtime.InteropServices.ComTypes.IConnectionPointContainer cpc = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(this.GetOcx()));
                    System.Guid tmp = type.GUID;
                    cpc.FindConnectionPoint(ref tmp, out cp);
                    cp.Unadvise(iCookie);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(cp);
                    // Clearing the cookie lets the next Advise see zero and open a fresh
                    // connection with the same sink object.
                    iCookie = 0;
                }
                // Called once for every event removal that took a handler out; removing a handler
                // that was never added does not reach this.
                iRefCount = (iRefCount - 1);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Creates the underlying COM object while a CActivationContext instance is held, and
        /// disposes that instance afterwards on both the success path and the failure path.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        protected override object CreateInstanceCore(System.Guid clsid) {
            CActivationContext ctx = default(CActivationContext);
            object RetVal;
            // ctx is assigned inside the try, so if base creation throws, the finally block still
            // has the instance to dispose.
            CActivationContext tmp = new CActivationContext();
            bool releaseTmp = false;
            try {
                ctx = tmp;
                System.GC.KeepAlive(this);
                RetVal = base.CreateInstanceCore(clsid);
                releaseTmp = true;
            }
            finally {
                // releaseTmp stays false only when base.CreateInstanceCore threw. In that case the
                // context is disposed here and the exception propagates; otherwise the single
                // Dispose after the finally block runs instead, so the context is disposed exactly
                // once.
                if ((releaseTmp == false)) {
                    ((System.IDisposable)(ctx)).Dispose();
                }
            }
            ((System.IDisposable)(ctx)).Dispose();
            return RetVal;
        }
        
        /// <summary>
        /// Messages 44 and 78 go straight to DefWndProc and bypass AxHost's own WndProc handling.
        /// Every other message takes the normal base path.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void WndProc(ref System.Windows.Forms.Message m) {
            switch (m.Msg) {
                // Both numeric message codes share one case body, so neither reaches base.WndProc.
                case 44:
                case 78:
                    {
                        this.DefWndProc(ref m);
                        break;
                    }
                default:
                    {
                        base.WndProc(ref m);
                        break;
                    }
            }
            return;
        }
        
        /// <summary>
        /// Sink handed to the IFormViewEvents connection point. The control calls its Fire methods,
        /// and each one fans the call out to the handler list stored on the parent FormView.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        internal class IFormViewEventsClass : CEventClass, IFormViewEvents {
            
            /// <summary>
            /// Back-reference to the owning control. Handlers are read from the parent at fire time
            /// rather than copied into the sink, so adds and removes take effect without
            /// reconnecting.
            /// </summary>
            public FormView pParent;
            
            public IFormViewEventsClass(FormView pparent) {
                this.pParent = pparent;
            }
            
            /// <summary>
            /// Each Fire method takes a snapshot of the handler list with GetInvocationList and
            /// calls the entries one by one. A handler removed while the event is firing still runs
            /// in the current pass.
            /// </summary>
            public virtual void FireAddingCommand(FORMVIEWCOMMAND Command, ref bool Cancel) {
                if ((this.pParent.pAddingCommandHandler != null)) {
                    // The null check above means an event with no subscribers simply returns. The
                    // control still sees Cancel unchanged.
                    System.Delegate[] mds = this.pParent.pAddingCommandHandler.GetInvocationList();
                    for (int i = 0; (i < mds.Length); i = (i + 1)) {
                        System.Delegate md = mds[i];
                        if ((md != null)) {
                            // Each handler's exceptions are caught and dropped, so one failing
                            // subscriber neither stops later ones nor sends an exception back to
                            // the COM caller. Cancel is one shared variable: if the first handler
                            // sets it to true, the second sees true and may set it back to false,
                            // and the last value written is what the control gets.
                            try {
                                ((FormView.AddingCommandHandler)(md))(Command, ref Cancel);
                            }
                            catch {
                            }
                        }
                    }
                }
                System.GC.KeepAlive(this);
            }
            
            /// <summary>
            /// Same fan-out as FireAddingCommand. UniqueID goes to every handler unchanged, and
            /// they all share the Cancel flag.
            /// </summary>
            public virtual void FireClosingLibrary(System.IntPtr UniqueID, ref bool Cancel) {
                if ((this.pParent.pClosingLibraryHandler != null)) {
                    System.Delegate[] mds = this.pParent.pClosingLibraryHandler.GetInvocationList();
                    for (int i = 0; (i < mds.Length); i = (i + 1)) {
                        System.Delegate md = mds[i];
                        if ((md != null)) {
                            try {
                                ((FormView.ClosingLibraryHandler)(md))(UniqueID, ref Cancel);
                            }
                            catch {
                            }
                        }
                    }
                }
                System.GC.KeepAlive(this);
            }
            
            /// <summary>
            /// Same fan-out. The last handler that writes Cancel decides the value returned to the
            /// control.
            /// </summary>
            public virtual void FireSettingPageZones(int PageUniqueID, ref bool Cancel) {
                if ((this.pParent.pSettingPageZonesHandler != null)) {
                    System.Delegate[] mds = this.pParent.pSettingPageZonesHandler.GetInvocationList();
                    for (int i = 0; (i < mds.Length); i = (i + 1)) {
                        System.Delegate md = mds[i];
                        if ((md != null)) {
                            try {
                                ((FormView.SettingPageZonesHandler)(md))(PageUniqueID, ref Cancel);
                            }
                            catch {
                            }
                        }
                    }
                }
                System.GC.KeepAlive(this);
            }
            
            /// <summary>
            /// Same fan-out pattern as FireSettingPageZones, applied to the template handlers.
            /// </summary>
            public virtual void FireApplyingTemplate(int PageUniqueID, ref bool Cancel) {
                if ((this.pParent.pApplyingTemplateHandler != null)) {
                    System.Delegate[] mds = this.pParent.pApplyingTemplateHandler.GetInvocationList();
                    for (int i = 0; (i < mds.Length); i = (i + 1)) {
                        System.Delegate md = mds[i];
                        if ((md != null)) {
                            try {
                                ((FormView.ApplyingTemplateHandler)(md))(PageUniqueID, ref Cancel);
                            }
                            catch {
                            }
                        }
                    }
                }
                System.GC.KeepAlive(this);
            }
            
            /// <summary>
            /// Each handler receives WFHandler after CEventClass.AddRef and
            /// IFormViewEventsConvertOutParameter.ObjectToObject. PageIDs, SkipDefault and Cancel
            /// are shared by all handlers, so later handlers see earlier handlers' writes.
            /// </summary>
            public virtual void FireStartingWorkflow(object WFHandler, int[] PageIDs, ref bool SkipDefault, ref bool Cancel) {
                if ((this.pParent.pStartingWorkflowHandler != null)) {
                    System.Delegate[] mds = this.pParent.pStartingWorkflowHandler.GetInvocationList();
                    for (int i = 0; (i < mds.Length); i = (i + 1)) {
                        System.Delegate md = mds[i];
                        if ((md != null)) {
                            try {
                                ((FormView.StartingWorkflowHandler)(md))(IFormViewEventsConvertOutParameter.ObjectToObject(CEventClass.AddRef(WFHandler)), PageIDs, ref SkipDefault, ref Cancel);
                            }
                            catch {
                            }
                        }
                    }
                }
                // CEventClass.Release runs once after the loop. It also runs when no handler is
                // attached, because it sits outside the null check.
                CEventClass.Release(WFHandler);
                System.GC.KeepAlive(this);
            }
        }
        
        /// <summary>
        /// Sink for ICmnVisualUIHelperCallback. It follows the same snapshot, call-each-handler and
        /// swallow-exceptions pattern as IFormViewEventsClass, reading the parent's five callback
        /// handler fields.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        internal class ICmnVisualUIHelperCallbackClass : CEventClass, ICmnVisualUIHelperCallback {
            
            public FormView pParent;
            
            public ICmnVisualUIHelperCallbackClass(FormView pparent) {
                this.pParent = pparent;
            }
            
            /// <summary>
            /// Every subscriber receives the same message string. No handler can change what the
            /// others see, because the string is passed by value.
            /// </summary>
            public virtual void FireSetMessageString(string MessageString) {
                if ((this.pParent.pSetMessageStringHandler != null)) {
                    System.Delegate[] mds = this.pParent.pSetMessageStringHandler.GetInvocationList();
                    for (int i = 0; (i < mds.Length); i = (i + 1)) {
                        System.Delegate md = mds[i];
                        if ((md != null)) {
                            try {
                                ((ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler)(md))(MessageString);
                            }
                            catch {
                            }
                        }
                    }
                }
                System.GC.KeepAlive(this);
            }
            
            /// <summary>
            /// Delivers the help ID to each subscriber in list order.
            /// </summary>
            public virtual void FireSetHelp(int ID) {
                if ((this.pParent.pSetHelpHandler != null)) {
                    System.Delegate[] mds = this.pParent.pSetHelpHandler.GetInvocationList();
                    for (int i = 0; (i < mds.Length); i = (i + 1)) {
                        System.Delegate md = mds[i];
                        if ((md != null)) {
                            try {
                                ((ICmnVisualUIHelperCallbackEvents.SetHelpHandler)(md))(ID);
                            }
                            catch {
                            }
                        }
                    }
                }
                System.GC.KeepAlive(this);
            }
            
            /// <summary>
            /// ToolTip is shared by reference across handlers. For example, if the first handler
            /// sets it to a value and the second leaves it alone, the control receives the first
            /// handler's value.
            /// </summary>
            public virtual void FireSetToolTip(int ID, ref string ToolTip) {
                if ((this.pParent.pSetToolTipHandler != null)) {
                    System.Delegate[] mds = this.pParent.pSetToolTipHandler.GetInvocationList();
                    for (int i = 0; (i < mds.Length); i = (i + 1)) {
                        System.Delegate md = mds[i];
                        if ((md != null)) {
                            try {
                                ((ICmnVisualUIHelperCallbackEvents.SetToolTipHandler)(md))(ID, ref ToolTip);
                            }
                            catch {
                            }
                        }
                    }
                }
                System.GC.KeepAlive(this);
            }
            
            /// <summary>
            /// Any subscriber can set Cancel. A later subscriber can also clear it again before the
            /// value returns to the control.
            /// </summary>
            public virtual void FireEnterModal(ref bool Cancel) {
                if ((this.pParent.pEnterModalHandler != null)) {
                    System.Delegate[] mds = this.pParent.pEnterModalHandler.GetInvocationList();
                    for (int i = 0; (i < mds.Length); i = (i + 1)) {
                        System.Delegate md = mds[i];
                        if ((md != null)) {
                            try {
                                ((ICmnVisualUIHelperCallbackEvents.EnterModalHandler)(md))(ref Cancel);
                            }
                            catch {
                            }
                        }
                    }
                }
                System.GC.KeepAlive(this);
            }
            
            /// <summary>
            /// Has no arguments or results. It only notifies each subscriber, and exceptions from
            /// each handler are still swallowed.
            /// </summary>
            public virtual void FireLeaveModal() {
                if ((this.pParent.pLeaveModalHandler != null)) {
                    System.Delegate[] mds = this.pParent.pLeaveModalHandler.GetInvocationList();
                    for (int i = 0; (i < mds.Length); i = (i + 1)) {
                        System.Delegate md = mds[i];
                        if ((md != null)) {
                            try {
                                ((ICmnVisualUIHelperCallbackEvents.LeaveModalHandler)(md))();
                            }
                            catch {
                            }
                        }
                    }
                }
                System.GC.KeepAlive(this);
            }
        }
    }
}
