/*
 * Wraps a COM ActiveX character-bar control as a Windows Forms control by deriving from AxHost. It
 * forwards method calls and property access to the live COM object and relays that object's events
 * to .NET delegates. Every wrapper fetches the object with GetOcx, casts it to one of three COM
 * interfaces, throws InvalidActiveXStateException when no object exists yet, forwards the call,
 * then keeps itself alive until the call returns. Event subscription runs through Advise and
 * Unadvise, which open one connection point per event interface and share it among that
 * interface's events by reference counting. Two nested sink classes receive the COM callbacks and
 * invoke each stored delegate in turn, swallowing handler exceptions.
 */
namespace DormeTra.ToolBoxes {
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;

/// <summary>
/// ToolboxItem and DesignTimeVisible let the designer offer this control. For each of two event
/// interfaces the class holds a connection cookie, a subscriber count and a sink object, plus one
/// delegate field per event. Within this class, the cookies and counts are written only by the
/// constructor, Advise and Unadvise, and the handler fields only by the constructor and the event
/// accessors.
/// </summary>
[ToolboxItem(true), DesignTimeVisible(true)]
public class CharacterBar : AxHost, ICmnVisual, ICmnVisualUIHelper, ICmnVisualUIHelperCallbackEvents {
  /// <summary>
  /// Cookie that IConnectionPoint.Advise returned for the ICharacterBarEvents connection. Zero
  /// means no connection is open, and Unadvise sets it back to zero after disconnecting.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
  internal int iCookieICharacterBarEvents;
  /// <summary>
  /// Counts adds against removals that took effect, summed over all seven ICharacterBarEvents
  /// events. Unadvise disconnects only when this is 1.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal int iCookieICharacterBarEventsRefCount;
  /// <summary>
  /// Sink passed to the connection point for ICharacterBarEvents. It is created once in the
  /// constructor and reused by every Advise on that interface.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal ICharacterBarEventsClass pICharacterBarEventsClass;
  /// <summary>
  /// Cookie for the ICmnVisualUIHelperCallback connection, with the same zero-means-closed rule as
  /// the character-bar cookie.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
  internal int iCookieICmnVisualUIHelperCallback;
  /// <summary>
  /// Subscriber count shared by the five UI-helper events, kept by Advise and Unadvise.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal int iCookieICmnVisualUIHelperCallbackRefCount;
  /// <summary>
  /// Sink passed to the connection point for the UI-helper callbacks, built once in the
  /// constructor.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal ICmnVisualUIHelperCallbackClass pICmnVisualUIHelperCallbackClass;
  public delegate void SetLineCountHandler(
                   int Count);

  [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal SetLineCountHandler pSetLineCountHandler;
  public delegate void CharacterHandler(
                   ushort Character);

  [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal CharacterHandler pCharacterHandler;
  /// <summary>
  /// Cancel is by reference, so a handler can set it and every later handler sees that value.
  /// </summary>
  public delegate void AddRangeHandler(
                   CHARACTERBARRANGE Range, 
                   ref bool Cancel);

  [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
  internal AddRangeHandler pAddRangeHandler;
  /// <summary>
  /// Enabled is marshalled as a one-byte boolean.
  /// </summary>
  public delegate void RangeChangedHandler(
                   CHARACTERBARRANGE Range, 
                   [In, MarshalAs(UnmanagedType.U1)] bool Enabled);

  [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
  internal RangeChangedHandler pRangeChangedHandler;
  /// <summary>
  /// Carries both Enabled and a by-reference Cancel, so handlers can veto the change before it
  /// happens.
  /// </summary>
  public delegate void RangeChangingHandler(
                   CHARACTERBARRANGE Range, 
                   [In, MarshalAs(UnmanagedType.U1)] bool Enabled, 
                   ref bool Cancel);

  [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal RangeChangingHandler pRangeChangingHandler;
  /// <summary>
  /// Supported is by reference, so a handler may fill in or replace the array that goes back
  /// through the sink.
  /// </summary>
  public delegate void OfflineSupportedCharactersHandler(
                   ushort[] Characters, 
                   ref bool[] Supported);

  [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal OfflineSupportedCharactersHandler pOfflineSupportedCharactersHandler;
  /// <summary>
  /// Enabled is by reference, so a handler may fill in or replace the array that goes back through
  /// the sink.
  /// </summary>
  public delegate void OfflineEnabledCharactersHandler(
                   ushort[] Characters, 
                   ref bool[] Enabled);

  [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal OfflineEnabledCharactersHandler pOfflineEnabledCharactersHandler;
  /// <summary>
  /// The five UI-helper handler fields use delegate types nested in
  /// ICmnVisualUIHelperCallbackEvents rather than types declared in this class.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler pSetMessageStringHandler;
  [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
  internal ICmnVisualUIHelperCallbackEvents.SetHelpHandler pSetHelpHandler;
  [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal ICmnVisualUIHelperCallbackEvents.SetToolTipHandler pSetToolTipHandler;
  [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal ICmnVisualUIHelperCallbackEvents.EnterModalHandler pEnterModalHandler;
  [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
  internal ICmnVisualUIHelperCallbackEvents.LeaveModalHandler pLeaveModalHandler;
  /// <summary>
  /// Passes a fixed CLSID string to AxHost, which uses it when it later creates the COM object. The
  /// constructor body only resets the subscription state and builds the two sinks.
  /// </summary>
  public CharacterBar() : 
          base("047291F3-5E64-4060-96F5-88045604A4C2"){
    // f becomes true only after every assignment succeeds. If anything throws first, the finally
    // block disposes the half-built control before the exception leaves the constructor.
    bool f = false;
    try {
      iCookieICharacterBarEvents = 0;
      iCookieICharacterBarEventsRefCount = 0;
      pSetLineCountHandler = null;
      pCharacterHandler = null;
      pAddRangeHandler = null;
      pRangeChangedHandler = null;
      pRangeChangingHandler = null;
      pOfflineSupportedCharactersHandler = null;
      pOfflineEnabledCharactersHandler = null;
      // The sink is built here with this as parent, so it already exists when the first event add
      // reaches Advise.
      pICharacterBarEventsClass = new ICharacterBarEventsClass(this);
      iCookieICmnVisualUIHelperCallback = 0;
      iCookieICmnVisualUIHelperCallbackRefCount = 0;
      pSetMessageStringHandler = null;
      pSetHelpHandler = null;
      pSetToolTipHandler = null;
      pEnterModalHandler = null;
      pLeaveModalHandler = null;
      // The second sink is built the same way, for the UI-helper callback interface.
      pICmnVisualUIHelperCallbackClass = new ICmnVisualUIHelperCallbackClass(this);
      f = true;
    }
    finally {
      if ((f == false)) {
        this.Dispose(true);
      }
    }
  }

  // method: Attach
  public void Attach(
                   object Document){
    // GetOcx yields null when no COM object exists yet. The explicit cast then gives null, and the
    // check below turns that into InvalidActiveXStateException. An object lacking the interface
    // would instead fail at the cast with InvalidCastException.
    ICharacterBar Target = ((ICharacterBar)(this.GetOcx()));
    if ((Target == null)) {
      throw new AxHost.InvalidActiveXStateException("Attach", AxHost.ActiveXInvokeKind.MethodInvoke);
    }
    // The document is passed through ICharacterBarConvertInParameter.ObjectToObject before it
    // reaches the COM method.
    Target.Attach(ICharacterBarConvertInParameter.ObjectToObject(Document));
    // Keeps this wrapper reachable until the COM call has returned, so it can't be collected
    // mid-call. Every wrapper below ends the same way.
    GC.KeepAlive(this);
  }

  // method: Detach
  public void Detach(){
    // Same null check and forwarding as Attach, with no argument.
    ICharacterBar Target = ((ICharacterBar)(this.GetOcx()));
    if ((Target == null)) {
      throw new AxHost.InvalidActiveXStateException("Detach", AxHost.ActiveXInvokeKind.MethodInvoke);
    }
    Target.Detach();
    GC.KeepAlive(this);
  }

  // method: GetCommandState
  public virtual void GetCommandState(
                   int CommandID, 
                   ref bool Enabled, 
                   ref bool Checked){
    // This overload goes through ICmnVisualUIHelper with a numeric command ID, and takes Enabled
    // before Checked.
    ICmnVisualUIHelper Target = ((ICmnVisualUIHelper)(this.GetOcx()));
    if ((Target == null)) {
      throw new AxHost.InvalidActiveXStateException("GetCommandState", AxHost.ActiveXInvokeKind.MethodInvoke);
    }
    Target.GetCommandState(CommandID, ref Enabled, ref Checked);
    GC.KeepAlive(this);
  }

  // method: GetCommandState
  public void GetCommandState(
                   CHARACTERBARCOMMAND Command, 
                   ref bool Checked, 
                   ref bool Enabled){
    // This overload goes through ICharacterBar with a CHARACTERBARCOMMAND and takes Checked before
    // Enabled. A caller switching overloads must swap its arguments.
    ICharacterBar Target = ((ICharacterBar)(this.GetOcx()));
    if ((Target == null)) {
      throw new AxHost.InvalidActiveXStateException("GetCommandState", AxHost.ActiveXInvokeKind.MethodInvoke);
    }
    // The interface declares these as out, so the values the caller put in Checked and Enabled are
    // not read, only overwritten.
    Target.GetCommandState(Command, out Checked, out Enabled);
    GC.KeepAlive(this);
  }

  // method: ExecuteCommand
  public virtual void ExecuteCommand(
                   int CommandID){
    // Numeric command ID, routed through ICmnVisualUIHelper.
    ICmnVisualUIHelper Target = ((ICmnVisualUIHelper)(this.GetOcx()));
    if ((Target == null)) {
      throw new AxHost.InvalidActiveXStateException("ExecuteCommand", AxHost.ActiveXInvokeKind.MethodInvoke);
    }
    Target.ExecuteCommand(CommandID);
    GC.KeepAlive(this);
  }

  // method: ExecuteCommand
  public void ExecuteCommand(
                   CHARACTERBARCOMMAND Command){
    // Enum command, routed through ICharacterBar instead.
    ICharacterBar Target = ((ICharacterBar)(this.GetOcx()));
    if ((Target == null)) {
      throw new AxHost.InvalidActiveXStateException("ExecuteCommand", AxHost.ActiveXInvokeKind.MethodInvoke);
    }
    Target.ExecuteCommand(Command);
    GC.KeepAlive(this);
  }

  // method: LineHeight
  public int LineHeight(
                   int LineCount, 
                   CHARACTERBARALIGNMENT Alignment){
    // No range check is done on LineCount here; the result comes straight from the COM object.
    ICharacterBar Target = ((ICharacterBar)(this.GetOcx()));
    if ((Target == null)) {
      throw new AxHost.InvalidActiveXStateException("LineHeight", AxHost.ActiveXInvokeKind.MethodInvoke);
    }
    int retval = Target.LineHeight(LineCount, Alignment);
    GC.KeepAlive(this);
    return retval;
  }

  // property: Bar
  [Bindable(true), DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden), DispId(105)]
  public bool Bar {
    // Bar is marshalled as a one-byte boolean in both directions. The property is hidden from
    // designer serialization, so a value set in the designer isn't written into generated code.
    [return: MarshalAs(UnmanagedType.U1)]
    get {
      // Getter and setter each fetch the object afresh, so reading before the control is created
      // throws rather than returning a default.
      ICharacterBar Target = ((ICharacterBar)(this.GetOcx()));
      if ((Target == null)) {
        throw new AxHost.InvalidActiveXStateException("Bar", AxHost.ActiveXInvokeKind.PropertyGet);
      }
      bool retval = Target.Bar;
      GC.KeepAlive(this);
      return retval;
    }
    [param: MarshalAs(UnmanagedType.U1)]
    set {
      ICharacterBar Target = ((ICharacterBar)(this.GetOcx()));
      if ((Target == null)) {
        throw new AxHost.InvalidActiveXStateException("Bar", AxHost.ActiveXInvokeKind.PropertySet);
      }
      Target.Bar = value;
      GC.KeepAlive(this);
    }
  }

  // property: BarLineCount
  [Bindable(true), DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden), DispId(103)]
  public int BarLineCount {
    // The count is forwarded unchecked in both directions; the COM object alone decides what
    // values it accepts.
    get {
      ICharacterBar Target = ((ICharacterBar)(this.GetOcx()));
      if ((Target == null)) {
        throw new AxHost.InvalidActiveXStateException("BarLineCount", AxHost.ActiveXInvokeKind.PropertyGet);
      }
      int retval = Target.BarLineCount;
      GC.KeepAlive(this);
      return retval;
    }
    set {
      // Setting passes the value as given, with no local copy kept.
      ICharacterBar Target = ((ICharacterBar)(this.GetOcx()));
      if ((Target == null)) {
        throw new AxHost.InvalidActiveXStateException("BarLineCount", AxHost.ActiveXInvokeKind.PropertySet);
      }
      Target.BarLineCount = value;
      GC.KeepAlive(this);
    }
  }

  // property: Visibility
  [Bindable(true), DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden), DispId(106)]
  public CHARACTERBARVISIBILITY Visibility {
    // Visibility is a CHARACTERBARVISIBILITY value read from and written to the COM object.
    get {
      ICharacterBar Target = ((ICharacterBar)(this.GetOcx()));
      if ((Target == null)) {
        throw new AxHost.InvalidActiveXStateException("Visibility", AxHost.ActiveXInvokeKind.PropertyGet);
      }
      CHARACTERBARVISIBILITY retval = Target.Visibility;
      GC.KeepAlive(this);
      return retval;
    }
    set {
      ICharacterBar Target = ((ICharacterBar)(this.GetOcx()));
      if ((Target == null)) {
        throw new AxHost.InvalidActiveXStateException("Visibility", AxHost.ActiveXInvokeKind.PropertySet);
      }
      Target.Visibility = value;
      GC.KeepAlive(this);
    }
  }

  // property: Lock
  [Bindable(true), DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden), DispId(107)]
  public CHARACTERBARLOCK Lock {
    // Lock is a CHARACTERBARLOCK value forwarded the same way.
    get {
      ICharacterBar Target = ((ICharacterBar)(this.GetOcx()));
      if ((Target == null)) {
        throw new AxHost.InvalidActiveXStateException("Lock", AxHost.ActiveXInvokeKind.PropertyGet);
      }
      CHARACTERBARLOCK retval = Target.Lock;
      GC.KeepAlive(this);
      return retval;
    }
    set {
      ICharacterBar Target = ((ICharacterBar)(this.GetOcx()));
      if ((Target == null)) {
        throw new AxHost.InvalidActiveXStateException("Lock", AxHost.ActiveXInvokeKind.PropertySet);
      }
      Target.Lock = value;
      GC.KeepAlive(this);
    }
  }

  // property: SupportedCharactersOnly
  [Bindable(true), DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden), DispId(112)]
  public bool SupportedCharactersOnly {
    // Marshalled as a one-byte boolean, like Bar.
    [return: MarshalAs(UnmanagedType.U1)]
    get {
      ICharacterBar Target = ((ICharacterBar)(this.GetOcx()));
      if ((Target == null)) {
        throw new AxHost.InvalidActiveXStateException("SupportedCharactersOnly", AxHost.ActiveXInvokeKind.PropertyGet);
      }
      bool retval = Target.SupportedCharactersOnly;
      GC.KeepAlive(this);
      return retval;
    }
    [param: MarshalAs(UnmanagedType.U1)]
    set {
      ICharacterBar Target = ((ICharacterBar)(this.GetOcx()));
      if ((Target == null)) {
        throw new AxHost.InvalidActiveXStateException("SupportedCharactersOnly", AxHost.ActiveXInvokeKind.PropertySet);
      }
      Target.SupportedCharactersOnly = value;
      GC.KeepAlive(this);
    }
  }

  // method: GetBarSize
  public  void GetBarSize(
                   ref int Width, 
                   ref int Height, 
                   CHARACTERBARALIGNMENT Alignment, 
                   [In, MarshalAs(UnmanagedType.U1)] bool Commit){
    // Width and Height are by reference, so the COM object can both read and overwrite them.
    // Commit is marshalled as a one-byte boolean.
    ICharacterBar Target = ((ICharacterBar)(this.GetOcx()));
    if ((Target == null)) {
      throw new AxHost.InvalidActiveXStateException("GetBarSize", AxHost.ActiveXInvokeKind.MethodInvoke);
    }
    Target.GetBarSize(ref Width, ref Height, Alignment, Commit);
    GC.KeepAlive(this);
  }

  // property: CharacterSets
  [Bindable(true), DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden), DispId(113)]
  public CHARACTERBARRANGE[] CharacterSets {
    // The getter returns whatever array the COM call yields, with no null or length check.
    get {
      ICharacterBar Target = ((ICharacterBar)(this.GetOcx()));
      if ((Target == null)) {
        throw new AxHost.InvalidActiveXStateException("CharacterSets", AxHost.ActiveXInvokeKind.PropertyGet);
      }
      CHARACTERBARRANGE[] retval = Target.CharacterSets;
      GC.KeepAlive(this);
      return retval;
    }
    // The setter hands the caller's array to the COM object with no null or length check.
    set {
      ICharacterBar Target = ((ICharacterBar)(this.GetOcx()));
      if ((Target == null)) {
        throw new AxHost.InvalidActiveXStateException("CharacterSets", AxHost.ActiveXInvokeKind.PropertySet);
      }
      Target.CharacterSets = value;
      GC.KeepAlive(this);
    }
  }

  // property: RecentCharacters
  [Bindable(true), DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden), DispId(114)]
  public string RecentCharacters {
    // The string goes to and from the COM object unchanged; this wrapper applies no validation.
    get {
      ICharacterBar Target = ((ICharacterBar)(this.GetOcx()));
      if ((Target == null)) {
        throw new AxHost.InvalidActiveXStateException("RecentCharacters", AxHost.ActiveXInvokeKind.PropertyGet);
      }
      string retval = Target.RecentCharacters;
      GC.KeepAlive(this);
      return retval;
    }
    set {
      ICharacterBar Target = ((ICharacterBar)(this.GetOcx()));
      if ((Target == null)) {
        throw new AxHost.InvalidActiveXStateException("RecentCharacters", AxHost.ActiveXInvokeKind.PropertySet);
      }
      Target.RecentCharacters = value;
      GC.KeepAlive(this);
    }
  }

  // method: RefreshCharacters
  public  void RefreshCharacters(){
    // Takes no arguments and returns nothing; it only needs a live COM object.
    ICharacterBar Target = ((ICharacterBar)(this.GetOcx()));
    if ((Target == null)) {
      throw new AxHost.InvalidActiveXStateException("RefreshCharacters", AxHost.ActiveXInvokeKind.MethodInvoke);
    }
    Target.RefreshCharacters();
    GC.KeepAlive(this);
  }

  // method: Int_Attach
  public virtual void Int_Attach(
                   object IproObject){
    // Goes through ICmnVisual rather than ICharacterBar, converting the argument with
    // ICmnVisualConvertInParameter.ObjectToObject first.
    ICmnVisual Target = ((ICmnVisual)(this.GetOcx()));
    if ((Target == null)) {
      throw new AxHost.InvalidActiveXStateException("Int_Attach", AxHost.ActiveXInvokeKind.MethodInvoke);
    }
    Target.Int_Attach(ICmnVisualConvertInParameter.ObjectToObject(IproObject));
    GC.KeepAlive(this);
  }

  // method: Int_Detach
  public virtual void Int_Detach(){
    // Routed through ICmnVisual, like Int_Attach.
    ICmnVisual Target = ((ICmnVisual)(this.GetOcx()));
    if ((Target == null)) {
      throw new AxHost.InvalidActiveXStateException("Int_Detach", AxHost.ActiveXInvokeKind.MethodInvoke);
    }
    Target.Int_Detach();
    GC.KeepAlive(this);
  }

  // method: GetMenu
  public virtual IntPtr GetMenu(
                   int CommandID){
    // Returns the handle value from the COM object unchanged.
    ICmnVisualUIHelper Target = ((ICmnVisualUIHelper)(this.GetOcx()));
    if ((Target == null)) {
      throw new AxHost.InvalidActiveXStateException("GetMenu", AxHost.ActiveXInvokeKind.MethodInvoke);
    }
    IntPtr retval = Target.GetMenu(CommandID);
    GC.KeepAlive(this);
    return retval;
  }

  // method: GetMenuString
  public virtual string GetMenuString(
                   int CommandID){
    // The string for the command ID comes straight from the COM object.
    ICmnVisualUIHelper Target = ((ICmnVisualUIHelper)(this.GetOcx()));
    if ((Target == null)) {
      throw new AxHost.InvalidActiveXStateException("GetMenuString", AxHost.ActiveXInvokeKind.MethodInvoke);
    }
    string retval = Target.GetMenuString(CommandID);
    GC.KeepAlive(this);
    return retval;
  }

  // method: GetMessageString
  public virtual string GetMessageString(
                   int CommandID){
    // Same path as GetMenuString, through ICmnVisualUIHelper.
    ICmnVisualUIHelper Target = ((ICmnVisualUIHelper)(this.GetOcx()));
    if ((Target == null)) {
      throw new AxHost.InvalidActiveXStateException("GetMessageString", AxHost.ActiveXInvokeKind.MethodInvoke);
    }
    string retval = Target.GetMessageString(CommandID);
    GC.KeepAlive(this);
    return retval;
  }

  // method: SetUILang
  public virtual void SetUILang(
                   int lID){
    // The language ID is forwarded as given.
    ICmnVisualUIHelper Target = ((ICmnVisualUIHelper)(this.GetOcx()));
    if ((Target == null)) {
      throw new AxHost.InvalidActiveXStateException("SetUILang", AxHost.ActiveXInvokeKind.MethodInvoke);
    }
    Target.SetUILang(lID);
    GC.KeepAlive(this);
  }

  // method: SetCommandHelpID
  public virtual void SetCommandHelpID(
                   int CommandID, 
                   int HelpID){
    // Pairs a command ID with a help ID on the COM side; nothing is stored locally.
    ICmnVisualUIHelper Target = ((ICmnVisualUIHelper)(this.GetOcx()));
    if ((Target == null)) {
      throw new AxHost.InvalidActiveXStateException("SetCommandHelpID", AxHost.ActiveXInvokeKind.MethodInvoke);
    }
    Target.SetCommandHelpID(CommandID, HelpID);
    GC.KeepAlive(this);
  }

  // method: SetHelpID
  public virtual void SetHelpID(
                   int HelpID){
    // Forwards a single help ID, with no local state kept.
    ICmnVisualUIHelper Target = ((ICmnVisualUIHelper)(this.GetOcx()));
    if ((Target == null)) {
      throw new AxHost.InvalidActiveXStateException("SetHelpID", AxHost.ActiveXInvokeKind.MethodInvoke);
    }
    Target.SetHelpID(HelpID);
    GC.KeepAlive(this);
  }

  // event: OnSetLineCount
  public event SetLineCountHandler OnSetLineCount {
    // Every add, a repeated handler included, raises the shared count through Advise; only the
    // first add opens the connection.
    add {
      this.pSetLineCountHandler = ((SetLineCountHandler)(System.Delegate.Combine(this.pSetLineCountHandler, value)));
      // Advise runs after the delegate is stored, so a callback that arrives as soon as the
      // connection opens already finds the handler.
      this.Advise(typeof(ICharacterBarEvents), ref this.iCookieICharacterBarEvents, ref this.iCookieICharacterBarEventsRefCount, this.pICharacterBarEventsClass);
    }
    remove {
      // Each actual removal lowers the shared count, and the connection closes only when it
      // reaches the last subscriber.
      SetLineCountHandler previous = this.pSetLineCountHandler;
      // Delegate.Remove returns the same instance when value isn't in the list. The reference
      // check below relies on that to skip Unadvise.
      this.pSetLineCountHandler = ((SetLineCountHandler)(System.Delegate.Remove(this.pSetLineCountHandler, value)));
      if (!object.ReferenceEquals(previous, this.pSetLineCountHandler))
        this.Unadvise(typeof(ICharacterBarEvents), ref this.iCookieICharacterBarEvents, ref this.iCookieICharacterBarEventsRefCount);
    }
  }

  // event: OnCharacter
  public event CharacterHandler OnCharacter {
    // Shares cookie and count with the other six ICharacterBarEvents events, so subscribing here
    // after OnSetLineCount only raises the count.
    add {
      this.pCharacterHandler = ((CharacterHandler)(System.Delegate.Combine(this.pCharacterHandler, value)));
      this.Advise(typeof(ICharacterBarEvents), ref this.iCookieICharacterBarEvents, ref this.iCookieICharacterBarEventsRefCount, this.pICharacterBarEventsClass);
    }
    remove {
      // The snapshot is taken before removal so the reference comparison can tell whether anything
      // was removed.
      CharacterHandler previous = this.pCharacterHandler;
      this.pCharacterHandler = ((CharacterHandler)(System.Delegate.Remove(this.pCharacterHandler, value)));
      if (!object.ReferenceEquals(previous, this.pCharacterHandler))
        this.Unadvise(typeof(ICharacterBarEvents), ref this.iCookieICharacterBarEvents, ref this.iCookieICharacterBarEventsRefCount);
    }
  }

  // event: OnAddRange
  public event AddRangeHandler OnAddRange {
    // Example: subscribing OnCharacter then OnAddRange leaves the count at 2 with one open
    // connection. Removing OnCharacter drops it to 1; removing OnAddRange then disconnects and
    // returns cookie and count to 0.
    add {
      this.pAddRangeHandler = ((AddRangeHandler)(System.Delegate.Combine(this.pAddRangeHandler, value)));
      this.Advise(typeof(ICharacterBarEvents), ref this.iCookieICharacterBarEvents, ref this.iCookieICharacterBarEventsRefCount, this.pICharacterBarEventsClass);
    }
    remove {
      AddRangeHandler previous = this.pAddRangeHandler;
      this.pAddRangeHandler = ((AddRangeHandler)(System.Delegate.Remove(this.pAddRangeHandler, value)));
      if (!object.ReferenceEquals(previous, this.pAddRangeHandler))
        this.Unadvise(typeof(ICharacterBarEvents), ref this.iCookieICharacterBarEvents, ref this.iCookieICharacterBarEventsRefCount);
    }
  }

  // event: OnRangeChanged
  public event RangeChangedHandler OnRangeChanged {
    // Same pattern; removing a handler that was never added leaves the count untouched.
    add {
      this.pRangeChangedHandler = ((RangeChangedHandler)(System.Delegate.Combine(this.pRangeChangedHandler, value)));
      this.Advise(typeof(ICharacterBarEvents), ref this.iCookieICharacterBarEvents, ref this.iCookieICharacterBarEventsRefCount, this.pICharacterBarEventsClass);
    }
    remove {
      RangeChangedHandler previous = this.pRangeChangedHandler;
      this.pRangeChangedHandler = ((RangeChangedHandler)(System.Delegate.Remove(this.pRangeChangedHandler, value)));
      if (!object.ReferenceEquals(previous, this.pRangeChangedHandler))
        this.Unadvise(typeof(ICharacterBarEvents), ref this.iCookieICharacterBarEvents, ref this.iCookieICharacterBarEventsRefCount);
    }
  }

  // event: OnRangeChanging
  public event RangeChangingHandler OnRangeChanging {
    // Same shared connection; the sink invokes this handler with a by-reference Cancel.
    add {
      this.pRangeChangingHandler = ((RangeChangingHandler)(System.Delegate.Combine(this.pRangeChangingHandler, value)));
      this.Advise(typeof(ICharacterBarEvents), ref this.iCookieICharacterBarEvents, ref this.iCookieICharacterBarEventsRefCount, this.pICharacterBarEventsClass);
    }
    remove {
      RangeChangingHandler previous = this.pRangeChangingHandler;
      this.pRangeChangingHandler = ((RangeChangingHandler)(System.Delegate.Remove(this.pRangeChangingHandler, value)));
      if (!object.ReferenceEquals(previous, this.pRangeChangingHandler))
        this.Unadvise(typeof(ICharacterBarEvents), ref this.iCookieICharacterBarEvents, ref this.iCookieICharacterBarEventsRefCount);
    }
  }

  // event: OnOfflineSupportedCharacters
  public event OfflineSupportedCharactersHandler OnOfflineSupportedCharacters {
    // Same shared connection, used for the supported-characters query.
    add {
      this.pOfflineSupportedCharactersHandler = ((OfflineSupportedCharactersHandler)(System.Delegate.Combine(this.pOfflineSupportedCharactersHandler, value)));
      this.Advise(typeof(ICharacterBarEvents), ref this.iCookieICharacterBarEvents, ref this.iCookieICharacterBarEventsRefCount, this.pICharacterBarEventsClass);
    }
    remove {
      OfflineSupportedCharactersHandler previous = this.pOfflineSupportedCharactersHandler;
      this.pOfflineSupportedCharactersHandler = ((OfflineSupportedCharactersHandler)(System.Delegate.Remove(this.pOfflineSupportedCharactersHandler, value)));
      if (!object.ReferenceEquals(previous, this.pOfflineSupportedCharactersHandler))
        this.Unadvise(typeof(ICharacterBarEvents), ref this.iCookieICharacterBarEvents, ref this.iCookieICharacterBarEventsRefCount);
    }
  }

  // event: OnOfflineEnabledCharacters
  public event OfflineEnabledCharactersHandler OnOfflineEnabledCharacters {
    // Same shared connection, used for the enabled-characters query.
    add {
      this.pOfflineEnabledCharactersHandler = ((OfflineEnabledCharactersHandler)(System.Delegate.Combine(this.pOfflineEnabledCharactersHandler, value)));
      this.Advise(typeof(ICharacterBarEvents), ref this.iCookieICharacterBarEvents, ref this.iCookieICharacterBarEventsRefCount, this.pICharacterBarEventsClass);
    }
    remove {
      OfflineEnabledCharactersHandler previous = this.pOfflineEnabledCharactersHandler;
      this.pOfflineEnabledCharactersHandler = ((OfflineEnabledCharactersHandler)(System.Delegate.Remove(this.pOfflineEnabledCharactersHandler, value)));
      if (!object.ReferenceEquals(previous, this.pOfflineEnabledCharactersHandler))
        this.Unadvise(typeof(ICharacterBarEvents), ref this.iCookieICharacterBarEvents, ref this.iCookieICharacterBarEventsRefCount);
    }
  }

  // event: OnSetMessageString
  public virtual event ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler OnSetMessageString {
    // The five UI-helper events share a separate cookie, count and sink, and advise on the
    // ICmnVisualUIHelperCallback interface.
    add {
      this.pSetMessageStringHandler = ((ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler)(System.Delegate.Combine(this.pSetMessageStringHandler, value)));
      this.Advise(typeof(ICmnVisualUIHelperCallback), ref this.iCookieICmnVisualUIHelperCallback, ref this.iCookieICmnVisualUIHelperCallbackRefCount, this.pICmnVisualUIHelperCallbackClass);
    }
    remove {
      ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler previous = this.pSetMessageStringHandler;
      this.pSetMessageStringHandler = ((ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler)(System.Delegate.Remove(this.pSetMessageStringHandler, value)));
      if (!object.ReferenceEquals(previous, this.pSetMessageStringHandler))
        this.Unadvise(typeof(ICmnVisualUIHelperCallback), ref this.iCookieICmnVisualUIHelperCallback, ref this.iCookieICmnVisualUIHelperCallbackRefCount);
    }
  }

  // event: OnSetHelp
  public virtual event ICmnVisualUIHelperCallbackEvents.SetHelpHandler OnSetHelp {
    // Joins the UI-helper connection; only the first of the five events to subscribe opens it.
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

  // event: OnSetToolTip
  public virtual event ICmnVisualUIHelperCallbackEvents.SetToolTipHandler OnSetToolTip {
    // Same UI-helper connection; ToolTip reaches the handler by reference.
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

  // event: OnEnterModal
  public virtual event ICmnVisualUIHelperCallbackEvents.EnterModalHandler OnEnterModal {
    // Same UI-helper connection; handlers receive a by-reference Cancel.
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

  // event: OnLeaveModal
  public virtual event ICmnVisualUIHelperCallbackEvents.LeaveModalHandler OnLeaveModal {
    // Same UI-helper connection, for a callback with no arguments.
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
  /// Opens the connection for one event interface on first use and counts later subscribers. type
  /// supplies the interface GUID, iCookie and iRefCount are the caller's fields for that interface,
  /// and pEvents is the sink that receives callbacks.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  internal void Advise(Type type, ref int iCookie, ref int iRefCount, Object pEvents) {
    // Locks on this so concurrent adds and removes can't both see a zero cookie and open two
    // connections.
    System.Threading.Monitor.Enter(this);
    try {
      if ((iCookie == 0)) {
        System.Runtime.InteropServices.ComTypes.IConnectionPoint icp = null;
        // The COM object must already exist: a null from GetOcx would make the FindConnectionPoint
        // call throw.
        System.Runtime.InteropServices.ComTypes.IConnectionPointContainer icpc = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(this.GetOcx()));
        // The connection point is looked up by the GUID of the .NET interface type, so that type's
        // GUID has to match the COM event interface.
        Guid eventGuid = type.GUID;
        icpc.FindConnectionPoint(ref eventGuid, out icp);
        // Advise writes the new cookie straight into the caller's field through the ref parameter.
        icp.Advise(pEvents, out iCookie);
        // Only the runtime wrapper for the connection point is released; the connection itself
        // stays open under the cookie.
        System.Runtime.InteropServices.Marshal.ReleaseComObject(icp);
        // Counting starts only once a nonzero cookie came back.
        if ((iCookie != 0)) {
          iRefCount = (iRefCount + 1);
        }
      }
      else {
        // The connection is already open, so the new subscriber is only counted.
        iRefCount = (iRefCount + 1);
      }
    }
    finally {
      System.Threading.Monitor.Exit(this);
    }
  }

  /// <summary>
  /// Drops one subscriber and closes the connection when the last one goes. The connection point is
  /// looked up again because Advise released its reference.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  internal void Unadvise(Type type, ref int iCookie, ref int iRefCount) {
    // Same lock as Advise, so a close and an open on the same interface can't interleave.
    System.Threading.Monitor.Enter(this);
    try {
      // Only call Unadvise when this is the last reference to the connection point.
      if (((iCookie != 0) 
                && (iRefCount == 1))) {
        System.Runtime.InteropServices.ComTypes.IConnectionPoint icp = null;
        System.Runtime.InteropServices.ComTypes.IConnectionPointContainer icpc = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(this.GetOcx()));
        // Same GUID lookup as Advise, so the same connection point is found.
        Guid eventGuid = type.GUID;
        icpc.FindConnectionPoint(ref eventGuid, out icp);
        icp.Unadvise(iCookie);
        System.Runtime.InteropServices.Marshal.ReleaseComObject(icp);
        // Resetting to zero lets the next Advise reopen the connection.
        iCookie = 0;
      }
      // The count falls on every call, whether or not the connection was closed. From 1 it reaches
      // 0 together with the zeroed cookie.
      iRefCount = (iRefCount - 1);
    }
    finally {
      System.Threading.Monitor.Exit(this);
    }
  }

  /// <summary>
  /// Creates the COM object while a CActivationContext exists, and disposes that context once
  /// creation finishes, whether it succeeds or throws.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  protected override System.Object CreateInstanceCore(Guid clsid) {
    CActivationContext actctx = default(CActivationContext);
    object obj;

    // The context is created before the base call so it exists for the whole of
    // base.CreateInstanceCore.
    CActivationContext pactctx = new CActivationContext();
    bool f = false;
    try {
      actctx = pactctx;
      GC.KeepAlive(this);
      obj = base.CreateInstanceCore(clsid);
      f = true;
    }
    finally {
      // On failure the context is disposed here and the exception propagates, so the later Dispose
      // isn't reached. On success only the later Dispose runs.
      if ((f == false)) {
        ((System.IDisposable)(actctx)).Dispose();
      }
    }
    ((System.IDisposable)(actctx)).Dispose();
    return obj;
  }

  /// <summary>
  /// Window messages numbered 44 and 78 go straight to DefWndProc and skip AxHost's own handling.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  protected override void WndProc(ref Message m) {
    switch (m.Msg) {
      case 44:
      case 78:
        DefWndProc(ref m);
        return;
    }
    // All other messages take the normal AxHost path.
    base.WndProc(ref m);
    return;
  }

  /// <summary>
  /// Sink passed to the connection point; the COM object calls its Fire methods. Each one reads the
  /// parent's current delegate field, so subscriptions made after Advise are seen at once.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  internal class ICharacterBarEventsClass : CEventClass, ICharacterBarEvents {
    /// <summary>
    /// Back reference, used only to read the parent's handler fields.
    /// </summary>
    public CharacterBar pParent;
    public ICharacterBarEventsClass(CharacterBar pparent) {
      pParent = pparent;
    }

    // event: SetLineCount
    public virtual void FireSetLineCount(
                   int Count) {
      // Null means no subscriber, and nothing is called.
      if ((pParent.pSetLineCountHandler != null)) {
        // The invocation list is a snapshot, so handlers added or removed during firing don't
        // change this round.
        System.Delegate[] dels = pParent.pSetLineCountHandler.GetInvocationList();
        int i = 0;
        for (
        ; (i < dels.Length); 
          i = (i + 1)) {
          System.Delegate del = dels[i];
          if ((del != null)) {
            // Each handler runs in its own try with an empty catch, so one that throws neither
            // stops the later ones nor sends an exception back to the COM caller.
            try {
              ((SetLineCountHandler)(del)).Invoke(Count);
            }
            catch {
            }
          }
        }
      }
      // Keeps the sink reachable until every handler has returned.
      GC.KeepAlive(this);
    }
    // event: Character
    public virtual void FireCharacter(
                   ushort Character) {
      // Same snapshot-and-isolate loop as FireSetLineCount, passing the character code.
      if ((pParent.pCharacterHandler != null)) {
        System.Delegate[] dels = pParent.pCharacterHandler.GetInvocationList();
        int i = 0;
        for (
        ; (i < dels.Length); 
          i = (i + 1)) {
          System.Delegate del = dels[i];
          if ((del != null)) {
            try {
              ((CharacterHandler)(del)).Invoke(Character);
            }
            catch {
            }
          }
        }
      }
      GC.KeepAlive(this);
    }
    // event: AddRange
    public virtual void FireAddRange(
                   CHARACTERBARRANGE Range, 
                   ref bool Cancel) {
      // Cancel passes through each handler in turn, and the value the last one leaves is what goes
      // back. Example: the first sets true and the second leaves it, so the result is true; had
      // the second set false, the result would be false.
      if ((pParent.pAddRangeHandler != null)) {
        System.Delegate[] dels = pParent.pAddRangeHandler.GetInvocationList();
        int i = 0;
        for (
        ; (i < dels.Length); 
          i = (i + 1)) {
          System.Delegate del = dels[i];
          if ((del != null)) {
            // A handler that throws after setting Cancel still keeps its change, because Cancel is
            // by reference.
            try {
              ((AddRangeHandler)(del)).Invoke(Range, ref Cancel);
            }
            catch {
            }
          }
        }
      }
      GC.KeepAlive(this);
    }
    // event: RangeChanged
    public virtual void FireRangeChanged(
                   CHARACTERBARRANGE Range, 
                   [In, MarshalAs(UnmanagedType.U1)] bool Enabled) {
      // Range and Enabled go to each handler unchanged; no handler can alter them.
      if ((pParent.pRangeChangedHandler != null)) {
        System.Delegate[] dels = pParent.pRangeChangedHandler.GetInvocationList();
        int i = 0;
        for (
        ; (i < dels.Length); 
          i = (i + 1)) {
          System.Delegate del = dels[i];
          if ((del != null)) {
            try {
              ((RangeChangedHandler)(del)).Invoke(Range, Enabled);
            }
            catch {
            }
          }
        }
      }
      GC.KeepAlive(this);
    }
    // event: RangeChanging
    public virtual void FireRangeChanging(
                   CHARACTERBARRANGE Range, 
                   [In, MarshalAs(UnmanagedType.U1)] bool Enabled, 
                   ref bool Cancel) {
      // Like FireAddRange, Cancel is shared across handlers, so a later handler can undo an
      // earlier veto.
      if ((pParent.pRangeChangingHandler != null)) {
        System.Delegate[] dels = pParent.pRangeChangingHandler.GetInvocationList();
        int i = 0;
        for (
        ; (i < dels.Length); 
          i = (i + 1)) {
          System.Delegate del = dels[i];
          if ((del != null)) {
            try {
              ((RangeChangingHandler)(del)).Invoke(Range, Enabled, ref Cancel);
            }
            catch {
            }
          }
        }
      }
      GC.KeepAlive(this);
    }
    // event: OfflineSupportedCharacters
    public virtual void FireOfflineSupportedCharacters(
                   ushort[] Characters, 
                   ref bool[] Supported) {
      // Supported is by reference, so a handler may replace the array and the next handler
      // receives the replacement.
      if ((pParent.pOfflineSupportedCharactersHandler != null)) {
        System.Delegate[] dels = pParent.pOfflineSupportedCharactersHandler.GetInvocationList();
        int i = 0;
        for (
        ; (i < dels.Length); 
          i = (i + 1)) {
          System.Delegate del = dels[i];
          if ((del != null)) {
            try {
              ((OfflineSupportedCharactersHandler)(del)).Invoke(Characters, ref Supported);
            }
            catch {
            }
          }
        }
      }
      GC.KeepAlive(this);
    }
    // event: OfflineEnabledCharacters
    public virtual void FireOfflineEnabledCharacters(
                   ushort[] Characters, 
                   ref bool[] Enabled) {
      // Enabled behaves like Supported above: a replaced array carries on to later handlers and
      // back to the caller.
      if ((pParent.pOfflineEnabledCharactersHandler != null)) {
        System.Delegate[] dels = pParent.pOfflineEnabledCharactersHandler.GetInvocationList();
        int i = 0;
        for (
        ; (i < dels.Length); 
          i = (i + 1)) {
          System.Delegate del = dels[i];
          if ((del != null)) {
            try {
              ((OfflineEnabledCharactersHandler)(del)).Invoke(Characters, ref Enabled);
            }
            catch {
            }
          }
        }
      }
      GC.KeepAlive(this);
    }
  }

  /// <summary>
  /// Second sink, for the UI-helper callbacks. It follows the same pattern and reads the parent's
  /// five UI-helper delegate fields.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  internal class ICmnVisualUIHelperCallbackClass : CEventClass, ICmnVisualUIHelperCallback {
    public CharacterBar pParent;
    public ICmnVisualUIHelperCallbackClass(CharacterBar pparent) {
      pParent = pparent;
    }

    // event: SetMessageString
    public virtual void FireSetMessageString(
                   string MessageString) {
      // Null means no subscriber, so the message string is dropped.
      if ((pParent.pSetMessageStringHandler != null)) {
        System.Delegate[] dels = pParent.pSetMessageStringHandler.GetInvocationList();
        int i = 0;
        for (
        ; (i < dels.Length); 
          i = (i + 1)) {
          System.Delegate del = dels[i];
          if ((del != null)) {
            try {
              ((ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler)(del)).Invoke(MessageString);
            }
            catch {
            }
          }
        }
      }
      GC.KeepAlive(this);
    }
    // event: SetHelp
    public virtual void FireSetHelp(
                   int ID) {
      // The help ID goes to every handler unchanged.
      if ((pParent.pSetHelpHandler != null)) {
        System.Delegate[] dels = pParent.pSetHelpHandler.GetInvocationList();
        int i = 0;
        for (
        ; (i < dels.Length); 
          i = (i + 1)) {
          System.Delegate del = dels[i];
          if ((del != null)) {
            try {
              ((ICmnVisualUIHelperCallbackEvents.SetHelpHandler)(del)).Invoke(ID);
            }
            catch {
            }
          }
        }
      }
      GC.KeepAlive(this);
    }
    // event: SetToolTip
    public virtual void FireSetToolTip(
                   int ID, 
                   ref string ToolTip) {
      // ToolTip passes by reference through each handler, so later handlers see, and may
      // overwrite, the text set by earlier ones.
      if ((pParent.pSetToolTipHandler != null)) {
        System.Delegate[] dels = pParent.pSetToolTipHandler.GetInvocationList();
        int i = 0;
        for (
        ; (i < dels.Length); 
          i = (i + 1)) {
          System.Delegate del = dels[i];
          if ((del != null)) {
            try {
              ((ICmnVisualUIHelperCallbackEvents.SetToolTipHandler)(del)).Invoke(ID, ref ToolTip);
            }
            catch {
            }
          }
        }
      }
      GC.KeepAlive(this);
    }
    // event: EnterModal
    public virtual void FireEnterModal(
                   ref bool Cancel) {
      // Cancel is shared across handlers, as in FireAddRange; the last handler's value wins.
      if ((pParent.pEnterModalHandler != null)) {
        System.Delegate[] dels = pParent.pEnterModalHandler.GetInvocationList();
        int i = 0;
        for (
        ; (i < dels.Length); 
          i = (i + 1)) {
          System.Delegate del = dels[i];
          if ((del != null)) {
            try {
              ((ICmnVisualUIHelperCallbackEvents.EnterModalHandler)(del)).Invoke(ref Cancel);
            }
            catch {
            }
          }
        }
      }
      GC.KeepAlive(this);
    }
    // event: LeaveModal
    public virtual void FireLeaveModal() {
      // Takes no arguments, so handlers can only react; they return nothing to the COM caller.
      if ((pParent.pLeaveModalHandler != null)) {
        System.Delegate[] dels = pParent.pLeaveModalHandler.GetInvocationList();
        int i = 0;
        for (
        ; (i < dels.Length); 
          i = (i + 1)) {
          System.Delegate del = dels[i];
          if ((del != null)) {
            try {
              ((ICmnVisualUIHelperCallbackEvents.LeaveModalHandler)(del)).Invoke();
            }
            catch {
            }
          }
        }
      }
      GC.KeepAlive(this);
    }
  }
}
}
