/*
 * Wraps an ISearchText interface object: each public method forwards to it and then keeps the
 * wrapper reachable until the call has returned. The constructor stores the interface and, under a
 * debugger, records a creation stack. Dispose releases the COM object and clears the field; the
 * Dispose(false) path first writes the recorded stack through Debug.Write, which the DEBUG symbol
 * keeps compiled in.
 */
#define DEBUG
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;

namespace DormeTra.RendaVan
{
    public class SearchText : RendaVanClass, IDisposable
    {
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ISearchText pInterface;

        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal override object RendaVanInterface
        {
            [SecuritySafeCritical]
            get
            {
                // Returns null once the interface has been released.
                return this.pInterface;
            }
        }

        [SecuritySafeCritical]
        internal SearchText(object p)
        {
            this.strStack = null;
            // The cast throws InvalidCastException if p does not implement ISearchText; a null p
            // is accepted, and every later call then throws NullReferenceException.
            this.pInterface = (ISearchText) p;
            // Runs after strStack is reset and pInterface is set, so a recorded stack always
            // belongs to this instance.
            CDebugObjects.Debug(this);
        }

        [SecuritySafeCritical]
        private void ReleaseInterface()
        {
            try
            {
                object pInterface = this.pInterface;
                if (pInterface != null)
                {
                    // Any exception from the release is discarded, and the field is cleared
                    // afterwards in either case, so a second Dispose finds null and does nothing.
                    Marshal.ReleaseComObject(pInterface);
                }
            }
            catch (Exception)
            {
            }
            this.pInterface = null;
        }

        [SecuritySafeCritical]
        private void ReportLeakAndRelease()
        {
            if (this.strStack != null)
            {
                // Writes the stack recorded at construction, which exists only if a debugger was
                // attached when CDebugObjects was initialised.
                Debug.Write(this.strStack);
            }
            try
            {
                object pInterface = this.pInterface;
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
        public void Next()
        {
            // After Dispose pInterface is null, so this and the other forwarding methods throw
            // NullReferenceException.
            this.pInterface.Next();
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public void Process([In] FindTextAction Action, [In, MarshalAs(UnmanagedType.U1)] bool Set)
        {
            this.pInterface.Process(Action, Set);
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public void Redact()
        {
            this.pInterface.Redact();
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public string Text(out FINDTEXTCONTEXT Context)
        {
            // Both the returned text and Context come straight from the interface.
            string str = this.pInterface.Text(out Context);
            GC.KeepAlive(this);
            return str;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // true takes the plain release; false also reports the recorded creation stack before
            // releasing.
            if (disposing)
            {
                this.ReleaseInterface();
            }
            else
            {
                this.ReportLeakAndRelease();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
