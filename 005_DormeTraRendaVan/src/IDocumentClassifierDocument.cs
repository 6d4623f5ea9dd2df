/*
 * Wraps one document held by a classifier class as a dual COM interface. It leads back to its
 * engine, project and class, and it exposes its unique ID, hidden and editable flags, attribute
 * records, warnings and image. String attributes are read and written by key, and SetClass passes
 * it a class object, the counterpart of the read-only Class property. Declaration order mirrors
 * the COM vtable, so members must not be reordered.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Runtime.InteropServices.ComTypes;

namespace DormeTra.RendaVan
{
    [Guid("0C06D9CE-8598-4BA8-B68B-B4F66385DB1E")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    internal interface IDocumentClassifierDocument
    {
        IEngine Engine
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1)]
            get;
        }

        IDocumentClassifierProject Project
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(3)]
            get;
        }

        IDocumentClassifierClass Class
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(4)]
            get;
        }

        /// <summary>
        /// Same pointer-sized type that IDocumentClassifierClass.ItemByUniqueID accepts and that
        /// the class events pass.
        /// </summary>
        IntPtr UniqueID
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(2)]
            get;
        }

        bool Hidden
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(5)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
            // The setter sends a VARIANT_BOOL, -1 for true and 0 for false.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(5)]
            [param: In]
            [param: MarshalAs(UnmanagedType.VariantBool)]
            set;
        }

        DCATTRIBUTE[] Attributes
        {
            // Each get copies the SAFEARRAY of records into a new managed array, so changes to it
            // are not written back.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(6)]
            [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_RECORD)]
            get;
        }

        bool Editable
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(7)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
        }

        string[] Warnings
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(8)]
            [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)]
            get;
        }

        IImage Image
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(9)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(51)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAttribute([In][MarshalAs(UnmanagedType.BStr)] string Key);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(50)]
        void SetAttribute([In][MarshalAs(UnmanagedType.BStr)] string Key, [In][MarshalAs(UnmanagedType.BStr)] string Value);

        /// <summary>
        /// Without PreserveSig, a failing HRESULT is raised as an exception, and the int is the
        /// native retval while the path arrives through the out BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(52)]
        int GetOriginalPath([MarshalAs(UnmanagedType.BStr)] out string Path);

        /// <summary>
        /// Counterpart of the read-only Class property, taking the class object to assign.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(53)]
        void SetClass([In] IDocumentClassifierClass Class);
    }
}
