/*
 * Wraps a native COM-style interface pointer for a recognition zone and exposes its read-only
 * state as .NET methods and properties. The constructor reads the object's function table slot by
 * slot into typed delegates. Every member then calls one delegate with the shared pInterface
 * pointer and passes the returned HRESULT to Marshal.ThrowExceptionForHR, so a failure code
 * becomes an exception. Results are converted on the way out: interface pointers become wrapper
 * objects or null, short flags become Boolean, and strings and arrays go through custom
 * marshalers. Equality and hashing both use the zone's UniqueID, which is fetched from the native
 * side on every call.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security;
using DormeTra.RendaVan.NativeMarshalers;

namespace DormeTra.RendaVan
{
	/// <summary>
	/// Wrapper around one native zone interface; the pInterface pointer it calls through is set in
	/// the constructor and shared by every member below.
	/// </summary>
	public class OCRZone : CoClass
	{
		#region VTable Delegates
		/// <summary>
		/// Each delegate mirrors one native function: the interface pointer comes first as the
		/// implicit object argument, the int return is an HRESULT, and the actual result comes back
		/// through the out parameter.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int GetEngineDelegate([In]IntPtr pInterface, out IntPtr Engine);
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int GetDocumentDelegate([In]IntPtr pInterface, out IntPtr Document);
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int GetTypeDelegate([In]IntPtr pInterface, out ZONETYPE Type);
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int GetBoundingRectDelegate([In]IntPtr pInterface, out IPRORECT BoundingRect);
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int GetRectCountDelegate([In]IntPtr pInterface, out int RectCount);
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int GetPointCountDelegate([In]IntPtr pInterface, out int PointCount);
		/// <summary>
		/// Rect and Point take an index chosen by the caller and pass it straight to native code
		/// without a check on this side.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int RectDelegate([In]IntPtr pInterface, [In]int Index, out IPRORECT Rect);
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int PointDelegate([In]IntPtr pInterface, [In]int Index, out IPROPOINT Point);
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int GetModuleDelegate([In]IntPtr pInterface, out RECOGNITIONMODULE Module);
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int GetZoneFillingMethodDelegate([In]IntPtr pInterface, out FILLINGMETHOD FILLINGMETHOD);
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int GetFilterDelegate([In]IntPtr pInterface, out CHR_FILTER Filter);
		/// <summary>
		/// The out string is produced by NativeBstrMarshaler, which receives the native string the
		/// function writes and turns it into a managed string.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int GetUserDictSectionDelegate([In]IntPtr pInterface, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(NativeBstrMarshaler))] out string UserDictSection);
		/// <summary>
		/// The flag getters return a native short, and the Boolean properties below treat only -1
		/// as true.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int GetIgnoreCaseDelegate([In]IntPtr pInterface, out short IgnoreCase);
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int GetDisableUserDictDelegate([In]IntPtr pInterface, out short Disabled);
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int GetDisableVerticalDictDelegate([In]IntPtr pInterface, out short Disabled);
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int GetDisableSpellLangDictDelegate([In]IntPtr pInterface, out short Disabled);
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int GetDisableCorrectionDelegate([In]IntPtr pInterface, out short Disabled);
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int GetDisableUserCheckDelegate([In]IntPtr pInterface, out short Disabled);
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int GetIgnoreWhiteSpaceDelegate([In]IntPtr pInterface, out short IgnoreWhiteSpace);
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int GetCheckFullLinesDelegate([In]IntPtr pInterface, out short CheckFullLines);
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int GetIncludePunctuationDelegate([In]IntPtr pInterface, out short IncludePunctuation);
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int GetCorrectProperNamesDelegate([In]IntPtr pInterface, out short CorrectProperNames);
		/// <summary>
		/// The table cells come back as a raw interface pointer, which GetTableCells wraps or maps
		/// to null.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int GetTableCellsDelegate([In]IntPtr pInterface, out IntPtr TableCells);
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int GetFormFieldNameDelegate([In]IntPtr pInterface, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(NativeBstrMarshaler))] out string FormFieldName);
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int GetUniqueIDDelegate([In]IntPtr pInterface, out int UniqueID);
		/// <summary>
		/// NativeSafeArrayMarshaler converts the native array result into a managed BAR_TYPE array.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int GetBarTypesDelegate([In]IntPtr pInterface, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(NativeSafeArrayMarshaler))] out BAR_TYPE[] BarTypes);
		[EditorBrowsable(EditorBrowsableState.Never), SuppressUnmanagedCodeSecurity]
		internal delegate int GetBarBinaryModeDelegate([In]IntPtr pInterface, out short BarBinaryMode);
		#endregion

		#region VTable
		/// <summary>
		/// Function-table reader for this interface; the overriding VTable property hands the same
		/// instance to the CoClass base, which uses it for reference handling such as pAddRef.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal VTable vtable = new VTable();
		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal override VTable VTable { get { return vtable; } }

		/// <summary>
		/// One delegate per native function, bound in the constructor to the table slot at the
		/// matching position; calls made before binding would hit a null delegate.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never),DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetEngineDelegate pGetEngine;
		[EditorBrowsable(EditorBrowsableState.Never),DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetDocumentDelegate pGetDocument;
		[EditorBrowsable(EditorBrowsableState.Never),DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetTypeDelegate pGetType;
		[EditorBrowsable(EditorBrowsableState.Never),DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetBoundingRectDelegate pGetBoundingRect;
		[EditorBrowsable(EditorBrowsableState.Never),DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetRectCountDelegate pGetRectCount;
		[EditorBrowsable(EditorBrowsableState.Never),DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetPointCountDelegate pGetPointCount;
		[EditorBrowsable(EditorBrowsableState.Never),DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal RectDelegate pRect;
		[EditorBrowsable(EditorBrowsableState.Never),DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal PointDelegate pPoint;
		[EditorBrowsable(EditorBrowsableState.Never),DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetModuleDelegate pGetModule;
		[EditorBrowsable(EditorBrowsableState.Never),DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetZoneFillingMethodDelegate pGetZoneFillingMethod;
		[EditorBrowsable(EditorBrowsableState.Never),DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetFilterDelegate pGetFilter;
		[EditorBrowsable(EditorBrowsableState.Never),DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetUserDictSectionDelegate pGetUserDictSection;
		[EditorBrowsable(EditorBrowsableState.Never),DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetIgnoreCaseDelegate pGetIgnoreCase;
		[EditorBrowsable(EditorBrowsableState.Never),DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetDisableUserDictDelegate pGetDisableUserDict;
		[EditorBrowsable(EditorBrowsableState.Never),DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetDisableVerticalDictDelegate pGetDisableVerticalDict;
		[EditorBrowsable(EditorBrowsableState.Never),DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetDisableSpellLangDictDelegate pGetDisableSpellLangDict;
		[EditorBrowsable(EditorBrowsableState.Never),DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetDisableCorrectionDelegate pGetDisableCorrection;
		[EditorBrowsable(EditorBrowsableState.Never),DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetDisableUserCheckDelegate pGetDisableUserCheck;
		[EditorBrowsable(EditorBrowsableState.Never),DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetIgnoreWhiteSpaceDelegate pGetIgnoreWhiteSpace;
		[EditorBrowsable(EditorBrowsableState.Never),DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetCheckFullLinesDelegate pGetCheckFullLines;
		[EditorBrowsable(EditorBrowsableState.Never),DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetIncludePunctuationDelegate pGetIncludePunctuation;
		[EditorBrowsable(EditorBrowsableState.Never),DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetCorrectProperNamesDelegate pGetCorrectProperNames;
		[EditorBrowsable(EditorBrowsableState.Never),DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetTableCellsDelegate pGetTableCells;
		[EditorBrowsable(EditorBrowsableState.Never),DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetFormFieldNameDelegate pGetFormFieldName;
		[EditorBrowsable(EditorBrowsableState.Never),DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetUniqueIDDelegate pGetUniqueID;
		[EditorBrowsable(EditorBrowsableState.Never),DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetBarTypesDelegate pGetBarTypes;
		[EditorBrowsable(EditorBrowsableState.Never),DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetBarBinaryModeDelegate pGetBarBinaryMode;
		#endregion

		#region Constructor
		[SecuritySafeCritical]
		internal OCRZone(IntPtr ptrinterface, bool addref)
		{
			// The pointer must be stored before the table is read, because Initialize reads the
			// function table through it.
			pInterface = ptrinterface;
			// aux is a cursor into the function table. Each ReadFunction call receives it by ref
			// so the call can move it forward to the next slot. The reads below must therefore
			// keep the native interface's exact slot order: inserting, dropping or swapping one
			// read shifts every later delegate onto the wrong function, and that mismatch fails
			// only at call time, with wrong signatures.
			IntPtr aux = vtable.Initialize(pInterface, false);
			pGetEngine=vtable.ReadFunction<GetEngineDelegate>(ref aux);
			pGetDocument=vtable.ReadFunction<GetDocumentDelegate>(ref aux);
			pGetType=vtable.ReadFunction<GetTypeDelegate>(ref aux);
			pGetBoundingRect=vtable.ReadFunction<GetBoundingRectDelegate>(ref aux);
			pGetRectCount=vtable.ReadFunction<GetRectCountDelegate>(ref aux);
			pGetPointCount=vtable.ReadFunction<GetPointCountDelegate>(ref aux);
			pRect=vtable.ReadFunction<RectDelegate>(ref aux);
			pPoint=vtable.ReadFunction<PointDelegate>(ref aux);
			pGetModule=vtable.ReadFunction<GetModuleDelegate>(ref aux);
			pGetZoneFillingMethod=vtable.ReadFunction<GetZoneFillingMethodDelegate>(ref aux);
			pGetFilter=vtable.ReadFunction<GetFilterDelegate>(ref aux);
			pGetUserDictSection=vtable.ReadFunction<GetUserDictSectionDelegate>(ref aux);
			pGetIgnoreCase=vtable.ReadFunction<GetIgnoreCaseDelegate>(ref aux);
			pGetDisableUserDict=vtable.ReadFunction<GetDisableUserDictDelegate>(ref aux);
			pGetDisableVerticalDict=vtable.ReadFunction<GetDisableVerticalDictDelegate>(ref aux);
			pGetDisableSpellLangDict=vtable.ReadFunction<GetDisableSpellLangDictDelegate>(ref aux);
			pGetDisableCorrection=vtable.ReadFunction<GetDisableCorrectionDelegate>(ref aux);
			pGetDisableUserCheck=vtable.ReadFunction<GetDisableUserCheckDelegate>(ref aux);
			pGetIgnoreWhiteSpace=vtable.ReadFunction<GetIgnoreWhiteSpaceDelegate>(ref aux);
			pGetCheckFullLines=vtable.ReadFunction<GetCheckFullLinesDelegate>(ref aux);
			pGetIncludePunctuation=vtable.ReadFunction<GetIncludePunctuationDelegate>(ref aux);
			pGetCorrectProperNames=vtable.ReadFunction<GetCorrectProperNamesDelegate>(ref aux);
			pGetTableCells=vtable.ReadFunction<GetTableCellsDelegate>(ref aux);
			pGetFormFieldName=vtable.ReadFunction<GetFormFieldNameDelegate>(ref aux);
			pGetUniqueID=vtable.ReadFunction<GetUniqueIDDelegate>(ref aux);
			pGetBarTypes=vtable.ReadFunction<GetBarTypesDelegate>(ref aux);
			pGetBarBinaryMode=vtable.ReadFunction<GetBarBinaryModeDelegate>(ref aux);

			// With addref true the wrapper takes its own reference on the native object. The
			// getters in this class pass false when they wrap pointers from out parameters,
			// because under COM rules those pointers already carry a reference for the caller.
			if (addref)
				vtable.pAddRef(pInterface);
		}
		#endregion
		#region Methods
		[SecuritySafeCritical]
		public void GetEngine(out Engine Engine)
		{
			// Starting from IntPtr.Zero means a native call that succeeds without writing a
			// pointer yields a null wrapper instead of one around garbage.
			IntPtr local_Engine=IntPtr.Zero;
			// ThrowExceptionForHR throws only for failure HRESULTs (negative values) and returns
			// for success codes, including S_FALSE, so the conversion below still runs in that
			// case.
			Marshal.ThrowExceptionForHR(pGetEngine(pInterface, out local_Engine));
			// A null native pointer maps to a null Engine; otherwise the reference already handed
			// over by the out parameter is adopted without another AddRef.
			Engine = local_Engine==IntPtr.Zero ? null : new Engine(local_Engine,false);
		}
		[SecuritySafeCritical]
		public void GetDocument(out Document Document)
		{
			// Same pattern as GetEngine: a zero pointer becomes null, and a non-zero one is
			// wrapped without an extra AddRef.
			IntPtr local_Document=IntPtr.Zero;
			Marshal.ThrowExceptionForHR(pGetDocument(pInterface, out local_Document));
			Document = local_Document==IntPtr.Zero ? null : new Document(local_Document,false);
		}
		/// <summary>
		/// Returns the rectangle at Index as a struct copied by value. This side does no range
		/// check, so an index the native side rejects comes back as a failure HRESULT and is thrown
		/// as an exception.
		/// </summary>
		[SecuritySafeCritical]
		public IPRORECT Rect(int Index)
		{
			IPRORECT Rect;
			Marshal.ThrowExceptionForHR(pRect(pInterface,Index,out Rect));
			return Rect;
		}
		/// <summary>
		/// Index-based like Rect, but reads from the point list whose size PointCount reports; a
		/// rejected index is thrown as an exception.
		/// </summary>
		[SecuritySafeCritical]
		public IPROPOINT Point(int Index)
		{
			IPROPOINT Point;
			Marshal.ThrowExceptionForHR(pPoint(pInterface,Index,out Point));
			return Point;
		}
		[SecuritySafeCritical]
		public void GetTableCells(out TableCells TableCells)
		{
			// A zone without table cells can report a zero pointer, and the caller then gets null
			// instead of an exception.
			IntPtr local_TableCells=IntPtr.Zero;
			Marshal.ThrowExceptionForHR(pGetTableCells(pInterface, out local_TableCells));
			TableCells = local_TableCells==IntPtr.Zero ? null : new TableCells(local_TableCells,false);
		}
		#endregion

		#region Overrides
		/// <summary>
		/// Two wrappers are equal when their native UniqueID values match, even if they hold
		/// different interface pointers. For example, wrappers around pointers A and B that both
		/// report UniqueID 7 compare equal. Each comparison makes two native calls, and a failing
		/// call throws instead of returning false.
		/// </summary>
		[SecuritySafeCritical]
		public override bool Equals(object obj)
		{
			// The type test runs first, so null or a different type returns false before any
			// native call is made.
			if (!(obj is OCRZone other) || other.UniqueID!=this.UniqueID) return false;
			return true;
		}

		/// <summary>
		/// Uses the same UniqueID as Equals, which keeps equal wrappers in the same hash bucket; it
		/// also makes a native call and can throw.
		/// </summary>
		[SecuritySafeCritical]
		public override int GetHashCode()
		{
			return this.UniqueID;
		}		
		#endregion

		#region Properties
		/// <summary>
		/// Only a native value of -1 gives true; 0, or any other value such as 1, gives false. The
		/// other Boolean properties below follow the same rule.
		/// </summary>
		public Boolean BarBinaryMode {
			[SecuritySafeCritical]
			get { short BarBinaryMode; Marshal.ThrowExceptionForHR(pGetBarBinaryMode(pInterface,out BarBinaryMode)); return BarBinaryMode==-1;}
		}
		/// <summary>
		/// Every read calls native code and marshals the array again, so a caller that loops over
		/// the result should read the property once into a local.
		/// </summary>
		public BAR_TYPE[] BarTypes {
			[SecuritySafeCritical]
			get { BAR_TYPE[] BarTypes; Marshal.ThrowExceptionForHR(pGetBarTypes(pInterface,out BarTypes)); return BarTypes;}
		}
		/// <summary>
		/// The struct is returned by value, so changing the copy has no effect on the zone.
		/// </summary>
		public IPRORECT BoundingRect {
			[SecuritySafeCritical]
			get { IPRORECT BoundingRect; Marshal.ThrowExceptionForHR(pGetBoundingRect(pInterface,out BoundingRect)); return BoundingRect;}
		}
		public Boolean CheckFullLines {
			[SecuritySafeCritical]
			get { short CheckFullLines; Marshal.ThrowExceptionForHR(pGetCheckFullLines(pInterface,out CheckFullLines)); return CheckFullLines==-1;}
		}
		public Boolean CorrectProperNames {
			[SecuritySafeCritical]
			get { short CorrectProperNames; Marshal.ThrowExceptionForHR(pGetCorrectProperNames(pInterface,out CorrectProperNames)); return CorrectProperNames==-1;}
		}
		public Boolean DisableCorrection {
			[SecuritySafeCritical]
			get { short Disabled; Marshal.ThrowExceptionForHR(pGetDisableCorrection(pInterface,out Disabled)); return Disabled==-1;}
		}
		public Boolean DisableSpellLangDict {
			[SecuritySafeCritical]
			get { short Disabled; Marshal.ThrowExceptionForHR(pGetDisableSpellLangDict(pInterface,out Disabled)); return Disabled==-1;}
		}
		public Boolean DisableUserCheck {
			[SecuritySafeCritical]
			get { short Disabled; Marshal.ThrowExceptionForHR(pGetDisableUserCheck(pInterface,out Disabled)); return Disabled==-1;}
		}
		public Boolean DisableUserDict {
			[SecuritySafeCritical]
			get { short Disabled; Marshal.ThrowExceptionForHR(pGetDisableUserDict(pInterface,out Disabled)); return Disabled==-1;}
		}
		public Boolean DisableVerticalDict {
			[SecuritySafeCritical]
			get { short Disabled; Marshal.ThrowExceptionForHR(pGetDisableVerticalDict(pInterface,out Disabled)); return Disabled==-1;}
		}
		/// <summary>
		/// The filter value is passed through exactly as the native side reports it, with no
		/// translation.
		/// </summary>
		public CHR_FILTER Filter {
			[SecuritySafeCritical]
			get { CHR_FILTER Filter; Marshal.ThrowExceptionForHR(pGetFilter(pInterface,out Filter)); return Filter;}
		}
		/// <summary>
		/// The name comes from NativeBstrMarshaler; the getter adds no handling of its own for a
		/// null or empty result.
		/// </summary>
		public String  FormFieldName {
			[SecuritySafeCritical]
			get { string FormFieldName; Marshal.ThrowExceptionForHR(pGetFormFieldName(pInterface,out FormFieldName)); return FormFieldName;}
		}
		public Boolean IgnoreCase {
			[SecuritySafeCritical]
			get { short IgnoreCase; Marshal.ThrowExceptionForHR(pGetIgnoreCase(pInterface,out IgnoreCase)); return IgnoreCase==-1;}
		}
		public Boolean IgnoreWhiteSpace {
			[SecuritySafeCritical]
			get { short IgnoreWhiteSpace; Marshal.ThrowExceptionForHR(pGetIgnoreWhiteSpace(pInterface,out IgnoreWhiteSpace)); return IgnoreWhiteSpace==-1;}
		}
		public Boolean IncludePunctuation {
			[SecuritySafeCritical]
			get { short IncludePunctuation; Marshal.ThrowExceptionForHR(pGetIncludePunctuation(pInterface,out IncludePunctuation)); return IncludePunctuation==-1;}
		}
		public RECOGNITIONMODULE Module {
			[SecuritySafeCritical]
			get { RECOGNITIONMODULE Module; Marshal.ThrowExceptionForHR(pGetModule(pInterface,out Module)); return Module;}
		}
		/// <summary>
		/// The count and each Point(Index) are separate native calls, so a loop should read the
		/// count once before it starts calling Point.
		/// </summary>
		public Int32 PointCount {
			[SecuritySafeCritical]
			get { int PointCount; Marshal.ThrowExceptionForHR(pGetPointCount(pInterface,out PointCount)); return PointCount;}
		}
		/// <summary>
		/// As with PointCount, read the count once and then call Rect for each index instead of
		/// re-reading it on every pass through a loop.
		/// </summary>
		public Int32 RectCount {
			[SecuritySafeCritical]
			get { int RectCount; Marshal.ThrowExceptionForHR(pGetRectCount(pInterface,out RectCount)); return RectCount;}
		}
		public ZONETYPE Type {
			[SecuritySafeCritical]
			get { ZONETYPE Type; Marshal.ThrowExceptionForHR(pGetType(pInterface,out Type)); return Type;}
		}
		/// <summary>
		/// This value drives both Equals and GetHashCode; every read is a fresh native call that
		/// can throw on a failure HRESULT.
		/// </summary>
		public Int32 UniqueID {
			[SecuritySafeCritical]
			get { int UniqueID; Marshal.ThrowExceptionForHR(pGetUniqueID(pInterface,out UniqueID)); return UniqueID;}
		}
		/// <summary>
		/// Like FormFieldName, the string passes through NativeBstrMarshaler and is returned
		/// unchanged.
		/// </summary>
		public String  UserDictSection {
			[SecuritySafeCritical]
			get { string UserDictSection; Marshal.ThrowExceptionForHR(pGetUserDictSection(pInterface,out UserDictSection)); return UserDictSection;}
		}
		/// <summary>
		/// The local is named after its enum type; the value is returned exactly as the native call
		/// writes it.
		/// </summary>
		public FILLINGMETHOD ZoneFillingMethod {
			[SecuritySafeCritical]
			get { FILLINGMETHOD FILLINGMETHOD; Marshal.ThrowExceptionForHR(pGetZoneFillingMethod(pInterface,out FILLINGMETHOD)); return FILLINGMETHOD;}
		}
		#endregion
	}
}
