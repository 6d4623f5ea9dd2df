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
  /// This collection handles bitmaps stored in the engine's memory, and
  /// complements the other document image handling objects (Images, Pages)
  /// </summary>
  public class MemoryBitmaps: RendaVanClass, IDisposable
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
      // The COM enumerator is wrapped so that foreach over this collection yields managed wrappers
      // rather than raw interface pointers.
      System.Collections.IEnumerator tmp = (new ForwardingEnumerator(pInterface.GetEnumerator()));
      // Keeps this wrapper reachable until the COM call returns; otherwise a finalizer could
      // release pInterface while the call is still running.
      GC.KeepAlive(this);
      return tmp;
    
    }


    /// <summary>
    /// Retrieves an item from the collection via its index value.
    /// </summary>
    /// <param name="Index">The ordinal position of the item in the
    /// collection to retrieve.</param>
    /// <param name="MemoryBitmap">The MemoryBitmap object to place the item into.</param>
    [SecuritySafeCritical]
    public void GetItem(int Index, out MemoryBitmap MemoryBitmap)
    {
      // Index goes straight to the COM indexer with no range check here, so an out-of-range value
      // fails inside the engine.
      MemoryBitmap = MemoryBitmapConverter.InterfaceToClass(pInterface[Index]);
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
    /// Add a bitmap to the collection.
    /// </summary>
    /// <param name="ImgInfo">The ImageInfo describing the image layout</param>
    /// <param name="Bitmap">Byte array containing the bitmap to add</param>
    /// <param name="Palette">Byte array containing the palette entries for the bitmap</param>
    /// <param name="MemoryBitmap">The newly added MemoryBitmap</param>
    [SecuritySafeCritical]
    public void Add(
      [In] ImageInfo ImgInfo,
      [In] Object Bitmap,
      [In, Optional] Object Palette,
      out MemoryBitmap MemoryBitmap)
    {
      // ImgInfo is unwrapped to its COM interface before the call, and the returned COM bitmap is
      // wrapped in a new MemoryBitmap the caller should dispose.
      MemoryBitmap = MemoryBitmapConverter.InterfaceToClass(pInterface.Add(ImageInfoUnwrapper.ClassToInterface(ImgInfo), Bitmap, Palette));
      GC.KeepAlive(this);
    }

    /// <summary>
    /// Remove the given item from the collection.
    /// </summary>
    /// <param name="Item">Either an integer index, or a MemoryBitmap
    /// object to be identified for removal</param>
    [SecuritySafeCritical]
    public void Remove(
      [In] Object Item)
    {
      // Item may be an index or a MemoryBitmap; the unwrapper turns a wrapper into its COM
      // interface so the engine can identify it.
      pInterface.Remove(MemoryBitmapUnwrapper.ObjectToObject(Item));
      GC.KeepAlive(this);
    }

    /// <summary>
    /// Clear the collection and reinitialize any static resources
    /// </summary>
    [SecuritySafeCritical]
    public void RemoveAll()
    {
      pInterface.RemoveAll();
      GC.KeepAlive(this);
    }

    #endregion Public Methods

    #endregion Public Methods/Properties/Events

    #region Internal Methods/Properties/Events

    #region Internal Properties

#pragma warning disable 1591

    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal IMemoryBitmaps pInterface;

#pragma warning restore 1591
    #endregion Internal Properties

    #region Internal Constructors

    /// <summary>
    /// Internal constructor is used by the automation object factory
    /// </summary>
    [SecuritySafeCritical]
    internal MemoryBitmaps (Object p)
         
    {
      strStack = null;
      // The cast throws InvalidCastException at construction if the factory passes an object that
      // is not an IMemoryBitmaps.
      pInterface = (IMemoryBitmaps)p;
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
                // A local copy is taken so the null check and the release act on the same
                // reference.
                IMemoryBitmaps tmp58 = pInterface;
                if (tmp58 != null) 
          Marshal.ReleaseComObject(tmp58);
      }	
      catch (Exception e)
      {
      }
      // Clearing the field makes a second Dispose a no-op and makes later calls fail with
      // NullReferenceException instead of reaching a released COM object.
      pInterface = null; 
      }

    /// <summary>
    /// Writes the recorded debug text, if any, and releases the underlying COM object.
    /// </summary>
    [SecuritySafeCritical]
    private void ReleaseInterfaceWithTrace()

    {
      // Only the finalizer path writes strStack, since reaching it means the object was never
      // disposed explicitly.
      if (strStack != null) 
        Debug.Write(strStack);
      try
      {	
                IMemoryBitmaps tmp55 = pInterface;
                if (tmp55 != null) 
          Marshal.ReleaseComObject(tmp55);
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

      // Both branches release the COM object; they differ only in whether the recorded text is
      // written first.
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
      // Finalization is suppressed because the COM reference has already been released and
      // pInterface is null.
      GC.SuppressFinalize(this);
      //To specifiy the root of an object graph that should be considered still alive even if it appears to be garbage collected
      GC.KeepAlive(this);
    }
    #endregion IDisposable methods
  }
}
