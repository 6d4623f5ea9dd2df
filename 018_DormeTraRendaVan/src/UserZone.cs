/*
 * Wraps a native COM interface pointer in the UserZone class and exposes each of its functions as
 * a .NET method or property. The constructor walks the interface's function table in slot order
 * and stores one typed delegate per function. Each public method and property then calls its
 * delegate with the stored interface pointer and passes the returned HRESULT to
 * Marshal.ThrowExceptionForHR, so a failing native call surfaces as an exception. Nothing is
 * cached on the managed side: every get or set is a fresh native call. Boolean options cross as
 * 16-bit values, with -1 meaning true and 0 meaning false. Equality and hashing both rest on the
 * native unique ID.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security;
using DormeTra.RendaVan.NativeMarshalers;
using Type = System.Type;

namespace DormeTra.RendaVan
{
    /// <summary>
    /// pInterface is not declared in this class, so it comes from the CoClass base. It is the
    /// pointer each delegate below receives as its first argument, and the constructor assigns it
    /// before anything else.
    /// </summary>
    public class UserZone : CoClass
    {
        #region Native Definitions
        
        /// <summary>
        /// Each delegate mirrors one native table entry. The interface pointer is passed explicitly
        /// because a raw function pointer has no bound instance, and the int result is the HRESULT.
        /// SuppressUnmanagedCodeSecurity skips the unmanaged-code permission stack walk on every
        /// call, and EditorBrowsable Never keeps these types out of IntelliSense.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int GetEngineDelegate([In] IntPtr pInterface, out IntPtr Engine);
        
        
        /// <summary>
        /// Like GetEngine, this returns a raw pointer rather than a wrapper; GetDocument turns it
        /// into a Document object.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int GetDocumentDelegate([In] IntPtr pInterface, out IntPtr Document);
        
        
        /// <summary>
        /// Getters write their result through an out parameter, and setters take the new value
        /// right after the interface pointer. Most of the pairs that follow keep this get-then-set
        /// shape.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int GetTypeDelegate([In] IntPtr pInterface, out ZONETYPE Type);
        
        
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int SetTypeDelegate([In] IntPtr pInterface, [In] ZONETYPE value);
        
        
        /// <summary>
        /// The bounding rectangle is read through an out parameter and written as a by-value
        /// argument, unlike AddRect and SubRect further down, which pass it by reference.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int GetBoundingRectDelegate([In] IntPtr pInterface, out IPRORECT BoundingRect);
        
        
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int SetBoundingRectDelegate([In] IntPtr pInterface, [In] IPRORECT value);
        
        
        /// <summary>
        /// Together with GetPointCount, this reports how many entries the indexed Rect and Point
        /// functions can be asked for. Only the native side decides the accepted index range.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int GetRectCountDelegate([In] IntPtr pInterface, out int RectCount);
        
        
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int GetPointCountDelegate([In] IntPtr pInterface, out int PointCount);
        
        
        /// <summary>
        /// Index travels as a plain int next to the interface pointer. This layer does no range
        /// check before the call.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int RectDelegate([In] IntPtr pInterface, [In] int Index, out IPRORECT Rect);
        
        
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int PointDelegate([In] IntPtr pInterface, [In] int Index, out IPROPOINT Point);
        
        
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int GetModuleDelegate([In] IntPtr pInterface, out RECOGNITIONMODULE Module);
        
        
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int SetModuleDelegate([In] IntPtr pInterface, [In] RECOGNITIONMODULE value);
        
        
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int GetZoneFillingMethodDelegate([In] IntPtr pInterface, out FILLINGMETHOD FILLINGMETHOD);
        
        
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int SetZoneFillingMethodDelegate([In] IntPtr pInterface, [In] FILLINGMETHOD value);
        
        
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int GetFilterDelegate([In] IntPtr pInterface, out CHR_FILTER Filter);
        
        
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int SetFilterDelegate([In] IntPtr pInterface, [In] CHR_FILTER value);
        
        
        /// <summary>
        /// The string is converted by the custom marshaler named in MarshalType, which the runtime
        /// loads by this exact assembly-qualified name. Moving or renaming that type, or changing
        /// its assembly identity, means updating every MarshalType string in this file, or calls
        /// through these delegates fail.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int GetUserDictSectionDelegate([In] IntPtr pInterface, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] out System.String UserDictSection);
        
        
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int SetUserDictSectionDelegate([In] IntPtr pInterface, [In,  MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] System.String value);
        
        
        /// <summary>
        /// The short carries a boolean. The wrapper properties send -1 for true and 0 for false,
        /// and they read only -1 as true. Every Disable, Ignore, Include, Check, Correct, Selected
        /// and BarBinaryMode delegate follows this same shape.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int GetIgnoreCaseDelegate([In] IntPtr pInterface, out short IgnoreCase);
        
        
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int SetIgnoreCaseDelegate([In] IntPtr pInterface, [In] short value);
        
        
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int GetDisableUserDictDelegate([In] IntPtr pInterface, out short Disabled);
        
        
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int SetDisableUserDictDelegate([In] IntPtr pInterface, [In] short value);
        
        
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int GetDisableVerticalDictDelegate([In] IntPtr pInterface, out short Disabled);
        
        
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int SetDisableVerticalDictDelegate([In] IntPtr pInterface, [In] short value);
        
        
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int GetDisableSpellLangDictDelegate([In] IntPtr pInterface, out short Disabled);
        
        
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int SetDisableSpellLangDictDelegate([In] IntPtr pInterface, [In] short value);
        
        
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int GetDisableCorrectionDelegate([In] IntPtr pInterface, out short Disabled);
        
        
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int SetDisableCorrectionDelegate([In] IntPtr pInterface, [In] short value);
        
        
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int GetDisableUserCheckDelegate([In] IntPtr pInterface, out short Disabled);
        
        
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int SetDisableUserCheckDelegate([In] IntPtr pInterface, [In] short value);
        
        
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int GetIgnoreWhiteSpaceDelegate([In] IntPtr pInterface, out short IgnoreWhiteSpace);
        
        
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int SetIgnoreWhiteSpaceDelegate([In] IntPtr pInterface, [In] short value);
        
        
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int GetCheckFullLinesDelegate([In] IntPtr pInterface, out short CheckFullLines);
        
        
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int SetCheckFullLinesDelegate([In] IntPtr pInterface, [In] short value);
        
        
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int GetIncludePunctuationDelegate([In] IntPtr pInterface, out short IncludePunctuation);
        
        
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int SetIncludePunctuationDelegate([In] IntPtr pInterface, [In] short value);
        
        
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int GetCorrectProperNamesDelegate([In] IntPtr pInterface, out short CorrectProperNames);
        
        
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int SetCorrectProperNamesDelegate([In] IntPtr pInterface, [In] short value);
        
        
        /// <summary>
        /// The table-cells result comes back as a raw pointer, and GetTableCells wraps it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int GetTableCellsDelegate([In] IntPtr pInterface, out IntPtr TableCells);
        
        
        /// <summary>
        /// Rect is passed by reference, so the native function receives the address of the caller's
        /// struct rather than a by-value copy. SubRect and Shift use the same shape.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int AddRectDelegate([In] IntPtr pInterface, [In] ref IPRORECT Rect);
        
        
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int SubRectDelegate([In] IntPtr pInterface, [In] ref IPRORECT Rect);
        
        
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int ShiftDelegate([In] IntPtr pInterface, [In] ref IPROPOINT Shift);
        
        
        /// <summary>
        /// Percent is a 32-bit float passed by value, and nothing in this layer constrains it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int ScaleDelegate([In] IntPtr pInterface, [In] float Percent);
        
        
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int GetFormFieldNameDelegate([In] IntPtr pInterface, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] out System.String FormFieldName);
        
        
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int SetFormFieldNameDelegate([In] IntPtr pInterface, [In,  MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] System.String value);
        
        
        /// <summary>
        /// UniqueID has a getter here but no setter delegate. The public property is read-only, and
        /// Equals and GetHashCode depend on it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int GetUniqueIDDelegate([In] IntPtr pInterface, out int UniqueID);
        
        
        /// <summary>
        /// For Selected and the two bar members, the setter is declared and read before the getter.
        /// The constructor reads the table in declaration order, so this order is significant
        /// there.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int SetSelectedDelegate([In] IntPtr pInterface, [In] short value);
        
        
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int GetSelectedDelegate([In] IntPtr pInterface, out short Selected);
        
        
        /// <summary>
        /// Bar types cross as an array converted by the custom SAFEARRAY marshaler named in
        /// MarshalType. The same exact-name loading rule applies as for the string delegates.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int SetBarTypesDelegate([In] IntPtr pInterface, [In,  MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="DormeTra.RendaVan.NativeMarshalers.NativeSafeArrayMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] BAR_TYPE[] value);
        
        
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int GetBarTypesDelegate([In] IntPtr pInterface, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="DormeTra.RendaVan.NativeMarshalers.NativeSafeArrayMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] out BAR_TYPE[] BarTypes);
        
        
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int SetBarBinaryModeDelegate([In] IntPtr pInterface, [In] short value);
        
        
        [EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
        internal delegate int GetBarBinaryModeDelegate([In] IntPtr pInterface, out short BarBinaryMode);
        #endregion Native Definitions

        #region VTable and pointer handling
        /// <summary>
        /// Hands the base class this instance's own table. Anything reached through this member
        /// sees the table the constructor filled from pInterface.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal override VTable VTable => vtable;

        /// <summary>
        /// A field initializer runs before the constructor body, so the table already exists when
        /// the constructor calls Initialize on it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal VTable vtable = new VTable();
        /// <summary>
        /// Each native function gets one delegate field. These fields are assigned only in the
        /// constructor within this class, and holding them in fields keeps the delegates reachable
        /// for as long as the wrapper lives. DebuggerBrowsable Never hides these fields from
        /// debugger variable windows.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetEngineDelegate pGetEngine;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetDocumentDelegate pGetDocument;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetTypeDelegate pGetType;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal SetTypeDelegate pSetType;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetBoundingRectDelegate pGetBoundingRect;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal SetBoundingRectDelegate pSetBoundingRect;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetRectCountDelegate pGetRectCount;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetPointCountDelegate pGetPointCount;
        /// <summary>
        /// pRect and pPoint are the indexed readers used by Rect(int) and Point(int). Their
        /// counterparts pGetRectCount and pGetPointCount supply the counts.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal RectDelegate pRect;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal PointDelegate pPoint;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetModuleDelegate pGetModule;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal SetModuleDelegate pSetModule;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetZoneFillingMethodDelegate pGetZoneFillingMethod;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal SetZoneFillingMethodDelegate pSetZoneFillingMethod;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetFilterDelegate pGetFilter;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal SetFilterDelegate pSetFilter;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetUserDictSectionDelegate pGetUserDictSection;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal SetUserDictSectionDelegate pSetUserDictSection;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetIgnoreCaseDelegate pGetIgnoreCase;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal SetIgnoreCaseDelegate pSetIgnoreCase;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetDisableUserDictDelegate pGetDisableUserDict;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal SetDisableUserDictDelegate pSetDisableUserDict;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetDisableVerticalDictDelegate pGetDisableVerticalDict;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal SetDisableVerticalDictDelegate pSetDisableVerticalDict;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetDisableSpellLangDictDelegate pGetDisableSpellLangDict;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal SetDisableSpellLangDictDelegate pSetDisableSpellLangDict;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetDisableCorrectionDelegate pGetDisableCorrection;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal SetDisableCorrectionDelegate pSetDisableCorrection;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetDisableUserCheckDelegate pGetDisableUserCheck;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal SetDisableUserCheckDelegate pSetDisableUserCheck;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetIgnoreWhiteSpaceDelegate pGetIgnoreWhiteSpace;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal SetIgnoreWhiteSpaceDelegate pSetIgnoreWhiteSpace;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetCheckFullLinesDelegate pGetCheckFullLines;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal SetCheckFullLinesDelegate pSetCheckFullLines;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetIncludePunctuationDelegate pGetIncludePunctuation;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal SetIncludePunctuationDelegate pSetIncludePunctuation;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetCorrectProperNamesDelegate pGetCorrectProperNames;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal SetCorrectProperNamesDelegate pSetCorrectProperNames;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetTableCellsDelegate pGetTableCells;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal AddRectDelegate pAddRect;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal SubRectDelegate pSubRect;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ShiftDelegate pShift;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ScaleDelegate pScale;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetFormFieldNameDelegate pGetFormFieldName;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal SetFormFieldNameDelegate pSetFormFieldName;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetUniqueIDDelegate pGetUniqueID;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal SetSelectedDelegate pSetSelected;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetSelectedDelegate pGetSelected;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal SetBarTypesDelegate pSetBarTypes;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetBarTypesDelegate pGetBarTypes;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal SetBarBinaryModeDelegate pSetBarBinaryMode;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GetBarBinaryModeDelegate pGetBarBinaryMode;
        #endregion VTable and pointer handling

        #region Constructors
        /// <summary>
        /// Builds a wrapper around an existing native pointer. With addref true, the wrapper takes
        /// a reference of its own through the table's AddRef. The getters in this class pass false
        /// to the Engine, Document and TableCells constructors, because under the usual COM rule an
        /// out interface pointer already carries a reference for the caller, and the new wrapper
        /// takes that one over.
        /// </summary>
        [SecuritySafeCritical]
        internal UserZone(IntPtr ptrinterface, bool addref)
        {pInterface = ptrinterface;
            // Initialize is given the interface pointer and returns the offset that the first
            // ReadFunction call below starts from. Any meaning of its second argument lies inside
            // VTable.
            var offset = vtable.Initialize(pInterface, false);
            // Every read receives the same offset by reference, so the order of these assignments
            // decides which table slot each delegate is bound to. It must match the native
            // function order one for one. Swapping two lines, or inserting a delegate out of
            // place, would bind that entry and every later one to a neighbouring function with a
            // different signature.
            pGetEngine = vtable.ReadFunction<GetEngineDelegate>(ref offset);
                
            pGetDocument = vtable.ReadFunction<GetDocumentDelegate>(ref offset);
                
            pGetType = vtable.ReadFunction<GetTypeDelegate>(ref offset);
                
            pSetType = vtable.ReadFunction<SetTypeDelegate>(ref offset);
                
            pGetBoundingRect = vtable.ReadFunction<GetBoundingRectDelegate>(ref offset);
                
            pSetBoundingRect = vtable.ReadFunction<SetBoundingRectDelegate>(ref offset);
                
            pGetRectCount = vtable.ReadFunction<GetRectCountDelegate>(ref offset);
                
            pGetPointCount = vtable.ReadFunction<GetPointCountDelegate>(ref offset);
                
            pRect = vtable.ReadFunction<RectDelegate>(ref offset);
                
            pPoint = vtable.ReadFunction<PointDelegate>(ref offset);
                
            pGetModule = vtable.ReadFunction<GetModuleDelegate>(ref offset);
                
            pSetModule = vtable.ReadFunction<SetModuleDelegate>(ref offset);
                
            pGetZoneFillingMethod = vtable.ReadFunction<GetZoneFillingMethodDelegate>(ref offset);
                
            pSetZoneFillingMethod = vtable.ReadFunction<SetZoneFillingMethodDelegate>(ref offset);
                
            pGetFilter = vtable.ReadFunction<GetFilterDelegate>(ref offset);
                
            pSetFilter = vtable.ReadFunction<SetFilterDelegate>(ref offset);
                
            pGetUserDictSection = vtable.ReadFunction<GetUserDictSectionDelegate>(ref offset);
                
            pSetUserDictSection = vtable.ReadFunction<SetUserDictSectionDelegate>(ref offset);
                
            pGetIgnoreCase = vtable.ReadFunction<GetIgnoreCaseDelegate>(ref offset);
                
            pSetIgnoreCase = vtable.ReadFunction<SetIgnoreCaseDelegate>(ref offset);
                
            pGetDisableUserDict = vtable.ReadFunction<GetDisableUserDictDelegate>(ref offset);
                
            pSetDisableUserDict = vtable.ReadFunction<SetDisableUserDictDelegate>(ref offset);
                
            pGetDisableVerticalDict = vtable.ReadFunction<GetDisableVerticalDictDelegate>(ref offset);
                
            pSetDisableVerticalDict = vtable.ReadFunction<SetDisableVerticalDictDelegate>(ref offset);
                
            pGetDisableSpellLangDict = vtable.ReadFunction<GetDisableSpellLangDictDelegate>(ref offset);
                
            pSetDisableSpellLangDict = vtable.ReadFunction<SetDisableSpellLangDictDelegate>(ref offset);
                
            pGetDisableCorrection = vtable.ReadFunction<GetDisableCorrectionDelegate>(ref offset);
                
            pSetDisableCorrection = vtable.ReadFunction<SetDisableCorrectionDelegate>(ref offset);
                
            pGetDisableUserCheck = vtable.ReadFunction<GetDisableUserCheckDelegate>(ref offset);
                
            pSetDisableUserCheck = vtable.ReadFunction<SetDisableUserCheckDelegate>(ref offset);
                
            pGetIgnoreWhiteSpace = vtable.ReadFunction<GetIgnoreWhiteSpaceDelegate>(ref offset);
                
            pSetIgnoreWhiteSpace = vtable.ReadFunction<SetIgnoreWhiteSpaceDelegate>(ref offset);
                
            pGetCheckFullLines = vtable.ReadFunction<GetCheckFullLinesDelegate>(ref offset);
                
            pSetCheckFullLines = vtable.ReadFunction<SetCheckFullLinesDelegate>(ref offset);
                
            pGetIncludePunctuation = vtable.ReadFunction<GetIncludePunctuationDelegate>(ref offset);
                
            pSetIncludePunctuation = vtable.ReadFunction<SetIncludePunctuationDelegate>(ref offset);
                
            pGetCorrectProperNames = vtable.ReadFunction<GetCorrectProperNamesDelegate>(ref offset);
                
            pSetCorrectProperNames = vtable.ReadFunction<SetCorrectProperNamesDelegate>(ref offset);
                
            // The rectangle-editing entries follow the table-cells getter, and the reads stay in
            // that order.
            pGetTableCells = vtable.ReadFunction<GetTableCellsDelegate>(ref offset);
                
            pAddRect = vtable.ReadFunction<AddRectDelegate>(ref offset);
                
            pSubRect = vtable.ReadFunction<SubRectDelegate>(ref offset);
                
            pShift = vtable.ReadFunction<ShiftDelegate>(ref offset);
                
            pScale = vtable.ReadFunction<ScaleDelegate>(ref offset);
                
            pGetFormFieldName = vtable.ReadFunction<GetFormFieldNameDelegate>(ref offset);
                
            pSetFormFieldName = vtable.ReadFunction<SetFormFieldNameDelegate>(ref offset);
                
            pGetUniqueID = vtable.ReadFunction<GetUniqueIDDelegate>(ref offset);
                
            // Here the setter slot is read before the getter, matching the declarations above.
            // Reordering these into get-then-set would swap the two bindings.
            pSetSelected = vtable.ReadFunction<SetSelectedDelegate>(ref offset);
                
            pGetSelected = vtable.ReadFunction<GetSelectedDelegate>(ref offset);
                
            pSetBarTypes = vtable.ReadFunction<SetBarTypesDelegate>(ref offset);
                
            pGetBarTypes = vtable.ReadFunction<GetBarTypesDelegate>(ref offset);
                
            pSetBarBinaryMode = vtable.ReadFunction<SetBarBinaryModeDelegate>(ref offset);
                
            pGetBarBinaryMode = vtable.ReadFunction<GetBarBinaryModeDelegate>(ref offset);
                
            // AddRef runs only after every table read has succeeded. If a read throws, the
            // constructor exits before the reference count is changed.
            if (addref)
                vtable.pAddRef(pInterface);
        }
        #endregion Constructors

        #region Public Methods
        /// <summary>
        /// Returns the engine through an out parameter. A null native pointer yields null instead
        /// of a wrapper, and a failing HRESULT throws before Engine is assigned. Each call builds a
        /// new Engine object, so two calls give two distinct wrappers around the same native
        /// object.
        /// </summary>
        [SecuritySafeCritical]
        public void GetEngine(out Engine Engine)
        {
            IntPtr pEngine;
            Marshal.ThrowExceptionForHR(pGetEngine(pInterface, out pEngine));
            // The wrapper is built with addref false, so the Engine takes over the reference that
            // arrived with pEngine rather than adding another one.
            Engine = pEngine == IntPtr.Zero ? null : new Engine(pEngine, false);
        }
                
        /// <summary>
        /// Follows the same pattern as GetEngine: one native call, null for a null pointer,
        /// otherwise a fresh Document wrapper that takes over the returned reference.
        /// </summary>
        [SecuritySafeCritical]
        public void GetDocument(out Document Document)
        {
            IntPtr pDocument;
            Marshal.ThrowExceptionForHR(pGetDocument(pInterface, out pDocument));
            Document = pDocument == IntPtr.Zero ? null : new Document(pDocument, false);
        }
                
        /// <summary>
        /// Fetches one rectangle by position, with RectCount giving how many there are. Index is
        /// passed unchecked, so an index the native side rejects comes back as a failing HRESULT
        /// and throws here rather than yielding a default value.
        /// </summary>
        [SecuritySafeCritical]
        public IPRORECT Rect(int Index)
        {
            IPRORECT Rect;
            Marshal.ThrowExceptionForHR(pRect(pInterface, Index, out Rect));
            return Rect;
        }
                
        /// <summary>
        /// Mirrors Rect(int) for points, with PointCount as the matching count. Range checking
        /// again happens only natively, and a rejected index throws.
        /// </summary>
        [SecuritySafeCritical]
        public IPROPOINT Point(int Index)
        {
            IPROPOINT Point;
            Marshal.ThrowExceptionForHR(pPoint(pInterface, Index, out Point));
            return Point;
        }
                
        /// <summary>
        /// Gives null when the native call returns a null pointer. Otherwise it returns a new
        /// TableCells wrapper constructed with addref false, so that wrapper owns the returned
        /// reference.
        /// </summary>
        [SecuritySafeCritical]
        public void GetTableCells(out TableCells TableCells)
        {
            IntPtr pTableCells;
            Marshal.ThrowExceptionForHR(pGetTableCells(pInterface, out pTableCells));
            TableCells = pTableCells == IntPtr.Zero ? null : new TableCells(pTableCells, false);
        }
                
        /// <summary>
        /// Passes the caller's rectangle by reference to the native add operation. Its contents are
        /// not checked here, so any validation is whatever the native function applies, reported
        /// through its HRESULT.
        /// </summary>
        [SecuritySafeCritical]
        public void AddRect(ref IPRORECT Rect)
        {
            Marshal.ThrowExceptionForHR(pAddRect(pInterface, ref Rect));
        }
                
        /// <summary>
        /// Shaped like AddRect: the rectangle goes by reference and the HRESULT is the only result
        /// checked.
        /// </summary>
        [SecuritySafeCritical]
        public void SubRect(ref IPRORECT Rect)
        {
            Marshal.ThrowExceptionForHR(pSubRect(pInterface, ref Rect));
        }
                
        /// <summary>
        /// The shift is given as a point passed by reference. No arithmetic is done on the managed
        /// side.
        /// </summary>
        [SecuritySafeCritical]
        public void Shift(ref IPROPOINT Shift)
        {
            Marshal.ThrowExceptionForHR(pShift(pInterface, ref Shift));
        }
                
        /// <summary>
        /// Percent goes through unchanged. Values such as 0, negative numbers or NaN reach the
        /// native function, and only a failing HRESULT stops them.
        /// </summary>
        [SecuritySafeCritical]
        public void Scale(float Percent)
        {
            Marshal.ThrowExceptionForHR(pScale(pInterface, Percent));
        }
                

        #endregion Public Methods

        #region Public Properties
        /// <summary>
        /// Like every boolean property in this class, it maps the native short to bool in both
        /// directions. Each access is a separate native call.
        /// </summary>
        public bool BarBinaryMode
        {
            [SecuritySafeCritical]
            get
            {
                short value;
                Marshal.ThrowExceptionForHR(pGetBarBinaryMode(pInterface, out value));
                // The comparison is exact: -1 gives true and 0 gives false, but a native 1 also
                // gives false because it is not -1.
                return (value == -1);
            }
            [SecuritySafeCritical]
            set
            {
                // The conditional expression is an int, so the cast to short is needed to match
                // the delegate's parameter. true becomes -1 and false becomes 0.
                Marshal.ThrowExceptionForHR(pSetBarBinaryMode(pInterface, (short)(value ? -1 : 0)));
            }
        }
                
        /// <summary>
        /// Reading produces a managed array converted from the native result. Changing its elements
        /// therefore does not change the zone until the array is assigned back through the setter.
        /// </summary>
        public BAR_TYPE[] BarTypes
        {
            [SecuritySafeCritical]
            get
            {
                BAR_TYPE[] value;
                Marshal.ThrowExceptionForHR(pGetBarTypes(pInterface, out value));
                return value;
            }
            [SecuritySafeCritical]
            set
            {
                // The array is handed to the marshaler as given. This setter has no null or length
                // check of its own.
                Marshal.ThrowExceptionForHR(pSetBarTypes(pInterface, value));
            }
        }
                
        /// <summary>
        /// Both accessors call the native side every time, and the wrapper keeps no copy. A get
        /// after a set returns whatever the native object then reports.
        /// </summary>
        public IPRORECT BoundingRect
        {
            [SecuritySafeCritical]
            get
            {
                IPRORECT value;
                Marshal.ThrowExceptionForHR(pGetBoundingRect(pInterface, out value));
                return value;
            }
            [SecuritySafeCritical]
            set
            {
                Marshal.ThrowExceptionForHR(pSetBoundingRect(pInterface, value));
            }
        }
                
        /// <summary>
        /// Uses the same -1/0 mapping as BarBinaryMode. Any other value returned by the native side
        /// reads as false.
        /// </summary>
        public bool CheckFullLines
        {
            [SecuritySafeCritical]
            get
            {
                short value;
                Marshal.ThrowExceptionForHR(pGetCheckFullLines(pInterface, out value));
                return (value == -1);
            }
            [SecuritySafeCritical]
            set
            {
                Marshal.ThrowExceptionForHR(pSetCheckFullLines(pInterface, (short)(value ? -1 : 0)));
            }
        }
                
        public bool CorrectProperNames
        {
            [SecuritySafeCritical]
            get
            {
                short value;
                Marshal.ThrowExceptionForHR(pGetCorrectProperNames(pInterface, out value));
                return (value == -1);
            }
            [SecuritySafeCritical]
            set
            {
                Marshal.ThrowExceptionForHR(pSetCorrectProperNames(pInterface, (short)(value ? -1 : 0)));
            }
        }
                
        /// <summary>
        /// Boolean option with the standard mapping. Setting true sends -1, and reading treats only
        /// -1 as true.
        /// </summary>
        public bool DisableCorrection
        {
            [SecuritySafeCritical]
            get
            {
                short value;
                Marshal.ThrowExceptionForHR(pGetDisableCorrection(pInterface, out value));
                return (value == -1);
            }
            [SecuritySafeCritical]
            set
            {
                Marshal.ThrowExceptionForHR(pSetDisableCorrection(pInterface, (short)(value ? -1 : 0)));
            }
        }
                
        public bool DisableSpellLangDict
        {
            [SecuritySafeCritical]
            get
            {
                short value;
                Marshal.ThrowExceptionForHR(pGetDisableSpellLangDict(pInterface, out value));
                return (value == -1);
            }
            [SecuritySafeCritical]
            set
            {
                Marshal.ThrowExceptionForHR(pSetDisableSpellLangDict(pInterface, (short)(value ? -1 : 0)));
            }
        }
                
        public bool DisableUserCheck
        {
            [SecuritySafeCritical]
            get
            {
                short value;
                Marshal.ThrowExceptionForHR(pGetDisableUserCheck(pInterface, out value));
                return (value == -1);
            }
            [SecuritySafeCritical]
            set
            {
                Marshal.ThrowExceptionForHR(pSetDisableUserCheck(pInterface, (short)(value ? -1 : 0)));
            }
        }
                
        public bool DisableUserDict
        {
            [SecuritySafeCritical]
            get
            {
                short value;
                Marshal.ThrowExceptionForHR(pGetDisableUserDict(pInterface, out value));
                return (value == -1);
            }
            [SecuritySafeCritical]
            set
            {
                Marshal.ThrowExceptionForHR(pSetDisableUserDict(pInterface, (short)(value ? -1 : 0)));
            }
        }
                
        public bool DisableVerticalDict
        {
            [SecuritySafeCritical]
            get
            {
                short value;
                Marshal.ThrowExceptionForHR(pGetDisableVerticalDict(pInterface, out value));
                return (value == -1);
            }
            [SecuritySafeCritical]
            set
            {
                Marshal.ThrowExceptionForHR(pSetDisableVerticalDict(pInterface, (short)(value ? -1 : 0)));
            }
        }
                
        /// <summary>
        /// The filter value is passed straight through in both directions without conversion.
        /// </summary>
        public CHR_FILTER Filter
        {
            [SecuritySafeCritical]
            get
            {
                CHR_FILTER value;
                Marshal.ThrowExceptionForHR(pGetFilter(pInterface, out value));
                return value;
            }
            [SecuritySafeCritical]
            set
            {
                Marshal.ThrowExceptionForHR(pSetFilter(pInterface, value));
            }
        }
                
        /// <summary>
        /// The string crosses through the custom marshaler on the delegate. The setter performs no
        /// null check of its own before the call.
        /// </summary>
        public string FormFieldName
        {
            [SecuritySafeCritical]
            get
            {
                string value;
                Marshal.ThrowExceptionForHR(pGetFormFieldName(pInterface, out value));
                return value;
            }
            [SecuritySafeCritical]
            set
            {
                Marshal.ThrowExceptionForHR(pSetFormFieldName(pInterface, value));
            }
        }
                
        /// <summary>
        /// Boolean option with the standard mapping. Each read and each write is one native call.
        /// </summary>
        public bool IgnoreCase
        {
            [SecuritySafeCritical]
            get
            {
                short value;
                Marshal.ThrowExceptionForHR(pGetIgnoreCase(pInterface, out value));
                return (value == -1);
            }
            [SecuritySafeCritical]
            set
            {
                Marshal.ThrowExceptionForHR(pSetIgnoreCase(pInterface, (short)(value ? -1 : 0)));
            }
        }
                
        public bool IgnoreWhiteSpace
        {
            [SecuritySafeCritical]
            get
            {
                short value;
                Marshal.ThrowExceptionForHR(pGetIgnoreWhiteSpace(pInterface, out value));
                return (value == -1);
            }
            [SecuritySafeCritical]
            set
            {
                Marshal.ThrowExceptionForHR(pSetIgnoreWhiteSpace(pInterface, (short)(value ? -1 : 0)));
            }
        }
                
        public bool IncludePunctuation
        {
            [SecuritySafeCritical]
            get
            {
                short value;
                Marshal.ThrowExceptionForHR(pGetIncludePunctuation(pInterface, out value));
                return (value == -1);
            }
            [SecuritySafeCritical]
            set
            {
                Marshal.ThrowExceptionForHR(pSetIncludePunctuation(pInterface, (short)(value ? -1 : 0)));
            }
        }
                
        /// <summary>
        /// The module value is passed through unchanged in both directions. What values the native
        /// side accepts shows up only as a failing HRESULT on set.
        /// </summary>
        public RECOGNITIONMODULE Module
        {
            [SecuritySafeCritical]
            get
            {
                RECOGNITIONMODULE value;
                Marshal.ThrowExceptionForHR(pGetModule(pInterface, out value));
                return value;
            }
            [SecuritySafeCritical]
            set
            {
                Marshal.ThrowExceptionForHR(pSetModule(pInterface, value));
            }
        }
                
        /// <summary>
        /// Read-only, and fetched fresh on each access. A loop bound written as i &lt; PointCount
        /// makes one native call per iteration.
        /// </summary>
        public int PointCount
        {
            [SecuritySafeCritical]
            get
            {
                int value;
                Marshal.ThrowExceptionForHR(pGetPointCount(pInterface, out value));
                return value;
            }
        }
                
        /// <summary>
        /// Read-only count for Rect(int). Like PointCount, it is re-read from the native side on
        /// every access.
        /// </summary>
        public int RectCount
        {
            [SecuritySafeCritical]
            get
            {
                int RectCount;
                Marshal.ThrowExceptionForHR(pGetRectCount(pInterface, out RectCount));
                return RectCount;
            }
        }
                
        /// <summary>
        /// Boolean with the standard mapping. Its table slots run setter first, unlike most pairs.
        /// </summary>
        public bool Selected
        {
            [SecuritySafeCritical]
            get
            {
                short value;
                Marshal.ThrowExceptionForHR(pGetSelected(pInterface, out value));
                return (value == -1);
            }
            [SecuritySafeCritical]
            set
            {
                Marshal.ThrowExceptionForHR(pSetSelected(pInterface, (short)(value ? -1 : 0)));
            }
        }
                
        /// <summary>
        /// Each access is one native call with the value passed through unchanged.
        /// </summary>
        public ZONETYPE Type
        {
            [SecuritySafeCritical]
            get
            {
                ZONETYPE value;
                Marshal.ThrowExceptionForHR(pGetType(pInterface, out value));
                return value;
            }
            [SecuritySafeCritical]
            set
            {
                Marshal.ThrowExceptionForHR(pSetType(pInterface, value));
            }
        }
                
        /// <summary>
        /// Read-only identity that drives Equals and GetHashCode. Every read is a native call and
        /// can throw.
        /// </summary>
        public int UniqueID
        {
            [SecuritySafeCritical]
            get
            {
                int UniqueID;
                Marshal.ThrowExceptionForHR(pGetUniqueID(pInterface, out UniqueID));
                return UniqueID;
            }
        }
                
        /// <summary>
        /// String option using the same custom marshaler as FormFieldName. The setter does no null
        /// check of its own.
        /// </summary>
        public string UserDictSection
        {
            [SecuritySafeCritical]
            get
            {
                string value;
                Marshal.ThrowExceptionForHR(pGetUserDictSection(pInterface, out value));
                return value;
            }
            [SecuritySafeCritical]
            set
            {
                Marshal.ThrowExceptionForHR(pSetUserDictSection(pInterface, value));
            }
        }
                
        /// <summary>
        /// The local reuses the name FILLINGMETHOD, matching the delegate parameter. The value is
        /// passed through unchanged in both directions.
        /// </summary>
        public FILLINGMETHOD ZoneFillingMethod
        {
            [SecuritySafeCritical]
            get
            {
                FILLINGMETHOD FILLINGMETHOD;
                Marshal.ThrowExceptionForHR(pGetZoneFillingMethod(pInterface, out FILLINGMETHOD));
                return FILLINGMETHOD;
            }
            [SecuritySafeCritical]
            set
            {
                Marshal.ThrowExceptionForHR(pSetZoneFillingMethod(pInterface, value));
            }
        }
                
        #endregion Public Properties

        #region Overrides
        /// <summary>
        /// Two wrappers are equal when the native side reports the same UniqueID, even if they hold
        /// different interface pointers. For example, IDs 7 and 7 compare equal, while 7 and 8 do
        /// not. null or an object that is not a UserZone returns false without any native call.
        /// Otherwise the method makes two native calls, and a failure in either one throws instead
        /// of returning false.
        /// </summary>
        [SecuritySafeCritical]
        public override bool Equals(object obj)
        {
            var wrapper = obj as UserZone;
            // The null test must come first, because the || short-circuits and so wrapper.UniqueID
            // is never read on a null reference.
            if (wrapper == null || wrapper.UniqueID != UniqueID)
                return false;
            return true;
        }

        /// <summary>
        /// Returns UniqueID directly, so wrappers that Equals treats as equal always hash alike.
        /// The value is read from the native side on every call rather than stored, so hashing can
        /// throw just as UniqueID can.
        /// </summary>
        [SecuritySafeCritical]
        public override int GetHashCode()
        {
            return UniqueID;
        }
        #endregion Overrides
    }
}
