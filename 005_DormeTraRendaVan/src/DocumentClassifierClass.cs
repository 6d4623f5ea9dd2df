/*
 * Wraps a COM document classifier object held in pInterface and exposes its documents, attributes,
 * n-grams and metadata through managed members. Nearly every member forwards one call to
 * pInterface, then calls GC.KeepAlive(this) so the wrapper stays reachable until that call has
 * returned. Document-added and document-removed notifications arrive through one nested sink
 * object, which hands them to the two event fields. Both events share a single connection-point
 * cookie and reference count, guarded by locking on this. Dispose disconnects the sink if a
 * connection exists and then releases the COM reference.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security;
using System.Threading;

namespace DormeTra.RendaVan
{
	public class DocumentClassifierClass : RendaVanClass, IDisposable
	{
		public delegate void DocumentAddedHandler(DocumentClassifierDocument Document, IntPtr UniqueID);

		public delegate void DocumentRemovedHandler(DocumentClassifierDocument Document, IntPtr UniqueID);

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal int iCookieIDocumentClassifierClassEvents;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal int iCookieIDocumentClassifierClassEventsRefCount;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal IDocumentClassifierClassEventsClass pIDocumentClassifierClassEventsClass;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal IDocumentClassifierClass pInterface;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal DocumentAddedHandler pDocumentAddedHandler;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal DocumentRemovedHandler pDocumentRemovedHandler;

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
		/// The cast throws InvalidCastException if p does not implement IDocumentClassifierClass.
		/// The sink is created here but not connected until a handler is added.
		/// </summary>
		[SecuritySafeCritical]
		internal DocumentClassifierClass(object p)
		{
			strStack = null;
			pInterface = (IDocumentClassifierClass)p;
			CDebugObjects.Debug(this);
			iCookieIDocumentClassifierClassEvents = 0;
			iCookieIDocumentClassifierClassEventsRefCount = 0;
			pDocumentAddedHandler = null;
			pDocumentRemovedHandler = null;
			pIDocumentClassifierClassEventsClass = new IDocumentClassifierClassEventsClass(this);
		}

		/// <summary>
		/// Exceptions from ReleaseComObject are discarded, and the field is cleared either way.
		/// Members used after this point dereference a null pInterface.
		/// </summary>
		[SecuritySafeCritical]
		private void ReleaseInterface()
		{
			try
			{
				IDocumentClassifierClass p = pInterface;
				if (p != null)
				{
					Marshal.ReleaseComObject(p);
				}
			}
			catch (Exception)
			{
			}
			pInterface = null;
		}

		/// <summary>
		/// Same release as ReleaseInterface, but first writes strStack to debug output when it is
		/// set. The constructor sets strStack to null.
		/// </summary>
		[SecuritySafeCritical]
		private void ReleaseInterfaceOnFinalize()
		{
			if ((string)strStack != null)
			{
				Debug.Write(strStack);
			}
			try
			{
				IDocumentClassifierClass p = pInterface;
				if (p != null)
				{
					Marshal.ReleaseComObject(p);
				}
			}
			catch (Exception)
			{
			}
			pInterface = null;
		}

		[SecuritySafeCritical]
		public IEnumerator GetEnumerator()
		{
			// The raw COM enumerator is wrapped so enumeration yields managed document wrappers.
			IEnumerator p = new DocumentClassifierEnumerator(pInterface.GetEnumerator());
			GC.KeepAlive(this);
			return p;
		}

		[SecuritySafeCritical]
		public void GetItem(int Index, [Out] out DocumentClassifierDocument Document)
		{
			// Index is passed to the COM indexer unchanged; its range is whatever that object
			// accepts.
			Document = DocumentClassifierDocumentConverter.InterfaceToClass(pInterface[Index]);
			GC.KeepAlive(this);
		}

		public int Count
		{
			[SecuritySafeCritical]
			get
			{
				int p = pInterface.Count;
				GC.KeepAlive(this);
				return p;
			}
		}

		[SecuritySafeCritical]
		public void GetEngine([Out] out Engine Engine)
		{
			Engine = EngineWrapper.InterfaceToClass(pInterface.Engine);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void GetProject([Out] out DocumentClassifierProject Project)
		{
			Project = DocumentClassifierProjectWrapper.InterfaceToClass(pInterface.Project);
			GC.KeepAlive(this);
		}

		public bool Editable
		{
			[SecuritySafeCritical]
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool p = pInterface.Editable;
				GC.KeepAlive(this);
				return p;
			}
		}

		public IntPtr UniqueID
		{
			[SecuritySafeCritical]
			get
			{
				IntPtr p = pInterface.UniqueID;
				GC.KeepAlive(this);
				return p;
			}
		}

		[SecuritySafeCritical]
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals([In] object obj)
		{
			// Two wrappers are equal when their UniqueID values match, even if they are different
			// managed instances around the same object. Non-classifier or null arguments return
			// false.
			DocumentClassifierClass p = obj as DocumentClassifierClass;
			if ((object)p == null)
			{
				return false;
			}
			bool x;
			IntPtr y = UniqueID;
			x = p.UniqueID == y;
			GC.KeepAlive(this);
			return x;
		}

		[SecuritySafeCritical]
		public override int GetHashCode()
		{
			// Keeps only the low 32 bits of the ID, so equal IDs always give equal hashes. For
			// example, an ID of 0x1_0000_0005 hashes to 5, the same as an ID of 5.
			int p = unchecked((int)UniqueID.ToInt64());
			GC.KeepAlive(this);
			return p;
		}

		public string Name
		{
			[SecuritySafeCritical]
			get
			{
				string p = pInterface.Name;
				GC.KeepAlive(this);
				return p;
			}
			[SecuritySafeCritical]
			set
			{
				pInterface.Name = value;
				GC.KeepAlive(this);
			}
		}

		public bool Hidden
		{
			[SecuritySafeCritical]
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool p = pInterface.Hidden;
				GC.KeepAlive(this);
				return p;
			}
			[SecuritySafeCritical]
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				pInterface.Hidden = value;
				GC.KeepAlive(this);
			}
		}

		public DCATTRIBUTE[] Attributes
		{
			[SecuritySafeCritical]
			get
			{
				DCATTRIBUTE[] p = pInterface.Attributes;
				GC.KeepAlive(this);
				return p;
			}
		}

		public string[] Warnings
		{
			[SecuritySafeCritical]
			get
			{
				string[] p = pInterface.Warnings;
				GC.KeepAlive(this);
				return p;
			}
		}

		[SecuritySafeCritical]
		public DCNGRAM[] GetNGrams([In] LANGUAGES Language)
		{
			DCNGRAM[] p = pInterface.GetNGrams(Language);
			GC.KeepAlive(this);
			return p;
		}

		[SecuritySafeCritical]
		public void SetNGrams([In] LANGUAGES Language, [In] DCNGRAM[] NGrams)
		{
			pInterface.SetNGrams(Language, NGrams);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public string GetAttribute([In] string Key)
		{
			string p = pInterface.GetAttribute(Key);
			GC.KeepAlive(this);
			return p;
		}

		[SecuritySafeCritical]
		public void SetAttribute([In] string Key, [In] string Value)
		{
			pInterface.SetAttribute(Key, Value);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void Remove([In] object IndexOrDocument)
		{
			// The argument is converted by IndexOrDocumentConverter before the call, so a caller
			// can pass either a position or a document.
			pInterface.Remove(IndexOrDocumentConverter.ObjectToObject(IndexOrDocument));
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void ItemByUniqueID([In] IntPtr ID, [Out] out DocumentClassifierDocument Document)
		{
			Document = DocumentClassifierDocumentConverter.InterfaceToClass(pInterface.ItemByUniqueID(ID));
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void AddFile([In] string File, [In] int Page, [Out] out DocumentClassifierDocument Document)
		{
			// The result is wrapped as a DocumentClassifierDocument. File and Page go to the COM
			// object unchanged.
			Document = DocumentClassifierDocumentConverter.InterfaceToClass(pInterface.AddFile(File, Page));
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void AddImage([In] ImageFile File, [In] int Page, out DocumentClassifierDocument Document)
		{
			// The managed ImageFile is unwrapped to its interface for the call, and the returned
			// interface is wrapped again.
			Document = DocumentClassifierDocumentConverter.InterfaceToClass(pInterface.AddImage(ImageFileToInterfaceMarshaler.ClassToInterface(File), Page));
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void AddPage([In] Page Page, [Out] out DocumentClassifierDocument Document)
		{
			// The managed Page is unwrapped to its COM interface, and the returned document is
			// wrapped.
			Document = DocumentClassifierDocumentConverter.InterfaceToClass(pInterface.AddPage(PageUnwrapper.ClassToInterface(Page)));
			GC.KeepAlive(this);
		}

		public event DocumentAddedHandler OnDocumentAdded
		{
			[SecuritySafeCritical]
			add
			{
				// The sink is advised on every add, even when value is null. A remove unadvises
				// only when it took a handler out, so removing a handler that was never added
				// leaves the shared count alone.
				pDocumentAddedHandler = (DocumentAddedHandler)Delegate.Combine(pDocumentAddedHandler, value);
				Advise(typeof(IDocumentClassifierClassEvents), ref iCookieIDocumentClassifierClassEvents, ref iCookieIDocumentClassifierClassEventsRefCount, pIDocumentClassifierClassEventsClass);
			}
			[SecuritySafeCritical]
			remove
			{
				DocumentAddedHandler previous = pDocumentAddedHandler;
				pDocumentAddedHandler = (DocumentAddedHandler)Delegate.Remove(pDocumentAddedHandler, value);
				if (!object.ReferenceEquals(previous, pDocumentAddedHandler))
				{
					Unadvise(typeof(IDocumentClassifierClassEvents), ref iCookieIDocumentClassifierClassEvents, ref iCookieIDocumentClassifierClassEventsRefCount);
				}
			}
		}

		public event DocumentRemovedHandler OnDocumentRemoved
		{
			[SecuritySafeCritical]
			add
			{
				// Uses the same cookie and count as OnDocumentAdded. With one handler on each
				// event the count is 2, so removing one of them keeps the connection open for the
				// other.
				pDocumentRemovedHandler = (DocumentRemovedHandler)Delegate.Combine(pDocumentRemovedHandler, value);
				Advise(typeof(IDocumentClassifierClassEvents), ref iCookieIDocumentClassifierClassEvents, ref iCookieIDocumentClassifierClassEventsRefCount, pIDocumentClassifierClassEventsClass);
			}
			[SecuritySafeCritical]
			remove
			{
				// Comparing with the previous delegate tells whether Delegate.Remove actually
				// found value. Only then is the shared count lowered.
				DocumentRemovedHandler previous = pDocumentRemovedHandler;
				pDocumentRemovedHandler = (DocumentRemovedHandler)Delegate.Remove(pDocumentRemovedHandler, value);
				if (!object.ReferenceEquals(previous, pDocumentRemovedHandler))
				{
					Unadvise(typeof(IDocumentClassifierClassEvents), ref iCookieIDocumentClassifierClassEvents, ref iCookieIDocumentClassifierClassEventsRefCount);
				}
			}
		}

		[SecuritySafeCritical]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal void Advise(Type type, ref int iCookie, ref int iRefCount, object pEvents)
		{
			// Locking on this serializes connect and disconnect across threads, so two first
			// subscribers cannot both advise.
			Monitor.Enter(this);
			try
			{
				// Only the first subscription looks up the connection point by the events
				// interface GUID and advises the sink. Later subscriptions just add to the count.
				if (iCookie == 0)
				{
					IConnectionPoint p = null;
					IConnectionPointContainer y = (IConnectionPointContainer)pInterface;
					Guid x = type.GUID;
					y.FindConnectionPoint(ref x, out p);
					p.Advise(pEvents, out iCookie);
					// The connection point is released right after advising, because the cookie
					// alone is enough to unadvise later.
					if (Marshal.IsComObject(p)) Marshal.ReleaseComObject(p);
					// A zero cookie means the advise did not connect. In that case the count stays
					// unchanged and the next add tries again.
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
				Monitor.Exit(this);
			}
		}

		[SecuritySafeCritical]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal void Unadvise(Type type, ref int iCookie, ref int iRefCount)
		{
			Monitor.Enter(this);
			try
			{
				// Example: two subscriptions give a count of 2. The first removal takes it to 1
				// and stays connected; the second sees 1, unadvises, zeroes the cookie and ends at
				// 0.
				if (iCookie != 0 && iRefCount == 1)
				{
					IConnectionPoint p = null;
					IConnectionPointContainer y = (IConnectionPointContainer)pInterface;
					Guid x = type.GUID;
					y.FindConnectionPoint(ref x, out p);
					p.Unadvise(iCookie);
					if (Marshal.IsComObject(p)) Marshal.ReleaseComObject(p);
					iCookie = 0;
				}
				// Decrements even when nothing was connected; the remove accessors call this only
				// for a handler they actually removed.
				iRefCount--;
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				if (iCookieIDocumentClassifierClassEvents != 0)
				{
					try
					{
						// Forcing the count to 1 makes Unadvise disconnect no matter how many
						// handlers are still attached. After the call the count is 0.
						iCookieIDocumentClassifierClassEventsRefCount = 1;
						Unadvise(typeof(IDocumentClassifierClassEvents), ref iCookieIDocumentClassifierClassEvents, ref iCookieIDocumentClassifierClassEventsRefCount);
					}
					catch (Exception)
					{
						// If disconnecting throws, the cookie is zeroed anyway so the wrapper no
						// longer counts as connected.
						iCookieIDocumentClassifierClassEvents = 0;
					}
				}
				ReleaseInterface();
				return;
			}
			// The non-disposing path skips the unadvise and only releases the interface.
			ReleaseInterfaceOnFinalize();
		}

		public void Dispose()
		{
			Dispose(disposing: true);
			// Suppresses finalization after the explicit release, so the non-disposing path does
			// not run later for this instance.
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal class IDocumentClassifierClassEventsClass : CEventClass, IDocumentClassifierClassEvents
		{
			/// <summary>
			/// Back-reference used to read the parent's current handler fields each time an event
			/// fires.
			/// </summary>
			public DocumentClassifierClass pParent;

			[SecuritySafeCritical]
			public IDocumentClassifierClassEventsClass(DocumentClassifierClass pparent)
			{
				pParent = pparent;
			}

			[SecuritySafeCritical]
			public virtual void FireDocumentAdded(IDocumentClassifierDocument Document, IntPtr UniqueID)
			{
				if (pParent.pDocumentAddedHandler != null)
				{
					// Handlers are called one at a time from a snapshot of the invocation list. An
					// exception from one handler is discarded and the rest still run.
					Delegate[] array = pParent.pDocumentAddedHandler.GetInvocationList();
					for (int i = 0; i < array.Length; i++)
					{
						Delegate @delegate = array[i];
						if (!(@delegate == null))
						{
							try
							{
								((DocumentAddedHandler)@delegate)(DocumentClassifierDocumentConverter.InterfaceToClass(AddRef(Document) as IDocumentClassifierDocument), UniqueID);
							}
							catch (Exception)
							{
							}
						}
					}
				}
				// Release(Document) runs once after the loop, including when no handler is
				// attached.
				Release(Document);
				GC.KeepAlive(this);
			}

			[SecuritySafeCritical]
			public virtual void FireDocumentRemoved(IDocumentClassifierDocument Document, IntPtr UniqueID)
			{
				if (pParent.pDocumentRemovedHandler != null)
				{
					// Same dispatch as FireDocumentAdded: a snapshot of handlers, per-handler
					// exception suppression, and a fresh wrapper for each call.
					Delegate[] array = pParent.pDocumentRemovedHandler.GetInvocationList();
					for (int i = 0; i < array.Length; i++)
					{
						Delegate @delegate = array[i];
						if (!(@delegate == null))
						{
							try
							{
								((DocumentRemovedHandler)@delegate)(DocumentClassifierDocumentConverter.InterfaceToClass(AddRef(Document) as IDocumentClassifierDocument), UniqueID);
							}
							catch (Exception)
							{
							}
						}
					}
				}
				// Runs whether or not any handler was attached, matching FireDocumentAdded.
				Release(Document);
				GC.KeepAlive(this);
			}
		}
	}
}
