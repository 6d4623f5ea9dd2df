/*
 * Declares the call signatures this Document uses. Two internal delegates describe native
 * functions that take the raw interface pointer first and return an int status. Four public
 * delegates define handler shapes, each receiving the Document and an int UniqueID.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security;
using DormeTra.RendaVan.NativeMarshalers;

namespace DormeTra.RendaVan
{
    /// <summary>
    ///  Represents a document in OmniPage Input.
    /// </summary>
    public partial class Document : CoClass
    {
        /// <summary>
        /// Name crosses as a BSTR through the custom marshaler, and Embedded is a VARIANT_BOOL held
        /// in a short, so true must be passed as -1 and false as 0.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int SetZoneTemplateDelegate(
            // RendaVan.Document
            [In]IntPtr pInterface,
            // In: string (BSTR)
            [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")]
            [In]
            string Name,
            // In: Int16 (VARIANT_BOOL)
            [In]
            short Embedded
        );

        /// <summary>
        /// Suppressing the unmanaged-code security check skips the permission stack walk on every
        /// call.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressUnmanagedCodeSecurity]
        internal delegate int SetZoningFlagsDelegate(
            // RendaVan.Document
            [In]IntPtr pInterface,
            // In: Int32
            [In]
            int value
        );

        public delegate void StatisticsChangedHandler(
            // RendaVan.Document
            Document Document,
            // In: Int32
            int UniqueID
        );

        /// <summary>
        /// BackColor arrives as a raw uint, unconverted.
        /// </summary>
        public delegate void ThumbnailsChangedHandler(
            // RendaVan.Document
            Document Document,
            // In: Int32
            int UniqueID,
            // In: Int32
            int Width,
            // In: Int32
            int Height,
            // In: UInt32
            uint BackColor
        );

        public delegate void TitleChangedHandler(
            // RendaVan.Document
            Document Document,
            // In: Int32
            int UniqueID,
            // In: string
            string Title
        );

        /// <summary>
        /// Carries the same arguments as StatisticsChangedHandler.
        /// </summary>
        public delegate void ZoningSettingsChangedHandler(
            // RendaVan.Document
            Document Document,
            // In: Int32
            int UniqueID
        );
    }
}
