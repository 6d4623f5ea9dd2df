/*
 * Wraps a COM workflow-processing information object that answers busy-state and processing-type
 * queries for pages and workflow steps. Each member forwards to the IWFProcInfo held in pInterface
 * and then calls GC.KeepAlive(this), so the wrapper stays reachable until the COM call returns.
 * Pages can be queried either by index or by unique ID. Dispose releases the COM reference and
 * clears the field, after which any query throws NullReferenceException.
 */
namespace DormeTra.RendaVan
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Security;

    public class WFProcInfo : RendaVanClass, IDisposable
    {
        /// <summary>
        /// Set by the constructor and cleared by both release methods. Every query reads through
        /// it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
        internal IWFProcInfo pInterface = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
        internal override object RendaVanInterface
        {
            [SecuritySafeCritical]
            get
            {
                return this.pInterface;
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException for an object that does not implement IWFProcInfo.
        /// strStack is cleared so that the finalize path writes nothing unless it is set later.
        /// </summary>
        [SecuritySafeCritical]
        internal WFProcInfo(object p)
        {
            this.strStack = null;
            this.pInterface = (IWFProcInfo)p;
            CDebugObjects.Debug(this);
        }

        /// <summary>
        /// Any exception from the release is ignored, and the field is cleared regardless, so a
        /// repeated call is a no-op.
        /// </summary>
        [SecuritySafeCritical]
        private void ReleaseInterface()
        {
            try
            {
                IWFProcInfo p = this.pInterface;
                if (p != null)
                {
                    Marshal.ReleaseComObject(p);
                }
            }
            catch (Exception)
            {
            }
            this.pInterface = null;
        }

        /// <summary>
        /// Runs for disposing == false. It writes strStack to debug output when it is set, then
        /// releases the interface like ReleaseInterface.
        /// </summary>
        [SecuritySafeCritical]
        private void ReleaseInterfaceOnFinalize()
        {
            if (this.strStack != null)
            {
                Debug.Write(this.strStack);
            }
            try
            {
                IWFProcInfo p = this.pInterface;
                if (p != null)
                {
                    Marshal.ReleaseComObject(p);
                }
            }
            catch (Exception)
            {
            }
            this.pInterface = null;
        }

        [SecuritySafeCritical]
        [return: MarshalAs(UnmanagedType.U1)]
        public bool PageBusy([In] int PageIndex)
        {
            bool flag = this.pInterface.PageBusy(PageIndex);
            GC.KeepAlive(this);
            return flag;
        }

        [SecuritySafeCritical]
        [return: MarshalAs(UnmanagedType.U1)]
        public bool WFStepBusy([In] int StepIndex)
        {
            bool flag = this.pInterface.WFStepBusy(StepIndex);
            GC.KeepAlive(this);
            return flag;
        }

        [SecuritySafeCritical]
        public int PageProcType([In] int PageIndex, [Out] out object StepType)
        {
            // Returns the COM result and fills StepType as an untyped object through the out
            // parameter.
            int num = this.pInterface.PageProcType(PageIndex, out StepType);
            GC.KeepAlive(this);
            return num;
        }

        [SecuritySafeCritical]
        [return: MarshalAs(UnmanagedType.U1)]
        public bool ActiveUIStep([In] int StepIndex)
        {
            bool flag = this.pInterface.ActiveUIStep(StepIndex);
            GC.KeepAlive(this);
            return flag;
        }

        public WFEXEC_STATE WFExecState
        {
            [SecuritySafeCritical]
            get
            {
                WFEXEC_STATE wFExecState = this.pInterface.WFExecState;
                GC.KeepAlive(this);
                return wFExecState;
            }
        }

        [SecuritySafeCritical]
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsWFStepBusyEx([In] string clsid, [In] string IID, [In] WFSTEP_TYPE StepType)
        {
            // The step is identified by two strings and a step type, which are forwarded to COM
            // unchanged.
            bool flag = this.pInterface.IsWFStepBusyEx(clsid, IID, StepType);
            GC.KeepAlive(this);
            return flag;
        }

        [SecuritySafeCritical]
        public int QueryNewDocPage([In] int Position)
        {
            int num = this.pInterface.QueryNewDocPage(Position);
            GC.KeepAlive(this);
            return num;
        }

        [SecuritySafeCritical]
        [return: MarshalAs(UnmanagedType.U1)]
        public bool PageBusyByID([In] int UniqueID)
        {
            // Takes a page's unique ID rather than an index, such as the value Page.UniqueID
            // reports.
            bool flag = this.pInterface.PageBusyByID(UniqueID);
            GC.KeepAlive(this);
            return flag;
        }

        [SecuritySafeCritical]
        public int PageProcTypeByID([In] int UniqueID, out object StepType)
        {
            int num = this.pInterface.PageProcTypeByID(UniqueID, out StepType);
            GC.KeepAlive(this);
            return num;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.ReleaseInterface();
            }
            else
            {
                this.ReleaseInterfaceOnFinalize();
            }
        }

        public void Dispose()
        {
            // SuppressFinalize follows the release, so finalization does not repeat it.
            this.Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
