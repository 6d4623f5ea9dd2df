/*
 * Wraps two COM interfaces, an image file and an image-info object, in managed classes that
 * forward each property and method call straight to the held interface pointer. Every forwarding
 * member calls pInterface and then GC.KeepAlive(this), so the wrapper stays reachable until the
 * COM call has returned. Results that are themselves interfaces are wrapped into managed classes
 * by converter helpers, and managed arguments are unwrapped to interfaces before being passed.
 * Dispose releases the held interface and sets the field to null, after which no forwarding member
 * may be called.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;


namespace DormeTra.RendaVan
{
	public class ImageFile : RendaVanClass, IDisposable
	{
		/// <summary>
		/// The COM object every member forwards to; set once by the constructor and nulled by
		/// either release helper, so it is null after Dispose and any later call throws
		/// NullReferenceException.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal IImageFile pInterface;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal override object RendaVanInterface
		{
			[SecuritySafeCritical]
			get
			{
				return pInterface;
			}
		}

		/// <summary>
		/// Wraps an interface obtained elsewhere; the cast throws InvalidCastException if p is a
		/// non-null object that does not implement IImageFile, while a null p yields a wrapper
		/// whose members all throw on use.
		/// </summary>
		[SecuritySafeCritical]
		internal ImageFile(object p)
		{
			// strStack is cleared here, so ReleaseInterfaceWithTrace writes nothing unless other
			// code sets it later.
			strStack = null;
			pInterface = (IImageFile)p;
			CDebugObjects.Debug(this);
		}

		/// <summary>
		/// Exceptions from ReleaseComObject are swallowed and the field is nulled either way, so a
		/// second call finds null and does nothing.
		/// </summary>
		[SecuritySafeCritical]
		private void ReleaseInterface()
		{
			try
			{
				if (pInterface != null)
				{
					Marshal.ReleaseComObject(pInterface);
				}
			}
			catch (Exception)
			{
			}
			pInterface = null;
		}

		/// <summary>
		/// Same release as ReleaseInterface, but first writes any stored strStack to the debug
		/// output; reached from Dispose(false), the path not taken by the public Dispose().
		/// </summary>
		[SecuritySafeCritical]
		private void ReleaseInterfaceWithTrace()
		{
			if (strStack != null)
			{
				Debug.Write(strStack);
			}
			try
			{
				if (pInterface != null)
				{
					Marshal.ReleaseComObject(pInterface);
				}
			}
			catch (Exception)
			{
			}
			pInterface = null;
		}

		/// <summary>
		/// Each getter below stores the COM result in a local before GC.KeepAlive, so the wrapper
		/// stays alive across the call and the value is returned afterwards.
		/// </summary>
		public string FileName
		{
			[SecuritySafeCritical]
			get
			{
				string result = pInterface.FileName;
				GC.KeepAlive(this);
				return result;
			}
		}

		public string Name
		{
			[SecuritySafeCritical]
			get
			{
				string result = pInterface.Name;
				GC.KeepAlive(this);
				return result;
			}
			[SecuritySafeCritical]
			set
			{
				pInterface.Name = value;
				GC.KeepAlive(this);
			}
		}

		public bool AlwaysOpen
		{
			[SecuritySafeCritical]
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool result = pInterface.AlwaysOpen;
				GC.KeepAlive(this);
				return result;
			}
			[SecuritySafeCritical]
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				pInterface.AlwaysOpen = value;
				GC.KeepAlive(this);
			}
		}

		public int PageCount
		{
			[SecuritySafeCritical]
			get
			{
				int result = pInterface.PageCount;
				GC.KeepAlive(this);
				return result;
			}
		}

		/// <summary>
		/// Page defaults differ by member: 0 for queries such as Format, Info, Paletted and
		/// IsBlank, -1 for SaveAs and many editing calls; the value is passed through unchanged.
		/// </summary>
		[SecuritySafeCritical]
		public IMF_FORMAT Format([In][Optional][DefaultParameterValue(0)] int Page)
		{
			IMF_FORMAT result = pInterface.Format(Page);
			GC.KeepAlive(this);
			return result;
		}

		[SecuritySafeCritical]
		public void Info([In][Optional][DefaultParameterValue(0)] int Page, out ImageInfo Info)
		{
			// The returned interface is wrapped by ImageInfoWrapper before the out parameter is
			// set, so the caller receives an ImageInfo, not the raw interface.
			Info = ImageInfoWrapper.InterfaceToClass(pInterface.Info(Page));
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		[return: MarshalAs(UnmanagedType.U1)]
		public bool Paletted([In][Optional][DefaultParameterValue(0)] int Page)
		{
			bool result = pInterface.Paletted(Page);
			GC.KeepAlive(this);
			return result;
		}

		[SecuritySafeCritical]
		public object GetPalette([In][Optional][DefaultParameterValue(0)] int Page)
		{
			object result = pInterface.GetPalette(Page);
			GC.KeepAlive(this);
			return result;
		}

		[SecuritySafeCritical]
		public void SetPalette([In] int Page, [In] object Palette)
		{
			pInterface.SetPalette(Page, Palette);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void GetEngine(out Engine Engine)
		{
			// The Engine property of the interface is wrapped into the managed Engine class in the
			// same way as Info.
			Engine = EngineWrapper.InterfaceToClass(pInterface.Engine);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void SaveAs([In] string FileName, [In] IMF_FORMAT Format, [In][Optional][DefaultParameterValue(-1)] int Page)
		{
			pInterface.SaveAs(FileName, Format, Page);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void SaveArea([In] string FileName, [In] IMF_FORMAT Format, [In] int Page, [In] ref IPRORECT Rect)
		{
			// Rect is passed by ref, so the COM call may write back into the caller's rectangle;
			// the same holds for every IPRORECT and IPROSIZE argument below.
			pInterface.SaveArea(FileName, Format, Page, ref Rect);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void CreateMemoryBitmap([In][Optional][DefaultParameterValue(0)] int Page, out MemoryBitmap MemoryBitmap)
		{
			// The new bitmap interface is converted to a MemoryBitmap before being handed out
			// through the out parameter.
			MemoryBitmap = MemoryBitmapConverter.InterfaceToClass(pInterface.CreateMemoryBitmap(Page));
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void CreateMemoryBitmapArea([In] int Page, [In] ref IPRORECT Rect, out MemoryBitmap MemoryBitmap)
		{
			MemoryBitmap = MemoryBitmapConverter.InterfaceToClass(pInterface.CreateMemoryBitmapArea(Page, ref Rect));
			GC.KeepAlive(this);
		}

		/// <summary>
		/// DstFormat defaults to the IMF_FORMAT value 46, passed through as is; Info is unwrapped
		/// to its interface before the call.
		/// </summary>
		[SecuritySafeCritical]
		public void CreatePage([In] ImageInfo Info, [In][Optional][DefaultParameterValue(-1)] int Page, [In][Optional][DefaultParameterValue((IMF_FORMAT)46)] IMF_FORMAT DstFormat)
		{
			pInterface.CreatePage(ImageInfoUnwrapper.ClassToInterface(Info), Page, DstFormat);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void CreatePageFromBitmap([In] MemoryBitmap Bitmap, [In][Optional][DefaultParameterValue(-1)] int Page, [In][Optional][DefaultParameterValue((IMF_FORMAT)46)] IMF_FORMAT DstFormat)
		{
			// The managed bitmap is unwrapped to its interface before the call; Page defaults to
			// -1 here but to 0 in UpdatePageFromBitmap.
			pInterface.CreatePageFromBitmap(MemoryBitmapUnwrapper.ClassToInterface(Bitmap), Page, DstFormat);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void UpdatePageFromBitmap([In] MemoryBitmap Bitmap, [In][Optional][DefaultParameterValue(0)] int Page, [In][Optional][DefaultParameterValue((IMF_FORMAT)46)] IMF_FORMAT DstFormat)
		{
			pInterface.UpdatePageFromBitmap(MemoryBitmapUnwrapper.ClassToInterface(Bitmap), Page, DstFormat);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void AppendPage([In] ImageFile SrcImage, [In][Optional][DefaultParameterValue(-1)] int SrcPage, [In][Optional][DefaultParameterValue((IMF_FORMAT)46)] IMF_FORMAT DstFormat)
		{
			// The source ImageFile is unwrapped to its interface by the marshaler before being
			// passed with SrcPage, which defaults to -1.
			pInterface.AppendPage(ImageFileToInterfaceMarshaler.ClassToInterface(SrcImage), SrcPage, DstFormat);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void InsertPage([In] int Page, [In] ImageFile SrcImage, [In][Optional][DefaultParameterValue(-1)] int SrcPage, [In][Optional][DefaultParameterValue((IMF_FORMAT)46)] IMF_FORMAT DstFormat)
		{
			pInterface.InsertPage(Page, ImageFileToInterfaceMarshaler.ClassToInterface(SrcImage), SrcPage, DstFormat);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void UpdatePage([In] int Page, [In] ImageFile SrcImage, [In] int SrcPage, [In][Optional][DefaultParameterValue((IMF_FORMAT)46)] IMF_FORMAT DstFormat)
		{
			// Unlike AppendPage and InsertPage, SrcPage has no default here and must be given.
			pInterface.UpdatePage(Page, ImageFileToInterfaceMarshaler.ClassToInterface(SrcImage), SrcPage, DstFormat);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void DeletePage([In] int Page)
		{
			pInterface.DeletePage(Page);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void Pack()
		{
			pInterface.Pack();
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsBlank([In][Optional][DefaultParameterValue(0)] int Page)
		{
			bool result = pInterface.IsBlank(Page);
			GC.KeepAlive(this);
			return result;
		}

		[SecuritySafeCritical]
		public void Clear([In] ref IPRORECT Rect, [In][Optional][DefaultParameterValue(-1)] int Page)
		{
			pInterface.Clear(ref Rect, Page);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void Invert([In] ref IPRORECT Rect, [In][Optional][DefaultParameterValue(-1)] int Page)
		{
			pInterface.Invert(ref Rect, Page);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void Rotate([In] IMG_ROTATE Rotation, [In][Optional][DefaultParameterValue(-1)] int Page)
		{
			pInterface.Rotate(Rotation, Page);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void Transform([In] int BitsPerPixel, [In] ref IPROSIZE Size, [In][Optional][DefaultParameterValue(-1)] int Page)
		{
			pInterface.Transform(BitsPerPixel, ref Size, Page);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void TransformPalette([In] ref IPROSIZE Size, [In][Optional][DefaultParameterValue(-1)] int Page)
		{
			pInterface.TransformPalette(ref Size, Page);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void TransformByPoints([In] object Original, [In] object Transformed, [In] ref IPROSIZE Size, [In][Optional][DefaultParameterValue(0)] int Page)
		{
			pInterface.TransformByPoints(Original, Transformed, ref Size, Page);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void TransformByMatrix([In] double M00, [In] double M01, [In] double M02, [In] double M10, [In] double M11, [In] double M12, [In] double M20, [In] double M21, [In] ref IPROSIZE Size, [In][Optional][DefaultParameterValue(0)] int Page)
		{
			// The eight coefficients are forwarded in row order M00 through M21; no ninth
			// coefficient is taken.
			pInterface.TransformByMatrix(M00, M01, M02, M10, M11, M12, M20, M21, ref Size, Page);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void Convert2BW([In] IMG_CONVERSION Conversion, [In][Optional][DefaultParameterValue(50)] int Brightness, [In][Optional][DefaultParameterValue(127)] int Threshold, [In][Optional][DefaultParameterValue(IMG_RESENH.RE_NO)] IMG_RESENH ResolEnh, [In][Optional][DefaultParameterValue(-1)] int Page)
		{
			// Defaults are Brightness 50, Threshold 127, ResolEnh RE_NO and Page -1, all forwarded
			// unchanged.
			pInterface.Convert2BW(Conversion, Brightness, Threshold, ResolEnh, Page);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public IMG_ROTATE DetectSkew(out int Slope, [In][Optional][DefaultParameterValue(0)] int Page)
		{
			// A single COM call yields both the returned rotation and the slope written through
			// the out parameter.
			IMG_ROTATE result = pInterface.DetectSkew(out Slope, Page);
			GC.KeepAlive(this);
			return result;
		}

		[SecuritySafeCritical]
		public void Deskew([In] int Slope, [In][Optional][DefaultParameterValue(0)] int Page)
		{
			pInterface.Deskew(Slope, Page);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void Deskew3D([In][Optional][DefaultParameterValue(-1)] int Page)
		{
			pInterface.Deskew3D(Page);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void Despeckle([In][Optional][DefaultParameterValue(0)] int Page)
		{
			pInterface.Despeckle(Page);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void RemoveLines([In] ref IPRORECT Rect, [In][Optional][DefaultParameterValue(0)] int Page, out RemovedLines RemovedLines)
		{
			// The interface describing the removed lines is converted to a RemovedLines object for
			// the out parameter.
			RemovedLines = RemovedLinesConverter.InterfaceToClass(pInterface.RemoveLines(ref Rect, Page));
			GC.KeepAlive(this);
		}

		public int UniqueID
		{
			[SecuritySafeCritical]
			get
			{
				int result = pInterface.UniqueID;
				GC.KeepAlive(this);
				return result;
			}
		}

		/// <summary>
		/// Two wrappers are equal when their UniqueID values match, even if they hold different
		/// interface pointers; any non-ImageFile or null argument gives false.
		/// </summary>
		[SecuritySafeCritical]
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object obj)
		{
			ImageFile imageFile = obj as ImageFile;
			if (imageFile == null)
			{
				return false;
			}
			// Reads UniqueID on both objects, so comparing against a disposed wrapper throws
			// because its pInterface is null.
			return imageFile.UniqueID == UniqueID;
		}

		/// <summary>
		/// Returns UniqueID directly, which keeps hashing consistent with Equals: two wrappers with
		/// UniqueID 7 are equal and both hash to 7.
		/// </summary>
		[SecuritySafeCritical]
		public override int GetHashCode()
		{
			return UniqueID;
		}

		/// <summary>
		/// disposing true releases quietly; false goes through the traced release, which also dumps
		/// strStack when set.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				ReleaseInterface();
				return;
			}
			ReleaseInterfaceWithTrace();
		}

		/// <summary>
		/// Releases the interface and then suppresses finalization, so the false path of
		/// Dispose(bool) is not reached for this object afterwards.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}
	/// <summary>
	/// Holds image width, height, resolution and pixel depth through a COM interface; it can be
	/// created directly or built around an existing interface, and releases that interface the same
	/// way ImageFile does.
	/// </summary>
	public class ImageInfo : RendaVanClass, IDisposable
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal IImageInfo pInterface;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal override object RendaVanInterface
		{
			[SecuritySafeCritical]
			get
			{
				return pInterface;
			}
		}

		[SecuritySafeCritical]
		public ImageInfo()
		{
			// Creation runs inside the activation context, which is disposed when the block ends,
			// including when the exception below is thrown.
			using (new CActivationContext())
			{
				strStack = null;
				object ppv = null;
				// Fixed class id of the object to create; the interface id comes from the
				// GuidAttribute on the IImageInfo type via typeof(...).GUID.
				Guid cLSID = new Guid("1716BF98-D89E-45B4-9AF6-53E0CCD35141");
				Guid riid = typeof(IImageInfo).GUID;
				// The status code is kept only so it can be placed in the exception if no object
				// came back.
				int num = (int)CActivationContext.CoCreateInstance(ref cLSID, null, 1u, ref riid, out ppv);
				pInterface = (IImageInfo)ppv;
				// A null result means creation failed; the thrown COMException carries num as its
				// error code, and CDebugObjects.Debug is not reached.
				if (pInterface == null)
				{
					throw new COMException("Omnipage SDK directory was not found.", num);
				}
				CDebugObjects.Debug(this);
			}
		}

		/// <summary>
		/// Wraps an existing interface; the same cast and null rules apply as in the ImageFile
		/// constructor.
		/// </summary>
		[SecuritySafeCritical]
		internal ImageInfo(object p)
		{
			strStack = null;
			pInterface = (IImageInfo)p;
			CDebugObjects.Debug(this);
		}

		/// <summary>
		/// Swallows release errors and always nulls the field, so repeated calls are harmless.
		/// </summary>
		[SecuritySafeCritical]
		private void ReleaseInterface()
		{
			try
			{
				if (pInterface != null)
				{
					Marshal.ReleaseComObject(pInterface);
				}
			}
			catch (Exception)
			{
			}
			pInterface = null;
		}

		[SecuritySafeCritical]
		private void ReleaseInterfaceWithTrace()
		{
			if (strStack != null)
			{
				Debug.Write(strStack);
			}
			try
			{
				if (pInterface != null)
				{
					Marshal.ReleaseComObject(pInterface);
				}
			}
			catch (Exception)
			{
			}
			pInterface = null;
		}

		/// <summary>
		/// Width, Height, DPIX, DPIY and BitsPerPixel are read-write and forward straight to the
		/// interface; no value is checked on the managed side.
		/// </summary>
		public int Width
		{
			[SecuritySafeCritical]
			get
			{
				int result = pInterface.Width;
				GC.KeepAlive(this);
				return result;
			}
			[SecuritySafeCritical]
			set
			{
				pInterface.Width = value;
				GC.KeepAlive(this);
			}
		}

		public int Height
		{
			[SecuritySafeCritical]
			get
			{
				int result = pInterface.Height;
				GC.KeepAlive(this);
				return result;
			}
			[SecuritySafeCritical]
			set
			{
				pInterface.Height = value;
				GC.KeepAlive(this);
			}
		}

		public int DPIX
		{
			[SecuritySafeCritical]
			get
			{
				int result = pInterface.DPIX;
				GC.KeepAlive(this);
				return result;
			}
			[SecuritySafeCritical]
			set
			{
				pInterface.DPIX = value;
				GC.KeepAlive(this);
			}
		}

		public int DPIY
		{
			[SecuritySafeCritical]
			get
			{
				int result = pInterface.DPIY;
				GC.KeepAlive(this);
				return result;
			}
			[SecuritySafeCritical]
			set
			{
				pInterface.DPIY = value;
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Read-only: the managed side offers no setter, so the value is whatever the COM object
		/// reports.
		/// </summary>
		public int BytesPerLine
		{
			[SecuritySafeCritical]
			get
			{
				int result = pInterface.BytesPerLine;
				GC.KeepAlive(this);
				return result;
			}
		}

		public int BitsPerPixel
		{
			[SecuritySafeCritical]
			get
			{
				int result = pInterface.BitsPerPixel;
				GC.KeepAlive(this);
				return result;
			}
			[SecuritySafeCritical]
			set
			{
				pInterface.BitsPerPixel = value;
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Same split as ImageFile: the public Dispose() passes true for the quiet release, and
		/// false selects the traced one.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				ReleaseInterface();
				return;
			}
			ReleaseInterfaceWithTrace();
		}

		/// <summary>
		/// Releases the interface, then suppresses finalization so the traced release path is not
		/// run for this object.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}
}
