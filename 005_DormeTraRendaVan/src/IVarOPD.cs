/*
 * Declares small int-backed option enums and three imported COM interfaces. Each enum member is
 * numbered by position from 0 unless it has an explicit value, so reordering members changes the
 * numbers passed across. ComImport with InternalCall/Runtime bodies lets the runtime build the
 * call stubs, and early-bound calls use vtable slots in declaration order. IWFStepProgressEvents
 * derives from IUnknown only, while IWFSteps and IWFProcInfo are dual, so DispIds also serve
 * late-bound callers of those two.
 */
using System;

using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Collections;



namespace DormeTra.RendaVan
{
    #region ENUM DECLARATION

    #region Enum PROOFMODE

    [Guid("6580BA7D-1134-46C9-9784-14C7A69F3781")]
    public enum PROOFMODE
    {
        PROOFMODE_EDIT = 0,
        PROOFMODE_PROOFREAD
    }

    #endregion

    #region Enum NEWPAGEPOS

    [Guid("7AC32535-C206-4348-B085-340BF769DB0F")]
    public enum NEWPAGEPOS
    {
        NPP_AFTER_LAST,
        NPP_AFTER_CURRENT,
        NPP_BEFORE_CURRENT,
        NPP_BEFORE_FIRST,
        NPP_FIX_POS
    }

    #endregion

    #region Enum LINKTYPE

    [Guid("E28B6B66-54AF-470C-83BE-D67024D068BE")]
    public enum LINKTYPE
    {
        LINKTYPE_INPUT,
        LINKTYPE_OUTPUT
    }

    #endregion

    #region Enum IWFTYPE

    [Guid("866B5553-CA63-478E-AA57-2AA1317899AD")]
    public enum IWFTYPE
    {
        /// <summary>
        /// IWFT_SIZE is 20, the count of the types before it, so it can size arrays indexed by
        /// these values.
        /// </summary>
        IWFT_UNKNOWN,
        IWFT_LOADIMAGE,
        IWFT_SCANIMAGE,
        IWFT_LOADOPD,
        IWFT_SAVEOPD,
        IWFT_RECOGNIZE,
        IWFT_PROOF,
        IWFT_EXPORT,
        IWFT_PREPROCESS,
        IWFT_RECEXPORT,
        IWFT_AUTOPROCLOAD,
        IWFT_AUTOPROCSCAN,
        IWFT_MANUALZONE,
        IWFT_ZONETEMPLATE,
        IWFT_QUICKCONV,
        IWFT_QUICKCONVLOAD,
        IWFT_QUICKCONVSCAN,
        IWFT_MARKTEXT,
        IWFT_FORMDATAEXT,
        IWFT_CLASSIFY,
        IWFT_SIZE
    }

    #endregion

    #region Enum MODULESTATUS

    [Guid("E78212FB-FF0D-46BC-ADFE-028A279946D6")]
    public enum MODULESTATUS
    {
        /// <summary>
        /// After the two explicit values, numbering continues from 1: MODULE_MISSING is 2,
        /// MODULE_START is 3 and MODULE_UNLOAD is 4.
        /// </summary>
        MODULE_OK = 0,
        MODULE_INITERROR = 1,
        MODULE_MISSING,
        MODULE_START,
        MODULE_UNLOAD
    }

    #endregion

    #region OMR_SENSE

    /// <summary>
    /// OMR_SENSE
    /// </summary>
    public enum OMR_SENSE
    {
        /// <summary>
        /// The explicit values 0 to 3 match the positions, so inserting a member here still means
        /// renumbering by hand.
        /// </summary>
        SENSE_NORMAL = 0,
        SENSE_LOW = 1,
        SENSE_LOWER = 2,
        SENSE_LOWEST = 3
    }
    #endregion
    #region OMR_FRAME

    /// <summary>
    /// OMR_FRAME
    /// </summary>
    public enum OMR_FRAME
    {
        FRAME_AUTO = 0,
        FRAME_NO = 1,
        FRAME_YES = 2
    }

    #endregion

    #region JPG_ORIENTATION

    /// <summary>
    /// JPG_ORIENTATION
    /// </summary>
    public enum JPG_ORIENTATION
    {
        JPG_ORIENTATION_IGNOREEXIF = 0,
        JPG_ORIENTATION_USEEXIF = 1
    }

    #endregion

    #region JPG_RESOLUTION

    /// <summary>
    /// JPG_RESOLUTION
    /// </summary>
    public enum JPG_RESOLUTION
    {
        JPG_RES_USEDEFAULTDPI = 0,
        JPG_RES_USEEXIF = 1
    }
    #endregion

    #region LOCATEHANDWRITINGMODE

    /// <summary>
    /// LOCATEHANDWRITINGMODE
    /// </summary>
    public enum LOCATEHANDWRITINGMODE
    {
        LH_RETAIN_HANDWRITING,
        LH_REMOVE_HANDWRITING
    }
    #endregion

    #endregion

   
    #region IWFStepProgressEvents

    /// <summary>
    /// An IUnknown-only interface binds calls purely by vtable position. FireStepProgress must stay
    /// ahead of FireStepStateChanged, and the DispIds play no part in these calls.
    /// </summary>
    [ComImport]
    [Guid("BB7E7C26-8A84-42F9-8AD7-30F165A1523A")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeLibType(256)]
    [ComVisible(true)]
    internal interface IWFStepProgressEvents
    {
        /// <summary>
        /// The body is supplied by the runtime's COM stub, which forwards the handler and the two
        /// ints in parameter order.
        /// </summary>
        [ComVisible(true)]
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void FireStepProgress([In] IWFHandler Handler, [In] int StepIndex, [In] int Percent);

        [ComVisible(true)]
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void FireStepStateChanged([In] IWFHandler Handler, [In] int StepIndex, [In] WFEXEC_STATE State);
    }

    #endregion

    #region IWFSteps

    /// <summary>
    /// Early-bound calls on a dual interface use vtable slots that follow the IDispatch methods in
    /// declaration order, so GetEnumerator, the indexer and Count must keep this order.
    /// </summary>
    [ComImport]
    [Guid("17D0E4C8-83BA-466D-9F78-48C698394CF3")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(4288)]
    [ComVisible(true)]
    internal interface IWFSteps
    {
        /// <summary>
        /// DispId -4 is DISPID_NEWENUM. The custom marshaler wraps the returned IEnumVARIANT as an
        /// IEnumerator, so foreach works over the collection.
        /// </summary>
        [ComVisible(true)]
        [DispId(-4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        IEnumerator GetEnumerator();

        /// <summary>
        /// DispId 0 makes the indexer the default member for late-bound callers.
        /// </summary>
        IWFStep this[[In] int __unnamed000] { [DispId(0)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get;}

        int Count { [DispId(1)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get;}
    }

    #endregion

    #region IWFProcInfo

    [ComImport]
    [Guid("DA2218A7-9D49-426C-8820-ECFC8E8423E8")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(4288)]
    [ComVisible(true)]
    internal interface IWFProcInfo
    {
        /// <summary>
        /// The native VARIANT_BOOL (-1 true, 0 false) is converted to bool.
        /// </summary>
        [DispId(0)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool PageBusy([In] int PageIndex);

        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool WFStepBusy([In] int StepIndex);

        /// <summary>
        /// Returns an int directly and passes the step type out as a VARIANT, which arrives as a
        /// boxed object that needs a cast.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        int PageProcType([In] int PageIndex , [MarshalAs(UnmanagedType.Struct)] out object StepType);

        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool ActiveUIStep([In] int StepIndex);

        WFEXEC_STATE WFExecState { [DispId(4)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        /// <summary>
        /// Both identifiers cross as BSTR text and the step type as its enum value, and the
        /// VARIANT_BOOL result becomes a bool.
        /// </summary>
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool IsWFStepBusyEx([In, MarshalAs(UnmanagedType.BStr)] string clsid, [In, MarshalAs(UnmanagedType.BStr)] string IID, [In] WFSTEP_TYPE StepType);

        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        int QueryNewDocPage([In] int Position);

        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool PageBusyByID([In] int UniqueID);

        /// <summary>
        /// Same shape as PageProcType, but keyed by UniqueID instead of PageIndex.
        /// </summary>
        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        int PageProcTypeByID([In] int UniqueID, [MarshalAs(UnmanagedType.Struct)] out object StepType);
    }
    #endregion
}
