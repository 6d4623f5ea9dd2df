/*
 * Wraps a COM page-collection interface (IPages) in a managed class whose properties and methods
 * forward to pInterface and then call GC.KeepAlive. Ten public events share one connection-point
 * subscription: each add accessor combines the delegate and calls Advise, which connects the
 * nested IPagesEventsClass sink on the first subscription and counts later ones. Each remove
 * accessor calls Unadvise, which disconnects the sink when the last counted subscription leaves.
 * The connection point calls the sink's Fire methods, which run every handler of the matching
 * delegate field with a freshly wrapped Pages object. Dispose disconnects the sink and releases
 * the COM reference, while the finalizer only releases it.
 */
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Threading;

namespace DormeTra.RendaVan
{
	public class Pages : RendaVanClass, IDisposable
	{
		public delegate void ActivePageChangedHandler(Pages Pages, int OldPageUniqueID, int NewPageUniqueID, int OldPageIndex, int NewPageIndex);

		public delegate void ImageChangedHandler(Pages Pages, int PageUniqueID, int PageIndex);

		public delegate void PageInsertedHandler(Pages Pages, int PageUniqueID, int PageIndex);

		public delegate void PageMovedHandler(Pages Pages, int PageUniqueID, int OldPageIndex, int NewPageIndex);

		public delegate void PageRemovedHandler(Pages Pages, int PageUniqueID, int PageIndex);

		public delegate void PageStateChangedHandler(Pages Pages, int PageUniqueID, int PageIndex, PAGESTATE OldPageState, PAGESTATE NewPageState);

		public delegate void PagesMovedHandler(Pages Pages, int[] PageUniqueIDs, int[] OldPageIndices, int[] NewPageIndices);

		public delegate void PagesRemovedHandler(Pages Pages, int[] PageUniqueIDs, int[] PageIndices);

		public delegate void PagesReorderedHandler(Pages Pages);

		public delegate void StatisticsChangedHandler(Pages Pages, int PageUniqueID, int PageIndex);

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal int iCookieIPagesEvents;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal int iCookieIPagesEventsRefCount;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal IPagesEventsClass pIPagesEventsClass;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal IPages pInterface;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal PageStateChangedHandler pPageStateChangedHandler;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal ActivePageChangedHandler pActivePageChangedHandler;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal StatisticsChangedHandler pStatisticsChangedHandler;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal PageInsertedHandler pPageInsertedHandler;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal PageRemovedHandler pPageRemovedHandler;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal PagesRemovedHandler pPagesRemovedHandler;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal PageMovedHandler pPageMovedHandler;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal PagesMovedHandler pPagesMovedHandler;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal ImageChangedHandler pImageChangedHandler;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal PagesReorderedHandler pPagesReorderedHandler;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal override object RendaVanInterface
		{
			[SecuritySafeCritical]
			get {
				return pInterface;
			}
		}

		public int Count
		{
			[SecuritySafeCritical]
			get {
				int result = pInterface.Count;
				// Keeps this wrapper reachable until the COM call has returned, so the finalizer
				// cannot release pInterface in the middle of the call; every forwarding member
				// below ends the same way.
				GC.KeepAlive(this);
				return result;
			}
		}

		/// <summary>
		/// Position-based view of the active page; ActivePageID below addresses the same page by
		/// its unique ID, and the event handlers report both numbers.
		/// </summary>
		public int ActivePageIndex
		{
			[SecuritySafeCritical]
			get {
				int result = pInterface.ActivePageIndex;
				GC.KeepAlive(this);
				return result;
			}
			[SecuritySafeCritical]
			set {
				pInterface.ActivePageIndex = value;
				GC.KeepAlive(this);
			}
		}

		public int ActivePageID
		{
			[SecuritySafeCritical]
			get {
				int result = pInterface.ActivePageID;
				GC.KeepAlive(this);
				return result;
			}
			[SecuritySafeCritical]
			set {
				pInterface.ActivePageID = value;
				GC.KeepAlive(this);
			}
		}

		public bool CanUndo
		{
			[SecuritySafeCritical]
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = pInterface.CanUndo;
				GC.KeepAlive(this);
				return result;
			}
		}

		public bool CanRedo
		{
			[SecuritySafeCritical]
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = pInterface.CanRedo;
				GC.KeepAlive(this);
				return result;
			}
		}

		[SecuritySafeCritical]
		internal Pages(object p)
		{
			strStack = null;
			pInterface = (IPages)p;
			CDebugObjects.Debug(this);
			iCookieIPagesEvents = 0;
			iCookieIPagesEventsRefCount = 0;
			pPageStateChangedHandler = null;
			pActivePageChangedHandler = null;
			pStatisticsChangedHandler = null;
			pPageInsertedHandler = null;
			pPageRemovedHandler = null;
			pPagesRemovedHandler = null;
			pPageMovedHandler = null;
			pPagesMovedHandler = null;
			pImageChangedHandler = null;
			pPagesReorderedHandler = null;
			// The sink only stores the back-reference; it receives nothing until Advise connects
			// it.
			pIPagesEventsClass = new IPagesEventsClass(this);
		}

		~Pages()
		{
			// The finalizer path only releases the COM reference. It does not unadvise the sink,
			// unlike Dispose(true).
			Dispose(false);
		}

		[SecuritySafeCritical]
		private void ReleaseInterface()
		{
			// Exceptions from ReleaseComObject are swallowed and pInterface is cleared regardless,
			// so a second call finds null and does nothing.
			try {
				IPages p = pInterface;
				if (p != null) {
					Marshal.ReleaseComObject(p);
				}
			} catch (Exception)
			{
			}
			pInterface = null;
		}

		[SecuritySafeCritical]
		private void ReleaseInterfaceFromFinalizer()
		{
			// Writes strStack to debug output if it has been set, then releases the same way
			// ReleaseInterface does.
			if (strStack != null) {
				Debug.Write(strStack);
			}
			try {
				IPages p = pInterface;
				if (p != null) {
					Marshal.ReleaseComObject(p);
				}
			} catch (Exception)
			{
			}
			pInterface = null;
		}

		[SecuritySafeCritical]
		public IEnumerator GetEnumerator()
		{
			// The COM enumerator is wrapped in ComObjectEnumerator. Because this public
			// GetEnumerator returns IEnumerator, foreach works on Pages by pattern even though the
			// class does not declare IEnumerable.
			ComObjectEnumerator result = new ComObjectEnumerator(pInterface.GetEnumerator());
			GC.KeepAlive(this);
			return result;
		}

		[SecuritySafeCritical]
		public void GetItem(int Index, out Page Page)
		{
			// Index goes straight to the COM indexer, so its range and the error for a bad index
			// come from the COM side.
			Page = PageWrapper.InterfaceToClass(pInterface[Index]);
			GC.KeepAlive(this);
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

		[SecuritySafeCritical]
		public void Remove([In] object Item)
		{
			// Item is converted by PageUnwrapper.ObjectToObject before it reaches COM; MoveAt
			// converts both of its positions the same way.
			pInterface.Remove(PageUnwrapper.ObjectToObject(Item));
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void MoveAt([In] object OldPosition, [In] object NewPosition)
		{
			pInterface.MoveAt(PageUnwrapper.ObjectToObject(OldPosition), PageUnwrapper.ObjectToObject(NewPosition));
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void SelectAll()
		{
			pInterface.SelectAll();
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void DeselectAll()
		{
			pInterface.DeselectAll();
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void CopyPages([In] PAGESTATE PageFlags, [In] PAGESTATE Mask, [In] Document Document, [In] [Optional] object PageIndex)
		{
			// The Document is unwrapped to its COM interface, and PageIndex is passed through
			// unchanged, including when it is omitted. The other copy and move methods below
			// follow this pattern.
			pInterface.CopyPages(PageFlags, Mask, DocumentUnwrapper.ClassToInterface(Document), PageIndex);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void MovePages([In] PAGESTATE PageFlags, [In] PAGESTATE Mask, [In] Document Document, [In] [Optional] object PageIndex)
		{
			pInterface.MovePages(PageFlags, Mask, DocumentUnwrapper.ClassToInterface(Document), PageIndex);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void RemovePages([In] PAGESTATE PageFlags, [In] PAGESTATE Mask)
		{
			// PageFlags and Mask are handed to COM as-is; the page selection they describe is
			// applied there, as in CountByState, Indices, UniqueIDs and SelectPages.
			pInterface.RemovePages(PageFlags, Mask);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void RemoveAllPages()
		{
			pInterface.RemoveAllPages();
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void CopyAllPages([In] Document Document, [In] [Optional] object PageIndex)
		{
			pInterface.CopyAllPages(DocumentUnwrapper.ClassToInterface(Document), PageIndex);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void MoveAllPages([In] Document Document, [In] [Optional] object PageIndex)
		{
			pInterface.MoveAllPages(DocumentUnwrapper.ClassToInterface(Document), PageIndex);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void ItemByUniqueID([In] int ID, out Page Page)
		{
			Page = PageWrapper.InterfaceToClass(pInterface.ItemByUniqueID(ID));
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public int CountByState([In] PAGESTATE PageFlags, [In] PAGESTATE Mask)
		{
			int result = pInterface.CountByState(PageFlags, Mask);
			GC.KeepAlive(this);
			return result;
		}

		[SecuritySafeCritical]
		public int[] Indices([In] PAGESTATE PageFlags, [In] PAGESTATE Mask)
		{
			// The returned array comes straight from the COM call and is not copied here.
			int[] result = pInterface.Indices(PageFlags, Mask);
			GC.KeepAlive(this);
			return result;
		}

		[SecuritySafeCritical]
		public int[] UniqueIDs([In] PAGESTATE PageFlags, [In] PAGESTATE Mask)
		{
			int[] result = pInterface.UniqueIDs(PageFlags, Mask);
			GC.KeepAlive(this);
			return result;
		}

		[SecuritySafeCritical]
		public void SelectPages([In] PAGESTATE PageFlags, [In] PAGESTATE Mask)
		{
			pInterface.SelectPages(PageFlags, Mask);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void RemoveSelectedPages()
		{
			pInterface.RemoveSelectedPages();
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void CopySelectedPages([In] Document Document, [In] [Optional] object PageIndex)
		{
			pInterface.CopySelectedPages(DocumentUnwrapper.ClassToInterface(Document), PageIndex);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void MoveSelectedPages([In] Document Document, [In] [Optional] object PageIndex)
		{
			pInterface.MoveSelectedPages(DocumentUnwrapper.ClassToInterface(Document), PageIndex);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void Undo()
		{
			pInterface.Undo();
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void Redo()
		{
			pInterface.Redo();
			GC.KeepAlive(this);
		}

		public event PageStateChangedHandler OnPageStateChanged
		{
			[SecuritySafeCritical]
			add {
				// The delegate is combined before Advise runs. Every add, including the first,
				// raises the shared count once the sink is connected, and all nine other events do
				// the same.
				pPageStateChangedHandler = (PageStateChangedHandler)Delegate.Combine(pPageStateChangedHandler, value);
				// The same cookie and count are passed by reference from all ten events, so the
				// first subscription to any of them connects the sink for all of them.
				Advise(typeof(IPagesEvents), ref iCookieIPagesEvents, ref iCookieIPagesEventsRefCount, pIPagesEventsClass);
			}
			[SecuritySafeCritical]
			remove {
				// Removal runs Unadvise only when the delegate was subscribed, so an unmatched
				// remove leaves the shared count used by every event alone.
				PageStateChangedHandler previous = pPageStateChangedHandler;
				pPageStateChangedHandler = (PageStateChangedHandler)Delegate.Remove(pPageStateChangedHandler, value);
				if (!object.ReferenceEquals(previous, pPageStateChangedHandler)) {
					Unadvise(typeof(IPagesEvents), ref iCookieIPagesEvents, ref iCookieIPagesEventsRefCount);
				}
			}
		}

		public event ActivePageChangedHandler OnActivePageChanged
		{
			[SecuritySafeCritical]
			add {
				pActivePageChangedHandler = (ActivePageChangedHandler)Delegate.Combine(pActivePageChangedHandler, value);
				Advise(typeof(IPagesEvents), ref iCookieIPagesEvents, ref iCookieIPagesEventsRefCount, pIPagesEventsClass);
			}
			[SecuritySafeCritical]
			remove {
				// Comparing with the previous delegate tells whether Delegate.Remove actually
				// removed anything; the remaining remove accessors use the same check.
				ActivePageChangedHandler previous = pActivePageChangedHandler;
				pActivePageChangedHandler = (ActivePageChangedHandler)Delegate.Remove(pActivePageChangedHandler, value);
				if (!object.ReferenceEquals(previous, pActivePageChangedHandler)) {
					Unadvise(typeof(IPagesEvents), ref iCookieIPagesEvents, ref iCookieIPagesEventsRefCount);
				}
			}
		}

		public event StatisticsChangedHandler OnStatisticsChanged
		{
			[SecuritySafeCritical]
			add {
				pStatisticsChangedHandler = (StatisticsChangedHandler)Delegate.Combine(pStatisticsChangedHandler, value);
				Advise(typeof(IPagesEvents), ref iCookieIPagesEvents, ref iCookieIPagesEventsRefCount, pIPagesEventsClass);
			}
			[SecuritySafeCritical]
			remove {
				StatisticsChangedHandler previous = pStatisticsChangedHandler;
				pStatisticsChangedHandler = (StatisticsChangedHandler)Delegate.Remove(pStatisticsChangedHandler, value);
				if (!object.ReferenceEquals(previous, pStatisticsChangedHandler)) {
					Unadvise(typeof(IPagesEvents), ref iCookieIPagesEvents, ref iCookieIPagesEventsRefCount);
				}
			}
		}

		public event PageInsertedHandler OnPageInserted
		{
			[SecuritySafeCritical]
			add {
				pPageInsertedHandler = (PageInsertedHandler)Delegate.Combine(pPageInsertedHandler, value);
				Advise(typeof(IPagesEvents), ref iCookieIPagesEvents, ref iCookieIPagesEventsRefCount, pIPagesEventsClass);
			}
			[SecuritySafeCritical]
			remove {
				PageInsertedHandler previous = pPageInsertedHandler;
				pPageInsertedHandler = (PageInsertedHandler)Delegate.Remove(pPageInsertedHandler, value);
				if (!object.ReferenceEquals(previous, pPageInsertedHandler)) {
					Unadvise(typeof(IPagesEvents), ref iCookieIPagesEvents, ref iCookieIPagesEventsRefCount);
				}
			}
		}

		public event PageRemovedHandler OnPageRemoved
		{
			[SecuritySafeCritical]
			add {
				pPageRemovedHandler = (PageRemovedHandler)Delegate.Combine(pPageRemovedHandler, value);
				Advise(typeof(IPagesEvents), ref iCookieIPagesEvents, ref iCookieIPagesEventsRefCount, pIPagesEventsClass);
			}
			[SecuritySafeCritical]
			remove {
				PageRemovedHandler previous = pPageRemovedHandler;
				pPageRemovedHandler = (PageRemovedHandler)Delegate.Remove(pPageRemovedHandler, value);
				if (!object.ReferenceEquals(previous, pPageRemovedHandler)) {
					Unadvise(typeof(IPagesEvents), ref iCookieIPagesEvents, ref iCookieIPagesEventsRefCount);
				}
			}
		}

		public event PagesRemovedHandler OnPagesRemoved
		{
			[SecuritySafeCritical]
			add {
				pPagesRemovedHandler = (PagesRemovedHandler)Delegate.Combine(pPagesRemovedHandler, value);
				Advise(typeof(IPagesEvents), ref iCookieIPagesEvents, ref iCookieIPagesEventsRefCount, pIPagesEventsClass);
			}
			[SecuritySafeCritical]
			remove {
				PagesRemovedHandler previous = pPagesRemovedHandler;
				pPagesRemovedHandler = (PagesRemovedHandler)Delegate.Remove(pPagesRemovedHandler, value);
				if (!object.ReferenceEquals(previous, pPagesRemovedHandler)) {
					Unadvise(typeof(IPagesEvents), ref iCookieIPagesEvents, ref iCookieIPagesEventsRefCount);
				}
			}
		}

		public event PageMovedHandler OnPageMoved
		{
			[SecuritySafeCritical]
			add {
				pPageMovedHandler = (PageMovedHandler)Delegate.Combine(pPageMovedHandler, value);
				Advise(typeof(IPagesEvents), ref iCookieIPagesEvents, ref iCookieIPagesEventsRefCount, pIPagesEventsClass);
			}
			[SecuritySafeCritical]
			remove {
				PageMovedHandler previous = pPageMovedHandler;
				pPageMovedHandler = (PageMovedHandler)Delegate.Remove(pPageMovedHandler, value);
				if (!object.ReferenceEquals(previous, pPageMovedHandler)) {
					Unadvise(typeof(IPagesEvents), ref iCookieIPagesEvents, ref iCookieIPagesEventsRefCount);
				}
			}
		}

		public event PagesMovedHandler OnPagesMoved
		{
			[SecuritySafeCritical]
			add {
				pPagesMovedHandler = (PagesMovedHandler)Delegate.Combine(pPagesMovedHandler, value);
				Advise(typeof(IPagesEvents), ref iCookieIPagesEvents, ref iCookieIPagesEventsRefCount, pIPagesEventsClass);
			}
			[SecuritySafeCritical]
			remove {
				PagesMovedHandler previous = pPagesMovedHandler;
				pPagesMovedHandler = (PagesMovedHandler)Delegate.Remove(pPagesMovedHandler, value);
				if (!object.ReferenceEquals(previous, pPagesMovedHandler)) {
					Unadvise(typeof(IPagesEvents), ref iCookieIPagesEvents, ref iCookieIPagesEventsRefCount);
				}
			}
		}

		public event ImageChangedHandler OnImageChanged
		{
			[SecuritySafeCritical]
			add {
				pImageChangedHandler = (ImageChangedHandler)Delegate.Combine(pImageChangedHandler, value);
				Advise(typeof(IPagesEvents), ref iCookieIPagesEvents, ref iCookieIPagesEventsRefCount, pIPagesEventsClass);
			}
			[SecuritySafeCritical]
			remove {
				ImageChangedHandler previous = pImageChangedHandler;
				pImageChangedHandler = (ImageChangedHandler)Delegate.Remove(pImageChangedHandler, value);
				if (!object.ReferenceEquals(previous, pImageChangedHandler)) {
					Unadvise(typeof(IPagesEvents), ref iCookieIPagesEvents, ref iCookieIPagesEventsRefCount);
				}
			}
		}

		public event PagesReorderedHandler OnPagesReordered
		{
			[SecuritySafeCritical]
			add {
				pPagesReorderedHandler = (PagesReorderedHandler)Delegate.Combine(pPagesReorderedHandler, value);
				Advise(typeof(IPagesEvents), ref iCookieIPagesEvents, ref iCookieIPagesEventsRefCount, pIPagesEventsClass);
			}
			[SecuritySafeCritical]
			remove {
				PagesReorderedHandler previous = pPagesReorderedHandler;
				pPagesReorderedHandler = (PagesReorderedHandler)Delegate.Remove(pPagesReorderedHandler, value);
				if (!object.ReferenceEquals(previous, pPagesReorderedHandler)) {
					Unadvise(typeof(IPagesEvents), ref iCookieIPagesEvents, ref iCookieIPagesEventsRefCount);
				}
			}
		}

		[SecuritySafeCritical]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal void Advise(Type type, ref int iCookie, ref int iRefCount, object pEvents)
		{
			// Locks on this so that concurrent adds cannot both see a zero cookie and advise the
			// sink twice.
			Monitor.Enter(this);
			try {
				// On the first subscription, finds the connection point by the IPagesEvents GUID,
				// advises the sink, and releases the connection point right away; the cookie alone
				// is enough to unadvise later. For example, the first add sets the cookie and a
				// count of 1, and a second add to any event only raises the count to 2.
				if (iCookie == 0) {
					IConnectionPoint ppCP = null;
					Guid riid = type.GUID;
					((IConnectionPointContainer)pInterface).FindConnectionPoint(ref riid, out ppCP);
					ppCP.Advise(pEvents, out iCookie);
					if (Marshal.IsComObject(ppCP)) Marshal.ReleaseComObject(ppCP);
					// The count rises only if Advise returned a nonzero cookie, so a failed
					// connection leaves the count at zero and the next add tries again.
					if (iCookie != 0) {
						iRefCount++;
					}
				} else {
					iRefCount++;
				}
			} finally {
				Monitor.Exit(this);
			}
		}

		[SecuritySafeCritical]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal void Unadvise(Type type, ref int iCookie, ref int iRefCount)
		{
			// Uses the same lock as Advise, so a disconnect and a reconnect cannot interleave.
			Monitor.Enter(this);
			try {
				// The sink is unadvised only when the last subscriber across all ten events
				// leaves; every call decrements the shared count, and the remove accessors call
				// this only for a handler they actually removed.
				if (iCookie != 0 && iRefCount == 1) {
					IConnectionPoint ppCP = null;
					Guid riid = type.GUID;
					((IConnectionPointContainer)pInterface).FindConnectionPoint(ref riid, out ppCP);
					ppCP.Unadvise(iCookie);
					if (Marshal.IsComObject(ppCP)) Marshal.ReleaseComObject(ppCP);
					iCookie = 0;
				}
				// This runs on every call, including the disconnecting one. For example, with a
				// count of 2, one remove leaves 1 and the sink stays connected; the next remove
				// unadvises, clears the cookie, and leaves 0.
				iRefCount--;
			} finally {
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// The attribute lets the catch block in this method also receive corrupted-state
		/// exceptions under .NET Framework, so a failing COM object cannot stop disposal.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing) {
				if (iCookieIPagesEvents != 0) {
					try {
						// The count is forced to 1 so that Unadvise disconnects no matter how many
						// handlers are still subscribed, and it ends at 0. The handler fields
						// themselves are left as they are.
						iCookieIPagesEventsRefCount = 1;
						Unadvise(typeof(IPagesEvents), ref iCookieIPagesEvents, ref iCookieIPagesEventsRefCount);
					} catch (Exception) {
						// If unadvising throws, the cookie is cleared anyway so that no later call
						// tries to disconnect the same cookie again.
						iCookieIPagesEvents = 0;
					}
				}
				ReleaseInterface();
			} else {
				ReleaseInterfaceFromFinalizer();
			}
		}

		public void Dispose()
		{
			Dispose(disposing: true);
			// Stops the finalizer from running and repeating the release that has just been done.
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal class IPagesEventsClass : CEventClass, IPagesEvents
		{
			/// <summary>
			/// Back-reference that lets each Fire method read the handler field of the Pages that
			/// created this sink.
			/// </summary>
			public Pages pParent;

			[SecuritySafeCritical]
			public IPagesEventsClass(Pages pparent)
			{
				pParent = pparent;
			}

			[SecuritySafeCritical]
			public virtual void FirePageStateChanged(IPages Pages, int PageUniqueID, int PageIndex, PAGESTATE OldPageState, PAGESTATE NewPageState)
			{
				if (pParent.pPageStateChangedHandler != null) {
					Delegate[] invocationList = pParent.pPageStateChangedHandler.GetInvocationList();
					int index = 0;
					int lastIndex = invocationList.Length - 1;
					while (index <= lastIndex) {
						Delegate handler = invocationList[index];
						if (handler != null) {
							try {
								((PageStateChangedHandler)handler)(PagesWrapper.InterfaceToClass(AddRef(Pages) as IPages), PageUniqueID, PageIndex, OldPageState, NewPageState);
							} catch (Exception) {
							}
						}
						index++;
					}
				}
				// Release runs once per callback, whether or not any handler ran. This balances
				// the reference handed in by the caller, independent of the per-handler AddRef
				// calls above.
				Release(Pages);
				GC.KeepAlive(this);
			}

			[SecuritySafeCritical]
			public virtual void FireActivePageChanged(IPages Pages, int OldPageUniqueID, int NewPageUniqueID, int OldPageIndex, int NewPageIndex)
			{
				if (pParent.pActivePageChangedHandler != null) {
					Delegate[] invocationList = pParent.pActivePageChangedHandler.GetInvocationList();
					int index = 0;
					int lastIndex = invocationList.Length - 1;
					while (index <= lastIndex) {
						Delegate handler = invocationList[index];
						if (handler != null) {
							try {
								((ActivePageChangedHandler)handler)(PagesWrapper.InterfaceToClass(AddRef(Pages) as IPages), OldPageUniqueID, NewPageUniqueID, OldPageIndex, NewPageIndex);
							} catch (Exception) {
							}
						}
						index++;
					}
				}
				Release(Pages);
				GC.KeepAlive(this);
			}

			[SecuritySafeCritical]
			public virtual void FireStatisticsChanged(IPages Pages, int PageUniqueID, int PageIndex)
			{
				if (pParent.pStatisticsChangedHandler != null) {
					Delegate[] invocationList = pParent.pStatisticsChangedHandler.GetInvocationList();
					int index = 0;
					int lastIndex = invocationList.Length - 1;
					while (index <= lastIndex) {
						Delegate handler = invocationList[index];
						if (handler != null) {
							try {
								((StatisticsChangedHandler)handler)(PagesWrapper.InterfaceToClass(AddRef(Pages) as IPages), PageUniqueID, PageIndex);
							} catch (Exception) {
							}
						}
						index++;
					}
				}
				Release(Pages);
				GC.KeepAlive(this);
			}

			[SecuritySafeCritical]
			public virtual void FirePageInserted(IPages Pages, int PageUniqueID, int PageIndex)
			{
				if (pParent.pPageInsertedHandler != null) {
					Delegate[] invocationList = pParent.pPageInsertedHandler.GetInvocationList();
					int index = 0;
					int lastIndex = invocationList.Length - 1;
					while (index <= lastIndex) {
						Delegate handler = invocationList[index];
						if (handler != null) {
							try {
								((PageInsertedHandler)handler)(PagesWrapper.InterfaceToClass(AddRef(Pages) as IPages), PageUniqueID, PageIndex);
							} catch (Exception) {
							}
						}
						index++;
					}
				}
				Release(Pages);
				GC.KeepAlive(this);
			}

			[SecuritySafeCritical]
			public virtual void FirePageRemoved(IPages Pages, int PageUniqueID, int PageIndex)
			{
				if (pParent.pPageRemovedHandler != null) {
					Delegate[] invocationList = pParent.pPageRemovedHandler.GetInvocationList();
					int index = 0;
					int lastIndex = invocationList.Length - 1;
					while (index <= lastIndex) {
						Delegate handler = invocationList[index];
						if (handler != null) {
							try {
								((PageRemovedHandler)handler)(PagesWrapper.InterfaceToClass(AddRef(Pages) as IPages), PageUniqueID, PageIndex);
							} catch (Exception) {
							}
						}
						index++;
					}
				}
				Release(Pages);
				GC.KeepAlive(this);
			}

			[SecuritySafeCritical]
			public virtual void FirePagesRemoved(IPages Pages, int[] PageUniqueIDs, int[] PageIndices)
			{
				if (pParent.pPagesRemovedHandler != null) {
					Delegate[] invocationList = pParent.pPagesRemovedHandler.GetInvocationList();
					int index = 0;
					int lastIndex = invocationList.Length - 1;
					while (index <= lastIndex) {
						Delegate handler = invocationList[index];
						if (handler != null) {
							try {
								((PagesRemovedHandler)handler)(PagesWrapper.InterfaceToClass(AddRef(Pages) as IPages), PageUniqueIDs, PageIndices);
							} catch (Exception) {
							}
						}
						index++;
					}
				}
				Release(Pages);
				GC.KeepAlive(this);
			}

			[SecuritySafeCritical]
			public virtual void FirePageMoved(IPages Pages, int PageUniqueID, int OldPageIndex, int NewPageIndex)
			{
				if (pParent.pPageMovedHandler != null) {
					Delegate[] invocationList = pParent.pPageMovedHandler.GetInvocationList();
					int index = 0;
					int lastIndex = invocationList.Length - 1;
					while (index <= lastIndex) {
						Delegate handler = invocationList[index];
						if (handler != null) {
							try {
								((PageMovedHandler)handler)(PagesWrapper.InterfaceToClass(AddRef(Pages) as IPages), PageUniqueID, OldPageIndex, NewPageIndex);
							} catch (Exception) {
							}
						}
						index++;
					}
				}
				Release(Pages);
				GC.KeepAlive(this);
			}

			[SecuritySafeCritical]
			public virtual void FirePagesMoved(IPages Pages, int[] PageUniqueIDs, int[] OldPageIndices, int[] NewPageIndices)
			{
				if (pParent.pPagesMovedHandler != null) {
					Delegate[] invocationList = pParent.pPagesMovedHandler.GetInvocationList();
					int index = 0;
					int lastIndex = invocationList.Length - 1;
					while (index <= lastIndex) {
						Delegate handler = invocationList[index];
						if (handler != null) {
							try {
								((PagesMovedHandler)handler)(PagesWrapper.InterfaceToClass(AddRef(Pages) as IPages), PageUniqueIDs, OldPageIndices, NewPageIndices);
							} catch (Exception) {
							}
						}
						index++;
					}
				}
				Release(Pages);
				GC.KeepAlive(this);
			}

			[SecuritySafeCritical]
			public virtual void FireImageChanged(IPages Pages, int PageUniqueID, int PageIndex)
			{
				if (pParent.pImageChangedHandler != null) {
					Delegate[] invocationList = pParent.pImageChangedHandler.GetInvocationList();
					int index = 0;
					int lastIndex = invocationList.Length - 1;
					while (index <= lastIndex) {
						Delegate handler = invocationList[index];
						if (handler != null) {
							try {
								((ImageChangedHandler)handler)(PagesWrapper.InterfaceToClass(AddRef(Pages) as IPages), PageUniqueID, PageIndex);
							} catch (Exception) {
							}
						}
						index++;
					}
				}
				Release(Pages);
				GC.KeepAlive(this);
			}

			[SecuritySafeCritical]
			public virtual void FirePagesReordered(IPages Pages)
			{
				if (pParent.pPagesReorderedHandler != null) {
					Delegate[] invocationList = pParent.pPagesReorderedHandler.GetInvocationList();
					int index = 0;
					int lastIndex = invocationList.Length - 1;
					while (index <= lastIndex) {
						Delegate handler = invocationList[index];
						if (handler != null) {
							try {
								((PagesReorderedHandler)handler)(PagesWrapper.InterfaceToClass(AddRef(Pages) as IPages));
							} catch (Exception) {
							}
						}
						index++;
					}
				}
				Release(Pages);
				GC.KeepAlive(this);
			}
		}
	}
}
