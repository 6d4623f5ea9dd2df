/*
 * Converts a managed JobItem into a native interface pointer for native callers. The reverse
 * direction always yields null, and neither cleanup method frees anything.
 */
using System;
using System.Runtime.InteropServices;

namespace DormeTra.RendaVan
{
    public class JobItemMarshaler : ICustomMarshaler
    {
        static JobItemMarshaler marshaler;

        [System.Security.SecuritySafeCriticalAttribute()]  // auto-generated
        public JobItemMarshaler() { }

        [System.Security.SecuritySafeCriticalAttribute()]  // auto-generated
        public void CleanUpManagedData(object ManagedObj)
        { }

        [System.Security.SecuritySafeCriticalAttribute()]  // auto-generated
        public void CleanUpNativeData(IntPtr pNativeData)
        {
        }

        [System.Security.SecuritySafeCriticalAttribute()]  // auto-generated
        public int GetNativeDataSize()
        {
            // Returning -1 signals that the marshaled data is not a fixed-size value type.
            return -1;
        }

        [System.Security.SecuritySafeCriticalAttribute()]  // auto-generated
        public IntPtr MarshalManagedToNative(object ManagedObj)
        {
            // Anything that is not a JobItem, including null, maps to a null pointer. Otherwise a
            // new JobItem.NativeJobitem is built around the item, and its Interface pointer is
            // what native code receives.
            JobItem ji= ManagedObj as JobItem;
            if (ji == null) return IntPtr.Zero;
            return new JobItem.NativeJobitem(ji).Interface;
        }

        [System.Security.SecuritySafeCriticalAttribute()]  // auto-generated
        public object MarshalNativeToManaged(IntPtr pNativeData)
        {
            return null;
        }

        [System.Security.SecuritySafeCriticalAttribute()]  // auto-generated
        public static ICustomMarshaler GetInstance(string cookie)
        {
            // Creates one shared instance on first use; the cookie argument is not used.
            if (marshaler == null)
            {
                marshaler = new JobItemMarshaler();
            }
            return marshaler;
        }
    }
}
