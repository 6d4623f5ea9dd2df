/*
 * Converts between managed Document objects and native COM interface pointers for interop calls
 * that use it as a custom marshaler. Outgoing calls pass the IUnknown of the wrapped interface,
 * and incoming pointers are wrapped in a new Document. GetInstance lazily creates one shared
 * instance.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace DormeTra.RendaVan
{
    public class DocumentMarshaler : ICustomMarshaler
    {
        /// <summary>
        /// Shared instance returned by GetInstance, null until its first call.
        /// </summary>
        static DocumentMarshaler marshaler;
        public DocumentMarshaler()
        {
        }

        [SecuritySafeCritical]
        public void CleanUpManagedData(Object ManagedObj)
        {
        }

        [SecuritySafeCritical]
        public void CleanUpNativeData(IntPtr pNativeData) {
            if (pNativeData != IntPtr.Zero) {
                Marshal.Release(pNativeData);
            }
        }

        [SecuritySafeCritical]
        public int GetNativeDataSize()
        {
            // -1 tells the runtime this is not a fixed-size value type.
            return -1;
        }

        [SecuritySafeCritical]
        public IntPtr MarshalManagedToNative(Object ManagedObj)
        {
            Document managedObject = ManagedObj as Document;
            if (managedObject == null)
            {
                return IntPtr.Zero;
            }

            // GetIUnknownForObject adds a reference, which CleanUpNativeData later balances with
            // Release.
            return Marshal.GetIUnknownForObject(((RendaVanClass)managedObject).RendaVanInterface);
        }

        [SecuritySafeCritical]
        public Object MarshalNativeToManaged(IntPtr pNativeData) {
            if (pNativeData == IntPtr.Zero) {
                return null;
            }

            return new Document(Marshal.GetObjectForIUnknown(pNativeData)); 
        }

        [SecuritySafeCritical]
        public static ICustomMarshaler GetInstance(string cookie) {
            if (marshaler == null) {
                return marshaler = new DocumentMarshaler();
            }
            return marshaler;
        }
    }
}
