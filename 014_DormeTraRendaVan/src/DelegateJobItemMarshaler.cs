/*
 * Turns native interface pointers from native code into managed DelegateJobItem wrappers, for the
 * out JobItem parameter of Native.NeedDelegateDelegate. It converts in that direction only:
 * managed-to-native always yields a null pointer, and neither cleanup method frees anything.
 */
using System;
using System.Runtime.InteropServices;

namespace DormeTra.RendaVan
{
    class DelegateJobItemMarshaler : ICustomMarshaler
    {
        static DelegateJobItemMarshaler marshaler;

        [System.Security.SecuritySafeCriticalAttribute()]  // auto-generated
        public DelegateJobItemMarshaler() { }

        [System.Security.SecuritySafeCriticalAttribute()]  // auto-generated
        public void CleanUpManagedData(object ManagedObj)
        { }

        [System.Security.SecuritySafeCriticalAttribute()]  // auto-generated
        public void CleanUpNativeData(IntPtr pNativeData)
        {
        }

        /// <summary>
        /// Returning -1 tells the interop layer that the marshaled data is not a fixed-size value
        /// type.
        /// </summary>
        [System.Security.SecuritySafeCriticalAttribute()]  // auto-generated
        public int GetNativeDataSize()
        {
            return -1;
        }

        [System.Security.SecuritySafeCriticalAttribute()]  // auto-generated
        public IntPtr MarshalManagedToNative(object ManagedObj)
        {
            return IntPtr.Zero;
        }

        [System.Security.SecuritySafeCriticalAttribute()]  // auto-generated
        public object MarshalNativeToManaged(IntPtr pNativeData)
        {
            // A null native pointer becomes a null reference instead of a wrapper around address
            // zero.
            if (pNativeData == IntPtr.Zero)
                return null;
            return new DelegateJobItem(pNativeData);
        }

        [System.Security.SecuritySafeCriticalAttribute()]  // auto-generated
        public static ICustomMarshaler GetInstance(string cookie)
        {
            // The runtime calls this static factory with a cookie, which is ignored, and every
            // call after the first returns the same lazily created instance.
            if (marshaler == null)
            {
                marshaler = new DelegateJobItemMarshaler();
            }
            return marshaler;
        }
    }
}
