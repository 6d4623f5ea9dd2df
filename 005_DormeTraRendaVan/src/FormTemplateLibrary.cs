using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security;

using _Optional = System.Runtime.InteropServices.OptionalAttribute;

using System.Collections;
using System.Diagnostics;
using System.Security.Permissions;
using System.Runtime.ExceptionServices;

namespace DormeTra.RendaVan
{
	/// <summary>Class that accesses the Form Template library on machine</summary>
	public class FormTemplateLibrary : RendaVanClass, IDisposable
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal int iCookieIFormTemplateLibraryEvents;
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal int iCookieIFormTemplateLibraryEventsRefCount;
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal IFormTemplateLibraryEventsClass pIFormTemplateLibraryEventsClass;
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal IFormTemplateLibrary pInterface;

		#region TemplateAddedEvent
		/// <summary>
		/// The OnTemplateAdded event occurs after a new template is added to the library.
		/// </summary>
		/// <param name="FormTemplate">The Template that has been added to the Library.</param>
		/// <param name="UniqueID">The unique identification number for the Template.</param>
		public delegate void TemplateAddedHandler(
			DormeTra.RendaVan.FormTemplate FormTemplate, 
			IntPtr UniqueID);

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal TemplateAddedHandler pTemplateAddedHandler;

		/// <summary>
		/// The OnTemplateAdded event occurs after a new template is added to the library.
		/// </summary>
		public event TemplateAddedHandler OnTemplateAdded
		{
			[SecuritySafeCritical]
			add
			{
				pTemplateAddedHandler = (TemplateAddedHandler)Delegate.Combine(
					pTemplateAddedHandler, 
					value);
				
				// The delegate is combined before advising, so an event fired as soon as the sink
				// connects already finds this handler. Each add raises the shared count once, even
				// when the same handler is added twice.
				Advise(
					typeof(IFormTemplateLibraryEvents), 
					ref iCookieIFormTemplateLibraryEvents, 
					ref iCookieIFormTemplateLibraryEventsRefCount, 
					pIFormTemplateLibraryEventsClass
				);
			}
			
			[SecuritySafeCritical]
			remove
			{
				TemplateAddedHandler previous = pTemplateAddedHandler;
				pTemplateAddedHandler = (TemplateAddedHandler)Delegate.Remove(
					pTemplateAddedHandler, 
					value);

				// Unadvise runs only when Delegate.Remove actually removed the handler, so removing
				// one that was never added leaves the shared count alone.
				if (!object.ReferenceEquals(previous, pTemplateAddedHandler))
				{
					Unadvise(
						typeof(IFormTemplateLibraryEvents), 
						ref iCookieIFormTemplateLibraryEvents, 
						ref iCookieIFormTemplateLibraryEventsRefCount);
				}
			}
		}

		#endregion

		#region TemplateRemovedEvent
		/// <summary>
		/// The OnTemplateRemoved event occurs after a template is removed from the library.
		/// </summary>
		/// <param name="FormTemplate">The FormTemplate object that was removed from the Library.</param>
		/// <param name="UniqueID">The Unique identification number of the removed Template.</param>
		public delegate void TemplateRemovedHandler(
			DormeTra.RendaVan.FormTemplate FormTemplate, 
			IntPtr UniqueID);

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal TemplateRemovedHandler pTemplateRemovedHandler;

		/// <summary>
		/// The OnTemplateRemoved event occurs after a template is removed from the library.
		/// </summary>
		public event TemplateRemovedHandler OnTemplateRemoved
		{
			[SecuritySafeCritical]
			add
			{
				pTemplateRemovedHandler = (TemplateRemovedHandler)Delegate.Combine(
					pTemplateRemovedHandler, 
					value);
				
				Advise(
					typeof(IFormTemplateLibraryEvents), 
					ref iCookieIFormTemplateLibraryEvents, 
					ref iCookieIFormTemplateLibraryEventsRefCount, 
					pIFormTemplateLibraryEventsClass
				);
			}
			
			[SecuritySafeCritical]
			remove
			{
				TemplateRemovedHandler previous = pTemplateRemovedHandler;
				pTemplateRemovedHandler = (TemplateRemovedHandler)Delegate.Remove(
					pTemplateRemovedHandler, 
					value);

				if (!object.ReferenceEquals(previous, pTemplateRemovedHandler))
				{
					Unadvise(
						typeof(IFormTemplateLibraryEvents), 
						ref iCookieIFormTemplateLibraryEvents, 
						ref iCookieIFormTemplateLibraryEventsRefCount);
				}
			}
		}

		#endregion

		#region TemplateNameChangedEvent

		/// <summary>
		/// The OnTemplateNameChanged event occurs after the name of the template has changed.
		/// </summary>
		/// <param name="FormTemplate">The Template whose name was changed.</param>
		/// <param name="UniqueID">The unique identification number assigned to the Template.</param>
		/// <param name="Name">A string containing the new name of the Template.</param>
		public delegate void TemplateNameChangedHandler(
			DormeTra.RendaVan.FormTemplate FormTemplate, 
			IntPtr UniqueID, 
			string Name);

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal TemplateNameChangedHandler pTemplateNameChangedHandler;

		/// <summary>
		/// The OnTemplateNameChanged event occurs when a Template's <see cref="Name"/> is changed
		/// </summary>
		public event TemplateNameChangedHandler OnTemplateNameChanged
		{
			[SecuritySafeCritical]
			add
			{
				pTemplateNameChangedHandler = (TemplateNameChangedHandler)Delegate.Combine(
					pTemplateNameChangedHandler, 
					value);
				
				Advise(
					typeof(IFormTemplateLibraryEvents), 
					ref iCookieIFormTemplateLibraryEvents, 
					ref iCookieIFormTemplateLibraryEventsRefCount, 
					pIFormTemplateLibraryEventsClass
				);
			}
			
			[SecuritySafeCritical]
			remove
			{
				TemplateNameChangedHandler previous = pTemplateNameChangedHandler;
				pTemplateNameChangedHandler = (TemplateNameChangedHandler)Delegate.Remove(
					pTemplateNameChangedHandler, 
					value);

				if (!object.ReferenceEquals(previous, pTemplateNameChangedHandler))
				{
					Unadvise(
						typeof(IFormTemplateLibraryEvents), 
						ref iCookieIFormTemplateLibraryEvents, 
						ref iCookieIFormTemplateLibraryEventsRefCount);
				}
			}
		}

		#endregion

		#region TemplateFolderChangedEvent

		/// <summary>
		/// The OnTemplateFolderChanged event occurs when a Template is moved to a new Folder.
		/// </summary>
		/// <param name="FormTemplate">The Template that was moved to a new Folder.</param>
		/// <param name="UniqueID">The Unique identification number assigned to the Template.</param>
		/// <param name="Folder">A string containing the new Folder assignment for the Template.</param>
		public delegate void TemplateFolderChangedHandler(
			DormeTra.RendaVan.FormTemplate FormTemplate, 
			IntPtr UniqueID, 
			string Folder);

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal TemplateFolderChangedHandler pTemplateFolderChangedHandler;

		/// <summary>
		/// The OnTemplateFolderChanged event occurs when a Template is moved to a new Folder.
		/// </summary>
		public event TemplateFolderChangedHandler OnTemplateFolderChanged
		{
			[SecuritySafeCritical]
			add
			{
				pTemplateFolderChangedHandler = (TemplateFolderChangedHandler)Delegate.Combine(
					pTemplateFolderChangedHandler, 
					value);
				
				Advise(
					typeof(IFormTemplateLibraryEvents), 
					ref iCookieIFormTemplateLibraryEvents, 
					ref iCookieIFormTemplateLibraryEventsRefCount, 
					pIFormTemplateLibraryEventsClass
				);
			}
			
			[SecuritySafeCritical]
			remove
			{
				TemplateFolderChangedHandler previous = pTemplateFolderChangedHandler;
				pTemplateFolderChangedHandler = (TemplateFolderChangedHandler)Delegate.Remove(
					pTemplateFolderChangedHandler, 
					value);

				if (!object.ReferenceEquals(previous, pTemplateFolderChangedHandler))
				{
					Unadvise(
						typeof(IFormTemplateLibraryEvents), 
						ref iCookieIFormTemplateLibraryEvents, 
						ref iCookieIFormTemplateLibraryEventsRefCount);
				}
			}
		}

		#endregion

		#region TemplatePageChangedEvent

		/// <summary>
		/// The OnTemplatePageChanged event occurs when a Template has been assigned to a new Page.
		/// </summary>
		/// <param name="FormTemplate">The Template that has been assigned to a new Page.</param>
		/// <param name="UniqueID">The unique identification number assigned to the Template.</param>
		/// <param name="Page">An integer telling which Page the Template is assigned to.</param>
		public delegate void TemplatePageChangedHandler(
			DormeTra.RendaVan.FormTemplate FormTemplate, 
			IntPtr UniqueID, 
			int Page);

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal TemplatePageChangedHandler pTemplatePageChangedHandler;

		/// <summary>
		/// The OnTemplatePageChanged event occurs when a Template has been assigned to a new Page.
		/// </summary>
		public event TemplatePageChangedHandler OnTemplatePageChanged
		{
			[SecuritySafeCritical]
			add
			{
				pTemplatePageChangedHandler = (TemplatePageChangedHandler)Delegate.Combine(
					pTemplatePageChangedHandler, 
					value);
				
				Advise(
					typeof(IFormTemplateLibraryEvents), 
					ref iCookieIFormTemplateLibraryEvents, 
					ref iCookieIFormTemplateLibraryEventsRefCount, 
					pIFormTemplateLibraryEventsClass
				);
			}
			
			[SecuritySafeCritical]
			remove
			{
				TemplatePageChangedHandler previous = pTemplatePageChangedHandler;
				pTemplatePageChangedHandler = (TemplatePageChangedHandler)Delegate.Remove(
					pTemplatePageChangedHandler, 
					value);

				if (!object.ReferenceEquals(previous, pTemplatePageChangedHandler))
				{
					Unadvise(
						typeof(IFormTemplateLibraryEvents), 
						ref iCookieIFormTemplateLibraryEvents, 
						ref iCookieIFormTemplateLibraryEventsRefCount);
				}
			}
		}

		#endregion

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

		#region FormTemplateLibrary.cs Constructor

		[SecuritySafeCritical]
		internal FormTemplateLibrary(object p)
		{
			strStack = null;

			// The cast throws InvalidCastException here if p does not implement
			// IFormTemplateLibrary, so a bad object fails at construction instead of on the first
			// call.
			pInterface = (IFormTemplateLibrary) p;

			CDebugObjects.Debug( this );

			#region Advise
			// A zero cookie means "not advised"; Advise and Unadvise rely on this starting value.
			iCookieIFormTemplateLibraryEvents = 0;
			iCookieIFormTemplateLibraryEventsRefCount = 0;
			#endregion

			#region Handlers
			pTemplateAddedHandler = null;
			pTemplateRemovedHandler = null;
			pTemplateNameChangedHandler = null;
			pTemplateFolderChangedHandler = null;
			pTemplatePageChangedHandler = null;
			#endregion

			// The sink is created here but connected only when the first handler is added, so a
			// library with no subscribers receives no callbacks.
			pIFormTemplateLibraryEventsClass = new IFormTemplateLibraryEventsClass(this);
		}
		#endregion

		#region FormTemplateLibrary.cs Destructor
		/// <summary>
		/// Release path used by Dispose(true). Errors from releasing the COM object are swallowed,
		/// and the field is cleared anyway so a second call does nothing.
		/// </summary>
		[SecuritySafeCritical]
		private void ReleaseInterface()
		{
			try
			{
				// The field is copied to a local so the null test and the release act on the same
				// reference.
				IFormTemplateLibrary _pInterface = pInterface;

				if (_pInterface != null)
				{
					Marshal.ReleaseComObject( _pInterface );
				}
			}
			catch (Exception)
			{
			}
			
			pInterface = null;
		}

		/// <summary>
		/// Release path used by Dispose(false). It first writes any recorded stack text to the
		/// debug output, then releases the interface as ReleaseInterface does.
		/// </summary>
		[SecuritySafeCritical]
		private void ReleaseInterfaceOnFinalize()
		{
			if( strStack != null )
			{
				Debug.Write( strStack );
			}
			
			try
			{
				IFormTemplateLibrary _pInterface = pInterface;

				if (_pInterface != null)
				{
					Marshal.ReleaseComObject( _pInterface );
				}
			}
			catch (Exception)
			{
			}
			
			pInterface = null;
		}
		#endregion
		
		#region FormTemplateLibrary.cs GetEnumerator
		/// <summary>
		/// Returns an IEnumerator interface to iterate through the items in the object.
		/// The items will be of type <see cref="FormTemplate" />.
		/// </summary>
		/// <returns>
		/// An IEnumerator implementation to enumerate through the collection.
		/// </returns>
		/// <seealso cref="GetItem" />
		/// <seealso cref="Count" />
		[SecuritySafeCritical]
		public System.Collections.IEnumerator GetEnumerator()
		{
			FormTemplateEnumerator _rtn = new FormTemplateEnumerator( 
				this.pInterface.GetEnumerator() );
			
			// Keeps this wrapper, and so the interface it holds, from being collected while the
			// native call is still running. The other members use the same pattern after every
			// native call.
			GC.KeepAlive(this);
			return _rtn;
		}
		#endregion
		
		#region FormTemplateLibrary.cs Item
		/// <summary>
		/// Retrieves an item at the position passed in. The items are of type
		/// <see cref="FormTemplate" />. This is intended to be the default function to
		/// iterate through the collection, but other languages may not support that concept.
		/// </summary>
		/// <param name="Index">
		/// The index to retrieve.  The value of Index must be in the range >= 0 and
		/// <see cref="Count" />.
		/// </param>
		/// <param name="FormTemplate">
		/// If the call succeeds, <c>FormTemplate</c> will contain a <see cref="FormTemplate" />-object.
		/// </param>
		/// <exception cref="IproBaseException">
		/// <para>RENDAVAN_E_INVALID_TEMPLATE_LIBRARY</para>
		/// <para>RENDAVAN_E_ABORT</para>
		/// <para>RENDAVAN_E_BAD_ARG</para>
		/// <para>RENDAVAN_E_INVALID_TEMPLATE_PAGE</para>
		/// <para>RENDAVAN_E_INVALID_TEMPLATE_NAME</para>
		/// <para>RENDAVAN_E_DUP_TEMPLATE_NAME</para>
		/// <para>RENDAVAN_E_DUP_TEMPLATE_FOLDER</para>
		/// <para>RENDAVAN_E_NO_INIT</para>
		/// <para>RENDAVAN_E_OUTOFSYNC</para>
		/// <para>RENDAVAN_E_NULL_PTR</para>
		/// <para>RENDAVAN_E_ZERO_PTR</para>
		/// </exception>
		/// <seealso cref="GetEnumerator" />
		/// <seealso cref="Count" />
		[SecuritySafeCritical]
		public void GetItem(
			[In] Int32 Index, 
			out DormeTra.RendaVan.FormTemplate FormTemplate)
		{
			// Index is passed straight to the native indexer and is not checked here, so an
			// out-of-range index fails inside the engine.
			FormTemplate = FormTemplateConverter.InterfaceToClass( 
				this.pInterface[Index] );
			
			GC.KeepAlive(this);
		}
		#endregion
		
		#region FormTemplateLibrary.cs Count
		/// <summary>
		/// The readonly property telling how many items are in the collection.
		/// </summary>
		/// <exception cref="IproBaseException">
		/// <para>RENDAVAN_E_INVALID_TEMPLATE_LIBRARY</para>
		/// <para>RENDAVAN_E_ABORT</para>
		/// <para>RENDAVAN_E_BAD_ARG</para>
		/// <para>RENDAVAN_E_INVALID_TEMPLATE_PAGE</para>
		/// <para>RENDAVAN_E_INVALID_TEMPLATE_NAME</para>
		/// <para>RENDAVAN_E_DUP_TEMPLATE_NAME</para>
		/// <para>RENDAVAN_E_DUP_TEMPLATE_FOLDER</para>
		/// <para>RENDAVAN_E_NO_INIT</para>
		/// <para>RENDAVAN_E_OUTOFSYNC</para>
		/// <para>RENDAVAN_E_NULL_PTR</para>
		/// <para>RENDAVAN_E_ZERO_PTR</para>
		/// </exception>
		public Int32 Count
		{
			[SecuritySafeCritical]
			get
			{
				Int32 _rtn = this.pInterface.Count;
				
				GC.KeepAlive(this);
				return _rtn;
			}
		}
		#endregion
		
		#region FormTemplateLibrary.cs Engine
		/// <summary>
		/// The read only property that gets the <see cref="Engine" /> object that the FormTemplateLibrary belongs to.
		/// </summary>
		/// <exception cref="IproBaseException">
		/// <para>RENDAVAN_E_INVALID_PAGE_TYPE</para>
		/// <para>RENDAVAN_E_ABORT</para>
		/// <para>RENDAVAN_E_BAD_ARG</para>
		/// <para>RENDAVAN_E_INVALID_PAGE</para>
		/// <para>RENDAVAN_E_INVALID_TEMP_FILE</para>
		/// <para>RENDAVAN_E_LANGUAGE_NOT_FOUND</para>
		/// <para>RENDAVAN_E_NO_INIT</para>
		/// <para>RENDAVAN_E_NO_MEMORY</para>
		/// <para>RENDAVAN_E_OUTOFSYNC</para>
		/// <para>RENDAVAN_E_WRONG_VERSION</para>
		/// <para>RENDAVAN_E_RENDAVAN_LIB_NOT_FOUND</para>
		/// <para>RENDAVAN_E_NULL_PTR</para>
		/// <para>RENDAVAN_E_ZERO_PTR</para>
		/// </exception>
		[SecuritySafeCritical]
		public void GetEngine([Out] out DormeTra.RendaVan.Engine Engine)
		{
			Engine = EngineWrapper.InterfaceToClass( 
				this.pInterface.Engine );
			
			GC.KeepAlive(this);
		}
		#endregion
		
		#region FormTemplateLibrary.cs UniqueID
		/// <summary>
		/// The read only property that specifies the unique identification number for the object.
		/// </summary>
		/// <exception cref="IproBaseException">
		/// <para>RENDAVAN_E_INVALID_TEMPLATE_LIBRARY</para>
		/// <para>RENDAVAN_E_ABORT</para>
		/// <para>RENDAVAN_E_BAD_ARG</para>
		/// <para>RENDAVAN_E_INVALID_TEMPLATE_PAGE</para>
		/// <para>RENDAVAN_E_INVALID_TEMPLATE_NAME</para>
		/// <para>RENDAVAN_E_DUP_TEMPLATE_NAME</para>
		/// <para>RENDAVAN_E_DUP_TEMPLATE_FOLDER</para>
		/// <para>RENDAVAN_E_NO_INIT</para>
		/// <para>RENDAVAN_E_OUTOFSYNC</para>
		/// <para>RENDAVAN_E_NULL_PTR</para>
		/// <para>RENDAVAN_E_ZERO_PTR</para>
		/// </exception>
		public IntPtr UniqueID
		{
			[SecuritySafeCritical]
			get
			{
				IntPtr _rtn = this.pInterface.UniqueID;
				
				GC.KeepAlive(this);
				return _rtn;
			}
		}
		#endregion
		
		#region FormTemplateLibrary.cs Equals
		/// <summary>
		/// Implements the equality operator for the class based on the UniqueID
		/// property of the other underlying iPRO class.
		/// </summary>
		/// <param name="obj">
		/// On entry, <c>obj</c> specifies the object to be compared to this class.
		/// </param>
		/// <returns>
		/// A <see cref="Boolean" />.
		///	<para>Returns true if the objects represent the same object</para>
		///	<para>Returns false if not.</para>
		/// </returns>
		[SecuritySafeCritical]
		[return: MarshalAs(UnmanagedType.U1)]
		public override System.Boolean Equals(System.Object obj)
		{
			System.Boolean retCode;
			DormeTra.RendaVan.FormTemplateLibrary cSDKObj = (obj as DormeTra.RendaVan.FormTemplateLibrary);

			if( cSDKObj == null )
			{
				return false;
			}
			
            // Two wrappers are equal when the engine reports the same UniqueID, even if they are
            // different managed objects around different interface pointers.
            retCode = ( cSDKObj.UniqueID == this.UniqueID );
			GC.KeepAlive(this);
			return retCode;
		}
		#endregion
		
		#region FormTemplateLibrary.cs GetHashCode
		/// <summary>
		/// Returns a hash code based on the UniqueID
		/// property of the underlying iPRO class.
		/// </summary>
		/// <returns>
		/// An <see cref="System.Int32" />-value.
		///	</returns>
		[SecuritySafeCritical]
		public override System.Int32 GetHashCode()
		{
			System.Int32 retCode;
			// The UniqueID is cut down to 32 bits, so on 64-bit processes different IDs can share
			// a hash code. Objects that are equal still always get equal hashes.
			retCode = unchecked((System.Int32) this.UniqueID.ToInt64());
			GC.KeepAlive(this);
			return retCode;
		}
		#endregion
		
		#region FormTemplateLibrary.cs Editable
		/// <summary>
		/// The read only property that retrieves the Editable property. If true, the FormTemplate
		/// information can be edited (edit depends on whether there is a valid image).
		/// </summary>
		/// <exception cref="IproBaseException">
		/// <para>RENDAVAN_E_INVALID_TEMPLATE_LIBRARY</para>
		/// <para>RENDAVAN_E_ABORT</para>
		/// <para>RENDAVAN_E_BAD_ARG</para>
		/// <para>RENDAVAN_E_INVALID_TEMPLATE_PAGE</para>
		/// <para>RENDAVAN_E_INVALID_TEMPLATE_NAME</para>
		/// <para>RENDAVAN_E_DUP_TEMPLATE_NAME</para>
		/// <para>RENDAVAN_E_DUP_TEMPLATE_FOLDER</para>
		/// <para>RENDAVAN_E_NO_INIT</para>
		/// <para>RENDAVAN_E_OUTOFSYNC</para>
		/// <para>RENDAVAN_E_NULL_PTR</para>
		/// <para>RENDAVAN_E_ZERO_PTR</para>
		/// </exception>
		public System.Boolean Editable
		{
			[SecuritySafeCritical]
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				System.Boolean _rtn = this.pInterface.Editable;
				
				GC.KeepAlive(this);
				return _rtn;
			}
		}
		#endregion
		
		#region FormTemplateLibrary.cs Dirty
		/// <summary>
		/// The read only property for the <see cref="Dirty" /> property.
		/// </summary>
		/// <exception cref="IproBaseException">
		/// <para>RENDAVAN_E_INVALID_TEMPLATE_LIBRARY</para>
		/// <para>RENDAVAN_E_ABORT</para>
		/// <para>RENDAVAN_E_BAD_ARG</para>
		/// <para>RENDAVAN_E_INVALID_TEMPLATE_PAGE</para>
		/// <para>RENDAVAN_E_INVALID_TEMPLATE_NAME</para>
		/// <para>RENDAVAN_E_DUP_TEMPLATE_NAME</para>
		/// <para>RENDAVAN_E_DUP_TEMPLATE_FOLDER</para>
		/// <para>RENDAVAN_E_NO_INIT</para>
		/// <para>RENDAVAN_E_OUTOFSYNC</para>
		/// <para>RENDAVAN_E_NULL_PTR</para>
		/// <para>RENDAVAN_E_ZERO_PTR</para>
		/// </exception>
		public System.Boolean Dirty
		{
			[SecuritySafeCritical]
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				System.Boolean _rtn = this.pInterface.Dirty;
				
				GC.KeepAlive(this);
				return _rtn;
			}
		}
		#endregion
		
		#region FormTemplateLibrary.cs Name
		/// <summary>
		/// Gets/sets the Name property. A legal value would keep iPRO's filenaming restrictions
		/// in mind. You will want to use a short descriptive name for the library with no special
		/// characters.
		/// </summary>
		/// <exception cref="IproBaseException">
		/// <para>RENDAVAN_E_INVALID_TEMPLATE_LIBRARY</para>
		/// <para>RENDAVAN_E_ABORT</para>
		/// <para>RENDAVAN_E_BAD_ARG</para>
		/// <para>RENDAVAN_E_INVALID_TEMPLATE_PAGE</para>
		/// <para>RENDAVAN_E_INVALID_TEMPLATE_NAME</para>
		/// <para>RENDAVAN_E_DUP_TEMPLATE_NAME</para>
		/// <para>RENDAVAN_E_DUP_TEMPLATE_FOLDER</para>
		/// <para>RENDAVAN_E_NO_INIT</para>
		/// <para>RENDAVAN_E_OUTOFSYNC</para>
		/// <para>RENDAVAN_E_NULL_PTR</para>
		/// <para>RENDAVAN_E_ZERO_PTR</para>
		/// </exception>
		public System.String Name
		{
			[SecuritySafeCritical]
			get
			{
				System.String _rtn = this.pInterface.Name;
				
				GC.KeepAlive(this);
				return _rtn;
			}
			[SecuritySafeCritical]
			set
			{
				this.pInterface.Name = value;
				
				GC.KeepAlive(this);
				
			}
		}
		#endregion
		
		#region FormTemplateLibrary.cs Save
		/// <summary>
		/// Method to save the Form Template library. Saved from the curent path or embedded
		/// in the passed in <see cref="Document" />.
		/// </summary>
		/// <param name="Library">
		/// The fully qualified file path of the location to save the library bundle file.
		/// </param>
		/// <param name="EmbeddingDocument">
		/// The <see cref="Document" /> object being embedded with extended xml information.
		/// </param>
		/// <param name="SettingManager">
		/// The <see cref="SettingManager" /> object to use when autofilling extended properties of existing templates.
		/// </param>
		/// <exception cref="IproBaseException">
		/// <para>RENDAVAN_E_INVALID_TEMPLATE_LIBRARY</para>
		/// <para>RENDAVAN_E_ABORT</para>
		/// <para>RENDAVAN_E_BAD_ARG</para>
		/// <para>RENDAVAN_E_INVALID_TEMPLATE_PAGE</para>
		/// <para>RENDAVAN_E_INVALID_TEMPLATE_NAME</para>
		/// <para>RENDAVAN_E_DUP_TEMPLATE_NAME</para>
		/// <para>RENDAVAN_E_DUP_TEMPLATE_FOLDER</para>
		/// <para>RENDAVAN_E_NO_INIT</para>
		/// <para>RENDAVAN_E_OUTOFSYNC</para>
		/// <para>RENDAVAN_E_NULL_PTR</para>
		/// <para>RENDAVAN_E_ZERO_PTR</para>
		/// </exception>
		[SecuritySafeCritical]
		public void Save(
			[In] System.String Library, 
			[In, Optional, DefaultParameterValue(null)] DormeTra.RendaVan.Document EmbeddingDocument, 
			[In, Optional, DefaultParameterValue(null)] DormeTra.RendaVan.SettingManager SettingManager)
		{
			// A null Document or SettingManager is passed to the unwrappers as given; both
			// parameters default to null.
			this.pInterface.Save(
				Library, 
				DocumentUnwrapper.ClassToInterface(EmbeddingDocument), 
				SettingManagerUnwrapper.ClassToInterface(SettingManager) );
			
			GC.KeepAlive(this);
		}
		#endregion
		
		#region FormTemplateLibrary.cs Add
		/// <summary>
		/// Creates a new <see cref="FormTemplate" />-object using the passed in page as its image and
		/// adds it to the collection.
		/// </summary>
		/// <param name="PageOrTemplateFile">
		/// A <see cref="Page" />-object that specifies the image the new <see cref="FormTemplate" />-object
		/// should use.
		/// </param>
		/// <param name="Folder">
		/// The folder to assign to the new FormTemplate. Default = "0", which means the default folder.
		/// </param>
		/// <param name="FormTemplate">
		/// A <see cref="FormTemplate" />-object that indicates the template added.
		/// </param>
		/// <exception cref="IproBaseException">
		/// <para>RENDAVAN_E_INVALID_TEMPLATE_LIBRARY</para>
		/// <para>RENDAVAN_E_ABORT</para>
		/// <para>RENDAVAN_E_BAD_ARG</para>
		/// <para>RENDAVAN_E_INVALID_TEMPLATE_PAGE</para>
		/// <para>RENDAVAN_E_INVALID_TEMPLATE_NAME</para>
		/// <para>RENDAVAN_E_DUP_TEMPLATE_NAME</para>
		/// <para>RENDAVAN_E_DUP_TEMPLATE_FOLDER</para>
		/// <para>RENDAVAN_E_NO_INIT</para>
		/// <para>RENDAVAN_E_OUTOFSYNC</para>
		/// <para>RENDAVAN_E_NULL_PTR</para>
		/// <para>RENDAVAN_E_ZERO_PTR</para>
		/// </exception>
		[SecuritySafeCritical]
		public void Add(
			[In] System.Object PageOrTemplateFile,
			[In, Optional, DefaultParameterValue("0")] System.String Folder, 
			[Out] out DormeTra.RendaVan.FormTemplate FormTemplate)
		{
			// PageOrTemplateFile is passed as an object so one call can take a Page or something
			// else, which PageUnwrapper.ObjectToObject converts. Folder defaults to "0", the
			// default folder.
			FormTemplate = FormTemplateConverter.InterfaceToClass( 
				this.pInterface.Add(
					PageUnwrapper.ObjectToObject(PageOrTemplateFile), 
					Folder) );
			
			GC.KeepAlive(this);
		}
		#endregion
		
		#region FormTemplateLibrary.cs Remove
		/// <summary>
		/// Removes the <see cref="FormTemplate" />-object from the collection.
		/// </summary>
		/// <param name="IndexOrFormTemplate">
		/// A <see cref="FormTemplate" />-object that indicates the Template to remove.
		/// </param>
		/// <exception cref="IproBaseException">
		/// <para>RENDAVAN_E_Template_LIBRARY_TOO_LONG</para>
		/// <para>RENDAVAN_E_ABORT</para>
		/// <para>RENDAVAN_E_BAD_ARG</para>
		/// <para>RENDAVAN_E_INVALID_TEMPLATE_PAGE</para>
		/// <para>RENDAVAN_E_INVALID_TEMPLATE_NAME</para>
		/// <para>RENDAVAN_E_DUP_TEMPLATE_NAME</para>
		/// <para>RENDAVAN_E_DUP_TEMPLATE_FOLDER</para>
		/// <para>RENDAVAN_E_NO_INIT</para>
		/// <para>RENDAVAN_E_OUTOFSYNC</para>
		/// <para>RENDAVAN_E_Template_LIBRARY_NOT_CONTIGUOUS</para>
		/// <para>RENDAVAN_E_REMOVE_TEMPLATE</para>
		/// <para>RENDAVAN_E_ZERO_PTR</para>
		/// </exception>
		[SecuritySafeCritical]
		public void Remove([In] System.Object IndexOrFormTemplate)
		{
			// The argument may be an index or a template; IndexOrTemplateConverter turns it into
			// what the native Remove expects.
			this.pInterface.Remove(
				IndexOrTemplateConverter.ObjectToObject(IndexOrFormTemplate));
			
			GC.KeepAlive(this);
		}
		#endregion
		
		#region FormTemplateLibrary.cs ItemByUniqueID
		/// <summary>
		/// Retrieves the <see cref="FormTemplate" />-object within the collection
		/// that matches the ID.
		/// </summary>
		/// <exception cref="IproBaseException">
		/// <para>RENDAVAN_E_INVALID_TEMPLATE_LIBRARY</para>
		/// <para>RENDAVAN_E_ABORT</para>
		/// <para>RENDAVAN_E_BAD_ARG</para>
		/// <para>RENDAVAN_E_INVALID_TEMPLATE_PAGE</para>
		/// <para>RENDAVAN_E_INVALID_TEMPLATE_NAME</para>
		/// <para>RENDAVAN_E_DUP_TEMPLATE_NAME</para>
		/// <para>RENDAVAN_E_DUP_TEMPLATE_FOLDER</para>
		/// <para>RENDAVAN_E_NO_INIT</para>
		/// <para>RENDAVAN_E_OUTOFSYNC</para>
		/// <para>RENDAVAN_E_NULL_PTR</para>
		/// <para>RENDAVAN_E_ZERO_PTR</para>
		/// </exception>
		[SecuritySafeCritical]
		public void ItemByUniqueID(
			[In] IntPtr ID, 
			[Out] out DormeTra.RendaVan.FormTemplate FormTemplate)
		{
			FormTemplate = FormTemplateConverter.InterfaceToClass( 
				this.pInterface.ItemByUniqueID(ID) );
			
			GC.KeepAlive(this);
		}
		#endregion
		
		#region FormTemplateLibrary.cs Match
		/// <summary>
		/// Retrieves all templates that match the passed in criteria.
		/// All <see cref="FormTemplate" />-objects that meet a minimum threshold to match the incoming
		/// <c>Page</c> will be returned in the MatchingFormTemplates-object.
		/// </summary>
		/// <param name="Page">
		/// The <see cref="Page" />-object to use as the source to find match candidates.
		/// </param>
		/// <param name="Folder">
		/// If <c>Page</c> is passed in, <c>Template</c> is the Folder of the template library searched for matches.  
		/// </param>
		/// <param name="Name">
		/// If <c>Page</c> is passed in, <c>Template</c> is the Name of the template searched for matches.  
		/// </param>
		/// <param name="FirstPage">
		/// Used only if multiple pages are passed in to Page parameter. Specifies the first page in the 
		/// last match in the total range of pages.
		/// </param>
		/// <param name="LastPage">
		/// Used only if multiple pages are passed in to Page parameter. Specifies the last page in the 
		/// range of pages to try to find matches for.
		/// </param>
		/// <param name="FormTemplates">
		/// The return object that contains a collection of <see cref="FormTemplate" />-objects.
		/// </param>
		/// <exception cref="IproBaseException">
		/// <para>RENDAVAN_E_INVALID_TEMPLATE_LIBRARY</para>
		/// <para>RENDAVAN_E_ABORT</para>
		/// <para>RENDAVAN_E_BAD_ARG</para>
		/// <para>RENDAVAN_E_INVALID_TEMPLATE_PAGE</para>
		/// <para>RENDAVAN_E_INVALID_TEMPLATE_NAME</para>
		/// <para>RENDAVAN_E_DUP_TEMPLATE_NAME</para>
		/// <para>RENDAVAN_E_DUP_TEMPLATE_FOLDER</para>
		/// <para>RENDAVAN_E_NO_INIT</para>
		/// <para>RENDAVAN_E_OUTOFSYNC</para>
		/// <para>RENDAVAN_E_NULL_PTR</para>
		/// <para>RENDAVAN_E_ZERO_PTR</para>
		/// <para>RENDAVAN_E_BAD_LIB_PATH</para>
		/// </exception>
		[SecuritySafeCritical]
		public void Match(
			[In] DormeTra.RendaVan.Page Page,
			[In, Optional, DefaultParameterValue("0")] System.String Folder,
			[In, Optional, DefaultParameterValue("0")] System.String Name,
			[In, Optional, DefaultParameterValue(-1)] System.Int32 FirstPage,
			[In, Optional, DefaultParameterValue(-1)] System.Int32 LastPage, 
			[Out] out DormeTra.RendaVan.MatchingFormTemplates FormTemplates)
		{
			// The defaults of "0" for Folder and Name and -1 for the page range are passed through
			// unchanged for the engine to interpret.
			FormTemplates = MatchingFormTemplatesConverter.InterfaceToClass( 
				this.pInterface.Match(
					PageUnwrapper.ClassToInterface(Page), 
					Folder, 
					Name,
					FirstPage, 
					LastPage) );

			GC.KeepAlive(this);
		}
		#endregion

		#region FormTemplateLibrary.cs Advise

		[SecuritySafeCritical]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal void Advise(Type type, ref int iCookie, ref int iRefCount, object pEvents)
		{
			// Every event shares one cookie and one count, so adding and removing handlers for
			// different events must be serialised on this instance.
			lock (this)
			{
				// The connection point is advised only once, for the first handler of any event;
				// later handlers only raise the count. For example, adding handlers to
				// OnTemplateAdded and OnTemplateRemoved gives one cookie and a count of 2.
				if (iCookie == 0)
				{
					IConnectionPoint _connectionPoint = null;
					IConnectionPointContainer _container = (IConnectionPointContainer) pInterface;
					Guid _guid = type.GUID;

					_container.FindConnectionPoint(ref _guid, out _connectionPoint);
					_connectionPoint.Advise(pEvents, out iCookie);
					// The connection point is only needed to advise; the cookie alone is enough to
					// unadvise later, so it is released right away.
					if (Marshal.IsComObject(_connectionPoint)) Marshal.ReleaseComObject(_connectionPoint);

					// The count is raised only when a cookie came back, so a zero cookie leaves
					// the count at 0 and the next add tries to advise again.
					if (iCookie != 0)
					{
						iRefCount++;
					}
				}
				else
				{
					iRefCount++;
				}
			}
		}

		[SecuritySafeCritical]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal void Unadvise(Type type, ref int iCookie, ref int iRefCount)
		{
			lock (this)
			{
				// Unadvise only when the last subscription goes. With a count of 2, the first
				// remove just lowers it to 1 and events keep arriving for the remaining handler.
				if (iCookie != 0 && iRefCount == 1)
				{
					IConnectionPoint _connectionPoint = null;
					IConnectionPointContainer _container = (IConnectionPointContainer) pInterface;
					Guid _guid = type.GUID;

					_container.FindConnectionPoint(ref _guid, out _connectionPoint);
					_connectionPoint.Unadvise(iCookie);
					if (Marshal.IsComObject(_connectionPoint)) Marshal.ReleaseComObject(_connectionPoint);

					// Clearing the cookie lets the next add advise again from scratch.
					iCookie = 0;
				}

				// The count drops on every call, even when nothing was advised; the remove
				// accessors call this only for a handler they actually removed.
				iRefCount--;
			}
		}

		#endregion
		
		#region FormTemplateLibrary.cs Dispose

		/// <summary>
		/// Disposes of the interface and releases it
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] System.Boolean disposing) 
		{
			// disposing is true when called through Dispose(); false is the finalizer path, which
			// ReleaseInterfaceOnFinalize handles along with the debug stack output.
			if( disposing ) 
			{
				if (iCookieIFormTemplateLibraryEvents != 0)
				{
					try
					{
						iCookieIFormTemplateLibraryEventsRefCount = 1;
						Unadvise(typeof(IFormTemplateLibraryEvents), ref iCookieIFormTemplateLibraryEvents, ref iCookieIFormTemplateLibraryEventsRefCount);
					}
					catch (Exception)
					{
						iCookieIFormTemplateLibraryEvents = 0;
					}
				}
				ReleaseInterface();
			}
			else 
			{
				ReleaseInterfaceOnFinalize();
			}
		}

		/// <summary>
		/// Disposes of the interface and releases it
		/// </summary>
		public void Dispose() 
		{
			Dispose(true);
			// The native object is already released, so the finalizer must not run the release
			// path again.
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}

		#endregion
		
		#region	FormTemplateLibrary.cs Event Interface Class
		/// <summary>
		/// Class used to implement the IFormTemplateLibraryEvents interface. With this
		/// interface the control will be able to provide event support for the event sink
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal class IFormTemplateLibraryEventsClass : CEventClass, IFormTemplateLibraryEvents
		{
			/// <summary>
			/// Back-reference to the library; the Fire methods read the parent's handler fields
			/// through it, so the sink sees handlers added or removed after it was built.
			/// </summary>
			public FormTemplateLibrary pParent;
			
			[SecuritySafeCritical]
			public IFormTemplateLibraryEventsClass(FormTemplateLibrary pparent)
			{
				this.pParent = pparent;
			}
			
			[SecuritySafeCritical]
			public virtual void FireTemplateAdded(
				[In] DormeTra.RendaVan.IFormTemplate FormTemplate, 
				[In] System.IntPtr UniqueID)
			{
				if( pParent.pTemplateAddedHandler != null )
				{
					// Each handler runs in its own try block, so an exception from one subscriber
					// is swallowed and never stops the rest or reaches the native caller.
					foreach( Delegate _handler in (Delegate[])
						pParent.pTemplateAddedHandler.GetInvocationList() )
					{
						if( _handler != null ) 
						{
							// Each handler gets its own AddRef'd wrapper of the template, so a
							// subscriber that releases or disposes its wrapper does not affect the
							// others.
							try 
							{
								((TemplateAddedHandler)(_handler))(
									FormTemplateConverter.InterfaceToClass(AddRef(FormTemplate) as DormeTra.RendaVan.IFormTemplate),
									UniqueID);
							}
							catch (Exception) 
							{
							}
						}
					}
				}

				// Runs whether or not any handler was called, balancing the reference the sink was
				// handed for the incoming template.
				Release( FormTemplate );
				GC.KeepAlive(this);
			}
			
			[SecuritySafeCritical]
			public virtual void FireTemplateRemoved(
				[In] DormeTra.RendaVan.IFormTemplate FormTemplate, 
				[In] System.IntPtr UniqueID)
			{
				// Same pattern as FireTemplateAdded: one AddRef'd wrapper per handler and a single
				// Release at the end.
				if( pParent.pTemplateRemovedHandler != null )
				{
					foreach( Delegate _handler in (Delegate[])
						pParent.pTemplateRemovedHandler.GetInvocationList() )
					{
						if( _handler != null ) 
						{
							try 
							{
								((TemplateRemovedHandler)(_handler))(
									FormTemplateConverter.InterfaceToClass(AddRef(FormTemplate) as DormeTra.RendaVan.IFormTemplate),
									UniqueID);
							}
							catch (Exception) 
							{
							}
						}
					}
				}

				Release( FormTemplate );
				GC.KeepAlive(this);
			}
			
			[SecuritySafeCritical]
			public virtual void FireTemplateNameChanged(
				[In] DormeTra.RendaVan.IFormTemplate FormTemplate, 
				[In] System.IntPtr UniqueID, 
				[In] System.String Name)
			{
				// Same pattern as FireTemplateAdded; the new name is passed to every handler as
				// received.
				if( pParent.pTemplateNameChangedHandler != null )
				{
					foreach( Delegate _handler in (Delegate[])
						pParent.pTemplateNameChangedHandler.GetInvocationList() )
					{
						if( _handler != null ) 
						{
							try 
							{
								((TemplateNameChangedHandler)(_handler))(
									FormTemplateConverter.InterfaceToClass(AddRef(FormTemplate) as DormeTra.RendaVan.IFormTemplate),
									UniqueID, 
									Name);
							}
							catch (Exception) 
							{
							}
						}
					}
				}

				Release( FormTemplate );
				GC.KeepAlive(this);
			}
			
			[SecuritySafeCritical]
			public virtual void FireTemplateFolderChanged(
				[In] DormeTra.RendaVan.IFormTemplate FormTemplate, 
				[In] System.IntPtr UniqueID, 
				[In] System.String Folder)
			{
				// Same pattern as FireTemplateAdded; the new folder string is passed to every
				// handler as received.
				if( pParent.pTemplateFolderChangedHandler != null )
				{
					foreach( Delegate _handler in (Delegate[])
						pParent.pTemplateFolderChangedHandler.GetInvocationList() )
					{
						if( _handler != null ) 
						{
							try 
							{
								((TemplateFolderChangedHandler)(_handler))(
									FormTemplateConverter.InterfaceToClass(AddRef(FormTemplate) as DormeTra.RendaVan.IFormTemplate),
									UniqueID, 
									Folder);
							}
							catch (Exception) 
							{
							}
						}
					}
				}

				Release( FormTemplate );
				GC.KeepAlive(this);
			}
			
			[SecuritySafeCritical]
			public virtual void FireTemplatePageChanged(
				[In] DormeTra.RendaVan.IFormTemplate FormTemplate, 
				[In] System.IntPtr UniqueID, 
				[In] System.Int32 Page)
			{
				// Same pattern as FireTemplateAdded; the page number is passed to every handler as
				// received.
				if( pParent.pTemplatePageChangedHandler != null )
				{
					foreach( Delegate _handler in (Delegate[])
						pParent.pTemplatePageChangedHandler.GetInvocationList() )
					{
						if( _handler != null ) 
						{
							try 
							{
								((TemplatePageChangedHandler)(_handler))(
									FormTemplateConverter.InterfaceToClass(AddRef(FormTemplate) as DormeTra.RendaVan.IFormTemplate),
									UniqueID, 
									Page);
							}
							catch (Exception) 
							{
							}
						}
					}
				}

				Release( FormTemplate );
				GC.KeepAlive(this);
			}
		}
		#endregion
	}
}
