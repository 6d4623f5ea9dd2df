/*
 * Wraps a COM collection of vertical dictionaries and adds collection-wide switches: EnableAll and
 * DisableAll forward to COM. Count, GetItem and GetEnumerator read entries and wrap them as
 * VerticalDictionary objects or a VerticalDictionaryEnumerator. GetEngine and GetDocument return
 * the related engine and document as managed wrappers. Each member ends with GC.KeepAlive(this),
 * and Dispose releases the COM reference and leaves pInterface null.
 */
#define DEBUG
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;
namespace DormeTra.RendaVan
{

	public class VerticalDictionaries : RendaVanClass, IDisposable
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal IVerticalDictionaries pInterface;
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
		[SecuritySafeCritical]
		internal VerticalDictionaries(object p)
		{
			strStack = null;
			pInterface = (IVerticalDictionaries)p;
			CDebugObjects.Debug(this);
		}
		[SecuritySafeCritical]
		private void ClassDispose()
		{
			try
			{
				IVerticalDictionaries verticalDictionaries = this.pInterface;
				if (verticalDictionaries != null)
				{
					Marshal.ReleaseComObject(verticalDictionaries);
				}
			}
			catch (Exception)
			{
			}
			this.pInterface = null;
		}
		[SecuritySafeCritical]
		private void ClassUnexpectedDispose()
		{
			if (this.strStack != null)
			{
				Debug.Write(this.strStack);
			}
			try
			{
				IVerticalDictionaries verticalDictionaries = this.pInterface;
				if (verticalDictionaries != null)
				{
					Marshal.ReleaseComObject(verticalDictionaries);
				}
			}
			catch (Exception)
			{
			}
			this.pInterface = null;
		}
		[SecuritySafeCritical]
		public IEnumerator GetEnumerator()
		{
			VerticalDictionaryEnumerator result = new VerticalDictionaryEnumerator(this.pInterface.GetEnumerator());
			GC.KeepAlive(this);
			return result;
		}
		/// <summary>
		/// Unlike the other collections, Index is an object passed as is to the COM indexer, so the
		/// key types it accepts are decided there; no check happens here.
		/// </summary>
		[SecuritySafeCritical]
		public void GetItem(object Index, out VerticalDictionary VerticalDictionary)
		{
			VerticalDictionary = VerticalDictionaryMarshaler.InterfaceToClass(this.pInterface[Index]);
			GC.KeepAlive(this);
		}
		public int Count
		{
			[SecuritySafeCritical]
			get
			{
				int count = this.pInterface.Count;
				GC.KeepAlive(this);
				return count;
			}
		}
		[SecuritySafeCritical]
		public void GetEngine(out Engine Engine)
		{
			Engine = EngineWrapper.InterfaceToClass(this.pInterface.Engine);
			GC.KeepAlive(this);
		}
		[SecuritySafeCritical]
		public void GetDocument(out Document Document)
		{
			Document = DocumentWrapper.InterfaceToClass(this.pInterface.Document);
			GC.KeepAlive(this);
		}
		/// <summary>
		/// Forwards to COM in a single call with no per-item loop here. VerticalDictionary.Enabled
		/// reads from COM on each access rather than caching, so existing wrappers show whatever
		/// state COM now reports.
		/// </summary>
		[SecuritySafeCritical]
		public void EnableAll()
		{
			this.pInterface.EnableAll();
			GC.KeepAlive(this);
		}
		[SecuritySafeCritical]
		public void DisableAll()
		{
			this.pInterface.DisableAll();
			GC.KeepAlive(this);
		}
		/// <summary>
		/// Dispose(true) takes the explicit path; Dispose(false) also writes any recorded strStack
		/// first. Both release the COM reference at most once, because pInterface is null after the
		/// first.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				this.ClassDispose();
				return;
			}
			this.ClassUnexpectedDispose();
		}
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}
}
