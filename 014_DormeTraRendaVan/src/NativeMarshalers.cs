/*
 * Custom marshalers for hand-built vtables. Strings become BSTRs; arrays become SAFEARRAYs laid
 * out in CoTaskMem memory by this code; the Variant struct goes through the runtime's own VARIANT
 * conversion. The array marshaler uses the BSTR marshaler for string elements, and Variant.Clear
 * uses both to free what a VARIANT holds.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;

namespace DormeTra.RendaVan.NativeMarshalers
{
    /// <summary>
    /// Converts a string to and from a BSTR for the hand-built vtables. The receiver of a BSTR
    /// handed out owns it; CleanUpNativeData frees one.
    /// </summary>
    [SecuritySafeCritical]
    public class NativeBstrMarshaler : ICustomMarshaler
    {
        /// <summary>
        /// One shared instance: the marshaler holds no state, so GetInstance ignores the cookie.
        /// </summary>
        static readonly NativeBstrMarshaler marshaler = new NativeBstrMarshaler();

        public static ICustomMarshaler GetInstance(string cookie) { return marshaler; }
        public void CleanUpManagedData(object ManagedObj) { }
        public void CleanUpNativeData(IntPtr pNativeData)
        {
            if (pNativeData != IntPtr.Zero)
                Marshal.FreeBSTR(pNativeData);
        }
        public int GetNativeDataSize() { return -1; }
        public IntPtr MarshalManagedToNative(object ManagedObj)
        {
            // Anything other than a string, null included, becomes a zero pointer, which
            // MarshalNativeToManaged turns back into null.
            string s = ManagedObj as string;
            return s == null ? IntPtr.Zero : Marshal.StringToBSTR(s);
        }
        public object MarshalNativeToManaged(IntPtr pNativeData)
        {
            return pNativeData == IntPtr.Zero ? null : Marshal.PtrToStringBSTR(pNativeData);
        }
    }

    /// <summary>
    /// Converts arrays of short, int, string (any rank) and of structs to and from a SAFEARRAY,
    /// laid out here without oleaut32: the descriptor (cDims, fFeatures, cbElements, cLocks, pvData,
    /// bounds with the last dimension first) is preceded by the element VARTYPE at -4 and, for
    /// records, the struct's GUID at -Header, by which the struct type is found again. Elements run
    /// with the first index fastest.
    /// </summary>
    [SecuritySafeCritical]
    public class NativeSafeArrayMarshaler : ICustomMarshaler
    {
        const short FADF_HAVEIID = 0x40, FADF_HAVEVARTYPE = 0x80, FADF_BSTR = 0x100;
        const short VT_I2 = 2, VT_I4 = 3, VT_BSTR = 8, VT_RECORD = 36;
        /// <summary>
        /// Bytes kept in front of the descriptor: for records the 16-byte GUID starts at -24, and
        /// the VARTYPE is at -4.
        /// </summary>
        const int Header = 24;
        /// <summary>
        /// cDims, fFeatures, cbElements and cLocks take 12 bytes, and on 64-bit pvData is aligned
        /// to 16. The bounds follow pvData, 8 bytes per dimension (count, then lower bound).
        /// </summary>
        static readonly int offData = IntPtr.Size == 8 ? 16 : 12;
        static readonly int offBounds = offData + IntPtr.Size;
        static readonly NativeSafeArrayMarshaler marshaler = new NativeSafeArrayMarshaler();

        public static ICustomMarshaler GetInstance(string cookie) { return marshaler; }
        public void CleanUpManagedData(object ManagedObj) { }
        public int GetNativeDataSize() { return -1; }

        /// <summary>
        /// Multiplies the counts of all dimensions. Example: counts 3 and 2 give 6.
        /// </summary>
        public static int SafeArrayGetElemcount(IntPtr psa)
        {
            int count = 1;
            for (int d = 0; d < Marshal.ReadInt16(psa); d++)
                count *= Marshal.ReadInt32(psa, offBounds + 8 * d);
            return count;
        }
        public static int SafeArrayGetElemsize(IntPtr psa) { return Marshal.ReadInt32(psa, 4); }
        public static int SafeArrayAccessData(IntPtr psa, out IntPtr ppvData)
        {
            // Only the lock count at offset 8 changes, and 0 (S_OK) is always returned.
            Marshal.WriteInt32(psa, 8, Marshal.ReadInt32(psa, 8) + 1);
            ppvData = Marshal.ReadIntPtr(psa, offData);
            return 0;
        }
        public static int SafeArrayUnaccessData(IntPtr psa)
        {
            Marshal.WriteInt32(psa, 8, Marshal.ReadInt32(psa, 8) - 1);
            return 0;
        }

        public void CleanUpNativeData(IntPtr pNativeData)
        {
            if (pNativeData == IntPtr.Zero)
                return;
            IntPtr data = Marshal.ReadIntPtr(pNativeData, offData);
            // Each BSTR of a string array is freed first. Null strings are zero pointers, which
            // the BSTR marshaler skips.
            if ((Marshal.ReadInt16(pNativeData, 2) & FADF_BSTR) != 0)
                for (int i = 0; i < SafeArrayGetElemcount(pNativeData); i++)
                    NativeBstrMarshaler.GetInstance(null).CleanUpNativeData(Marshal.ReadIntPtr(data, i * IntPtr.Size));
            Marshal.FreeCoTaskMem(data);
            // The block was allocated Header bytes before the pointer handed out, so that earlier
            // address is the one freed.
            Marshal.FreeCoTaskMem(pNativeData - Header);
        }

        public IntPtr MarshalManagedToNative(object ManagedObj)
        {
            Array a = ManagedObj as Array;
            if (a == null)
                return IntPtr.Zero;
            Type t = a.GetType().GetElementType();
            // Any element type other than string, short or int is treated as a struct and sized
            // with Marshal.SizeOf.
            short vt = t == typeof(string) ? VT_BSTR : t == typeof(short) ? VT_I2 : t == typeof(int) ? VT_I4 : VT_RECORD;
            int size = vt == VT_BSTR ? IntPtr.Size : vt == VT_I2 ? 2 : vt == VT_I4 ? 4 : Marshal.SizeOf(t);
            int dims = a.Rank;
            // One block holds the header, the descriptor and the bounds. Example: a
            // two-dimensional array on 64-bit takes 24 + 24 + 16 = 64 bytes, and the pointer
            // returned lies 24 bytes in.
            IntPtr psa = Marshal.AllocCoTaskMem(Header + offBounds + 8 * dims) + Header;
            Marshal.WriteInt16(psa, 0, (short)dims);
            // FADF_BSTR marks string arrays, and CleanUpNativeData checks it before freeing the
            // elements.
            Marshal.WriteInt16(psa, 2, (short)(FADF_HAVEVARTYPE | (vt == VT_BSTR ? FADF_BSTR : vt == VT_RECORD ? FADF_HAVEIID : 0)));
            Marshal.WriteInt32(psa, 4, size);
            Marshal.WriteInt32(psa, 8, 0);
            Marshal.WriteInt32(psa, -4, vt);
            if (vt == VT_RECORD)
                Marshal.Copy(t.GUID.ToByteArray(), 0, psa - Header, 16);
            for (int d = 0; d < dims; d++)
            {
                // Bound d holds dimension Rank-1-d. Example: an int[2,3] writes 3 first, then 2.
                Marshal.WriteInt32(psa, offBounds + 8 * d, a.GetLength(dims - 1 - d));
                Marshal.WriteInt32(psa, offBounds + 8 * d + 4, a.GetLowerBound(dims - 1 - d));
            }
            // At least one byte is allocated, so an empty array still has a data block for
            // CleanUpNativeData to free.
            IntPtr data = Marshal.AllocCoTaskMem(Math.Max(1, a.Length * size));
            Marshal.WriteIntPtr(psa, offData, data);
            for (int n = 0; n < a.Length; n++)
            {
                object v = a.GetValue(Index(a, n));
                IntPtr p = data + n * size;
                // Each string gets its own BSTR, which stays owned by this SAFEARRAY until
                // CleanUpNativeData frees it.
                if (vt == VT_BSTR) Marshal.WriteIntPtr(p, NativeBstrMarshaler.GetInstance(null).MarshalManagedToNative(v));
                else if (vt == VT_I2) Marshal.WriteInt16(p, (short)v);
                else if (vt == VT_I4) Marshal.WriteInt32(p, (int)v);
                else Marshal.StructureToPtr(v, p, false);
            }
            return psa;
        }

        public object MarshalNativeToManaged(IntPtr pNativeData)
        {
            if (pNativeData == IntPtr.Zero)
                return null;
            // The VARTYPE is read from -4, where MarshalManagedToNative wrote it, so only arrays
            // laid out by this class can be read back.
            short vt = (short)Marshal.ReadInt32(pNativeData, -4);
            Type t = vt == VT_BSTR ? typeof(string) : vt == VT_I2 ? typeof(short) : vt == VT_I4 ? typeof(int) : null;
            if (vt == VT_RECORD)
            {
                byte[] guid = new byte[16];
                Marshal.Copy(pNativeData - Header, guid, 0, 16);
                // The struct type is found by its GUID among this assembly's non-enum value types.
                // With no match, or with an unknown VARTYPE, the method returns null.
                t = typeof(NativeSafeArrayMarshaler).Assembly.GetTypes().FirstOrDefault(x => x.IsValueType && !x.IsEnum && x.GUID == new Guid(guid));
            }
            if (t == null)
                return null;
            int dims = Marshal.ReadInt16(pNativeData);
            int[] lengths = new int[dims];
            for (int d = 0; d < dims; d++)
                lengths[dims - 1 - d] = Marshal.ReadInt32(pNativeData, offBounds + 8 * d);
            Array a = Array.CreateInstance(t, lengths);
            int size = SafeArrayGetElemsize(pNativeData);
            IntPtr data = Marshal.ReadIntPtr(pNativeData, offData);
            for (int n = 0; n < a.Length; n++)
            {
                IntPtr p = data + n * size;
                a.SetValue(vt == VT_BSTR ? NativeBstrMarshaler.GetInstance(null).MarshalNativeToManaged(Marshal.ReadIntPtr(p))
                    : vt == VT_I2 ? Marshal.ReadInt16(p) : vt == VT_I4 ? (object)Marshal.ReadInt32(p) : Marshal.PtrToStructure(p, t), Index(a, n));
            }
            return a;
        }

        /// <summary>
        /// Turns a flat position into indices, with the first index varying fastest. Example: for
        /// lengths 2 and 3, n = 4 gives {0, 2} and n = 1 gives {1, 0}, each plus its lower bound.
        /// </summary>
        static int[] Index(Array a, int n)
        {
            int[] index = new int[a.Rank];
            for (int d = 0; d < a.Rank; d++)
            {
                index[d] = a.GetLowerBound(d) + n % a.GetLength(d);
                n /= a.GetLength(d);
            }
            return index;
        }
    }

    /// <summary>
    /// A VARIANT as the native records hold it (16 bytes, 24 on 64-bit).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Variant
    {
        const short VT_UNKNOWN = 13, VT_DISPATCH = 9, VT_BSTR = 8, VT_ARRAY = 0x2000;
        /// <summary>
        /// vt and three reserved shorts take 8 bytes, followed by two pointer-sized fields: 16
        /// bytes on 32-bit, 24 on 64-bit.
        /// </summary>
        public short vt;
        short wReserved1, wReserved2, wReserved3;
        IntPtr data, data2;

        public static Variant ToVariant(object value)
        {
            // Only the temporary block is freed, so whatever the runtime allocated for the VARIANT
            // now belongs to the returned struct.
            IntPtr p = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(Variant)));
            try
            {
                Marshal.GetNativeVariantForObject(value, p);
                return (Variant)Marshal.PtrToStructure(p, typeof(Variant));
            }
            finally { Marshal.FreeCoTaskMem(p); }
        }

        public object ToObject()
        {
            IntPtr p = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(Variant)));
            try
            {
                // The copy in the temporary block is read but not cleared, so this struct still
                // owns its data afterwards.
                Marshal.StructureToPtr(this, p, false);
                return Marshal.GetObjectForNativeVariant(p);
            }
            finally { Marshal.FreeCoTaskMem(p); }
        }

        /// <summary>
        /// Frees what the VARIANT at pVariant owns and leaves it VT_EMPTY.
        /// </summary>
        public static void Clear(IntPtr pVariant)
        {
            short type = Marshal.ReadInt16(pVariant);
            IntPtr value = Marshal.ReadIntPtr(pVariant, 8);
            // Arrays are freed by NativeSafeArrayMarshaler, which expects its own layout with the
            // header in front. Interface pointers are released once.
            if ((type & VT_ARRAY) != 0) NativeSafeArrayMarshaler.GetInstance(null).CleanUpNativeData(value);
            else if (type == VT_BSTR) NativeBstrMarshaler.GetInstance(null).CleanUpNativeData(value);
            else if ((type == VT_UNKNOWN || type == VT_DISPATCH) && value != IntPtr.Zero) Marshal.Release(value);
            // Writing 0 makes the VARIANT VT_EMPTY; the value field keeps its old contents.
            Marshal.WriteInt16(pVariant, 0);
        }
    }
}
