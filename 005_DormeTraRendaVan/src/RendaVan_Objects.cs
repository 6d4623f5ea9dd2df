/*
 * Wraps three COM interfaces (a matched form template, a collection of matches, and an editable
 * form template) in managed classes that forward each property and method to the held reference
 * pInterface. Each constructor casts the incoming object to its interface and stores it. Each
 * forwarding member calls through pInterface and then calls GC.KeepAlive(this), so the wrapper
 * stays reachable until the native call returns. Results such as Engine, FormTemplateLibrary or
 * UserZones come back through converter classes, and Page or Document arguments go in through
 * unwrapper classes. Dispose releases the COM reference with Marshal.ReleaseComObject and nulls
 * the field, so later member calls throw NullReferenceException.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;

namespace DormeTra.RendaVan
{
    /// <summary>
    /// Read-only wrapper over IMatchingFormTemplate: it exposes Name, Folder, Page, Pages and
    /// Confidence plus Apply. Two instances are equal when their UniqueID values match, not only
    /// when they are the same wrapper object.
    /// </summary>
    public class MatchingFormTemplate : RendaVanClass, IDisposable
    {
        /// <summary>
        /// The held COM reference. It is null after DisposeManaged or DisposeUnmanaged has run, so
        /// any forwarding member called afterwards fails with NullReferenceException.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal IMatchingFormTemplate pInterface;

        /// <summary>
        /// Returns the same reference as pInterface, typed as object for the base-class override,
        /// and returns null once the wrapper has been disposed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal override object RendaVanInterface
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface;
            }
        }

        [SecuritySafeCritical]
        internal MatchingFormTemplate(object p)
        {
            // Clears the inherited stack text. It stays null here, so DisposeUnmanaged writes
            // nothing unless the text is set elsewhere.
            strStack = null;
            // The cast throws InvalidCastException when p does not expose IMatchingFormTemplate,
            // so a wrapper is never built around the wrong interface.
            pInterface = (IMatchingFormTemplate)p;
            CDebugObjects.Debug(this);
        }

        [SecuritySafeCritical]
        private void DisposeManaged()
        {
            try
            {
                // Copying the field to a local means the null check and the release act on the
                // same reference.
                IMatchingFormTemplate pInterface = this.pInterface;
                if (pInterface != null)
                {
                    // Decrements the runtime callable wrapper's reference count. Any exception is
                    // swallowed, so disposal always goes on to null the field.
                    Marshal.ReleaseComObject(pInterface);
                }
            }
            catch (Exception)
            {
            }
            // With the field nulled, a second Dispose finds null and skips the release, so
            // repeated disposal does nothing further.
            this.pInterface = null;
        }

        [SecuritySafeCritical]
        private void DisposeUnmanaged()
        {
            // Debug.Write only has an effect in builds where the DEBUG symbol is defined.
            if (strStack != null)
            {
                Debug.Write(strStack);
            }
            try
            {
                IMatchingFormTemplate pInterface = this.pInterface;
                if (pInterface != null)
                {
                    Marshal.ReleaseComObject(pInterface);
                }
            }
            catch (Exception)
            {
            }
            this.pInterface = null;
        }

        [SecuritySafeCritical]
        public void GetEngine(out Engine Engine)
        {
            // pInterface is read before KeepAlive, so this throws NullReferenceException if the
            // wrapper was already disposed.
            Engine = EngineWrapper.InterfaceToClass(pInterface.Engine);
            // Keeps this wrapper reachable until the COM call has returned, so no cleanup tied to
            // the wrapper can release pInterface in the middle of the call.
            GC.KeepAlive(this);
        }

        public IntPtr UniqueID
        {
            [SecuritySafeCritical]
            get
            {
                IntPtr uniqueID = pInterface.UniqueID;
                GC.KeepAlive(this);
                return uniqueID;
            }
        }

        [SecuritySafeCritical]
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object obj)
        {
            // A null obj, or an object of another type, yields null from the as cast and so
            // returns false.
            MatchingFormTemplate matchingFormTemplate = obj as MatchingFormTemplate;
            if (matchingFormTemplate == null)
            {
                return false;
            }
            bool result;
            IntPtr uniqueID = UniqueID;
            // Equality rests on the identity pointer. Two separate wrappers whose UniqueID both
            // return the same IntPtr, for example the same native value, compare equal.
            result = (matchingFormTemplate.UniqueID == uniqueID);
            GC.KeepAlive(this);
            return result;
        }

        [SecuritySafeCritical]
        public override int GetHashCode()
        {
            // The hash comes from the same UniqueID that Equals compares, so equal wrappers always
            // produce the same hash code.
            int result = UniqueID.GetHashCode();
            GC.KeepAlive(this);
            return result;
        }

        public string Name
        {
            [SecuritySafeCritical]
            get
            {
                string name = pInterface.Name;
                GC.KeepAlive(this);
                return name;
            }
        }

        public string Folder
        {
            [SecuritySafeCritical]
            get
            {
                string folder = pInterface.Folder;
                GC.KeepAlive(this);
                return folder;
            }
        }

        public int Page
        {
            [SecuritySafeCritical]
            get
            {
                int page = pInterface.Page;
                GC.KeepAlive(this);
                return page;
            }
        }

        public int Pages
        {
            [SecuritySafeCritical]
            get
            {
                int pages = pInterface.Pages;
                GC.KeepAlive(this);
                return pages;
            }
        }

        public int Confidence
        {
            [SecuritySafeCritical]
            get
            {
                int confidence = pInterface.Confidence;
                GC.KeepAlive(this);
                return confidence;
            }
        }

        [SecuritySafeCritical]
        public void GetLibrary(out FormTemplateLibrary Library)
        {
            Library = FormTemplateLibraryConverter.InterfaceToClass(pInterface.Library);
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public void Apply([In] Page Page)
        {
            // The managed Page is turned into its COM interface by PageUnwrapper before it is
            // handed to the native Apply.
            pInterface.Apply(PageUnwrapper.ClassToInterface(Page));
            GC.KeepAlive(this);
        }

        /// <summary>
        /// HandleProcessCorruptedStateExceptions lets this method observe corrupted-state
        /// exceptions raised during release on runtimes that honour the attribute.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Dispose(true) only releases the engine object. The other branch writes the stored
            // stack text before releasing.
            if (disposing)
            {
                DisposeManaged();
            }
            else
            {
                try
                {
                    DisposeUnmanaged();
                }
                finally
                {
                }
            }
        }

        public void Dispose()
        {
            // Runs only the managed branch. SuppressFinalize then removes the object from
            // finalization, so the false branch is not run later for the same wrapper.
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Collection wrapper over IMatchingFormTemplates. Items can be enumerated, fetched by
    /// position, fetched by identifier or taken as BestMatch, and each one comes back as a
    /// MatchingFormTemplate wrapper rather than a raw interface.
    /// </summary>
    public class MatchingFormTemplates : RendaVanClass, IDisposable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal IMatchingFormTemplates pInterface;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal override object RendaVanInterface
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface;
            }
        }

        [SecuritySafeCritical]
        internal MatchingFormTemplates(object p)
        {
            strStack = null;
            // The cast throws InvalidCastException when p does not expose IMatchingFormTemplates.
            pInterface = (IMatchingFormTemplates)p;
            CDebugObjects.Debug(this);
        }

        [SecuritySafeCritical]
        private void DisposeManaged()
        {
            try
            {
                // A local copy keeps the null check and the release on one reference.
                IMatchingFormTemplates pInterface = this.pInterface;
                if (pInterface != null)
                {
                    Marshal.ReleaseComObject(pInterface);
                }
            }
            catch (Exception)
            {
            }
            // Nulling the field makes a repeated Dispose skip the release.
            this.pInterface = null;
        }

        [SecuritySafeCritical]
        private void DisposeUnmanaged()
        {
            if (strStack != null)
            {
                Debug.Write(strStack);
            }
            try
            {
                IMatchingFormTemplates pInterface = this.pInterface;
                if (pInterface != null)
                {
                    Marshal.ReleaseComObject(pInterface);
                }
            }
            catch (Exception)
            {
            }
            this.pInterface = null;
        }

        [SecuritySafeCritical]
        public IEnumerator GetEnumerator()
        {
            // Wraps the native enumerator, so a foreach over this collection goes through
            // MatchingFormTemplatesEnumerator instead of the raw COM enumerator.
            MatchingFormTemplatesEnumerator result = new MatchingFormTemplatesEnumerator(pInterface.GetEnumerator());
            GC.KeepAlive(this);
            return result;
        }

        [SecuritySafeCritical]
        public void GetItem(int Index, out MatchingFormTemplate FormTemplate)
        {
            // Index goes straight to the COM indexer. The valid range, and what happens outside
            // it, are decided by that object and not checked here.
            FormTemplate = MatchingFormTemplateConverter.InterfaceToClass(pInterface[Index]);
            GC.KeepAlive(this);
        }

        public int Count
        {
            [SecuritySafeCritical]
            get
            {
                // Count is read fresh from the native collection on each access; no value is
                // cached in the wrapper.
                int count = pInterface.Count;
                GC.KeepAlive(this);
                return count;
            }
        }

        [SecuritySafeCritical]
        public void GetEngine(out Engine Engine)
        {
            Engine = EngineWrapper.InterfaceToClass(pInterface.Engine);
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public void GetLibrary(out FormTemplateLibrary Library)
        {
            Library = FormTemplateLibraryConverter.InterfaceToClass(pInterface.Library);
            GC.KeepAlive(this);
        }

        public string Info
        {
            [SecuritySafeCritical]
            get
            {
                string info = pInterface.Info;
                GC.KeepAlive(this);
                return info;
            }
        }

        [SecuritySafeCritical]
        public void GetBestMatch(out MatchingFormTemplate FormTemplate)
        {
            // BestMatch is read from the native collection, and the choice of which entry it
            // returns is made there, not in this wrapper.
            FormTemplate = MatchingFormTemplateConverter.InterfaceToClass(pInterface.BestMatch);
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public void ItemByUniqueID([In] IntPtr ID, out MatchingFormTemplate FormTemplate)
        {
            // ID is passed through unchanged as an IntPtr, the same type that
            // MatchingFormTemplate.UniqueID returns.
            FormTemplate = MatchingFormTemplateConverter.InterfaceToClass(pInterface.ItemByUniqueID(ID));
            GC.KeepAlive(this);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // As in MatchingFormTemplate, the true branch releases the reference without
                // writing the stack text.
                DisposeManaged();
            }
            else
            {
                try
                {
                    DisposeUnmanaged();
                }
                finally
                {
                }
            }
        }

        public void Dispose()
        {
            // SuppressFinalize after the managed release keeps the unmanaged branch from running
            // later for this wrapper.
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Editable template wrapper over IFormTemplate. Beyond what MatchingFormTemplate offers, it
    /// adds setters for Name, Folder and Page, access to UserZones, and Save, SaveToPage and
    /// LoadFromPage.
    /// </summary>
    public class FormTemplate : RendaVanClass, IDisposable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal IFormTemplate pInterface;

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal override object RendaVanInterface
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface;
            }
        }

        [SecuritySafeCritical]
        internal FormTemplate(object p)
        {
            strStack = null;
            // The cast throws InvalidCastException when p does not expose IFormTemplate.
            pInterface = (IFormTemplate)p;
            CDebugObjects.Debug(this);
        }

        [SecuritySafeCritical]
        private void DisposeManaged()
        {
            try
            {
                // A local copy keeps the null check and the release on one reference.
                IFormTemplate pInterface = this.pInterface;
                if (pInterface != null)
                {
                    Marshal.ReleaseComObject(pInterface);
                }
            }
            catch (Exception)
            {
            }
            // With the field nulled, a later Dispose finds null and does no second release.
            this.pInterface = null;
        }

        [SecuritySafeCritical]
        private void DisposeUnmanaged()
        {
            if (strStack != null)
            {
                Debug.Write(strStack);
            }
            try
            {
                IFormTemplate pInterface = this.pInterface;
                if (pInterface != null)
                {
                    Marshal.ReleaseComObject(pInterface);
                }
            }
            catch (Exception)
            {
            }
            this.pInterface = null;
        }

        [SecuritySafeCritical]
        public void GetEngine(out Engine Engine)
        {
            Engine = EngineWrapper.InterfaceToClass(pInterface.Engine);
            GC.KeepAlive(this);
        }

        public IntPtr UniqueID
        {
            [SecuritySafeCritical]
            get
            {
                IntPtr uniqueID = pInterface.UniqueID;
                GC.KeepAlive(this);
                return uniqueID;
            }
        }

        [SecuritySafeCritical]
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object obj)
        {
            FormTemplate formTemplate = obj as FormTemplate;
            if (formTemplate == null)
            {
                return false;
            }
            bool result;
            IntPtr uniqueID = UniqueID;
            // Equal when both UniqueID getters return the same IntPtr, even if the two wrappers
            // hold different COM references.
            result = (formTemplate.UniqueID == uniqueID);
            GC.KeepAlive(this);
            return result;
        }

        [SecuritySafeCritical]
        public override int GetHashCode()
        {
            // Uses the same UniqueID as Equals, which keeps hash codes consistent with equality.
            int result = UniqueID.GetHashCode();
            GC.KeepAlive(this);
            return result;
        }

        public bool Editable
        {
            [SecuritySafeCritical]
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Editable is read from the native object on every access and is not consulted by
                // the setters below.
                bool editable = pInterface.Editable;
                GC.KeepAlive(this);
                return editable;
            }
        }

        public string Name
        {
            [SecuritySafeCritical]
            get
            {
                string name = pInterface.Name;
                GC.KeepAlive(this);
                return name;
            }
            [SecuritySafeCritical]
            set
            {
                // The value is forwarded as given. Any check on it, including null, is left to the
                // native object.
                pInterface.Name = value;
                GC.KeepAlive(this);
            }
        }

        public string Folder
        {
            [SecuritySafeCritical]
            get
            {
                string folder = pInterface.Folder;
                GC.KeepAlive(this);
                return folder;
            }
            [SecuritySafeCritical]
            set
            {
                pInterface.Folder = value;
                GC.KeepAlive(this);
            }
        }

        public int Page
        {
            [SecuritySafeCritical]
            get
            {
                int page = pInterface.Page;
                GC.KeepAlive(this);
                return page;
            }
            [SecuritySafeCritical]
            set
            {
                // Page is forwarded unchanged; no range check is made in the wrapper.
                pInterface.Page = value;
                GC.KeepAlive(this);
            }
        }

        [SecuritySafeCritical]
        public void GetLibrary(out FormTemplateLibrary Library)
        {
            Library = FormTemplateLibraryConverter.InterfaceToClass(pInterface.Library);
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public void GetUserZones(out UserZones UserZones)
        {
            // UserZones is produced from the native reference by UserZonesConverter on each call.
            UserZones = UserZonesConverter.InterfaceToClass(pInterface.UserZones);
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public void Apply([In] Page Page)
        {
            pInterface.Apply(PageUnwrapper.ClassToInterface(Page));
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public void Save([In] string Template, [In] [Optional] [DefaultParameterValue(null)] Document EmbeddingDocument)
        {
            // EmbeddingDocument defaults to null and passes through DocumentUnwrapper before the
            // call, while the Template string is forwarded as given.
            pInterface.Save(Template, DocumentUnwrapper.ClassToInterface(EmbeddingDocument));
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public void SaveToPage([In] Page Page)
        {
            // SaveToPage and LoadFromPage both unwrap the managed Page first, so the native
            // methods receive only COM interfaces.
            pInterface.SaveToPage(PageUnwrapper.ClassToInterface(Page));
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public void LoadFromPage([In] Page Page)
        {
            pInterface.LoadFromPage(PageUnwrapper.ClassToInterface(Page));
            GC.KeepAlive(this);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // As in the other classes, the true branch releases the reference without writing
                // the stack text.
                DisposeManaged();
            }
            else
            {
                try
                {
                    DisposeUnmanaged();
                }
                finally
                {
                }
            }
        }

        public void Dispose()
        {
            // SuppressFinalize keeps the unmanaged branch from running later, once the managed
            // release has already nulled pInterface.
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
