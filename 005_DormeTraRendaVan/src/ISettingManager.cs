/*
 * Declares the managed view of a native settings store addressed by full setting names. Values are
 * read and written either through the manager by FullName and Index, or through ISettingNode
 * objects reached by indexing, enumeration or the Add*Setting calls. Settings can also be saved,
 * loaded, reset, deleted, copied into another manager, or the whole manager cloned. Every
 * VARIANT-marshaled object argument carries its own runtime type to the native side, and all
 * members bind through the dual vtable in declaration order.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DormeTra.RendaVan
{
    [ComImport]
    [Guid("6BA748AD-4260-4F2F-A83A-3EB5606A274A")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    internal interface ISettingManager
    {
        /// <summary>
        /// This is the standard new-enum slot (DispId -4). The custom marshaler exposes the native
        /// IEnumVARIANT as an IEnumerator so that foreach works on the manager.
        /// </summary>
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        IEnumerator GetEnumerator();

        int Count
        {
            [DispId(1)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        /// <summary>
        /// The key crosses as a VARIANT. The COM object decides which key types it accepts and what
        /// happens with a key it does not find.
        /// </summary>
        ISettingNode this[[In] [MarshalAs(UnmanagedType.Struct)] object __unnamed000]
        {
            [DispId(0)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        /// <summary>
        /// Unlike GetSettingValue, Index has no default here, so every call must pass one
        /// explicitly.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void SetSettingValue([In] [MarshalAs(UnmanagedType.BStr)] string FullName, [In] int Index, [In] [MarshalAs(UnmanagedType.Struct)] object SettingValue);

        /// <summary>
        /// When Index is omitted, the call passes -1 to the native side, which decides how that
        /// value is treated.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetSettingValue([In] [MarshalAs(UnmanagedType.BStr)] string FullName, [In] [Optional] [DefaultParameterValue(-1)] int Index);

        IEngine Engine
        {
            [DispId(4)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        /// <summary>
        /// Full and Append both default to false, so Save(path) sends false for each flag.
        /// </summary>
        [DispId(50)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Save([In] [MarshalAs(UnmanagedType.BStr)] string FileName, [In] [Optional] [MarshalAs(UnmanagedType.VariantBool)] [DefaultParameterValue(false)] bool Full, [In] [Optional] [MarshalAs(UnmanagedType.VariantBool)] [DefaultParameterValue(false)] bool Append);

        [DispId(51)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Load([In] [MarshalAs(UnmanagedType.BStr)] string FileName);

        [DispId(52)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void SetDefaults();

        /// <summary>
        /// Flags defaults to the zero value of STSAPICONSTANTS. The ISettingNode versions of these
        /// Add calls take a plain int for Flags instead.
        /// </summary>
        [DispId(53)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        ISettingNode AddBasicSetting([In] [MarshalAs(UnmanagedType.BStr)] string FullName, [In] [MarshalAs(UnmanagedType.Struct)] object DefaultValue, [In] [Optional] [DefaultParameterValue((STSAPICONSTANTS)0)] STSAPICONSTANTS Flags);

        [DispId(54)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        ISettingNode AddArraySetting([In] [MarshalAs(UnmanagedType.BStr)] string FullName, [In] [MarshalAs(UnmanagedType.Struct)] object DefaultValues, [In] [Optional] [DefaultParameterValue((STSAPICONSTANTS)0)] STSAPICONSTANTS Flags);

        /// <summary>
        /// DefaultValue is a plain int, while EnumValues and EnumNames cross as VARIANTs.
        /// ISettingNode.GetEnumInfo hands back a pair of out parameters marshaled the same way.
        /// </summary>
        [DispId(55)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        ISettingNode AddEnumSetting([In] [MarshalAs(UnmanagedType.BStr)] string FullName, [In] int DefaultValue, [In] [MarshalAs(UnmanagedType.Struct)] object EnumValues, [In] [MarshalAs(UnmanagedType.Struct)] object EnumNames, [In] [Optional] [DefaultParameterValue((STSAPICONSTANTS)0)] STSAPICONSTANTS Flags);

        [DispId(56)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void DeleteSetting([In] [MarshalAs(UnmanagedType.BStr)] string FullName, [In] [Optional] [MarshalAs(UnmanagedType.VariantBool)] [DefaultParameterValue(false)] bool Recursive);

        [DispId(59)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        ISettingManager Clone();

        [DispId(60)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object DefaultSettingValue([In] [MarshalAs(UnmanagedType.BStr)] string FullName, [In] [Optional] [DefaultParameterValue(-1)] int Index);

        /// <summary>
        /// CopyTo is another ISettingManager, for example one returned by Clone. Recursive defaults
        /// to false.
        /// </summary>
        [DispId(63)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void CopySetting([In] [MarshalAs(UnmanagedType.BStr)] string FullName, [In] ISettingManager CopyTo, [In] [Optional] [MarshalAs(UnmanagedType.VariantBool)] [DefaultParameterValue(false)] bool Recursive);

        IDocument Document
        {
            [DispId(64)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        /// <summary>
        /// Profile is set-only: nothing in this interface reads it back.
        /// </summary>
        string Profile
        {
            [DispId(6)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }
}
