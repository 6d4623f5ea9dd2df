/*
 * Wraps a COM collection of UD sections. It supports lookup, adding, removing and foreach
 * enumeration through the IUDSections interface held in pInterface. Section interfaces returned by
 * the COM side become UDSection wrappers through UDSectionToClassMarshaler. Objects given to
 * Remove pass through UDSectionToInterfaceMarshaler first. Dispose releases the COM reference and
 * nulls the field, after which any member throws NullReferenceException.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices.CustomMarshalers;
using System.Security;
namespace DormeTra.RendaVan
{
    

    

    public class UDSections : RendaVanClass, IDisposable
    {

        /// <summary>
        /// Dereferenced without a null check by every member, so it must still be set when they are
        /// called.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
        internal IUDSections pInterface;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal override object RendaVanInterface
        {

            [SecuritySafeCritical]
            get
            {
                return pInterface;
            }
        }


        [SecuritySafeCritical]
        internal UDSections(object p)
        {

            strStack = null;
            // A non-null argument lacking IUDSections throws InvalidCastException; null is kept.
            pInterface = (IUDSections)p;
            CDebugObjects.Debug(this);
        }

        #region Region

        [SecuritySafeCritical]
        private void ReleaseInterface()
        {
            // Any exception from ReleaseComObject is swallowed so the field is reset regardless.
            try
            {
                IUDSections p = pInterface;
                if (p != null)
                {
                    Marshal.ReleaseComObject(p);
                }
            }
            catch (Exception ex)
            {
            }
            pInterface = null;
        }

        #endregion

        #region Region0

        [SecuritySafeCritical]
        private void ReleaseInterfaceOnFinalize()
        {
            if (strStack != null)
            {
                // Debug output of strStack happens only here.
                Debug.Write(strStack);
            }
            try
            {
                IUDSections p = pInterface;
                if (p != null)
                {
                    Marshal.ReleaseComObject(p);
                }
            }
            catch (Exception ex)
            {
            }
            pInterface = null;
        }

        #endregion

        [SecuritySafeCritical]
        public IEnumerator GetEnumerator()
        {
            // A public GetEnumerator is enough for C# foreach. Each call wraps the native
            // enumerator of that moment in a new UDSectionEnumerator.
            UDSectionEnumerator enumerator = new UDSectionEnumerator(pInterface.GetEnumerator());
            GC.KeepAlive(this);
            return enumerator;
        }

        [SecuritySafeCritical]
        public void GetItem([In] object Item, [Out] out UDSection Section)
        {
            // Item is typed as object and goes unchanged to the interface's indexer, which decides
            // what kinds of key it accepts.
            Section = UDSectionToClassMarshaler.InterfaceToClass(pInterface[Item]);
            GC.KeepAlive(this);
        }

        public int Count
        {
            [SecuritySafeCritical]
            get
            {
                // Queried live on each access, so it changes after Add or Remove without any
                // action in the wrapper.
                int p = pInterface.Count;
                GC.KeepAlive(this);
                return p;
            }
        }

        [SecuritySafeCritical]
        public void GetEngine([Out] out Engine Engine)
        {
            Engine = EngineWrapper.InterfaceToClass(pInterface.Engine);
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public void Add([In] string NewSection, [Out] out UDSection Section)
        {
            // The native Add returns the new section's interface, which is wrapped for the out
            // parameter.
            Section = UDSectionToClassMarshaler.InterfaceToClass(pInterface.Add(NewSection));
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public void Remove([In] object Item)
        {
            // Item is converted by UDSectionToInterfaceMarshaler.ObjectToObject before it reaches
            // the native Remove.
            pInterface.Remove(UDSectionToInterfaceMarshaler.ObjectToObject(Item));
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public void RemoveAll()
        {
            // Removes every section in one native call.
            pInterface.RemoveAll();
            GC.KeepAlive(this);
        }

        #region Region1

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // The release and the null assignment happen on both branches; only the false branch
            // writes strStack.
            if (disposing)
            {
                ReleaseInterface();
                return;
            }
            ReleaseInterfaceOnFinalize();
        }

        #endregion


        #region Region2

        public void Dispose()
        {
            Dispose(true);
            // Tells the collector to skip finalizing this already-released object.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
        #endregion

    }
}
