/*
 * Declares managed views of COM interfaces from a type library so .NET code can call a native
 * recognition and scanning component without writing its own marshaling. The two collection
 * interfaces expose their items through an indexer, a Count and a COM enumerator, and the language
 * collection can also toggle all of its items or test arrays of characters. IScanner holds the
 * device settings, most as a property listing what is available next to one holding the current
 * choice, plus calls that initialize, size, load and scan. The two events interfaces declare the
 * callbacks raised on language changes and on scan start-up, progress and completion.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Collections;

namespace DormeTra.RendaVan
{
    // Interfaces
    [ComImport]
    [Guid("F01D84FE-E600-4B8A-B7D8-5C4B73476710")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(0x10c0)]
    internal interface IRecognitionLanguages
    {
        /// <summary>
        /// DispId -4 is the standard COM enumeration slot; the custom marshaler wraps the returned
        /// IEnumVARIANT in an IEnumerator, which is what lets a foreach loop walk the collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        IEnumerator GetEnumerator();

        /// <summary>
        /// DispId 0 makes this indexer the default member of the dual interface, so late-bound
        /// clients reach it without naming it; the parameter name is kept as the type library gives
        /// it.
        /// </summary>
        IRecognitionLanguage this[[In] int __unnamed000]
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            get;
        }

        int Count
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1)]
            get;
        }

        IEngine Engine
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(2)]
            get;
        }

        IDocument Document
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(3)]
            get;
        }

        /// <summary>
        /// DispIds 50 and 51 sit out of sequence with the properties above, but for a dual
        /// interface the declaration order, not the DispId, fixes the vtable slot, so these members
        /// must not be moved or sorted.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(50)]
        void DisableAll();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(51)]
        void EnableAll();

        /// <summary>
        /// Characters travels as a SAFEARRAY of VT_UI2, which maps to ushort[], and the answer
        /// comes back as a SAFEARRAY of VT_BOOL converted to bool[]; what each element means is
        /// decided by the COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BOOL)]
        bool[] SupportedCharacters([In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UI2)] ushort[] Characters);

        /// <summary>
        /// Same marshaling as SupportedCharacters, with the same ushort[] input and bool[] output.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BOOL)]
        bool[] EnabledCharacters([In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UI2)] ushort[] Characters);
    }

    /// <summary>
    /// Declared IUnknown-only, so calls bind purely by vtable position and the DispId attributes
    /// play no part in dispatch.
    /// </summary>
    [ComImport]
    [Guid("041EF5EE-376A-4620-A0BC-316B0BAE7410")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeLibType(0x100)]
    internal interface IRecognitionLanguagesEvents
    {
        /// <summary>
        /// Enabled is marshaled as a VARIANT_BOOL, the 16-bit COM boolean, rather than a 4-byte
        /// Win32 BOOL, so the attribute must stay for the value to read correctly.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(100)]
        void FireLanguageChanged([In] LANGUAGES Language, [In, MarshalAs(UnmanagedType.VariantBool)] bool Enabled);
    }

    /// <summary>
    /// Read-only record of one line, with integer start and end points, a width and an orientation
    /// flag; nothing here can be set from managed code.
    /// </summary>
    [ComImport]
    [Guid("BB254052-CC8B-4004-8076-AD7BC74659B3")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(0x10c0)]
    internal interface IRemovedLine
    {
        int StartX
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1)]
            get;
        }

        int StartY
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(2)]
            get;
        }

        int EndX
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(3)]
            get;
        }

        int EndY
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(4)]
            get;
        }

        int Width
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(5)]
            get;
        }

        /// <summary>
        /// The VariantBool return attribute converts the COM VARIANT_BOOL into a .NET bool.
        /// </summary>
        bool Vertical
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(6)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
        }
    }

    /// <summary>
    /// Follows the same collection pattern as IRecognitionLanguages: a DISPID_NEWENUM enumerator, a
    /// default indexer and a Count, all read-only.
    /// </summary>
    [ComImport]
    [Guid("88E877B3-1A45-4401-BAD6-A831C238BC76")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(0x10c0)]
    internal interface IRemovedLines
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        IEnumerator GetEnumerator();

        IRemovedLine this[[In] int __unnamed000]
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            get;
        }

        int Count
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1)]
            get;
        }
    }

    /// <summary>
    /// Settings mostly come in pairs: an Available property reporting what the device offers and a
    /// read-write property holding the current choice, such as AvailablePaperSources beside
    /// PaperSource.
    /// </summary>
    [ComImport]
    [Guid("E5E48117-2877-4BC9-AD74-025DE7E94BB4")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(0x10c0)]
    internal interface IScanner
    {
        string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        string Version
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(2)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        bool Initialized
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(3)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
        }

        bool Scanning
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(4)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
        }

        RSDST AvailableUIModes
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(5)]
            get;
        }

        RSDPS AvailablePaperSources
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(6)]
            get;
        }

        /// <summary>
        /// Getter and setter share DispId 7, which is how COM pairs a propget with a propput; the
        /// same holds for every read-write property in this interface.
        /// </summary>
        RSDPS PaperSource
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(7)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(7)]
            [param: In]
            set;
        }

        RSDPS AvailableADFModes
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(8)]
            get;
        }

        RSDPS ADFMode
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(9)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(9)]
            [param: In]
            set;
        }

        RSDDX AvailableDuplexModes
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(10)]
            get;
        }

        RSDDX DuplexMode
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(11)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(11)]
            [param: In]
            set;
        }

        RSDRS AvailableResolutions
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(12)]
            get;
        }

        /// <summary>
        /// The current resolution is a plain int, while the choices are reported through the RSDRS
        /// type, so a value taken from AvailableResolutions is not assigned here directly.
        /// </summary>
        int Resolution
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(13)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(13)]
            [param: In]
            set;
        }

        RSDOR AvailableOrientations
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(14)]
            get;
        }

        RSDOR Orientation
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(15)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(15)]
            [param: In]
            set;
        }

        bool AvailableAutoBrightness
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(16)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
        }

        int BrightnessMax
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(17)]
            get;
        }

        int BrightnessDefault
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(18)]
            get;
        }

        /// <summary>
        /// Percent is optional and defaults to false, so GetBrightness() and GetBrightness(false)
        /// make the same call; GetContrast follows the same rule.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(19)]
        int GetBrightness([In, Optional, MarshalAs(UnmanagedType.VariantBool), DefaultParameterValue(false)] bool Percent);

        /// <summary>
        /// Unlike the getter, the setter requires Percent, so the caller always states which scale
        /// the Brightness value uses.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(20)]
        void SetBrightness([In, MarshalAs(UnmanagedType.VariantBool)] bool Percent, [In] int Brightness);

        int ContrastMax
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(21)]
            get;
        }

        int ContrastDefault
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(22)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(23)]
        int GetContrast([In, Optional, MarshalAs(UnmanagedType.VariantBool), DefaultParameterValue(false)] bool Percent);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(24)]
        void SetContrast([In, MarshalAs(UnmanagedType.VariantBool)] bool Percent, [In] int Contrast);

        RSDII AvailableColorModes
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(25)]
            get;
        }

        RSDII ColorMode
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(26)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(26)]
            [param: In]
            set;
        }

        RSDLC AvailableDropouts
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(27)]
            get;
        }

        RSDLC Dropout
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(28)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(28)]
            [param: In]
            set;
        }

        RSDAS ADFStatus
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(29)]
            get;
        }

        IEngine Engine
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(30)]
            get;
        }

        /// <summary>
        /// Asynchronously is required; FileName is optional, and C# fills in the declared default
        /// when it is left out.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(50)]
        void Init([In, MarshalAs(UnmanagedType.VariantBool)] bool Asynchronously, [In, Optional, MarshalAs(UnmanagedType.BStr), DefaultParameterValue("")] string FileName);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(51)]
        void SetDefaults();

        /// <summary>
        /// SaveSettings carries DispId 53 yet is declared before LoadSettings with DispId 52; this
        /// declaration order must be kept, because for a dual interface it sets the vtable slots.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(53)]
        void SaveSettings([In, MarshalAs(UnmanagedType.BStr)] string FileName);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(52)]
        void LoadSettings([In, MarshalAs(UnmanagedType.BStr)] string FileName);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(54)]
        void ResetScanner();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(55)]
        void ReserveScanner();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(56)]
        void ReleaseScanner();

        /// <summary>
        /// Returns the mode and writes the Keep flag through an out VARIANT_BOOL, mirroring the
        /// optional Keep argument of SetUIMode.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(57)]
        RSDST GetUIMode([MarshalAs(UnmanagedType.VariantBool)] out bool Keep);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(58)]
        void SetUIMode([In] RSDST UIMode, [In, Optional, MarshalAs(UnmanagedType.VariantBool), DefaultParameterValue(false)] bool Keep);

        /// <summary>
        /// Each of the Get*Size methods reports through two out ints that the COM object fills, so
        /// callers pass variables rather than reading a return value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(59)]
        void GetScannerSize(out int Width, out int Height);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(60)]
        void GetFlatbedSize(out int Width, out int Height);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(61)]
        void GetADFSize(out int Width, out int Height);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(62)]
        void GetTransparencySize(out int Width, out int Height);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(63)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool IsPaperSizeSupported([In] RSDPP PaperSize, [In, MarshalAs(UnmanagedType.VariantBool)] bool Portrait, [In] RSDPS PaperSource);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(64)]
        void SetPaperSize([In] int Width, [In] int Height);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(65)]
        void GetPaperSize(out int Width, out int Height);

        /// <summary>
        /// Takes the area as a left and top origin plus a width and height, matching the four out
        /// values of GetScanArea.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(66)]
        void SetScanArea([In] int left, [In] int top, [In] int Width, [In] int Height);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(67)]
        void GetScanArea(out int left, out int top, out int Width, out int Height);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(68)]
        void PreloadADF();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(69)]
        void UnloadADF();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(70)]
        void ReloadADF();

        /// <summary>
        /// Format selects the file format for FileName; Append is optional and defaults to false.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(72)]
        void ScanPages([In, MarshalAs(UnmanagedType.BStr)] string FileName, [In] IMF_FORMAT Format, [In, MarshalAs(UnmanagedType.VariantBool)] bool Asynchronously, [In, Optional, MarshalAs(UnmanagedType.VariantBool), DefaultParameterValue(false)] bool Append);

        bool PaperSizeAdjustable
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(74)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
        }

        bool MarginsAdjustable
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(75)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(76)]
        void GetStandardPaperSize([In] RSDPP PaperSize, out int Width, out int Height);

        /// <summary>
        /// CloneAt (DispId 79) is declared ahead of CopyTo (77) and CopyFrom (78); as elsewhere,
        /// the declaration order follows the vtable, so the members stay as listed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(79)]
        IScanner CloneAt([In] ISettingManager SettingManager);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(77)]
        void CopyTo([In] ISettingManager SettingManager);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(78)]
        void CopyFrom([In] ISettingManager SettingManager);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(80)]
        void Select();

        bool Selected
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(81)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
        }

        /// <summary>
        /// The result is a SAFEARRAY of VT_RECORD, so RSDSUPPORTEDPAPER must keep the same field
        /// layout as the record in the type library for the array to unmarshal.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(82)]
        [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_RECORD)]
        RSDSUPPORTEDPAPER[] SupportedPapers([In] RSDPS PaperSource);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(83)]
        void Unselect();
    }

    /// <summary>
    /// Also IUnknown-only, so the four callbacks are matched by vtable order; each passes the
    /// IScanner that raised it so one handler can serve several scanners.
    /// </summary>
    [ComImport]
    [Guid("C2FED40F-4B71-40AB-80BA-521019D2B744")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeLibType(0x100)]
    internal interface IScannerEvents
    {
        /// <summary>
        /// ErrorCode is passed as a plain int, and its values are defined by the COM component.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        void FireScanInitFinished([In] IScanner Scanner, [In] int ErrorCode);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        void FireScanFinished([In] IScanner Scanner, [In] int ErrorCode);

        /// <summary>
        /// Continue is [In, Out] by ref, so whatever value the handler leaves in it is marshaled
        /// back to the object that raised the event.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        void FireScanContinue([In] IScanner Scanner, [In, Out, MarshalAs(UnmanagedType.VariantBool)] ref bool Continue);

        /// <summary>
        /// Carries a Percent value together with the same in-out Continue flag as FireScanContinue.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        void FireScanProgress([In] IScanner Scanner, [In] int Percent, [In, Out, MarshalAs(UnmanagedType.VariantBool)] ref bool Continue);
    }
}
