using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security;

namespace DormeTra.RendaVan
{
  /// <summary>
  /// Interface for an Image File which exists on an external storage area.
  ///
  /// This class complements the use of the document image objects and the In-Memory document image
  /// objects by:
  /// 1. creating new images directly from files and adding them to the related
  ///    collection, to begin a document recognition operation
  /// 2. creating new image files from bitmaps and pages
  /// </summary>
  public class ImageFiles: RendaVanClass, IDisposable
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
    #region Public Methods

    /// <summary>
    /// Getting enumerator is required so that .Net can interpret the object properly
    /// </summary>
    /// <returns> IEnumerator Interface</returns>
    [SecuritySafeCritical]
    public System.Collections.IEnumerator GetEnumerator()
    {
      // Wraps the COM enumerator so that iteration yields ImageFile wrappers.
      System.Collections.IEnumerator tmp = (new ImageFileEnumerator(pInterface.GetEnumerator()));
      // Holds this wrapper alive until the COM call has returned, so finalization cannot release
      // pInterface in the middle of it.
      GC.KeepAlive(this);
      return tmp;
    
    }


    /// <summary>
    /// Retrieves an item from the collection via its index value.
    /// </summary>
    /// <param name="Index">The ordinal position of the item in the
    /// collection to retrieve.</param>
    /// <param name="ImageFile">The ImageFile object to place the item into.</param>
    [SecuritySafeCritical]
    public void GetItem(int Index, out ImageFile ImageFile)
    {
      // Index is passed unchecked to the COM indexer; range errors come from the engine.
      ImageFile = ImageFileToClassMarshaler.InterfaceToClass(pInterface[Index]);
      GC.KeepAlive(this);
    }

    /// <summary>
    /// Count is an integer that returns the number of items in the object collection.
    /// </summary>
    /// <value>The number of items in the collection.</value>
    public int Count
    {
      [SecuritySafeCritical]
      get
      {
        int tmp = pInterface.Count;
        GC.KeepAlive(this);
        return tmp;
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
    /// Add a new ImageFile to the collection
    /// </summary>
    /// <param name="FileName">Path and name of a new ImageFile to add to the ImageFiles collection</param>
    /// <param name="ImageFile">The newly added Image file</param>
    [SecuritySafeCritical]
    public void Add(
      [In] string FileName,
      out ImageFile ImageFile)
    {
      // FileName goes to the engine unchanged; any path or existence problem is raised by the COM
      // call.
      ImageFile = ImageFileToClassMarshaler.InterfaceToClass(pInterface.Add(FileName));
      GC.KeepAlive(this);
    }

    /// <summary>
    /// Remove an ImageFile from the ImageFiles collection
    /// Also, closes the document if it is an engine document.
    /// </summary>
    /// <param name="Item">Either an integer index, or a ImageFile
    /// object to be identified for removal</param>
    [SecuritySafeCritical]
    public void Remove(
      [In] Object Item)
    {
      // Item can be an integer index or an ImageFile; the marshaler converts a wrapper to its COM
      // interface and passes other values on as they are.
      pInterface.Remove(ImageFileToInterfaceMarshaler.ObjectToObject(Item));
      GC.KeepAlive(this);
    }

    /// <summary>
    /// Clear the ImageFiles Collection
    /// Also, closes the document if it is a engine document.
    /// </summary>
    [SecuritySafeCritical]
    public void RemoveAll()
    {
      // The COM RemoveAll empties the whole collection in one call.
      pInterface.RemoveAll();
      GC.KeepAlive(this);
    }

    // New image methods for Image object model
    /// <summary>
    /// This method creates an image file on the storage area, from an memory-based image (aka, a bitmap.)
    /// The resulting ImageFile object will be a file image, about which all file image properties and methods
    /// may be called.
    /// </summary>
    /// <param name="FileName">The desired filename for the new ImageFile</param>
    /// <param name="Format">Desired file format of the resulting ImageFile</param>
    /// <param name="Bitmap">The source bitmap</param>
    /// <param name="NewImage">The newly created image from the bitmap</param>
    [SecuritySafeCritical]
    public void CreateImageFromBitmap(
      [In] string FileName,
      [In] IMF_FORMAT Format,
      [In] MemoryBitmap Bitmap,
      out ImageFile NewImage)
    {
      // The source MemoryBitmap is unwrapped to its COM interface; the new file is wrapped in an
      // ImageFile the caller owns.
      NewImage = ImageFileToClassMarshaler.InterfaceToClass(pInterface.CreateImageFromBitmap(FileName, Format, MemoryBitmapUnwrapper.ClassToInterface(Bitmap)));
      GC.KeepAlive(this);
    }

    /// <summary>
    /// This method creates an image file on the storage area, from an existing ImageFile. The ImageFile
    /// that results from this method is an image of a page, created from the other image
    /// </summary>
    /// <param name="FileName">The desired filename for the new ImageFile</param>
    /// <param name="Format">Desired file format of the resulting ImageFile</param>
    /// <param name="Image">The source image; may be either MultiPage or single-page image</param>
    /// <param name="Page">The page from which to make the new image</param>
    /// <param name="NewImage">The newly created ImageFile from specified page</param>
    [SecuritySafeCritical]
    public void CreateImageFromPage(
      [In] string FileName,
      [In] IMF_FORMAT Format,
      [In] ImageFile Image,
      [In, Optional, DefaultParameterValue(0)] int Page,
      out ImageFile NewImage)
    {
      // Page defaults to 0 when omitted; with a single-page source image that selects its only
      // page.
      NewImage = ImageFileToClassMarshaler.InterfaceToClass(pInterface.CreateImageFromPage(FileName, Format, ImageFileToInterfaceMarshaler.ClassToInterface(Image), Page));
      GC.KeepAlive(this);
    }

    /// <summary>
    /// This optional property specifies the upper limit of
    /// a supported image, in pixel dimensions.
    ///
    /// Using this property, the caller can specify the maximum
    /// size image that can be processed by recognition.
    /// If no value is set, or the value is 0 or -1, the feature dimension
    /// restriction is set to the largest dimension.
    /// </summary>
    public IPROSIZE MaxPix
    {
      [SecuritySafeCritical]
      get
      {
        // IPROSIZE is a value type, so the getter returns a copy; changing its fields does not
        // change the limit until the whole value is assigned back.
        IPROSIZE tmp = pInterface.MaxPix;
        GC.KeepAlive(this);
        return tmp;
      }
      [SecuritySafeCritical]
      set
      {
        // Per the summary, 0 or -1 in a dimension means no upper pixel limit in that dimension.
        pInterface.MaxPix = value;
        GC.KeepAlive(this);
      }
    }

    /// <summary>
    /// This optional property specifies the upper limit of
    /// a supported image, in logical inch dimensions.
    ///
    /// Using this property, the caller can specify the maximum
    /// size image that can be processed by recognition.
    /// If no value is set, or the value is 0 or -1, the feature dimension
    /// restriction is set to the largest dimension.
    /// </summary>
    public IPROSIZE MaxInch
    {
      [SecuritySafeCritical]
      get
      {
        IPROSIZE tmp = pInterface.MaxInch;
        GC.KeepAlive(this);
        return tmp;
      }
      [SecuritySafeCritical]
      set
      {
        // Per the summary, 0 or -1 in a dimension means no upper inch limit in that dimension.
        pInterface.MaxInch = value;
        GC.KeepAlive(this);
      }
    }

    /// <summary>
    /// This optional property specifies the lower limit of
    /// a supported image, in pixel dimensions.
    ///
    /// Using this property, the caller can specify the minimum
    /// size image that can be processed by recognition.
    /// </summary>
    public IPROSIZE MinPix
    {
      [SecuritySafeCritical]
      get
      {
        IPROSIZE tmp = pInterface.MinPix;
        GC.KeepAlive(this);
        return tmp;
      }
      [SecuritySafeCritical]
      set
      {
        // Only a lower pixel bound is offered; there is no matching inch minimum.
        pInterface.MinPix = value;
        GC.KeepAlive(this);
      }
    }
    #endregion Public Methods
    #endregion Public Methods/Properties/Events

    #region Internal Methods/Properties/Events

    #region Internal Properties

#pragma warning disable 1591

    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal IImageFiles pInterface;

#pragma warning restore 1591
    #endregion Internal Properties

    #region Internal Constructors

    /// <summary>
    /// Internal constructor is used by the automation object factory
    /// </summary>
    [SecuritySafeCritical]
    internal ImageFiles (Object p)
         
    {
      strStack = null;
      // The cast throws InvalidCastException if the factory supplies an object that is not an
      // IImageFiles.
      pInterface = (IImageFiles)p;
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
                // A local copy is taken so the same reference is null-checked and then released.
                IImageFiles tmp59 = pInterface;
                if (tmp59 != null) 
          Marshal.ReleaseComObject(tmp59);
      }	
      catch (Exception e)
      {
      }
      // Clearing the field makes repeated Dispose calls harmless.
      pInterface = null; 
      }

    /// <summary>
    /// Writes the recorded debug text, if any, and releases the underlying COM object.
    /// </summary>
    [SecuritySafeCritical]
    private void ReleaseInterfaceWithTrace()

    {
      // Written only when the object is finalized without being disposed.
      if (strStack != null) 
        Debug.Write(strStack);
      try
      {	
                IImageFiles tmp56 = pInterface;
                if (tmp56 != null) 
          Marshal.ReleaseComObject(tmp56);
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

      // Explicit disposal releases quietly, while finalization also writes the recorded trace.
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
      // No finalizer work remains once the COM object has been released.
      GC.SuppressFinalize(this);
      //To specifiy the root of an object graph that should be considered still alive even if it appears to be garbage collected
      GC.KeepAlive(this);
    }
    #endregion IDisposable methods
  }
}
