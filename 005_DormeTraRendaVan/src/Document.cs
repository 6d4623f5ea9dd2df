/*
 * Wraps a COM document object in a managed class. Each property and method forwards to the
 * IDocument held in pInterface, and when the COM side hands back another interface, the matching
 * wrapper helper's InterfaceToClass turns it into a managed object. Nine .NET events are bridged
 * from two COM connection points. Eight share the IDocumentEvents connection and OnCheck alone
 * uses IDocumentCheckEvents, each connection with its own cookie and subscription count kept by
 * Advise and Unadvise. The nested sink classes receive the COM callbacks and fan them out to the
 * handler lists stored on the parent Document. Dispose disconnects both sinks before releasing the
 * COM object, the finalizer only releases it, and after either one pInterface is null, so any
 * member that forwards through it throws.
 */
#define DEBUG

namespace DormeTra.RendaVan;

using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Security;
using System.Runtime.ExceptionServices;
using System.Threading;

/// <summary>
/// Document wraps one IDocument COM object. Equality and hashing use the UniqueID reported by the
/// COM side, so two distinct wrapper instances whose COM objects report the same ID compare equal.
/// Callers should dispose it so that the event connections are torn down before the COM reference
/// is released.
/// </summary>
public class Document : RendaVanClass, IDisposable
{
    /// <summary>
    /// Connection cookie for the IDocumentEvents connection point. Zero means no connection is
    /// open. Advise stores the value returned by IConnectionPoint.Advise here, and Unadvise resets
    /// it to zero once the connection is dropped.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int iCookieIDocumentEvents;
    /// <summary>
    /// Number of live subscriptions sharing the IDocumentEvents connection. The eight event add
    /// accessors for that interface raise it through Advise, and their remove accessors lower it
    /// through Unadvise when a handler was actually taken out. A remove that brings it down from
    /// one closes the connection.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int iCookieIDocumentEventsRefCount;
    /// <summary>
    /// Sink object handed to the IDocumentEvents connection point. It is created once in the
    /// constructor and passed to every Advise call, so reconnecting after a full unsubscribe gives
    /// COM the same sink again.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal IDocumentEventsClass pIDocumentEventsClass;
    /// <summary>
    /// Cookie for the separate IDocumentCheckEvents connection, used only by OnCheck; zero means
    /// not connected.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int iCookieIDocumentCheckEvents;
    /// <summary>
    /// Subscription count for the check connection. It is kept apart from the IDocumentEvents
    /// count, so OnCheck subscriptions never open or close the other connection.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int iCookieIDocumentCheckEventsRefCount;
    /// <summary>
    /// Sink for check callbacks, created in the constructor and handed to Advise whenever the check
    /// connection is opened.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal IDocumentCheckEventsClass pIDocumentCheckEventsClass;
    /// <summary>
    /// The wrapped COM interface, declared with new so it hides the base member of the same name
    /// with a typed IDocument field. It becomes null after Dispose or finalization, and from then
    /// on any member that forwards through it throws NullReferenceException.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal new IDocument pInterface;
    /// <summary>
    /// Exposes the typed pInterface to the base class as a plain object, so code working against
    /// RendaVanClass reaches this document's COM object; it returns null once the object has been
    /// released.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal override object RendaVanInterface
    {
        [SecuritySafeCritical]
        get { return pInterface; }
    }

    /// <summary>
    /// Handler lists for the events start here. Each field is combined and trimmed by the matching
    /// event accessor and read by a sink class when COM fires the callback. Null means no
    /// subscriber, and the sink then goes straight to releasing the incoming interface.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal DocumentLoadedHandler? pDocumentLoadedHandler;
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal DocumentSavedHandler? pDocumentSavedHandler;
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal DocumentClosedHandler? pDocumentClosedHandler;
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ThumbnailsChangedHandler? pThumbnailsChangedHandler;
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal StatisticsChangedHandler? pStatisticsChangedHandler;
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal TitleChangedHandler? pTitleChangedHandler;
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ZoningSettingsChangedHandler? pZoningSettingsChangedHandler;
    /// <summary>
    /// Handlers for OnCanContinue. They share one ref bool, so each handler sees the value left by
    /// the one before it.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal CanContinueHandler? pCanContinueHandler;
    /// <summary>
    /// Handlers for OnCheck, invoked only through the IDocumentCheckEvents sink and never through
    /// the IDocumentEvents sink.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal CheckHandler? pCheckHandler;

    /// <summary>
    /// Takes any object and casts it to IDocument, so an object that does not implement that
    /// interface throws InvalidCastException right after strStack is cleared and before any other
    /// field is set.
    /// </summary>
    [SecuritySafeCritical]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal Document(object p)
    {
        // strStack is left null here; Finalize_0 writes it to debug output only when it is
        // non-null.
        this.strStack = null;
        pInterface = (IDocument)p;

        // Called after pInterface is assigned, so CDebugObjects.Debug receives a wrapper that
        // already holds its COM object.
        CDebugObjects.Debug(this);

        // Cookie and count start at zero, so no connection is open until the first handler is
        // added to one of the IDocumentEvents events.
        iCookieIDocumentEvents = 0;
        iCookieIDocumentEventsRefCount = 0;
        pDocumentLoadedHandler = null;
        pDocumentSavedHandler = null;
        pDocumentClosedHandler = null;
        pThumbnailsChangedHandler = null;
        pStatisticsChangedHandler = null;
        pTitleChangedHandler = null;
        pZoningSettingsChangedHandler = null;
        pCanContinueHandler = null;
        // The sink is built now and keeps a back reference to this Document, but it is handed to
        // COM only later, inside Advise.
        pIDocumentEventsClass = new IDocumentEventsClass(this);
        iCookieIDocumentCheckEvents = 0;
        iCookieIDocumentCheckEventsRefCount = 0;
        pCheckHandler = null;
        // The check sink is built the same way and stays unused by COM until OnCheck gets its
        // first subscriber.
        pIDocumentCheckEventsClass = new IDocumentCheckEventsClass(this);
    }

    /// <summary>
    /// Releases the COM reference on the Dispose path. Any exception from ReleaseComObject is
    /// swallowed and pInterface is still cleared, so a second Dispose finds null and skips the
    /// release.
    /// </summary>
    [SecuritySafeCritical]
    private void Class_Terminate_0()
    {
        try
        {
            if (this.pInterface != null)
            {
                Marshal.ReleaseComObject(this.pInterface);
            }
        }
        catch (Exception value)
        {
        }
        // Cleared even when the release threw, which makes repeated disposal a no-op at this step.
        this.pInterface = null;
    }

    /// <summary>
    /// Finalizer-path counterpart of Class_Terminate_0, with the same release-and-clear sequence
    /// preceded by dumping strStack. It does not touch the connection points, so a document
    /// finalized without Dispose never calls Unadvise for its sinks.
    /// </summary>
    [SecuritySafeCritical]
    private void Finalize_0()
    {
        if (strStack != null)
        {
            // Debug.Write is compiled in only when DEBUG is defined, and the define at the top of
            // this file keeps this call regardless of the build configuration.
            Debug.Write(strStack);
        }
        try
        {
            if (this.pInterface != null)
            {
                Marshal.ReleaseComObject(this.pInterface);
            }
        }
        catch (Exception value)
        {
        }
        this.pInterface = null;
    }

    /// <summary>
    /// Reads the Engine property from COM and converts it with EngineWrapper.InterfaceToClass. The
    /// GC.KeepAlive after the COM call keeps this wrapper reachable until the call returns, so the
    /// finalizer cannot release pInterface while the call is still using it. The other forwarding
    /// members end the same way.
    /// </summary>
    [SecuritySafeCritical]
    public void GetEngine(out Engine Engine)
    {
        Engine = EngineWrapper.InterfaceToClass(this.pInterface.Engine);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Read-only pass-through. The value is captured in a local first so that the KeepAlive call
    /// can sit between the COM read and the return.
    /// </summary>
    public string FileName
    {
        [SecuritySafeCritical]
        get
        {
            string result = this.pInterface.FileName;
            GC.KeepAlive(this);
            return result;
        }
    }

    public bool Modified
    {
        [SecuritySafeCritical]
        get
        {
            bool result = this.pInterface.Modified;
            GC.KeepAlive(this);
            return result;
        }
    }

    /// <summary>
    /// Passes whatever interface the COM Pages property returns at that moment to
    /// PagesWrapper.InterfaceToClass, so the wrapper is obtained on every call rather than cached
    /// in this class.
    /// </summary>
    [SecuritySafeCritical]
    public void GetPages(out Pages Pages)
    {
        Pages = PagesWrapper.InterfaceToClass(this.pInterface.Pages);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// The active page is fetched fresh from COM on each call, so a value obtained earlier can
    /// differ from a later one if COM changes it in between.
    /// </summary>
    [SecuritySafeCritical]
    public void GetActivePage(out Page ActivePage)
    {
        ActivePage = PageWrapper.InterfaceToClass(this.pInterface.ActivePage);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Same fetch-and-wrap pattern as GetPages, applied to the recognition language collection.
    /// </summary>
    [SecuritySafeCritical]
    public void GetRecognitionLanguages(out RecognitionLanguages RecognitionLanguages)
    {
        RecognitionLanguages = RecognitionLanguagesWrapper.InterfaceToClass(this.pInterface.RecognitionLanguages);
        GC.KeepAlive(this);
    }

    [SecuritySafeCritical]
    public void GetBarcodeTypes(out BarcodeTypes BarcodeTypes)
    {
        BarcodeTypes = BarcodeTypesWrapper.InterfaceToClass(this.pInterface.BarcodeTypes);
        GC.KeepAlive(this);
    }

    [SecuritySafeCritical]
    public void GetVerticalDictionaries(out VerticalDictionaries VerticalDictionaries)
    {
        VerticalDictionaries = VerticalDictionariesWrapper.InterfaceToClass(this.pInterface.VerticalDictionaries);
        GC.KeepAlive(this);
    }

    [SecuritySafeCritical]
    public void GetWFHandler(out WFHandler WFHandler)
    {
        WFHandler = WFHandlerWrapper.InterfaceToClass(this.pInterface.WFHandler);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Read-write pass-through. The getter and setter forward straight to the COM property with no
    /// range check or caching, so any validation of the enum value happens on the COM side. The
    /// setting properties that follow, down to AutoZoning_FreeForm, work the same way.
    /// </summary>
    public IMG_CONVERSION Conversion
    {
        [SecuritySafeCritical]
        get
        {
            IMG_CONVERSION result = this.pInterface.Conversion;
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.Conversion = value;
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// The int is forwarded unchanged and the wrapper does not clamp it, so out-of-range numbers
    /// reach COM as given.
    /// </summary>
    public int Brightness
    {
        [SecuritySafeCritical]
        get
        {
            int result = this.pInterface.Brightness;
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.Brightness = value;
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Independent of Brightness. The two ints are separate COM properties, and setting one does
    /// not touch the other here.
    /// </summary>
    public int BrightnessThreshold
    {
        [SecuritySafeCritical]
        get
        {
            int result = this.pInterface.BrightnessThreshold;
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.BrightnessThreshold = value;
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Uses the same IMG_CONVERSION enum type as Conversion but reads and writes a separate COM
    /// property.
    /// </summary>
    public IMG_CONVERSION Binarization
    {
        [SecuritySafeCritical]
        get
        {
            IMG_CONVERSION result = this.pInterface.Binarization;
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.Binarization = value;
            GC.KeepAlive(this);
        }
    }

    public IMG_INVERT Inversion
    {
        [SecuritySafeCritical]
        get
        {
            IMG_INVERT result = this.pInterface.Inversion;
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.Inversion = value;
            GC.KeepAlive(this);
        }
    }

    public IMG_RESENH ResEnhancement
    {
        [SecuritySafeCritical]
        get
        {
            IMG_RESENH result = this.pInterface.ResEnhancement;
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.ResEnhancement = value;
            GC.KeepAlive(this);
        }
    }

    public bool FaxCorrection
    {
        [SecuritySafeCritical]
        get
        {
            bool result = this.pInterface.FaxCorrection;
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.FaxCorrection = value;
            GC.KeepAlive(this);
        }
    }

    public bool DownSample
    {
        [SecuritySafeCritical]
        get
        {
            bool result = this.pInterface.DownSample;
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.DownSample = value;
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// The enum value goes to COM unchanged; this class does not rotate anything itself.
    /// </summary>
    public IMG_ROTATE Rotation
    {
        [SecuritySafeCritical]
        get
        {
            IMG_ROTATE result = this.pInterface.Rotation;
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.Rotation = value;
            GC.KeepAlive(this);
        }
    }

    public bool DespeckleMode
    {
        [SecuritySafeCritical]
        get
        {
            bool result = this.pInterface.DespeckleMode;
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.DespeckleMode = value;
            GC.KeepAlive(this);
        }
    }

    public IMG_DESKEW Deskew
    {
        [SecuritySafeCritical]
        get
        {
            IMG_DESKEW result = this.pInterface.Deskew;
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.Deskew = value;
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// The int is forwarded unchanged in both directions, with no unit conversion in the wrapper.
    /// </summary>
    public int Slope
    {
        [SecuritySafeCritical]
        get
        {
            int result = this.pInterface.Slope;
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.Slope = value;
            GC.KeepAlive(this);
        }
    }

    public IMG_DECOMP DecompMethod
    {
        [SecuritySafeCritical]
        get
        {
            IMG_DECOMP result = this.pInterface.DecompMethod;
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.DecompMethod = value;
            GC.KeepAlive(this);
        }
    }

    public bool NongriddedTableDetect
    {
        [SecuritySafeCritical]
        get
        {
            bool result = this.pInterface.NongriddedTableDetect;
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.NongriddedTableDetect = value;
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// The AutoZoning_ properties are independent COM properties. Column, Table and Graphics are
    /// int, while Form and FreeForm are bool, and none of them is checked or combined in the
    /// wrapper.
    /// </summary>
    public int AutoZoning_Column
    {
        [SecuritySafeCritical]
        get
        {
            int result = this.pInterface.AutoZoning_Column;
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.AutoZoning_Column = value;
            GC.KeepAlive(this);
        }
    }

    public int AutoZoning_Table
    {
        [SecuritySafeCritical]
        get
        {
            int result = this.pInterface.AutoZoning_Table;
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.AutoZoning_Table = value;
            GC.KeepAlive(this);
        }
    }

    public int AutoZoning_Graphics
    {
        [SecuritySafeCritical]
        get
        {
            int result = this.pInterface.AutoZoning_Graphics;
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.AutoZoning_Graphics = value;
            GC.KeepAlive(this);
        }
    }

    public bool AutoZoning_Form
    {
        [SecuritySafeCritical]
        get
        {
            bool result = this.pInterface.AutoZoning_Form;
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.AutoZoning_Form = value;
            GC.KeepAlive(this);
        }
    }

    public bool MORFax
    {
        [SecuritySafeCritical]
        get
        {
            bool result = this.pInterface.MORFax;
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.MORFax = value;
            GC.KeepAlive(this);
        }
    }

    public FILLINGMETHOD DefaultFillingMethod
    {
        [SecuritySafeCritical]
        get
        {
            FILLINGMETHOD result = this.pInterface.DefaultFillingMethod;
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.DefaultFillingMethod = value;
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// The string is passed through as given, and a null value is forwarded to COM unchanged.
    /// </summary>
    public string LanguagePlus
    {
        [SecuritySafeCritical]
        get
        {
            string result = this.pInterface.LanguagePlus;
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.LanguagePlus = value;
            GC.KeepAlive(this);
        }
    }

    public CHR_FILTER Filter
    {
        [SecuritySafeCritical]
        get
        {
            CHR_FILTER result = this.pInterface.Filter;
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.Filter = value;
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Pairs with Filter only by name. The two are separate COM properties and the wrapper does not
    /// keep them in step.
    /// </summary>
    public string FilterPlus
    {
        [SecuritySafeCritical]
        get
        {
            string result = this.pInterface.FilterPlus;
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.FilterPlus = value;
            GC.KeepAlive(this);
        }
    }

    public HNR_STYLE HNRStyle
    {
        [SecuritySafeCritical]
        get
        {
            HNR_STYLE result = this.pInterface.HNRStyle;
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.HNRStyle = value;
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// HNRBoxHeight, HNRBoxWidth and HNRBoxSpace are plain ints forwarded without any consistency
    /// check among them.
    /// </summary>
    public int HNRBoxHeight
    {
        [SecuritySafeCritical]
        get
        {
            int result = this.pInterface.HNRBoxHeight;
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.HNRBoxHeight = value;
            GC.KeepAlive(this);
        }
    }

    public int HNRBoxWidth
    {
        [SecuritySafeCritical]
        get
        {
            int result = this.pInterface.HNRBoxWidth;
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.HNRBoxWidth = value;
            GC.KeepAlive(this);
        }
    }

    public int HNRBoxSpace
    {
        [SecuritySafeCritical]
        get
        {
            int result = this.pInterface.HNRBoxSpace;
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.HNRBoxSpace = value;
            GC.KeepAlive(this);
        }
    }

    public bool HNRSpaceIncluded
    {
        [SecuritySafeCritical]
        get
        {
            bool result = this.pInterface.HNRSpaceIncluded;
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.HNRSpaceIncluded = value;
            GC.KeepAlive(this);
        }
    }

    public RMTRADEOFF TradeOff
    {
        [SecuritySafeCritical]
        get
        {
            RMTRADEOFF result = this.pInterface.TradeOff;
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.TradeOff = value;
            GC.KeepAlive(this);
        }
    }

    public bool OMRFill
    {
        [SecuritySafeCritical]
        get
        {
            bool result = this.pInterface.OMRFill;
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.OMRFill = value;
            GC.KeepAlive(this);
        }
    }

    public OMR_FRAME OMRFrame
    {
        [SecuritySafeCritical]
        get
        {
            OMR_FRAME result = this.pInterface.OMRFrame;
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.OMRFrame = value;
            GC.KeepAlive(this);
        }
    }

    public OMR_SENSE OMRSensitivity
    {
        [SecuritySafeCritical]
        get
        {
            OMR_SENSE result = this.pInterface.OMRSensitivity;
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.OMRSensitivity = value;
            GC.KeepAlive(this);
        }
    }

    public bool Check
    {
        [SecuritySafeCritical]
        get
        {
            bool result = this.pInterface.Check;
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.Check = value;
            GC.KeepAlive(this);
        }
    }

    public bool Correction
    {
        [SecuritySafeCritical]
        get
        {
            bool result = this.pInterface.Correction;
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.Correction = value;
            GC.KeepAlive(this);
        }
    }

    public LANGUAGES SpellLanguage
    {
        [SecuritySafeCritical]
        get
        {
            LANGUAGES result = this.pInterface.SpellLanguage;
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.SpellLanguage = value;
            GC.KeepAlive(this);
        }
    }

    public RECOGNITIONMODULE DefaultRecognitionModule
    {
        [SecuritySafeCritical]
        get
        {
            RECOGNITIONMODULE result = this.pInterface.DefaultRecognitionModule;
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.DefaultRecognitionModule = value;
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// The symbol string is forwarded as received, so its length and content are left to COM to
    /// accept or reject.
    /// </summary>
    public string MissingSymbol
    {
        [SecuritySafeCritical]
        get
        {
            string result = this.pInterface.MissingSymbol;
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.MissingSymbol = value;
            GC.KeepAlive(this);
        }
    }

    public string RejectionSymbol
    {
        [SecuritySafeCritical]
        get
        {
            string result = this.pInterface.RejectionSymbol;
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.RejectionSymbol = value;
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// The IntPtr is stored and returned as a raw value; the wrapper neither validates nor owns the
    /// handle.
    /// </summary>
    public IntPtr WindowHandle
    {
        [SecuritySafeCritical]
        get
        {
            IntPtr result = this.pInterface.WindowHandle;
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.WindowHandle = value;
            GC.KeepAlive(this);
        }
    }

    public bool LookForHeaderFooter
    {
        [SecuritySafeCritical]
        get
        {
            bool result = this.pInterface.LookForHeaderFooter;
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.LookForHeaderFooter = value;
            GC.KeepAlive(this);
        }
    }

    public bool LookForHyperlinks
    {
        [SecuritySafeCritical]
        get
        {
            bool result = this.pInterface.LookForHyperlinks;
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.LookForHyperlinks = value;
            GC.KeepAlive(this);
        }
    }

    public bool KeepOriginalImage
    {
        [SecuritySafeCritical]
        get
        {
            bool result = this.pInterface.KeepOriginalImage;
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.KeepOriginalImage = value;
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// The int is forwarded unchanged, and no lower or upper bound is applied here.
    /// </summary>
    public int OCRThreadCount
    {
        [SecuritySafeCritical]
        get
        {
            int result = this.pInterface.OCRThreadCount;
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.OCRThreadCount = value;
            GC.KeepAlive(this);
        }
    }

    public RETAINCOLOR RetainColors
    {
        [SecuritySafeCritical]
        get
        {
            RETAINCOLOR result = this.pInterface.RetainColors;
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.RetainColors = value;
            GC.KeepAlive(this);
        }
    }

    public bool KeepOCRImage
    {
        [SecuritySafeCritical]
        get
        {
            bool result = this.pInterface.KeepOCRImage;
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.KeepOCRImage = value;
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Forwards the path to COM with no existence check, so any failure surfaces as an exception
    /// from the COM call.
    /// </summary>
    [SecuritySafeCritical]
    public void Open([In] string DocName)
    {
        this.pInterface.Open(DocName);
        GC.KeepAlive(this);
    }

    [SecuritySafeCritical]
    public void Close()
    {
        this.pInterface.Close();
        GC.KeepAlive(this);
    }

    /// <summary>
    /// DocName is typed object so a caller can leave it out or pass a value; the wrapper forwards
    /// whatever it receives without inspecting it.
    /// </summary>
    [SecuritySafeCritical]
    public void Save([In][Optional] object DocName)
    {
        this.pInterface.Save(DocName);
        GC.KeepAlive(this);
    }

    [SecuritySafeCritical]
    public void SetDefaults()
    {
        this.pInterface.SetDefaults();
        GC.KeepAlive(this);
    }

    /// <summary>
    /// LoadSettings and SaveSettings each forward a single file path to COM and do nothing else.
    /// </summary>
    [SecuritySafeCritical]
    public void LoadSettings([In] string SettingFile)
    {
        this.pInterface.LoadSettings(SettingFile);
        GC.KeepAlive(this);
    }

    [SecuritySafeCritical]
    public void SaveSettings([In] string SettingFile)
    {
        this.pInterface.SaveSettings(SettingFile);
        GC.KeepAlive(this);
    }

    [SecuritySafeCritical]
    public void ClearModified()
    {
        this.pInterface.ClearModified();
        GC.KeepAlive(this);
    }

    /// <summary>
    /// The default arguments (an empty file name and -1 for both positions) are passed to COM
    /// unchanged, and the wrapper gives them no meaning of its own. The page interface COM returns
    /// is converted with PageWrapper.InterfaceToClass and handed back as FirstPage.
    /// </summary>
    [SecuritySafeCritical]
    public void LoadImage([In][Optional][DefaultParameterValue("")] string FileName, [In][Optional][DefaultParameterValue(-1)] int InsertPos, [In][Optional][DefaultParameterValue(-1)] int IMAGEINDEX, out Page FirstPage)
    {
        FirstPage = PageWrapper.InterfaceToClass(this.pInterface.LoadImage(FileName, InsertPos, IMAGEINDEX));
        GC.KeepAlive(this);
    }

    /// <summary>
    /// The managed Scanner is turned into its COM interface with ScannerUnwrapper.ClassToInterface
    /// before the call, and the returned page interface is wrapped on the way out, so both
    /// directions cross the wrapper boundary.
    /// </summary>
    [SecuritySafeCritical]
    public void ScanImage([In] Scanner UsedScanner, [In][Optional][DefaultParameterValue(-1)] int InsertPos, out Page FirstPage)
    {
        FirstPage = PageWrapper.InterfaceToClass(this.pInterface.ScanImage(ScannerUnwrapper.ClassToInterface(UsedScanner), InsertPos));
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Mirrors ScanImage: the bitmap is unwrapped with MemoryBitmapUnwrapper.ClassToInterface, and
    /// the resulting page interface is wrapped into Page.
    /// </summary>
    [SecuritySafeCritical]
    public void LoadBitmap([In] MemoryBitmap Bitmap, [In] [Optional] [DefaultParameterValue(-1)] int InsertPos, out Page Page)
    {
        Page = PageWrapper.InterfaceToClass(this.pInterface.LoadBitmap(MemoryBitmapUnwrapper.ClassToInterface(Bitmap), InsertPos));
        GC.KeepAlive(this);
    }

    /// <summary>
    /// All five optional arguments are object-typed and forwarded as received, so their
    /// interpretation rests with COM.
    /// </summary>
    [SecuritySafeCritical]
    public void SaveImages([In] string FileName, [In] IMF_FORMAT Format, [In] [Optional] object MultiPage, [In] [Optional] object Range, [In] [Optional] object NumberingBase, [In] [Optional] object NumberingDigits, [In] [Optional] object IMAGEINDEX)
    {
        this.pInterface.SaveImages(FileName, Format, MultiPage, Range, NumberingBase, NumberingDigits, IMAGEINDEX);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Pages is forwarded without inspection. The same object-typed Pages argument is passed
    /// through in the same way by Recognize, LocateZones and the template Apply methods.
    /// </summary>
    [SecuritySafeCritical]
    public void ImagePreprocess([In][Optional] object Pages)
    {
        this.pInterface.ImagePreprocess(Pages);
        GC.KeepAlive(this);
    }

    [SecuritySafeCritical]
    public void SetPreprocessTemplate([In] string Name, [In][MarshalAs(UnmanagedType.U1)] bool Embedded)
    {
        this.pInterface.SetPreprocessTemplate(Name, Embedded);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Both out values are written directly by the COM call, and the wrapper adds no conversion.
    /// </summary>
    [SecuritySafeCritical]
    public void GetPreprocessTemplate(out string Name, out bool Embedded)
    {
        this.pInterface.GetPreprocessTemplate(out Name, out Embedded);
        GC.KeepAlive(this);
    }

    [SecuritySafeCritical]
    public void ApplyPreprocessTemplate([In] string Name, [In][MarshalAs(UnmanagedType.U1)] bool Embedded, [In][Optional] object Pages)
    {
        this.pInterface.ApplyPreprocessTemplate(Name, Embedded, Pages);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Flags defaults to 0 and is forwarded as is, together with Pages.
    /// </summary>
    [SecuritySafeCritical]
    public void LocateZones([In][Optional][DefaultParameterValue(0)] int Flags, [In][Optional] object Pages)
    {
        this.pInterface.LocateZones(Flags, Pages);
        GC.KeepAlive(this);
    }

    [SecuritySafeCritical]
    public void CDImport([In] CD_TYPE Type, [In] string Name, [In] string FileName)
    {
        this.pInterface.CDImport(Type, Name, FileName);
        GC.KeepAlive(this);
    }

    [SecuritySafeCritical]
    public void CDExport([In] CD_TYPE Type, [In] string Name, [In] string FileName)
    {
        this.pInterface.CDExport(Type, Name, FileName);
        GC.KeepAlive(this);
    }

    [SecuritySafeCritical]
    public void CDRemove([In] CD_TYPE Type, [In] string Name)
    {
        this.pInterface.CDRemove(Type, Name);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Returns the count from COM unchanged. CDName and CDNameEx take an Index that is forwarded
    /// without any bounds check against this count.
    /// </summary>
    [SecuritySafeCritical]
    public int CDCount([In] CD_TYPE Type)
    {
        int result = this.pInterface.CDCount(Type);
        GC.KeepAlive(this);
        return result;
    }

    [SecuritySafeCritical]
    public string CDName([In] CD_TYPE Type, [In] int Index)
    {
        string result = this.pInterface.CDName(Type, Index);
        GC.KeepAlive(this);
        return result;
    }

    /// <summary>
    /// Data is an object forwarded as received, and CDGetData returns the object from COM without
    /// conversion.
    /// </summary>
    [SecuritySafeCritical]
    public void CDSetData([In] CD_TYPE Type, [In] string Name, [In] object Data)
    {
        this.pInterface.CDSetData(Type, Name, Data);
        GC.KeepAlive(this);
    }

    [SecuritySafeCritical]
    public object CDGetData([In] CD_TYPE Type, [In] string Name)
    {
        object result = this.pInterface.CDGetData(Type, Name);
        GC.KeepAlive(this);
        return result;
    }

    [SecuritySafeCritical]
    public void ApplyZoneTemplate([In] string Name, [In][MarshalAs(UnmanagedType.U1)] bool Embedded, [In][Optional] object Pages)
    {
        this.pInterface.ApplyZoneTemplate(Name, Embedded, Pages);
        GC.KeepAlive(this);
    }

    [SecuritySafeCritical]
    public void ApplyFormTemplate([In] string Name, [In][MarshalAs(UnmanagedType.U1)] bool Embedded, [In][Optional] object Pages)
    {
        this.pInterface.ApplyFormTemplate(Name, Embedded, Pages);
        GC.KeepAlive(this);
    }

    [SecuritySafeCritical]
    public void SetTrainingData([In] string Name, [In][MarshalAs(UnmanagedType.U1)] bool Embedded)
    {
        this.pInterface.SetTrainingData(Name, Embedded);
        GC.KeepAlive(this);
    }

    [SecuritySafeCritical]
    public void GetTrainingData(out string Name, out bool Embedded)
    {
        this.pInterface.GetTrainingData(out Name, out Embedded);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// SectionName is an optional out parameter that, like Name and Embedded, is filled in directly
    /// by the COM call.
    /// </summary>
    [SecuritySafeCritical]
    public void GetUserDictionary(out string Name, out bool Embedded, [Optional] out object SectionName)
    {
        this.pInterface.GetUserDictionary(out Name, out Embedded, out SectionName);
        GC.KeepAlive(this);
    }

    [SecuritySafeCritical]
    public void SetUserDictionary([In] string Name, [In][MarshalAs(UnmanagedType.U1)] bool Embedded, [In][Optional] object SectionName)
    {
        this.pInterface.SetUserDictionary(Name, Embedded, SectionName);
        GC.KeepAlive(this);
    }

    [SecuritySafeCritical]
    public void Recognize([In][Optional] object Pages)
    {
        this.pInterface.Recognize(Pages);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Converter defaults to null and goes through ConverterUnwrapper.ClassToInterface. The
    /// null-forgiving operator only silences the compiler's nullability warning, and whatever that
    /// helper returns for a null Converter is what COM receives.
    /// </summary>
    [SecuritySafeCritical]
    public void ConvertResults([In][Optional][DefaultParameterValue("")] string FileName, [In][Optional][DefaultParameterValue(null)] Converter Converter, [In][Optional] object Pages)
    {
        this.pInterface.ConvertResults(FileName, ConverterUnwrapper.ClassToInterface(Converter)!, Pages);
        GC.KeepAlive(this);
    }

    [SecuritySafeCritical]
    public void ExecuteWorkflow([In] string FileName)
    {
        this.pInterface.ExecuteWorkflow(FileName);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// The three weights are forwarded as separate ints with no normalization, and
    /// GetDropoutColorWeights reads them back through out parameters.
    /// </summary>
    [SecuritySafeCritical]
    public void SetDropoutColorWeights([In] int Red, [In] int Green, [In] int Blue)
    {
        this.pInterface.SetDropoutColorWeights(Red, Green, Blue);
        GC.KeepAlive(this);
    }

    [SecuritySafeCritical]
    public void GetDropoutColorWeights(out int Red, out int Green, out int Blue)
    {
        this.pInterface.GetDropoutColorWeights(out Red, out Green, out Blue);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// The managed ImageInfo is unwrapped to its COM interface, and Color is passed unchanged as a
    /// uint.
    /// </summary>
    [SecuritySafeCritical]
    public void SetThumbnailImgInfo([In] ImageInfo Info, [In] uint Color)
    {
        this.pInterface.SetThumbnailImgInfo(ImageInfoUnwrapper.ClassToInterface(Info), Color);
        GC.KeepAlive(this);
    }

    [SecuritySafeCritical]
    public void GetThumbnailImgInfo(out ImageInfo Info, out uint Color)
    {
        // The local starts as null so it is definitely assigned. The COM call overwrites it, and
        // only then is it wrapped into the managed ImageInfo returned as Info.
        IImageInfo thumbnailImgInfo = null;
        this.pInterface.GetThumbnailImgInfo(out thumbnailImgInfo, out Color);
        Info = ImageInfoWrapper.InterfaceToClass(thumbnailImgInfo);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Combines Images, an output file name that defaults to empty and an optional Converter into
    /// one COM call. Converter goes through the same unwrapping step as in ConvertResults.
    /// </summary>
    [SecuritySafeCritical]
    public void ProcessPages([In] [Optional] object Images, [In] [Optional] [DefaultParameterValue("")] string OutputFileName, [In] [Optional] [DefaultParameterValue(null)] Converter Converter)
    {
        this.pInterface.ProcessPages(Images, OutputFileName, ConverterUnwrapper.ClassToInterface(Converter)!);
        GC.KeepAlive(this);
    }

    [SecuritySafeCritical]
    public void SetZoneTemplate([In] string Name, [In][MarshalAs(UnmanagedType.U1)] bool Embedded)
    {
        this.pInterface.SetZoneTemplate(Name, Embedded);
        GC.KeepAlive(this);
    }

    [SecuritySafeCritical]
    public void GetZoneTemplate(out string Name, out bool Embedded)
    {
        this.pInterface.GetZoneTemplate(out Name, out Embedded);
        GC.KeepAlive(this);
    }

    public string WorkingFileName
    {
        [SecuritySafeCritical]
        get
        {
            string workingFileName = this.pInterface.WorkingFileName;
            GC.KeepAlive(this);
            return workingFileName;
        }
    }

    /// <summary>
    /// Like CDName, but it returns both the name and a full path through out parameters written
    /// directly by COM.
    /// </summary>
    [SecuritySafeCritical]
    public void CDNameEx([In] CD_TYPE Type, [In] int Index, out string Name, out string FullPath)
    {
        this.pInterface.CDNameEx(Type, Index, out Name, out FullPath);
        GC.KeepAlive(this);
    }

    public string Title
    {
        [SecuritySafeCritical]
        get
        {
            string title = this.pInterface.Title;
            GC.KeepAlive(this);
            return title;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.Title = value;
            GC.KeepAlive(this);
        }
    }

    [SecuritySafeCritical]
    public void EnableUIMode([In][MarshalAs(UnmanagedType.U1)] bool Enable)
    {
        this.pInterface.EnableUIMode(Enable);
        GC.KeepAlive(this);
    }

    public bool Active
    {
        [SecuritySafeCritical]
        get
        {
            bool active = this.pInterface.Active;
            GC.KeepAlive(this);
            return active;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.Active = value;
            GC.KeepAlive(this);
        }
    }

    [SecuritySafeCritical]
    public void GetSettingManager(out SettingManager SettingManager)
    {
        SettingManager = SettingManagerWrapper.InterfaceToClass(this.pInterface.SettingManager);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Read from COM on every access rather than cached. Equals and GetHashCode both rely on it, so
    /// they also touch the COM object and throw once pInterface has been released.
    /// </summary>
    public int UniqueID
    {
        [SecuritySafeCritical]
        get
        {
            int uniqueID = this.pInterface.UniqueID;
            GC.KeepAlive(this);
            return uniqueID;
        }
    }

    /// <summary>
    /// Two Document instances are equal when their COM objects report the same UniqueID, even if
    /// they are distinct wrapper objects. For example, wrappers a and b whose UniqueID both read 42
    /// are equal and both hash to 42.
    /// </summary>
    [SecuritySafeCritical]
    public override bool Equals(object? obj)
    {
        // The type test comes first, so null or any non-Document object returns false without a
        // COM call.
        if (obj is not Document)
        {
            return false;
        }
        return ((Document)obj).UniqueID == UniqueID;
    }

    [SecuritySafeCritical]
    public override int GetHashCode()
    {
        // Returning UniqueID itself keeps hashing consistent with Equals, because equal documents
        // carry the same ID.
        return UniqueID;
    }

    public LANGUAGES UILang
    {
        [SecuritySafeCritical]
        get
        {
            LANGUAGES uILang = this.pInterface.UILang;
            GC.KeepAlive(this);
            return uILang;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.UILang = value;
            GC.KeepAlive(this);
        }
    }

    [SecuritySafeCritical]
    public void GetStatistics(out Statistics Statistics)
    {
        Statistics = StatisticsWrapper.InterfaceToClass(this.pInterface.Statistics);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// All five inputs are forwarded unchanged, and the returned interface is wrapped into
    /// SearchText.
    /// </summary>
    [SecuritySafeCritical]
    public void GetFindText([In] int Page, [In] int Position, [In] object WordList, [In] FINDTEXTFLAG Flags, [In] int WordEnvLen, out SearchText SearchText)
    {
        SearchText = SearchTextWrapper.InterfaceToClass(this.pInterface.GetFindText(Page, Position, WordList, Flags, WordEnvLen));
        GC.KeepAlive(this);
    }

    /// <summary>
    /// GetDocumentProperty and SetDocumentProperty pass the DOCUMENT_PROPERTY selector and string
    /// straight through, with no local store.
    /// </summary>
    [SecuritySafeCritical]
    public string GetDocumentProperty([In] DOCUMENT_PROPERTY Type)
    {
        string documentProperty = this.pInterface.GetDocumentProperty(Type);
        GC.KeepAlive(this);
        return documentProperty;
    }

    [SecuritySafeCritical]
    public void SetDocumentProperty([In] DOCUMENT_PROPERTY Type, [In] string Value)
    {
        this.pInterface.SetDocumentProperty(Type, Value);
        GC.KeepAlive(this);
    }

    public int ZoningFlags
    {
        [SecuritySafeCritical]
        get
        {
            int zoningFlags = this.pInterface.ZoningFlags;
            GC.KeepAlive(this);
            return zoningFlags;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.ZoningFlags = value;
            GC.KeepAlive(this);
        }
    }

    public bool LegalPleading
    {
        [SecuritySafeCritical]
        get
        {
            bool legalPleading = this.pInterface.LegalPleading;
            GC.KeepAlive(this);
            return legalPleading;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.LegalPleading = value;
            GC.KeepAlive(this);
        }
    }

    public bool SingleLanguageDetection
    {
        [SecuritySafeCritical]
        get
        {
            bool singleLanguageDetection = this.pInterface.SingleLanguageDetection;
            GC.KeepAlive(this);
            return singleLanguageDetection;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.SingleLanguageDetection = value;
            GC.KeepAlive(this);
        }
    }

    [SecuritySafeCritical]
    public void CleanBuffers()
    {
        this.pInterface.CleanBuffers();
        GC.KeepAlive(this);
    }

    public bool FindBarZones
    {
        [SecuritySafeCritical]
        get
        {
            bool findBarZones = this.pInterface.FindBarZones;
            GC.KeepAlive(this);
            return findBarZones;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.FindBarZones = value;
            GC.KeepAlive(this);
        }
    }

    public bool AutoZoning_FreeForm
    {
        [SecuritySafeCritical]
        get
        {
            bool autoZoning_FreeForm = this.pInterface.AutoZoning_FreeForm;
            GC.KeepAlive(this);
            return autoZoning_FreeForm;
        }
        [SecuritySafeCritical]
        set
        {
            this.pInterface.AutoZoning_FreeForm = value;
            GC.KeepAlive(this);
        }
    }
    /// <summary>
    /// Subscribing combines the handler into the list and then calls Advise, which opens the shared
    /// IDocumentEvents connection on the first subscription and otherwise only raises the count.
    /// Adding the same handler twice puts it in the list twice and raises the count twice, so it
    /// must be removed twice before the connection can close.
    /// </summary>
    public event DocumentLoadedHandler OnDocumentLoaded
    {
        [SecuritySafeCritical]
        add
        {
            // Delegate.Combine returns a new delegate, so the field is replaced rather than
            // changed in place, and a sink loop already running over an earlier snapshot is
            // unaffected.
            pDocumentLoadedHandler = (DocumentLoadedHandler)Delegate.Combine(pDocumentLoadedHandler, value);
            // All eight IDocumentEvents events pass the same cookie, count and sink here, so they
            // share one COM connection.
            Advise(typeof(IDocumentEvents), ref iCookieIDocumentEvents, ref iCookieIDocumentEventsRefCount, pIDocumentEventsClass);
        }
        [SecuritySafeCritical]
        remove
        {
            // The old delegate is kept so the code can tell whether Remove changed anything,
            // because Delegate.Remove returns its first argument unchanged when value is not in
            // the list.
            DocumentLoadedHandler previous = pDocumentLoadedHandler;
            pDocumentLoadedHandler = (DocumentLoadedHandler)Delegate.Remove(pDocumentLoadedHandler, value);
            // Only a remove that took a handler out lowers the count. This keeps the shared count
            // for IDocumentEvents equal to the number of live subscriptions across all seven events.
            if (!object.ReferenceEquals(previous, pDocumentLoadedHandler))
            {
                Unadvise(typeof(IDocumentEvents), ref iCookieIDocumentEvents, ref iCookieIDocumentEventsRefCount);
            }
        }
    }

    /// <summary>
    /// Same pattern as OnDocumentLoaded. Its subscriptions are counted together with the other
    /// seven IDocumentEvents events in iCookieIDocumentEventsRefCount.
    /// </summary>
    public event DocumentSavedHandler OnDocumentSaved
    {
        [SecuritySafeCritical]
        add
        {
            pDocumentSavedHandler = (DocumentSavedHandler)Delegate.Combine(pDocumentSavedHandler, value);
            Advise(typeof(IDocumentEvents), ref iCookieIDocumentEvents, ref iCookieIDocumentEventsRefCount, pIDocumentEventsClass);
        }
        [SecuritySafeCritical]
        remove
        {
            DocumentSavedHandler previous = pDocumentSavedHandler;
            pDocumentSavedHandler = (DocumentSavedHandler)Delegate.Remove(pDocumentSavedHandler, value);
            // For example, with one Loaded and one Saved handler the count is 2. Removing the
            // Saved handler drops it to 1 and keeps the connection, because Unadvise disconnects
            // only when it sees a count of 1.
            if (!object.ReferenceEquals(previous, pDocumentSavedHandler))
            {
                Unadvise(typeof(IDocumentEvents), ref iCookieIDocumentEvents, ref iCookieIDocumentEventsRefCount);
            }
        }
    }

    /// <summary>
    /// Shares the IDocumentEvents connection. Closing the document through COM does not by itself
    /// unsubscribe anything here.
    /// </summary>
    public event DocumentClosedHandler OnDocumentClosed
    {
        [SecuritySafeCritical]
        add
        {
            pDocumentClosedHandler = (DocumentClosedHandler)Delegate.Combine(pDocumentClosedHandler, value);
            Advise(typeof(IDocumentEvents), ref iCookieIDocumentEvents, ref iCookieIDocumentEventsRefCount, pIDocumentEventsClass);
        }
        [SecuritySafeCritical]
        remove
        {
            DocumentClosedHandler previous = pDocumentClosedHandler;
            // Delegate.Remove takes out the last occurrence of the handler. With handler A added
            // twice, one remove leaves one A and lowers the count by exactly one.
            pDocumentClosedHandler = (DocumentClosedHandler)Delegate.Remove(pDocumentClosedHandler, value);
            if (!object.ReferenceEquals(previous, pDocumentClosedHandler))
            {
                Unadvise(typeof(IDocumentEvents), ref iCookieIDocumentEvents, ref iCookieIDocumentEventsRefCount);
            }
        }
    }

    /// <summary>
    /// Its handlers receive the width, height and back colour passed by COM along with the
    /// document.
    /// </summary>
    public event ThumbnailsChangedHandler OnThumbnailsChanged
    {
        [SecuritySafeCritical]
        add
        {
            pThumbnailsChangedHandler = (ThumbnailsChangedHandler)Delegate.Combine(pThumbnailsChangedHandler, value);
            Advise(typeof(IDocumentEvents), ref iCookieIDocumentEvents, ref iCookieIDocumentEventsRefCount, pIDocumentEventsClass);
        }
        [SecuritySafeCritical]
        remove
        {
            ThumbnailsChangedHandler previous = pThumbnailsChangedHandler;
            pThumbnailsChangedHandler = (ThumbnailsChangedHandler)Delegate.Remove(pThumbnailsChangedHandler, value);
            if (!object.ReferenceEquals(previous, pThumbnailsChangedHandler))
            {
                Unadvise(typeof(IDocumentEvents), ref iCookieIDocumentEvents, ref iCookieIDocumentEventsRefCount);
            }
        }
    }

    /// <summary>
    /// Same subscription pattern, with handlers receiving only the document and its ID.
    /// </summary>
    public event StatisticsChangedHandler OnStatisticsChanged
    {
        [SecuritySafeCritical]
        add
        {
            pStatisticsChangedHandler = (StatisticsChangedHandler)Delegate.Combine(pStatisticsChangedHandler, value);
            Advise(typeof(IDocumentEvents), ref iCookieIDocumentEvents, ref iCookieIDocumentEventsRefCount, pIDocumentEventsClass);
        }
        [SecuritySafeCritical]
        remove
        {
            StatisticsChangedHandler previous = pStatisticsChangedHandler;
            pStatisticsChangedHandler = (StatisticsChangedHandler)Delegate.Remove(pStatisticsChangedHandler, value);
            if (!object.ReferenceEquals(previous, pStatisticsChangedHandler))
            {
                Unadvise(typeof(IDocumentEvents), ref iCookieIDocumentEvents, ref iCookieIDocumentEventsRefCount);
            }
        }
    }

    /// <summary>
    /// Its handlers receive the new title string alongside the document, and the title itself is
    /// read through the Title property.
    /// </summary>
    public event TitleChangedHandler OnTitleChanged
    {
        [SecuritySafeCritical]
        add
        {
            pTitleChangedHandler = (TitleChangedHandler)Delegate.Combine(pTitleChangedHandler, value);
            Advise(typeof(IDocumentEvents), ref iCookieIDocumentEvents, ref iCookieIDocumentEventsRefCount, pIDocumentEventsClass);
        }
        [SecuritySafeCritical]
        remove
        {
            TitleChangedHandler previous = pTitleChangedHandler;
            pTitleChangedHandler = (TitleChangedHandler)Delegate.Remove(pTitleChangedHandler, value);
            if (!object.ReferenceEquals(previous, pTitleChangedHandler))
            {
                Unadvise(typeof(IDocumentEvents), ref iCookieIDocumentEvents, ref iCookieIDocumentEventsRefCount);
            }
        }
    }

    /// <summary>
    /// Counted on the shared IDocumentEvents connection like the other document events.
    /// </summary>
    public event ZoningSettingsChangedHandler OnZoningSettingsChanged
    {
        [SecuritySafeCritical]
        add
        {
            pZoningSettingsChangedHandler = (ZoningSettingsChangedHandler)Delegate.Combine(pZoningSettingsChangedHandler, value);
            Advise(typeof(IDocumentEvents), ref iCookieIDocumentEvents, ref iCookieIDocumentEventsRefCount, pIDocumentEventsClass);
        }
        [SecuritySafeCritical]
        remove
        {
            ZoningSettingsChangedHandler previous = pZoningSettingsChangedHandler;
            pZoningSettingsChangedHandler = (ZoningSettingsChangedHandler)Delegate.Remove(pZoningSettingsChangedHandler, value);
            if (!object.ReferenceEquals(previous, pZoningSettingsChangedHandler))
            {
                Unadvise(typeof(IDocumentEvents), ref iCookieIDocumentEvents, ref iCookieIDocumentEventsRefCount);
            }
        }
    }

    /// <summary>
    /// Counted on the IDocumentEvents connection like the others. Its handler signature carries a
    /// ref bool that the sink hands back to COM.
    /// </summary>
    public event CanContinueHandler OnCanContinue
    {
        [SecuritySafeCritical]
        add
        {
            pCanContinueHandler = (CanContinueHandler)Delegate.Combine(pCanContinueHandler, value);
            Advise(typeof(IDocumentEvents), ref iCookieIDocumentEvents, ref iCookieIDocumentEventsRefCount, pIDocumentEventsClass);
        }
        [SecuritySafeCritical]
        remove
        {
            CanContinueHandler previous = pCanContinueHandler;
            pCanContinueHandler = (CanContinueHandler)Delegate.Remove(pCanContinueHandler, value);
            if (!object.ReferenceEquals(previous, pCanContinueHandler))
            {
                Unadvise(typeof(IDocumentEvents), ref iCookieIDocumentEvents, ref iCookieIDocumentEventsRefCount);
            }
        }
    }

    /// <summary>
    /// The only event on IDocumentCheckEvents. It advises with its own cookie, count and sink, so
    /// subscribing to it never opens or closes the IDocumentEvents connection, and the reverse
    /// holds too.
    /// </summary>
    public event CheckHandler OnCheck
    {
        [SecuritySafeCritical]
        add
        {
            pCheckHandler = (CheckHandler)Delegate.Combine(pCheckHandler, value);
            Advise(typeof(IDocumentCheckEvents), ref iCookieIDocumentCheckEvents, ref iCookieIDocumentCheckEventsRefCount, pIDocumentCheckEventsClass);
        }
        [SecuritySafeCritical]
        remove
        {
            CheckHandler previous = pCheckHandler;
            pCheckHandler = (CheckHandler)Delegate.Remove(pCheckHandler, value);
            if (!object.ReferenceEquals(previous, pCheckHandler))
            {
                Unadvise(typeof(IDocumentCheckEvents), ref iCookieIDocumentCheckEvents, ref iCookieIDocumentCheckEventsRefCount);
            }
        }
    }

    /// <summary>
    /// Reference-counted connect. A zero cookie means no connection exists, so the connection point
    /// for the interface's GUID is looked up, the sink is advised, the returned cookie is stored,
    /// and the count is raised only if COM gave a nonzero cookie. With a cookie already present it
    /// only raises the count. For example, three subscriptions across OnDocumentLoaded and
    /// OnTitleChanged connect once and leave the count at 3.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [SecuritySafeCritical]
    internal void Advise(Type type, ref int iCookie, ref int iRefCount, object pEvents)
    {
        // Locking on this Document serialises Advise and Unadvise for both connections, so two
        // threads subscribing at once cannot both see cookie 0 and open two connections.
        Monitor.Enter(this);
        try
        {
            if (iCookie == 0)
            {
                IConnectionPoint? ppCP = null;
                IConnectionPointContainer obj = (IConnectionPointContainer)(object)pInterface;
                // The COM connection point is chosen by the GUID of the event interface type,
                // IDocumentEvents or IDocumentCheckEvents.
                Guid gUID = type.GUID;
                obj.FindConnectionPoint(ref gUID, out ppCP);
                // The cookie is written straight into the caller's field through the ref
                // parameter.
                ppCP.Advise(pEvents, out iCookie);
                // The connection point wrapper is needed only for this call, so it is released at
                // once; the advised connection stays in place until Unadvise is called with the
                // cookie.
                if (Marshal.IsComObject(ppCP)) Marshal.ReleaseComObject(ppCP);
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
    /// Reference-counted disconnect under the same lock as Advise. Only when a cookie is held and
    /// the count is exactly 1 is the connection point looked up again and told to drop the cookie,
    /// which is then reset to 0, and the count is lowered in every case. For example, a count of 2
    /// goes to 1 with the connection kept, while a count of 1 disconnects and ends at 0.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [SecuritySafeCritical]
    internal void Unadvise(Type type, ref int iCookie, ref int iRefCount)
    {
        Monitor.Enter(this);
        try
        {
            if (iCookie != 0 && iRefCount == 1)
            {
                IConnectionPoint? ppCP = null;
                IConnectionPointContainer obj = (IConnectionPointContainer)(object)pInterface;
                Guid gUID = type.GUID;
                obj.FindConnectionPoint(ref gUID, out ppCP);
                // Uses the stored cookie to identify which advise to undo on the connection point.
                ppCP.Unadvise(iCookie);
                if (Marshal.IsComObject(ppCP)) Marshal.ReleaseComObject(ppCP);
                // Resetting the cookie lets the next Advise open a fresh connection.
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
    /// With disposing true it closes both connections and then releases the COM object. With false,
    /// on the finalizer path, it only releases and skips Unadvise.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (iCookieIDocumentEvents != 0)
            {
                try
                {
                    // Forcing the count to 1 makes Unadvise disconnect no matter how many handlers
                    // are still subscribed, and Unadvise then lowers the count to 0. The handler
                    // fields are left as they are.
                    iCookieIDocumentEventsRefCount = 1;
                    Unadvise(typeof(IDocumentEvents), ref iCookieIDocumentEvents, ref iCookieIDocumentEventsRefCount);
                }
                catch (Exception)
                {
                    // If disconnecting throws, the cookie is zeroed anyway, so a later Dispose
                    // does not try to disconnect again.
                    iCookieIDocumentEvents = 0;
                }
            }
            if (iCookieIDocumentCheckEvents != 0)
            {
                try
                {
                    iCookieIDocumentCheckEventsRefCount = 1;
                    // The check connection is forced closed in the same way, independently of the
                    // IDocumentEvents connection.
                    Unadvise(typeof(IDocumentCheckEvents), ref iCookieIDocumentCheckEvents, ref iCookieIDocumentCheckEventsRefCount);
                }
                catch (Exception)
                {
                    iCookieIDocumentCheckEvents = 0;
                }
            }
            // The release comes last because Unadvise needs pInterface to find the connection
            // points.
            Class_Terminate_0();
        }
        else
        {
            Finalize_0();
        }
    }

    /// <summary>
    /// Running Dispose(true) and then suppressing finalization stops the finalizer from releasing
    /// the COM object a second time. A repeated call finds zero cookies and a null pInterface, so
    /// it does nothing further.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Runs only when Dispose was not called, and it takes the Dispose(false) path.
    /// </summary>
    ~Document()
    {
        Dispose(false);
    }

    /// <summary>
    /// COM sink for IDocumentEvents. Each Fire method reads the matching handler field on the
    /// parent, invokes its handlers one by one, and then calls CEventClass.Release on the incoming
    /// document interface once, whether or not any handler ran.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal class IDocumentEventsClass : CEventClass, IDocumentEvents
    {
        /// <summary>
        /// Back reference to the Document whose handler fields are read at callback time.
        /// </summary>
        public Document pParent;

        [SecuritySafeCritical]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public IDocumentEventsClass(Document pparent)
        {
            pParent = pparent;
        }

        /// <summary>
        /// Handlers run in subscription order from a snapshot, so subscribing or unsubscribing
        /// during the loop affects only later callbacks.
        /// </summary>
        [SecuritySafeCritical]
        public virtual void FireDocumentLoaded(IDocument Document, int UniqueID)
        {
            if (this.pParent.pDocumentLoadedHandler != null)
            {
                int i = 0;
                // GetInvocationList returns a copy of the list, so the loop is unaffected if the
                // parent's field is replaced while it runs.
                Delegate[] invocationList = this.pParent.pDocumentLoadedHandler.GetInvocationList();
                Delegate @delegate;
                while (i < invocationList.Length)
                {
                    @delegate = invocationList[i];
                    if (@delegate != null)
                    {
                        // Each handler gets the incoming interface passed through
                        // CEventClass.AddRef and its own result from
                        // DocumentWrapper.InterfaceToClass. An exception from one handler is
                        // caught and dropped, so later handlers still run and nothing propagates
                        // back to the COM caller.
                        try
                        {
                            ((DocumentLoadedHandler)(object)@delegate)(DocumentWrapper.InterfaceToClass(CEventClass.AddRef(Document) as IDocument)!, UniqueID);
                        }
                        catch (Exception value)
                        {
                        }
                    }
                    i++;
                }
            }
            // Called once per callback, after the loop and also when there are no handlers,
            // whereas AddRef is called once for each handler invoked.
            CEventClass.Release(Document);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Same dispatch as FireDocumentLoaded, reading pDocumentSavedHandler at the moment COM
        /// calls in.
        /// </summary>
        [SecuritySafeCritical]
        public virtual void FireDocumentSaved(IDocument Document, int UniqueID)
        {
            if (this.pParent.pDocumentSavedHandler != null)
            {
                int i = 0;
                Delegate[] invocationList = this.pParent.pDocumentSavedHandler.GetInvocationList();
                Delegate @delegate;
                while (i < invocationList.Length)
                {
                    @delegate = invocationList[i];
                    if (@delegate != null)
                    {
                        try
                        {
                            ((DocumentSavedHandler)(object)@delegate)(DocumentWrapper.InterfaceToClass(CEventClass.AddRef(Document) as IDocument)!, UniqueID);
                        }
                        catch (Exception value)
                        {
                        }
                    }
                    i++;
                }
            }
            CEventClass.Release(Document);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Same dispatch for pDocumentClosedHandler; a null list skips the loop but still releases
        /// the incoming interface.
        /// </summary>
        [SecuritySafeCritical]
        public virtual void FireDocumentClosed(IDocument Document, int UniqueID)
        {
            if (this.pParent.pDocumentClosedHandler != null)
            {
                int i = 0;
                Delegate[] invocationList = this.pParent.pDocumentClosedHandler.GetInvocationList();
                Delegate @delegate;
                while (i < invocationList.Length)
                {
                    @delegate = invocationList[i];
                    if (@delegate != null)
                    {
                        try
                        {
                            ((DocumentClosedHandler)(object)@delegate)(DocumentWrapper.InterfaceToClass(CEventClass.AddRef(Document) as IDocument)!, UniqueID);
                        }
                        catch (Exception value)
                        {
                        }
                    }
                    i++;
                }
            }
            CEventClass.Release(Document);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Width, Height and BackColor are passed unchanged to each handler, along with the wrapped
        /// document and its ID.
        /// </summary>
        [SecuritySafeCritical]
        public virtual void FireThumbnailsChanged(IDocument Document, int UniqueID, int Width, int Height, uint BackColor)
        {
            if (this.pParent.pThumbnailsChangedHandler != null)
            {
                int i = 0;
                Delegate[] invocationList = this.pParent.pThumbnailsChangedHandler.GetInvocationList();
                Delegate @delegate;
                while (i < invocationList.Length)
                {
                    @delegate = invocationList[i];
                    if (@delegate != null)
                    {
                        try
                        {
                            ((ThumbnailsChangedHandler)(object)@delegate)(DocumentWrapper.InterfaceToClass(CEventClass.AddRef(Document) as IDocument)!, UniqueID, Width, Height, BackColor);
                        }
                        catch (Exception value)
                        {
                        }
                    }
                    i++;
                }
            }
            CEventClass.Release(Document);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Same dispatch for pStatisticsChangedHandler, with no extra data beyond the document and
        /// its ID.
        /// </summary>
        [SecuritySafeCritical]
        public virtual void FireStatisticsChanged(IDocument Document, int UniqueID)
        {
            if (this.pParent.pStatisticsChangedHandler != null)
            {
                int i = 0;
                Delegate[] invocationList = this.pParent.pStatisticsChangedHandler.GetInvocationList();
                Delegate @delegate;
                while (i < invocationList.Length)
                {
                    @delegate = invocationList[i];
                    if (@delegate != null)
                    {
                        try
                        {
                            ((StatisticsChangedHandler)(object)@delegate)(DocumentWrapper.InterfaceToClass(CEventClass.AddRef(Document) as IDocument)!, UniqueID);
                        }
                        catch (Exception value)
                        {
                        }
                    }
                    i++;
                }
            }
            CEventClass.Release(Document);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The Title string from COM is passed to each handler as received.
        /// </summary>
        [SecuritySafeCritical]
        public virtual void FireTitleChanged(IDocument Document, int UniqueID, string Title)
        {
            if (this.pParent.pTitleChangedHandler != null)
            {
                int i = 0;
                Delegate[] invocationList = this.pParent.pTitleChangedHandler.GetInvocationList();
                Delegate @delegate;
                while (i < invocationList.Length)
                {
                    @delegate = invocationList[i];
                    if (@delegate != null)
                    {
                        try
                        {
                            ((TitleChangedHandler)(object)@delegate)(DocumentWrapper.InterfaceToClass(CEventClass.AddRef(Document) as IDocument)!, UniqueID, Title);
                        }
                        catch (Exception value)
                        {
                        }
                    }
                    i++;
                }
            }
            CEventClass.Release(Document);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Same dispatch for pZoningSettingsChangedHandler.
        /// </summary>
        [SecuritySafeCritical]
        public virtual void FireZoningSettingsChanged(IDocument Document, int UniqueID)
        {
            if (this.pParent.pZoningSettingsChangedHandler != null)
            {
                int i = 0;
                Delegate[] invocationList = this.pParent.pZoningSettingsChangedHandler.GetInvocationList();
                Delegate @delegate;
                while (i < invocationList.Length)
                {
                    @delegate = invocationList[i];
                    if (@delegate != null)
                    {
                        try
                        {
                            ((ZoningSettingsChangedHandler)(object)@delegate)(DocumentWrapper.InterfaceToClass(CEventClass.AddRef(Document) as IDocument)!, UniqueID);
                        }
                        catch (Exception value)
                        {
                        }
                    }
                    i++;
                }
            }
            CEventClass.Release(Document);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// CanContinue is passed by reference through each handler in turn, so each handler sees
        /// what the previous one set, and the value left by the last handler goes back to COM. For
        /// example, if COM passes true, handler A sets false and handler B sets true again, COM
        /// gets true.
        /// </summary>
        [SecuritySafeCritical]
        public virtual void FireCanContinue(IDocument Document, int UniqueID, ref bool CanContinue)
        {
            if (this.pParent.pCanContinueHandler != null)
            {
                int i = 0;
                Delegate[] invocationList = this.pParent.pCanContinueHandler.GetInvocationList();
                Delegate @delegate;
                while (i < invocationList.Length)
                {
                    @delegate = invocationList[i];
                    if (@delegate != null)
                    {
                        // A handler that assigns CanContinue and then throws keeps its assignment,
                        // because the ref parameter writes straight to the caller's variable.
                        try
                        {
                            ((CanContinueHandler)(object)@delegate)(DocumentWrapper.InterfaceToClass(CEventClass.AddRef(Document) as IDocument)!, UniqueID, ref CanContinue);
                        }
                        catch (Exception value)
                        {
                        }
                    }
                    i++;
                }
            }
            CEventClass.Release(Document);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Sink for IDocumentCheckEvents with a single callback, dispatched the same way as the
    /// IDocumentEvents sink.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal class IDocumentCheckEventsClass : CEventClass, IDocumentCheckEvents
    {
        public Document pParent;

        [EditorBrowsable(EditorBrowsableState.Never)]
        [SecuritySafeCritical]
        public IDocumentCheckEventsClass(Document pparent)
        {
            pParent = pparent;
        }

        /// <summary>
        /// Opinion is threaded through the handlers by reference, like CanContinue. The last
        /// handler's CHECKWORDRETURNCODE is what COM receives, and with no handlers COM gets back
        /// the value it passed in.
        /// </summary>
        [SecuritySafeCritical]
        public virtual void FireCheck(IDocument Document, int Page, int Zone, string Word, ref CHECKWORDRETURNCODE Opinion)
        {
            if (this.pParent.pCheckHandler != null)
            {
                int i = 0;
                Delegate[] invocationList = this.pParent.pCheckHandler.GetInvocationList();
                Delegate @delegate;
                while (i < invocationList.Length)
                {
                    @delegate = invocationList[i];
                    if (@delegate != null)
                    {
                        try
                        {
                            ((CheckHandler)(object)@delegate)(DocumentWrapper.InterfaceToClass(CEventClass.AddRef(Document) as IDocument)!, Page, Zone, Word, ref Opinion);
                        }
                        catch (Exception value)
                        {
                        }
                    }
                    i++;
                }
            }
            // Balances the per-handler AddRef calls with one Release after the loop, matching the
            // other sink.
            CEventClass.Release(Document);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// CanContinueHandler and CheckHandler take ref parameters, and among these delegates they are
    /// the only way for a handler to send a value back to the COM caller.
    /// </summary>
    public delegate void CanContinueHandler(Document Document, int UniqueID, ref bool CanContinue);
    public delegate void CheckHandler(Document Document, int Page, int Zone, string Word, ref CHECKWORDRETURNCODE Opinion);
    public delegate void DocumentClosedHandler(Document Document, int UniqueID);
    public delegate void DocumentLoadedHandler(Document Document, int UniqueID);
    public delegate void DocumentSavedHandler(Document Document, int UniqueID);
    public delegate void StatisticsChangedHandler(Document Document, int UniqueID);
    /// <summary>
    /// The thumbnail handler also gets the size and colour values from the callback.
    /// </summary>
    public delegate void ThumbnailsChangedHandler(Document Document, int UniqueID, int Width, int Height, uint BackColor);
    public delegate void TitleChangedHandler(Document Document, int UniqueID, string Title);
    public delegate void ZoningSettingsChangedHandler(Document Document, int UniqueID);
}
