using DormeTra.RendaVan.NativeMarshalers;
using System;
using System.Runtime.InteropServices;

namespace DormeTra.RendaVan
{
    // Native forms of the records that the array marshalers (DCATTRIBUTE, DCNGRAM, DCMETAWORD,
    // DOCCLASSIFICATIONINFO, WFPARAMETER) put into a SAFEARRAY: strings as BSTR pointers, string
    // arrays as SAFEARRAY pointers, values as VARIANTs.

    [StructLayout(LayoutKind.Sequential)]
    struct NativeDCATTRIBUTE
    {
        public IntPtr Key;
        public IntPtr Value;
    }

    [StructLayout(LayoutKind.Sequential)]
    struct NativeDCNGRAM
    {
        public IntPtr Words;
        public IntPtr Value;
        public DCNGRAMWEIGHTS Weight;
        public int left;
        public int top;
        public int right;
        public int bottom;
        public int driftCX;
        public int driftCY;
        public int groupID;
    }

    [StructLayout(LayoutKind.Sequential)]
    struct NativeDCMETAWORD
    {
        public IntPtr Value;
        public IntPtr Pattern;
    }

    [StructLayout(LayoutKind.Sequential)]
    struct NativeDOCCLASSIFICATIONINFO
    {
        public IntPtr ClassName;
        public int ConfidenceLevel;
    }

    [StructLayout(LayoutKind.Sequential)]
    struct NativeWFPARAMETER
    {
        public IntPtr Name;
        public Variant Value;
    }
}
