using System;
using System.Linq;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security;

namespace DormeTra.RendaVan
{
  /// <summary>
  /// This object defines an individual bitmap within the memory resident MemoryBitmaps collection.
  /// </summary>
  public class MemoryBitmap: RendaVanClass, IDisposable
  {
    #region Public Methods/Properties/Events

#pragma warning disable 1591


          [EditorBrowsable(EditorBrowsableState.Never)]
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal override object RendaVanInterface 
    { 

      [SecuritySafeCritical]
      get { return pInterface; } 
    }

#pragma warning restore 1591
    #region Public Methods/Properties

    /// <summary>
    /// Get/put bitmap's name
    /// </summary>
    public string Name
    {
      [SecuritySafeCritical]
      get
      {
        string tmp = pInterface.Name;
        GC.KeepAlive(this);
        return tmp;
      }
      [SecuritySafeCritical]
      set
      {
        pInterface.Name = value;
        GC.KeepAlive(this);
      }
    }

    /// <summary>
    /// Gets the engine
    /// </summary> 
    [SecuritySafeCritical]
    public void GetEngine(out Engine Engine)
    {
      Engine = EngineWrapper.InterfaceToClass(pInterface.Engine);
      GC.KeepAlive(this);
    }

    /// <summary>
    /// Retrieves the underlying bitmap itself, in the form of a byte array.
    /// Returns ImageInfo "describing" this bitmap's envelope of bytes.
    /// </summary>
    /// <param name="Bitmap">byte array containing the bitmap's bytes</param>
    /// <param name="ImgInfo">ImageInfo describing the bitmap</param>
    /// <param name="Palette">Byte array containing the palette entries for the bitmap</param>
    [SecuritySafeCritical]
    public void GetBitmap(out Object Bitmap, out ImageInfo ImgInfo, out Object Palette)
    {
    IImageInfo tmp9 = null;
      // The COM call fills a raw IImageInfo, which is wrapped afterwards so the caller never holds
      // the bare interface.
      pInterface.GetBitmap(out Bitmap, out tmp9, out Palette);
    ImgInfo = ImageInfoWrapper.InterfaceToClass(tmp9);
      GC.KeepAlive(this);
    }

    /// <summary>
    /// Updates the underlying bitmap from a new bitmap and ImageInfo. Use this method if your
    /// application creates new bitmaps in memory, since it ensures the "shape" of the bitmap is
    /// known (that is, the byte count will be known much more accurately.)
    /// </summary>
    /// <param name="ImgInfo">The new image info</param>
    /// <param name="Bitmap">The new bitmap</param>
    /// <param name="Palette">Byte array containing the palette entries for the bitmap</param>
    [SecuritySafeCritical]
    public void PutBitmap(
      [In] ImageInfo ImgInfo,
      [In] Object Bitmap,
      [In, Optional] Object Palette)
    {
      // Palette is optional; when the caller omits it, the COM call receives a missing value in
      // its place.
      pInterface.PutBitmap(ImageInfoUnwrapper.ClassToInterface(ImgInfo), Bitmap, Palette);
      GC.KeepAlive(this);
    }

    /// <summary>
    /// The Paletted property will retrieve true if the bitmap is COLOR_FORMAT_INDEXED
    /// or COLOR_FORMAT_BINARY, otherwise it returns false. This property can be used to
    /// determine if the bitmap has a palette to retrieve, and/or if the sparsePalette
    /// member needs to be set to handle RGBQUAD palettes.
    /// </summary>
    public bool Paletted
    {
      [SecuritySafeCritical]
      [return : MarshalAs(UnmanagedType.U1)]
      get
      {
        bool tmp = pInterface.Paletted;
        GC.KeepAlive(this);
        return tmp;
      }
    }

    /// <summary>
    /// A unique identifier for this MemoryBitmap object.
    /// Use this ID to put a MemoryBitmap to uses such as a key in an array or an id in a 
    /// storage area.
    /// </summary>
    public int UniqueID
    {
      [SecuritySafeCritical]
      get
      {
        int tmp = pInterface.UniqueID;
        GC.KeepAlive(this);
        return tmp;
      }
    }

    #region Public Methods
    /// <summary>
    /// Determine whether another MemoryBitmap represents the same underlying memory bitmap
    /// </summary>
    /// <param name="obj">MemoryBitmap to check for</param>
    /// <returns>true if equal</returns>
    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    public override Boolean Equals(Object obj)
    {
      // Any object that is not a MemoryBitmap, including null, compares unequal.
      MemoryBitmap mb = obj as MemoryBitmap;
      if (null == mb) return false;

      // Equality depends only on the engine's UniqueID, so two separate wrappers over the same
      // engine bitmap are equal; each call queries the COM object, and a disposed wrapper throws
      // here.
      return mb.UniqueID == UniqueID;
    }

    /// <summary>
    /// Get hashcode property
    /// </summary>
    /// <returns>UniqueID of this MemoryBitmap object</returns>
    [SecuritySafeCritical]
    public override int GetHashCode()
    {
      // Hashing on the same UniqueID as Equals keeps equal wrappers in the same hash bucket.
      return UniqueID;
    }

    #endregion Public Methods
    #endregion Public Methods/Properties
    #endregion Public Methods/Properties/Events

    #region Internal Methods/Properties/Events

    #region Internal Properties

#pragma warning disable 1591

    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal IMemoryBitmap pInterface;

#pragma warning restore 1591
    #endregion Internal Properties

    #region Internal Constructors

    /// <summary>
    /// Internal constructor is used by the automation object factory
    /// </summary>
    [SecuritySafeCritical]
    internal MemoryBitmap(Object p)
         
    {
      strStack = null;
      // Cast fails at construction if the factory supplies an object other than an IMemoryBitmap.
      pInterface = (IMemoryBitmap)p;
      CDebugObjects.Debug(this);
    }

    #endregion Internal Constructors

    #endregion Internal Methods/Properties/Events

    #region Protected Methods/Properties/Events

    #region Protected Methods

    /// <summary>
    /// Releases the underlying COM object.
    /// </summary>
    [SecuritySafeCritical]
    private void ReleaseInterface(){
      try
      {	
                // The field is copied to a local so it is checked and released as one reference.
                IMemoryBitmap tmp57 = pInterface;
                if (tmp57 != null) 
          Marshal.ReleaseComObject(tmp57);
      }	
      catch (Exception e)
      {
      }
      // Nulling the field makes Dispose idempotent and keeps later calls from using a released COM
      // object.
      pInterface = null; 
      }

    /// <summary>
    /// Writes the recorded debug text, if any, and releases the underlying COM object.
    /// </summary>
    [SecuritySafeCritical]
    private void ReleaseInterfaceWithTrace()

    {
      // Reached only from finalization, so the recorded text shows that an undisposed bitmap was
      // left for the garbage collector.
      if (strStack != null) 
        Debug.Write(strStack);
      try
      {	
                IMemoryBitmap tmp54 = pInterface;
                if (tmp54 != null) 
          Marshal.ReleaseComObject(tmp54);
      }	
      catch (Exception e)
      {
      }
      pInterface = null; 
    }


    /// <summary>
    /// Release unmanaged resources.
    /// </summary>
    /// <param name="disposing">True to clean up managed and unmanaged resources;
    /// false to clean up unmanaged resources.</param>
    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose (
      [MarshalAs(UnmanagedType.U1)] Boolean disposing)
    {

      // Both paths release the COM reference; only the finalizer path writes the recorded trace
      // first.
      if (disposing)
      {
        ReleaseInterface();
      }
      else  
      {
        ReleaseInterfaceWithTrace();
      }
    }
    #endregion Protected Methods

    #endregion Protected Methods/Properties/Events

    #region IDisposable methods
    /// <summary>
    /// Release resources to be freed when this object is used from managed code.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      // The COM reference is already released, so the finalizer has nothing left to do.
      GC.SuppressFinalize(this);
      //To specifiy the root of an object graph that should be considered still alive even if it appears to be garbage collected
      GC.KeepAlive(this);
    }
    #endregion IDisposable methods
  }
}
