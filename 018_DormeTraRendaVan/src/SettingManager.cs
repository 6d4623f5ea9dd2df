/*
 * Wraps a native COM settings-manager interface so managed code can call it. The constructor reads
 * one delegate per vtable slot, in slot order, from the raw interface pointer. Each public member
 * then calls its delegate with pInterface as the first argument and turns a failing HRESULT into
 * an exception through Marshal.ThrowExceptionForHR. Managed arguments are packed into Variant
 * values before a call and cleared after it. Interface pointers returned by the native side are
 * wrapped in SettingNode, Engine, Document, SettingManager or an enumerator, or become null when
 * the pointer is zero. All members share the inherited pInterface and the VTable read at
 * construction.
 */
using DormeTra.RendaVan.NativeMarshalers;
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;

namespace DormeTra.RendaVan
{
	/// <summary>
	/// Implements IEnumerable so a settings manager can be walked with foreach, with items produced
	/// by the native enumerator as SettingNode objects.
	/// </summary>
	public class SettingManager : CoClass, IEnumerable
	{
		#region Interface to VTable
		/// <summary>
		/// Each of these delegate fields is bound once, in the constructor. Only the constructor's
		/// read sequence decides which native slot each field gets; the order of the declarations
		/// here has no effect.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal Get_NewEnumDelegate pGet_NewEnum;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetCountDelegate pGetCount;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetItemDelegate pGetItem;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal SetSettingValueDelegate pSetSettingValue;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetSettingValueDelegate pGetSettingValue;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetEngineDelegate pGetEngine;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal SaveDelegate pSave;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal LoadDelegate pLoad;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal SetDefaultsDelegate pSetDefaults;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal AddBasicSettingDelegate pAddBasicSetting;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal AddArraySettingDelegate pAddArraySetting;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal AddEnumSettingDelegate pAddEnumSetting;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal DeleteSettingDelegate pDeleteSetting;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal CloneDelegate pClone;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal DefaultSettingValueDelegate pDefaultSettingValue;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal CopySettingDelegate pCopySetting;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetDocumentDelegate pGetDocument;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal SetProfileDelegate pSetProfile;
		#endregion

		#region Constructors
		/// <summary>
		/// Holds the vtable reader. Initialize and the IUnknown entries such as pAddRef are reached
		/// through it, while the interface-specific slots are copied into the p* delegate fields.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal VTable vtable = new VTable();

		/// <summary>
		/// Takes a raw interface pointer. With addref false the wrapper adopts a reference the
		/// caller already owns, and every method below passes false when it wraps an out pointer.
		/// With addref true the wrapper adds its own reference.
		/// </summary>
		[SecuritySafeCritical]
		internal SettingManager(IntPtr ptrinterface, bool addref)
		{
			pInterface = ptrinterface;
			// The returned pointer is the starting point for the slot reads that follow.
			var vtableptr = vtable.Initialize(pInterface, false);
			// vtableptr is passed by ref to every read, so these calls depend on their order. They
			// must follow the native slot order exactly; inserting, removing or swapping a line
			// moves every later delegate onto the wrong function.
			pGet_NewEnum = vtable.ReadFunction<Get_NewEnumDelegate>(ref vtableptr);
			pGetCount = vtable.ReadFunction<GetCountDelegate>(ref vtableptr);
			pGetItem = vtable.ReadFunction<GetItemDelegate>(ref vtableptr);
			pSetSettingValue = vtable.ReadFunction<SetSettingValueDelegate>(ref vtableptr);
			pGetSettingValue = vtable.ReadFunction<GetSettingValueDelegate>(ref vtableptr);
			pGetEngine = vtable.ReadFunction<GetEngineDelegate>(ref vtableptr);
			pSave = vtable.ReadFunction<SaveDelegate>(ref vtableptr);
			pLoad = vtable.ReadFunction<LoadDelegate>(ref vtableptr);
			pSetDefaults = vtable.ReadFunction<SetDefaultsDelegate>(ref vtableptr);
			pAddBasicSetting = vtable.ReadFunction<AddBasicSettingDelegate>(ref vtableptr);
			pAddArraySetting = vtable.ReadFunction<AddArraySettingDelegate>(ref vtableptr);
			pAddEnumSetting = vtable.ReadFunction<AddEnumSettingDelegate>(ref vtableptr);
			pDeleteSetting = vtable.ReadFunction<DeleteSettingDelegate>(ref vtableptr);
			pClone = vtable.ReadFunction<CloneDelegate>(ref vtableptr);
			pDefaultSettingValue = vtable.ReadFunction<DefaultSettingValueDelegate>(ref vtableptr);
			pCopySetting = vtable.ReadFunction<CopySettingDelegate>(ref vtableptr);
			pGetDocument = vtable.ReadFunction<GetDocumentDelegate>(ref vtableptr);
			pSetProfile = vtable.ReadFunction<SetProfileDelegate>(ref vtableptr);

			// Runs only after all slots are bound. With addref false no extra reference is taken.
			if (addref)
			{
				vtable.pAddRef(pInterface);
			}
		}

		/// <summary>
		/// Overrides the base CoClass member so code in the base class reaches the same table this
		/// constructor filled.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal override VTable VTable
		{
			get { return vtable; }
		}
		#endregion

		#region Methods
		[SecuritySafeCritical]
		public IEnumerator GetEnumerator()
		{
			IntPtr enumval;
			// A failing HRESULT throws before enumval is used. A success code with a zero pointer
			// returns null instead of an enumerator.
			Marshal.ThrowExceptionForHR(pGet_NewEnum(pInterface, out enumval));
			return enumval == IntPtr.Zero ? null : new Enumerator<SettingNode>(enumval);
		}

		[SecuritySafeCritical]
		public void GetItem(object Item, out SettingNode SettingNode)
		{
			// The object is packed into a Variant for the native call, and the Variant is cleared
			// once the call has returned.
			var item = Variant.ToVariant(Item);
			Marshal.ThrowExceptionForHR(pGetItem(pInterface, item, out var settingNodePtr));
			item.Clear();
			// Passing false makes the SettingNode take over the reference returned through the out
			// pointer instead of adding another one.
			SettingNode = settingNodePtr == IntPtr.Zero ? null : new SettingNode(settingNodePtr, false);
		}

		[SecuritySafeCritical]
		public void SetSettingValue(string FullName, int Index, object SettingValue)
		{
			var settingvalue = Variant.ToVariant(SettingValue);
			Marshal.ThrowExceptionForHR(pSetSettingValue(pInterface, FullName, Index, settingvalue));
			settingvalue.Clear();
		}

		[SecuritySafeCritical]
		public object GetSettingValue(string FullName, int Index = -1)
		{
			Marshal.ThrowExceptionForHR(pGetSettingValue(pInterface, FullName, Index, out var settingvalue));
			// The Variant is converted to a managed object before Clear, because clearing it first
			// would release the data ToObject has to read.
			var ret = settingvalue.ToObject();
			settingvalue.Clear();
			return ret;
		}

		[SecuritySafeCritical]
		public void GetEngine(out Engine Engine)
		{
			Marshal.ThrowExceptionForHR(pGetEngine(pInterface, out var enginePtr));
			Engine = enginePtr == IntPtr.Zero ? null : new Engine(enginePtr, false);
		}

		[SecuritySafeCritical]
		public void Save(string FileName, bool Full = false, bool Append = false)
		{
			// Each bool becomes a COM VARIANT_BOOL short: VARIANT_TRUE (-1) or VARIANT_FALSE (0).
			// For example, Save("a", true) sends Full = -1 and Append = 0.
			Marshal.ThrowExceptionForHR(pSave(pInterface, FileName, Full ? (short)VARIANT_BOOL.VARIANT_TRUE : (short)VARIANT_BOOL.VARIANT_FALSE, Append ? (short)VARIANT_BOOL.VARIANT_TRUE : (short)VARIANT_BOOL.VARIANT_FALSE));
		}

		[SecuritySafeCritical]
		public void Load(string FileName)
		{
			Marshal.ThrowExceptionForHR(pLoad(pInterface, FileName));
		}

		[SecuritySafeCritical]
		public void SetDefaults()
		{
			Marshal.ThrowExceptionForHR(pSetDefaults(pInterface));
		}

		/// <summary>
		/// Flags is optional and defaults to STSFLG_DEFAULT. Because an out parameter follows it, a
		/// C# caller who omits Flags has to pass SettingNode as a named argument.
		/// </summary>
		[SecuritySafeCritical]
		public void AddBasicSetting(string FullName, object DefaultValue, [Optional] [DefaultParameterValue(STSAPICONSTANTS.STSFLG_DEFAULT)] STSAPICONSTANTS Flags, out SettingNode SettingNode)
		{
			var defaultvalue = Variant.ToVariant(DefaultValue);
			Marshal.ThrowExceptionForHR(pAddBasicSetting(pInterface, FullName, defaultvalue, Flags, out var ptr));
			defaultvalue.Clear();
			SettingNode = ptr == IntPtr.Zero ? null : new SettingNode(ptr, false);
		}

		[SecuritySafeCritical]
		public void AddArraySetting(string FullName, object DefaultValues, [Optional] [DefaultParameterValue(STSAPICONSTANTS.STSFLG_DEFAULT)] STSAPICONSTANTS Flags, out SettingNode SettingNode)
		{
			// DefaultValues crosses as a single Variant. Whatever array the caller supplies is
			// converted by Variant.ToVariant as a whole, not element by element here.
			var defaultvalues = Variant.ToVariant(DefaultValues);
			Marshal.ThrowExceptionForHR(pAddArraySetting(pInterface, FullName, defaultvalues, Flags, out var ptr));
			defaultvalues.Clear();
			SettingNode = ptr == IntPtr.Zero ? null : new SettingNode(ptr, false);
		}

		[SecuritySafeCritical]
		public void AddEnumSetting(string FullName, int DefaultValue, object EnumValues, object EnumNames, [Optional] [DefaultParameterValue(STSAPICONSTANTS.STSFLG_DEFAULT)] STSAPICONSTANTS Flags, out SettingNode SettingNode)
		{
			// Both Variants are built before the native call and both are cleared after it.
			// DefaultValue crosses as a plain int and needs no Variant.
			var enumvalues = Variant.ToVariant(EnumValues);
			var enumnames = Variant.ToVariant(EnumNames);
			Marshal.ThrowExceptionForHR(pAddEnumSetting(pInterface, FullName, DefaultValue, enumvalues, enumnames, Flags, out var ptr));
			enumvalues.Clear();
			enumnames.Clear();
			SettingNode = ptr == IntPtr.Zero ? null : new SettingNode(ptr, false);
		}

		[SecuritySafeCritical]
		public void DeleteSetting(string FullName, bool Recursive = false)
		{
			// Recursive is converted to VARIANT_BOOL in the same way as in Save.
			Marshal.ThrowExceptionForHR(pDeleteSetting(pInterface, FullName, Recursive ? (short)VARIANT_BOOL.VARIANT_TRUE : (short)VARIANT_BOOL.VARIANT_FALSE));
		}

		[SecuritySafeCritical]
		public void Clone(out SettingManager SettingManager)
		{
			Marshal.ThrowExceptionForHR(pClone(pInterface, out var ptr));
			// The clone gets its own wrapper and its own vtable read, and addref is false so the
			// wrapper owns the returned reference.
			SettingManager = ptr == IntPtr.Zero ? null : new SettingManager(ptr, false);
		}

		[SecuritySafeCritical]
		public object DefaultSettingValue(string FullName, int Index = -1)
		{
			// Follows the same pattern as GetSettingValue but calls the default-value slot, so
			// Index is again passed through unchanged.
			Marshal.ThrowExceptionForHR(pDefaultSettingValue(pInterface, FullName, Index, out var defaultvalue));
			var ret = defaultvalue.ToObject();
			defaultvalue.Clear();
			return ret;
		}

		[SecuritySafeCritical]
		public void CopySetting(string FullName, SettingManager CopyTo, bool Recursive = false)
		{
			// A null CopyTo is sent as a zero pointer instead of being rejected here. Otherwise
			// only the target's raw pInterface crosses to the native side.
			Marshal.ThrowExceptionForHR(pCopySetting(pInterface, FullName, CopyTo == null ? IntPtr.Zero : CopyTo.pInterface, Recursive ? (short)VARIANT_BOOL.VARIANT_TRUE : (short)VARIANT_BOOL.VARIANT_FALSE));
		}

		[SecuritySafeCritical]
		public void GetDocument(out Document Document)
		{
			Marshal.ThrowExceptionForHR(pGetDocument(pInterface, out var documentPtr));
			// Passing false means the Document wrapper takes over the reference returned through
			// the out pointer.
			Document = documentPtr == IntPtr.Zero ? null : new Document(documentPtr, false);
		}
		#endregion

		#region Properties
		public int Count
		{
			[SecuritySafeCritical]
			get
			{
				int count;
				// Every read of Count makes a native call, so nothing is cached and the value
				// includes settings added or deleted since the last read.
				Marshal.ThrowExceptionForHR(pGetCount(pInterface, out count));
				return count;
			}
		}
		/// <summary>
		/// Write-only: only a setter exists, bound to the SetProfile slot. The string uses the same
		/// custom marshaler as setting names.
		/// </summary>
		public string Profile
		{
			[SecuritySafeCritical]
			set { Marshal.ThrowExceptionForHR(pSetProfile(pInterface, value)); }
		}
		#endregion

		#region Delegates
		/// <summary>
		/// Every delegate takes the interface pointer first, as a COM method with an explicit this
		/// does, and returns the raw HRESULT as an int. SuppressUnmanagedCodeSecurity skips the
		/// code-access security stack walk on each call. String parameters go through the custom
		/// marshaler named in MarshalAs instead of default string marshaling.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int AddArraySettingDelegate([In] IntPtr pInterface, [In] [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] string FullName, [In] Variant DefaultValues, [In] STSAPICONSTANTS Flags, out IntPtr SettingNode);

		[EditorBrowsable(EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int AddBasicSettingDelegate([In] IntPtr pInterface, [In] [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] string FullName, [In] Variant DefaultValue, [In] STSAPICONSTANTS Flags, out IntPtr SettingNode);

		[EditorBrowsable(EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int AddEnumSettingDelegate([In] IntPtr pInterface, [In] [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] string FullName, [In] int DefaultValue, [In] Variant EnumValues, [In] Variant EnumNames, [In] STSAPICONSTANTS Flags, out IntPtr SettingNode);

		/// <summary>
		/// The out IntPtr arrives as a raw pointer and is wrapped by the calling method, not by
		/// marshaling.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int CloneDelegate([In] IntPtr pInterface, out IntPtr SettingManager);

		[EditorBrowsable(EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int CopySettingDelegate([In] IntPtr pInterface, [In] [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] string FullName, [In] IntPtr CopyTo, [In] short Recursive);

		/// <summary>
		/// The out Variant is converted and cleared by the wrapper method after the call.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int DefaultSettingValueDelegate([In] IntPtr pInterface, [In] [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] string FullName, [In] int Index, out Variant DefSettingValue);

		[EditorBrowsable(EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int DeleteSettingDelegate([In] IntPtr pInterface, [In] [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] string FullName, [In] short Recursive);

		[EditorBrowsable(EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int GetCountDelegate([In] IntPtr pInterface, out int Count);

		[EditorBrowsable(EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int GetDocumentDelegate([In] IntPtr pInterface, out IntPtr Document);

		[EditorBrowsable(EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int GetEngineDelegate([In] IntPtr pInterface, out IntPtr Engine);

		[EditorBrowsable(EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int GetItemDelegate([In] IntPtr pInterface, [In] Variant Item, out IntPtr SettingNode);

		[EditorBrowsable(EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int GetSettingValueDelegate([In] IntPtr pInterface, [In] [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] string FullName, [In] int Index, out Variant SettingValue);

		[EditorBrowsable(EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int Get_NewEnumDelegate([In] IntPtr pInterface, out IntPtr pEnum);

		[EditorBrowsable(EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int LoadDelegate([In] IntPtr pInterface, [In] [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] string FileName);

		/// <summary>
		/// Full and Append are typed as short because the native side takes VARIANT_BOOL, not a
		/// managed bool.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int SaveDelegate([In] IntPtr pInterface, [In] [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] string FileName, [In] short Full, [In] short Append);

		/// <summary>
		/// Takes only the interface pointer; resetting to defaults happens entirely on the native
		/// side.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int SetDefaultsDelegate([In] IntPtr pInterface);

		[EditorBrowsable(EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int SetProfileDelegate([In] IntPtr pInterface, [In] [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] string value);

		[EditorBrowsable(EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int SetSettingValueDelegate([In] IntPtr pInterface, [In] [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] string FullName, [In] int Index, [In] Variant SettingValue);
		#endregion
	}
}
