/*
 * Wraps a document-classifier class object as a dual COM interface that acts as a collection of
 * classifier documents. The collection can be enumerated, indexed and counted, and documents can
 * be added from a file path, an image file or a page, removed, or looked up by unique ID. It also
 * exposes the engine and project, a name, a hidden flag, string attributes and per-language
 * n-grams. Member declaration order mirrors the COM vtable, so reordering members breaks
 * early-bound calls, while the DispIds serve late-bound callers.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Runtime.InteropServices.ComTypes;

namespace DormeTra.RendaVan
{
    [Guid("74977A18-0CFD-41D9-946E-FD2B5DB0BDE4")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    internal interface IDocumentClassifierClass
    {
        /// <summary>
        /// DispId -4 is the standard DISPID_NEWENUM, so a foreach over this object lands here; the
        /// custom marshaler turns the returned IEnumVARIANT into a managed IEnumerator.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", MarshalCookie = "")]
        IEnumerator GetEnumerator();

        IDocumentClassifierDocument this[[In] int Index]
        {
            // DispId 0 makes this the default member, so late-bound callers can index the object
            // directly.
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

        IDocumentClassifierProject Project
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(5)]
            get;
        }

        bool Editable
        {
            // Comes across as a VARIANT_BOOL, where true is -1 and false is 0, and the marshaler
            // converts it to bool.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(3)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
        }

        /// <summary>
        /// Pointer-sized, so its width follows the process bitness; ItemByUniqueID takes the same
        /// type.
        /// </summary>
        IntPtr UniqueID
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(4)]
            get;
        }

        string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(6)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // The managed string is sent as a BSTR, and the getter shares DispId 6 as the
            // property's put half.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(6)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        bool Hidden
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(7)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(7)]
            [param: In]
            [param: MarshalAs(UnmanagedType.VariantBool)]
            set;
        }

        DCATTRIBUTE[] Attributes
        {
            // The returned SAFEARRAY of records is copied into a new managed array, so editing its
            // elements changes nothing on the COM side; SetAttribute writes values back.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(8)]
            [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_RECORD)]
            get;
        }

        string[] Warnings
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(9)]
            [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)]
            get;
        }

        /// <summary>
        /// N-grams are kept per language, and GetNGrams reads the set for the given LANGUAGES
        /// value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(57)]
        [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_RECORD)]
        DCNGRAM[] GetNGrams([In] LANGUAGES Language);

        /// <summary>
        /// The whole array goes across as one SAFEARRAY of records for the given language.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(58)]
        void SetNGrams([In] LANGUAGES Language, [In][MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_RECORD)] DCNGRAM[] NGrams);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(51)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAttribute([In][MarshalAs(UnmanagedType.BStr)] string Key);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(50)]
        void SetAttribute([In][MarshalAs(UnmanagedType.BStr)] string Key, [In][MarshalAs(UnmanagedType.BStr)] string Value);

        /// <summary>
        /// UnmanagedType.Struct on an object parameter sends it as a VARIANT, so the caller can
        /// pass an integer or a COM object; which contents are accepted is up to the COM
        /// implementation.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(55)]
        void Remove([In][MarshalAs(UnmanagedType.Struct)] object IndexOrDocument);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(56)]
        IDocumentClassifierDocument ItemByUniqueID([In] IntPtr ID);

        /// <summary>
        /// Takes a file path and a page number and returns the document that was created, as do
        /// AddImage and AddPage.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(52)]
        IDocumentClassifierDocument AddFile([In][MarshalAs(UnmanagedType.BStr)] string File, [In] int Page);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(53)]
        IDocumentClassifierDocument AddImage([In] IImageFile File, [In] int Page);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(54)]
        IDocumentClassifierDocument AddPage([In] IPage Page);
    }
}
