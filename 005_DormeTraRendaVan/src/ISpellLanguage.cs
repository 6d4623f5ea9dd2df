/*
 * Declares a dual COM interface that exposes a LANGUAGES identifier as its default member (DispId
 * 0), plus an IEngine reference.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DormeTra.RendaVan
{
    [ComImport]
    [Guid("1C96EF20-F8F3-4DD3-A8A9-F285D4B20754")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    internal interface ISpellLanguage
    {
        /// <summary>
        /// DispId 0 makes ID the value that late-bound callers receive when they read the object
        /// itself.
        /// </summary>
        LANGUAGES ID
        {
            [DispId(0)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        IEngine Engine
        {
            [DispId(1)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
    }
}
