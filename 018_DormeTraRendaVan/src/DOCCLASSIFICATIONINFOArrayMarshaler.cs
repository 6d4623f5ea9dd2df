/*
 * Converts between managed DOCCLASSIFICATIONINFO arrays and native SAFEARRAYs of
 * NativeDOCCLASSIFICATIONINFO records. On the way out, each ClassName becomes a BSTR through
 * NativeBstrMarshaler, and NativeSafeArrayMarshaler packs the records; the way in runs both
 * marshalers in reverse. CleanUpNativeData locks the array data, releases each record's BSTR,
 * unlocks, and then hands the array back to NativeSafeArrayMarshaler.
 */
using DormeTra.RendaVan.NativeMarshalers;
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace DormeTra.RendaVan
{
    [SecuritySafeCritical]
    class DOCCLASSIFICATIONINFOArrayMarshaler : ICustomMarshaler
    {
        internal static ICustomMarshaler Marshaler = new DOCCLASSIFICATIONINFOArrayMarshaler();

        [SecuritySafeCritical]
        public void CleanUpManagedData(object ManagedObj)
        { }
        [SecuritySafeCritical]
        public void CleanUpNativeData(IntPtr pNativeData)
        {
            if (pNativeData == IntPtr.Zero)
                return;

            int count = NativeSafeArrayMarshaler.SafeArrayGetElemcount(pNativeData);
            // The native element size is the stride between records, so the walk follows the
            // native record size rather than any managed size.
            int count2 = NativeSafeArrayMarshaler.SafeArrayGetElemsize(pNativeData);
            IntPtr srcaddress = new IntPtr();
            NativeSafeArrayMarshaler.SafeArrayAccessData(pNativeData, out srcaddress);
            // The unmanaged offset of the ClassName pointer within one record; adding it to each
            // record's start gives the address of that record's BSTR slot.
            int offsetClassName = Marshal.OffsetOf(typeof(NativeDOCCLASSIFICATIONINFO), "ClassName").ToInt32();
            try
            {
                for (int i = 0; i < count; i++)
                {

                    IntPtr ptr = IntPtr.Add(srcaddress, offsetClassName);
                    IntPtr ptr2 = Marshal.ReadIntPtr(ptr);
                    NativeBstrMarshaler.GetInstance(null).CleanUpNativeData(ptr2);
                    // Zeroing the slot means no record keeps the address of a released BSTR when
                    // the array itself is freed below.
                    Marshal.WriteIntPtr(ptr, IntPtr.Zero);

                    srcaddress = IntPtr.Add(srcaddress, count2);

                }
            }
            finally
            {
                // A non-zero pointer means SafeArrayAccessData locked the data; the finally drops
                // that lock even if releasing a BSTR throws, and it does so before the array is
                // freed.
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
            
            // Null, or any object that is not a DOCCLASSIFICATIONINFO array, is marshaled as a
            // null pointer.
            DOCCLASSIFICATIONINFO[] infos = ManagedObj as DOCCLASSIFICATIONINFO[];
            if (infos == null)
                return IntPtr.Zero;

            NativeDOCCLASSIFICATIONINFO[] nativeInfos = new NativeDOCCLASSIFICATIONINFO[infos.Length];
            int i = 0;

            foreach (DOCCLASSIFICATIONINFO info in infos)
            {
                nativeInfos[i].ClassName = NativeBstrMarshaler.GetInstance(null).MarshalManagedToNative(info.ClassName);
                nativeInfos[i].ConfidenceLevel = info.ConfidenceLevel;
                i++;
            }

            return NativeSafeArrayMarshaler.GetInstance(null).MarshalManagedToNative(nativeInfos);
        }
        [SecuritySafeCritical]
        public object MarshalNativeToManaged(IntPtr pNativeData)
        {
            // The result is null when the SAFEARRAY does not come back as an array of
            // NativeDOCCLASSIFICATIONINFO.
            NativeDOCCLASSIFICATIONINFO[] nativeInfos = NativeSafeArrayMarshaler.GetInstance(null).MarshalNativeToManaged(pNativeData) as NativeDOCCLASSIFICATIONINFO[];
            if (nativeInfos == null)
                return null;

            DOCCLASSIFICATIONINFO[] infos = new DOCCLASSIFICATIONINFO[nativeInfos.Length];
            int i = 0;
            foreach (NativeDOCCLASSIFICATIONINFO nativeInfo in nativeInfos)
            {
                infos[i].ClassName = NativeBstrMarshaler.GetInstance(null).MarshalNativeToManaged(nativeInfo.ClassName) as string;
                infos[i].ConfidenceLevel = nativeInfo.ConfidenceLevel;
                i++;
            }
            return infos;
        }
        [SecuritySafeCritical]
        public static ICustomMarshaler GetInstance(string cookie)
        {
            return Marshaler;
        }
    }
}
