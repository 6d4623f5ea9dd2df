/*
 * Declares four COM interfaces that let managed code call an unmanaged component's zone and
 * dictionary objects through the runtime's COM interop; no managed code runs behind any member.
 * IUserZones is a collection that hands out IUserZone objects by index, by integer ID or by
 * enumeration, and also acts on the whole set. IVerticalDictionaries hands out IVerticalDictionary
 * objects by a VARIANT key. All four expose Engine and Document getters, and any state lives in
 * the COM objects rather than in managed fields.
 */
namespace DormeTra.RendaVan
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;

    /// <summary>
    /// Dual interface, so early-bound calls go through vtable slots taken from the order members
    /// are declared here, while late-bound callers use the DispIds; inserting or reordering members
    /// shifts every later slot even when DispIds stay unchanged.
    /// </summary>
    [ComImport]
    [Guid("3CD90524-8980-473E-892F-3D3A35D87FBE")]
    [TypeLibType(0x10c0)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    internal interface IUserZones
    {
        /// <summary>
        /// DispId 0 is the standard COM default member, so late-bound clients reach this indexer
        /// without naming it; the int Index is passed straight to the component unchecked.
        /// </summary>
        [DispId(0)]
        IUserZone this[[In] int Index]
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        [DispId(100)]
        IEngine Engine
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        /// <summary>
        /// DispId -4 is the standard new-enum id; the custom marshaler wraps the component's
        /// IEnumVARIANT as a non-generic IEnumerator so foreach works, and each Current comes back
        /// as object.
        /// </summary>
        [DispId(-4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(EnumeratorToEnumVariantMarshaler))]
        IEnumerator GetEnumerator();
        /// <summary>
        /// VariantBool converts the component's 16-bit VARIANT_BOOL result (0 false, nonzero true)
        /// to bool.
        /// </summary>
        [DispId(104)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool RestoreUserZones();
        /// <summary>
        /// Both parameters are optional for C# callers: omitting them sends (ZONETYPE)0 and -1;
        /// what those values select is decided by the component.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(105)]
        IUserZone Add([In][Optional][DefaultParameterValue((ZONETYPE)0)] ZONETYPE Type, [In][Optional][DefaultParameterValue(-1)] int Index);
        /// <summary>
        /// The argument is marshaled as a VARIANT, so any object type the component accepts can be
        /// passed; a type it rejects surfaces as a COM error.
        /// </summary>
        [DispId(106)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Remove([In][MarshalAs(UnmanagedType.Struct)] object Item);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(107)]
        void RemoveAll();
        /// <summary>
        /// The IPROPOINT is passed by address with In, so it is treated as input only; ScaleZones
        /// below takes its float by value.
        /// </summary>
        [DispId(108)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ShiftZones([In] ref IPROPOINT Shift);
        [DispId(109)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ScaleZones([In] float Percent);
        [DispId(110)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IUserZone ItemByUniqueID([In] int ID);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(111)]
        void SelectAll();
        [DispId(112)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DeselectAll();
        /// <summary>
        /// Count sits after the methods yet has DispId 102; its vtable slot follows this
        /// declaration position, not the DispId.
        /// </summary>
        [DispId(102)]
        int Count
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        [DispId(101)]
        IDocument Document
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        /// <summary>
        /// FileName travels as a BSTR; ToFile defaults to false when omitted and is sent as
        /// VARIANT_BOOL.
        /// </summary>
        [DispId(103)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SaveTemplate([In][MarshalAs(UnmanagedType.BStr)] string FileName, [In][Optional][DefaultParameterValue(false)][MarshalAs(UnmanagedType.VariantBool)] bool ToFile);
    }

    /// <summary>
    /// Second dual collection, keyed by VARIANT rather than int; the same rule about member order
    /// and vtable slots applies.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(0x10c0)]
    [Guid("4B2F67EB-A0AC-435A-86AC-11D4EB7F6AC8")]
    internal interface IVerticalDictionaries
    {
        /// <summary>
        /// Same enumeration contract as on IUserZones: the marshaler adapts the component's
        /// IEnumVARIANT, and items arrive as object.
        /// </summary>
        [DispId(-4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(EnumeratorToEnumVariantMarshaler))]
        IEnumerator GetEnumerator();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(50)]
        void EnableAll();
        [DispId(51)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DisableAll();
        /// <summary>
        /// Default member whose key is marshaled as a VARIANT, so callers can pass whatever key
        /// type the component accepts; a missing key is reported by the component, not checked
        /// here.
        /// </summary>
        [DispId(0)]
        IVerticalDictionary this[[In][MarshalAs(UnmanagedType.Struct)] object Item]
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        /// <summary>
        /// Count, Engine and Document are read-only here; no member of this interface adds or
        /// removes dictionaries, only EnableAll and DisableAll change them in bulk.
        /// </summary>
        [DispId(1)]
        int Count
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        [DispId(2)]
        IEngine Engine
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        [DispId(3)]
        IDocument Document
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
    }

    /// <summary>
    /// Element type returned by IVerticalDictionaries; all its members are getters except Enabled.
    /// </summary>
    [ComImport]
    [TypeLibType(0x10c0)]
    [Guid("AFDE4158-AA9B-4E65-99DD-9CFB04AF13CD")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    internal interface IVerticalDictionary
    {
        [DispId(1)]
        LANGUAGES Language
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        /// <summary>
        /// Returned as a BSTR and converted to a managed string on each read.
        /// </summary>
        [DispId(2)]
        string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        /// <summary>
        /// The only writable property on this interface; both directions marshal as VARIANT_BOOL.
        /// </summary>
        [DispId(3)]
        bool Enabled
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In][param: MarshalAs(UnmanagedType.VariantBool)]
            set;
        }
        [DispId(4)]
        IEngine Engine
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        [DispId(5)]
        IDocument Document
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        /// <summary>
        /// Read-only int alongside the string Name; the two are separate getters with separate
        /// DispIds.
        /// </summary>
        [DispId(6)]
        int NameID
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
    }

    /// <summary>
    /// Element type returned by IUserZones; DispIds run 100 to 131 in declaration order, so new
    /// members belong at the end to keep vtable slots stable.
    /// </summary>
    [ComImport]
    [Guid("57D81EC6-9D51-4046-9647-25591033BFFC")]
    [TypeLibType(0x10c0)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    internal interface IUserZone
    {
        [DispId(100)]
        IEngine Engine
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        [DispId(101)]
        IDocument Document
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        /// <summary>
        /// Rect and Point are methods taking an index, not indexers; RectCount and PointCount give
        /// the counts to iterate against, and range checking is left to the component.
        /// </summary>
        [DispId(102)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IPRORECT Rect([In] int Index);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(103)]
        IPROPOINT Point([In] int Index);
        [DispId(104)]
        ITableCells TableCells
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        /// <summary>
        /// AddRect and SubRect each take an IPRORECT by address marked In, so the caller's struct
        /// is treated as input only.
        /// </summary>
        [DispId(105)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AddRect([In] ref IPRORECT Rect);
        [DispId(106)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SubRect([In] ref IPRORECT Rect);
        [DispId(107)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Shift([In] ref IPROPOINT Shift);
        /// <summary>
        /// Percent is a 32-bit float passed by value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(108)]
        void Scale([In] float Percent);
        [DispId(109)]
        int RectCount
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        [DispId(110)]
        int PointCount
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        /// <summary>
        /// Type, BoundingRect, Module, ZoneFillingMethod and Filter are read-write; their setters
        /// carry In so values only flow to the component.
        /// </summary>
        [DispId(111)]
        ZONETYPE Type
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        /// <summary>
        /// BoundingRect is returned and assigned as a whole IPRORECT struct; changing a field on
        /// the returned copy does not reach the component until it is assigned back.
        /// </summary>
        [DispId(112)]
        IPRORECT BoundingRect
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        [DispId(113)]
        RECOGNITIONMODULE Module
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        [DispId(114)]
        FILLINGMETHOD ZoneFillingMethod
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        [DispId(115)]
        CHR_FILTER Filter
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        /// <summary>
        /// String properties travel as BSTRs in both directions; an empty managed string and null
        /// may marshal differently.
        /// </summary>
        [DispId(116)]
        string UserDictSection
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: MarshalAs(UnmanagedType.BStr), In]
            set;
        }
        /// <summary>
        /// This and the following bool properties each marshal as VARIANT_BOOL both ways, matching
        /// the two-byte boolean the dual interface expects.
        /// </summary>
        [DispId(117)]
        bool IgnoreCase
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: MarshalAs(UnmanagedType.VariantBool), In]
            set;
        }
        [DispId(118)]
        bool DisableUserDict
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: MarshalAs(UnmanagedType.VariantBool), In]
            set;
        }
        [DispId(119)]
        bool DisableVerticalDict
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: MarshalAs(UnmanagedType.VariantBool), In]
            set;
        }
        [DispId(120)]
        bool DisableSpellLangDict
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: MarshalAs(UnmanagedType.VariantBool), In]
            set;
        }
        [DispId(121)]
        bool DisableCorrection
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: MarshalAs(UnmanagedType.VariantBool), In]
            set;
        }
        [DispId(122)]
        bool DisableUserCheck
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: MarshalAs(UnmanagedType.VariantBool), In]
            set;
        }
        [DispId(123)]
        bool IgnoreWhiteSpace
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: MarshalAs(UnmanagedType.VariantBool), In]
            set;
        }
        [DispId(124)]
        bool CheckFullLines
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: MarshalAs(UnmanagedType.VariantBool), In]
            set;
        }
        [DispId(125)]
        bool IncludePunctuation
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: MarshalAs(UnmanagedType.VariantBool), In]
            set;
        }
        [DispId(126)]
        bool CorrectProperNames
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: MarshalAs(UnmanagedType.VariantBool), In]
            set;
        }
        [DispId(127)]
        string FormFieldName
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: MarshalAs(UnmanagedType.BStr), In]
            set;
        }
        /// <summary>
        /// UniqueID has only a getter, unlike the neighbouring flags.
        /// </summary>
        [DispId(128)]
        int UniqueID
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        /// <summary>
        /// Selected is read-write per zone and marshals as VARIANT_BOOL like the flags above.
        /// </summary>
        [DispId(129)]
        bool Selected
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: MarshalAs(UnmanagedType.VariantBool), In]
            set;
        }
        /// <summary>
        /// The array is marshaled as a SAFEARRAY of 32-bit integers, so each BAR_TYPE element
        /// travels as its numeric value; this relies on BAR_TYPE fitting in 32 bits.
        /// </summary>
        [DispId(130)]
        BAR_TYPE[] BarTypes
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4), In]
            set;
        }
        /// <summary>
        /// Last declared member, so it occupies the final vtable slot of IUserZone.
        /// </summary>
        [DispId(131)]
        bool BarBinaryMode
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: MarshalAs(UnmanagedType.VariantBool), In]
            set;
        }
    }
}
