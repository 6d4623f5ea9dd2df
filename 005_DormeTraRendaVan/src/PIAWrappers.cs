namespace DormeTra.RendaVan
{
#pragma warning disable 1634, 1691
using System;
using System.Security;
using System.Runtime.InteropServices;

    /// <summary>
    /// Enumerator that returns the entries of an unmanaged enumeration as managed UDItem objects.
    /// </summary>
    internal class UDItemEnumerator : System.Collections.IEnumerator, System.IDisposable
    {
        private System.Collections.IEnumerator pEnum;

        /// <summary>
        /// Initialize the managed portion of the interface pointer.
        /// </summary>
        /// <param name="pEnumerator">Points to the unmanaged enumerator object.</param>
        [System.Security.SecuritySafeCritical]
        public UDItemEnumerator(System.Collections.IEnumerator pEnumerator)
        {
            // The reference is stored without a null check. A null enumerator fails with
            // NullReferenceException on the first MoveNext, Reset or Current, while Dispose on it
            // does nothing because the adapter cast yields null. This class does not own pEnum
            // beyond releasing it in Dispose.
            pEnum = pEnumerator;
        }

        #region IEnumerator methods

        /// <summary>
        /// Current object as UDItem object.
        /// </summary>
        public virtual object Current
        {
            [System.Security.SecuritySafeCritical]
            get
            {
                // Each read of Current builds a new UDItem around the interface pointer, so two
                // reads of the same entry give distinct objects. Compare them by their contents,
                // not by reference. Entries that are not IUDItem, including null, are returned
                // unchanged.
                object _retVal_ = UDItemToClassMarshaler.ObjectToObject(pEnum.Current);

                // KeepAlive keeps this wrapper reachable until the forwarded call has returned.
                // Without it the instance could become collectable while the call on pEnum is
                // still running, and anything tied to its lifetime could then run mid-call. Every
                // forwarding member in these enumerators ends with the same call.
                System.GC.KeepAlive(this);
                return (_retVal_);
            }
        }

        /// <summary>
        /// Reset the unmanaged enumerator object.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public virtual void Reset()
        {
            // This resets the underlying enumerator only. Wrappers already handed out through
            // Current stay valid and are not recreated.
            pEnum.Reset();

            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// Move to the next entry in the enumeration of UDItem objects.
        /// </summary>
        /// <returns>true if the enumeration has not run to the end and false if there are no more items in the enumeration.</returns>
        [System.Security.SecuritySafeCritical]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual System.Boolean MoveNext()
        {
            // The position and end-of-sequence rule come entirely from the underlying enumerator.
            // Reading Current before the first MoveNext, or after it returns false, behaves
            // however pEnum behaves.
            System.Boolean _retVal_ = pEnum.MoveNext();

            System.GC.KeepAlive(this);
            return (_retVal_);
        }

        #endregion

        /// <summary>
        /// Releases the COM object underlying the enumerator.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        private void ReleaseUnderlyingObject()
        {
            // The runtime wraps a COM enumeration in an adapter that implements ICustomAdapter,
            // and GetUnderlyingObject hands back the COM object behind it. If pEnum is a plain
            // managed enumerator, the cast yields null and nothing is released.
            System.Runtime.InteropServices.ICustomAdapter pAdapter = pEnum as System.Runtime.InteropServices.ICustomAdapter;
            if (pAdapter != null)
            {
                // This drops the runtime callable wrapper's reference at once instead of waiting
                // for garbage collection. After this, any MoveNext, Reset or Current on this
                // enumerator reaches a released COM object and fails. If GetUnderlyingObject
                // returns something that is not a COM object, ReleaseComObject throws
                // ArgumentException.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pAdapter.GetUnderlyingObject());
            }
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// Releases the resources held by the enumerator.
        /// </summary>
        /// <param name="disposing">true when called from Dispose.</param>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean disposing)
        {
            // Only the explicit Dispose path releases the COM object. With disposing false nothing
            // happens, so the release is never attempted from a finalization path.
            if (disposing)
            {
                ReleaseUnderlyingObject();
            }
        }

        /// <summary>
        /// The Dispose method that gets called by the app.
        /// </summary>
        public void Dispose()
        {
            // Disposing twice calls ReleaseComObject on the same wrapper again, since no flag
            // records an earlier release.
            Dispose(true);
            // None of these classes declares a finalizer, so this call matters only if a derived
            // class adds one. The class is not sealed and Dispose(bool) is virtual, so an override
            // must call the base method to keep the release.
            System.GC.SuppressFinalize(this);

            System.GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Converts unmanaged IUDItem pointers to managed UDItem objects.
    /// </summary>

    internal class UDItemToClassMarshaler
    {
        /// <summary>
        /// Convert an unmanaged UDItem object to its managed equivalent.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public static object ObjectToObject(object obj)
        {
            // The pattern test is false for null and for any object that does not implement
            // IUDItem, so those pass through unchanged. Callers must not assume the result is a
            // UDItem.
            if (obj is IUDItem) return InterfaceToClass((IUDItem) obj);
            return obj;
        }
        /// <summary>
        /// Convert an unmanaged IUDItem pointer to a managed UDItem object.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public static DormeTra.RendaVan.UDItem InterfaceToClass(DormeTra.RendaVan.IUDItem pInterface)
        {
            // A null pointer maps to null rather than to a wrapper around nothing, so an empty
            // slot stays distinguishable from a real item.
            if (pInterface != null)
            {
                // A new wrapper is created on every call, and no cache ties one COM object to one
                // managed object.
                return new DormeTra.RendaVan.UDItem(pInterface);
            }
            return null;
        }
    }

    /// <summary>
    /// Converts managed UDItem objects to unmanaged IUDItem pointers.
    /// </summary>
    internal class UDItemToInterfaceMarshaler
    {
        /// <summary>
        /// Convert a managed UDItem object to an unmanaged UDItem object.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public static object ObjectToObject(object obj)
        {
            // This is the reverse of UDItemToClassMarshaler.ObjectToObject. Only UDItem instances
            // are unwrapped; everything else, null included, is returned as given.
            if (obj is UDItem) return ClassToInterface((UDItem) obj);
            return obj;
        }
        /// <summary>
        /// Convert a managed UDItem object to an unmanaged IUDItem pointer.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public static DormeTra.RendaVan.IUDItem ClassToInterface(DormeTra.RendaVan.UDItem pClass)
        {
            // A null UDItem maps to a null interface, which mirrors the null handling of
            // InterfaceToClass.
            if (pClass != null)
            {
                // This returns the wrapper's own stored interface reference. No new reference is
                // taken here, so releasing the result also affects the wrapper it came from.
                return pClass.pInterface;
            }
            return null;
        }
    }

    /// <summary>
    /// Enumerator that returns the entries of an unmanaged enumeration as managed UDSection objects.
    /// </summary>
    internal class UDSectionEnumerator : System.Collections.IEnumerator, System.IDisposable
    {
        private System.Collections.IEnumerator pEnum;

        /// <summary>
        /// Initialize the managed portion of the interface pointer.
        /// </summary>
        /// <param name="pEnumerator">Points to the unmanaged enumerator object.</param>
        [System.Security.SecuritySafeCritical]
        public UDSectionEnumerator(System.Collections.IEnumerator pEnumerator)
        {
            // The enumerator is stored as given with no null check. A null value fails on first
            // use, but not in Dispose.
            pEnum = pEnumerator;
        }

        #region IEnumerator methods

        /// <summary>
        /// Current object as UDSection object.
        /// </summary>
        public virtual object Current
        {
            [System.Security.SecuritySafeCritical]
            get
            {
                // Every read wraps the current entry in a fresh UDSection. Entries that are not
                // IUDSection, and null, come back unchanged.
                object _retVal_ = UDSectionToClassMarshaler.ObjectToObject(pEnum.Current);
                // This keeps the enumerator reachable until the conversion and the call on pEnum
                // are complete.
                System.GC.KeepAlive(this);
                return (_retVal_);
            }
        }

        /// <summary>
        /// Reset the unmanaged enumerator object.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public virtual void Reset()
        {
            pEnum.Reset();
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// Move to the next entry in the enumeration of UDSection objects.
        /// </summary>
        /// <returns>true if the enumeration has not run to the end and false if there are no more items in the enumeration.</returns>
        [System.Security.SecuritySafeCritical]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual System.Boolean MoveNext()
        {
            // The result and its end-of-sequence meaning are taken directly from the underlying
            // enumerator.
            System.Boolean _retVal_ = pEnum.MoveNext();
            System.GC.KeepAlive(this);
            return (_retVal_);
        }

        #endregion

        /// <summary>
        /// Releases the COM object underlying the enumerator.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        private void ReleaseUnderlyingObject() {
            // This is the same release logic as in UDItemEnumerator. Only an ICustomAdapter-backed
            // enumerator has a COM object to release.
            System.Runtime.InteropServices.ICustomAdapter pAdapter = pEnum as System.Runtime.InteropServices.ICustomAdapter;
            if (pAdapter != null)
            {
                // This releases the COM enumeration now. Using the enumerator afterwards fails.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pAdapter.GetUnderlyingObject());
            }
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// Releases the resources held by the enumerator.
        /// </summary>
        /// <param name="disposing">true when called from Dispose.</param>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean disposing)
        {
            // The release happens only on the Dispose path, never when disposing is false.
            if (disposing)
            {
                ReleaseUnderlyingObject();
            }
        }

        /// <summary>
        /// The Dispose method that gets called by the app.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // There is no finalizer here, so this has an effect only for a derived class that
            // defines one.
            System.GC.SuppressFinalize(this);
            System.GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Converts unmanaged IUDSection pointers to managed UDSection objects.
    /// </summary>
    internal class UDSectionToClassMarshaler
    {
        /// <summary>
        /// Convert an unmanaged UDSection object to its managed equivalent.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public static object ObjectToObject(object obj)
        {
            // Objects that do not implement IUDSection, and null, are passed through untouched.
            if (obj is IUDSection) return InterfaceToClass((IUDSection) obj);
            return obj;
        }
        /// <summary>
        /// Convert an unmanaged IUDSection pointer to a managed UDSection object.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public static DormeTra.RendaVan.UDSection InterfaceToClass(DormeTra.RendaVan.IUDSection pInterface)
        {
            if (pInterface != null)
            {
                // A new managed UDSection is created per call, so reference equality between
                // wrappers of one section does not hold.
                return new DormeTra.RendaVan.UDSection(pInterface);
            }
            return null;
        }
    }

    /// <summary>
    /// Converts managed UDSection objects to unmanaged IUDSection pointers.
    /// </summary>
    internal class UDSectionToInterfaceMarshaler
    {
        /// <summary>
        /// Convert a managed UDSection object to an unmanaged UDSection object.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public static object ObjectToObject(object obj)
        {
            // Only UDSection instances are unwrapped here; all other values, null included, return
            // unchanged.
            if (obj is UDSection) return ClassToInterface((UDSection) obj);
            return obj;
        }
        /// <summary>
        /// Convert a managed UDSection object to an unmanaged IUDSection pointer.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public static DormeTra.RendaVan.IUDSection ClassToInterface(DormeTra.RendaVan.UDSection pClass)
        {
            if (pClass != null)
            {
                // This returns the interface held by the wrapper itself, so the caller shares that
                // reference with the wrapper.
                return pClass.pInterface;
            }
            return null;
        }
    }

    /// <summary>
    /// Converts unmanaged IUDItems pointers to managed UDItems objects.
    /// </summary>
    internal class UDItemsMarshaler
    {
        /// <summary>
        /// Convert an unmanaged IUDItems pointer to a managed UDItems object.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public static DormeTra.RendaVan.UDItems InterfaceToClass(DormeTra.RendaVan.IUDItems pInterface)
        {
            if (pInterface != null)
            {
                // A null IUDItems yields null. Otherwise a new UDItems wrapper is created on every
                // call.
                return new DormeTra.RendaVan.UDItems(pInterface);
            }
            return null;
        }
    }

    /// <summary>
    /// Converts unmanaged IUDSections pointers to managed UDSections objects.
    /// </summary>
    internal class UDSectionsMarshaler
    {
        /// <summary>
        /// Convert an unmanaged IUDSections pointer to a managed UDSections object.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public static DormeTra.RendaVan.UDSections InterfaceToClass(DormeTra.RendaVan.IUDSections pInterface)
        {
            if (pInterface != null)
            {
                // A null IUDSections yields null. Otherwise a new UDSections wrapper is created on
                // every call.
                return new DormeTra.RendaVan.UDSections(pInterface);
            }
            return null;
        }
    }

    /// <summary>
    /// Enumerator that returns the entries of an unmanaged enumeration as managed BarcodeType objects.
    /// </summary>
    internal class BarcodeTypeEnumerator : System.Collections.IEnumerator, System.IDisposable
    {
        private System.Collections.IEnumerator pEnum;

        /// <summary>
        /// Initialize the managed portion of the interface pointer.
        /// </summary>
        /// <param name="pEnumerator">Points to the unmanaged enumerator object.</param>
        [System.Security.SecuritySafeCritical]
        public BarcodeTypeEnumerator(System.Collections.IEnumerator pEnumerator)
        {
            pEnum = pEnumerator;
        }

        #region IEnumerator methods

        /// <summary>
        /// Current object as BarcodeType object.
        /// </summary>
        public virtual object Current
        {
            [System.Security.SecuritySafeCritical]
            get
            {
                // Each entry is wrapped in a new BarcodeType, and values that are not IBarcodeType
                // pass through unchanged.
                object _retVal_ = BarcodeTypeMarshaler.ObjectToObject(pEnum.Current);
                System.GC.KeepAlive(this);
                return (_retVal_);
            }
        }

        /// <summary>
        /// Reset the unmanaged enumerator object.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public virtual void Reset()
        {
            pEnum.Reset();
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// Move to the next entry in the enumeration of BarcodeType objects.
        /// </summary>
        /// <returns>true if the enumeration has not run to the end and false if there are no more items in the enumeration.</returns>
        [System.Security.SecuritySafeCritical]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual System.Boolean MoveNext()
        {
            System.Boolean _retVal_ = pEnum.MoveNext();
            System.GC.KeepAlive(this);
            return (_retVal_);
        }

        #endregion

        /// <summary>
        /// Releases the COM object underlying the enumerator.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        private void ReleaseUnderlyingObject()
        {
            // The release is possible only when pEnum is the runtime's adapter over a COM
            // enumeration; otherwise it is skipped silently.
            System.Runtime.InteropServices.ICustomAdapter pAdapter = pEnum as System.Runtime.InteropServices.ICustomAdapter;
            if (pAdapter != null)
            {
                // After this, the barcode type enumeration can no longer be advanced or reset.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pAdapter.GetUnderlyingObject());
            }
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// Releases the resources held by the enumerator.
        /// </summary>
        /// <param name="disposing">true when called from Dispose.</param>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]System.Boolean disposing)
        {
            // The disposing false path releases nothing.
            if (disposing)
            {
                ReleaseUnderlyingObject();
            }
        }

        /// <summary>
        /// The Dispose method that gets called by the app.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // With no finalizer declared, this matters only to subclasses that add one.
            System.GC.SuppressFinalize(this);

            System.GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Converts unmanaged IBarcodeType pointers to managed BarcodeType objects.
    /// </summary>
    internal class BarcodeTypeMarshaler
    {
        /// <summary>
        /// Convert an unmanaged BarcodeType object to its managed equivalent.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public static object ObjectToObject(object obj)
        {
            // This is a one-way converter: barcode types have no class-to-interface counterpart in
            // this file.
            if (obj is IBarcodeType) return InterfaceToClass((IBarcodeType) obj);
            return obj;
        }
        /// <summary>
        /// Convert an unmanaged IBarcodeType pointer to a managed BarcodeType object.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public static DormeTra.RendaVan.BarcodeType InterfaceToClass(DormeTra.RendaVan.IBarcodeType pInterface)
        {
            if (pInterface != null)
            {
                // A fresh wrapper is made on every call, and null maps to null just below.
                return new DormeTra.RendaVan.BarcodeType(pInterface);
            }
            return null;
        }
    }

    /// <summary>
    /// Enumerator that returns the entries of an unmanaged enumeration as managed ModuleInfo objects.
    /// </summary>
    internal class ModuleInfoEnumerator : System.Collections.IEnumerator, System.IDisposable
    {
        private System.Collections.IEnumerator pEnum;

        /// <summary>
        /// Initialize the managed portion of the interface pointer.
        /// </summary>
        /// <param name="pEnumerator">Points to the unmanaged enumerator object.</param>
        [System.Security.SecuritySafeCritical]
        public ModuleInfoEnumerator(System.Collections.IEnumerator pEnumerator)
        {
            pEnum = pEnumerator;
        }

        #region IEnumerator methods

        /// <summary>
        /// Current object as ModuleInfo object.
        /// </summary>
        public virtual object Current
        {
            [System.Security.SecuritySafeCritical]
            get
            {
                // Each read creates a new ModuleInfo, and values that are not IModuleInfo are
                // returned as they are.
                object _retVal_ = ModuleInfoMarshaler.ObjectToObject(pEnum.Current);
                System.GC.KeepAlive(this);
                return (_retVal_);
            }
        }

        /// <summary>
        /// Reset the unmanaged enumerator object.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public virtual void Reset()
        {
            pEnum.Reset();
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// Move to the next entry in the enumeration of ModuleInfo objects.
        /// </summary>
        /// <returns>true if the enumeration has not run to the end and false if there are no more items in the enumeration.</returns>
        [System.Security.SecuritySafeCritical]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual System.Boolean MoveNext()
        {
            System.Boolean _retVal_ = pEnum.MoveNext();
            System.GC.KeepAlive(this);
            return (_retVal_);
        }

        #endregion

        /// <summary>
        /// Releases the COM object underlying the enumerator.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        private void ReleaseUnderlyingObject() {
            // This follows the same adapter check as the other enumerators; a non-adapter pEnum
            // means no release.
            System.Runtime.InteropServices.ICustomAdapter pAdapter = pEnum as System.Runtime.InteropServices.ICustomAdapter;
            if (pAdapter != null)
            {
                // This releases the module enumeration. Later calls through pEnum fail.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pAdapter.GetUnderlyingObject());
            }
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// Releases the resources held by the enumerator.
        /// </summary>
        /// <param name="disposing">true when called from Dispose.</param>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]System.Boolean disposing)
        {
            // The release is tied to explicit disposal only.
            if (disposing)
            {
                ReleaseUnderlyingObject();
            }
        }

        /// <summary>
        /// The Dispose method that gets called by the app.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
            System.GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Converts unmanaged IModuleInfo pointers to managed ModuleInfo objects.
    /// </summary>
    internal class ModuleInfoMarshaler
    {
        /// <summary>
        /// Convert an unmanaged ModuleInfo object to its managed equivalent.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public static object ObjectToObject(object obj)
        {
            // Null and foreign objects fall through to the plain return below.
            if (obj is IModuleInfo) return InterfaceToClass((IModuleInfo) obj);
            return obj;
        }
        /// <summary>
        /// Convert an unmanaged IModuleInfo pointer to a managed ModuleInfo object.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public static DormeTra.RendaVan.ModuleInfo InterfaceToClass(DormeTra.RendaVan.IModuleInfo pInterface)
        {
            if (pInterface != null)
            {
                // A new wrapper is made per call; null input gives null.
                return new DormeTra.RendaVan.ModuleInfo(pInterface);
            }
            return null;
        }
    }

    /// <summary>
    /// Enumerator that returns the entries of an unmanaged enumeration as managed SpellLanguage objects.
    /// </summary>
    internal class SpellLanguageEnumerator : System.Collections.IEnumerator, System.IDisposable
    {
        private System.Collections.IEnumerator pEnum;

        /// <summary>
        /// Initialize the managed portion of the interface pointer.
        /// </summary>
        /// <param name="pEnumerator">Points to the unmanaged enumerator object.</param>
        [System.Security.SecuritySafeCritical]
        public SpellLanguageEnumerator(System.Collections.IEnumerator pEnumerator)
        {
            pEnum = pEnumerator;
        }

        #region IEnumerator methods

        /// <summary>
        /// Current object as SpellLanguage object.
        /// </summary>
        public virtual object Current
        {
            [System.Security.SecuritySafeCritical]
            get
            {
                // Each entry becomes a new SpellLanguage object, and entries that are not
                // ISpellLanguage are unchanged.
                object _retVal_ = SpellLanguageMarshaler.ObjectToObject(pEnum.Current);
                System.GC.KeepAlive(this);
                return (_retVal_);
            }
        }

        /// <summary>
        /// Reset the unmanaged enumerator object.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public virtual void Reset()
        {
            pEnum.Reset();
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// Move to the next entry in the enumeration of SpellLanguage objects.
        /// </summary>
        /// <returns>true if the enumeration has not run to the end and false if there are no more items in the enumeration.</returns>
        [System.Security.SecuritySafeCritical]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual System.Boolean MoveNext()
        {
            System.Boolean _retVal_ = pEnum.MoveNext();
            System.GC.KeepAlive(this);
            return (_retVal_);
        }

        #endregion

        /// <summary>
        /// Releases the COM object underlying the enumerator.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        private void ReleaseUnderlyingObject()
        {
            // Only an ICustomAdapter exposes the COM object to release; any other enumerator is
            // left alone.
            System.Runtime.InteropServices.ICustomAdapter pAdapter = pEnum as System.Runtime.InteropServices.ICustomAdapter;
            if (pAdapter != null)
            {
                // This frees the spell language enumeration. The enumerator must not be used
                // afterwards.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pAdapter.GetUnderlyingObject());
            }
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// Releases the resources held by the enumerator.
        /// </summary>
        /// <param name="disposing">true when called from Dispose.</param>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]System.Boolean disposing)
        {
            // Nothing is released when disposing is false.
            if (disposing)
            {
                ReleaseUnderlyingObject();
            }
        }

        /// <summary>
        /// The Dispose method that gets called by the app.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);

            System.GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Converts unmanaged ISpellLanguage pointers to managed SpellLanguage objects.
    /// </summary>
    internal class SpellLanguageMarshaler
    {
        /// <summary>
        /// Convert an unmanaged SpellLanguage object to its managed equivalent.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public static object ObjectToObject(object obj)
        {
            // Anything that is not an ISpellLanguage, null included, passes through.
            if (obj is ISpellLanguage) return InterfaceToClass((ISpellLanguage) obj);
            return obj;
        }
        /// <summary>
        /// Convert an unmanaged ISpellLanguage pointer to a managed SpellLanguage object.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public static DormeTra.RendaVan.SpellLanguage InterfaceToClass(DormeTra.RendaVan.ISpellLanguage pInterface)
        {
            if (pInterface != null)
            {
                // A new SpellLanguage is built for every call, so wrappers are never shared.
                return new DormeTra.RendaVan.SpellLanguage(pInterface);
            }
            return null;
        }
    }

    /// <summary>
    /// Enumerator that returns the entries of an unmanaged enumeration as managed UILanguage objects.
    /// </summary>
    internal class UILanguageEnumerator : System.Collections.IEnumerator, System.IDisposable
    {
        private System.Collections.IEnumerator pEnum;

        /// <summary>
        /// Initialize the managed portion of the interface pointer.
        /// </summary>
        /// <param name="pEnumerator">Points to the unmanaged enumerator object.</param>
        [System.Security.SecuritySafeCritical]
        public UILanguageEnumerator(System.Collections.IEnumerator pEnumerator)
        {
            pEnum = pEnumerator;
        }

        #region IEnumerator methods

        /// <summary>
        /// Current object as UILanguage object.
        /// </summary>
        public virtual object Current
        {
            [System.Security.SecuritySafeCritical]
            get
            {
                // Each read returns a new UILanguage wrapper, and other values pass through
                // unchanged.
                object _retVal_ = UILanguageMarshaler.ObjectToObject(pEnum.Current);
                System.GC.KeepAlive(this);
                return (_retVal_);
            }
        }

        /// <summary>
        /// Reset the unmanaged enumerator object.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public virtual void Reset()
        {
            pEnum.Reset();
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// Move to the next entry in the enumeration of UILanguage objects.
        /// </summary>
        /// <returns>true if the enumeration has not run to the end and false if there are no more items in the enumeration.</returns>
        [System.Security.SecuritySafeCritical]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual System.Boolean MoveNext()
        {
            System.Boolean _retVal_ = pEnum.MoveNext();

            System.GC.KeepAlive(this);
            return (_retVal_);
        }

        #endregion

        /// <summary>
        /// Releases the COM object underlying the enumerator.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        private void ReleaseUnderlyingObject()
        {
            // The adapter cast decides whether there is a COM object behind pEnum to release.
            System.Runtime.InteropServices.ICustomAdapter pAdapter = pEnum as System.Runtime.InteropServices.ICustomAdapter;
            if (pAdapter != null)
            {
                // This releases the UI language enumeration. Further use of this enumerator fails.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pAdapter.GetUnderlyingObject());
            }
            System.GC.KeepAlive(this);
        }
        /// <summary>
        /// Releases the resources held by the enumerator.
        /// </summary>
        /// <param name="disposing">true when called from Dispose.</param>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]System.Boolean disposing)
        {
            // The COM release happens on the explicit Dispose path only.
            if (disposing)
            {
                ReleaseUnderlyingObject();
            }
        }

        /// <summary>
        /// The Dispose method that gets called by the app.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
            System.GC.KeepAlive(this);
        }
    }
    /// <summary>
    /// Converts unmanaged IUILanguage pointers to managed UILanguage objects.
    /// </summary>
    internal class UILanguageMarshaler
    {
        /// <summary>
        /// Convert an unmanaged UILanguage object to its managed equivalent.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public static object ObjectToObject(object obj)
        {
            // Null and objects that are not IUILanguage are returned untouched.
            if (obj is IUILanguage) return InterfaceToClass((IUILanguage) obj);
            return obj;
        }
        /// <summary>
        /// Convert an unmanaged IUILanguage pointer to a managed UILanguage object.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public static DormeTra.RendaVan.UILanguage InterfaceToClass(DormeTra.RendaVan.IUILanguage pInterface)
        {
            if (pInterface != null)
            {
                // A fresh wrapper is created per call, and null input returns null.
                return new DormeTra.RendaVan.UILanguage(pInterface);
            }
            return null;
        }
    }

    /// <summary>
    /// Enumerator that returns the entries of an unmanaged enumeration as managed VerticalDictionary objects.
    /// </summary>
    internal class VerticalDictionaryEnumerator : System.Collections.IEnumerator, System.IDisposable
    {
        private System.Collections.IEnumerator pEnum;

        /// <summary>
        /// Initialize the managed portion of the interface pointer.
        /// </summary>
        /// <param name="pEnumerator">Points to the unmanaged enumerator object.</param>
        [System.Security.SecuritySafeCritical]
        public VerticalDictionaryEnumerator(System.Collections.IEnumerator pEnumerator)
        {
            pEnum = pEnumerator;
        }

        #region IEnumerator methods

        /// <summary>
        /// Current object as VerticalDictionary object.
        /// </summary>
        public virtual object Current
        {
            [System.Security.SecuritySafeCritical]
            get
            {
                // Each entry is wrapped in a new VerticalDictionary, and values that are not
                // IVerticalDictionary pass unchanged.
                object _retVal_ = VerticalDictionaryMarshaler.ObjectToObject(pEnum.Current);
                System.GC.KeepAlive(this);
                return (_retVal_);
            }
        }

        /// <summary>
        /// Reset the unmanaged enumerator object.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public virtual void Reset()
        {
            pEnum.Reset();
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// Move to the next entry in the enumeration of VerticalDictionary objects.
        /// </summary>
        /// <returns>true if the enumeration has not run to the end and false if there are no more items in the enumeration.</returns>
        [System.Security.SecuritySafeCritical]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual System.Boolean MoveNext()
        {
            System.Boolean _retVal_ = pEnum.MoveNext();
            System.GC.KeepAlive(this);
            return (_retVal_);
        }

        #endregion

        /// <summary>
        /// Releases the COM object underlying the enumerator.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        private void ReleaseUnderlyingObject() {
            // The COM object can be released only through the runtime's adapter; otherwise this
            // does nothing.
            System.Runtime.InteropServices.ICustomAdapter pAdapter = pEnum as System.Runtime.InteropServices.ICustomAdapter;
            if (pAdapter != null)
            {
                // This releases the dictionary enumeration immediately, which makes the enumerator
                // unusable.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pAdapter.GetUnderlyingObject());
            }

            System.GC.KeepAlive(this);
        }
        /// <summary>
        /// Releases the resources held by the enumerator.
        /// </summary>
        /// <param name="disposing">true when called from Dispose.</param>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]System.Boolean disposing)
        {
            // With disposing false, no release takes place.
            if (disposing)
            {
                ReleaseUnderlyingObject();
            }
        }
        /// <summary>
        /// The Dispose method that gets called by the app.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);

            System.GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Converts unmanaged IVerticalDictionary pointers to managed VerticalDictionary objects.
    /// </summary>
    internal class VerticalDictionaryMarshaler
    {
        /// <summary>
        /// Convert an unmanaged VerticalDictionary object to its managed equivalent.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public static object ObjectToObject(object obj)
        {
            // Only IVerticalDictionary values are converted; all others, including null, are
            // returned as given.
            if (obj is IVerticalDictionary) return InterfaceToClass((IVerticalDictionary) obj);
            return obj;
        }
        /// <summary>
        /// Convert an unmanaged IVerticalDictionary pointer to a managed VerticalDictionary object.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public static DormeTra.RendaVan.VerticalDictionary InterfaceToClass(DormeTra.RendaVan.IVerticalDictionary pInterface)
        {
            if (pInterface != null)
            {
                // A new wrapper is made on every call, and null stays null.
                return new DormeTra.RendaVan.VerticalDictionary(pInterface);
            }
            return null;
        }
    }

    /// <summary>
    /// Enumerator that passes the entries of an unmanaged enumeration through the memory bitmap converter.
    /// </summary>
    internal class ForwardingEnumerator : System.Collections.IEnumerator, System.IDisposable
    {
        private System.Collections.IEnumerator pEnum;

        /// <summary>
        /// Initialize the managed portion of the interface pointer.
        /// </summary>
        /// <param name="pEnumerator">Points to the unmanaged enumerator object.</param>
        [System.Security.SecuritySafeCritical]
        public ForwardingEnumerator(System.Collections.IEnumerator pEnumerator)
        {
            // The enumerator is stored without validation, and a null value fails on first use.
            pEnum = pEnumerator;
        }

        #region IEnumerator methods

        /// <summary>
        /// Current object as converted by the memory bitmap converter.
        /// </summary>
        public virtual object Current
        {
            [System.Security.SecuritySafeCritical]
            get
            {
                // Unlike the other enumerators, entries here go through
                // MemoryBitmapConverter.ObjectToObject instead of a type-specific marshaler
                // defined in this file, so what Current returns depends on that converter.
                object _retVal_ = MemoryBitmapConverter.ObjectToObject(pEnum.Current);
                System.GC.KeepAlive(this);
                return (_retVal_);
            }
        }
        /// <summary>
        /// Reset the unmanaged enumerator object.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public virtual void Reset()
        {
            pEnum.Reset();

            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// Move to the next entry in the enumeration.
        /// </summary>
        /// <returns>true if the enumeration has not run to the end and false if there are no more items in the enumeration.</returns>
        [System.Security.SecuritySafeCritical]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual System.Boolean MoveNext()
        {
            System.Boolean _retVal_ = pEnum.MoveNext();

            System.GC.KeepAlive(this);
            return (_retVal_);
        }

        #endregion
        /// <summary>
        /// Releases the COM object underlying the enumerator.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        private void ReleaseUnderlyingObject() {
            // This uses the same adapter check as the other enumerators, so only an adapter-backed
            // pEnum has anything released.
            System.Runtime.InteropServices.ICustomAdapter pAdapter = pEnum as System.Runtime.InteropServices.ICustomAdapter;
            if (pAdapter != null)
            {
                // This releases the COM enumeration. Afterwards MoveNext, Reset and Current on
                // this instance fail.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pAdapter.GetUnderlyingObject());
            }
            System.GC.KeepAlive(this);
        }
        /// <summary>
        /// Releases the resources held by the enumerator.
        /// </summary>
        /// <param name="disposing">true when called from Dispose.</param>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]System.Boolean disposing)
        {
            // The release happens only when called from Dispose.
            if (disposing)
            {
                ReleaseUnderlyingObject();
            }
        }
        /// <summary>
        /// The Dispose method that gets called by the app.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);

            System.GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Enumerator that returns the entries of an unmanaged enumeration as managed ImageFile objects.
    /// </summary>
    internal class ImageFileEnumerator : System.Collections.IEnumerator, System.IDisposable
    {
        private System.Collections.IEnumerator pEnum;

        /// <summary>
        /// Initialize the managed portion of the interface pointer.
        /// </summary>
        /// <param name="pEnumerator">Points to the unmanaged enumerator object.</param>
        [System.Security.SecuritySafeCritical]
        public ImageFileEnumerator(System.Collections.IEnumerator pEnumerator)
        {
            pEnum = pEnumerator;
        }

        #region IEnumerator methods

        /// <summary>
        /// Current object as ImageFile object.
        /// </summary>
        public virtual object Current
        {
            [System.Security.SecuritySafeCritical]
            get
            {
                // Each entry is wrapped in a new ImageFile, and values that are not IImageFile are
                // left as they are.
                object _retVal_ = ImageFileToClassMarshaler.ObjectToObject(pEnum.Current);
                System.GC.KeepAlive(this);
                return (_retVal_);
            }
        }
        /// <summary>
        /// Reset the unmanaged enumerator object.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public virtual void Reset()
        {
            pEnum.Reset();
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// Move to the next entry in the enumeration of ImageFile objects.
        /// </summary>
        /// <returns>true if the enumeration has not run to the end and false if there are no more items in the enumeration.</returns>
        [System.Security.SecuritySafeCritical]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual System.Boolean MoveNext()
        {
            System.Boolean _retVal_ = pEnum.MoveNext();
            System.GC.KeepAlive(this);
            return (_retVal_);
        }

        #endregion

        /// <summary>
        /// Releases the COM object underlying the enumerator.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        private void ReleaseUnderlyingObject() {
            // Release is possible only through ICustomAdapter; a managed enumerator is skipped.
            System.Runtime.InteropServices.ICustomAdapter pAdapter = pEnum as System.Runtime.InteropServices.ICustomAdapter;
            if (pAdapter != null)
            {
                // This releases the image file enumeration. The enumerator cannot be used after
                // Dispose.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pAdapter.GetUnderlyingObject());
            }
            System.GC.KeepAlive(this);
        }
        /// <summary>
        /// Releases the resources held by the enumerator.
        /// </summary>
        /// <param name="disposing">true when called from Dispose.</param>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]System.Boolean disposing)
        {
            // No release happens when disposing is false.
            if (disposing)
            {
                ReleaseUnderlyingObject();
            }
        }
        /// <summary>
        /// The Dispose method that gets called by the app.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
            System.GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Converts unmanaged IImageFile pointers to managed ImageFile objects.
    /// </summary>
    internal class ImageFileToClassMarshaler
    {
        /// <summary>
        /// Convert an unmanaged ImageFile object to its managed equivalent.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public static object ObjectToObject(object obj)
        {
            // Null and objects that do not implement IImageFile fall through unchanged.
            if (obj is IImageFile) return InterfaceToClass((IImageFile) obj);
            return obj;
        }
        /// <summary>
        /// Convert an unmanaged IImageFile pointer to a managed ImageFile object.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public static DormeTra.RendaVan.ImageFile InterfaceToClass(DormeTra.RendaVan.IImageFile pInterface)
        {
            if (pInterface != null)
            {
                // A new ImageFile is created per call, so two conversions of one pointer give
                // different objects.
                return new DormeTra.RendaVan.ImageFile(pInterface);
            }
            return null;
        }
    }

    /// <summary>
    /// Converts managed ImageFile objects to unmanaged IImageFile pointers.
    /// </summary>
    internal class ImageFileToInterfaceMarshaler
    {
        /// <summary>
        /// Convert a managed ImageFile object to an unmanaged ImageFile object.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public static object ObjectToObject(object obj)
        {
            // Only ImageFile instances are unwrapped; everything else returns as passed in.
            if (obj is ImageFile) return ClassToInterface((ImageFile) obj);
            return obj;
        }
        /// <summary>
        /// Convert a managed ImageFile object to an unmanaged IImageFile pointer.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public static DormeTra.RendaVan.IImageFile ClassToInterface(DormeTra.RendaVan.ImageFile pClass)
        {
            if (pClass != null)
            {
                // This hands back the wrapper's own interface reference without taking a new one.
                return pClass.pInterface;
            }
            return null;
        }
    }

    /// <summary>
    /// Enumerator that returns the entries of an unmanaged enumeration as managed Converter objects.
    /// </summary>
    internal class ConverterEnumerator : System.Collections.IEnumerator, System.IDisposable
    {
        private System.Collections.IEnumerator pEnum;

        /// <summary>
        /// Initialize the managed portion of the interface pointer.
        /// </summary>
        /// <param name="pEnumerator">Points to the unmanaged enumerator object.</param>
        [System.Security.SecuritySafeCritical]
        public ConverterEnumerator(System.Collections.IEnumerator pEnumerator)
        {
            pEnum = pEnumerator;
        }

        #region IEnumerator methods

        /// <summary>
        /// Current object as Converter object.
        /// </summary>
        public virtual object Current
        {
            [System.Security.SecuritySafeCritical]
            get
            {
                // Each entry becomes a new Converter, and values that are not IConverter pass
                // through.
                object _retVal_ = ConverterMarshaler.ObjectToObject(pEnum.Current);
                System.GC.KeepAlive(this);
                return (_retVal_);
            }
        }
        /// <summary>
        /// Reset the unmanaged enumerator object.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public virtual void Reset()
        {
            pEnum.Reset();
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// Move to the next entry in the enumeration of Converter objects.
        /// </summary>
        /// <returns>true if the enumeration has not run to the end and false if there are no more items in the enumeration.</returns>
        [System.Security.SecuritySafeCritical]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual System.Boolean MoveNext()
        {
            System.Boolean _retVal_ = pEnum.MoveNext();

            System.GC.KeepAlive(this);
            return (_retVal_);
        }

        #endregion

        /// <summary>
        /// Releases the COM object underlying the enumerator.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        private void ReleaseUnderlyingObject() {
            // The adapter cast decides whether a COM object backs pEnum and needs releasing.
            System.Runtime.InteropServices.ICustomAdapter pAdapter = pEnum as System.Runtime.InteropServices.ICustomAdapter;
            if (pAdapter != null)
            {
                // This releases the converter enumeration. Using this enumerator afterwards fails.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pAdapter.GetUnderlyingObject());
            }
            System.GC.KeepAlive(this);
        }
        /// <summary>
        /// Releases the resources held by the enumerator.
        /// </summary>
        /// <param name="disposing">true when called from Dispose.</param>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]System.Boolean disposing)
        {
            // The release is limited to the explicit Dispose path.
            if (disposing)
            {
                ReleaseUnderlyingObject();
            }
        }
        /// <summary>
        /// The Dispose method that gets called by the app.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
            System.GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Converts unmanaged IConverter pointers to managed Converter objects.
    /// </summary>
    internal class ConverterMarshaler
    {
        /// <summary>
        /// Convert an unmanaged Converter object to its managed equivalent.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public static object ObjectToObject(object obj)
        {
            // Non-IConverter values, null included, are returned without conversion.
            if (obj is IConverter) return InterfaceToClass((IConverter) obj);
            return obj;
        }
        /// <summary>
        /// Convert an unmanaged IConverter pointer to a managed Converter object.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public static DormeTra.RendaVan.Converter InterfaceToClass(DormeTra.RendaVan.IConverter pInterface)
        {
            if (pInterface != null)
            {
                // A fresh Converter wrapper is built for every call; null returns null.
                return new DormeTra.RendaVan.Converter(pInterface);
            }
            return null;
        }
    }

    /// <summary>
    /// Enumerator that returns the entries of an unmanaged enumeration as managed ConverterProperty objects.
    /// </summary>
    internal class ConverterPropertyEnumerator : System.Collections.IEnumerator, System.IDisposable
    {
        private System.Collections.IEnumerator pEnum;

        /// <summary>
        /// Initialize the managed portion of the interface pointer.
        /// </summary>
        /// <param name="pEnumerator">Points to the unmanaged enumerator object.</param>
        [System.Security.SecuritySafeCritical]
        public ConverterPropertyEnumerator(System.Collections.IEnumerator pEnumerator)
        {
            pEnum = pEnumerator;
        }

        #region IEnumerator methods

        /// <summary>
        /// Current object as ConverterProperty object.
        /// </summary>
        public virtual object Current
        {
            [System.Security.SecuritySafeCritical]
            get
            {
                // Each entry is wrapped in a new ConverterProperty, and other values are
                // unchanged.
                object _retVal_ = ConverterPropertyMarshaler.ObjectToObject(pEnum.Current);
                System.GC.KeepAlive(this);
                return (_retVal_);
            }
        }
        /// <summary>
        /// Reset the unmanaged enumerator object.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public virtual void Reset()
        {
            pEnum.Reset();
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// Move to the next entry in the enumeration of ConverterProperty objects.
        /// </summary>
        /// <returns>true if the enumeration has not run to the end and false if there are no more items in the enumeration.</returns>
        [System.Security.SecuritySafeCritical]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual System.Boolean MoveNext()
        {
            System.Boolean _retVal_ = pEnum.MoveNext();

            System.GC.KeepAlive(this);
            return (_retVal_);
        }

        #endregion
        /// <summary>
        /// Releases the COM object underlying the enumerator.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        private void ReleaseUnderlyingObject() {
            // Only an ICustomAdapter-backed enumerator has an underlying COM object to release.
            System.Runtime.InteropServices.ICustomAdapter pAdapter = pEnum as System.Runtime.InteropServices.ICustomAdapter;
            if (pAdapter != null)
            {
                // This releases the property enumeration now. Later calls through pEnum fail.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pAdapter.GetUnderlyingObject());
            }
            System.GC.KeepAlive(this);
        }
        /// <summary>
        /// Releases the resources held by the enumerator.
        /// </summary>
        /// <param name="disposing">true when called from Dispose.</param>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]System.Boolean disposing)
        {
            // With disposing false, nothing is released.
            if (disposing)
            {
                ReleaseUnderlyingObject();
            }
        }
        /// <summary>
        /// The Dispose method that gets called by the app.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);

            System.GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Converts unmanaged IConverterProperty pointers to managed ConverterProperty objects.
    /// </summary>
    internal class ConverterPropertyMarshaler
    {
        /// <summary>
        /// Convert an unmanaged ConverterProperty object to its managed equivalent.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public static object ObjectToObject(object obj)
        {
            // Objects that are not IConverterProperty, and null, pass through as given.
            if (obj is IConverterProperty) return InterfaceToClass((IConverterProperty) obj);
            return obj;
        }
        /// <summary>
        /// Convert an unmanaged IConverterProperty pointer to a managed ConverterProperty object.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public static DormeTra.RendaVan.ConverterProperty InterfaceToClass(DormeTra.RendaVan.IConverterProperty pInterface)
        {
            if (pInterface != null)
            {
                // A new ConverterProperty is created per call, so wrappers are never reused.
                return new DormeTra.RendaVan.ConverterProperty(pInterface);
            }
            return null;
        }
    }

    /// <summary>
    /// Converts unmanaged IConverterEnumValues pointers to managed ConverterEnumValues objects.
    /// </summary>
    internal class ConverterEnumValuesMarshaler
    {
        /// <summary>
        /// Convert an unmanaged IConverterEnumValues pointer to a managed ConverterEnumValues object.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public static DormeTra.RendaVan.ConverterEnumValues InterfaceToClass(DormeTra.RendaVan.IConverterEnumValues pInterface)
        {
            if (pInterface != null)
            {
                // A null IConverterEnumValues yields null. Otherwise each call builds a separate
                // ConverterEnumValues wrapper.
                return new DormeTra.RendaVan.ConverterEnumValues(pInterface);
            }
            return null;
        }
    }

    /// <summary>
    /// Enumerator that returns the entries of an unmanaged enumeration as managed ConverterEnumValue objects.
    /// </summary>
    internal class ConverterEnumValueEnumerator : System.Collections.IEnumerator, System.IDisposable
    {
        private System.Collections.IEnumerator pEnum;

        /// <summary>
        /// Initialize the managed portion of the interface pointer.
        /// </summary>
        /// <param name="pEnumerator">Points to the unmanaged enumerator object.</param>
        [System.Security.SecuritySafeCritical]
        public ConverterEnumValueEnumerator(System.Collections.IEnumerator pEnumerator)
        {
            pEnum = pEnumerator;
        }

        #region IEnumerator methods

        /// <summary>
        /// Current object as ConverterEnumValue object.
        /// </summary>
        public virtual object Current
        {
            [System.Security.SecuritySafeCritical]
            get
            {
                // Each read creates a new ConverterEnumValue, and values that are not
                // IConverterEnumValue are unchanged.
                object _retVal_ = ConverterEnumValueMarshaler.ObjectToObject(pEnum.Current);
                System.GC.KeepAlive(this);
                return (_retVal_);
            }
        }
        /// <summary>
        /// Reset the unmanaged enumerator object.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public virtual void Reset()
        {
            pEnum.Reset();
            System.GC.KeepAlive(this);
        }
        /// <summary>
        /// Move to the next entry in the enumeration of ConverterEnumValue objects.
        /// </summary>
        /// <returns>true if the enumeration has not run to the end and false if there are no more items in the enumeration.</returns>
        [System.Security.SecuritySafeCritical]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual System.Boolean MoveNext()
        {
            System.Boolean _retVal_ = pEnum.MoveNext();

            System.GC.KeepAlive(this);
            return (_retVal_);
        }

        #endregion

        /// <summary>
        /// Releases the COM object underlying the enumerator.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        private void ReleaseUnderlyingObject()
        {
            // This follows the same rule as the other enumerators: the release happens only
            // through the runtime adapter.
            System.Runtime.InteropServices.ICustomAdapter pAdapter = pEnum as System.Runtime.InteropServices.ICustomAdapter;
            if (pAdapter != null)
            {
                // This releases the enum value enumeration. The enumerator is unusable afterwards.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pAdapter.GetUnderlyingObject());
            }
            System.GC.KeepAlive(this);
        }
        /// <summary>
        /// Releases the resources held by the enumerator.
        /// </summary>
        /// <param name="disposing">true when called from Dispose.</param>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]System.Boolean disposing)
        {
            // The release runs only when disposing is true.
            if (disposing)
            {
                ReleaseUnderlyingObject();
            }
        }
        /// <summary>
        /// The Dispose method that gets called by the app.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
            System.GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Converts unmanaged IConverterEnumValue pointers to managed ConverterEnumValue objects.
    /// </summary>
    internal class ConverterEnumValueMarshaler
    {
        /// <summary>
        /// Convert an unmanaged ConverterEnumValue object to its managed equivalent.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public static object ObjectToObject(object obj)
        {
            // Null and objects that are not IConverterEnumValue fall through unchanged.
            if (obj is IConverterEnumValue) return InterfaceToClass((IConverterEnumValue) obj);
            return obj;
        }
        /// <summary>
        /// Convert an unmanaged IConverterEnumValue pointer to a managed ConverterEnumValue object.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public static DormeTra.RendaVan.ConverterEnumValue InterfaceToClass(DormeTra.RendaVan.IConverterEnumValue pInterface)
        {
            if (pInterface != null)
            {
                // A new wrapper is made on every call, and null input returns null.
                return new DormeTra.RendaVan.ConverterEnumValue(pInterface);
            }
            return null;
        }
    }
#pragma warning restore 1634, 1691
}
