/*
 * Native layout of a text-search context: page and position, 256 IPRORECT boxes stored inline, a
 * text span, and a 16-bit VARIANT_BOOL that backs the Fuzzy property.
 */
using DormeTra.RendaVan.NativeMarshalers;
using System;
using System.Runtime.InteropServices;

namespace DormeTra.RendaVan
{
    [Guid("D284F6C4-2AB9-4F72-A028-CA72FDC738F7")]

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct FINDTEXTCONTEXT
    {
        public int Page;
        public int Position; //colChMax = 256;
        public int ValidLetters;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public IPRORECT[] Boxes;

        public int TextStart;
        public int TextLen;
        internal Int16 FuzzyInternal;
        /// <summary>
        /// Only -1 reads as true, so 0 or a stray value such as 1 gives false; the setter writes
        /// only -1 or 0.
        /// </summary>
        public bool Fuzzy { get => FuzzyInternal == new Int16(-1); set => FuzzyInternal = (Int16)((value) ? -1 : 0); }
        //VARIANT_BOOL (VT:BOOL, int16).. https://stackoverflow.com/questions/8161372/marshalling-a-variant-bool-a-k-a-bool-as-vt-bool
     }
}
