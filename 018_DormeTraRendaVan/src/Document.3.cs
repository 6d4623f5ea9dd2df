/*
 * Wraps a native COM document object. Each property accessor calls a native function with the
 * interface pointer and turns a failing HRESULT into an exception. Each event pairs a managed
 * handler list with a native callback object. Two nested callback classes build vtables of managed
 * delegates that native code calls; each callback finds its owning Document through a weak
 * reference and invokes the subscribed handlers one at a time. Adding or removing a handler calls
 * Advise or Unadvise on the matching callback object, while Dispose and the finalizer call
 * UnadviseAll and clear both callback references.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.ComponentModel;
using DormeTra.RendaVan.NativeMarshalers;


namespace DormeTra.RendaVan
{
    /// <summary>
    /// Document coclass
    /// </summary>
    public partial class Document : CoClass
    {
        /// <summary>
        /// Detaches both event callback objects before running the base disposal. Each reference is
        /// set to null after UnadviseAll, so a second Dispose skips the unadvise steps and only
        /// repeats base.Dispose.
        /// </summary>
        [SecuritySafeCritical]
        public override void Dispose()
        {
            if (pIDocumentEvents != null)
            {
                pIDocumentEvents.UnadviseAll(this);
                pIDocumentEvents = null;
            }
            if (pIDocumentCheckEvents != null)
            {
                pIDocumentCheckEvents.UnadviseAll(this);
                pIDocumentCheckEvents = null;
            }
            // Runs last, after both callback objects have been detached from this instance.
            base.Dispose();
        }

        /// <summary>
        /// Finalizer
        /// </summary>
        [SecuritySafeCritical]
        ~Document()
        {
            // Repeats the detaching done by Dispose but does not call base.Dispose. If Dispose
            // already ran, both references are null and nothing happens here.
            if (pIDocumentEvents != null)
            {
                pIDocumentEvents.UnadviseAll(this);
                pIDocumentEvents = null;
            }
            if (pIDocumentCheckEvents != null)
            {
                pIDocumentCheckEvents.UnadviseAll(this);
                pIDocumentCheckEvents = null;
            }
        }
        /// <summary>
        ///  Document title property
        /// </summary>
        public string Title
        {
            // The native getter fills Value through an out parameter. ThrowExceptionForHR throws
            // for a failure HRESULT and does nothing for success, so Value is returned only after
            // a successful call.
            [SecuritySafeCritical]
            get
            {
                string Value;
                Marshal.ThrowExceptionForHR(pGetTitle(pInterface, out Value));
                return Value;
            }

            // The string goes straight to the native setter. Nothing is cached on the managed
            // side, so every later read asks the native object again.
            [SecuritySafeCritical]
            set
            {
                Marshal.ThrowExceptionForHR(pSetTitle(pInterface, value));
            }
        }

        /// <summary>
        /// Same get and set pattern as Title; the RMTRADEOFF value is passed to and from native
        /// code without any range check here.
        /// </summary>
        public RMTRADEOFF TradeOff
        {
            [SecuritySafeCritical]
            get
            {
                RMTRADEOFF Value;
                Marshal.ThrowExceptionForHR(pGetTradeOff(pInterface, out Value));
                return Value;
            }

            [SecuritySafeCritical]
            set
            {
                Marshal.ThrowExceptionForHR(pSetTradeOff(pInterface, value));
            }
        }

        /// <summary>
        /// Same pattern as Title; any LANGUAGES value is forwarded as is, and a value the native
        /// side rejects surfaces as an exception from ThrowExceptionForHR.
        /// </summary>
        public LANGUAGES UILang
        {
            [SecuritySafeCritical]
            get
            {
                LANGUAGES Value;
                Marshal.ThrowExceptionForHR(pGetUILang(pInterface, out Value));
                return Value;
            }

            [SecuritySafeCritical]
            set
            {
                Marshal.ThrowExceptionForHR(pSetUILang(pInterface, value));
            }
        }

        /// <summary>
        /// Read-only Property
        /// </summary>
        public int UniqueID
        {
            // Has no setter. Each read calls the native getter and checks the HRESULT before
            // returning the id.
            [SecuritySafeCritical]
            get
            {
                int Value;
                Marshal.ThrowExceptionForHR(pGetUniqueID(pInterface, out Value));
                return Value;
            }
        }

        /// <summary>
        /// The handle travels as a raw IntPtr in both directions; this wrapper neither validates it
        /// nor keeps a copy of it.
        /// </summary>
        public IntPtr WindowHandle
        {
            [SecuritySafeCritical]
            get
            {
                IntPtr Value;
                Marshal.ThrowExceptionForHR(pGetWindowHandle(pInterface, out Value));
                return Value;
            }

            [SecuritySafeCritical]
            set
            {
                Marshal.ThrowExceptionForHR(pSetWindowHandle(pInterface, value));
            }
        }
        /// <summary>
        /// Read-only Property
        /// </summary>
        public string WorkingFileName
        {
            // Has no setter. The name comes back through an out parameter on every read, and a
            // failure HRESULT throws.
            [SecuritySafeCritical]
            get
            {
                string Value;
                Marshal.ThrowExceptionForHR(pGetWorkingFileName(pInterface, out Value));
                return Value;
            }
        }

        /// <summary>
        /// Flags are a plain int. No bits are checked here, so any int reaches the native setter,
        /// and a native rejection becomes an exception.
        /// </summary>
        public int ZoningFlags
        {
            [SecuritySafeCritical]
            get
            {
                int Value;
                Marshal.ThrowExceptionForHR(pGetZoningFlags(pInterface, out Value));
                return Value;
            }

            [SecuritySafeCritical]
            set
            {
                Marshal.ThrowExceptionForHR(pSetZoningFlags(pInterface, value));
            }
        }
        /// <summary>
        /// Adding a handler combines it into pDocumentLoaded and then calls Advise; removing it
        /// subtracts it and then calls Unadvise. Both accessors dereference pIDocumentEvents, which
        /// Dispose and the finalizer set to null.
        /// </summary>
        public event DocumentLoadedHandler OnDocumentLoaded
        {
            add
            {
                pDocumentLoaded += value;
                // Advise runs on every add, not only the first, so the callback object gets one
                // Advise call per added handler.
                pIDocumentEvents.Advise(this);
            }

            remove
            {
                pDocumentLoaded -= value;
                // Subtracting a handler that is not in the list leaves pDocumentLoaded unchanged,
                // yet Unadvise is still called.
                pIDocumentEvents.Unadvise(this);
            }
        }
        /// <summary>
        /// Same pairing of a delegate update with Advise or Unadvise as OnDocumentLoaded, applied
        /// to pDocumentSaved.
        /// </summary>
        public event DocumentSavedHandler OnDocumentSaved
        {
            add
            {
                pDocumentSaved += value;
                pIDocumentEvents.Advise(this);
            }

            remove
            {
                pDocumentSaved -= value;
                pIDocumentEvents.Unadvise(this);
            }
        }
        /// <summary>
        /// Same pattern as OnDocumentLoaded, applied to pDocumentClosed.
        /// </summary>
        public event DocumentClosedHandler OnDocumentClosed
        {
            add
            {
                pDocumentClosed += value;
                pIDocumentEvents.Advise(this);
            }

            remove
            {
                pDocumentClosed -= value;
                pIDocumentEvents.Unadvise(this);
            }
        }
        /// <summary>
        /// Same pattern as OnDocumentLoaded. Handlers receive the thumbnail size and back color
        /// that the native notification passes.
        /// </summary>
        public event ThumbnailsChangedHandler OnThumbnailsChanged
        {
            add
            {
                pThumbnailsChanged += value;
                pIDocumentEvents.Advise(this);
            }

            remove
            {
                pThumbnailsChanged -= value;
                pIDocumentEvents.Unadvise(this);
            }
        }
        /// <summary>
        /// Same pattern as OnDocumentLoaded, applied to pStatisticsChanged.
        /// </summary>
        public event StatisticsChangedHandler OnStatisticsChanged
        {
            add
            {
                pStatisticsChanged += value;
                pIDocumentEvents.Advise(this);
            }

            remove
            {
                pStatisticsChanged -= value;
                pIDocumentEvents.Unadvise(this);
            }
        }
        /// <summary>
        /// Same pattern as OnDocumentLoaded. Handlers also receive the title string delivered with
        /// the notification.
        /// </summary>
        public event TitleChangedHandler OnTitleChanged
        {
            add
            {
                pTitleChanged += value;
                pIDocumentEvents.Advise(this);
            }

            remove
            {
                pTitleChanged -= value;
                pIDocumentEvents.Unadvise(this);
            }
        }
        /// <summary>
        /// Same pattern as OnDocumentLoaded, applied to pZoningSettingsChanged.
        /// </summary>
        public event ZoningSettingsChangedHandler OnZoningSettingsChanged
        {
            add
            {
                pZoningSettingsChanged += value;
                pIDocumentEvents.Advise(this);
            }

            remove
            {
                pZoningSettingsChanged -= value;
                pIDocumentEvents.Unadvise(this);
            }
        }
        /// <summary>
        /// Handlers get a ref flag whose final value is written back to the native caller; the
        /// CanContinue callback below shows how several handlers combine.
        /// </summary>
        public event CanContinueHandler OnCanContinue
        {
            add
            {
                pCanContinue += value;
                pIDocumentEvents.Advise(this);
            }

            remove
            {
                pCanContinue -= value;
                pIDocumentEvents.Unadvise(this);
            }
        }

        /// <summary>
        /// Uses the separate pIDocumentCheckEvents object, so subscribing here never calls Advise
        /// on pIDocumentEvents.
        /// </summary>
        public event CheckHandler OnCheck
        {
            add
            {
                pCheck += value;
                pIDocumentCheckEvents.Advise(this);
            }

            remove
            {
                pCheck -= value;
                pIDocumentCheckEvents.Unadvise(this);
            }
        }
        #region COM Interop Imports

        /// <summary>
        /// Native-callable sink for the eight document notifications. It holds only a weak
        /// reference to its Document so that it does not keep that Document reachable. Once the
        /// Document has been collected, each callback finds no parent and simply returns 0.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Guid("AE0DFD75-3F4E-4569-90B1-7FDE0A74720A")]
        internal class IDocumentEvents : Callback
        {
            /// <summary>
            /// Field order is the binary layout that the native caller indexes: the three IUnknown
            /// slots come first, then the notification methods in interface order. Reordering or
            /// inserting a field would make native code call the wrong method.
            /// </summary>
            internal struct VTABLE : IVTable
            {
                public IntPtr pQueryInterface;
                public IntPtr pAddRef;
                public IntPtr pRelease;
                public IntPtr pDocumentLoaded;
                public IntPtr pDocumentSaved;
                public IntPtr pDocumentClosed;
                public IntPtr pThumbnailsChanged;
                public IntPtr pStatisticsChanged;
                public IntPtr pTitleChanged;
                public IntPtr pZoningSettingsChanged;
                public IntPtr pCanContinue;

                /// <summary>
                /// CreateInterface does not fill the IUnknown slots; these IVTable setters are the
                /// only members here that write them.
                /// </summary>
                public void SetQueryInterface(IntPtr ptr) { pQueryInterface = ptr; }
                public void SetAddRef(IntPtr ptr) { pAddRef = ptr; }
                public void SetRelease(IntPtr ptr) { pRelease = ptr; }
            }

            /// <summary>
            /// Native shape of a notification: the interface pointer, a raw document pointer and an
            /// id, with an Int32 result handed back to the caller.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            internal delegate Int32 DocumentLoadedDelegate([In] IntPtr pInterface, [In] IntPtr Document, [In] Int32 UniqueID);

            /// <summary>
            /// Keeps the delegate reachable as long as this object; a pointer from
            /// GetFunctionPointerForDelegate is invalid once its delegate is collected.
            /// </summary>
            internal DocumentLoadedDelegate pDocumentLoaded;

            [SuppressUnmanagedCodeSecurity]
            internal delegate Int32 DocumentSavedDelegate([In] IntPtr pInterface, [In] IntPtr Document, [In] Int32 UniqueID);

            internal DocumentSavedDelegate pDocumentSaved;

            [SuppressUnmanagedCodeSecurity]
            internal delegate Int32 DocumentClosedDelegate([In] IntPtr pInterface, [In] IntPtr Document, [In] Int32 UniqueID);

            internal DocumentClosedDelegate pDocumentClosed;

            /// <summary>
            /// Width, Height and the OLE_COLOR arrive as plain integers and are forwarded to
            /// handlers unchanged.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            internal delegate Int32 ThumbnailsChangedDelegate([In] IntPtr pInterface, [In] IntPtr Document, [In] Int32 UniqueID, [In] Int32 Width, [In] Int32 Height, [In][ComAliasName("stdole.OLE_COLOR")]UInt32 BackColor);

            internal ThumbnailsChangedDelegate pThumbnailsChanged;

            [SuppressUnmanagedCodeSecurity]
            internal delegate Int32 StatisticsChangedDelegate([In] IntPtr pInterface, [In] IntPtr Document, [In] Int32 UniqueID);

            internal StatisticsChangedDelegate pStatisticsChanged;

            /// <summary>
            /// The title arrives through NativeBstrMarshaler and reaches handlers as a managed
            /// string.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            internal delegate Int32 TitleChangedDelegate([In] IntPtr pInterface, [In] IntPtr Document, [In] Int32 UniqueID, [In] [MarshalAs (UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(NativeBstrMarshaler))] string Title);

            internal TitleChangedDelegate pTitleChanged;

            [SuppressUnmanagedCodeSecurity]
            internal delegate Int32 ZoningSettingsChangedDelegate([In] IntPtr pInterface, [In] IntPtr Document, [In] Int32 UniqueID);

            internal ZoningSettingsChangedDelegate pZoningSettingsChanged;

            /// <summary>
            /// CanContinue is an in/out Int16 that the native caller reads back after the call
            /// returns.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            internal delegate Int32 CanContinueDelegate([In] IntPtr pInterface, [In] IntPtr Document, [In] Int32 UniqueID, [In] [Out]ref Int16 CanContinue);

            internal CanContinueDelegate pCanContinue;

            /// <summary>
            /// Set only by the constructor; every callback resolves it with TryGetTarget before it
            /// touches any handler.
            /// </summary>
            internal WeakReference<Document> pParent;

            /// <summary>
            /// Walks the invocation list so that each handler runs in its own try block. A handler
            /// that throws is silenced, the rest still run, and no managed exception escapes to the
            /// native caller. Returns 0 whether or not a parent or any handler exists.
            /// </summary>
            internal Int32 DocumentLoaded([In] IntPtr pInterface, [In] IntPtr Document, [In] Int32 UniqueID)
            {
                Document parent = null;
                pParent.TryGetTarget(out parent);
                if (parent != null && parent.pDocumentLoaded != null)
                {
                    foreach (DocumentLoadedHandler eventDelegate in parent.pDocumentLoaded.GetInvocationList())
                    {
                        if (eventDelegate != null)
                        {
                            try
                            {
                                // Each handler gets its own new Document wrapper around the
                                // pointer, or null when native code passes zero. Creating the
                                // wrapper is inside the try, so a failure there is also silenced.
                                eventDelegate(Document == IntPtr.Zero ? null : new Document(Document, true), UniqueID);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                return 0;
            }

            /// <summary>
            /// Same dispatch as DocumentLoaded, over the pDocumentSaved handlers.
            /// </summary>
            internal Int32 DocumentSaved([In] IntPtr pInterface, [In] IntPtr Document, [In] Int32 UniqueID)
            {
                Document parent = null;
                pParent.TryGetTarget(out parent);
                if (parent != null && parent.pDocumentSaved != null)
                {
                    foreach (DocumentSavedHandler eventDelegate in parent.pDocumentSaved.GetInvocationList())
                    {
                        if (eventDelegate != null)
                        {
                            try
                            {
                                eventDelegate(Document == IntPtr.Zero ? null : new Document(Document, true), UniqueID);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                return 0;
            }

            /// <summary>
            /// Same dispatch as DocumentLoaded, over the pDocumentClosed handlers.
            /// </summary>
            internal Int32 DocumentClosed([In] IntPtr pInterface, [In] IntPtr Document, [In] Int32 UniqueID)
            {
                Document parent = null;
                pParent.TryGetTarget(out parent);
                if (parent != null && parent.pDocumentClosed != null)
                {
                    foreach (DocumentClosedHandler eventDelegate in parent.pDocumentClosed.GetInvocationList())
                    {
                        if (eventDelegate != null)
                        {
                            try
                            {
                                eventDelegate(Document == IntPtr.Zero ? null : new Document(Document, true), UniqueID);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                return 0;
            }

            /// <summary>
            /// Same dispatch as DocumentLoaded; Width, Height and BackColor are forwarded to each
            /// handler unchanged.
            /// </summary>
            internal Int32 ThumbnailsChanged([In] IntPtr pInterface, [In] IntPtr Document, [In] Int32 UniqueID, [In] Int32 Width, [In] Int32 Height, [In][ComAliasName("stdole.OLE_COLOR")]UInt32 BackColor)
            {
                Document parent = null;
                pParent.TryGetTarget(out parent);
                if (parent != null && parent.pThumbnailsChanged != null)
                {
                    foreach (ThumbnailsChangedHandler eventDelegate in parent.pThumbnailsChanged.GetInvocationList())
                    {
                        if (eventDelegate != null)
                        {
                            try
                            {
                                eventDelegate(Document == IntPtr.Zero ? null : new Document(Document, true), UniqueID, Width, Height, BackColor);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                return 0;
            }

            /// <summary>
            /// Same dispatch as DocumentLoaded, over the pStatisticsChanged handlers.
            /// </summary>
            internal Int32 StatisticsChanged([In] IntPtr pInterface, [In] IntPtr Document, [In] Int32 UniqueID)
            {
                Document parent = null;
                pParent.TryGetTarget(out parent);
                if (parent != null && parent.pStatisticsChanged != null)
                {
                    foreach (StatisticsChangedHandler eventDelegate in parent.pStatisticsChanged.GetInvocationList())
                    {
                        if (eventDelegate != null)
                        {
                            try
                            {
                                eventDelegate(Document == IntPtr.Zero ? null : new Document(Document, true), UniqueID);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                return 0;
            }

            /// <summary>
            /// Same dispatch as DocumentLoaded; every handler receives the same Title string.
            /// </summary>
            internal Int32 TitleChanged([In] IntPtr pInterface, [In] IntPtr Document, [In] Int32 UniqueID, [In] [MarshalAs (UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(NativeBstrMarshaler))] string Title)
            {
                Document parent = null;
                pParent.TryGetTarget(out parent);
                if (parent != null && parent.pTitleChanged != null)
                {
                    foreach (TitleChangedHandler eventDelegate in parent.pTitleChanged.GetInvocationList())
                    {
                        if (eventDelegate != null)
                        {
                            try
                            {
                                eventDelegate(Document == IntPtr.Zero ? null : new Document(Document, true), UniqueID, Title);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                return 0;
            }

            /// <summary>
            /// Same dispatch as DocumentLoaded, over the pZoningSettingsChanged handlers.
            /// </summary>
            internal Int32 ZoningSettingsChanged([In] IntPtr pInterface, [In] IntPtr Document, [In] Int32 UniqueID)
            {
                Document parent = null;
                pParent.TryGetTarget(out parent);
                if (parent != null && parent.pZoningSettingsChanged != null)
                {
                    foreach (ZoningSettingsChangedHandler eventDelegate in parent.pZoningSettingsChanged.GetInvocationList())
                    {
                        if (eventDelegate != null)
                        {
                            try
                            {
                                eventDelegate(Document == IntPtr.Zero ? null : new Document(Document, true), UniqueID);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                return 0;
            }

            /// <summary>
            /// The flag follows the VARIANT_BOOL convention, where -1 means true; any other value,
            /// including 1, reads as false. Results chain from handler to handler: if native passes
            /// -1 and the first handler sets Can to false, CanContinue becomes 0. The second
            /// handler then starts from false and may set it back to true, which gives -1. The
            /// value left after the last handler goes back to native.
            /// </summary>
            internal Int32 CanContinue([In] IntPtr pInterface, [In] IntPtr Document, [In] Int32 UniqueID, [In][Out]ref Int16 CanContinue)
            {
                Document parent = null;
                pParent.TryGetTarget(out parent);
                if (parent != null && parent.pCanContinue != null)
                {
                    foreach (CanContinueHandler eventDelegate in parent.pCanContinue.GetInvocationList())
                    {
                        if (eventDelegate != null)
                        {
                            try
                            {
                                // Recomputed from CanContinue before each handler, which is how
                                // one handler's answer becomes the next one's input.
                                bool Can = (CanContinue == -1);
                                eventDelegate(Document == IntPtr.Zero ? null : new Document(Document, true), UniqueID, ref Can);
                                // Skipped when the handler throws, so CanContinue keeps the value
                                // it had before that handler ran.
                                CanContinue = (Int16)(Can ? -1 : 0);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                return 0;
            }

            /// <summary>
            /// Stores only the weak parent reference; the vtable and delegates are built later, in
            /// CreateInterface.
            /// </summary>
            [SecuritySafeCritical]
            internal IDocumentEvents(Document parent)
            {
                pParent = new WeakReference<Document>(parent);
            }

            [SecuritySafeCritical]
            internal override void CreateInterface()
            {
                // Each delegate is stored in a field before its pointer is taken, so it lives as
                // long as this object. The filled table then goes to the base
                // CreateInterface(vTable) overload.
                VTABLE vTable = new VTABLE();

                pDocumentLoaded = new DocumentLoadedDelegate(DocumentLoaded);
                vTable.pDocumentLoaded = Marshal.GetFunctionPointerForDelegate(pDocumentLoaded);

                pDocumentSaved = new DocumentSavedDelegate(DocumentSaved);
                vTable.pDocumentSaved = Marshal.GetFunctionPointerForDelegate(pDocumentSaved);

                pDocumentClosed = new DocumentClosedDelegate(DocumentClosed);
                vTable.pDocumentClosed = Marshal.GetFunctionPointerForDelegate(pDocumentClosed);

                pThumbnailsChanged = new ThumbnailsChangedDelegate(ThumbnailsChanged);
                vTable.pThumbnailsChanged = Marshal.GetFunctionPointerForDelegate(pThumbnailsChanged);

                pStatisticsChanged = new StatisticsChangedDelegate(StatisticsChanged);
                vTable.pStatisticsChanged = Marshal.GetFunctionPointerForDelegate(pStatisticsChanged);

                pTitleChanged = new TitleChangedDelegate(TitleChanged);
                vTable.pTitleChanged = Marshal.GetFunctionPointerForDelegate(pTitleChanged);

                pZoningSettingsChanged = new ZoningSettingsChangedDelegate(ZoningSettingsChanged);
                vTable.pZoningSettingsChanged = Marshal.GetFunctionPointerForDelegate(pZoningSettingsChanged);

                pCanContinue = new CanContinueDelegate(CanContinue);
                vTable.pCanContinue = Marshal.GetFunctionPointerForDelegate(pCanContinue);

                // Called last, after every notification slot of vTable holds a function pointer.
                this.CreateInterface(vTable);
            }
        }

        /// <summary>
        /// Sink for the single Check notification, using the same weak parent lookup and
        /// per-handler dispatch as IDocumentEvents.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Guid("EE30902E-04B5-45F6-AA87-26344776310B")]
        internal class IDocumentCheckEvents : Callback
        {
            /// <summary>
            /// Layout is the three IUnknown slots followed by pCheck; the order must match what the
            /// native caller expects.
            /// </summary>
            internal struct VTABLE : IVTable
            {
                public IntPtr pQueryInterface;
                public IntPtr pAddRef;
                public IntPtr pRelease;
                public IntPtr pCheck;

                public void SetQueryInterface(IntPtr ptr) { pQueryInterface = ptr; }
                public void SetAddRef(IntPtr ptr) { pAddRef = ptr; }
                public void SetRelease(IntPtr ptr) { pRelease = ptr; }
            }

            /// <summary>
            /// Native shape of Check: the page and zone numbers, the word as a string through
            /// NativeBstrMarshaler, and Opinion as an in/out value.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            internal delegate Int32 CheckDelegate([In] IntPtr pInterface, [In] IntPtr Document, [In] Int32 Page, [In] Int32 Zone, [In] [MarshalAs (UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(NativeBstrMarshaler))] string Word, [In][Out]ref CHECKWORDRETURNCODE Opinion);

            /// <summary>
            /// Held in a field for the same reason as the IDocumentEvents delegates: its function
            /// pointer is only valid while the delegate is alive.
            /// </summary>
            internal CheckDelegate pCheck;

            internal WeakReference<Document> pParent;

            /// <summary>
            /// Opinion is passed by ref straight through, so each handler sees, and may overwrite,
            /// the value left by the one before. Because the ref aliases the native in/out
            /// parameter, a value written before a handler throws is kept. Returns 0 in every case.
            /// </summary>
            internal Int32 Check([In] IntPtr pInterface, [In] IntPtr Document, [In] Int32 Page, [In] Int32 Zone, [In] [MarshalAs (UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(NativeBstrMarshaler))] string Word, [In][Out]ref CHECKWORDRETURNCODE Opinion)
            {
                Document parent = null;
                pParent.TryGetTarget(out parent);
                if (parent != null && parent.pCheck != null)
                {
                    foreach (CheckHandler eventDelegate in parent.pCheck.GetInvocationList())
                    {
                        if (eventDelegate != null)
                        {
                            try
                            {
                                eventDelegate(Document == IntPtr.Zero ? null : new Document(Document, true), Page, Zone, Word, ref Opinion);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                return 0;
            }

            /// <summary>
            /// Stores only the weak parent reference; the vtable is built in CreateInterface.
            /// </summary>
            [SecuritySafeCritical]
            internal IDocumentCheckEvents(Document parent)
            {
                pParent = new WeakReference<Document>(parent);
            }

            [SecuritySafeCritical]
            internal override void CreateInterface()
            {
                // Builds a one-method table, keeps the Check delegate alive in pCheck, then passes
                // the table to the base overload.
                VTABLE vTable = new VTABLE();

                pCheck = new CheckDelegate(Check);
                vTable.pCheck = Marshal.GetFunctionPointerForDelegate(pCheck);

                this.CreateInterface(vTable);
            }
        }

        /// <summary>
        /// Signatures of native Document methods, each called with the interface pointer and
        /// returning an Int32 status. The template name goes through NativeBstrMarshaler, and Pages
        /// is passed as a NativeMarshalers.Variant.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate Int32 ApplyFormTemplateDelegate([In]IntPtr pInterface, [In][MarshalAs (UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(NativeBstrMarshaler))] string Name, [In]Int16 Embedded, [In]NativeMarshalers.Variant Pages);

        /// <summary>
        /// Same shape as ApplyFormTemplateDelegate: name, Int16 flag and page Variant.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate Int32 ApplyPreprocessTemplateDelegate([In]IntPtr pInterface, [In][MarshalAs (UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(NativeBstrMarshaler))] string Name, [In]Int16 Embedded, [In]NativeMarshalers.Variant Pages);

        /// <summary>
        /// Same shape as ApplyFormTemplateDelegate.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate Int32 ApplyZoneTemplateDelegate([In]IntPtr pInterface, [In][MarshalAs (UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(NativeBstrMarshaler))] string Name, [In]Int16 Embedded, [In]NativeMarshalers.Variant Pages);

        /// <summary>
        /// Writes the number of entries of the given CD_TYPE through the out parameter.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate Int32 CDCountDelegate([In]IntPtr pInterface, [In]CD_TYPE Type, out Int32 Count);

        /// <summary>
        /// Takes a CD_TYPE, an entry name and a file name, with both strings marshaled through
        /// NativeBstrMarshaler.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate Int32 CDExportDelegate([In]IntPtr pInterface, [In]CD_TYPE Type, [In][MarshalAs (UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(NativeBstrMarshaler))] string Name, [In][MarshalAs (UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(NativeBstrMarshaler))] string FileName);

        /// <summary>
        /// Returns the data of a named entry of the given CD_TYPE as a NativeMarshalers.Variant out
        /// value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate Int32 CDGetDataDelegate([In]IntPtr pInterface, [In]CD_TYPE Type, [In][MarshalAs (UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(NativeBstrMarshaler))] string Name, out NativeMarshalers.Variant Data);

        /// <summary>
        /// Same parameter shape as CDExportDelegate: type, entry name and file name.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate Int32 CDImportDelegate([In]IntPtr pInterface, [In]CD_TYPE Type, [In][MarshalAs (UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(NativeBstrMarshaler))] string Name, [In][MarshalAs (UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(NativeBstrMarshaler))] string FileName);

        /// <summary>
        /// Maps an index within a CD_TYPE to an entry name, returned through an out string.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate Int32 CDNameDelegate([In]IntPtr pInterface, [In]CD_TYPE Type, [In]Int32 Index, [Out][MarshalAs (UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(NativeBstrMarshaler))] out string Name);

        /// <summary>
        /// Like CDNameDelegate, but also returns a second out string named FullPath.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate Int32 CDNameExDelegate([In]IntPtr pInterface, [In]CD_TYPE Type, [In]Int32 Index, [Out][MarshalAs (UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(NativeBstrMarshaler))] out string Name, [Out][MarshalAs (UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(NativeBstrMarshaler))] out string FullPath);
        #endregion
    }
}
