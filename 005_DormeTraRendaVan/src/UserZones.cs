/*
 * Wraps the native collection of user-defined zones, held as IUserZones, and returns its members
 * as managed UserZone objects. Besides lookup by index, by ID and through foreach, it forwards
 * editing calls to the native collection: add, remove, shift, scale, select and template save and
 * restore. Zones coming back from GetItem, ItemByUniqueID and Add are wrapped by
 * UserZoneConverter. Remove first converts its argument with UserZoneUnwrapper. Every member ends
 * with GC.KeepAlive(this), and Dispose releases the COM reference and clears pInterface.
 */
using System;
using System.Collections;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;

namespace DormeTra.RendaVan
{
    public class UserZones : RendaVanClass, IDisposable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal IUserZones pInterface;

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

        /// <summary>
        /// The cast throws InvalidCastException when p does not implement IUserZones. strStack
        /// starts as null.
        /// </summary>
        [SecuritySafeCritical]
        internal UserZones(object p)
        {
            strStack = null;
            pInterface = (IUserZones)p;
            CDebugObjects.Debug(this);
        }

        /// <summary>
        /// Exceptions from Marshal.ReleaseComObject are discarded so that pInterface is always
        /// cleared. A repeat call is harmless.
        /// </summary>
        [SecuritySafeCritical]
        void ReleaseInterface()
        {
            try
            {
                IUserZones iUserZones = pInterface;
                if (iUserZones != null)
                {
                    Marshal.ReleaseComObject(iUserZones);
                }
            }
            catch (Exception)
            {
            }
            pInterface = null;
        }

        /// <summary>
        /// This is the Dispose(false) path. It writes strStack to the debug output when it is set,
        /// then releases as usual.
        /// </summary>
        [SecuritySafeCritical]
        void ReleaseInterfaceOnFinalize()
        {
            if (strStack != null)
            {
                Debug.Write(strStack);
            }
            try
            {
                IUserZones iUserZones = pInterface;
                if (iUserZones != null)
                {
                    Marshal.ReleaseComObject(iUserZones);
                }
            }
            catch (Exception)
            {
            }
            pInterface = null;
        }

        /// <summary>
        /// A public GetEnumerator returning IEnumerator lets callers write foreach over the
        /// collection directly.
        /// </summary>
        [SecuritySafeCritical]
        public IEnumerator GetEnumerator()
        {
            UserZoneEnumerator result = new UserZoneEnumerator(pInterface.GetEnumerator());
            GC.KeepAlive(this);
            return result;
        }
        /// <summary>
        /// Index goes to the native indexer as is, so bounds handling belongs to the native side.
        /// </summary>
        [SecuritySafeCritical]
        public void GetItem(int Index, out UserZone UserZone)
        {
            UserZone = UserZoneConverter.InterfaceToClass(pInterface[Index]);
            GC.KeepAlive(this);
        }
        public int Count
        {
            [SecuritySafeCritical]
            get
            {
                int result = pInterface.Count;
                GC.KeepAlive(this);
                return result;
            }
        }
        [SecuritySafeCritical]
        public void GetEngine(out Engine Engine)
        {
            Engine = EngineWrapper.InterfaceToClass(pInterface.Engine);
            GC.KeepAlive(this);
        }
        [SecuritySafeCritical]
        public void GetDocument(out Document Document)
        {
            Document = DocumentWrapper.InterfaceToClass(pInterface.Document);
            GC.KeepAlive(this);
        }
        /// <summary>
        /// When omitted, ToFile is false. It is marshalled as a one-byte boolean, and FileName is
        /// forwarded without checks.
        /// </summary>
        [SecuritySafeCritical]
        public void SaveTemplate([In] string FileName, [In][Optional][MarshalAs(UnmanagedType.U1)][DefaultParameterValue(false)] bool ToFile)
        {
            pInterface.SaveTemplate(FileName, ToFile);
            GC.KeepAlive(this);
        }
        [SecuritySafeCritical]
        [return: MarshalAs(UnmanagedType.U1)]
        public bool RestoreUserZones()
        {
            // The boolean is the native call's own result, returned unchanged.
            bool result = pInterface.RestoreUserZones();
            GC.KeepAlive(this);
            return result;
        }
        /// <summary>
        /// When omitted, Type is (ZONETYPE)0 and Index is -1. Both go to the native Add unchanged,
        /// and the new zone comes back wrapped by UserZoneConverter.
        /// </summary>
        [SecuritySafeCritical]
        public void Add([In][Optional][DefaultParameterValue((ZONETYPE)0)] ZONETYPE Type, [In][Optional][DefaultParameterValue(-1)] int Index, out UserZone UserZone)
        {
            UserZone = UserZoneConverter.InterfaceToClass(pInterface.Add(Type, Index));
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Item is typed as object and goes through UserZoneUnwrapper.ObjectToObject before the
        /// native call, so that conversion decides what the native Remove receives.
        /// </summary>
        [SecuritySafeCritical]
        public void Remove([In] object Item)
        {
            pInterface.Remove(UserZoneUnwrapper.ObjectToObject(Item));
            GC.KeepAlive(this);
        }
        [SecuritySafeCritical]
        public void RemoveAll()
        {
            pInterface.RemoveAll();
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Shift is forwarded by reference to the native call, which applies it to the whole
        /// collection.
        /// </summary>
        [SecuritySafeCritical]
        public void ShiftZones([In] ref IPROPOINT Shift)
        {
            pInterface.ShiftZones(ref Shift);
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Percent is a float passed on unchanged. This wrapper enforces no range.
        /// </summary>
        [SecuritySafeCritical]
        public void ScaleZones([In] float Percent)
        {
            pInterface.ScaleZones(Percent);
            GC.KeepAlive(this);
        }
        /// <summary>
        /// ID is forwarded unchanged, and the result is wrapped as in GetItem.
        /// </summary>
        [SecuritySafeCritical]
        public void ItemByUniqueID([In] int ID, out UserZone UserZone)
        {
            UserZone = UserZoneConverter.InterfaceToClass(pInterface.ItemByUniqueID(ID));
            GC.KeepAlive(this);
        }
        [SecuritySafeCritical]
        public void SelectAll()
        {
            pInterface.SelectAll();
            GC.KeepAlive(this);
        }
        [SecuritySafeCritical]
        public void DeselectAll()
        {
            pInterface.DeselectAll();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// true comes from the public Dispose. false also writes strStack. pInterface is null
        /// afterwards in both cases.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ReleaseInterface();
            }
            else
            {
                ReleaseInterfaceOnFinalize();
            }
        }
        
        public void Dispose()
        {
            Dispose(disposing: true);
            // Stops the runtime from finalizing this wrapper and releasing the interface a second
            // time.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
