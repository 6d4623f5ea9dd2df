/*
 * Hosts an ActiveX workflow bar control in Windows Forms and exposes its methods, properties and
 * events to .NET code. Each public method or property fetches the live COM object through GetOcx,
 * casts it to the interface that declares the member, and forwards the call. Event subscriptions
 * work in two layers: an add accessor stores the delegate in a handler field, then Advise connects
 * a nested sink object to the control's connection point the first time any event of that
 * interface gets a handler. Further subscriptions only raise a shared count, and Unadvise
 * disconnects when the count falls back from one. When the control raises an event it calls the
 * sink's Fire method, which runs every stored handler in turn.
 */
namespace DormeTra.ToolBoxes
{
	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Runtime.InteropServices;
	using System.Runtime.InteropServices.ComTypes;
	using System.Windows.Forms;
	using System.Threading;
	/// <summary>
	/// AxHost subclass that the designer toolbox can show. It implements the control's own
	/// interfaces so it can forward calls, and the event interfaces so it can re-raise the
	/// control's callbacks as .NET events.
	/// </summary>
	[DesignTimeVisible(true)]
	[ToolboxItem(true)]
	public class WorkflowBar : AxHost, ICmnVisual, ICmnVisualUIHelper, IResourceUser, IWorkflowCreatorEvents, IWorkflowImporterEvents, IWorkflowModifierEvents, IDocumentCreatorEvents, IScannerCreatorEvents, IDocumentCloserEvents, IApplicationCloserEvents, IMachineCloserEvents, IResourceProviderEvents, ICmnVisualUIHelperCallbackEvents
	{
		/// <summary>
		/// Connection cookie for the IWorkflowBarEvents connection point. Zero means no sink is
		/// connected; Advise stores a nonzero value and Unadvise resets it to zero.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal int iCookieIWorkflowBarEvents;
		/// <summary>
		/// Number of live subscriptions across OnAdviseSize, OnAddingCommand, OnCommandSelected and
		/// OnStartingWorkflow, which all share one connection. For example, two handlers on
		/// OnAdviseSize and one on OnCommandSelected give 3.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal int iCookieIWorkflowBarEventsRefCount;
		/// <summary>
		/// Sink passed to the connection point for IWorkflowBarEvents. It is built once in the
		/// constructor and reused for every Advise call on that interface.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal WorkflowBar.IWorkflowBarEventsClass pIWorkflowBarEventsClass;
		/// <summary>
		/// Cookie, count and sink for IWorkflowCreator. Only OnCreateWorkflow uses this connection,
		/// so the count equals that event's live handler count.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal int iCookieIWorkflowCreator;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal int iCookieIWorkflowCreatorRefCount;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal WorkflowBar.IWorkflowCreatorClass pIWorkflowCreatorClass;
		/// <summary>
		/// Cookie, count and sink for IWorkflowImporter. Only OnImportWorkflow uses them.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal int iCookieIWorkflowImporter;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal int iCookieIWorkflowImporterRefCount;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal WorkflowBar.IWorkflowImporterClass pIWorkflowImporterClass;
		/// <summary>
		/// Cookie, count and sink for IWorkflowModifier. Only OnModifyWorkflow uses them.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal int iCookieIWorkflowModifier;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal int iCookieIWorkflowModifierRefCount;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal WorkflowBar.IWorkflowModifierClass pIWorkflowModifierClass;
		/// <summary>
		/// Cookie, count and sink for IDocumentCreator. Only OnCreateDocument uses them.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal int iCookieIDocumentCreator;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal int iCookieIDocumentCreatorRefCount;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal WorkflowBar.IDocumentCreatorClass pIDocumentCreatorClass;
		/// <summary>
		/// Cookie, count and sink for IScannerCreator. Only OnCreateScanner uses them.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal int iCookieIScannerCreator;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal int iCookieIScannerCreatorRefCount;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal WorkflowBar.IScannerCreatorClass pIScannerCreatorClass;
		/// <summary>
		/// Cookie, count and sink for IDocumentCloser. Only OnCloseDocument uses them.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal int iCookieIDocumentCloser;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal int iCookieIDocumentCloserRefCount;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal WorkflowBar.IDocumentCloserClass pIDocumentCloserClass;
		/// <summary>
		/// Cookie, count and sink for IApplicationCloser. Only OnCloseApplication uses them.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal int iCookieIApplicationCloser;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal int iCookieIApplicationCloserRefCount;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal WorkflowBar.IApplicationCloserClass pIApplicationCloserClass;
		/// <summary>
		/// Cookie, count and sink for IMachineCloser. Only OnCloseMachine uses them.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal int iCookieIMachineCloser;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal int iCookieIMachineCloserRefCount;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal WorkflowBar.IMachineCloserClass pIMachineCloserClass;
		/// <summary>
		/// Cookie for IResourceProvider. The four resource events share this connection, so its
		/// count sums their handlers.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal int iCookieIResourceProvider;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal int iCookieIResourceProviderRefCount;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal WorkflowBar.IResourceProviderClass pIResourceProviderClass;
		/// <summary>
		/// Cookie for ICmnVisualUIHelperCallback. The five events OnSetMessageString, OnSetHelp,
		/// OnSetToolTip, OnEnterModal and OnLeaveModal share this connection and one count.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal int iCookieICmnVisualUIHelperCallback;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal int iCookieICmnVisualUIHelperCallbackRefCount;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal WorkflowBar.ICmnVisualUIHelperCallbackClass pICmnVisualUIHelperCallbackClass;
		/// <summary>
		/// Multicast handler fields behind the public events. Null means no handler, and the sink
		/// classes read these fields through pParent whenever the control fires.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal WorkflowBar.AdviseSizeHandler pAdviseSizeHandler;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal WorkflowBar.AddingCommandHandler pAddingCommandHandler;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal WorkflowBar.CommandSelectedHandler pCommandSelectedHandler;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal WorkflowBar.StartingWorkflowHandler pStartingWorkflowHandler;
		/// <summary>
		/// Handler fields for events whose delegate types belong to the implemented event
		/// interfaces. Each is paired with exactly one sink Fire method.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal IWorkflowCreatorEvents.CreateWorkflowHandler pCreateWorkflowHandler;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal IWorkflowImporterEvents.ImportWorkflowHandler pImportWorkflowHandler;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal IWorkflowModifierEvents.ModifyWorkflowHandler pModifyWorkflowHandler;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal IDocumentCreatorEvents.CreateDocumentHandler pCreateDocumentHandler;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal IScannerCreatorEvents.CreateScannerHandler pCreateScannerHandler;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal IDocumentCloserEvents.CloseDocumentHandler pCloseDocumentHandler;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal IApplicationCloserEvents.CloseApplicationHandler pCloseApplicationHandler;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal IMachineCloserEvents.CloseMachineHandler pCloseMachineHandler;
		/// <summary>
		/// The four resource handler fields. They are fed by one sink, IResourceProviderClass, but
		/// are kept separately so each event can be subscribed on its own.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal IResourceProviderEvents.GetResourcesHandler pGetResourcesHandler;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal IResourceProviderEvents.ResourceCreatedHandler pResourceCreatedHandler;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal IResourceProviderEvents.ResourceChangedHandler pResourceChangedHandler;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal IResourceProviderEvents.ResourceSelectionChangedHandler pResourceSelectionChangedHandler;
		/// <summary>
		/// The five UI helper callback handler fields, all fired by
		/// ICmnVisualUIHelperCallbackClass.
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
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal ICmnVisualUIHelperCallbackEvents.LeaveModalHandler pLeaveModalHandler;
		/// <summary>
		/// Passes the control's class ID to AxHost, which uses it when the ActiveX instance is
		/// created.
		/// </summary>
		public WorkflowBar() : base("034684AC-E4D3-4DBC-8B41-2758C57285AD")
		{
			// Stays false unless every step below completes. The finally block uses it to tell a
			// failed construction from a successful one.
			bool constructed = false;
			try
			{
				// Zero cookies and counts mean nothing is connected yet. This makes the first add
				// accessor for each interface go through the real Advise path.
				this.iCookieIWorkflowBarEvents = 0;
				this.iCookieIWorkflowBarEventsRefCount = 0;
				this.pAdviseSizeHandler = null;
				this.pAddingCommandHandler = null;
				this.pCommandSelectedHandler = null;
				this.pStartingWorkflowHandler = null;
				// Sinks are created here, before any event accessor can run, so Advise never
				// receives a null sink.
				this.pIWorkflowBarEventsClass = new WorkflowBar.IWorkflowBarEventsClass(this);
				this.iCookieIWorkflowCreator = 0;
				this.iCookieIWorkflowCreatorRefCount = 0;
				this.pCreateWorkflowHandler = null;
				this.pIWorkflowCreatorClass = new WorkflowBar.IWorkflowCreatorClass(this);
				this.iCookieIWorkflowImporter = 0;
				this.iCookieIWorkflowImporterRefCount = 0;
				this.pImportWorkflowHandler = null;
				this.pIWorkflowImporterClass = new WorkflowBar.IWorkflowImporterClass(this);
				this.iCookieIWorkflowModifier = 0;
				this.iCookieIWorkflowModifierRefCount = 0;
				this.pModifyWorkflowHandler = null;
				this.pIWorkflowModifierClass = new WorkflowBar.IWorkflowModifierClass(this);
				this.iCookieIDocumentCreator = 0;
				this.iCookieIDocumentCreatorRefCount = 0;
				this.pCreateDocumentHandler = null;
				this.pIDocumentCreatorClass = new WorkflowBar.IDocumentCreatorClass(this);
				this.iCookieIScannerCreator = 0;
				this.iCookieIScannerCreatorRefCount = 0;
				this.pCreateScannerHandler = null;
				this.pIScannerCreatorClass = new WorkflowBar.IScannerCreatorClass(this);
				this.iCookieIDocumentCloser = 0;
				this.iCookieIDocumentCloserRefCount = 0;
				this.pCloseDocumentHandler = null;
				this.pIDocumentCloserClass = new WorkflowBar.IDocumentCloserClass(this);
				this.iCookieIApplicationCloser = 0;
				this.iCookieIApplicationCloserRefCount = 0;
				this.pCloseApplicationHandler = null;
				this.pIApplicationCloserClass = new WorkflowBar.IApplicationCloserClass(this);
				this.iCookieIMachineCloser = 0;
				this.iCookieIMachineCloserRefCount = 0;
				this.pCloseMachineHandler = null;
				this.pIMachineCloserClass = new WorkflowBar.IMachineCloserClass(this);
				this.iCookieIResourceProvider = 0;
				this.iCookieIResourceProviderRefCount = 0;
				this.pGetResourcesHandler = null;
				this.pResourceCreatedHandler = null;
				this.pResourceChangedHandler = null;
				this.pResourceSelectionChangedHandler = null;
				this.pIResourceProviderClass = new WorkflowBar.IResourceProviderClass(this);
				this.iCookieICmnVisualUIHelperCallback = 0;
				this.iCookieICmnVisualUIHelperCallbackRefCount = 0;
				this.pSetMessageStringHandler = null;
				this.pSetHelpHandler = null;
				this.pSetToolTipHandler = null;
				this.pEnterModalHandler = null;
				this.pLeaveModalHandler = null;
				this.pICmnVisualUIHelperCallbackClass = new WorkflowBar.ICmnVisualUIHelperCallbackClass(this);
				// Set as the last statement, so an exception from any sink constructor above
				// leaves it false.
				constructed = true;
			}
			finally
			{
				// Runs only when construction threw. It disposes the partly built AxHost while the
				// exception continues to the caller.
				if (!constructed)
				{
					base.Dispose(true);
				}
			}
		}
		/// <summary>
		/// Hands a document object to the control. The argument first passes through
		/// IWorkflowBarConvertInParameter.ObjectToObject.
		/// </summary>
		public void Attach(object Document)
		{
			// GetOcx returns null when the ActiveX instance does not exist, either before the
			// handle is created or after it is destroyed. That case is reported as
			// InvalidActiveXStateException rather than a null dereference.
			IWorkflowBar oCX = (IWorkflowBar)this.GetOcx();
			if (oCX == null)
			{
				throw new AxHost.InvalidActiveXStateException("Attach", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			oCX.Attach(IWorkflowBarConvertInParameter.ObjectToObject(Document));
			// Keeps this wrapper reachable until the COM call has returned, so it cannot be
			// finalized while the control is still running the call.
			GC.KeepAlive(this);
		}
		/// <summary>
		/// Asks the control to drop the document given to Attach. It uses the same null-instance
		/// check and KeepAlive pattern as Attach.
		/// </summary>
		public void Detach()
		{
			IWorkflowBar oCX = (IWorkflowBar)this.GetOcx();
			if (oCX == null)
			{
				throw new AxHost.InvalidActiveXStateException("Detach", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			oCX.Detach();
			GC.KeepAlive(this);
		}
		/// <summary>
		/// Hands an engine object to the control, converted the same way as Attach's document
		/// argument.
		/// </summary>
		public void AttachEngine(object Engine)
		{
			IWorkflowBar oCX = (IWorkflowBar)this.GetOcx();
			if (oCX == null)
			{
				throw new AxHost.InvalidActiveXStateException("AttachEngine", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			oCX.AttachEngine(IWorkflowBarConvertInParameter.ObjectToObject(Engine));
			GC.KeepAlive(this);
		}
		/// <summary>
		/// Releases the engine given to AttachEngine. It throws when the control instance is
		/// absent.
		/// </summary>
		public void DetachEngine()
		{
			IWorkflowBar oCX = (IWorkflowBar)this.GetOcx();
			if (oCX == null)
			{
				throw new AxHost.InvalidActiveXStateException("DetachEngine", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			oCX.DetachEngine();
			GC.KeepAlive(this);
		}
		/// <summary>
		/// Returns the control's preferred size through the two ref parameters.
		/// </summary>
		public void GetIdealSize(ref int Width, ref int Height)
		{
			IWorkflowBar oCX = (IWorkflowBar)this.GetOcx();
			if (oCX == null)
			{
				throw new AxHost.InvalidActiveXStateException("GetIdealSize", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// The interface declares these parameters as out. Whatever the caller passes in is not
			// sent to the control, and both variables are overwritten with the control's values.
			oCX.GetIdealSize(out Width, out Height);
			GC.KeepAlive(this);
		}
		/// <summary>
		/// Tells the control the size it has been given; both values go through unchanged.
		/// </summary>
		public void AdviseSize(int Width, int Height)
		{
			IWorkflowBar oCX = (IWorkflowBar)this.GetOcx();
			if (oCX == null)
			{
				throw new AxHost.InvalidActiveXStateException("AdviseSize", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			oCX.AdviseSize(Width, Height);
			GC.KeepAlive(this);
		}
		/// <summary>
		/// Reads and writes the control's mode on each access; nothing is cached here. DispId 28
		/// matches the COM dispatch member, and Hidden keeps the designer from writing the value
		/// into form code.
		/// </summary>
		[Bindable(BindableSupport.Yes)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(28)]
		public WORKFLOWBARMODE Mode
		{
			get
			{
				IWorkflowBar oCX = (IWorkflowBar)this.GetOcx();
				if (oCX == null)
				{
					throw new AxHost.InvalidActiveXStateException("Mode", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				WORKFLOWBARMODE mode = oCX.Mode;
				GC.KeepAlive(this);
				return mode;
			}
			set
			{
				// The setter checks for a live control in the same way as the getter, so setting
				// Mode before creation throws.
				IWorkflowBar oCX = (IWorkflowBar)this.GetOcx();
				if (oCX == null)
				{
					throw new AxHost.InvalidActiveXStateException("Mode", AxHost.ActiveXInvokeKind.PropertySet);
				}
				oCX.Mode = value;
				GC.KeepAlive(this);
			}
		}
		/// <summary>
		/// Forwards to the control's Compact flag on every get and set.
		/// </summary>
		[DispId(37)]
		[Bindable(BindableSupport.Yes)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Compact
		{
			// The value is marshalled as a one-byte boolean in both directions, matching the
			// setter's parameter attribute.
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				IWorkflowBar oCX = (IWorkflowBar)this.GetOcx();
				if (oCX == null)
				{
					throw new AxHost.InvalidActiveXStateException("Compact", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				bool compact = oCX.Compact;
				GC.KeepAlive(this);
				return compact;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				IWorkflowBar oCX = (IWorkflowBar)this.GetOcx();
				if (oCX == null)
				{
					throw new AxHost.InvalidActiveXStateException("Compact", AxHost.ActiveXInvokeKind.PropertySet);
				}
				oCX.Compact = value;
				GC.KeepAlive(this);
			}
		}
		/// <summary>
		/// Forwards the control's button width as a plain int. No range check is done here, so any
		/// limit is applied by the control.
		/// </summary>
		[Bindable(BindableSupport.Yes)]
		[DispId(36)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int ButtonWidth
		{
			get
			{
				IWorkflowBar oCX = (IWorkflowBar)this.GetOcx();
				if (oCX == null)
				{
					throw new AxHost.InvalidActiveXStateException("ButtonWidth", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				int buttonWidth = oCX.ButtonWidth;
				GC.KeepAlive(this);
				return buttonWidth;
			}
			set
			{
				IWorkflowBar oCX = (IWorkflowBar)this.GetOcx();
				if (oCX == null)
				{
					throw new AxHost.InvalidActiveXStateException("ButtonWidth", AxHost.ActiveXInvokeKind.PropertySet);
				}
				oCX.ButtonWidth = value;
				GC.KeepAlive(this);
			}
		}
		/// <summary>
		/// Integer-ID form reached through ICmnVisualUIHelper. The caller's Enabled and Checked
		/// values go in by reference, and whatever the control writes comes back.
		/// </summary>
		public virtual void GetCommandState(int CommandID, ref bool Enabled, ref bool Checked)
		{
			ICmnVisualUIHelper oCX = (ICmnVisualUIHelper)this.GetOcx();
			if (oCX == null)
			{
				throw new AxHost.InvalidActiveXStateException("GetCommandState", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			oCX.GetCommandState(CommandID, ref Enabled, ref Checked);
			GC.KeepAlive(this);
		}
		/// <summary>
		/// Enum form reached through IWorkflowBar. Note the parameter order is Checked then
		/// Enabled, the reverse of the integer overload, and both are out on the interface, so
		/// input values are ignored.
		/// </summary>
		public void GetCommandState(WORKFLOWBARCOMMAND Command, ref bool Checked, ref bool Enabled)
		{
			IWorkflowBar oCX = (IWorkflowBar)this.GetOcx();
			if (oCX == null)
			{
				throw new AxHost.InvalidActiveXStateException("GetCommandState", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			oCX.GetCommandState(Command, out Checked, out Enabled);
			GC.KeepAlive(this);
		}
		/// <summary>
		/// Runs a command by integer ID through ICmnVisualUIHelper. It is virtual, so subclasses
		/// can intercept it.
		/// </summary>
		public virtual void ExecuteCommand(int CommandID)
		{
			ICmnVisualUIHelper oCX = (ICmnVisualUIHelper)this.GetOcx();
			if (oCX == null)
			{
				throw new AxHost.InvalidActiveXStateException("ExecuteCommand", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			oCX.ExecuteCommand(CommandID);
			GC.KeepAlive(this);
		}
		/// <summary>
		/// Runs a command given as WORKFLOWBARCOMMAND through IWorkflowBar. This is a separate
		/// interface path from the integer overload.
		/// </summary>
		public void ExecuteCommand(WORKFLOWBARCOMMAND Command)
		{
			IWorkflowBar oCX = (IWorkflowBar)this.GetOcx();
			if (oCX == null)
			{
				throw new AxHost.InvalidActiveXStateException("ExecuteCommand", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			oCX.ExecuteCommand(Command);
			GC.KeepAlive(this);
		}
		/// <summary>
		/// Read-only string taken from the control on each access. It is hidden from the property
		/// grid and from designer serialization.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(38)]
		public string Workflow
		{
			get
			{
				IWorkflowBar oCX = (IWorkflowBar)this.GetOcx();
				if (oCX == null)
				{
					throw new AxHost.InvalidActiveXStateException("Workflow", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				string workflow = oCX.Workflow;
				GC.KeepAlive(this);
				return workflow;
			}
		}
		/// <summary>
		/// Forwards the control's CompactButton flag, marshalled as a one-byte boolean like
		/// Compact.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(39)]
		[Bindable(BindableSupport.Yes)]
		public bool CompactButton
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				IWorkflowBar oCX = (IWorkflowBar)this.GetOcx();
				if (oCX == null)
				{
					throw new AxHost.InvalidActiveXStateException("CompactButton", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				bool compactButton = oCX.CompactButton;
				GC.KeepAlive(this);
				return compactButton;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				IWorkflowBar oCX = (IWorkflowBar)this.GetOcx();
				if (oCX == null)
				{
					throw new AxHost.InvalidActiveXStateException("CompactButton", AxHost.ActiveXInvokeKind.PropertySet);
				}
				oCX.CompactButton = value;
				GC.KeepAlive(this);
			}
		}
		/// <summary>
		/// Attaches an object through ICmnVisual after converting it with
		/// ICmnVisualConvertInParameter.ObjectToObject.
		/// </summary>
		public virtual void Int_Attach(object IproObject)
		{
			ICmnVisual oCX = (ICmnVisual)this.GetOcx();
			if (oCX == null)
			{
				throw new AxHost.InvalidActiveXStateException("Int_Attach", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			oCX.Int_Attach(ICmnVisualConvertInParameter.ObjectToObject(IproObject));
			GC.KeepAlive(this);
		}
		/// <summary>
		/// Detaches whatever was attached through Int_Attach via ICmnVisual.
		/// </summary>
		public virtual void Int_Detach()
		{
			ICmnVisual oCX = (ICmnVisual)this.GetOcx();
			if (oCX == null)
			{
				throw new AxHost.InvalidActiveXStateException("Int_Detach", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			oCX.Int_Detach();
			GC.KeepAlive(this);
		}
		/// <summary>
		/// Returns the handle the control gives for the command's menu, passed through unchanged as
		/// an IntPtr.
		/// </summary>
		public virtual IntPtr GetMenu(int CommandID)
		{
			ICmnVisualUIHelper oCX = (ICmnVisualUIHelper)this.GetOcx();
			if (oCX == null)
			{
				throw new AxHost.InvalidActiveXStateException("GetMenu", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			IntPtr menu = oCX.GetMenu(CommandID);
			GC.KeepAlive(this);
			return menu;
		}
		/// <summary>
		/// Returns the control's menu text for a command ID, fetched fresh on each call.
		/// </summary>
		public virtual string GetMenuString(int CommandID)
		{
			ICmnVisualUIHelper oCX = (ICmnVisualUIHelper)this.GetOcx();
			if (oCX == null)
			{
				throw new AxHost.InvalidActiveXStateException("GetMenuString", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			string menuString = oCX.GetMenuString(CommandID);
			GC.KeepAlive(this);
			return menuString;
		}
		/// <summary>
		/// Returns the control's status message text for a command ID.
		/// </summary>
		public virtual string GetMessageString(int CommandID)
		{
			ICmnVisualUIHelper oCX = (ICmnVisualUIHelper)this.GetOcx();
			if (oCX == null)
			{
				throw new AxHost.InvalidActiveXStateException("GetMessageString", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			string messageString = oCX.GetMessageString(CommandID);
			GC.KeepAlive(this);
			return messageString;
		}
		/// <summary>
		/// Forwards a language identifier to the control unchanged.
		/// </summary>
		public virtual void SetUILang(int lID)
		{
			ICmnVisualUIHelper oCX = (ICmnVisualUIHelper)this.GetOcx();
			if (oCX == null)
			{
				throw new AxHost.InvalidActiveXStateException("SetUILang", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			oCX.SetUILang(lID);
			GC.KeepAlive(this);
		}
		/// <summary>
		/// Associates a help ID with one command; both integers are forwarded as given.
		/// </summary>
		public virtual void SetCommandHelpID(int CommandID, int HelpID)
		{
			ICmnVisualUIHelper oCX = (ICmnVisualUIHelper)this.GetOcx();
			if (oCX == null)
			{
				throw new AxHost.InvalidActiveXStateException("SetCommandHelpID", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			oCX.SetCommandHelpID(CommandID, HelpID);
			GC.KeepAlive(this);
		}
		/// <summary>
		/// Sets the control's help ID without naming a command.
		/// </summary>
		public virtual void SetHelpID(int HelpID)
		{
			ICmnVisualUIHelper oCX = (ICmnVisualUIHelper)this.GetOcx();
			if (oCX == null)
			{
				throw new AxHost.InvalidActiveXStateException("SetHelpID", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			oCX.SetHelpID(HelpID);
			GC.KeepAlive(this);
		}
		/// <summary>
		/// Tells the control that a resource of the given type was added. It is forwarded through
		/// IResourceUser, and the object is passed without conversion.
		/// </summary>
		public virtual void ResourceAdded(RESOURCE_TYPE Type, object Resource)
		{
			IResourceUser oCX = (IResourceUser)this.GetOcx();
			if (oCX == null)
			{
				throw new AxHost.InvalidActiveXStateException("ResourceAdded", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			oCX.ResourceAdded(Type, Resource);
			GC.KeepAlive(this);
		}
		/// <summary>
		/// Tells the control that a resource changed, forwarded through IResourceUser.
		/// </summary>
		public virtual void ResourceChanged(RESOURCE_TYPE Type, object Resource)
		{
			IResourceUser oCX = (IResourceUser)this.GetOcx();
			if (oCX == null)
			{
				throw new AxHost.InvalidActiveXStateException("ResourceChanged", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			oCX.ResourceChanged(Type, Resource);
			GC.KeepAlive(this);
		}
		/// <summary>
		/// Tells the control that a resource was deleted.
		/// </summary>
		public virtual void ResourceDeleted(RESOURCE_TYPE Type, object Resource)
		{
			IResourceUser oCX = (IResourceUser)this.GetOcx();
			if (oCX == null)
			{
				throw new AxHost.InvalidActiveXStateException("ResourceDeleted", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			oCX.ResourceDeleted(Type, Resource);
			GC.KeepAlive(this);
		}
		/// <summary>
		/// Tells the control that every resource of a type is invalid; no object is passed.
		/// </summary>
		public virtual void ResourceInvalidated(RESOURCE_TYPE Type)
		{
			IResourceUser oCX = (IResourceUser)this.GetOcx();
			if (oCX == null)
			{
				throw new AxHost.InvalidActiveXStateException("ResourceInvalidated", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			oCX.ResourceInvalidated(Type);
			GC.KeepAlive(this);
		}
		/// <summary>
		/// Tells the control that the selected resource of a type changed.
		/// </summary>
		public virtual void ResourceSelectionChanged(RESOURCE_TYPE Type, object Resource)
		{
			IResourceUser oCX = (IResourceUser)this.GetOcx();
			if (oCX == null)
			{
				throw new AxHost.InvalidActiveXStateException("ResourceSelectionChanged", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			oCX.ResourceSelectionChanged(Type, Resource);
			GC.KeepAlive(this);
		}
		/// <summary>
		/// One of four events sharing the IWorkflowBarEvents connection. Each add raises the shared
		/// count, even for a handler that is already subscribed.
		/// </summary>
		public event WorkflowBar.AdviseSizeHandler OnAdviseSize
		{
			add
			{
				// The delegate is stored before Advise runs, so a callback that arrives as soon as
				// the connection is made already finds the handler.
				this.pAdviseSizeHandler = (WorkflowBar.AdviseSizeHandler)Delegate.Combine(this.pAdviseSizeHandler, value);
				// Either opens the connection (when the cookie is zero) or only increments the
				// shared count.
				this.Advise(typeof(IWorkflowBarEvents), ref this.iCookieIWorkflowBarEvents, ref this.iCookieIWorkflowBarEventsRefCount, this.pIWorkflowBarEventsClass);
			}
			remove
			{
				// Delegate.Remove leaves the field unchanged if the handler was never added, and
				// Unadvise below then does not run, so the shared count is left alone.
				WorkflowBar.AdviseSizeHandler previous = this.pAdviseSizeHandler;
				this.pAdviseSizeHandler = (WorkflowBar.AdviseSizeHandler)Delegate.Remove(this.pAdviseSizeHandler, value);
				if (!object.ReferenceEquals(previous, this.pAdviseSizeHandler))
				{
					this.Unadvise(typeof(IWorkflowBarEvents), ref this.iCookieIWorkflowBarEvents, ref this.iCookieIWorkflowBarEventsRefCount);
				}
			}
		}
        /// <summary>
        /// Lets handlers veto a command as the control adds it; see FireAddingCommand for how
        /// Cancel is shared.
        /// </summary>
        public event WorkflowBar.AddingCommandHandler OnAddingCommand
        {
            add
            {
                this.pAddingCommandHandler = (WorkflowBar.AddingCommandHandler)Delegate.Combine(this.pAddingCommandHandler, value);
                // Uses the same cookie and count as OnAdviseSize. For example, after one
                // OnAdviseSize and one OnAddingCommand subscription the count is 2, with a single
                // connection.
                this.Advise(typeof(IWorkflowBarEvents), ref this.iCookieIWorkflowBarEvents, ref this.iCookieIWorkflowBarEventsRefCount, this.pIWorkflowBarEventsClass);
            }
            remove
            {
                // The reference comparison below stops a removal of an unknown handler from
                // lowering the shared count.
                WorkflowBar.AddingCommandHandler previous = this.pAddingCommandHandler;
                this.pAddingCommandHandler = (WorkflowBar.AddingCommandHandler)Delegate.Remove(this.pAddingCommandHandler, value);
                if (!object.ReferenceEquals(previous, this.pAddingCommandHandler))
                {
                    this.Unadvise(typeof(IWorkflowBarEvents), ref this.iCookieIWorkflowBarEvents, ref this.iCookieIWorkflowBarEventsRefCount);
                }
            }
        }
		/// <summary>
		/// Raised with the command the user selected; it shares the IWorkflowBarEvents connection.
		/// </summary>
		public event WorkflowBar.CommandSelectedHandler OnCommandSelected
		{
			add
			{
				this.pCommandSelectedHandler = (WorkflowBar.CommandSelectedHandler)Delegate.Combine(this.pCommandSelectedHandler, value);
				this.Advise(typeof(IWorkflowBarEvents), ref this.iCookieIWorkflowBarEvents, ref this.iCookieIWorkflowBarEventsRefCount, this.pIWorkflowBarEventsClass);
			}
			remove
			{
				WorkflowBar.CommandSelectedHandler previous = this.pCommandSelectedHandler;
				this.pCommandSelectedHandler = (WorkflowBar.CommandSelectedHandler)Delegate.Remove(this.pCommandSelectedHandler, value);
				if (!object.ReferenceEquals(previous, this.pCommandSelectedHandler))
				{
					this.Unadvise(typeof(IWorkflowBarEvents), ref this.iCookieIWorkflowBarEvents, ref this.iCookieIWorkflowBarEventsRefCount);
				}
			}
		}
		/// <summary>
		/// Raised before a workflow starts. Handlers can set SkipDefault and Cancel, which go back
		/// to the control.
		/// </summary>
		public event WorkflowBar.StartingWorkflowHandler OnStartingWorkflow
		{
			add
			{
				this.pStartingWorkflowHandler = (WorkflowBar.StartingWorkflowHandler)Delegate.Combine(this.pStartingWorkflowHandler, value);
				this.Advise(typeof(IWorkflowBarEvents), ref this.iCookieIWorkflowBarEvents, ref this.iCookieIWorkflowBarEventsRefCount, this.pIWorkflowBarEventsClass);
			}
			remove
			{
				WorkflowBar.StartingWorkflowHandler previous = this.pStartingWorkflowHandler;
				this.pStartingWorkflowHandler = (WorkflowBar.StartingWorkflowHandler)Delegate.Remove(this.pStartingWorkflowHandler, value);
				if (!object.ReferenceEquals(previous, this.pStartingWorkflowHandler))
				{
					// The connection closes only when this removal drops the shared count from 1.
					// For example, if OnCommandSelected still has a handler, the count just falls
					// from 2 to 1.
					this.Unadvise(typeof(IWorkflowBarEvents), ref this.iCookieIWorkflowBarEvents, ref this.iCookieIWorkflowBarEventsRefCount);
				}
			}
		}
		/// <summary>
		/// Sole event on the IWorkflowCreator connection, so its first add connects and its last
		/// effective remove disconnects.
		/// </summary>
		public virtual event IWorkflowCreatorEvents.CreateWorkflowHandler OnCreateWorkflow
		{
			add
			{
				this.pCreateWorkflowHandler = (IWorkflowCreatorEvents.CreateWorkflowHandler)Delegate.Combine(this.pCreateWorkflowHandler, value);
				this.Advise(typeof(IWorkflowCreator), ref this.iCookieIWorkflowCreator, ref this.iCookieIWorkflowCreatorRefCount, this.pIWorkflowCreatorClass);
			}
			remove
			{
				IWorkflowCreatorEvents.CreateWorkflowHandler previous = this.pCreateWorkflowHandler;
				this.pCreateWorkflowHandler = (IWorkflowCreatorEvents.CreateWorkflowHandler)Delegate.Remove(this.pCreateWorkflowHandler, value);
				if (!object.ReferenceEquals(previous, this.pCreateWorkflowHandler))
				{
					this.Unadvise(typeof(IWorkflowCreator), ref this.iCookieIWorkflowCreator, ref this.iCookieIWorkflowCreatorRefCount);
				}
			}
		}
		/// <summary>
		/// Sole event on the IWorkflowImporter connection.
		/// </summary>
		public virtual event IWorkflowImporterEvents.ImportWorkflowHandler OnImportWorkflow
		{
			add
			{
				this.pImportWorkflowHandler = (IWorkflowImporterEvents.ImportWorkflowHandler)Delegate.Combine(this.pImportWorkflowHandler, value);
				this.Advise(typeof(IWorkflowImporter), ref this.iCookieIWorkflowImporter, ref this.iCookieIWorkflowImporterRefCount, this.pIWorkflowImporterClass);
			}
			remove
			{
				IWorkflowImporterEvents.ImportWorkflowHandler previous = this.pImportWorkflowHandler;
				this.pImportWorkflowHandler = (IWorkflowImporterEvents.ImportWorkflowHandler)Delegate.Remove(this.pImportWorkflowHandler, value);
				if (!object.ReferenceEquals(previous, this.pImportWorkflowHandler))
				{
					this.Unadvise(typeof(IWorkflowImporter), ref this.iCookieIWorkflowImporter, ref this.iCookieIWorkflowImporterRefCount);
				}
			}
		}
		/// <summary>
		/// Sole event on the IWorkflowModifier connection; handlers receive a step index and a
		/// read-only flag.
		/// </summary>
		public virtual event IWorkflowModifierEvents.ModifyWorkflowHandler OnModifyWorkflow
		{
			add
			{
				this.pModifyWorkflowHandler = (IWorkflowModifierEvents.ModifyWorkflowHandler)Delegate.Combine(this.pModifyWorkflowHandler, value);
				this.Advise(typeof(IWorkflowModifier), ref this.iCookieIWorkflowModifier, ref this.iCookieIWorkflowModifierRefCount, this.pIWorkflowModifierClass);
			}
			remove
			{
				IWorkflowModifierEvents.ModifyWorkflowHandler previous = this.pModifyWorkflowHandler;
				this.pModifyWorkflowHandler = (IWorkflowModifierEvents.ModifyWorkflowHandler)Delegate.Remove(this.pModifyWorkflowHandler, value);
				if (!object.ReferenceEquals(previous, this.pModifyWorkflowHandler))
				{
					this.Unadvise(typeof(IWorkflowModifier), ref this.iCookieIWorkflowModifier, ref this.iCookieIWorkflowModifierRefCount);
				}
			}
		}
		/// <summary>
		/// Sole event on the IDocumentCreator connection.
		/// </summary>
		public virtual event IDocumentCreatorEvents.CreateDocumentHandler OnCreateDocument
		{
			add
			{
				this.pCreateDocumentHandler = (IDocumentCreatorEvents.CreateDocumentHandler)Delegate.Combine(this.pCreateDocumentHandler, value);
				this.Advise(typeof(IDocumentCreator), ref this.iCookieIDocumentCreator, ref this.iCookieIDocumentCreatorRefCount, this.pIDocumentCreatorClass);
			}
			remove
			{
				IDocumentCreatorEvents.CreateDocumentHandler previous = this.pCreateDocumentHandler;
				this.pCreateDocumentHandler = (IDocumentCreatorEvents.CreateDocumentHandler)Delegate.Remove(this.pCreateDocumentHandler, value);
				if (!object.ReferenceEquals(previous, this.pCreateDocumentHandler))
				{
					this.Unadvise(typeof(IDocumentCreator), ref this.iCookieIDocumentCreator, ref this.iCookieIDocumentCreatorRefCount);
				}
			}
		}
		/// <summary>
		/// Sole event on the IScannerCreator connection.
		/// </summary>
		public virtual event IScannerCreatorEvents.CreateScannerHandler OnCreateScanner
		{
			add
			{
				this.pCreateScannerHandler = (IScannerCreatorEvents.CreateScannerHandler)Delegate.Combine(this.pCreateScannerHandler, value);
				this.Advise(typeof(IScannerCreator), ref this.iCookieIScannerCreator, ref this.iCookieIScannerCreatorRefCount, this.pIScannerCreatorClass);
			}
			remove
			{
				IScannerCreatorEvents.CreateScannerHandler previous = this.pCreateScannerHandler;
				this.pCreateScannerHandler = (IScannerCreatorEvents.CreateScannerHandler)Delegate.Remove(this.pCreateScannerHandler, value);
				if (!object.ReferenceEquals(previous, this.pCreateScannerHandler))
				{
					this.Unadvise(typeof(IScannerCreator), ref this.iCookieIScannerCreator, ref this.iCookieIScannerCreatorRefCount);
				}
			}
		}
		/// <summary>
		/// Sole event on the IDocumentCloser connection.
		/// </summary>
		public virtual event IDocumentCloserEvents.CloseDocumentHandler OnCloseDocument
		{
			add
			{
				this.pCloseDocumentHandler = (IDocumentCloserEvents.CloseDocumentHandler)Delegate.Combine(this.pCloseDocumentHandler, value);
				this.Advise(typeof(IDocumentCloser), ref this.iCookieIDocumentCloser, ref this.iCookieIDocumentCloserRefCount, this.pIDocumentCloserClass);
			}
			remove
			{
				IDocumentCloserEvents.CloseDocumentHandler previous = this.pCloseDocumentHandler;
				this.pCloseDocumentHandler = (IDocumentCloserEvents.CloseDocumentHandler)Delegate.Remove(this.pCloseDocumentHandler, value);
				if (!object.ReferenceEquals(previous, this.pCloseDocumentHandler))
				{
					this.Unadvise(typeof(IDocumentCloser), ref this.iCookieIDocumentCloser, ref this.iCookieIDocumentCloserRefCount);
				}
			}
		}
		/// <summary>
		/// Sole event on the IApplicationCloser connection.
		/// </summary>
		public virtual event IApplicationCloserEvents.CloseApplicationHandler OnCloseApplication
		{
			add
			{
				this.pCloseApplicationHandler = (IApplicationCloserEvents.CloseApplicationHandler)Delegate.Combine(this.pCloseApplicationHandler, value);
				this.Advise(typeof(IApplicationCloser), ref this.iCookieIApplicationCloser, ref this.iCookieIApplicationCloserRefCount, this.pIApplicationCloserClass);
			}
			remove
			{
				IApplicationCloserEvents.CloseApplicationHandler previous = this.pCloseApplicationHandler;
				this.pCloseApplicationHandler = (IApplicationCloserEvents.CloseApplicationHandler)Delegate.Remove(this.pCloseApplicationHandler, value);
				if (!object.ReferenceEquals(previous, this.pCloseApplicationHandler))
				{
					this.Unadvise(typeof(IApplicationCloser), ref this.iCookieIApplicationCloser, ref this.iCookieIApplicationCloserRefCount);
				}
			}
		}
		/// <summary>
		/// Sole event on the IMachineCloser connection.
		/// </summary>
		public virtual event IMachineCloserEvents.CloseMachineHandler OnCloseMachine
		{
			add
			{
				this.pCloseMachineHandler = (IMachineCloserEvents.CloseMachineHandler)Delegate.Combine(this.pCloseMachineHandler, value);
				this.Advise(typeof(IMachineCloser), ref this.iCookieIMachineCloser, ref this.iCookieIMachineCloserRefCount, this.pIMachineCloserClass);
			}
			remove
			{
				IMachineCloserEvents.CloseMachineHandler previous = this.pCloseMachineHandler;
				this.pCloseMachineHandler = (IMachineCloserEvents.CloseMachineHandler)Delegate.Remove(this.pCloseMachineHandler, value);
				if (!object.ReferenceEquals(previous, this.pCloseMachineHandler))
				{
					this.Unadvise(typeof(IMachineCloser), ref this.iCookieIMachineCloser, ref this.iCookieIMachineCloserRefCount);
				}
			}
		}
		/// <summary>
		/// First of four events sharing the IResourceProvider connection. Handlers can fill the
		/// Resources argument by reference.
		/// </summary>
		public virtual event IResourceProviderEvents.GetResourcesHandler OnGetResources
		{
			add
			{
				this.pGetResourcesHandler = (IResourceProviderEvents.GetResourcesHandler)Delegate.Combine(this.pGetResourcesHandler, value);
				this.Advise(typeof(IResourceProvider), ref this.iCookieIResourceProvider, ref this.iCookieIResourceProviderRefCount, this.pIResourceProviderClass);
			}
			remove
			{
				IResourceProviderEvents.GetResourcesHandler previous = this.pGetResourcesHandler;
				this.pGetResourcesHandler = (IResourceProviderEvents.GetResourcesHandler)Delegate.Remove(this.pGetResourcesHandler, value);
				if (!object.ReferenceEquals(previous, this.pGetResourcesHandler))
				{
					this.Unadvise(typeof(IResourceProvider), ref this.iCookieIResourceProvider, ref this.iCookieIResourceProviderRefCount);
				}
			}
		}
		/// <summary>
		/// Shares the IResourceProvider cookie and count with OnGetResources, OnResourceChanged and
		/// OnResourceSelectionChanged.
		/// </summary>
		public virtual event IResourceProviderEvents.ResourceCreatedHandler OnResourceCreated
		{
			add
			{
				this.pResourceCreatedHandler = (IResourceProviderEvents.ResourceCreatedHandler)Delegate.Combine(this.pResourceCreatedHandler, value);
				this.Advise(typeof(IResourceProvider), ref this.iCookieIResourceProvider, ref this.iCookieIResourceProviderRefCount, this.pIResourceProviderClass);
			}
			remove
			{
				IResourceProviderEvents.ResourceCreatedHandler previous = this.pResourceCreatedHandler;
				this.pResourceCreatedHandler = (IResourceProviderEvents.ResourceCreatedHandler)Delegate.Remove(this.pResourceCreatedHandler, value);
				if (!object.ReferenceEquals(previous, this.pResourceCreatedHandler))
				{
					this.Unadvise(typeof(IResourceProvider), ref this.iCookieIResourceProvider, ref this.iCookieIResourceProviderRefCount);
				}
			}
		}
		/// <summary>
		/// Shares the IResourceProvider connection. Removing a handler here disconnects only if no
		/// handler remains on any of the four events.
		/// </summary>
		public virtual event IResourceProviderEvents.ResourceChangedHandler OnResourceChanged
		{
			add
			{
				this.pResourceChangedHandler = (IResourceProviderEvents.ResourceChangedHandler)Delegate.Combine(this.pResourceChangedHandler, value);
				this.Advise(typeof(IResourceProvider), ref this.iCookieIResourceProvider, ref this.iCookieIResourceProviderRefCount, this.pIResourceProviderClass);
			}
			remove
			{
				IResourceProviderEvents.ResourceChangedHandler previous = this.pResourceChangedHandler;
				this.pResourceChangedHandler = (IResourceProviderEvents.ResourceChangedHandler)Delegate.Remove(this.pResourceChangedHandler, value);
				if (!object.ReferenceEquals(previous, this.pResourceChangedHandler))
				{
					this.Unadvise(typeof(IResourceProvider), ref this.iCookieIResourceProvider, ref this.iCookieIResourceProviderRefCount);
				}
			}
		}
		/// <summary>
		/// Last of the four IResourceProvider events, with the same shared count rules.
		/// </summary>
		public virtual event IResourceProviderEvents.ResourceSelectionChangedHandler OnResourceSelectionChanged
		{
			add
			{
				this.pResourceSelectionChangedHandler = (IResourceProviderEvents.ResourceSelectionChangedHandler)Delegate.Combine(this.pResourceSelectionChangedHandler, value);
				this.Advise(typeof(IResourceProvider), ref this.iCookieIResourceProvider, ref this.iCookieIResourceProviderRefCount, this.pIResourceProviderClass);
			}
			remove
			{
				IResourceProviderEvents.ResourceSelectionChangedHandler previous = this.pResourceSelectionChangedHandler;
				this.pResourceSelectionChangedHandler = (IResourceProviderEvents.ResourceSelectionChangedHandler)Delegate.Remove(this.pResourceSelectionChangedHandler, value);
				if (!object.ReferenceEquals(previous, this.pResourceSelectionChangedHandler))
				{
					this.Unadvise(typeof(IResourceProvider), ref this.iCookieIResourceProvider, ref this.iCookieIResourceProviderRefCount);
				}
			}
		}
		/// <summary>
		/// First of five events on the ICmnVisualUIHelperCallback connection; handlers receive a
		/// status message string.
		/// </summary>
		public virtual event ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler OnSetMessageString
		{
			add
			{
				this.pSetMessageStringHandler = (ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler)Delegate.Combine(this.pSetMessageStringHandler, value);
				this.Advise(typeof(ICmnVisualUIHelperCallback), ref this.iCookieICmnVisualUIHelperCallback, ref this.iCookieICmnVisualUIHelperCallbackRefCount, this.pICmnVisualUIHelperCallbackClass);
			}
			remove
			{
				ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler previous = this.pSetMessageStringHandler;
				this.pSetMessageStringHandler = (ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler)Delegate.Remove(this.pSetMessageStringHandler, value);
				if (!object.ReferenceEquals(previous, this.pSetMessageStringHandler))
				{
					this.Unadvise(typeof(ICmnVisualUIHelperCallback), ref this.iCookieICmnVisualUIHelperCallback, ref this.iCookieICmnVisualUIHelperCallbackRefCount);
				}
			}
		}
		/// <summary>
		/// Shares the UI helper callback connection; handlers receive a help ID.
		/// </summary>
		public virtual event ICmnVisualUIHelperCallbackEvents.SetHelpHandler OnSetHelp
		{
			add
			{
				this.pSetHelpHandler = (ICmnVisualUIHelperCallbackEvents.SetHelpHandler)Delegate.Combine(this.pSetHelpHandler, value);
				this.Advise(typeof(ICmnVisualUIHelperCallback), ref this.iCookieICmnVisualUIHelperCallback, ref this.iCookieICmnVisualUIHelperCallbackRefCount, this.pICmnVisualUIHelperCallbackClass);
			}
			remove
			{
				ICmnVisualUIHelperCallbackEvents.SetHelpHandler previous = this.pSetHelpHandler;
				this.pSetHelpHandler = (ICmnVisualUIHelperCallbackEvents.SetHelpHandler)Delegate.Remove(this.pSetHelpHandler, value);
				if (!object.ReferenceEquals(previous, this.pSetHelpHandler))
				{
					this.Unadvise(typeof(ICmnVisualUIHelperCallback), ref this.iCookieICmnVisualUIHelperCallback, ref this.iCookieICmnVisualUIHelperCallbackRefCount);
				}
			}
		}
		/// <summary>
		/// Shares the UI helper callback connection. Handlers may replace the tooltip string by
		/// reference.
		/// </summary>
		public virtual event ICmnVisualUIHelperCallbackEvents.SetToolTipHandler OnSetToolTip
		{
			add
			{
				this.pSetToolTipHandler = (ICmnVisualUIHelperCallbackEvents.SetToolTipHandler)Delegate.Combine(this.pSetToolTipHandler, value);
				this.Advise(typeof(ICmnVisualUIHelperCallback), ref this.iCookieICmnVisualUIHelperCallback, ref this.iCookieICmnVisualUIHelperCallbackRefCount, this.pICmnVisualUIHelperCallbackClass);
			}
			remove
			{
				ICmnVisualUIHelperCallbackEvents.SetToolTipHandler previous = this.pSetToolTipHandler;
				this.pSetToolTipHandler = (ICmnVisualUIHelperCallbackEvents.SetToolTipHandler)Delegate.Remove(this.pSetToolTipHandler, value);
				if (!object.ReferenceEquals(previous, this.pSetToolTipHandler))
				{
					this.Unadvise(typeof(ICmnVisualUIHelperCallback), ref this.iCookieICmnVisualUIHelperCallback, ref this.iCookieICmnVisualUIHelperCallbackRefCount);
				}
			}
		}
		/// <summary>
		/// Shares the UI helper callback connection. Handlers may set Cancel to refuse entering a
		/// modal state.
		/// </summary>
		public virtual event ICmnVisualUIHelperCallbackEvents.EnterModalHandler OnEnterModal
		{
			add
			{
				this.pEnterModalHandler = (ICmnVisualUIHelperCallbackEvents.EnterModalHandler)Delegate.Combine(this.pEnterModalHandler, value);
				this.Advise(typeof(ICmnVisualUIHelperCallback), ref this.iCookieICmnVisualUIHelperCallback, ref this.iCookieICmnVisualUIHelperCallbackRefCount, this.pICmnVisualUIHelperCallbackClass);
			}
			remove
			{
				ICmnVisualUIHelperCallbackEvents.EnterModalHandler previous = this.pEnterModalHandler;
				this.pEnterModalHandler = (ICmnVisualUIHelperCallbackEvents.EnterModalHandler)Delegate.Remove(this.pEnterModalHandler, value);
				if (!object.ReferenceEquals(previous, this.pEnterModalHandler))
				{
					this.Unadvise(typeof(ICmnVisualUIHelperCallback), ref this.iCookieICmnVisualUIHelperCallback, ref this.iCookieICmnVisualUIHelperCallbackRefCount);
				}
			}
		}
		/// <summary>
		/// Last of the five UI helper callback events; the connection closes only when all five are
		/// empty.
		/// </summary>
		public virtual event ICmnVisualUIHelperCallbackEvents.LeaveModalHandler OnLeaveModal
		{
			add
			{
				this.pLeaveModalHandler = (ICmnVisualUIHelperCallbackEvents.LeaveModalHandler)Delegate.Combine(this.pLeaveModalHandler, value);
				this.Advise(typeof(ICmnVisualUIHelperCallback), ref this.iCookieICmnVisualUIHelperCallback, ref this.iCookieICmnVisualUIHelperCallbackRefCount, this.pICmnVisualUIHelperCallbackClass);
			}
			remove
			{
				ICmnVisualUIHelperCallbackEvents.LeaveModalHandler previous = this.pLeaveModalHandler;
				this.pLeaveModalHandler = (ICmnVisualUIHelperCallbackEvents.LeaveModalHandler)Delegate.Remove(this.pLeaveModalHandler, value);
				if (!object.ReferenceEquals(previous, this.pLeaveModalHandler))
				{
					this.Unadvise(typeof(ICmnVisualUIHelperCallback), ref this.iCookieICmnVisualUIHelperCallback, ref this.iCookieICmnVisualUIHelperCallbackRefCount);
				}
			}
		}
		/// <summary>
		/// Connects a sink to the control's connection point for the given interface, or adds one
		/// to the count if already connected. The cookie and count are passed by reference, so the
		/// per-interface fields are updated in place.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal void Advise(Type type, ref int iCookie, ref int iRefCount, object pEvents)
		{
			// Locks on this wrapper so two concurrent Advise or Unadvise calls cannot both see a
			// zero cookie and open two connections.
			Monitor.Enter(this);
			try
			{
				// A zero cookie means no connection exists yet, so this call has to make one.
				if (iCookie == 0)
				{
					IConnectionPoint connectionPoint = null;
					// The container comes from GetOcx with no null check, so the control instance
					// must exist by the time the first handler is added for an interface.
					IConnectionPointContainer connectionPointContainer = (IConnectionPointContainer)this.GetOcx();
					// The connection point is looked up by the interface type's GUID, so each
					// event interface gets its own point.
					Guid gUID = type.GUID;
					connectionPointContainer.FindConnectionPoint(ref gUID, out connectionPoint);
					// The connection point returns the new cookie straight into the caller's
					// field.
					connectionPoint.Advise(pEvents, out iCookie);
					// The connection point interface is only needed for this call, so its runtime
					// wrapper is released at once.
					Marshal.ReleaseComObject(connectionPoint);
					// The count rises only if a nonzero cookie came back. If it stays zero, the
					// next add tries to connect again.
					if (iCookie != 0)
					{
						iRefCount = iRefCount + 1;
					}
				}
				else
				{
					// Already connected: only the count grows. For example, cookie nonzero and
					// count 2 becomes count 3.
					iRefCount = iRefCount + 1;
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
		/// <summary>
		/// Counterpart of Advise. It disconnects only when the last counted subscription goes, and
		/// otherwise just decrements.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal void Unadvise(Type type, ref int iCookie, ref int iRefCount)
		{
			Monitor.Enter(this);
			try
			{
				// Disconnects only when this call removes the final subscription. With a count of
				// 2 it skips to the decrement, leaving 1 and the connection open.
				if (iCookie != 0 && iRefCount == 1)
				{
					IConnectionPoint connectionPoint = null;
					// The control is looked up again rather than cached, so it must still exist
					// when the last handler is removed.
					IConnectionPointContainer connectionPointContainer = (IConnectionPointContainer)this.GetOcx();
					Guid gUID = type.GUID;
					connectionPointContainer.FindConnectionPoint(ref gUID, out connectionPoint);
					connectionPoint.Unadvise(iCookie);
					Marshal.ReleaseComObject(connectionPoint);
					// Resetting the cookie lets a later Advise reconnect from scratch.
					iCookie = 0;
				}
				// Runs on every path, including after a disconnect, where 1 becomes 0.
				iRefCount = iRefCount - 1;
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
		/// <summary>
		/// Creates the ActiveX instance for the class ID given to the base constructor.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override object CreateInstanceCore(Guid clsid)
		{
			object result;
			// The base creation runs inside a CActivationContext scope, which is disposed when
			// creation returns or throws.
			using (new CActivationContext())
			{
				GC.KeepAlive(this);
				result = base.CreateInstanceCore(clsid);
			}
			return result;
		}
		/// <summary>
		/// Routes two window messages past AxHost's own handling.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void WndProc(ref Message m)
		{
			uint msg = (uint)m.Msg;
			// Messages 78 and 44 go straight to DefWndProc and return early. Every other message
			// takes the normal AxHost path.
			if (msg == 78u || msg == 44u)
			{
				this.DefWndProc(ref m);
				return;
			}
			base.WndProc(ref m);
		}
		/// <summary>
		/// Sink registered on the IWorkflowBarEvents connection point. The control calls its Fire
		/// methods, which relay the calls to the parent's handler fields.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal class IWorkflowBarEventsClass : CEventClass, IWorkflowBarEvents
		{
			/// <summary>
			/// Strong reference back to the wrapper, needed to reach the handler fields when
			/// firing.
			/// </summary>
			public WorkflowBar pParent;
			public IWorkflowBarEventsClass(WorkflowBar pparent)
			{
				this.pParent = pparent;
			}
			/// <summary>
			/// Relays a size notification to every OnAdviseSize handler.
			/// </summary>
			public virtual void FireAdviseSize(int Width, int Height)
			{
				if (this.pParent.pAdviseSizeHandler != null)
				{
					// Takes a snapshot of the handler list, so handlers added or removed during
					// firing do not change this pass.
					Delegate[] invocationList = this.pParent.pAdviseSizeHandler.GetInvocationList();
					for (int i = 0; i < invocationList.Length; i++)
					{
						Delegate @delegate = invocationList[i];
						if (@delegate != null)
						{
							// Any exception from a handler is swallowed. Later handlers still run,
							// and no error reaches the control.
							try
							{
								((WorkflowBar.AdviseSizeHandler)@delegate).Invoke(Width, Height);
							}
							catch
							{
							}
						}
					}
				}
				// Keeps the sink alive until all handlers have returned.
				GC.KeepAlive(this);
			}
			/// <summary>
			/// Handlers run in subscription order on one shared Cancel variable, so each sees what
			/// earlier ones set. The final value goes back to the control, and a later handler can
			/// clear a Cancel an earlier one set.
			/// </summary>
			public virtual void FireAddingCommand(WORKFLOWBARCOMMAND Command, ref bool Cancel)
			{
				if (this.pParent.pAddingCommandHandler != null)
				{
					Delegate[] invocationList = this.pParent.pAddingCommandHandler.GetInvocationList();
					for (int i = 0; i < invocationList.Length; i++)
					{
						Delegate @delegate = invocationList[i];
						if (@delegate != null)
						{
							try
							{
								((WorkflowBar.AddingCommandHandler)@delegate).Invoke(Command, ref Cancel);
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
			/// Relays the selected command to each OnCommandSelected handler.
			/// </summary>
			public virtual void FireCommandSelected(WORKFLOWBARCOMMAND Command)
			{
				if (this.pParent.pCommandSelectedHandler != null)
				{
					Delegate[] invocationList = this.pParent.pCommandSelectedHandler.GetInvocationList();
					for (int i = 0; i < invocationList.Length; i++)
					{
						Delegate @delegate = invocationList[i];
						if (@delegate != null)
						{
							try
							{
								((WorkflowBar.CommandSelectedHandler)@delegate).Invoke(Command);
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
			/// Relays the workflow-start notification. SkipDefault and Cancel are shared across
			/// handlers and returned by reference, as in FireAddingCommand.
			/// </summary>
			public virtual void FireStartingWorkflow(object WFHandler, WORKFLOWBARMODE Mode, object Type, [MarshalAs(UnmanagedType.U1)] bool Continued, ref bool SkipDefault, ref bool Cancel)
			{
				if (this.pParent.pStartingWorkflowHandler != null)
				{
					Delegate[] invocationList = this.pParent.pStartingWorkflowHandler.GetInvocationList();
					for (int i = 0; i < invocationList.Length; i++)
					{
						Delegate @delegate = invocationList[i];
						if (@delegate != null)
						{
							// For each handler, WFHandler goes through CEventClass.AddRef and is
							// then converted by
							// IWorkflowBarEventsConvertOutParameter.ObjectToObject before it is
							// passed.
							try
							{
								((WorkflowBar.StartingWorkflowHandler)@delegate).Invoke(IWorkflowBarEventsConvertOutParameter.ObjectToObject(CEventClass.AddRef(WFHandler)), Mode, Type, Continued, ref SkipDefault, ref Cancel);
							}
							catch
							{
							}
						}
					}
				}
				// CEventClass.Release is called once on WFHandler after the loop, whether or not
				// any handler was subscribed.
				CEventClass.Release(WFHandler);
				GC.KeepAlive(this);
			}
		}
		/// <summary>
		/// Sink for the IWorkflowCreator connection, relaying FireCreateWorkflow to
		/// OnCreateWorkflow handlers.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal class IWorkflowCreatorClass : CEventClass, IWorkflowCreator
		{
			public WorkflowBar pParent;
			public IWorkflowCreatorClass(WorkflowBar pparent)
			{
				this.pParent = pparent;
			}
			/// <summary>
			/// Runs each CreateWorkflow handler from a snapshot, swallowing any exceptions.
			/// </summary>
			public virtual void FireCreateWorkflow()
			{
				if (this.pParent.pCreateWorkflowHandler != null)
				{
					Delegate[] invocationList = this.pParent.pCreateWorkflowHandler.GetInvocationList();
					for (int i = 0; i < invocationList.Length; i++)
					{
						Delegate @delegate = invocationList[i];
						if (@delegate != null)
						{
							try
							{
								((IWorkflowCreatorEvents.CreateWorkflowHandler)@delegate).Invoke();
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
		/// Sink for the IWorkflowImporter connection, relaying to OnImportWorkflow handlers.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal class IWorkflowImporterClass : CEventClass, IWorkflowImporter
		{
			public WorkflowBar pParent;
			public IWorkflowImporterClass(WorkflowBar pparent)
			{
				this.pParent = pparent;
			}
			public virtual void FireImportWorkflow()
			{
				if (this.pParent.pImportWorkflowHandler != null)
				{
					Delegate[] invocationList = this.pParent.pImportWorkflowHandler.GetInvocationList();
					for (int i = 0; i < invocationList.Length; i++)
					{
						Delegate @delegate = invocationList[i];
						if (@delegate != null)
						{
							try
							{
								((IWorkflowImporterEvents.ImportWorkflowHandler)@delegate).Invoke();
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
		/// Sink for the IWorkflowModifier connection.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal class IWorkflowModifierClass : CEventClass, IWorkflowModifier
		{
			public WorkflowBar pParent;
			public IWorkflowModifierClass(WorkflowBar pparent)
			{
				this.pParent = pparent;
			}
			/// <summary>
			/// Passes the step index and the read-only flag (a one-byte boolean) unchanged to each
			/// handler.
			/// </summary>
			public virtual void FireModifyWorkflow(int StepIndex, [MarshalAs(UnmanagedType.U1)] bool ReadOnly)
			{
				if (this.pParent.pModifyWorkflowHandler != null)
				{
					Delegate[] invocationList = this.pParent.pModifyWorkflowHandler.GetInvocationList();
					for (int i = 0; i < invocationList.Length; i++)
					{
						Delegate @delegate = invocationList[i];
						if (@delegate != null)
						{
							try
							{
								((IWorkflowModifierEvents.ModifyWorkflowHandler)@delegate).Invoke(StepIndex, ReadOnly);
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
		/// Sink for the IDocumentCreator connection, relaying to OnCreateDocument handlers.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal class IDocumentCreatorClass : CEventClass, IDocumentCreator
		{
			public WorkflowBar pParent;
			public IDocumentCreatorClass(WorkflowBar pparent)
			{
				this.pParent = pparent;
			}
			public virtual void FireCreateDocument()
			{
				if (this.pParent.pCreateDocumentHandler != null)
				{
					Delegate[] invocationList = this.pParent.pCreateDocumentHandler.GetInvocationList();
					for (int i = 0; i < invocationList.Length; i++)
					{
						Delegate @delegate = invocationList[i];
						if (@delegate != null)
						{
							try
							{
								((IDocumentCreatorEvents.CreateDocumentHandler)@delegate).Invoke();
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
		/// Sink for the IScannerCreator connection, relaying to OnCreateScanner handlers.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal class IScannerCreatorClass : CEventClass, IScannerCreator
		{
			public WorkflowBar pParent;
			public IScannerCreatorClass(WorkflowBar pparent)
			{
				this.pParent = pparent;
			}
			public virtual void FireCreateScanner()
			{
				if (this.pParent.pCreateScannerHandler != null)
				{
					Delegate[] invocationList = this.pParent.pCreateScannerHandler.GetInvocationList();
					for (int i = 0; i < invocationList.Length; i++)
					{
						Delegate @delegate = invocationList[i];
						if (@delegate != null)
						{
							try
							{
								((IScannerCreatorEvents.CreateScannerHandler)@delegate).Invoke();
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
		/// Sink for the IDocumentCloser connection, relaying to OnCloseDocument handlers.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal class IDocumentCloserClass : CEventClass, IDocumentCloser
		{
			public WorkflowBar pParent;
			public IDocumentCloserClass(WorkflowBar pparent)
			{
				this.pParent = pparent;
			}
			public virtual void FireCloseDocument()
			{
				if (this.pParent.pCloseDocumentHandler != null)
				{
					Delegate[] invocationList = this.pParent.pCloseDocumentHandler.GetInvocationList();
					for (int i = 0; i < invocationList.Length; i++)
					{
						Delegate @delegate = invocationList[i];
						if (@delegate != null)
						{
							try
							{
								((IDocumentCloserEvents.CloseDocumentHandler)@delegate).Invoke();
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
		/// Sink for the IApplicationCloser connection, relaying to OnCloseApplication handlers.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal class IApplicationCloserClass : CEventClass, IApplicationCloser
		{
			public WorkflowBar pParent;
			public IApplicationCloserClass(WorkflowBar pparent)
			{
				this.pParent = pparent;
			}
			public virtual void FireCloseApplication()
			{
				if (this.pParent.pCloseApplicationHandler != null)
				{
					Delegate[] invocationList = this.pParent.pCloseApplicationHandler.GetInvocationList();
					for (int i = 0; i < invocationList.Length; i++)
					{
						Delegate @delegate = invocationList[i];
						if (@delegate != null)
						{
							try
							{
								((IApplicationCloserEvents.CloseApplicationHandler)@delegate).Invoke();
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
		/// Sink for the IMachineCloser connection, relaying to OnCloseMachine handlers.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal class IMachineCloserClass : CEventClass, IMachineCloser
		{
			public WorkflowBar pParent;
			public IMachineCloserClass(WorkflowBar pparent)
			{
				this.pParent = pparent;
			}
			public virtual void FireCloseMachine()
			{
				if (this.pParent.pCloseMachineHandler != null)
				{
					Delegate[] invocationList = this.pParent.pCloseMachineHandler.GetInvocationList();
					for (int i = 0; i < invocationList.Length; i++)
					{
						Delegate @delegate = invocationList[i];
						if (@delegate != null)
						{
							try
							{
								((IMachineCloserEvents.CloseMachineHandler)@delegate).Invoke();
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
		/// Sink for the IResourceProvider connection. It is the single entry point for all four
		/// resource events.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal class IResourceProviderClass : CEventClass, IResourceProvider
		{
			public WorkflowBar pParent;
			public IResourceProviderClass(WorkflowBar pparent)
			{
				this.pParent = pparent;
			}
			/// <summary>
			/// Resources is shared by reference across handlers, so a later handler sees and can
			/// replace what an earlier one set. The last value goes back to the control.
			/// </summary>
			public virtual void FireGetResources(RESOURCE_TYPE Type, ref object Resources)
			{
				if (this.pParent.pGetResourcesHandler != null)
				{
					Delegate[] invocationList = this.pParent.pGetResourcesHandler.GetInvocationList();
					for (int i = 0; i < invocationList.Length; i++)
					{
						Delegate @delegate = invocationList[i];
						if (@delegate != null)
						{
							try
							{
								((IResourceProviderEvents.GetResourcesHandler)@delegate).Invoke(Type, ref Resources);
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
			/// Relays a created resource and its type to each OnResourceCreated handler.
			/// </summary>
			public virtual void FireResourceCreated(RESOURCE_TYPE Type, object Resource)
			{
				if (this.pParent.pResourceCreatedHandler != null)
				{
					Delegate[] invocationList = this.pParent.pResourceCreatedHandler.GetInvocationList();
					for (int i = 0; i < invocationList.Length; i++)
					{
						Delegate @delegate = invocationList[i];
						if (@delegate != null)
						{
							try
							{
								((IResourceProviderEvents.ResourceCreatedHandler)@delegate).Invoke(Type, Resource);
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
			/// Relays a changed resource to each OnResourceChanged handler.
			/// </summary>
			public virtual void FireResourceChanged(RESOURCE_TYPE Type, object Resource)
			{
				if (this.pParent.pResourceChangedHandler != null)
				{
					Delegate[] invocationList = this.pParent.pResourceChangedHandler.GetInvocationList();
					for (int i = 0; i < invocationList.Length; i++)
					{
						Delegate @delegate = invocationList[i];
						if (@delegate != null)
						{
							try
							{
								((IResourceProviderEvents.ResourceChangedHandler)@delegate).Invoke(Type, Resource);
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
			/// Relays a selection change to each OnResourceSelectionChanged handler.
			/// </summary>
			public virtual void FireResourceSelectionChanged(RESOURCE_TYPE Type, object Resource)
			{
				if (this.pParent.pResourceSelectionChangedHandler != null)
				{
					Delegate[] invocationList = this.pParent.pResourceSelectionChangedHandler.GetInvocationList();
					for (int i = 0; i < invocationList.Length; i++)
					{
						Delegate @delegate = invocationList[i];
						if (@delegate != null)
						{
							try
							{
								((IResourceProviderEvents.ResourceSelectionChangedHandler)@delegate).Invoke(Type, Resource);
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
		/// Sink for the ICmnVisualUIHelperCallback connection, dispatching to five separate handler
		/// fields.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal class ICmnVisualUIHelperCallbackClass : CEventClass, ICmnVisualUIHelperCallback
		{
			public WorkflowBar pParent;
			public ICmnVisualUIHelperCallbackClass(WorkflowBar pparent)
			{
				this.pParent = pparent;
			}
			/// <summary>
			/// Passes the control's status message string unchanged to each handler.
			/// </summary>
			public virtual void FireSetMessageString(string MessageString)
			{
				if (this.pParent.pSetMessageStringHandler != null)
				{
					Delegate[] invocationList = this.pParent.pSetMessageStringHandler.GetInvocationList();
					for (int i = 0; i < invocationList.Length; i++)
					{
						Delegate @delegate = invocationList[i];
						if (@delegate != null)
						{
							try
							{
								((ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler)@delegate).Invoke(MessageString);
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
			/// Passes a help ID to each OnSetHelp handler.
			/// </summary>
			public virtual void FireSetHelp(int ID)
			{
				if (this.pParent.pSetHelpHandler != null)
				{
					Delegate[] invocationList = this.pParent.pSetHelpHandler.GetInvocationList();
					for (int i = 0; i < invocationList.Length; i++)
					{
						Delegate @delegate = invocationList[i];
						if (@delegate != null)
						{
							try
							{
								((ICmnVisualUIHelperCallbackEvents.SetHelpHandler)@delegate).Invoke(ID);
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
			/// ToolTip is shared by reference, so each handler can read and replace the text, and
			/// the last value is returned to the control.
			/// </summary>
			public virtual void FireSetToolTip(int ID, ref string ToolTip)
			{
				if (this.pParent.pSetToolTipHandler != null)
				{
					Delegate[] invocationList = this.pParent.pSetToolTipHandler.GetInvocationList();
					for (int i = 0; i < invocationList.Length; i++)
					{
						Delegate @delegate = invocationList[i];
						if (@delegate != null)
						{
							try
							{
								((ICmnVisualUIHelperCallbackEvents.SetToolTipHandler)@delegate).Invoke(ID, ref ToolTip);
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
			/// Cancel is shared across handlers and returned, so any handler can block entering the
			/// modal state unless a later one clears it.
			/// </summary>
			public virtual void FireEnterModal(ref bool Cancel)
			{
				if (this.pParent.pEnterModalHandler != null)
				{
					Delegate[] invocationList = this.pParent.pEnterModalHandler.GetInvocationList();
					for (int i = 0; i < invocationList.Length; i++)
					{
						Delegate @delegate = invocationList[i];
						if (@delegate != null)
						{
							try
							{
								((ICmnVisualUIHelperCallbackEvents.EnterModalHandler)@delegate).Invoke(ref Cancel);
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
			/// Notifies each handler that the modal state has ended.
			/// </summary>
			public virtual void FireLeaveModal()
			{
				if (this.pParent.pLeaveModalHandler != null)
				{
					Delegate[] invocationList = this.pParent.pLeaveModalHandler.GetInvocationList();
					for (int i = 0; i < invocationList.Length; i++)
					{
						Delegate @delegate = invocationList[i];
						if (@delegate != null)
						{
							try
							{
								((ICmnVisualUIHelperCallbackEvents.LeaveModalHandler)@delegate).Invoke();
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
		/// Cancel is by reference so handlers can stop a command from being added.
		/// </summary>
		public delegate void AddingCommandHandler(WORKFLOWBARCOMMAND Command, ref bool Cancel);
        /// <summary>
        /// Receives the width and height reported with the size notification.
        /// </summary>
        public delegate void AdviseSizeHandler(int Width, int Height);
		public delegate void CommandSelectedHandler(WORKFLOWBARCOMMAND Command);
		/// <summary>
		/// Continued is marshalled as a one-byte boolean; SkipDefault and Cancel are returned to
		/// the control by reference.
		/// </summary>
		public delegate void StartingWorkflowHandler(object WFHandler, WORKFLOWBARMODE Mode, object Type, [MarshalAs(UnmanagedType.U1)] bool Continued, ref bool SkipDefault, ref bool Cancel);
	}
}
