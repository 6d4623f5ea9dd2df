/*
 * Declares one node of the settings tree as a dual COM interface. A node reports its name, full
 * name, type, array size and flags, and reads or writes its value by index. It is also a
 * collection of child nodes that can be enumerated, indexed, counted, added to or deleted. Save
 * here has the same signature as ISettingManager.Save, and the Add calls take a Name and an int
 * Flags where the manager uses FullName and STSAPICONSTANTS.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DormeTra.RendaVan
{
    /// <summary>
    /// Vtable slots follow declaration order, so members must stay in this order even though the
    /// DispIds run out of sequence (11, then -4, then 15, then 0).
    /// </summary>
    [ComImport]
    [Guid("8E2F0005-B7FA-4935-A084-92E685C283D8")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    internal interface ISettingNode
    {
        string Name
        {
            [DispId(1)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        string FullName
        {
            [DispId(2)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        bool HasSetting
        {
            [DispId(3)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
        }

        STSTYPES Type
        {
            [DispId(4)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        int ArraySize
        {
            [DispId(5)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        /// <summary>
        /// DefaultValue and GetValue send -1 when Index is omitted. SetValue has no default, so
        /// callers must always pass an index, just as ISettingManager.SetSettingValue requires.
        /// </summary>
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object DefaultValue([In] [Optional] [DefaultParameterValue(-1)] int Index);

        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void SetValue([In] int Index, [In] [MarshalAs(UnmanagedType.Struct)] object Value);

        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetValue([In] [Optional] [DefaultParameterValue(-1)] int Index);

        string SymbolicValue
        {
            [DispId(9)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Flag is typed as STSAPICONSTANTS here, but the Add*Setting methods below take flags as a
        /// plain int, so enum values must be cast to int there.
        /// </summary>
        [DispId(11)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool IsFlagSet([In] STSAPICONSTANTS Flag);

        /// <summary>
        /// This is the standard new-enum slot. The custom marshaler wraps the IEnumVARIANT that the
        /// COM object returns as an IEnumerator for foreach.
        /// </summary>
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        IEnumerator GetEnumerator();

        int Count
        {
            [DispId(15)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        /// <summary>
        /// DispId 0 makes this the default member for late-bound callers. The key is passed as a
        /// VARIANT, so its runtime type reaches the native side.
        /// </summary>
        ISettingNode this[[In] [MarshalAs(UnmanagedType.Struct)] object __unnamed000]
        {
            [DispId(0)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        [DispId(50)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Save([In] [MarshalAs(UnmanagedType.BStr)] string FileName, [In] [Optional] [MarshalAs(UnmanagedType.VariantBool)] [DefaultParameterValue(false)] bool Full, [In] [Optional] [MarshalAs(UnmanagedType.VariantBool)] [DefaultParameterValue(false)] bool Append);

        /// <summary>
        /// Recursive defaults to false. SetToDefaultAt instead takes a single index with no
        /// default.
        /// </summary>
        [DispId(51)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void SetToDefault([In] [Optional] [MarshalAs(UnmanagedType.VariantBool)] [DefaultParameterValue(false)] bool Recursive);

        [DispId(52)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void SetToDefaultAt([In] int Index);

        /// <summary>
        /// Flags is a plain int that defaults to 0, unlike the STSAPICONSTANTS flags on the
        /// manager's AddBasicSetting.
        /// </summary>
        [DispId(53)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        ISettingNode AddBasicSetting([In] [MarshalAs(UnmanagedType.BStr)] string Name, [In] [MarshalAs(UnmanagedType.Struct)] object DefaultValue, [In] [Optional] [DefaultParameterValue(0)] int Flags);

        [DispId(54)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        ISettingNode AddArraySetting([In] [MarshalAs(UnmanagedType.BStr)] string Name, [In] [MarshalAs(UnmanagedType.Struct)] object DefaultValues, [In] [Optional] [DefaultParameterValue(0)] int Flags);

        [DispId(55)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        ISettingNode AddEnumSetting([In] [MarshalAs(UnmanagedType.BStr)] string Name, [In] int DefaultValue, [In] [MarshalAs(UnmanagedType.Struct)] object EnumValues, [In] [MarshalAs(UnmanagedType.Struct)] object EnumNames, [In] [Optional] [DefaultParameterValue(0)] int Flags);

        [DispId(56)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void DeleteSetting([In] [MarshalAs(UnmanagedType.BStr)] string Name, [In] [Optional] [MarshalAs(UnmanagedType.VariantBool)] [DefaultParameterValue(false)] bool Recursive);

        /// <summary>
        /// Both results arrive as VARIANT-marshaled out parameters, the same shape AddEnumSetting
        /// takes for EnumValues and EnumNames.
        /// </summary>
        [DispId(57)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetEnumInfo([MarshalAs(UnmanagedType.Struct)] out object EnumValues, [MarshalAs(UnmanagedType.Struct)] out object EnumNames);
    }
}
