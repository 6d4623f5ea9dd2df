/*
 * Wraps a native COM collection of bitmaps and exposes its count, item lookup, enumeration, add
 * and remove operations. As with the single-bitmap wrapper, the constructor binds delegates from
 * the interface's method table, and each public member calls one of them and throws on a failing
 * HRESULT. Every returned interface pointer is wrapped with addref false, so the new wrapper takes
 * over the reference it carries. Bitmap and palette arguments to Add are marshaled as Variants and
 * cleared after the call.
 */
namespace DormeTra.RendaVan
{
	using System;
	using System.Security;
	using System.Diagnostics;
	using System.Runtime.InteropServices;
	using System.ComponentModel;
	using System.Collections;
	using DormeTra.RendaVan.NativeMarshalers;

	/// <summary>
	/// Implementing IEnumerable allows foreach over the native collection through GetEnumerator.
	/// </summary>
	public class MemoryBitmaps
		: DormeTra.RendaVan.CoClass, System.Collections.IEnumerable
	{

#region delegate declarations
		[EditorBrowsable(EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal Get_NewEnumDelegate	pGet_NewEnum;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetItemDelegate	pGetItem;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetCountDelegate	pGetCount;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal GetEngineDelegate	pGetEngine;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal AddDelegate	pAdd;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal RemoveDelegate	pRemove;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal RemoveAllDelegate	pRemoveAll;
#endregion
		[EditorBrowsable(EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal override VTable VTable { get { return vtable; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal VTable vtable = new VTable();
		[SecuritySafeCritical]
		internal MemoryBitmaps(IntPtr ptrinterface, bool addref) {
			pInterface = ptrinterface;
{IntPtr ptr = vtable.Initialize(pInterface,
		false);
		// These reads share one cursor, so their order follows the native slot order; the
		// enumerator slot comes first here.
		pGet_NewEnum = vtable.ReadFunction<Get_NewEnumDelegate>(ref ptr);
		pGetItem = vtable.ReadFunction<GetItemDelegate>(ref ptr);
		pGetCount = vtable.ReadFunction<GetCountDelegate>(ref ptr);
		pGetEngine = vtable.ReadFunction<GetEngineDelegate>(ref ptr);
		pAdd = vtable.ReadFunction<AddDelegate>(ref ptr);
		pRemove = vtable.ReadFunction<RemoveDelegate>(ref ptr);
		pRemoveAll = vtable.ReadFunction<RemoveAllDelegate>(ref ptr);
}
			if(addref) {
				vtable.pAddRef(pInterface);
			}
		}

#region external methods
		[SecuritySafeCritical]
		public IEnumerator GetEnumerator() {
			IntPtr		eval;
			Marshal.ThrowExceptionForHR(pGet_NewEnum(pInterface,out eval));
			// A null enumerator pointer makes this return null, so a foreach over the collection
			// would then fail instead of yielding nothing.
			return eval == IntPtr.Zero ? null : new Enumerator<MemoryBitmap>(eval);
		}
		[SecuritySafeCritical]
		public void GetItem(Int32 Index,out MemoryBitmap MemoryBitmap) {
			IntPtr		eval;
			// Index is passed to the native side unchanged; any bounds check or error for a bad
			// index comes from the HRESULT.
			Marshal.ThrowExceptionForHR(pGetItem(pInterface,Index,out eval));
			MemoryBitmap = eval == IntPtr.Zero ? null : new MemoryBitmap(eval,false);
		}
		[SecuritySafeCritical]
		public void GetEngine(out Engine Engine) {
			IntPtr		eval;
			Marshal.ThrowExceptionForHR(pGetEngine(pInterface,out eval));
			Engine = eval == IntPtr.Zero ? null : new Engine(eval,false);
		}
		[SecuritySafeCritical]
		public void Add(ImageInfo ImgInfo,Object Bitmap,[Optional]Object Palette,out MemoryBitmap MemoryBitmap) {
			DormeTra.RendaVan.NativeMarshalers.Variant	val0 = Variant.ToVariant(Bitmap);
			DormeTra.RendaVan.NativeMarshalers.Variant	val1 = Variant.ToVariant(Palette);
			IntPtr		eval;
			// The new bitmap comes back through an out pointer and is wrapped below; if that
			// pointer is null, MemoryBitmap is set to null without an error.
			Marshal.ThrowExceptionForHR(pAdd(pInterface,ImgInfo == null ? IntPtr.Zero : ImgInfo.pInterface,val0,val1,out eval));
			val0.Clear();
			val1.Clear();
			MemoryBitmap = eval == IntPtr.Zero ? null : new MemoryBitmap(eval,false);
		}
		[SecuritySafeCritical]
		public void Remove(Object Item) {
			// Item is converted with CoClass.ToVariant, unlike Add, which uses Variant.ToVariant
			// for its bitmap and palette arguments.
			DormeTra.RendaVan.NativeMarshalers.Variant	val0 = CoClass.ToVariant(Item);
			Marshal.ThrowExceptionForHR(pRemove(pInterface,val0));
			val0.Clear();
		}
		[SecuritySafeCritical]
		public void RemoveAll() {
			// Clears the whole collection in one native call; per-item wrappers already handed out
			// keep their own pointers.
			Marshal.ThrowExceptionForHR(pRemoveAll(pInterface));
		}
#endregion

#region external properties
		public Int32	Count { [SecuritySafeCritical] get {
			Int32		eval;
			// The count is read fresh from the native collection on every access and is not
			// cached.
			Marshal.ThrowExceptionForHR(pGetCount(pInterface,out eval));
			return eval;
		} }
#endregion

#region delegate types
		/// <summary>
		/// Each delegate returns an HRESULT that the calling member passes to ThrowExceptionForHR.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int AddDelegate([In] IntPtr pInterface,[In] IntPtr ImgInfo,[In] DormeTra.RendaVan.NativeMarshalers.Variant Bitmap,[In] DormeTra.RendaVan.NativeMarshalers.Variant Palette,out IntPtr MemoryBitmap);
		[EditorBrowsable(EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int GetCountDelegate([In] IntPtr pInterface,out Int32 Count);
		[EditorBrowsable(EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int GetEngineDelegate([In] IntPtr pInterface,out IntPtr Engine);
		[EditorBrowsable(EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int GetItemDelegate([In] IntPtr pInterface,[In] Int32 Index,out IntPtr MemoryBitmap);
		[EditorBrowsable(EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int Get_NewEnumDelegate([In] IntPtr pInterface,out IntPtr pEnum);
		[EditorBrowsable(EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int RemoveAllDelegate([In] IntPtr pInterface);
		[EditorBrowsable(EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int RemoveDelegate([In] IntPtr pInterface,[In] DormeTra.RendaVan.NativeMarshalers.Variant Item);
#endregion
	}
}
