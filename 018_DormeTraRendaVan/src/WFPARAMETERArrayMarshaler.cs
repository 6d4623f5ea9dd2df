/*
 * Converts between managed WFPARAMETER arrays and native SAFEARRAYs of NativeWFPARAMETER
 * name/value records. On the way out, each Name becomes a BSTR and each Value a VARIANT held
 * inside the record; NativeSafeArrayMarshaler then packs the records. The way in reverses both
 * conversions. CleanUpNativeData walks the locked records, frees each BSTR and clears each VARIANT
 * in place, then releases the array.
 */
using DormeTra.RendaVan.NativeMarshalers;
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace DormeTra.RendaVan
{
    [SecuritySafeCritical]
    class WFPARAMETERArrayMarshaler : ICustomMarshaler
    {
        internal static ICustomMarshaler Marshaler = new WFPARAMETERArrayMarshaler();

        [SecuritySafeCritical]
        public void CleanUpManagedData(object ManagedObj)
        { }
        [SecuritySafeCritical]
        public void CleanUpNativeData(IntPtr pNativeData)
        {
            if (pNativeData == IntPtr.Zero)
                return;

            int count = NativeSafeArrayMarshaler.SafeArrayGetElemcount(pNativeData);
            int count2 = NativeSafeArrayMarshaler.SafeArrayGetElemsize(pNativeData);
            IntPtr srcaddress = new IntPtr();
            NativeSafeArrayMarshaler.SafeArrayAccessData(pNativeData, out srcaddress);
            int offsetName = Marshal.OffsetOf(typeof(NativeWFPARAMETER), "Name").ToInt32();
            // Value is stored inline, so its offset is the address of the VARIANT itself; Name's
            // offset is the address of a pointer slot.
            int offsetValue = Marshal.OffsetOf(typeof(NativeWFPARAMETER), "Value").ToInt32();
            try
            {
                for (int i = 0; i < count; i++)
                {

                    IntPtr ptr = IntPtr.Add(srcaddress, offsetName);
                    IntPtr ptr2 = Marshal.ReadIntPtr(ptr);
                    NativeBstrMarshaler.GetInstance(null).CleanUpNativeData(ptr2);
                    Marshal.WriteIntPtr(ptr, IntPtr.Zero);

                    // The VARIANT is cleared in place at its address inside the record, unlike
                    // Name, whose pointer is read out first.
                    NativeMarshalers.Variant.Clear(IntPtr.Add(srcaddress, offsetValue));

                    srcaddress = IntPtr.Add(srcaddress, count2);

                }
            }
            finally
            {
                // The finally unlocks the data even if freeing a name or clearing a value throws,
                // and before the array is released.
                if (srcaddress != IntPtr.Zero)
                    NativeSafeArrayMarshaler.SafeArrayUnaccessData(pNativeData);
            }

            NativeSafeArrayMarshaler.GetInstance(null).CleanUpNativeData(pNativeData);
        }
        [SecuritySafeCritical]
        public int GetNativeDataSize()
        {
            return -1;
        }
        [SecuritySafeCritical]
        public IntPtr MarshalManagedToNative(object ManagedObj)
        {

            // Null, or any object that is not a WFPARAMETER array, gives a null native pointer; an
            // empty array still yields an array with no elements.
            WFPARAMETER[] parameters = ManagedObj as WFPARAMETER[];
            if (parameters == null)
                return IntPtr.Zero;

            NativeWFPARAMETER[] nativeParameters = new NativeWFPARAMETER[parameters.Length];
            int i = 0;

            foreach (WFPARAMETER parameter in parameters)
            {
                nativeParameters[i].Name = NativeBstrMarshaler.GetInstance(null).MarshalManagedToNative(parameter.Name);
                nativeParameters[i].Value = Variant.ToVariant(parameter.Value);
                i++;
            }

            return NativeSafeArrayMarshaler.GetInstance(null).MarshalManagedToNative(nativeParameters);
        }
        [SecuritySafeCritical]
        public object MarshalNativeToManaged(IntPtr pNativeData)
        {
            // The result is null when the SAFEARRAY does not come back as NativeWFPARAMETER
            // records.
            NativeWFPARAMETER[] nativeParameters = NativeSafeArrayMarshaler.GetInstance(null).MarshalNativeToManaged(pNativeData) as NativeWFPARAMETER[];
            if (nativeParameters == null)
                return null;

            WFPARAMETER[] parameters = new WFPARAMETER[nativeParameters.Length];
            int i = 0;
            foreach (NativeWFPARAMETER nativeParameter in nativeParameters)
            {
                parameters[i].Name = NativeBstrMarshaler.GetInstance(null).MarshalNativeToManaged(nativeParameter.Name) as string;
                // ToObject turns each VARIANT back into a managed value for the parameter.
                parameters[i].Value = nativeParameter.Value.ToObject();
                i++;
            }
            return parameters;
        }
        [SecuritySafeCritical]
        public static ICustomMarshaler GetInstance(string cookie)
        {
            // The cookie is ignored, so all callers share one instance.
            return Marshaler;
        }
    }
}
