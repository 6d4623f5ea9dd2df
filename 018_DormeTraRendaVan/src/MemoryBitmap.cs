/*
 * Wraps a native COM interface pointer as a managed object that holds one bitmap. The constructor
 * copies function pointers out of the interface's method table into typed delegates. The public
 * members call those delegates with the stored pointer and turn failing HRESULTs into exceptions.
 * Bitmap and palette data go through Variant values, which are cleared after each call. Equality
 * and hashing rely on the native UniqueID, not on reference identity.
 */
namespace DormeTra.RendaVan
{
	using System;
	using System.Security;
	using System.Diagnostics;
	using System.Runtime.InteropServices;
	using System.ComponentModel;
	using DormeTra.RendaVan.NativeMarshalers;

	public class MemoryBitmap
		: DormeTra.RendaVan.CoClass
	{

#region delegate declarations
		/// <summary>
		/// Each delegate field is set once, in the constructor, and always invoked with pInterface
		/// as its first argument.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal SetNameDelegate	pSetName;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetNameDelegate	pGetName;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetEngineDelegate	pGetEngine;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetBitmapDelegate	pGetBitmap;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal PutBitmapDelegate	pPutBitmap;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetPalettedDelegate	pGetPaletted;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetUniqueIDDelegate	pGetUniqueID;
#endregion
		[EditorBrowsable(EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal override VTable VTable { get { return vtable; } }
		/// <summary>
		/// Holds this object's own method table reader, handed to the base class through the VTable
		/// override.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal VTable vtable = new VTable();
		[SecuritySafeCritical]
		internal MemoryBitmap(IntPtr ptrinterface, bool addref) {
			pInterface = ptrinterface;
{IntPtr ptr = vtable.Initialize(pInterface,
		false);
		// The reads run in sequence from one cursor, so their order must match the native slot
		// order; reordering them would bind delegates to the wrong functions.
		pSetName = vtable.ReadFunction<SetNameDelegate>(ref ptr);
		pGetName = vtable.ReadFunction<GetNameDelegate>(ref ptr);
		pGetEngine = vtable.ReadFunction<GetEngineDelegate>(ref ptr);
		pGetBitmap = vtable.ReadFunction<GetBitmapDelegate>(ref ptr);
		pPutBitmap = vtable.ReadFunction<PutBitmapDelegate>(ref ptr);
		pGetPaletted = vtable.ReadFunction<GetPalettedDelegate>(ref ptr);
		pGetUniqueID = vtable.ReadFunction<GetUniqueIDDelegate>(ref ptr);
}
			if(addref) {
				vtable.pAddRef(pInterface);
			}
		}

#region external methods
		[SecuritySafeCritical]
		public void GetEngine(out Engine Engine) {
			IntPtr		eval;
			// ThrowExceptionForHR throws for any failing HRESULT; a success code with a null
			// pointer gives a null Engine rather than an exception.
			Marshal.ThrowExceptionForHR(pGetEngine(pInterface,out eval));
			// The wrapper is built with addref false because an interface pointer returned through
			// an out parameter is already counted for the caller.
			Engine = eval == IntPtr.Zero ? null : new Engine(eval,false);
		}
		[SecuritySafeCritical]
		public void GetBitmap(out Object Bitmap,out ImageInfo ImgInfo,out Object Palette) {
			DormeTra.RendaVan.NativeMarshalers.Variant	val0;
			IntPtr		eval0;
			DormeTra.RendaVan.NativeMarshalers.Variant	val1;
			Marshal.ThrowExceptionForHR(pGetBitmap(pInterface,out val0,out eval0,out val1));
			// Each Variant is converted to a managed object first and cleared afterwards, so the
			// native contents are released once they are no longer needed.
			Bitmap = (Object)val0.ToObject();
			val0.Clear();
			ImgInfo = eval0 == IntPtr.Zero ? null : new ImageInfo(eval0,false);
			Palette = (Object)val1.ToObject();
			val1.Clear();
		}
		[SecuritySafeCritical]
		public void PutBitmap(ImageInfo ImgInfo,Object Bitmap,[Optional]Object Palette) {
			DormeTra.RendaVan.NativeMarshalers.Variant	val0 = Variant.ToVariant(Bitmap);
			DormeTra.RendaVan.NativeMarshalers.Variant	val1 = Variant.ToVariant(Palette);
			// A null ImgInfo is sent to the native side as a zero pointer instead of raising an
			// error here.
			Marshal.ThrowExceptionForHR(pPutBitmap(pInterface,ImgInfo == null ? IntPtr.Zero : ImgInfo.pInterface,val0,val1));
			val0.Clear();
			val1.Clear();
		}
		[SecuritySafeCritical]
		public override bool Equals(object obj) {
			// Two bitmap wrappers are equal when their native UniqueID values match, even if they
			// are different managed objects; each comparison makes two native calls.
			var val0=(obj as DormeTra.RendaVan.MemoryBitmap);
			return	val0 != null
				&&	val0.UniqueID == this.UniqueID;
		}
		[SecuritySafeCritical]
		public override int GetHashCode() {
			// Returning UniqueID keeps the hash consistent with Equals, since equal objects share
			// the same ID.
			return UniqueID;
		}
#endregion

#region external properties
		public String	Name { [SecuritySafeCritical] get {
			String		eval;
			Marshal.ThrowExceptionForHR(pGetName(pInterface,out eval));
			return eval;
		}
		[SecuritySafeCritical] set {
			Marshal.ThrowExceptionForHR(pSetName(pInterface,value));
		} }
		public Boolean	Paletted { [SecuritySafeCritical] get {
			Int16		eval;
			Marshal.ThrowExceptionForHR(pGetPaletted(pInterface,out eval));
			// The native flag is a COM VARIANT_BOOL, where true is -1: so -1 gives true, 0 gives
			// false, and any other value such as 1 also gives false.
			return eval == -1;
		} }
		public Int32	UniqueID { [SecuritySafeCritical] get {
			Int32		eval;
			Marshal.ThrowExceptionForHR(pGetUniqueID(pInterface,out eval));
			return eval;
		} }
#endregion

#region delegate types
		/// <summary>
		/// Every delegate returns an HRESULT and takes the raw interface pointer first, matching
		/// the native method table layout.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int GetBitmapDelegate([In] IntPtr pInterface,out DormeTra.RendaVan.NativeMarshalers.Variant Bitmap,out IntPtr ImgInfo,out DormeTra.RendaVan.NativeMarshalers.Variant Palette);
		[EditorBrowsable(EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int GetEngineDelegate([In] IntPtr pInterface,out IntPtr Engine);
		[EditorBrowsable(EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int GetNameDelegate([In] IntPtr pInterface,[MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] out String Name);
		[EditorBrowsable(EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int GetPalettedDelegate([In] IntPtr pInterface,out Int16 Paletted);
		[EditorBrowsable(EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int GetUniqueIDDelegate([In] IntPtr pInterface,out Int32 UniqueID);
		[EditorBrowsable(EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int PutBitmapDelegate([In] IntPtr pInterface,[In] IntPtr ImgInfo,[In] DormeTra.RendaVan.NativeMarshalers.Variant Bitmap,[In] DormeTra.RendaVan.NativeMarshalers.Variant Palette);
		[EditorBrowsable(EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int SetNameDelegate([In] IntPtr pInterface,[In][MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] String value);
#endregion
	}
}
