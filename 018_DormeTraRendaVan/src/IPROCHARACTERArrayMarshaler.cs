/*
 * Converts between managed IPROCHARACTER arrays and native SAFEARRAYs of NativeIPROCHARACTER
 * records. On the way out, the scalar fields are copied one by one, and the Guesses and
 * Suggestions arrays each become their own nested SAFEARRAY, whose pointer is stored in the
 * record; the way in reverses this, expecting Int16 guesses and string suggestions. Because each
 * record only points at its nested arrays, CleanUpNativeData frees those per record before
 * releasing the outer array.
 */
using DormeTra.RendaVan.NativeMarshalers;
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace DormeTra.RendaVan
{
    [SecuritySafeCritical]
    class IPROCHARACTERArrayMarshaler : ICustomMarshaler
    {
        internal static ICustomMarshaler Marshaler = new IPROCHARACTERArrayMarshaler();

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
            // With sequential layout, sixteen 4-byte fields fill 64 bytes, so Guesses sits at
            // offset 64; Suggestions follows at 72 with 8-byte pointers or at 68 with 4-byte ones.
            int offsetGuesses = Marshal.OffsetOf(typeof(NativeIPROCHARACTER),"Guesses").ToInt32();
            int offsetSuggestions = Marshal.OffsetOf(typeof(NativeIPROCHARACTER), "Suggestions").ToInt32();
            try
            {
                for (int i = 0; i < count; i++)
                {

                    IntPtr ptr = IntPtr.Add(srcaddress, offsetGuesses);
                    IntPtr ptr2 = Marshal.ReadIntPtr(ptr);
                    // Releases the guesses SAFEARRAY this record owns, then zeroes the slot so the
                    // record holds no address of freed memory.
                    NativeSafeArrayMarshaler.GetInstance(null).CleanUpNativeData(ptr2);
                    Marshal.WriteIntPtr(ptr, IntPtr.Zero);

                    ptr = IntPtr.Add(srcaddress, offsetSuggestions);
                    ptr2 = Marshal.ReadIntPtr(ptr);
                    NativeSafeArrayMarshaler.GetInstance(null).CleanUpNativeData(ptr2);
                    Marshal.WriteIntPtr(ptr, IntPtr.Zero);

                    // Steps by the native element size; with 8-byte pointers a record is 88 bytes,
                    // since the pointers end at 80, the 2-byte flag follows, and padding is
                    // aligned to 84.
                    srcaddress = IntPtr.Add(srcaddress, count2);

                }
            }
            finally
            {
                // The lock is dropped in finally so that a throwing nested release still unlocks
                // the data before anything else happens.
                if (srcaddress != IntPtr.Zero)
                    NativeSafeArrayMarshaler.SafeArrayUnaccessData(pNativeData);
            }
            // The outer array is released last, after its nested arrays and its data lock.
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

            // Null, or any object that is not an IPROCHARACTER array, gives a null native pointer.
            IPROCHARACTER[] sams = ManagedObj as IPROCHARACTER[];
            if (sams == null)
                return IntPtr.Zero;

            NativeIPROCHARACTER[] nativeSams = new NativeIPROCHARACTER[sams.Length];
            int i = 0;

            foreach (IPROCHARACTER sam in sams)
            {
                // The fields are copied one by one because the two structs differ in Guesses and
                // Suggestions, which are managed arrays here and native pointers there.
                nativeSams[i].left = sam.left;
                nativeSams[i].top = sam.top;
                nativeSams[i].Width = sam.Width;
                nativeSams[i].Height = sam.Height;
                nativeSams[i].Code = sam.Code;
                nativeSams[i].BaseLine = sam.BaseLine;
                nativeSams[i].Confidence = sam.Confidence;
                nativeSams[i].FontSize = sam.FontSize;
                nativeSams[i].Font = sam.Font;
                nativeSams[i].Data = sam.Data;
                nativeSams[i].Language = sam.Language;
                nativeSams[i].Language2 = sam.Language2;
                nativeSams[i].ForeColor = sam.ForeColor;
                nativeSams[i].BackColor = sam.BackColor;
                nativeSams[i].SpaceCount = sam.SpaceCount;
                nativeSams[i].SpaceType = sam.SpaceType;
                // Each record gets its own new SAFEARRAY for Guesses and one for Suggestions;
                // CleanUpNativeData later finds them through their field offsets.
                nativeSams[i].Guesses = NativeSafeArrayMarshaler.GetInstance(null).MarshalManagedToNative(sam.Guesses);
                nativeSams[i].Suggestions = NativeSafeArrayMarshaler.GetInstance(null).MarshalManagedToNative(sam.Suggestions);
                nativeSams[i].CertainWord = sam.CertainWord;
                nativeSams[i].padding = sam.padding;
                i++;
            }

            return NativeSafeArrayMarshaler.GetInstance(null).MarshalManagedToNative(nativeSams);
        }
        [SecuritySafeCritical]
        public object MarshalNativeToManaged(IntPtr pNativeData)
        {
            // The result is null when the native data does not come back as a NativeIPROCHARACTER
            // array.
            NativeIPROCHARACTER[] nativeSams = NativeSafeArrayMarshaler.GetInstance(null).MarshalNativeToManaged(pNativeData) as NativeIPROCHARACTER[];
            if (nativeSams == null)
                return null;

            IPROCHARACTER[] sams = new IPROCHARACTER[nativeSams.Length];
            int i = 0;
            foreach (NativeIPROCHARACTER nativeSam in nativeSams)
            {
                sams[i].left = nativeSam.left;
                sams[i].top = nativeSam.top;
                sams[i].Width = nativeSam.Width;
                sams[i].Height = nativeSam.Height;
                sams[i].Code = nativeSam.Code;
                sams[i].BaseLine = nativeSam.BaseLine;
                sams[i].Confidence = nativeSam.Confidence;
                sams[i].FontSize = nativeSam.FontSize;
                sams[i].Font = nativeSam.Font;
                sams[i].Data = nativeSam.Data;
                sams[i].Language = nativeSam.Language;
                sams[i].Language2 = nativeSam.Language2;
                sams[i].ForeColor = nativeSam.ForeColor;
                sams[i].BackColor = nativeSam.BackColor;
                sams[i].SpaceCount = nativeSam.SpaceCount;
                sams[i].SpaceType = nativeSam.SpaceType;
                // A nested array of another element type makes the as-cast leave this field null
                // instead of throwing.
                sams[i].Guesses = NativeSafeArrayMarshaler.GetInstance(null).MarshalNativeToManaged(nativeSam.Guesses) as Int16[];
                sams[i].Suggestions = NativeSafeArrayMarshaler.GetInstance(null).MarshalNativeToManaged(nativeSam.Suggestions) as string[];
                sams[i].CertainWord = nativeSam.CertainWord;
                sams[i].padding = nativeSam.padding;
                i++;
            }
            return sams;
        }
        [SecuritySafeCritical]
        public static ICustomMarshaler GetInstance(string cookie)
        {
            // The cookie is ignored, and every caller gets the single instance held in the static
            // field.
            return Marshaler;
        }
    }
}
