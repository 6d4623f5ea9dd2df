/*
 * Native layout of one recognized-character record, copied field for field by
 * IPROCHARACTERArrayMarshaler. Guesses and Suggestions are pointers to nested SAFEARRAYs, and a
 * 16-bit VARIANT_BOOL backs the CertainWord property.
 */
using DormeTra.RendaVan.NativeMarshalers;
using System;
using System.Runtime.InteropServices;

namespace DormeTra.RendaVan
{
    [Guid("5DB72206-F009-49A8-8907-13F544010E28")]      //USER defined

    [StructLayout(LayoutKind.Sequential)]
    struct NativeIPROCHARACTER
    {
        public int left;
        public int top;
        public int Width;
        public int Height;
        public int Code;
        public int BaseLine;
        public int Confidence;
        public int FontSize;
        public int Font;

        public int Data;
        public int Language;
        public int Language2;
        public uint ForeColor;
        public uint BackColor;
        public int SpaceCount;
        public int SpaceType;

        public IntPtr Guesses;      //SafeArray (VT_I2)...

        public IntPtr Suggestions;  //SafeArray (VT_BSTR)..... 
        internal Int16 CertainWordInternal;

        public int padding;
        public bool CertainWord
        {
            // Only -1 counts as true, so 1 reads as false; the setter stores -1 or 0.
            get => CertainWordInternal == (Int16)(-1);
            set => CertainWordInternal = (Int16)((value) ? -1 : 0);
        }
    }
}
