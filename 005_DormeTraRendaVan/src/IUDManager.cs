/*
 * Declares a COM dual interface that exposes an IUDSections collection, file-level operations
 * (Create, Open, Save, SaveAs, Close, Export and Import), read-only IsDirty and Embedded flags, a
 * Name and the owning IEngine. Every method returns nothing, so callers observe results only
 * through these properties and the sections.
 */
using System.Runtime.InteropServices;

namespace DormeTra.RendaVan
{
    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable), Guid("ADE8B6B2-022B-4213-B72A-EF833DA0BC2B"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    internal interface IUDManager
    {
        [DispId(0)]
        IUDSections UDSections
        {
            get;
        }

        [DispId(1)]
        bool IsDirty
        {
            // Marshaled as VARIANT_BOOL, where true is -1 rather than 1. Embedded and Import's
            // KeepSections argument use the same convention.
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
        }

        [DispId(2)]
        string Name
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(3)]
        bool Embedded
        {
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
        }

        [DispId(4)]
        IEngine Engine
        {
            get;
        }

        [DispId(50)]
        void Save();

        /// <summary>
        /// Document is optional and is sent as null when omitted. Open takes the same optional
        /// argument.
        /// </summary>
        [DispId(51)]
        void SaveAs([In][MarshalAs(UnmanagedType.BStr)] string UDName, [In][Optional][DefaultParameterValue(null)] IDocument Document);

        [DispId(52)]
        void Close();

        [DispId(53)]
        void Create();

        [DispId(54)]
        void Open([In][MarshalAs(UnmanagedType.BStr)] string UDName, [In][Optional][DefaultParameterValue(null)] IDocument Document);

        [DispId(55)]
        void Export([In][MarshalAs(UnmanagedType.BStr)] string UDName, [In] UDSAVESTYLE Style);

        /// <summary>
        /// When Section is omitted, the string "0" is sent as a BSTR, not null or an empty string.
        /// </summary>
        [DispId(56)]
        void Import([In][MarshalAs(UnmanagedType.BStr)] string UDName, [In][MarshalAs(UnmanagedType.VariantBool)] bool KeepSections, [In][Optional][MarshalAs(UnmanagedType.BStr), DefaultParameterValue("0")] string Section);
    }
}
