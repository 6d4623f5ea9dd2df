/*
 * Converts Engine objects to and from native COM interface pointers for interop calls that name it
 * as their custom marshaler. Outbound it passes the IUnknown of the wrapped interface, and inbound
 * it wraps the runtime object in a new Engine. Null and zero pointers map to each other.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace DormeTra.RendaVan
{
    public class EngineMarshaler: ICustomMarshaler
    {
        /// <summary>
        /// Single instance, created lazily by GetInstance and reused afterwards.
        /// </summary>
        static EngineMarshaler marshaler;
        public EngineMarshaler()
        {
        }

        [SecuritySafeCritical]
        public void CleanUpManagedData(Object ManagedObj)
        {
        }

        [SecuritySafeCritical]
        public void CleanUpNativeData(IntPtr pNativeData) {
            if (pNativeData != IntPtr.Zero) {
                // Drops the reference taken by GetIUnknownForObject during marshaling.
                Marshal.Release(pNativeData);
            }
        }

        [SecuritySafeCritical]
        public int GetNativeDataSize()
        {
            return -1;
        }

        [SecuritySafeCritical]
        public IntPtr MarshalManagedToNative(Object ManagedObj)
        {
            Engine managedObject = ManagedObj as Engine;
            if (managedObject == null)
            {
                return IntPtr.Zero;
            }

            return Marshal.GetIUnknownForObject(((RendaVanClass)managedObject).RendaVanInterface);
        }

        [SecuritySafeCritical]
        public Object MarshalNativeToManaged(IntPtr pNativeData) {
            if (pNativeData == IntPtr.Zero) {
                return null;
            }

            return new Engine(Marshal.GetObjectForIUnknown(pNativeData)); 
        }

        [SecuritySafeCritical]
        public static ICustomMarshaler GetInstance(string cookie) {
            if (marshaler == null) {
                return marshaler = new EngineMarshaler();
            }
            return marshaler;
        }
    }
}
