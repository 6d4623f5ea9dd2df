/*
 * Hosts a COM text and annotation control inside a Windows Forms AxHost, so a form can read and
 * set its properties, call its methods and receive its events. Each property and method forwards
 * to the ocx field, and throws InvalidActiveXStateException while that field is null. On Windows,
 * AxHost creates the ActiveX control, AttachInterfaces stores its interface in ocx, and CreateSink
 * connects an AxLFTextEventMulticaster to the control's event connection point; DetachSink breaks
 * that link. On other platforms the constructor sets ocx to an LFTextStandIn that is fed the same
 * kind of listener, and CreateHandle and ProcessMnemonic step around AxHost's window handling.
 * Warning 1591, for a missing XML doc comment on a public member, is off for the file and restored
 * at its end.
 */
#pragma warning disable 1591

namespace AxInterop.FenvoNix
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    
    
    /// <summary>
    /// AxHost uses this class id to find the control, so it must match the string passed to the
    /// base constructor. DefaultEvent makes TextModeChange the event the designer wires up on a
    /// double-click.
    /// </summary>
    [System.Windows.Forms.AxHost.ClsidAttribute("{444e350f-6bd7-40fe-b022-218058df0e04}")]
    [DefaultEvent("TextModeChange")]
    [DesignTimeVisible(true)]
    public class AxLFText : System.Windows.Forms.AxHost
    {
        /// <summary>
        /// Interface of the hosted control. It is set by AttachInterfaces on Windows or by the
        /// constructor elsewhere. Every wrapper member treats null here as "not ready" and throws.
        /// </summary>
        private Interop.FenvoNix._DLFText ocx;
        private AxLFTextEventMulticaster eventMulticaster;
        /// <summary>
        /// Connection between the listener and the COM control's event source. CreateSink sets it
        /// and DetachSink disconnects it.
        /// </summary>
        private System.Windows.Forms.AxHost.ConnectionPointCookie cookie;
        
        /// <summary>
        /// The class id string given to the base constructor is the same one as in ClsidAttribute
        /// above; change both together.
        /// </summary>
        public AxLFText() : 
                base("444e350f-6bd7-40fe-b022-218058df0e04")
        {
            // Registers AboutBox as the handler for AxHost's About verb. AboutBox throws while ocx
            // is null, so the verb only works once the control interface is attached.
            SetAboutBoxDelegate(new System.Windows.Forms.AxHost.AboutBoxDelegate(AboutBox));
            // Off Windows AxHost cannot create the ActiveX control: its managed stand-in takes its
            // place, with the event listener as its sink.
            if (System.Environment.OSVersion.Platform != System.PlatformID.Win32NT)
            {
                this.ocx = new Interop.FenvoNix.LFTextStandIn(this.eventMulticaster = new AxLFTextEventMulticaster(this));
            }
        }
        
        /// <summary>
        /// Hidden keeps the designer from writing this value into generated form code, so it exists
        /// only in the live control and must be set at run time. This is true of every property
        /// here.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.Runtime.InteropServices.DispId(1)]
        public virtual string PageText
        {
            get
            {
                // While ocx is null, each accessor throws InvalidActiveXStateException naming the
                // member and the kind of access (get or set), instead of a NullReferenceException.
                // The same check opens every method below.
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PageText", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                // Returns whatever the control returns, with no conversion.
                return this.ocx.PageText;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PageText", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.PageText = value;
            }
        }
        
        /// <summary>
        /// The public name CtlEditMode maps to EditMode on the control interface. Code that
        /// searches for EditMode on this wrapper will not find it.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.Runtime.InteropServices.DispId(2)]
        public virtual uint CtlEditMode
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CtlEditMode", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                // The uint comes straight from the control. This wrapper defines no meaning or
                // range for it.
                return this.ocx.EditMode;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CtlEditMode", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.EditMode = value;
            }
        }
        
        /// <summary>
        /// Like CtlEditMode, the value is a raw uint passed both ways without checks or masking.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.Runtime.InteropServices.DispId(3)]
        public virtual uint RequestFiringModes
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("RequestFiringModes", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.RequestFiringModes;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("RequestFiringModes", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.RequestFiringModes = value;
            }
        }
        
        /// <summary>
        /// Both accessors forward to the control's TextReadOnly and keep no copy here, so the value
        /// read is always the control's current state.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.Runtime.InteropServices.DispId(4)]
        public virtual bool TextReadOnly
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TextReadOnly", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.TextReadOnly;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TextReadOnly", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.TextReadOnly = value;
            }
        }
        
        /// <summary>
        /// Forwards to the control's AnnotationsReadOnly, the same way TextReadOnly forwards for
        /// the text.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.Runtime.InteropServices.DispId(5)]
        public virtual bool AnnotationsReadOnly
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AnnotationsReadOnly", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.AnnotationsReadOnly;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AnnotationsReadOnly", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.AnnotationsReadOnly = value;
            }
        }
        
        /// <summary>
        /// Both get and set pass through. The wrapper imposes no tie between this flag and the
        /// image-link methods below.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.Runtime.InteropServices.DispId(6)]
        public virtual bool HasImage
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("HasImage", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.HasImage;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("HasImage", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.HasImage = value;
            }
        }
        
        /// <summary>
        /// Passed through unchanged in both directions.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.Runtime.InteropServices.DispId(7)]
        public virtual bool CanDraw
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CanDraw", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.CanDraw;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CanDraw", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.CanDraw = value;
            }
        }
        
        /// <summary>
        /// An int, passed through with no range check.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.Runtime.InteropServices.DispId(8)]
        public virtual int SeeThruBlackouts
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SeeThruBlackouts", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.SeeThruBlackouts;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SeeThruBlackouts", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.SeeThruBlackouts = value;
            }
        }
        
        /// <summary>
        /// An int passed to the control as given. Which values count as "no selection" is decided
        /// by the control, not here.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.Runtime.InteropServices.DispId(9)]
        public virtual int SelectedAnnotation
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SelectedAnnotation", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.SelectedAnnotation;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SelectedAnnotation", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.SelectedAnnotation = value;
            }
        }
        
        /// <summary>
        /// Field-like events with no custom add or remove. Attaching a handler only stores the
        /// delegate here. The control reaches these handlers only through the matching RaiseOn
        /// method below.
        /// </summary>
        public event _DLFTextEvents_TextModeChangeEventHandler TextModeChange;
        
        public event _DLFTextEvents_TextModeRequestEventHandler TextModeRequest;
        
        public event _DLFTextEvents_TextEditingEventHandler TextEditing;
        
        public event _DLFTextEvents_ContextSelectionEventHandler ContextSelection;
        
        public event _DLFTextEvents_NewAnnotationEventHandler NewAnnotation;
        
        public event _DLFTextEvents_DeleteAnnotationRequestEventHandler DeleteAnnotationRequest;
        
        public event _DLFTextEvents_AnnotationColorRequestEventHandler AnnotationColorRequest;
        
        /// <summary>
        /// The one event whose handler is a plain EventHandler. Its RaiseOn method passes
        /// EventArgs, so there is no event-specific data.
        /// </summary>
        public event System.EventHandler FontRequest;
        
        public event _DLFTextEvents_TextFindResultEventHandler TextFindResult;
        
        public event _DLFTextEvents_CriticalErrorEventHandler CriticalError;
        
        public event _DLFTextEvents_AnnotationSelectedEventHandler AnnotationSelected;
        
        /// <summary>
        /// Also reached through the About verb delegate registered in the constructor.
        /// </summary>
        public virtual void AboutBox()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AboutBox", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.AboutBox();
        }

        /// <summary>
        /// The control returns an OLE color as a uint, and GetColorFromOleColor turns it into a
        /// Color. For example, 0x000000FF (laid out as 0x00BBGGRR) becomes red.
        /// </summary>
        public virtual System.Drawing.Color get_ControlColor(uint dwColorID)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("get_ControlColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            uint result = this.ocx.get_ControlColor(dwColorID);
            // The cast back to uint is a no-op on a value that is already uint. The conversion
            // itself happens in GetColorFromOleColor.
            return ((System.Drawing.Color)(System.Windows.Forms.AxHost.GetColorFromOleColor(((uint)(result))))); 
        }
        
        /// <summary>
        /// Unlike the getter, this takes the raw OLE color as a uint, not a Color. A caller holding
        /// a Color must convert it first, for example (uint)ColorTranslator.ToOle(Color.Red), which
        /// gives 0x000000FF.
        /// </summary>
        public virtual void set_ControlColor(uint dwColorID, uint param0)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("set_ControlColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.set_ControlColor(dwColorID, param0);
        }
        
        /// <summary>
        /// Reads a per-item flag for the item nID. The wrapper does not check that nID exists; the
        /// control decides.
        /// </summary>
        public virtual bool get_LinkedToImage(int nID)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("get_LinkedToImage", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool result = this.ocx.get_LinkedToImage(nID);
            return result;
        }
        
        /// <summary>
        /// Sets the flag read by get_LinkedToImage for the same nID.
        /// </summary>
        public virtual void set_LinkedToImage(int nID, bool param0)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("set_LinkedToImage", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.set_LinkedToImage(nID, param0);
        }
        
        /// <summary>
        /// The string is passed by ref, so whatever the control writes back ends up in the caller's
        /// variable.
        /// </summary>
        public virtual void GetPageTextEx(ref string pbstrText)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetPageTextEx", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.GetPageTextEx(ref pbstrText);
        }
        
        /// <summary>
        /// Also takes a ref string, so a value the control assigns replaces the caller's string
        /// after the call.
        /// </summary>
        public virtual void SetPageTextEx(ref string pbstrText)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetPageTextEx", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetPageTextEx(ref pbstrText);
        }
        
        /// <summary>
        /// The file name goes to the control unchanged. The bool result is the control's own
        /// success report; no exception is raised here for a failed load.
        /// </summary>
        public virtual bool LoadTextFromFile(string szFileName)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LoadTextFromFile", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool result = this.ocx.LoadTextFromFile(szFileName);
            return result;
        }
        
        /// <summary>
        /// Passes the text to the control as given.
        /// </summary>
        public virtual void SetErrorText(string szErrorText)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetErrorText", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetErrorText(szErrorText);
        }
        
        /// <summary>
        /// Forwards all five arguments as given and returns the control's bool result. No ids or
        /// flags are checked here.
        /// </summary>
        public virtual bool SetContextMenuItem(int nID, int nMenu, string strItemText, int nFlags, bool bHidden)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetContextMenuItem", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool result = this.ocx.SetContextMenuItem(nID, nMenu, strItemText, nFlags, bHidden);
            return result;
        }
        
        /// <summary>
        /// Takes no arguments; the call goes straight to the control.
        /// </summary>
        public virtual void DeleteAllContextItems()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DeleteAllContextItems", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DeleteAllContextItems();
        }
        
        /// <summary>
        /// All four ref ints are overwritten with the control's values for annotation nID. The
        /// control's values replace whatever the caller passed in. Color comes back as an int here
        /// but goes in as a uint in SetAnnotation. For example, 0x80000005 read here is negative
        /// and must be cast with unchecked((uint)x) to pass it back.
        /// </summary>
        public virtual void GetAnnotation(int nID, ref int pdwStyle, ref int pnStart, ref int pnEnd, ref int pColor)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetAnnotation", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.GetAnnotation(nID, ref pdwStyle, ref pnStart, ref pnEnd, ref pColor);
        }
        
        /// <summary>
        /// Style and color are uint, while the same fields read back through GetAnnotation are int.
        /// Start and end are character positions passed as given.
        /// </summary>
        public virtual void SetAnnotation(int nID, uint dwStyle, int nStart, int nEnd, uint color)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetAnnotation", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetAnnotation(nID, dwStyle, nStart, nEnd, color);
        }
        
        /// <summary>
        /// Returns the control's bool. The wrapper does not check whether nNewID is already in use.
        /// </summary>
        public virtual bool ReassignAnnotID(int nOldID, int nNewID)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ReassignAnnotID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool result = this.ocx.ReassignAnnotID(nOldID, nNewID);
            return result;
        }
        
        /// <summary>
        /// Forwards the id unchanged.
        /// </summary>
        public virtual void DeleteAnnotation(int nID)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DeleteAnnotation", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DeleteAnnotation(nID);
        }
        
        /// <summary>
        /// Takes no arguments; the call goes straight to the control.
        /// </summary>
        public virtual void DeleteAllAnnotations()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DeleteAllAnnotations", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DeleteAllAnnotations();
        }
        
        /// <summary>
        /// The font is given as separate face name, height, style flags and character set. No
        /// System.Drawing.Font is built or checked here.
        /// </summary>
        public virtual void SetFont(string szFaceName, int yHeight, bool bBold, bool bItalic, int byCharSet)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetFont", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetFont(szFaceName, yHeight, bBold, bItalic, byCharSet);
        }
        
        /// <summary>
        /// Returns the control's modified state as an int.
        /// </summary>
        public virtual int GetModified()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetModified", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int result = this.ocx.GetModified();
            return result;
        }
        
        /// <summary>
        /// The flag mask is a uint, while GetModified returns an int. To clear exactly the reported
        /// bits, cast that int to uint.
        /// </summary>
        public virtual void ClearModified(uint dwModFlags)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ClearModified", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ClearModified(dwModFlags);
        }
        
        /// <summary>
        /// Returns the control's int result for the new hit.
        /// </summary>
        public virtual int AddSearchHit(int nStart, int nEnd)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AddSearchHit", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int result = this.ocx.AddSearchHit(nStart, nEnd);
            return result;
        }
        
        /// <summary>
        /// Returns the control's int result. bScrollTo is passed through.
        /// </summary>
        public virtual int SetCurrentSearchHit(int nHitNumber, bool bScrollTo)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCurrentSearchHit", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int result = this.ocx.SetCurrentSearchHit(nHitNumber, bScrollTo);
            return result;
        }
        
        /// <summary>
        /// Takes no arguments; the call goes straight to the control.
        /// </summary>
        public virtual void DeleteAllSearchHits()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DeleteAllSearchHits", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DeleteAllSearchHits();
        }
        
        /// <summary>
        /// Returns the control's bool unchanged.
        /// </summary>
        public virtual bool HasDelimiters()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("HasDelimiters", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool result = this.ocx.HasDelimiters();
            return result;
        }
        
        /// <summary>
        /// The data is a ref object, so the control may replace the caller's value during the call.
        /// </summary>
        public virtual void SetDelimiters(ref object pvarData)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetDelimiters", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetDelimiters(ref pvarData);
        }
        
        /// <summary>
        /// Returns an untyped object from the control. The caller must know and cast its real type.
        /// </summary>
        public virtual object GetWordMap()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetWordMap", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            object result = this.ocx.GetWordMap();
            return result;
        }
        
        /// <summary>
        /// The return value is a word index. pbIsAfterWord is overwritten by the control to report
        /// where the character lies relative to that word.
        /// </summary>
        public virtual int GetWordFromChar(int nCharNum, ref bool pbIsAfterWord)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetWordFromChar", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int result = this.ocx.GetWordFromChar(nCharNum, ref pbIsAfterWord);
            return result;
        }
        
        /// <summary>
        /// The device context handle is passed as an int. The wrapper adds no page handling;
        /// bContinue and the bool result go straight between the caller and the control.
        /// </summary>
        public virtual bool Print(int hDC, int nFlags, bool bContinue)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Print", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool result = this.ocx.Print(hDC, nFlags, bContinue);
            return result;
        }
        
        /// <summary>
        /// The four margins are floats, passed in left, top, right, bottom order.
        /// </summary>
        public virtual void SetPrintMargins(float fLeftPrintMargin, float fTopPrintMargin, float fRightPrintMargin, float fBottomPrintMargin)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetPrintMargins", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetPrintMargins(fLeftPrintMargin, fTopPrintMargin, fRightPrintMargin, fBottomPrintMargin);
        }
        
        /// <summary>
        /// Returns the control's bool unchanged.
        /// </summary>
        public virtual bool IsTextSelected()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("IsTextSelected", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool result = this.ocx.IsTextSelected();
            return result;
        }
        
        /// <summary>
        /// OnEditUndo below does not consult this. Checking first is up to the caller.
        /// </summary>
        public virtual bool CanUndo()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CanUndo", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool result = this.ocx.CanUndo();
            return result;
        }
        
        /// <summary>
        /// Runs no check of its own before calling the control.
        /// </summary>
        public virtual void OnEditUndo()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("OnEditUndo", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.OnEditUndo();
        }
        
        /// <summary>
        /// OnEditRedo below does not consult this either.
        /// </summary>
        public virtual bool CanRedo()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CanRedo", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool result = this.ocx.CanRedo();
            return result;
        }
        
        /// <summary>
        /// Runs no check of its own before calling the control.
        /// </summary>
        public virtual void OnEditRedo()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("OnEditRedo", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.OnEditRedo();
        }
        
        /// <summary>
        /// Cut, copy and paste each forward one call with no argument. Clipboard access happens
        /// inside the control.
        /// </summary>
        public virtual void OnEditCut()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("OnEditCut", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.OnEditCut();
        }
        
        /// <summary>
        /// Forwards to the control with no argument.
        /// </summary>
        public virtual void OnEditCopy()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("OnEditCopy", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.OnEditCopy();
        }
        
        /// <summary>
        /// Forwards to the control with no argument.
        /// </summary>
        public virtual void OnEditPaste()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("OnEditPaste", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.OnEditPaste();
        }
        
        /// <summary>
        /// The command number goes to the control unchanged, and its bool result comes back.
        /// </summary>
        public virtual bool OnFindReplace(int nCommand)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("OnFindReplace", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool result = this.ocx.OnFindReplace(nCommand);
            return result;
        }
        
        /// <summary>
        /// Start and end are passed as given, with no ordering or range check.
        /// </summary>
        public virtual void OnEditSelect(int nStart, int nEnd)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("OnEditSelect", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.OnEditSelect(nStart, nEnd);
        }
        
        /// <summary>
        /// The range is given in word indexes, and the text comes back through the ref string.
        /// </summary>
        public virtual void GetTextRange(int nFirstWord, int nLastWord, ref string pbstrText)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetTextRange", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.GetTextRange(nFirstWord, nLastWord, ref pbstrText);
        }
        
        /// <summary>
        /// Converts a word range into character positions, written back through the two ref ints.
        /// </summary>
        public virtual void GetCharacterRange(int nFirstWord, int nLastWord, ref int pnFirstChar, ref int pnLastChar)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetCharacterRange", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.GetCharacterRange(nFirstWord, nLastWord, ref pnFirstChar, ref pnLastChar);
        }
        
        /// <summary>
        /// AxHost calls this to connect events. It reads ocx, so it depends on AttachInterfaces
        /// having set it first.
        /// </summary>
        protected override void CreateSink()
        {
            try
            {
                // A new listener replaces the one held in eventMulticaster.
                this.eventMulticaster = new AxLFTextEventMulticaster(this);
                // Ties the listener to the control's _DLFTextEvents connection point. Any
                // exception is caught and dropped, which leaves cookie unset and no events
                // arriving.
                this.cookie = new System.Windows.Forms.AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(Interop.FenvoNix._DLFTextEvents));
            }
            catch (System.Exception )
            {
            }
        }
        
        /// <summary>
        /// AxHost calls this to break the event link made by CreateSink.
        /// </summary>
        protected override void DetachSink()
        {
            try
            {
                // Any exception from Disconnect is swallowed, including the one raised if cookie
                // was never set.
                this.cookie.Disconnect();
            }
            catch (System.Exception )
            {
            }
        }
        
        /// <summary>
        /// Off Windows there is no ActiveX window to create: the stand-in is shown in this
        /// control's place instead.
        /// </summary>
        protected override void CreateHandle()
        {
            if (this.ocx is Interop.FenvoNix.LFTextStandIn standIn)
            {
                standIn.ShowInPlaceOf(this);
                return;
            }
            // Normal path: AxHost creates the window and the ActiveX control.
            base.CreateHandle();
        }
        
        /// <summary>
        /// Nor is there an ActiveX window for AxHost's mnemonic handling to ask: a key the form
        /// offers its controls passes this one by (the stand-in is offered it as a control of the form).
        /// </summary>
        protected override bool ProcessMnemonic(char charCode)
        {
            return !(this.ocx is Interop.FenvoNix.LFTextStandIn) && base.ProcessMnemonic(charCode);
        }
        
        /// <summary>
        /// AxHost calls this once the ActiveX control exists. This is where ocx gets its value on
        /// Windows.
        /// </summary>
        protected override void AttachInterfaces()
        {
            try
            {
                // If GetOcx or the cast throws, the exception is dropped and ocx keeps its earlier
                // value, so every wrapper member goes on throwing InvalidActiveXStateException.
                this.ocx = ((Interop.FenvoNix._DLFText)(this.GetOcx()));
            }
            catch (System.Exception )
            {
            }
        }
        
        /// <summary>
        /// The RaiseOn methods are internal, so only code in this assembly can call them. Each
        /// passes sender and args to its event unchanged and does nothing when no handler is
        /// attached.
        /// </summary>
        internal void RaiseOnTextModeChange(object sender, _DLFTextEvents_TextModeChangeEvent e)
        {
            if ((this.TextModeChange != null))
            {
                this.TextModeChange(sender, e);
            }
        }
        
        /// <summary>
        /// Passes sender and args unchanged to TextModeRequest.
        /// </summary>
        internal void RaiseOnTextModeRequest(object sender, _DLFTextEvents_TextModeRequestEvent e)
        {
            if ((this.TextModeRequest != null))
            {
                this.TextModeRequest(sender, e);
            }
        }
        
        /// <summary>
        /// Passes sender and args unchanged to TextEditing.
        /// </summary>
        internal void RaiseOnTextEditing(object sender, _DLFTextEvents_TextEditingEvent e)
        {
            if ((this.TextEditing != null))
            {
                this.TextEditing(sender, e);
            }
        }
        
        /// <summary>
        /// Passes sender and args unchanged to ContextSelection.
        /// </summary>
        internal void RaiseOnContextSelection(object sender, _DLFTextEvents_ContextSelectionEvent e)
        {
            if ((this.ContextSelection != null))
            {
                this.ContextSelection(sender, e);
            }
        }
        
        /// <summary>
        /// Passes sender and args unchanged to NewAnnotation.
        /// </summary>
        internal void RaiseOnNewAnnotation(object sender, _DLFTextEvents_NewAnnotationEvent e)
        {
            if ((this.NewAnnotation != null))
            {
                this.NewAnnotation(sender, e);
            }
        }
        
        /// <summary>
        /// Passes sender and args unchanged to DeleteAnnotationRequest.
        /// </summary>
        internal void RaiseOnDeleteAnnotationRequest(object sender, _DLFTextEvents_DeleteAnnotationRequestEvent e)
        {
            if ((this.DeleteAnnotationRequest != null))
            {
                this.DeleteAnnotationRequest(sender, e);
            }
        }
        
        /// <summary>
        /// Passes sender and args unchanged to AnnotationColorRequest.
        /// </summary>
        internal void RaiseOnAnnotationColorRequest(object sender, _DLFTextEvents_AnnotationColorRequestEvent e)
        {
            if ((this.AnnotationColorRequest != null))
            {
                this.AnnotationColorRequest(sender, e);
            }
        }
        
        /// <summary>
        /// Passes plain EventArgs, matching FontRequest's EventHandler type.
        /// </summary>
        internal void RaiseOnFontRequest(object sender, System.EventArgs e)
        {
            if ((this.FontRequest != null))
            {
                this.FontRequest(sender, e);
            }
        }
        
        /// <summary>
        /// Passes sender and args unchanged to TextFindResult.
        /// </summary>
        internal void RaiseOnTextFindResult(object sender, _DLFTextEvents_TextFindResultEvent e)
        {
            if ((this.TextFindResult != null))
            {
                this.TextFindResult(sender, e);
            }
        }
        
        /// <summary>
        /// Passes sender and args unchanged to CriticalError.
        /// </summary>
        internal void RaiseOnCriticalError(object sender, _DLFTextEvents_CriticalErrorEvent e)
        {
            if ((this.CriticalError != null))
            {
                this.CriticalError(sender, e);
            }
        }
        
        /// <summary>
        /// Passes sender and args unchanged to AnnotationSelected. It does nothing when no handler
        /// is attached.
        /// </summary>
        internal void RaiseOnAnnotationSelected(object sender, _DLFTextEvents_AnnotationSelectedEvent e)
        {
            if ((this.AnnotationSelected != null))
            {
                this.AnnotationSelected(sender, e);
            }
        }
    }
}

#pragma warning restore 1591
