using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Security;
using DormeTra.RendaVan.NativeMarshalers;
namespace DormeTra.RendaVan {
	/// <summary>
	/// Provides a structure to group settings.
	/// </summary>
	public class SettingNode : CoClass, System.Collections.IEnumerable {
		#region Function Pointer Types

		///<exclude />
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int GetEnumInfoDelegate([In] System.IntPtr pInterface,
			out DormeTra.RendaVan.NativeMarshalers.Variant EnumValues,
			out DormeTra.RendaVan.NativeMarshalers.Variant EnumNames);
		///<exclude />
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int GetNameDelegate([In] System.IntPtr pInterface,
			[MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] out string Name);
		///<exclude />
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int GetFullNameDelegate([In] System.IntPtr pInterface,
			[MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] out string FullName);
		///<exclude />
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int GetHasSettingDelegate([In] System.IntPtr pInterface,
			out short HasSetting);
		///<exclude />
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int GetTypeDelegate([In] System.IntPtr pInterface,
			out STSTYPES Type);
		///<exclude />
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int GetArraySizeDelegate([In] System.IntPtr pInterface,
			out int ArraySize);
		///<exclude />
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int DefaultValueDelegate([In] System.IntPtr pInterface,
			[In] int Index,
			out DormeTra.RendaVan.NativeMarshalers.Variant DefaultValue);
		///<exclude />
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int SetValueDelegate([In] System.IntPtr pInterface,
			[In] int Index,
			[In] DormeTra.RendaVan.NativeMarshalers.Variant Value);
		///<exclude />
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int GetValueDelegate([In] System.IntPtr pInterface,
			[In] int Index,
			out DormeTra.RendaVan.NativeMarshalers.Variant Value);
		///<exclude />
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int GetSymbolicValueDelegate([In] System.IntPtr pInterface,
			[MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] out string SymbolicValue);
		///<exclude />
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int IsFlagSetDelegate([In] System.IntPtr pInterface,
			[In] STSAPICONSTANTS Flag,
			out short Set);
		///<exclude />
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int Get_NewEnumDelegate([In] System.IntPtr pInterface,
			out System.IntPtr pEnum);
		///<exclude />
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int GetCountDelegate([In] System.IntPtr pInterface,
			out int Count);
		///<exclude />
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int GetItemDelegate([In] System.IntPtr pInterface,
			[In] DormeTra.RendaVan.NativeMarshalers.Variant Item,
			out System.IntPtr SettingNode);
		///<exclude />
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int SaveDelegate([In] System.IntPtr pInterface,
			[In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] string FileName,
			[In] short Full,
			[In] short Append);
		///<exclude />
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int SetToDefaultDelegate([In] System.IntPtr pInterface,
			[In] short Recursive);
		///<exclude />
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int SetToDefaultAtDelegate([In] System.IntPtr pInterface,
			[In] int Index);
		///<exclude />
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int AddBasicSettingDelegate([In] System.IntPtr pInterface,
			[In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] string Name,
			[In] DormeTra.RendaVan.NativeMarshalers.Variant DefaultValue,
			[In] int Flags,
			out System.IntPtr SettingNode);
		///<exclude />
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int AddArraySettingDelegate([In] System.IntPtr pInterface,
			[In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] string Name,
			[In] DormeTra.RendaVan.NativeMarshalers.Variant DefaultValues,
			[In] int Flags,
			out System.IntPtr SettingNode);
		///<exclude />
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int AddEnumSettingDelegate([In] System.IntPtr pInterface,
			[In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] string Name,
			[In] int DefaultValue,
			[In] DormeTra.RendaVan.NativeMarshalers.Variant EnumValues,
			[In] DormeTra.RendaVan.NativeMarshalers.Variant EnumNames,
			[In] int Flags,
			out System.IntPtr SettingNode);
		///<exclude />
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int DeleteSettingDelegate([In] System.IntPtr pInterface,
			[In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] string Name,
			[In] short Recursive);

		#endregion

		#region Function Pointers

		///<exclude />
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		internal GetNameDelegate pGetName;
		///<exclude />
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		internal GetFullNameDelegate pGetFullName;
		///<exclude />
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		internal GetHasSettingDelegate pGetHasSetting;
		///<exclude />
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		internal GetTypeDelegate pGetType;
		///<exclude />
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		internal GetArraySizeDelegate pGetArraySize;
		///<exclude />
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		internal DefaultValueDelegate pDefaultValue;
		///<exclude />
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		internal SetValueDelegate pSetValue;
		///<exclude />
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		internal GetValueDelegate pGetValue;
		///<exclude />
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		internal GetSymbolicValueDelegate pGetSymbolicValue;
		///<exclude />
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		internal IsFlagSetDelegate pIsFlagSet;
		///<exclude />
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		internal Get_NewEnumDelegate pGet_NewEnum;
		///<exclude />
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		internal GetCountDelegate pGetCount;
		///<exclude />
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		internal GetItemDelegate pGetItem;
		///<exclude />
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		internal SaveDelegate pSave;
		///<exclude />
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		internal SetToDefaultDelegate pSetToDefault;
		///<exclude />
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		internal SetToDefaultAtDelegate pSetToDefaultAt;
		///<exclude />
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		internal AddBasicSettingDelegate pAddBasicSetting;
		///<exclude />
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		internal AddArraySettingDelegate pAddArraySetting;
		///<exclude />
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		internal AddEnumSettingDelegate pAddEnumSetting;
		///<exclude />
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		internal DeleteSettingDelegate pDeleteSetting;
		///<exclude />
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		internal GetEnumInfoDelegate pGetEnumInfo;
		#endregion
		
		#region Dynamic VTable
		///<exclude />
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		internal override VTable VTable {
			get { return vtable; }
		}
		///<exclude />
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		internal VTable vtable = new VTable();
		#endregion
		/// <summary>
		/// Initializes a new instance of the <see cref="DormeTra.RendaVan.SettingNode"/> class.
		/// </summary>
		/// <param name="ptrinterface">Typed or untyped pointer/value of type System.IntPtr to be wrapped by .NET class</param>
		/// <param name="addref">
		/// Increment reference count by 1. Must be true if receiving an interface from a call that
		/// does not perform, AddRef on this object.
		/// </param>
		/// <exclude />
		[System.Security.SecuritySafeCritical]
		internal SettingNode(System.IntPtr ptrinterface, bool addref)
		{
			this.pInterface = ptrinterface;
			// Wraps the pointer as given. Whether it gains a reference here depends only on addref
			// further down.
			System.IntPtr pos = vtable.Initialize(this.pInterface, false);
			// The ReadFunction calls must stay in exactly this order. Each call reads the next
			// slot at pos and advances it, so the order has to match the native interface's method
			// layout. Inserting, removing or swapping a line would bind every later delegate to
			// the wrong native method.
			this.pGetName = vtable.ReadFunction<GetNameDelegate>(ref pos);
			this.pGetFullName = vtable.ReadFunction<GetFullNameDelegate>(ref pos);
			this.pGetHasSetting = vtable.ReadFunction<GetHasSettingDelegate>(ref pos);
			this.pGetType = vtable.ReadFunction<GetTypeDelegate>(ref pos);
			this.pGetArraySize = vtable.ReadFunction<GetArraySizeDelegate>(ref pos);
			this.pDefaultValue = vtable.ReadFunction<DefaultValueDelegate>(ref pos);
			this.pSetValue = vtable.ReadFunction<SetValueDelegate>(ref pos);
			this.pGetValue = vtable.ReadFunction<GetValueDelegate>(ref pos);
			this.pGetSymbolicValue = vtable.ReadFunction<GetSymbolicValueDelegate>(ref pos);
			this.pIsFlagSet = vtable.ReadFunction<IsFlagSetDelegate>(ref pos);
			this.pGet_NewEnum = vtable.ReadFunction<Get_NewEnumDelegate>(ref pos);
			this.pGetCount = vtable.ReadFunction<GetCountDelegate>(ref pos);
			this.pGetItem = vtable.ReadFunction<GetItemDelegate>(ref pos);
			this.pSave = vtable.ReadFunction<SaveDelegate>(ref pos);
			this.pSetToDefault = vtable.ReadFunction<SetToDefaultDelegate>(ref pos);
			this.pSetToDefaultAt = vtable.ReadFunction<SetToDefaultAtDelegate>(ref pos);
			this.pAddBasicSetting = vtable.ReadFunction<AddBasicSettingDelegate>(ref pos);
			this.pAddArraySetting = vtable.ReadFunction<AddArraySettingDelegate>(ref pos);
			this.pAddEnumSetting = vtable.ReadFunction<AddEnumSettingDelegate>(ref pos);
			this.pDeleteSetting = vtable.ReadFunction<DeleteSettingDelegate>(ref pos);
			// This must remain the last slot read. Any slot added to the native interface after
			// GetEnumInfo has to be read after this line.
			this.pGetEnumInfo = vtable.ReadFunction<GetEnumInfoDelegate>(ref pos);
			// COM hands back out-parameter interface pointers already AddRef'd. The wrappers
			// created in this class for GetItem and the Add methods therefore pass false. Passing
			// true for such a pointer would add a second reference that nothing balances.
			if (addref) {
				this.vtable.pAddRef(this.pInterface);
			}
		}
		/// <summary>
		/// Invokes the <see cref="STSAPI.ISetting.DefaultValue"/> method.
		/// </summary>
		/// <param name="Index">Parameter can be a default parameter. <para>If this parameter is unspecified or
		/// specified with -1 then the default value placed in command(s) is returned;
		/// if this parameter's value is between 0 and ArraySize then the return value is
		/// a specified value in the array of default values for the command.</para></param>
		/// <returns>Return value</returns>
		[System.Security.SecuritySafeCritical]
		public object /*Variant*/ DefaultValue(int Index = -1)
		{
			NativeMarshalers.Variant DefaultValue__NaObject;
			// Index -1 (the default) asks for the setting's whole default value. Indexes from 0
			// upward pick one element of an array setting's default values. A failing HRESULT is
			// turned into a managed exception before the out variant is read.
			Marshal.ThrowExceptionForHR(this.pDefaultValue(this.pInterface, Index, out DefaultValue__NaObject));
			// The native variant is converted to a managed object first and cleared afterwards.
			// The returned object therefore does not depend on native memory that Clear releases.
			var DefaultValue__ = DefaultValue__NaObject.ToObject();
			DefaultValue__NaObject.Clear();
			return DefaultValue__;
		}

		/// <summary>
		/// Invokes the <see cref="STSAPI.ISetting.SetValue"/> method.
		/// </summary>
		/// <param name="Index">Element index in the array of parameter values if this is an array type
		/// setting as determined by ISetting::IsFlagSet.</param>
		/// <param name="Value">System.Object to be wrapped in a native Variant</param>
		[System.Security.SecuritySafeCritical]
		public void SetValue(int Index, object /*Variant*/ Value)
		{
			// The managed value is wrapped in a native variant that this method owns. It is
			// cleared only after the native call returns.
			NativeMarshalers.Variant Value__NaObject = NativeMarshalers.Variant.ToVariant(Value);
			// For a non-array setting the Index is passed through unchanged. Its meaning for such
			// settings is decided by the native side.
			Marshal.ThrowExceptionForHR(this.pSetValue(this.pInterface, Index, Value__NaObject));
			Value__NaObject.Clear();
		}

		/// <summary>
		/// Invokes the <see cref="STSAPI.ISetting.GetValue"/> method.
		/// </summary>
		/// <param name="Index">Parameter can be a default parameter. <para>If this parameter is unspecified or
		/// specified with -1 then GetValue returns the value placed in Setting object.
		/// If this parameter's value is between 0 and ArraySize then this parameter
		/// specifies an element in the array of values of Setting object.</para></param>
		/// <returns>Return value</returns>
		[System.Security.SecuritySafeCritical]
		public object /*Variant*/ GetValue(int Index = -1)
		{
			NativeMarshalers.Variant Value__NaObject;
			Marshal.ThrowExceptionForHR(this.pGetValue(this.pInterface, Index, out Value__NaObject));
			// The value is taken out before Clear, so the caller gets a managed copy and not a
			// view of freed native storage.
			var Value__ = Value__NaObject.ToObject();
			Value__NaObject.Clear();
			return Value__;
		}

		/// <summary>
		/// Invokes the <see cref="STSAPI.ISetting.IsFlagSet"/> method.
		/// </summary>
		/// <param name="Flag">Which flag is to be checked (see <see cref="T:DormeTra.RendaVan.STSAPICONSTANTS">STSAPICONSTANTS Enumeration</see>)</param>
		/// <returns>Return value</returns>
		[System.Security.SecuritySafeCritical]
		public bool IsFlagSet(STSAPICONSTANTS Flag)
		{
			short Set__Orig;
			Marshal.ThrowExceptionForHR(this.pIsFlagSet(this.pInterface, Flag, out Set__Orig));
			// The native flag is a COM boolean, where true is -1. Only -1 maps to true; 0 and any
			// other value read as false.
			bool Set__ = Set__Orig == -1;
			return Set__;
		}

		/// <summary>
		/// Invokes the <see cref="STSAPI.ISetting._NewEnum"/> method.
		/// </summary>
		/// <returns>Return value</returns>
		[System.Security.SecuritySafeCritical]
		public System.Collections.IEnumerator /*IEnumVARIANT*/ GetEnumerator()
		{
			System.IntPtr pEnum__IntPtr;
			// The native call returns the enumerator interface, and ownership passes to the
			// Enumerator wrapper created below.
			Marshal.ThrowExceptionForHR(this.pGet_NewEnum(this.pInterface, out pEnum__IntPtr));
			System.Collections.IEnumerator pEnum__;
			// When no native enumerator comes back, null is returned instead of an empty
			// enumerator. A foreach over this node then fails, so callers that may hit this case
			// need a null check.
			if (pEnum__IntPtr == System.IntPtr.Zero) {
				pEnum__ = null;
			} else {
				// Elements produced by the enumerator are exposed as SettingNode instances.
				pEnum__ = new Enumerator<SettingNode>(pEnum__IntPtr);
			}
			return pEnum__;
		}
		/// <summary>
		/// Invokes the <see cref="STSAPI.ISetting.GetItem"/> method.
		/// </summary>
		/// <param name="Item">Settings name to retrieve</param>
		/// <param name="SettingNode">Retrieved settings object</param>
		[System.Security.SecuritySafeCritical]
		public void GetItem(/*Variant*/object Item, out SettingNode/*ISetting*/ SettingNode)
		{
			// Item is passed as a variant, so the setting can be looked up by any value the native
			// GetItem accepts, for example a name string.
			NativeMarshalers.Variant Item__NaObject = NativeMarshalers.Variant.ToVariant(Item);
			System.IntPtr SettingNode__IntPtr;
			Marshal.ThrowExceptionForHR(this.pGetItem(this.pInterface, Item__NaObject, out SettingNode__IntPtr));
			// The lookup variant is cleared once the call has returned. The returned pointer does
			// not depend on it.
			Item__NaObject.Clear();
			// A zero pointer with a success HRESULT gives a null out node, not an exception.
			// Callers must check for null.
			if (SettingNode__IntPtr == System.IntPtr.Zero)
				SettingNode = null;
			else
				SettingNode = new SettingNode(SettingNode__IntPtr, false);
		}
		/// <summary>
		/// Invokes the <see cref="STSAPI.ISetting.Save"/> method.
		/// </summary>
		/// <param name="FileName">Name of the file to which to save the setting(s)</param>
		/// <param name="Full">Determines whether to save full names of settings or the
		/// short display names. <para><see cref="DormeTra.RendaVan.SettingNode.Save"/> function has the following pattern:
		/// -- file <c>FILENAME</c> is opened, either for appending to existing or overwriting --
		/// <c>P_NAME=P_VALUE</c> --- output for each settings.
		/// If <see cref="DormeTra.RendaVan.SettingNode.IsRecordSettings"/>is TRUE for those settings in the collection:
		/// <c>P_RECORD_BEGIN</c> --- written only once prior to the first record in the container.
		/// P_VALUE is a(0 - based) comma separated list of sub - settings output, each sub - setting in turn
		/// written as:
		/// <c>P_NAME=P_VALUE_SUB</c> --- output for settings part of a record.</para> <para>Fully qualified name is output if bt <c>Full</c> is TRUE(-1), only if in the
		/// collection.</para> <para>FALSE(0) is default: only writes settings' display names.</para></param>
		/// <param name="Append">Determines whether to append settings to an existing file,
		/// or create a new file if it does not exist. <para>If is True(-1), then the settings from Settings collection object
		/// are appended to the file with no file header comments or version string
		/// in the file. <c>FileName</c> cannot be a new file, in this case.</para> <para>False (0) is default: a new file is created (if a file by the same
		/// name already exists, it is overwritten).</para></param>
		[System.Security.SecuritySafeCritical]
		public void Save(string FileName, /*Bool*/bool Full = false, /*Bool*/bool Append = false)
		{
			// Both flags are sent as COM booleans: true becomes -1 and false becomes 0. With
			// Append false, an existing file of that name is overwritten.
			Marshal.ThrowExceptionForHR(this.pSave(this.pInterface, FileName, (short)(Full ? -1 : 0), (short)(Append ? -1 : 0)));
		}

		/// <summary>
		/// Invokes the <see cref="STSAPI.ISetting.SetToDefault"/> method.
		/// </summary>
		/// <param name="Recursive">Control whether to operate on just the <see cref="T:STSAPI.Setting"/> within this collection
		/// (False, 0) or, that and all it's sub-settings(True, -1). For non-container
		/// settings, this parameter has no effect; the operation is not recursive.</param>
		[System.Security.SecuritySafeCritical]
		public void SetToDefault(/*Bool*/bool Recursive = false)
		{
			// Recursive follows the same -1/0 encoding. It has no effect on settings that are not
			// containers.
			Marshal.ThrowExceptionForHR(this.pSetToDefault(this.pInterface, (short)(Recursive ? -1 : 0)));
		}
		/// <summary>
		/// Invokes the <see cref="STSAPI.ISetting.SetToDefaultAt"/> method.
		/// </summary>
		/// <param name="Index">Specifies the element index which's value will be set to its
		/// default value as supplied to the constructor. If the value of this
		/// parameter is -1 then all values will be set to their default values
		/// (equivalent to calling SetToDefault).</param>
		[System.Security.SecuritySafeCritical]
		public void SetToDefaultAt(int Index)
		{
			// Index -1 resets every element, the same as SetToDefault. Other values reset a single
			// element of an array setting.
			Marshal.ThrowExceptionForHR(this.pSetToDefaultAt(this.pInterface, Index));
		}

		/// <summary>
		/// Invokes the <see cref="STSAPI.ISetting.AddBasicSetting"/> method.
		/// </summary>
		/// <param name="Name">Unique name to identify the setting being added</param>
		/// <param name="DefaultValue">Value of a single variant, of the same type as specified with
		/// Flags parameter (the array or Enum flases should be off)</param>
		/// <param name="Flags">One or more bits are to be specified, as defined by
		/// STSAPI Data Types and Constants TMS library.</param>
		/// <param name="SettingNode">Newly added setting object</param>
		[System.Security.SecuritySafeCritical]
		public void AddBasicSetting(/*Bstr*/string Name, /*Variant*/object DefaultValue, [Optional, DefaultParameterValue((int)0)]/*I4*/int Flags, out SettingNode/*ISetting*/ SettingNode)
		{
			// The default value becomes a native variant owned by this method. Its type should
			// match the type bits given in Flags.
			NativeMarshalers.Variant DefaultValue__NaObject = NativeMarshalers.Variant.ToVariant(DefaultValue);
			System.IntPtr SettingNode__IntPtr;
			// Flags defaults to 0 when omitted. The native side creates the child under this node
			// and returns it with a reference already held.
			Marshal.ThrowExceptionForHR(this.pAddBasicSetting(this.pInterface, Name, DefaultValue__NaObject, Flags, out SettingNode__IntPtr));
			// The default-value variant is released only after the native call has finished with
			// it.
			DefaultValue__NaObject.Clear();
			// A zero pointer means no node came back, and the out parameter is set to null.
			if (SettingNode__IntPtr == System.IntPtr.Zero)
				SettingNode = null;
			else
				SettingNode = new SettingNode(SettingNode__IntPtr, false);
		}
		/// <summary>
		/// Invokes the <see cref="STSAPI.ISetting.AddArraySetting"/> method.
		/// </summary>
		/// <param name="Name">Unique name to identify the setting being added</param>
		/// <param name="DefaultValues">Values of a SafeArray of variants are passed in this
		/// parameter, each variant must be of the same type as specified with
		/// Flags parameter</param>
		/// <param name="Flags">One or more bits are to be specified, as defined by
		/// STSAPI Data Types and Constants TMS library.</param>
		/// <param name="SettingNode">Newly added setting object</param>
		[System.Security.SecuritySafeCritical]
		public void AddArraySetting(/*Bstr*/string Name, /*Variant*/object DefaultValues, [Optional, DefaultParameterValue((int)0)]/*I4*/int Flags, out SettingNode/*ISetting*/ SettingNode)
		{
			// DefaultValues should wrap an array whose elements all have the type named in Flags.
			NativeMarshalers.Variant DefaultValues__NaObject = NativeMarshalers.Variant.ToVariant(DefaultValues);
			System.IntPtr SettingNode__IntPtr;
			Marshal.ThrowExceptionForHR(this.pAddArraySetting(this.pInterface, Name, DefaultValues__NaObject, Flags, out SettingNode__IntPtr));
			// The input variant is cleared after the call, whether or not a node was returned.
			DefaultValues__NaObject.Clear();
			// The new node is wrapped without AddRef because the out pointer already holds a
			// reference.
			if (SettingNode__IntPtr == System.IntPtr.Zero)
				SettingNode = null;
			else
				SettingNode = new SettingNode(SettingNode__IntPtr, false);
		}
		/// <summary>
		/// Invokes the <see cref="STSAPI.ISetting.AddEnumSetting"/> method.
		/// </summary>
		/// <param name="Name">Unique name to identify the setting being added</param>
		/// <param name="DefaultValue">One of the values is passed in this parameter, contained in the
		/// array passed with the EnumValues parameter. It is recommended, that
		/// @code the value 0 be included in the array, and is passed as DefaultValue,
		/// for users don't need to check isFlagSet(CA_ARRAY) to determine when
		/// this setting is passed as Enum.</param>
		/// <param name="EnumValues">An array of values, one of which can be are passed in this
		/// parameter. Each variant must be of VT_I4 storage type. This has the
		/// effect of just one variant being specified, if the array is erased.</param>
		/// <param name="EnumNames">An array of variants, of String storage type (VT_BSTR).
		/// If this parameter is non-zero (not NULL, it cannot be!) then String
		/// representations of enumerated values are available -- Applications
		/// can raise error, if the arrays sizes don't match.</param>
		/// <param name="Flags">One or more bits are to be specified, as defined by
		/// STSAPI Data Types and Constants TMS library. <c>CA_UI_LIST</c> is
		/// completely ignored by this method (OR'ed automatically).</param>
		/// <param name="SettingNode">Newly added setting object</param>
		[System.Security.SecuritySafeCritical]
		public void AddEnumSetting(/*Bstr*/string Name, /*I4*/int DefaultValue, /*Variant*/object EnumValues, /*Variant*/object EnumNames, [Optional, DefaultParameterValue((int)0)]/*I4*/int Flags, out SettingNode/*ISetting*/ SettingNode)
		{
			// Both arrays are converted before the call and cleared only after it. The native side
			// reads them during the call.
			NativeMarshalers.Variant EnumValues__NaObject = NativeMarshalers.Variant.ToVariant(EnumValues);
			NativeMarshalers.Variant EnumNames__NaObject = NativeMarshalers.Variant.ToVariant(EnumNames);
			System.IntPtr SettingNode__IntPtr;
			// DefaultValue is passed as a plain int and should be one of the entries in
			// EnumValues.
			Marshal.ThrowExceptionForHR(this.pAddEnumSetting(this.pInterface, Name, DefaultValue, EnumValues__NaObject, EnumNames__NaObject, Flags, out SettingNode__IntPtr));
			// The two variants are cleared one after the other. Neither is needed once the call
			// returns.
			EnumValues__NaObject.Clear();
			EnumNames__NaObject.Clear();
			// As with the other Add methods, a zero pointer gives a null out node.
			if (SettingNode__IntPtr == System.IntPtr.Zero)
				SettingNode = null;
			else
				SettingNode = new SettingNode(SettingNode__IntPtr, false);
		}

		/// <summary>
		/// Invokes the <see cref="STSAPI.ISetting.DeleteSetting"/> method.
		/// </summary>
		/// <param name="Name">String Name of the <see cref="T:STSAPI.Setting"/> within this collection
		/// which is to be deleted. This parameter must not be a <c>NULL</c> pointer or
		/// refer to blank string, automation will generate a COM Exception if these values
		/// are passed, or are generated by automation.</param>
		/// <param name="Recursive">Control whether to operate on just the <see cref="T:STSAPI.Setting"/> within this collection
		/// (False, 0) or, that <c>and</c> all it's sub-settings (True, -1).<para>For non-container settings, this parameter has no effect; the operation is
		/// not recursive.</para></param>
		[System.Security.SecuritySafeCritical]
		public void DeleteSetting(/*Bstr*/string Name, /*Bool*/bool Recursive = false)
		{
			// Name must be a non-empty string, otherwise the native call fails and the failure
			// surfaces as an exception here. Recursive uses the -1/0 boolean encoding.
			Marshal.ThrowExceptionForHR(this.pDeleteSetting(this.pInterface, Name, (short)(Recursive ? -1 : 0)));
		}

		/// <summary>
		/// Invokes the <see cref="STSAPI.ISetting.GetEnumInfo"/> method.
		/// </summary>
		/// <param name="EnumValues">An array of length EnumSize is returned.</param>
		/// <param name="EnumNames">An array of length EnumSize is returned, or NULL if no names
		/// are present. <para>If <c>EnumCount</c> parameter of the calling routine is equal to zero,
		/// or this parameter is NULL then 
		/// appropriate values and an <c>ErrorCode</c> of 
		/// <c>ERROR_STSAPI_SETTING_NOENUMINFO</c> is generated.</para></param>
		[System.Security.SecuritySafeCritical]
		public void GetEnumInfo(out /*Variant*/object EnumValues, out /*Variant*/object EnumNames)
		{
			NativeMarshalers.Variant EnumValues__NaObject;
			NativeMarshalers.Variant EnumNames__NaObject;
			// The native call fills both variants in one go, and a failing HRESULT throws before
			// either is read.
			Marshal.ThrowExceptionForHR(this.pGetEnumInfo(this.pInterface, out EnumValues__NaObject, out EnumNames__NaObject));
			// Each variant is converted before it is cleared. When no names exist, EnumNames comes
			// back as whatever the empty native variant converts to.
			var EnumValues__ = EnumValues__NaObject.ToObject();
			EnumValues__NaObject.Clear();
			var EnumNames__ = EnumNames__NaObject.ToObject();
			EnumNames__NaObject.Clear();
			EnumValues = EnumValues__;
			EnumNames = EnumNames__;
		}
		/// <summary>
		/// Invokes the <see cref="STSAPI.ISetting.ArraySize"/> property.
		/// </summary>
		public /*I4*/int ArraySize {
			[System.Security.SecuritySafeCritical]
			get {
				int GetArraySize__Orig;
				// ArraySize is read from the native side on every access and is never cached.
				// Repeated reads cost one native call each.
				Marshal.ThrowExceptionForHR(this.pGetArraySize(this.pInterface, out GetArraySize__Orig));
				int GetArraySize__ = GetArraySize__Orig;
				return GetArraySize__;
			}
		}

		/// <summary>
		/// Invokes the <see cref="STSAPI.ISetting.Count"/> property.
		/// </summary>
		public /*I4*/int Count {
			[System.Security.SecuritySafeCritical]
			get {
				int GetCount__Orig;
				// Count is read from the native side each time, so it reflects settings added or
				// deleted since the last read.
				Marshal.ThrowExceptionForHR(this.pGetCount(this.pInterface, out GetCount__Orig));
				int GetCount__ = GetCount__Orig;
				return GetCount__;
			}
		}
		/// <summary>
		/// Invokes the <see cref="STSAPI.ISetting.FullName"/> property.
		/// </summary>
		public /*Bstr*/ string FullName {
			[System.Security.SecuritySafeCritical]
			get {
				string GetFullName__Orig;
				// The custom BSTR marshaler turns the native string into a managed string. The
				// result is the fully qualified name of this node.
				Marshal.ThrowExceptionForHR(this.pGetFullName(this.pInterface, out GetFullName__Orig));
				string GetFullName__ = GetFullName__Orig;
				return GetFullName__;
			}
		}
		/// <summary>
		/// Invokes the <see cref="STSAPI.ISetting.HasSetting"/> property.
		/// </summary>
		public /*Bool*/ bool HasSetting {
			[System.Security.SecuritySafeCritical]
			get {
				short GetHasSetting__Orig;
				// HasSetting is a COM boolean: only -1 reads as true.
				Marshal.ThrowExceptionForHR(this.pGetHasSetting(this.pInterface, out GetHasSetting__Orig));
				bool GetHasSetting__ = GetHasSetting__Orig == -1;
				return GetHasSetting__;
			}
		}

		/// <summary>
		/// Invokes the <see cref="STSAPI.ISetting.Name"/> property.
		/// </summary>
		public /*Bstr*/ string Name {
			[System.Security.SecuritySafeCritical]
			get {
				string GetName__Orig;
				// Name is the short name of this node, as opposed to FullName.
				Marshal.ThrowExceptionForHR(this.pGetName(this.pInterface, out GetName__Orig));
				string GetName__ = GetName__Orig;
				return GetName__;
			}
		}
		/// <summary>
		/// Invokes the <see cref="STSAPI.ISetting.SymbolicValue"/> property.
		/// </summary>
		public /*Bstr*/ string SymbolicValue {
			[System.Security.SecuritySafeCritical]
			get {
				string GetSymbolicValue__Orig;
				// SymbolicValue comes back through the same BSTR marshaling as Name and FullName.
				Marshal.ThrowExceptionForHR(this.pGetSymbolicValue(this.pInterface, out GetSymbolicValue__Orig));
				string GetSymbolicValue__ = GetSymbolicValue__Orig;
				return GetSymbolicValue__;
			}
		}
		/// <summary>
		/// Invokes the <see cref="STSAPI.ISetting.Type"/> property.
		/// </summary>
		public /*Int*/ STSTYPES Type {
			[System.Security.SecuritySafeCritical]
			get {
				STSTYPES GetType__Orig;
				// The native type code is cast straight to STSTYPES, and a value the enum does not
				// define passes through as is.
				Marshal.ThrowExceptionForHR(this.pGetType(this.pInterface, out GetType__Orig));
				STSTYPES GetType__ = GetType__Orig;
				return GetType__;
			}
		}
	}
}
