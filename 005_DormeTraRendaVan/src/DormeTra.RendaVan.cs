/*
 * Wraps a COM collection of document classifier projects in a managed class, exposes its members,
 * and relays the collection's connection-point events to .NET delegates. Method calls forward to
 * the held interface. Managed arguments are turned back into interfaces by the *Unwrapper classes,
 * and interface results are turned into new wrapper objects by the *Wrapper classes. Adding the
 * first event handler connects one shared sink object through Advise, and the COM source then
 * calls the sink's Fire methods, which invoke the stored delegates. Dispose disconnects the sink
 * before releasing the interface. The file also holds an activation-context owner, a static path
 * holder and an enumerator adapter for page collections.
 */
using Microsoft.Win32;
using DormeTra.RendaVan;
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security;
using System.Threading;

namespace DormeTra.RendaVan
{
	/// <summary>
	/// Every public member goes through pInterface, so after Dispose has set it to null, any
	/// further call throws NullReferenceException.
	/// </summary>
	public class DocumentClassifierProjects : RendaVanClass, IDisposable
	{
		/// <summary>
		/// UniqueID is passed through unchanged from the COM event, and the project arrives as a
		/// newly built managed wrapper.
		/// </summary>
		public delegate void ProjectAddedHandler(DocumentClassifierProject DocumentClassifierProject, nint UniqueID);

		public delegate void ProjectRemovedHandler(DocumentClassifierProject DocumentClassifierProject, nint UniqueID);

		/// <summary>
		/// Name is the string the COM source passes to FireProjectNameChanged.
		/// </summary>
		public delegate void ProjectNameChangedHandler(DocumentClassifierProject DocumentClassifierProject, nint UniqueID, string Name);

		/// <summary>
		/// Connection-point cookie shared by all three events; zero means the sink is not
		/// connected.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal int iCookieIDocumentClassifierProjectsEvents;

		/// <summary>
		/// Counts subscriptions across all three events, so one connection serves every handler;
		/// Unadvise disconnects only when this is 1.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal int iCookieIDocumentClassifierProjectsEventsRefCount;

		/// <summary>
		/// Created once in the constructor so that every Advise call passes the same sink object.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal IDocumentClassifierProjectsEventsClass pIDocumentClassifierProjectsEventsClass;

		/// <summary>
		/// Multicast lists read by the sink at fire time; they are not cleared on Dispose.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal ProjectAddedHandler pProjectAddedHandler;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal ProjectRemovedHandler pProjectRemovedHandler;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal ProjectNameChangedHandler pProjectNameChangedHandler;

		/// <summary>
		/// COM interface this class wraps; set to null once released.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal IDocumentClassifierProjects pInterface;

		/// <summary>
		/// Lets the base class reach the raw COM interface.
		/// </summary>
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
		/// The cast throws InvalidCastException if p does not implement
		/// IDocumentClassifierProjects; no event connection is made here, only the sink object.
		/// </summary>
		[SecuritySafeCritical]
		internal DocumentClassifierProjects(object p)
			: base()
		{
			strStack = null;
			pInterface = (IDocumentClassifierProjects)p;
			CDebugObjects.Debug(this);
			iCookieIDocumentClassifierProjectsEvents = 0;
			iCookieIDocumentClassifierProjectsEventsRefCount = 0;
			pProjectAddedHandler = null;
			pProjectRemovedHandler = null;
			pProjectNameChangedHandler = null;
			pIDocumentClassifierProjectsEventsClass = new IDocumentClassifierProjectsEventsClass(this);
		}

		/// <summary>
		/// Releases the runtime wrapper of the COM object and swallows any exception, so Dispose
		/// still completes; pInterface is then nulled.
		/// </summary>
		[SecuritySafeCritical]
		private void ReleaseInterface()
		{
			try
			{
				object obj = pInterface;
				if (obj != null)
				{
					Marshal.ReleaseComObject((object)obj);
				}
			}
			catch (Exception)
			{
			}
			pInterface = null;
		}

		/// <summary>
		/// Used on the non-disposing path of Dispose; it first writes strStack to debug output when
		/// it has been set, then releases like ReleaseInterface.
		/// </summary>
		[SecuritySafeCritical]
		private void ReleaseInterfaceOnFinalize()
		{
			if (strStack != null)
			{
				Debug.Write(strStack);
			}
			try
			{
				object obj = pInterface;
				if (obj != null)
				{
					Marshal.ReleaseComObject((object)obj);
				}
			}
			catch (Exception)
			{
			}
			pInterface = null;
		}

		/// <summary>
		/// GC.KeepAlive, repeated in each member, keeps this wrapper reachable until the COM call
		/// has returned.
		/// </summary>
		[SecuritySafeCritical]
		public IEnumerator GetEnumerator()
		{
			IEnumerator result = new ProjectEnumerator(pInterface.GetEnumerator());
			GC.KeepAlive((object)this);
			return result;
		}

		/// <summary>
		/// Index goes straight to the COM indexer; a null interface result becomes a null out value
		/// through the wrapper.
		/// </summary>
		[SecuritySafeCritical]
		public void GetItem(int Index, out DocumentClassifierProject DocumentClassifierProject)
		{
			DocumentClassifierProject = DocumentClassifierProjectWrapper.InterfaceToClass(pInterface[Index]);
			GC.KeepAlive((object)this);
		}

		public int Count
		{
			[SecuritySafeCritical]
			get
			{
				int count = pInterface.Count;
				GC.KeepAlive((object)this);
				return count;
			}
		}

		/// <summary>
		/// A new Engine wrapper is built on each call, or null if the interface returns null.
		/// </summary>
		[SecuritySafeCritical]
		public void GetEngine(out Engine Engine)
		{
			Engine = EngineWrapper.InterfaceToClass(pInterface.Engine);
			GC.KeepAlive((object)this);
		}

		/// <summary>
		/// A null SettingManager is sent to COM as a null interface; the returned project is a new
		/// wrapper.
		/// </summary>
		[SecuritySafeCritical]
		public void Add([In] string Name, [Optional][DefaultParameterValue(null)][In] SettingManager SettingManager, out DocumentClassifierProject DocumentClassifierProject)
		{
			DocumentClassifierProject = DocumentClassifierProjectWrapper.InterfaceToClass(pInterface.Add(Name, SettingManagerUnwrapper.ClassToInterface(SettingManager)));
			GC.KeepAlive((object)this);
		}

		[SecuritySafeCritical]
		public void Remove([In] object Item)
		{
			pInterface.Remove(ObjectMarshaller.ObjectToObject(Item));
			GC.KeepAlive((object)this);
		}

		[SecuritySafeCritical]
		public void RemoveAll()
		{
			pInterface.RemoveAll();
			GC.KeepAlive((object)this);
		}

		/// <summary>
		/// Omitted optional arguments become null interfaces and Editable false; the bool is
		/// marshaled as a single byte.
		/// </summary>
		[SecuritySafeCritical]
		public void Open([In] string Project, [Optional][DefaultParameterValue(null)][In] Document EmbeddingDocument, [In][Optional][DefaultParameterValue(null)] SettingManager SettingManager, [Optional][DefaultParameterValue(false)][In][MarshalAs(UnmanagedType.U1)] bool Editable, out DocumentClassifierProject DocumentClassifierProject)
		{
			DocumentClassifierProject = DocumentClassifierProjectWrapper.InterfaceToClass(pInterface.Open(Project, DocumentUnwrapper.ClassToInterface(EmbeddingDocument), SettingManagerUnwrapper.ClassToInterface(SettingManager), Editable));
			GC.KeepAlive((object)this);
		}

		[SecuritySafeCritical]
		public void ItemByUniqueID([In] nint ID, out DocumentClassifierProject DocumentClassifierProject)
		{
			DocumentClassifierProject = DocumentClassifierProjectWrapper.InterfaceToClass(pInterface.ItemByUniqueID(ID));
			GC.KeepAlive((object)this);
		}

		/// <summary>
		/// Each add calls Advise, which raises the shared count. For example, adding A here and B
		/// to OnProjectRemoved connects on the first add and leaves the count at 2. Removing A
		/// lowers it to 1, and removing B then disconnects and resets the cookie to 0.
		/// </summary>
		public event ProjectAddedHandler OnProjectAdded
		{
			[SecuritySafeCritical]
			add
			{
				pProjectAddedHandler = (ProjectAddedHandler)Delegate.Combine(pProjectAddedHandler, value);
				Advise(typeof(IDocumentClassifierProjectsEvents), ref iCookieIDocumentClassifierProjectsEvents, ref iCookieIDocumentClassifierProjectsEventsRefCount, pIDocumentClassifierProjectsEventsClass);
			}
			[SecuritySafeCritical]
			remove
			{
				// Delegate.Remove returns the same instance when value is not in the list, so the
				// reference check skips Unadvise for handlers that were never added.
				ProjectAddedHandler previous = pProjectAddedHandler;
				pProjectAddedHandler = (ProjectAddedHandler)Delegate.Remove(pProjectAddedHandler, value);
				if (!object.ReferenceEquals(previous, pProjectAddedHandler))
				{
					Unadvise(typeof(IDocumentClassifierProjectsEvents), ref iCookieIDocumentClassifierProjectsEvents, ref iCookieIDocumentClassifierProjectsEventsRefCount);
				}
			}
		}

		/// <summary>
		/// Same add and remove bookkeeping as OnProjectAdded, sharing its cookie and count.
		/// </summary>
		public event ProjectRemovedHandler OnProjectRemoved
		{
			[SecuritySafeCritical]
			add
			{
				pProjectRemovedHandler = (ProjectRemovedHandler)Delegate.Combine(pProjectRemovedHandler, value);
				Advise(typeof(IDocumentClassifierProjectsEvents), ref iCookieIDocumentClassifierProjectsEvents, ref iCookieIDocumentClassifierProjectsEventsRefCount, pIDocumentClassifierProjectsEventsClass);
			}
			[SecuritySafeCritical]
			remove
			{
				ProjectRemovedHandler previous = pProjectRemovedHandler;
				pProjectRemovedHandler = (ProjectRemovedHandler)Delegate.Remove(pProjectRemovedHandler, value);
				if (!object.ReferenceEquals(previous, pProjectRemovedHandler))
				{
					Unadvise(typeof(IDocumentClassifierProjectsEvents), ref iCookieIDocumentClassifierProjectsEvents, ref iCookieIDocumentClassifierProjectsEventsRefCount);
				}
			}
		}

		/// <summary>
		/// Same add and remove bookkeeping as OnProjectAdded, sharing its cookie and count.
		/// </summary>
		public event ProjectNameChangedHandler OnProjectNameChanged
		{
			[SecuritySafeCritical]
			add
			{
				pProjectNameChangedHandler = (ProjectNameChangedHandler)Delegate.Combine(pProjectNameChangedHandler, value);
				Advise(typeof(IDocumentClassifierProjectsEvents), ref iCookieIDocumentClassifierProjectsEvents, ref iCookieIDocumentClassifierProjectsEventsRefCount, pIDocumentClassifierProjectsEventsClass);
			}
			[SecuritySafeCritical]
			remove
			{
				ProjectNameChangedHandler previous = pProjectNameChangedHandler;
				pProjectNameChangedHandler = (ProjectNameChangedHandler)Delegate.Remove(pProjectNameChangedHandler, value);
				if (!object.ReferenceEquals(previous, pProjectNameChangedHandler))
				{
					Unadvise(typeof(IDocumentClassifierProjectsEvents), ref iCookieIDocumentClassifierProjectsEvents, ref iCookieIDocumentClassifierProjectsEventsRefCount);
				}
			}
		}

		/// <summary>
		/// Locks on this so that concurrent adds cannot connect twice. The connection point is
		/// looked up by the event interface's GUID only when the cookie is 0. The count rises only
		/// if the connection yielded a nonzero cookie. Exceptions from the cast or the COM calls
		/// propagate, and finally releases the lock.
		/// </summary>
		[SecuritySafeCritical]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal void Advise(Type type, ref int iCookie, ref int iRefCount, object pEvents)
		{
			Monitor.Enter((object)this);
			try
			{
				if (iCookie == 0)
				{
					IConnectionPoint ppCP = null;
					Guid riid = type.GUID;
					((IConnectionPointContainer)(object)pInterface).FindConnectionPoint(ref riid, out ppCP);
					ppCP.Advise(pEvents, out iCookie);
					// The connection point proxy is released at once; the cookie alone is kept,
					// and Unadvise looks the point up again.
					if (Marshal.IsComObject(ppCP)) Marshal.ReleaseComObject(ppCP);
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
			finally
			{
				Monitor.Exit((object)this);
			}
		}

		/// <summary>
		/// Disconnects only for the last subscription, meaning a nonzero cookie and a count of
		/// exactly 1; otherwise it only decrements the count.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[SecuritySafeCritical]
		internal void Unadvise(Type type, ref int iCookie, ref int iRefCount)
		{
			Monitor.Enter((object)this);
			try
			{
				if (iCookie != 0 && iRefCount == 1)
				{
					IConnectionPoint ppCP = null;
					Guid riid = type.GUID;
					((IConnectionPointContainer)(object)pInterface).FindConnectionPoint(ref riid, out ppCP);
					ppCP.Unadvise(iCookie);
					if (Marshal.IsComObject(ppCP)) Marshal.ReleaseComObject(ppCP);
					// Resetting the cookie makes the next Advise reconnect instead of just
					// counting.
					iCookie = 0;
				}
				// Runs even when no connection was made; the event accessors call this only when a
				// handler was actually removed.
				iRefCount--;
			}
			finally
			{
				Monitor.Exit((object)this);
			}
		}

		/// <summary>
		/// HandleProcessCorruptedStateExceptions lets the catch here see corrupted-state exceptions
		/// raised by the COM call on .NET Framework. The disposing path disconnects events and then
		/// releases the interface.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				if (iCookieIDocumentClassifierProjectsEvents != 0)
				{
					try
					{
						// Forcing the count to 1 makes Unadvise disconnect no matter how many
						// handlers are still subscribed.
						iCookieIDocumentClassifierProjectsEventsRefCount = 1;
						Unadvise(typeof(IDocumentClassifierProjectsEvents), ref iCookieIDocumentClassifierProjectsEvents, ref iCookieIDocumentClassifierProjectsEventsRefCount);
					}
					catch (Exception)
					{
						// If disconnecting fails, the cookie is cleared anyway so that no later
						// call tries to unadvise a stale connection.
						iCookieIDocumentClassifierProjectsEvents = 0;
					}
				}
				ReleaseInterface();
				return;
			}
			ReleaseInterfaceOnFinalize();
		}

		/// <summary>
		/// SuppressFinalize follows the full release, since nothing remains for a finalizer to do.
		/// </summary>
		public void Dispose()
		{
			Dispose(disposing: true);
			GC.SuppressFinalize((object)this);
			GC.KeepAlive((object)this);
		}

		/// <summary>
		/// Sink handed to the connection point; the COM source calls its Fire methods, and pParent
		/// gives access to the handler lists current at that moment.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal class IDocumentClassifierProjectsEventsClass : CEventClass, IDocumentClassifierProjectsEvents
		{
			public DocumentClassifierProjects pParent;

			[SecuritySafeCritical]
			public IDocumentClassifierProjectsEventsClass(DocumentClassifierProjects pparent)
				: base()
			{
				pParent = pparent;
			}

			/// <summary>
			/// GetInvocationList takes a snapshot, so handlers added or removed during firing do
			/// not affect this round. Each handler gets its own wrapper built from AddRef's result.
			/// Exceptions are swallowed so that one failing handler neither stops the rest nor
			/// reaches the COM caller. Release is called once on the argument even when no handler
			/// is registered.
			/// </summary>
			[SecuritySafeCritical]
			public virtual void FireProjectAdded(IDocumentClassifierProject DocumentClassifierProject, nint UniqueID)
			{
				if (pParent.pProjectAddedHandler != null)
				{
					Delegate[] invocationList = ((MulticastDelegate)pParent.pProjectAddedHandler).GetInvocationList();
					for (int i = 0; i < invocationList.Length; i++)
					{
						Delegate @delegate = invocationList[i];
						if (@delegate != null)
						{
							try
							{
								((ProjectAddedHandler)(object)@delegate)(DocumentClassifierProjectWrapper.InterfaceToClass(AddRef(DocumentClassifierProject) as IDocumentClassifierProject), UniqueID);
							}
							catch (Exception)
							{
							}
						}
					}
				}
				Release(DocumentClassifierProject);
				GC.KeepAlive((object)this);
			}

			/// <summary>
			/// Same invocation pattern as FireProjectAdded, with the removed project's wrapper.
			/// </summary>
			[SecuritySafeCritical]
			public virtual void FireProjectRemoved(IDocumentClassifierProject DocumentClassifierProject, nint UniqueID)
			{
				if (pParent.pProjectRemovedHandler != null)
				{
					Delegate[] invocationList = ((MulticastDelegate)pParent.pProjectRemovedHandler).GetInvocationList();
					for (int i = 0; i < invocationList.Length; i++)
					{
						Delegate @delegate = invocationList[i];
						if (@delegate != null)
						{
							try
							{
								((ProjectRemovedHandler)(object)@delegate)(DocumentClassifierProjectWrapper.InterfaceToClass(AddRef(DocumentClassifierProject) as IDocumentClassifierProject), UniqueID);
							}
							catch (Exception)
							{
							}
						}
					}
				}
				Release(DocumentClassifierProject);
				GC.KeepAlive((object)this);
			}

			/// <summary>
			/// Same invocation pattern as FireProjectAdded; Name is passed to each handler
			/// unchanged.
			/// </summary>
			[SecuritySafeCritical]
			public virtual void FireProjectNameChanged(IDocumentClassifierProject DocumentClassifierProject, nint UniqueID, string Name)
			{
				if (pParent.pProjectNameChangedHandler != null)
				{
					Delegate[] invocationList = ((MulticastDelegate)pParent.pProjectNameChangedHandler).GetInvocationList();
					for (int i = 0; i < invocationList.Length; i++)
					{
						Delegate @delegate = invocationList[i];
						if (@delegate != null)
						{
							try
							{
								((ProjectNameChangedHandler)(object)@delegate)(DocumentClassifierProjectWrapper.InterfaceToClass(AddRef(DocumentClassifierProject) as IDocumentClassifierProject), UniqueID, Name);
							}
							catch (Exception)
							{
							}
						}
					}
				}
				Release(DocumentClassifierProject);
				GC.KeepAlive((object)this);
			}
		}
	}
	/// <summary>
	/// Owns a CActivationContext created in the constructor; only Dispose(true) disposes it, and
	/// the null-conditional call tolerates a missing context.
	/// </summary>
	public class RendaVanContext : IDisposable
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal CActivationContext pContext;

		[SecuritySafeCritical]
		public RendaVanContext()
			: base()
		{
			pContext = new CActivationContext();
		}

		[SecuritySafeCritical]
		private void ReleaseContext()
		{
			pContext?.Dispose();
			GC.KeepAlive((object)this);
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				ReleaseContext();
			}
		}

		public void Dispose()
		{
			Dispose(disposing: true);
			GC.SuppressFinalize((object)this);
			GC.KeepAlive((object)this);
		}
	}
	/// <summary>
	/// Process-wide static value with no validation; it stays null until something assigns it, and
	/// every reader sees the last assignment.
	/// </summary>
	public class AssemblyDirectory
	{
		private static string assemblyPath;

		public static string Path
		{
			get
			{
				return assemblyPath;
			}
			set
			{
				assemblyPath = value;
			}
		}
	}
}
/// <summary>
/// Adapts an enumerator over page items: Current turns any IPage into a new Page wrapper on each
/// read and returns other items unchanged.
/// </summary>
internal class ComObjectEnumerator : IEnumerator, IDisposable
{
	private IEnumerator pEnum;

	[SecuritySafeCritical]
	public ComObjectEnumerator(IEnumerator pEnumerator)
		: base()
	{
		pEnum = pEnumerator;
	}

	public virtual object Current
	{
		[SecuritySafeCritical]
		get
		{
			object result = PageWrapper.ObjectToObject(pEnum.Current);
			GC.KeepAlive((object)this);
			return result;
		}
	}

	[SecuritySafeCritical]
	public virtual void Reset()
	{
		pEnum.Reset();
		GC.KeepAlive((object)this);
	}

	[SecuritySafeCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	public virtual bool MoveNext()
	{
		bool result = pEnum.MoveNext();
		GC.KeepAlive((object)this);
		return result;
	}

	/// <summary>
	/// The underlying COM object is released only when pEnum is a runtime adapter exposing it
	/// through ICustomAdapter; any other enumerator is left untouched.
	/// </summary>
	[SecuritySafeCritical]
	private void ReleaseEnumerator()
	{
		ICustomAdapter val = pEnum as ICustomAdapter;
		if (val != null)
		{
			Marshal.ReleaseComObject(val.GetUnderlyingObject());
		}
		GC.KeepAlive((object)this);
	}

	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			ReleaseEnumerator();
		}
	}

	public void Dispose()
	{
		Dispose(disposing: true);
		GC.SuppressFinalize((object)this);
		GC.KeepAlive((object)this);
	}
}
/// <summary>
/// ObjectToObject passes non-IPage values, including null, through unchanged. Each conversion
/// builds a new Page, so reading the same item twice gives two distinct wrappers.
/// </summary>
internal class PageWrapper
{
	[SecuritySafeCritical]
	public static object ObjectToObject(object obj)
	{
		IPage val = obj as IPage;
		if (val != null)
		{
			return InterfaceToClass(val);
		}
		return obj;
	}

	[SecuritySafeCritical]
	public static Page InterfaceToClass(IPage pInterface)
	{
		if (pInterface != null)
		{
			return new Page(pInterface);
		}
		return null;
	}
}
/// <summary>
/// Like every *Wrapper class here, it maps a null interface to null and otherwise builds a new
/// managed wrapper around it.
/// </summary>
internal class EngineWrapper
{
	[SecuritySafeCritical]
	public static Engine InterfaceToClass(IEngine pInterface)
	{
		if (pInterface != null)
		{
			return new Engine(pInterface);
		}
		return null;
	}
}
internal class DocumentWrapper
{
	[SecuritySafeCritical]
	public static object ObjectToObject(object obj)
	{
		IDocument val = obj as IDocument;
		if (val != null)
		{
			return InterfaceToClass(val);
		}
		return obj;
	}

	[SecuritySafeCritical]
	public static Document InterfaceToClass(IDocument pInterface)
	{
		if (pInterface != null)
		{
			return new Document(pInterface);
		}
		return null;
	}
}
/// <summary>
/// Unwrappers return the interface field the wrapper already holds rather than a new object, and
/// ObjectToObject leaves non-Page values as they are.
/// </summary>
internal class PageUnwrapper
{
	[SecuritySafeCritical]
	public static object ObjectToObject(object obj)
	{
		Page val = obj as Page;
		if (val != null)
		{
			return ClassToInterface(val);
		}
		return obj;
	}

	[SecuritySafeCritical]
	public static IPage ClassToInterface(Page pClass)
	{
		if (pClass != null)
		{
			return pClass.pInterface;
		}
		return null;
	}
}
/// <summary>
/// Used by Open to pass an optional embedding document; a null Document becomes a null interface.
/// </summary>
internal class DocumentUnwrapper
{
	[SecuritySafeCritical]
	public static object ObjectToObject(object obj)
	{
		Document val = obj as Document;
		if (val != null)
		{
			return ClassToInterface(val);
		}
		return obj;
	}

	[SecuritySafeCritical]
	public static IDocument ClassToInterface(Document pClass)
	{
		if (pClass != null)
		{
			return pClass.pInterface;
		}
		return null;
	}
}
/// <summary>
/// Each call yields a new Pages object, even for the same interface.
/// </summary>
internal class PagesWrapper
{
	[SecuritySafeCritical]
	public static Pages InterfaceToClass(IPages pInterface)
	{
		if (pInterface != null)
		{
			return new Pages(pInterface);
		}
		return null;
	}
}
internal class DocumentsWrapper
{
	[SecuritySafeCritical]
	public static Documents InterfaceToClass(IDocuments pInterface)
	{
		if (pInterface != null)
		{
			return new Documents(pInterface);
		}
		return null;
	}
}
internal class ModuleInfosWrapper
{
	[SecuritySafeCritical]
	public static ModuleInfos InterfaceToClass(IModuleInfos pInterface)
	{
		if (pInterface != null)
		{
			return new ModuleInfos(pInterface);
		}
		return null;
	}
}
internal class UILanguagesWrapper
{
	[SecuritySafeCritical]
	public static UILanguages InterfaceToClass(IUILanguages pInterface)
	{
		if (pInterface != null)
		{
			return new UILanguages(pInterface);
		}
		return null;
	}
}
internal class ScannersWrapper
{
	[SecuritySafeCritical]
	public static Scanners InterfaceToClass(IScanners pInterface)
	{
		if (pInterface != null)
		{
			return new Scanners(pInterface);
		}
		return null;
	}
}
internal class ConvertersWrapper
{
	[SecuritySafeCritical]
	public static Converters InterfaceToClass(IConverters pInterface)
	{
		if (pInterface != null)
		{
			return new Converters(pInterface);
		}
		return null;
	}
}
internal class VerticalDictionariesWrapper
{
	[SecuritySafeCritical]
	public static VerticalDictionaries InterfaceToClass(IVerticalDictionaries pInterface)
	{
		if (pInterface != null)
		{
			return new VerticalDictionaries(pInterface);
		}
		return null;
	}
}
internal class RecognitionLanguagesWrapper
{
	[SecuritySafeCritical]
	public static RecognitionLanguages InterfaceToClass(IRecognitionLanguages pInterface)
	{
		if (pInterface != null)
		{
			return new RecognitionLanguages(pInterface);
		}
		return null;
	}
}
internal class SpellLanguagesWrapper
{
	[SecuritySafeCritical]
	public static SpellLanguages InterfaceToClass(ISpellLanguages pInterface)
	{
		if (pInterface != null)
		{
			return new SpellLanguages(pInterface);
		}
		return null;
	}
}
internal class BarcodeTypesWrapper
{
	[SecuritySafeCritical]
	public static BarcodeTypes InterfaceToClass(IBarcodeTypes pInterface)
	{
		if (pInterface != null)
		{
			return new BarcodeTypes(pInterface);
		}
		return null;
	}
}
internal class ImageFilesWrapper
{
	[SecuritySafeCritical]
	public static ImageFiles InterfaceToClass(IImageFiles pInterface)
	{
		if (pInterface != null)
		{
			return new ImageFiles(pInterface);
		}
		return null;
	}
}
internal class MemoryBitmapsWrapper
{
	[SecuritySafeCritical]
	public static MemoryBitmaps InterfaceToClass(IMemoryBitmaps pInterface)
	{
		if (pInterface != null)
		{
			return new MemoryBitmaps(pInterface);
		}
		return null;
	}
}
internal class UDManagerWrapper
{
	[SecuritySafeCritical]
	public static UDManager InterfaceToClass(IUDManager pInterface)
	{
		if (pInterface != null)
		{
			return new UDManager(pInterface);
		}
		return null;
	}
}
internal class SettingManagerWrapper
{
	[SecuritySafeCritical]
	public static SettingManager InterfaceToClass(ISettingManager pInterface)
	{
		if (pInterface != null)
		{
			return new SettingManager(pInterface);
		}
		return null;
	}
}
internal class WFDescInfoWrapper
{
	[SecuritySafeCritical]
	public static WFDescInfo InterfaceToClass(IWFDescInfo pInterface)
	{
		if (pInterface != null)
		{
			return new WFDescInfo(pInterface);
		}
		return null;
	}
}
internal class LinksWrapper
{
	[SecuritySafeCritical]
	public static Links InterfaceToClass(ILinks pInterface)
	{
		if (pInterface != null)
		{
			return new Links(pInterface);
		}
		return null;
	}
}
internal class FormTemplateLibrariesWrapper
{
	[SecuritySafeCritical]
	public static FormTemplateLibraries InterfaceToClass(IFormTemplateLibraries pInterface)
	{
		if (pInterface != null)
		{
			return new FormTemplateLibraries(pInterface);
		}
		return null;
	}
}
/// <summary>
/// Each call builds a new DocumentClassifierProjects with its own sink and zeroed cookie, so event
/// subscriptions are not shared between two wrappers of one interface.
/// </summary>
internal class DocumentClassifierProjectsWrapper
{
	[SecuritySafeCritical]
	public static DocumentClassifierProjects InterfaceToClass(IDocumentClassifierProjects pInterface)
	{
		if (pInterface != null)
		{
			return new DocumentClassifierProjects(pInterface);
		}
		return null;
	}
}
internal class WFHandlerWrapper
{
	[SecuritySafeCritical]
	public static WFHandler InterfaceToClass(IWFHandler pInterface)
	{
		if (pInterface != null)
		{
			return new WFHandler(pInterface);
		}
		return null;
	}
}
/// <summary>
/// Returns the held interface for a Scanner, or null for a null argument.
/// </summary>
internal class ScannerUnwrapper
{
	[SecuritySafeCritical]
	public static IScanner ClassToInterface(Scanner pClass)
	{
		if (pClass != null)
		{
			return pClass.pInterface;
		}
		return null;
	}
}
/// <summary>
/// ObjectToObject unwraps MemoryBitmap instances and passes all other values, including null,
/// through as they are.
/// </summary>
internal class MemoryBitmapUnwrapper
{
	[SecuritySafeCritical]
	public static object ObjectToObject(object obj)
	{
		MemoryBitmap val = obj as MemoryBitmap;
		if (val != null)
		{
			return ClassToInterface(val);
		}
		return obj;
	}

	[SecuritySafeCritical]
	public static IMemoryBitmap ClassToInterface(MemoryBitmap pClass)
	{
		if (pClass != null)
		{
			return pClass.pInterface;
		}
		return null;
	}
}
/// <summary>
/// Same pattern as MemoryBitmapUnwrapper, for Converter objects.
/// </summary>
internal class ConverterUnwrapper
{
	[SecuritySafeCritical]
	public static object ObjectToObject(object obj)
	{
		Converter val = obj as Converter;
		if (val != null)
		{
			return ClassToInterface(val);
		}
		return obj;
	}

	[SecuritySafeCritical]
	public static IConverter ClassToInterface(Converter pClass)
	{
		if (pClass != null)
		{
			return pClass.pInterface;
		}
		return null;
	}
}
/// <summary>
/// Paired with ImageInfoWrapper below, this converts in both directions between ImageInfo and
/// IImageInfo, with null mapping to null each way.
/// </summary>
internal class ImageInfoUnwrapper
{
	[SecuritySafeCritical]
	public static IImageInfo ClassToInterface(ImageInfo pClass)
	{
		if (pClass != null)
		{
			return pClass.pInterface;
		}
		return null;
	}
}
internal class ImageInfoWrapper
{
	[SecuritySafeCritical]
	public static ImageInfo InterfaceToClass(IImageInfo pInterface)
	{
		if (pInterface != null)
		{
			return new ImageInfo(pInterface);
		}
		return null;
	}
}
/// <summary>
/// A null interface gives null; otherwise a new Statistics wrapper is built each time.
/// </summary>
internal class StatisticsWrapper
{
	[SecuritySafeCritical]
	public static Statistics InterfaceToClass(IStatistics pInterface)
	{
		if (pInterface != null)
		{
			return new Statistics(pInterface);
		}
		return null;
	}
}
/// <summary>
/// A null interface gives null; otherwise a new SearchText wrapper is built each time.
/// </summary>
internal class SearchTextWrapper
{
	[SecuritySafeCritical]
	public static SearchText InterfaceToClass(ISearchText pInterface)
	{
		if (pInterface != null)
		{
			return new SearchText(pInterface);
		}
		return null;
	}
}
