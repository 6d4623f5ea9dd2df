/*
 * Exposes a native image object, held as the COM interface IImage, to managed code through many
 * operations named for querying, editing and rendering the image. Every member passes its
 * arguments to pInterface unchanged and ends with GC.KeepAlive(this), so the wrapper cannot be
 * finalized during a native call. Native objects that come back are converted by ImageInfoWrapper,
 * EngineWrapper, DocumentWrapper, MemoryBitmapConverter or RemovedLinesConverter. Copy and Merge
 * first unwrap their source Image with ImageUnwrapper. Disposal releases the COM reference,
 * discards errors from the release, and sets pInterface to null, after which every member throws
 * NullReferenceException.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;

namespace DormeTra.RendaVan
{
    public class Image : RendaVanClass, IDisposable
    {
        /// <summary>
        /// The single native object behind every member. Both release paths set it to null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal IImage pInterface;

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal override object RendaVanInterface
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface;
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException if p does not implement IImage. strStack starts as
        /// null.
        /// </summary>
        [SecuritySafeCritical]
        internal Image(object p)
        {
            strStack = null;
            pInterface = (IImage)p;
            CDebugObjects.Debug(this);
        }

        /// <summary>
        /// Used by Dispose(true). Exceptions from Marshal.ReleaseComObject are discarded so that
        /// the field is still cleared, and a second call does nothing.
        /// </summary>
        [SecuritySafeCritical]
        void ReleaseInterface()
        {
            try
            {
                IImage iImage = pInterface;
                if (iImage != null)
                {
                    Marshal.ReleaseComObject(iImage);
                }
            }
            catch (Exception)
            {
            }
            pInterface = null;
        }

        /// <summary>
        /// Used by Dispose(false). It writes strStack to the debug output when it is set, then
        /// performs the same release as ReleaseInterface.
        /// </summary>
        [SecuritySafeCritical]
        void ReleaseInterfaceOnFinalize()
        {
            if (strStack != null)
            {
                Debug.Write(strStack);
            }
            try
            {
                IImage iImage = pInterface;
                if (iImage != null)
                {
                    Marshal.ReleaseComObject(iImage);
                }
            }
            catch (Exception)
            {
            }
            pInterface = null;
        }

        /// <summary>
        /// Image defaults to II_CURRENT. The same default applies to Paletted, Palette, Render
        /// and RenderToMemory.
        /// </summary>
        [SecuritySafeCritical]
        public void ImageInfo([In][Optional][DefaultParameterValue(IMAGEINDEX.II_CURRENT)] IMAGEINDEX Image, out ImageInfo ImageInfo)
        {
            // The native ImageInfo object goes through ImageInfoWrapper.InterfaceToClass before it
            // reaches the caller.
            ImageInfo = ImageInfoWrapper.InterfaceToClass(pInterface.ImageInfo(Image));
            GC.KeepAlive(this);
        }
        [SecuritySafeCritical]
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Paletted([In][Optional][DefaultParameterValue(IMAGEINDEX.II_CURRENT)] IMAGEINDEX Image)
        {
            bool result = pInterface.Paletted(Image);
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        public object Palette([In][Optional][DefaultParameterValue(IMAGEINDEX.II_CURRENT)] IMAGEINDEX Image)
        {
            // The result is returned as a plain object with no conversion, so its runtime type is
            // whatever the native call yields.
            object result = pInterface.Palette(Image);
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        public void GetEngine(out Engine Engine)
        {
            Engine = EngineWrapper.InterfaceToClass(pInterface.Engine);
            GC.KeepAlive(this);
        }
        [SecuritySafeCritical]
        public void GetDocument(out Document Document)
        {
            Document = DocumentWrapper.InterfaceToClass(pInterface.Document);
            GC.KeepAlive(this);
        }
        /// <summary>
        /// This property is write-only. There is no getter, so the value cannot be read back
        /// through this wrapper.
        /// </summary>
        public IPROSIZE Resolution
        {
            [SecuritySafeCritical]
            set
            {
                pInterface.Resolution = value;
                GC.KeepAlive(this);
            }
        }
        [SecuritySafeCritical]
        [return: MarshalAs(UnmanagedType.U1)]
        public bool MatchFileFormat([In] IMF_FORMAT ImgFileFormat)
        {
            bool result = pInterface.MatchFileFormat(ImgFileFormat);
            GC.KeepAlive(this);
            return result;
        }
        /// <summary>
        /// Image has no default here, unlike RenderToMemory. The returned native bitmap is wrapped
        /// by MemoryBitmapConverter.
        /// </summary>
        [SecuritySafeCritical]
        public void GetToMemory([In] IMAGEINDEX Image, [In] ref IPRORECT Rect, out MemoryBitmap MemoryBitmap)
        {
            MemoryBitmap = MemoryBitmapConverter.InterfaceToClass(pInterface.GetToMemory(Image, ref Rect));
            GC.KeepAlive(this);
        }
        /// <summary>
        /// The arguments reach the native call in the same order: source index, point, destination
        /// index. The IPROPOINT it returns is passed back unchanged.
        /// </summary>
        [SecuritySafeCritical]
        public IPROPOINT TransformCoordinates([In] IMAGEINDEX SrcImage, [In] ref IPROPOINT Point, [In] IMAGEINDEX DstImage)
        {
            IPROPOINT result = pInterface.TransformCoordinates(SrcImage, ref Point, DstImage);
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsBlank()
        {
            bool result = pInterface.IsBlank();
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        public IMG_ROTATE DetectSkew(out int Slope)
        {
            // The return value and Slope both come from this one native call.
            IMG_ROTATE result = pInterface.DetectSkew(out Slope);
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        public void Deskew([In] int Slope)
        {
            // Slope is forwarded without any range check in this wrapper.
            pInterface.Deskew(Slope);
            GC.KeepAlive(this);
        }
        [SecuritySafeCritical]
        public void Despeckle()
        {
            pInterface.Despeckle();
            GC.KeepAlive(this);
        }
        [SecuritySafeCritical]
        public void Invert([In] ref IPRORECT Rect)
        {
            pInterface.Invert(ref Rect);
            GC.KeepAlive(this);
        }
        [SecuritySafeCritical]
        public void Rotate([In] IMG_ROTATE Rotation)
        {
            pInterface.Rotate(Rotation);
            GC.KeepAlive(this);
        }
        /// <summary>
        /// When the caller omits them, Brightness defaults to 50, Threshold to 127 and ResolEnh to
        /// RE_NO.
        /// </summary>
        [SecuritySafeCritical]
        public void Convert2BW([In] IMG_CONVERSION Conversion, [In][Optional][DefaultParameterValue(50)] int Brightness, [In][Optional][DefaultParameterValue(127)] int Threshold, [In][Optional][DefaultParameterValue(IMG_RESENH.RE_NO)] IMG_RESENH ResolEnh)
        {
            // The defaults named above apply only when the caller omits an argument. Explicit
            // values, including out-of-range ones, reach the native call unchanged.
            pInterface.Convert2BW(Conversion, Brightness, Threshold, ResolEnh);
            GC.KeepAlive(this);
        }
        /// <summary>
        /// DC is a handle-sized integer passed through as is. SourceRect and DestRect are passed by
        /// value here, while many other members take their rectangle by ref.
        /// </summary>
        [SecuritySafeCritical]
        public void Render([In] nint DC, [In] IPRORECT SourceRect, [In] IPRORECT DestRect, [In][Optional][DefaultParameterValue(IMAGEINDEX.II_CURRENT)] IMAGEINDEX Image)
        {
            pInterface.Render(DC, SourceRect, DestRect, Image);
            GC.KeepAlive(this);
        }
        [SecuritySafeCritical]
        public void RenderToMemory([In] IPRORECT SourceRect, [In] IPROSIZE DestSize, [In][Optional][DefaultParameterValue(IMAGEINDEX.II_CURRENT)] IMAGEINDEX Image, out MemoryBitmap MemoryBitmap)
        {
            // The native bitmap is converted by MemoryBitmapConverter before it reaches the out
            // parameter.
            MemoryBitmap = MemoryBitmapConverter.InterfaceToClass(pInterface.RenderToMemory(SourceRect, DestSize, Image));
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Both out values are filled only by the native call. Nothing here checks them.
        /// </summary>
        [SecuritySafeCritical]
        public void GetOrigin(out string Source, out int PageNamber)
        {
            pInterface.GetOrigin(out Source, out PageNamber);
            GC.KeepAlive(this);
        }
        [SecuritySafeCritical]
        public void DespeckleByMethod([In] ref IPRORECT Rect, [In] DESPECKLE_METHOD Method, [In] int Level)
        {
            pInterface.DespeckleByMethod(ref Rect, Method, Level);
            GC.KeepAlive(this);
        }
        /// <summary>
        /// The ROIs array and both diameters are forwarded unchanged, and the native array is
        /// returned as is.
        /// </summary>
        [SecuritySafeCritical]
        public IPRORECT[] DetectPunchHoles([In] IPRORECT[] ROIs, [In] int MinDiameter, [In] int MaxDiameter)
        {
            IPRORECT[] result = pInterface.DetectPunchHoles(ROIs, MinDiameter, MaxDiameter);
            GC.KeepAlive(this);
            return result;
        }
        /// <summary>
        /// Takes IPRORECT[], the same type DetectPunchHoles returns, so that result can be passed
        /// straight in.
        /// </summary>
        [SecuritySafeCritical]
        public void RemovePunchHoles([In] IPRORECT[] Holes)
        {
            pInterface.RemovePunchHoles(Holes);
            GC.KeepAlive(this);
        }
        [SecuritySafeCritical]
        public void RemoveBorders([In] int MaxWidth)
        {
            pInterface.RemoveBorders(MaxWidth);
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Flags is a plain int with no validation here, so any bit combination reaches the native
        /// call.
        /// </summary>
        [SecuritySafeCritical]
        public void AutoCrop([In] int LeftRightMargin, [In] int TopBottomMargin, [In] int Flags)
        {
            pInterface.AutoCrop(LeftRightMargin, TopBottomMargin, Flags);
            GC.KeepAlive(this);
        }
        [SecuritySafeCritical]
        public void Erode([In] ERO_DIL_TYPE Type)
        {
            pInterface.Erode(Type);
            GC.KeepAlive(this);
        }
        [SecuritySafeCritical]
        public void Dilate([In] ERO_DIL_TYPE Type)
        {
            pInterface.Dilate(Type);
            GC.KeepAlive(this);
        }
        /// <summary>
        /// BitsPerPixel and Flags are plain ints. No range check happens in the wrapper.
        /// </summary>
        [SecuritySafeCritical]
        public void Convert([In] int BitsPerPixel, [In] int Flags)
        {
            pInterface.Convert(BitsPerPixel, Flags);
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Color is a raw uint, passed on without interpretation.
        /// </summary>
        [SecuritySafeCritical]
        public void Fill([In] ref IPRORECT Rect, [In] uint Color, [In] FILLAREA_FLAGS Flags)
        {
            pInterface.Fill(ref Rect, Color, Flags);
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Every parameter is required, with no IMAGEINDEX default. Strict is marshalled as a
        /// one-byte boolean.
        /// </summary>
        [SecuritySafeCritical]
        public void RenderToMemoryByParams([In] IPRORECT SourceRect, [In] IPROSIZE DestSize, [In] IMAGEINDEX Image, [In] IMG_STRETCHMODE StretchMode, [In] IMG_LINEORDER LineOrder, [In] IMG_RGBORDER RGBOrder, [In][MarshalAs(UnmanagedType.U1)] bool Strict, out MemoryBitmap MemoryBitmap)
        {
            MemoryBitmap = MemoryBitmapConverter.InterfaceToClass(pInterface.RenderToMemoryByParams(SourceRect, DestSize, Image, StretchMode, LineOrder, RGBOrder, Strict));
            GC.KeepAlive(this);
        }
        /// <summary>
        /// ImageSource is turned into its COM interface by ImageUnwrapper.ClassToInterface before
        /// the call. The GC.KeepAlive that follows covers this wrapper only.
        /// </summary>
        [SecuritySafeCritical]
        public void Copy([In] ref IPRORECT RectTarget, [In] Image ImageSource, [In] ref IPRORECT RectSource)
        {
            pInterface.Copy(ref RectTarget, ImageUnwrapper.ClassToInterface(ImageSource), ref RectSource);
            GC.KeepAlive(this);
        }
        [SecuritySafeCritical]
        public void Merge([In] ref IPRORECT RectTarget, [In] Image ImageSource, [In] ref IPRORECT RectSource, [In] uint Color)
        {
            // The source is unwrapped as in Copy, and Color is passed through as a uint.
            pInterface.Merge(ref RectTarget, ImageUnwrapper.ClassToInterface(ImageSource), ref RectSource, Color);
            GC.KeepAlive(this);
        }
        [SecuritySafeCritical]
        public void RemoveLines([In] ref IPRORECT Rect, out RemovedLines RemovedLines)
        {
            // The native result is wrapped by RemovedLinesConverter.
            RemovedLines = RemovedLinesConverter.InterfaceToClass(pInterface.RemoveLines(ref Rect));
            GC.KeepAlive(this);
        }
        [SecuritySafeCritical]
        public IPRORECT[] LocateHandWriting([In] ref IPRORECT Rect)
        {
            // The native rectangle array is returned unchanged.
            IPRORECT[] result = pInterface.LocateHandWriting(ref Rect);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// true comes from the public Dispose. false takes the path that also writes strStack. Both
        /// leave pInterface null.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ReleaseInterface();
            }
            else
            {
                ReleaseInterfaceOnFinalize();
            }
        }
        
        public void Dispose()
        {
            Dispose(disposing: true);
            // Called after the release so the finalizer cannot release the interface again.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
