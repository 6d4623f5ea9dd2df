/*
 * Turns interface references such as IScanner, IWFStep or IUserZone into the classes that wrap
 * them, and turns a few wrappers back into their interfaces. Converter classes build a new wrapper
 * around a non-null interface through the wrapper's constructor and return null for null. Their
 * ObjectToObject variants first test an arbitrary object for the interface and return anything
 * else untouched. Enumerator classes wrap a plain IEnumerator, forward MoveNext and Reset to it,
 * and map each Current element through an ObjectToObject call. On Dispose they release the COM
 * object behind the inner enumerator when that enumerator is an ICustomAdapter. Unwrapper classes
 * read the interface back out of a wrapper's pInterface member.
 */
using System;
using System.Runtime.InteropServices;
using DormeTra.RendaVan;
#pragma warning disable 108
#pragma warning disable 114


/// <summary>
/// Enumerator whose elements reach callers only after DocumentWrapper.ObjectToObject has mapped
/// them, so Current returns that call's result rather than the raw element; the iteration position
/// lives entirely in the wrapped enumerator.
/// </summary>
internal class ScannerEnumerator : System.Collections.IEnumerator, IDisposable
{
	/// <summary>
	/// The enumerator being adapted. It is set once by the constructor and never replaced, so
	/// MoveNext, Reset, Current and the cleanup all act on the same instance.
	/// </summary>
	private System.Collections.IEnumerator pEnum;

		[System.Security.SecuritySafeCritical]
		public ScannerEnumerator( System.Collections.IEnumerator pEnumerator )
		{
			// No null check is made here: a null argument is stored as is and shows up as a
			// NullReferenceException on the first MoveNext, Reset or Current.
			this.pEnum = pEnumerator;
		}

		public virtual object Current
		{
			[System.Security.SecuritySafeCritical]
			get
			{
				// The inner Current is read before any mapping runs, so an exception the inner
				// enumerator throws for a position before the first or after the last element
				// reaches the caller unchanged.
				object RetVal = DocumentWrapper.ObjectToObject( this.pEnum.Current );
				// GC.KeepAlive keeps this wrapper reachable until the inner call has returned, so
				// the runtime cannot treat it as collectable partway through the call; most
				// members here end with the same call.
				GC.KeepAlive( this );
				return RetVal;
			}
		}

		[System.Security.SecuritySafeCritical]
		public virtual void Reset()
		{
			// Reset goes straight to the inner enumerator, and nothing here keeps a position of
			// its own, so whether it rewinds or throws depends entirely on that enumerator.
			this.pEnum.Reset();
			GC.KeepAlive( this );
		}

		/// <summary>
		/// The U1 marshalling attribute makes the bool cross to native callers as a single byte, 1
		/// for true and 0 for false; calls from managed code see an ordinary bool.
		/// </summary>
		[System.Security.SecuritySafeCritical]
		[return: MarshalAs( UnmanagedType.U1 )]
		public virtual bool MoveNext()
		{
			// Returns the inner result as is. True means Current now holds an element and false
			// means the end was reached; for example, an empty inner sequence gives false on the
			// very first call.
			bool RetVal = this.pEnum.MoveNext();
			GC.KeepAlive( this );
			return RetVal;
		}

		[System.Security.SecuritySafeCritical]
		private void cleanupAllProxies()
		{
			// A release happens only when the inner enumerator implements ICustomAdapter, the
			// interface through which an adapter exposes the object it wraps. A plain managed
			// enumerator fails this cast and skips the block.
			System.Runtime.InteropServices.ICustomAdapter customAdapter = this.pEnum as System.Runtime.InteropServices.ICustomAdapter;
			if ( customAdapter != null )
			{
				// Marshal.ReleaseComObject lowers the reference count of the runtime callable
				// wrapper around the adapted object. Once that count reaches zero, the native
				// reference is dropped and later use of that object from managed code throws.
				Marshal.ReleaseComObject( customAdapter.GetUnderlyingObject() );
			}
			GC.KeepAlive( this );
		}

		/// <summary>
		/// The native enumerator is released only on an explicit Dispose (disposing true). With disposing false
		/// nothing happens, because no cleanup runs from finalization.
		/// </summary>
		protected virtual void Dispose( [MarshalAs( UnmanagedType.U1 )] bool disposing )
		{
			if ( disposing )
			{
				cleanupAllProxies();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			// SuppressFinalize takes this instance off the finalization queue. This class declares
			// no finalizer, so the call has an effect only for a derived class that adds one.
			GC.SuppressFinalize( this );
			GC.KeepAlive( this );
		}
} // class ScannerEnumerator

/// <summary>
/// Same shape as ScannerEnumerator, but elements are mapped with ScannerConverter.ObjectToObject.
/// An element that implements IScanner reaches the caller as a new Scanner, and any other element,
/// including null, comes back unchanged.
/// </summary>
internal class ScannerCollectionEnumerator : System.Collections.IEnumerator, IDisposable
{
	private System.Collections.IEnumerator pEnum;

		[System.Security.SecuritySafeCritical]
		public ScannerCollectionEnumerator( System.Collections.IEnumerator pEnumerator )
		{
			this.pEnum = pEnumerator;
		}

		public virtual object Current
		{
			[System.Security.SecuritySafeCritical]
			get
			{
				// A Scanner is built on every read, so reading Current twice at the same position
				// yields two distinct Scanner objects around the same interface.
				object RetVal = ScannerConverter.ObjectToObject( this.pEnum.Current );
				GC.KeepAlive( this );
				return RetVal;
			}
		}

		[System.Security.SecuritySafeCritical]
		public virtual void Reset()
		{
			this.pEnum.Reset();
			GC.KeepAlive( this );
		}

		[System.Security.SecuritySafeCritical]
		[return: MarshalAs( UnmanagedType.U1 )]
		public virtual bool MoveNext()
		{
			bool RetVal = this.pEnum.MoveNext();
			GC.KeepAlive( this );
			return RetVal;
		}

		[System.Security.SecuritySafeCritical]
		private void cleanupAllProxies()
		{
			// Same release path as in ScannerEnumerator: the underlying object is released only
			// when the inner enumerator is an ICustomAdapter.
			System.Runtime.InteropServices.ICustomAdapter customAdapter = this.pEnum as System.Runtime.InteropServices.ICustomAdapter;
			if ( customAdapter != null )
			{
				Marshal.ReleaseComObject( customAdapter.GetUnderlyingObject() );
			}
			GC.KeepAlive( this );
		}

		/// <summary>
		/// As in ScannerEnumerator, only the disposing path does any work.
		/// </summary>
		protected virtual void Dispose( [MarshalAs( UnmanagedType.U1 )] bool disposing )
		{
			if ( disposing )
			{
				cleanupAllProxies();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize( this );
			GC.KeepAlive( this );
		}
} // class ScannerCollectionEnumerator

/// <summary>
/// Maps IScanner references to Scanner wrappers. ScannerCollectionEnumerator.Current uses it, and
/// it keeps no state of its own.
/// </summary>
internal class ScannerConverter
{
	[System.Security.SecuritySafeCritical]
	public static object ObjectToObject(object obj)
	{
		// The as cast yields null both when obj is null and when obj does not implement IScanner,
		// so both cases take the pass-through branch below.
		IScanner pInterface = obj as IScanner;

		if (pInterface != null) 
		{
			return InterfaceToClass(pInterface);
		}
		else
		{
			// In the pass-through branch, a string or boxed number comes back as the very same
			// object, and a null argument comes back as null.
			return obj;
		}
	}

	[System.Security.SecuritySafeCritical]
	public static Scanner InterfaceToClass(IScanner pInterface)
	{
		// A null interface gives a null result rather than a Scanner built around null.
		if (pInterface != null)
		{
			// No cache is kept: wrapping the same IScanner twice gives two Scanner objects that
			// are not reference-equal, so reference comparison of results cannot detect that they
			// wrap the same interface.
			return new Scanner(pInterface);
		}
		else
		{
			return null;
		}
	}

	/// <summary>
	/// The parameterless constructor creates an instance with no state; the working members of this
	/// class are static, so nothing needs an instance.
	/// </summary>
	public ScannerConverter() {}
} // class ScannerConverter

/// <summary>
/// Works in the opposite direction to the converters, from a SettingManager wrapper back to the
/// ISettingManager it holds.
/// </summary>
internal class SettingManagerUnwrapper
{
	[System.Security.SecuritySafeCritical]
	public static ISettingManager ClassToInterface(SettingManager pClass)
	{
		if (pClass != null)
		{
			// Reads the pInterface member directly, so no object is created and the caller gets
			// exactly the reference the wrapper currently holds.
			return pClass.pInterface;
		}
		else
		{
			return null;
		}
	}

	public SettingManagerUnwrapper() {}
} // SettingManagerUnwrapper

/// <summary>
/// Same null-in, null-out pattern for Image. There is no ObjectToObject here, so callers must
/// already hold an IImage.
/// </summary>
internal class ImageConverter
{
	[System.Security.SecuritySafeCritical]
	public static Image InterfaceToClass(IImage pInterface)
	{
		if (pInterface != null)
		{
			// Each call wraps the interface in a new Image; ImageUnwrapper further down reads the
			// interface back out.
			return new Image(pInterface);
		}
		else
		{
			return null;
		}
	}

	public ImageConverter() {}
} // ImageConverter

/// <summary>
/// Wraps IUserZones in UserZones with the same null handling; a null argument returns null without
/// calling the constructor.
/// </summary>
internal class UserZonesConverter
{
	[System.Security.SecuritySafeCritical]
	public static UserZones InterfaceToClass(IUserZones pInterface)
	{
		if (pInterface != null)
		{
			return new UserZones(pInterface);
		}
		else
		{
			return null;
		}
	}

	public UserZonesConverter() {}
} // UserZonesConverter

/// <summary>
/// Wraps IOCRZones in OCRZones; null in gives null out, and each non-null call builds a separate
/// object.
/// </summary>
internal class OCRZonesConverter
{
	[System.Security.SecuritySafeCritical]
	public static OCRZones InterfaceToClass(IOCRZones pInterface)
	{
		if (pInterface != null)
		{
			return new OCRZones(pInterface);
		}
		else
		{
			return null;
		}
	}

	public OCRZonesConverter() {}
} // OCRZonesConverter

/// <summary>
/// Wraps ICharacters in Characters under the same null rule.
/// </summary>
internal class CharactersConverter
{
	[System.Security.SecuritySafeCritical]
	public static Characters InterfaceToClass(ICharacters pInterface)
	{
		if (pInterface != null)
		{
			return new Characters(pInterface);
		}
		else
		{
			return null;
		}
	}

	public CharactersConverter() {}
} // CharactersConverter

/// <summary>
/// Wraps IRemovedLines in RemovedLines; a null interface yields null.
/// </summary>
internal class RemovedLinesConverter
{
	[System.Security.SecuritySafeCritical]
	public static RemovedLines InterfaceToClass(IRemovedLines pInterface)
	{
		if (pInterface != null)
		{
			return new RemovedLines(pInterface);
		}
		else
		{
			return null;
		}
	}

	public RemovedLinesConverter() {}
} // RemovedLinesConverter

/// <summary>
/// Wraps IBackgroundZones in BackgroundZones; null yields null.
/// </summary>
internal class BackgroundZonesConverter
{
	[System.Security.SecuritySafeCritical]
	public static BackgroundZones InterfaceToClass(IBackgroundZones pInterface)
	{
		if (pInterface != null)
		{
			return new BackgroundZones(pInterface);
		}
		else
		{
			return null;
		}
	}

	public BackgroundZonesConverter() {}
} // BackgroundZonesConverter

/// <summary>
/// Wraps IWFSteps in WFSteps; null yields null.
/// </summary>
internal class WFStepsConverter
{
	[System.Security.SecuritySafeCritical]
	public static WFSteps InterfaceToClass(IWFSteps pInterface)
	{
		if (pInterface != null)
		{
			return new WFSteps(pInterface);
		}
		else
		{
			return null;
		}
	}

	public WFStepsConverter() {}
} // WFStepsConverter

/// <summary>
/// Wraps IWFObjects in WFObjects; null yields null.
/// </summary>
internal class WFObjectsConverter
{
	[System.Security.SecuritySafeCritical]
	public static WFObjects InterfaceToClass(IWFObjects pInterface)
	{
		if (pInterface != null)
		{
			return new WFObjects(pInterface);
		}
		else
		{
			return null;
		}
	}

	public WFObjectsConverter() {}
} // WFObjectsConverter

/// <summary>
/// Wraps IWFInfoTags in WFInfoTags; null yields null.
/// </summary>
internal class WFInfoTagsConverter
{
	[System.Security.SecuritySafeCritical]
	public static WFInfoTags InterfaceToClass(IWFInfoTags pInterface)
	{
		if (pInterface != null)
		{
			return new WFInfoTags(pInterface);
		}
		else
		{
			return null;
		}
	}

	public WFInfoTagsConverter() {}
} // WFInfoTagsConverter

/// <summary>
/// Besides InterfaceToClass, this converter has ObjectToObject, which WFStepEnumerator.Current
/// calls for each element.
/// </summary>
internal class WFStepConverter
{
	[System.Security.SecuritySafeCritical]
	public static object ObjectToObject(object obj)
	{
		// Null and any object that does not implement IWFStep both fail this cast and are returned
		// unchanged.
		IWFStep pInterface = obj as IWFStep;

		if (pInterface != null) 
		{
			return InterfaceToClass(pInterface);
		}
		else
		{
			return obj;
		}
	}

	[System.Security.SecuritySafeCritical]
	public static WFStep InterfaceToClass(IWFStep pInterface)
	{
		if (pInterface != null)
		{
			// Builds a new WFStep on every call, as the other converters do for their own types.
			return new WFStep(pInterface);
		}
		else
		{
			return null;
		}
	}

	public WFStepConverter() {}
} // WFStepConverter

/// <summary>
/// WFObject counterpart of WFStepConverter; its ObjectToObject is what WFObjectEnumerator.Current
/// uses.
/// </summary>
internal class WFObjectConverter
{
	[System.Security.SecuritySafeCritical]
	public static object ObjectToObject(object obj)
	{
		// A non-IWFObject element, or null, passes through untouched.
		IWFObject pInterface = obj as IWFObject;

		if (pInterface != null) 
		{
			return InterfaceToClass(pInterface);
		}
		else
		{
			return obj;
		}
	}

	[System.Security.SecuritySafeCritical]
	public static WFObject InterfaceToClass(IWFObject pInterface)
	{
		if (pInterface != null)
		{
			return new WFObject(pInterface);
		}
		else
		{
			return null;
		}
	}

	public WFObjectConverter() {}
} // WFObjectConverter

/// <summary>
/// Yields WFStep wrappers for IWFStep elements and leaves other elements as they are, through
/// WFStepConverter.ObjectToObject.
/// </summary>
internal class WFStepEnumerator : System.Collections.IEnumerator, IDisposable
{
	private System.Collections.IEnumerator pEnum;

		[System.Security.SecuritySafeCritical]
		public WFStepEnumerator( System.Collections.IEnumerator pEnumerator )
		{
			this.pEnum = pEnumerator;
		}

		public virtual object Current
		{
			[System.Security.SecuritySafeCritical]
			get
			{
				// Worked case: for an inner sequence of three IWFStep objects, three MoveNext
				// calls return true and each read of Current gives a new WFStep; a fourth MoveNext
				// returns false.
				object RetVal = WFStepConverter.ObjectToObject( this.pEnum.Current );
				GC.KeepAlive( this );
				return RetVal;
			}
		}

		[System.Security.SecuritySafeCritical]
		public virtual void Reset()
		{
			this.pEnum.Reset();
			GC.KeepAlive( this );
		}

		[System.Security.SecuritySafeCritical]
		[return: MarshalAs( UnmanagedType.U1 )]
		public virtual bool MoveNext()
		{
			bool RetVal = this.pEnum.MoveNext();
			GC.KeepAlive( this );
			return RetVal;
		}

		[System.Security.SecuritySafeCritical]
		private void cleanupAllProxies()
		{
			System.Runtime.InteropServices.ICustomAdapter customAdapter = this.pEnum as System.Runtime.InteropServices.ICustomAdapter;
			if ( customAdapter != null )
			{
				// Released only when the inner enumerator is an ICustomAdapter; otherwise Dispose
				// does nothing to the inner enumerator.
				Marshal.ReleaseComObject( customAdapter.GetUnderlyingObject() );
			}
			GC.KeepAlive( this );
		}

		protected virtual void Dispose( [MarshalAs( UnmanagedType.U1 )] bool disposing )
		{
			if ( disposing )
			{
				cleanupAllProxies();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize( this );
			GC.KeepAlive( this );
		}
} // class WFStepEnumerator

/// <summary>
/// Maps each IWFObject element to a WFObject through WFObjectConverter; the other members only
/// forward to the inner enumerator.
/// </summary>
internal class WFObjectEnumerator : System.Collections.IEnumerator, IDisposable
{
	private System.Collections.IEnumerator pEnum;

		[System.Security.SecuritySafeCritical]
		public WFObjectEnumerator( System.Collections.IEnumerator pEnumerator )
		{
			this.pEnum = pEnumerator;
		}

		public virtual object Current
		{
			[System.Security.SecuritySafeCritical]
			get
			{
				// An element that is not an IWFObject reaches the caller unchanged.
				object RetVal = WFObjectConverter.ObjectToObject( this.pEnum.Current );
				GC.KeepAlive( this );
				return RetVal;
			}
		}

		[System.Security.SecuritySafeCritical]
		public virtual void Reset()
		{
			this.pEnum.Reset();
			GC.KeepAlive( this );
		}

		[System.Security.SecuritySafeCritical]
		[return: MarshalAs( UnmanagedType.U1 )]
		public virtual bool MoveNext()
		{
			bool RetVal = this.pEnum.MoveNext();
			GC.KeepAlive( this );
			return RetVal;
		}

		[System.Security.SecuritySafeCritical]
		private void cleanupAllProxies()
		{
			System.Runtime.InteropServices.ICustomAdapter customAdapter = this.pEnum as System.Runtime.InteropServices.ICustomAdapter;
			if ( customAdapter != null )
			{
				Marshal.ReleaseComObject( customAdapter.GetUnderlyingObject() );
			}
			GC.KeepAlive( this );
		}

		protected virtual void Dispose( [MarshalAs( UnmanagedType.U1 )] bool disposing )
		{
			if ( disposing )
			{
				cleanupAllProxies();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize( this );
			GC.KeepAlive( this );
		}
} // class WFObjectEnumerator

/// <summary>
/// Maps IWFInfoTag elements with WFInfoTagConverter, which is declared after this class; C# allows
/// that forward reference.
/// </summary>
internal class WFInfoTagEnumerator : System.Collections.IEnumerator, IDisposable
{
	private System.Collections.IEnumerator pEnum;

		[System.Security.SecuritySafeCritical]
		public WFInfoTagEnumerator( System.Collections.IEnumerator pEnumerator )
		{
			this.pEnum = pEnumerator;
		}

		public virtual object Current
		{
			[System.Security.SecuritySafeCritical]
			get
			{
				// Non-IWFInfoTag elements and null pass through unchanged.
				object RetVal = WFInfoTagConverter.ObjectToObject( this.pEnum.Current );
				GC.KeepAlive( this );
				return RetVal;
			}
		}

		[System.Security.SecuritySafeCritical]
		public virtual void Reset()
		{
			this.pEnum.Reset();
			GC.KeepAlive( this );
		}

		[System.Security.SecuritySafeCritical]
		[return: MarshalAs( UnmanagedType.U1 )]
		public virtual bool MoveNext()
		{
			bool RetVal = this.pEnum.MoveNext();
			GC.KeepAlive( this );
			return RetVal;
		}

		[System.Security.SecuritySafeCritical]
		private void cleanupAllProxies()
		{
			System.Runtime.InteropServices.ICustomAdapter customAdapter = this.pEnum as System.Runtime.InteropServices.ICustomAdapter;
			if ( customAdapter != null )
			{
				Marshal.ReleaseComObject( customAdapter.GetUnderlyingObject() );
			}
			GC.KeepAlive( this );
		}

		protected virtual void Dispose( [MarshalAs( UnmanagedType.U1 )] bool disposing )
		{
			if ( disposing )
			{
				cleanupAllProxies();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize( this );
			GC.KeepAlive( this );
		}
} // class WFInfoTagEnumerator

/// <summary>
/// Supplies ObjectToObject for WFInfoTagEnumerator and InterfaceToClass for direct callers.
/// </summary>
internal class WFInfoTagConverter
{
	[System.Security.SecuritySafeCritical]
	public static object ObjectToObject(object obj)
	{
		// The cast decides the branch: only IWFInfoTag implementers are wrapped.
		IWFInfoTag pInterface = obj as IWFInfoTag;

		if (pInterface != null) 
		{
			return InterfaceToClass(pInterface);
		}
		else
		{
			return obj;
		}
	}

	[System.Security.SecuritySafeCritical]
	public static WFInfoTag InterfaceToClass(IWFInfoTag pInterface)
	{
		if (pInterface != null)
		{
			return new WFInfoTag(pInterface);
		}
		else
		{
			return null;
		}
	}

	public WFInfoTagConverter() {}
} // WFInfoTagConverter

/// <summary>
/// Wraps IWFProcInfo in WFProcInfo; this converter has no ObjectToObject, and null yields null.
/// </summary>
internal class WFProcInfoConverter
{
	[System.Security.SecuritySafeCritical]
	public static WFProcInfo InterfaceToClass(IWFProcInfo pInterface)
	{
		if (pInterface != null)
		{
			return new WFProcInfo(pInterface);
		}
		else
		{
			return null;
		}
	}

	public WFProcInfoConverter() {}
} // WFProcInfoConverter

/// <summary>
/// Wraps IWFProgress in WFProgress; null yields null.
/// </summary>
internal class WFProgressConverter
{
	[System.Security.SecuritySafeCritical]
	public static WFProgress InterfaceToClass(IWFProgress pInterface)
	{
		if (pInterface != null)
		{
			return new WFProgress(pInterface);
		}
		else
		{
			return null;
		}
	}

	public WFProgressConverter() {}
} // WFProgressConverter

/// <summary>
/// Maps IRecognitionLanguage elements to RecognitionLanguage wrappers through
/// RecognitionLanguageConverter.ObjectToObject.
/// </summary>
internal class RecognitionLanguageEnumerator : System.Collections.IEnumerator, IDisposable
{
	private System.Collections.IEnumerator pEnum;

		[System.Security.SecuritySafeCritical]
		public RecognitionLanguageEnumerator( System.Collections.IEnumerator pEnumerator )
		{
			this.pEnum = pEnumerator;
		}

		public virtual object Current
		{
			[System.Security.SecuritySafeCritical]
			get
			{
				// A new RecognitionLanguage is built on each read; other element types come back
				// as they are.
				object RetVal = RecognitionLanguageConverter.ObjectToObject( this.pEnum.Current );
				GC.KeepAlive( this );
				return RetVal;
			}
		}

		[System.Security.SecuritySafeCritical]
		public virtual void Reset()
		{
			this.pEnum.Reset();
			GC.KeepAlive( this );
		}

		[System.Security.SecuritySafeCritical]
		[return: MarshalAs( UnmanagedType.U1 )]
		public virtual bool MoveNext()
		{
			bool RetVal = this.pEnum.MoveNext();
			GC.KeepAlive( this );
			return RetVal;
		}

		[System.Security.SecuritySafeCritical]
		private void cleanupAllProxies()
		{
			System.Runtime.InteropServices.ICustomAdapter customAdapter = this.pEnum as System.Runtime.InteropServices.ICustomAdapter;
			if ( customAdapter != null )
			{
				// Same conditional release as in the other enumerators.
				Marshal.ReleaseComObject( customAdapter.GetUnderlyingObject() );
			}
			GC.KeepAlive( this );
		}

		protected virtual void Dispose( [MarshalAs( UnmanagedType.U1 )] bool disposing )
		{
			if ( disposing )
			{
				cleanupAllProxies();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize( this );
			GC.KeepAlive( this );
		}
} // class RecognitionLanguageEnumerator

/// <summary>
/// Provides the element mapping used by RecognitionLanguageEnumerator.
/// </summary>
internal class RecognitionLanguageConverter
{
	[System.Security.SecuritySafeCritical]
	public static object ObjectToObject(object obj)
	{
		// Objects that do not implement IRecognitionLanguage, including null, are returned
		// unchanged.
		IRecognitionLanguage pInterface = obj as IRecognitionLanguage;

		if (pInterface != null) 
		{
			return InterfaceToClass(pInterface);
		}
		else
		{
			return obj;
		}
	}

	[System.Security.SecuritySafeCritical]
	public static RecognitionLanguage InterfaceToClass(IRecognitionLanguage pInterface)
	{
		if (pInterface != null)
		{
			return new RecognitionLanguage(pInterface);
		}
		else
		{
			return null;
		}
	}

	public RecognitionLanguageConverter() {}
} // RecognitionLanguageConverter

/// <summary>
/// Maps ICharacter elements to Character wrappers through CharacterConverter.ObjectToObject.
/// </summary>
internal class CharacterEnumerator : System.Collections.IEnumerator, IDisposable
{
	private System.Collections.IEnumerator pEnum;

		[System.Security.SecuritySafeCritical]
		public CharacterEnumerator( System.Collections.IEnumerator pEnumerator )
		{
			this.pEnum = pEnumerator;
		}

		public virtual object Current
		{
			[System.Security.SecuritySafeCritical]
			get
			{
				// Reading Current twice at one position gives two Character objects, because no
				// wrapper is cached.
				object RetVal = CharacterConverter.ObjectToObject( this.pEnum.Current );
				GC.KeepAlive( this );
				return RetVal;
			}
		}

		[System.Security.SecuritySafeCritical]
		public virtual void Reset()
		{
			this.pEnum.Reset();
			GC.KeepAlive( this );
		}

		[System.Security.SecuritySafeCritical]
		[return: MarshalAs( UnmanagedType.U1 )]
		public virtual bool MoveNext()
		{
			bool RetVal = this.pEnum.MoveNext();
			GC.KeepAlive( this );
			return RetVal;
		}

		[System.Security.SecuritySafeCritical]
		private void cleanupAllProxies()
		{
			System.Runtime.InteropServices.ICustomAdapter customAdapter = this.pEnum as System.Runtime.InteropServices.ICustomAdapter;
			if ( customAdapter != null )
			{
				Marshal.ReleaseComObject( customAdapter.GetUnderlyingObject() );
			}
			GC.KeepAlive( this );
		}

		protected virtual void Dispose( [MarshalAs( UnmanagedType.U1 )] bool disposing )
		{
			if ( disposing )
			{
				cleanupAllProxies();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize( this );
			GC.KeepAlive( this );
		}
} // class CharacterEnumerator

/// <summary>
/// Element mapping for CharacterEnumerator, plus direct ICharacter to Character wrapping.
/// </summary>
internal class CharacterConverter
{
	[System.Security.SecuritySafeCritical]
	public static object ObjectToObject(object obj)
	{
		ICharacter pInterface = obj as ICharacter;

		if (pInterface != null) 
		{
			return InterfaceToClass(pInterface);
		}
		else
		{
			return obj;
		}
	}

	[System.Security.SecuritySafeCritical]
	public static Character InterfaceToClass(ICharacter pInterface)
	{
		if (pInterface != null)
		{
			// Non-null ICharacter yields a fresh Character.
			return new Character(pInterface);
		}
		else
		{
			return null;
		}
	}

	public CharacterConverter() {}
} // CharacterConverter

/// <summary>
/// Maps ITableCell elements to TableCell wrappers through TableCellConverter.ObjectToObject.
/// </summary>
internal class TableCellEnumerator : System.Collections.IEnumerator, IDisposable
{
	private System.Collections.IEnumerator pEnum;

		[System.Security.SecuritySafeCritical]
		public TableCellEnumerator( System.Collections.IEnumerator pEnumerator )
		{
			this.pEnum = pEnumerator;
		}

		public virtual object Current
		{
			[System.Security.SecuritySafeCritical]
			get
			{
				// Non-ITableCell elements pass through unchanged.
				object RetVal = TableCellConverter.ObjectToObject( this.pEnum.Current );
				GC.KeepAlive( this );
				return RetVal;
			}
		}

		[System.Security.SecuritySafeCritical]
		public virtual void Reset()
		{
			this.pEnum.Reset();
			GC.KeepAlive( this );
		}

		[System.Security.SecuritySafeCritical]
		[return: MarshalAs( UnmanagedType.U1 )]
		public virtual bool MoveNext()
		{
			bool RetVal = this.pEnum.MoveNext();
			GC.KeepAlive( this );
			return RetVal;
		}

		[System.Security.SecuritySafeCritical]
		private void cleanupAllProxies()
		{
			System.Runtime.InteropServices.ICustomAdapter customAdapter = this.pEnum as System.Runtime.InteropServices.ICustomAdapter;
			if ( customAdapter != null )
			{
				Marshal.ReleaseComObject( customAdapter.GetUnderlyingObject() );
			}
			GC.KeepAlive( this );
		}

		protected virtual void Dispose( [MarshalAs( UnmanagedType.U1 )] bool disposing )
		{
			if ( disposing )
			{
				cleanupAllProxies();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize( this );
			GC.KeepAlive( this );
		}
} // class TableCellEnumerator

/// <summary>
/// Element mapping for TableCellEnumerator.
/// </summary>
internal class TableCellConverter
{
	[System.Security.SecuritySafeCritical]
	public static object ObjectToObject(object obj)
	{
		// Null and non-ITableCell objects take the pass-through branch.
		ITableCell pInterface = obj as ITableCell;

		if (pInterface != null) 
		{
			return InterfaceToClass(pInterface);
		}
		else
		{
			return obj;
		}
	}

	[System.Security.SecuritySafeCritical]
	public static TableCell InterfaceToClass(ITableCell pInterface)
	{
		if (pInterface != null)
		{
			return new TableCell(pInterface);
		}
		else
		{
			return null;
		}
	}

	public TableCellConverter() {}
} // TableCellConverter

/// <summary>
/// Wraps ITableCells in TableCells; there is no ObjectToObject here, and null yields null.
/// </summary>
internal class TableCellsConverter
{
	[System.Security.SecuritySafeCritical]
	public static TableCells InterfaceToClass(ITableCells pInterface)
	{
		if (pInterface != null)
		{
			return new TableCells(pInterface);
		}
		else
		{
			return null;
		}
	}

	public TableCellsConverter() {}
} // TableCellsConverter

/// <summary>
/// Maps IUserZone elements to UserZone wrappers through UserZoneConverter.ObjectToObject.
/// </summary>
internal class UserZoneEnumerator : System.Collections.IEnumerator, IDisposable
{
	private System.Collections.IEnumerator pEnum;

		[System.Security.SecuritySafeCritical]
		public UserZoneEnumerator( System.Collections.IEnumerator pEnumerator )
		{
			this.pEnum = pEnumerator;
		}

		public virtual object Current
		{
			[System.Security.SecuritySafeCritical]
			get
			{
				// Only IUserZone elements are wrapped; other elements come back unchanged.
				object RetVal = UserZoneConverter.ObjectToObject( this.pEnum.Current );
				GC.KeepAlive( this );
				return RetVal;
			}
		}

		[System.Security.SecuritySafeCritical]
		public virtual void Reset()
		{
			this.pEnum.Reset();
			GC.KeepAlive( this );
		}

		[System.Security.SecuritySafeCritical]
		[return: MarshalAs( UnmanagedType.U1 )]
		public virtual bool MoveNext()
		{
			bool RetVal = this.pEnum.MoveNext();
			GC.KeepAlive( this );
			return RetVal;
		}

		[System.Security.SecuritySafeCritical]
		private void cleanupAllProxies()
		{
			System.Runtime.InteropServices.ICustomAdapter customAdapter = this.pEnum as System.Runtime.InteropServices.ICustomAdapter;
			if ( customAdapter != null )
			{
				// Released only for an ICustomAdapter inner enumerator.
				Marshal.ReleaseComObject( customAdapter.GetUnderlyingObject() );
			}
			GC.KeepAlive( this );
		}

		protected virtual void Dispose( [MarshalAs( UnmanagedType.U1 )] bool disposing )
		{
			if ( disposing )
			{
				cleanupAllProxies();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize( this );
			GC.KeepAlive( this );
		}
} // class UserZoneEnumerator

/// <summary>
/// Interface-to-wrapper direction for user zones; UserZoneUnwrapper provides the reverse direction.
/// </summary>
internal class UserZoneConverter
{
	[System.Security.SecuritySafeCritical]
	public static object ObjectToObject(object obj)
	{
		// Null and non-IUserZone objects fall through to the pass-through branch.
		IUserZone pInterface = obj as IUserZone;

		if (pInterface != null) 
		{
			return InterfaceToClass(pInterface);
		}
		else
		{
			return obj;
		}
	}

	[System.Security.SecuritySafeCritical]
	public static UserZone InterfaceToClass(IUserZone pInterface)
	{
		if (pInterface != null)
		{
			return new UserZone(pInterface);
		}
		else
		{
			return null;
		}
	}

	public UserZoneConverter() {}
} // UserZoneConverter

/// <summary>
/// Reverse of UserZoneConverter: it turns UserZone wrappers back into IUserZone references, either
/// from a typed argument or from an arbitrary object.
/// </summary>
internal class UserZoneUnwrapper
{
	[System.Security.SecuritySafeCritical]
	public static object ObjectToObject(object obj)
	{
		// The as cast picks out UserZone instances; anything else, including null, is returned as
		// passed in.
		UserZone pClass = obj as UserZone;

		if (pClass != null) 
		{
			// For a UserZone, the result is the interface it holds rather than the wrapper itself.
			return ClassToInterface(pClass);
		}
		else
		{
			return obj;
		}
	}

	[System.Security.SecuritySafeCritical]
	public static IUserZone ClassToInterface(UserZone pClass)
	{
		if (pClass != null)
		{
			// Returns the held reference directly, without creating any new object.
			return pClass.pInterface;
		}
		else
		{
			return null;
		}
	}

	public UserZoneUnwrapper() {}
} // UserZoneUnwrapper

/// <summary>
/// Maps IOCRZone elements to OCRZone wrappers through OCRZoneConverter.ObjectToObject.
/// </summary>
internal class OCRZoneEnumerator : System.Collections.IEnumerator, IDisposable
{
	private System.Collections.IEnumerator pEnum;

		[System.Security.SecuritySafeCritical]
		public OCRZoneEnumerator( System.Collections.IEnumerator pEnumerator )
		{
			this.pEnum = pEnumerator;
		}

		public virtual object Current
		{
			[System.Security.SecuritySafeCritical]
			get
			{
				// Elements that are not IOCRZone come back unchanged.
				object RetVal = OCRZoneConverter.ObjectToObject( this.pEnum.Current );
				GC.KeepAlive( this );
				return RetVal;
			}
		}

		[System.Security.SecuritySafeCritical]
		public virtual void Reset()
		{
			this.pEnum.Reset();
			GC.KeepAlive( this );
		}

		[System.Security.SecuritySafeCritical]
		[return: MarshalAs( UnmanagedType.U1 )]
		public virtual bool MoveNext()
		{
			bool RetVal = this.pEnum.MoveNext();
			GC.KeepAlive( this );
			return RetVal;
		}

		[System.Security.SecuritySafeCritical]
		private void cleanupAllProxies()
		{
			System.Runtime.InteropServices.ICustomAdapter customAdapter = this.pEnum as System.Runtime.InteropServices.ICustomAdapter;
			if ( customAdapter != null )
			{
				Marshal.ReleaseComObject( customAdapter.GetUnderlyingObject() );
			}
			GC.KeepAlive( this );
		}

		protected virtual void Dispose( [MarshalAs( UnmanagedType.U1 )] bool disposing )
		{
			if ( disposing )
			{
				cleanupAllProxies();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize( this );
			GC.KeepAlive( this );
		}
} // class OCRZoneEnumerator

/// <summary>
/// Element mapping for OCRZoneEnumerator.
/// </summary>
internal class OCRZoneConverter
{
	[System.Security.SecuritySafeCritical]
	public static object ObjectToObject(object obj)
	{
		// Null and non-IOCRZone objects pass through.
		IOCRZone pInterface = obj as IOCRZone;

		if (pInterface != null) 
		{
			return InterfaceToClass(pInterface);
		}
		else
		{
			return obj;
		}
	}

	[System.Security.SecuritySafeCritical]
	public static OCRZone InterfaceToClass(IOCRZone pInterface)
	{
		if (pInterface != null)
		{
			return new OCRZone(pInterface);
		}
		else
		{
			return null;
		}
	}

	public OCRZoneConverter() {}
} // OCRZoneConverter

/// <summary>
/// Maps IBackgroundZone elements to BackgroundZone wrappers through
/// BackgroundZoneConverter.ObjectToObject.
/// </summary>
internal class BackgroundZoneEnumerator : System.Collections.IEnumerator, IDisposable
{
	private System.Collections.IEnumerator pEnum;

		[System.Security.SecuritySafeCritical]
		public BackgroundZoneEnumerator( System.Collections.IEnumerator pEnumerator )
		{
			this.pEnum = pEnumerator;
		}

		public virtual object Current
		{
			[System.Security.SecuritySafeCritical]
			get
			{
				// Elements that are not IBackgroundZone come back unchanged.
				object RetVal = BackgroundZoneConverter.ObjectToObject( this.pEnum.Current );
				GC.KeepAlive( this );
				return RetVal;
			}
		}

		[System.Security.SecuritySafeCritical]
		public virtual void Reset()
		{
			this.pEnum.Reset();
			GC.KeepAlive( this );
		}

		[System.Security.SecuritySafeCritical]
		[return: MarshalAs( UnmanagedType.U1 )]
		public virtual bool MoveNext()
		{
			bool RetVal = this.pEnum.MoveNext();
			GC.KeepAlive( this );
			return RetVal;
		}

		[System.Security.SecuritySafeCritical]
		private void cleanupAllProxies()
		{
			System.Runtime.InteropServices.ICustomAdapter customAdapter = this.pEnum as System.Runtime.InteropServices.ICustomAdapter;
			if ( customAdapter != null )
			{
				Marshal.ReleaseComObject( customAdapter.GetUnderlyingObject() );
			}
			GC.KeepAlive( this );
		}

		protected virtual void Dispose( [MarshalAs( UnmanagedType.U1 )] bool disposing )
		{
			if ( disposing )
			{
				cleanupAllProxies();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize( this );
			GC.KeepAlive( this );
		}
} // class BackgroundZoneEnumerator

/// <summary>
/// Element mapping for BackgroundZoneEnumerator.
/// </summary>
internal class BackgroundZoneConverter
{
	[System.Security.SecuritySafeCritical]
	public static object ObjectToObject(object obj)
	{
		// Null and non-IBackgroundZone objects pass through.
		IBackgroundZone pInterface = obj as IBackgroundZone;

		if (pInterface != null) 
		{
			return InterfaceToClass(pInterface);
		}
		else
		{
			return obj;
		}
	}

	[System.Security.SecuritySafeCritical]
	public static BackgroundZone InterfaceToClass(IBackgroundZone pInterface)
	{
		if (pInterface != null)
		{
			return new BackgroundZone(pInterface);
		}
		else
		{
			return null;
		}
	}

	public BackgroundZoneConverter() {}
} // BackgroundZoneConverter

/// <summary>
/// Wraps IMemoryBitmap in MemoryBitmap, either from a typed interface or from an arbitrary object.
/// </summary>
internal class MemoryBitmapConverter
{
	[System.Security.SecuritySafeCritical]
	public static object ObjectToObject(object obj)
	{
		// An object that is not an IMemoryBitmap, or null, is returned as is.
		IMemoryBitmap pInterface = obj as IMemoryBitmap;

		if (pInterface != null) 
		{
			return InterfaceToClass(pInterface);
		}
		else
		{
			return obj;
		}
	}

	[System.Security.SecuritySafeCritical]
	public static MemoryBitmap InterfaceToClass(IMemoryBitmap pInterface)
	{
		if (pInterface != null)
		{
			return new MemoryBitmap(pInterface);
		}
		else
		{
			return null;
		}
	}

	public MemoryBitmapConverter() {}
} // MemoryBitmapConverter

/// <summary>
/// Reverse of ImageConverter: it reads the IImage back out of an Image wrapper.
/// </summary>
internal class ImageUnwrapper
{
	[System.Security.SecuritySafeCritical]
	public static IImage ClassToInterface(Image pClass)
	{
		if (pClass != null)
		{
			// Returns the held interface directly; a null Image yields null.
			return pClass.pInterface;
		}
		else
		{
			return null;
		}
	}

	public ImageUnwrapper() {}
} // ImageUnwrapper

#pragma warning restore 108
#pragma warning restore 114
