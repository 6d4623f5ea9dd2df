/*
 * Declares a dual COM interface with four members. Only Text returns data: a BSTR string, plus a
 * FINDTEXTCONTEXT written through its out parameter. Next, Process and Redact return nothing.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DormeTra.RendaVan
{
    [ComImport]
    [Guid("E5E314F4-BCB5-4D60-B767-D230DC07A573")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    internal interface ISearchText
    {
        [DispId(10)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Next();

        /// <summary>
        /// Set crosses as a VARIANT_BOOL, where true is -1 and false is 0, rather than as a
        /// one-byte bool.
        /// </summary>
        [DispId(11)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Process([In] FindTextAction Action, [In] [MarshalAs(UnmanagedType.VariantBool)] bool Set);

        [DispId(12)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Redact();

        [DispId(13)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Text(out FINDTEXTCONTEXT Context);
    }
}
