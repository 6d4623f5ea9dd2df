/*
 * Wraps a COM collection of info tags held in pInterface and offers three ways in: enumeration,
 * lookup by position, and Count. Each goes to pInterface and then calls GC.KeepAlive(this);
 * GetItem turns the native item into a WFInfoTag through WFInfoTagConverter, while the native
 * enumerator is wrapped in WFInfoTagEnumerator. Dispose releases the native collection and nulls
 * the field.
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

namespace DormeTra.RendaVan
{
	public class WFInfoTags : RendaVanClass, IDisposable
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal IWFInfoTags pInterface;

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
		internal WFInfoTags(object p)
		{
			strStack = null;
			pInterface = (IWFInfoTags)p;
			CDebugObjects.Debug(this);
		}

		[SecuritySafeCritical]
		private void ReleaseOnDispose()
		{
			try
			{
				IWFInfoTags p = pInterface;
				if (p != null)
				{
					Marshal.ReleaseComObject(p);
				}
			}
#pragma warning disable RCS1075
			catch (Exception)
			{
			}
#pragma warning restore RCS1075
			// Cleared even if the release throws, so a repeated Dispose finds null and skips the
			// release.
			pInterface = null;
		}

		[SecuritySafeCritical]
		private void ReleaseOnFinalize()
		{
			if (strStack != null)
			{
				Debug.Write(strStack);
			}
			try
			{
				IWFInfoTags p = pInterface;
				if (p != null)
				{
					Marshal.ReleaseComObject(p);
				}
			}
#pragma warning disable RCS1075
			catch (Exception)
			{
			}
#pragma warning restore RCS1075
			pInterface = null;
		}

		[SecuritySafeCritical]
		public IEnumerator GetEnumerator()
		{
			// The class does not implement IEnumerable, but foreach still works on it because
			// foreach binds to a public GetEnumerator method by pattern.
			WFInfoTagEnumerator p = new WFInfoTagEnumerator(pInterface.GetEnumerator());
			GC.KeepAlive(this);
			return p;
		}

		[SecuritySafeCritical]
		public void GetItem(int Index, out WFInfoTag WFInfoTag)
		{
			// Index goes straight to the native indexer with no range check here, so the valid
			// bounds and the result for an out-of-range index are whatever the native collection
			// enforces.
			WFInfoTag = WFInfoTagConverter.InterfaceToClass(pInterface[Index]);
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

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				ReleaseOnDispose();
				return;
			}
			ReleaseOnFinalize();
		}

		public void Dispose()
		{
			Dispose(true);
			// Suppressing finalization after the release stops it from running twice.
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}
}
