/*
 * Wraps a COM collection of workflow objects held in pInterface, offering enumeration, lookup by
 * position or by integer ID, and Count. Each call goes to pInterface and then calls
 * GC.KeepAlive(this); items fetched by index or ID become WFObject wrappers through
 * WFObjectConverter, and the native enumerator is wrapped in WFObjectEnumerator. Dispose releases
 * the native collection and nulls the field.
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
	public class WFObjects : RendaVanClass, IDisposable
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal IWFObjects pInterface;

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
		internal WFObjects(object p)
		{
			strStack = null;
			pInterface = (IWFObjects)p;
			CDebugObjects.Debug(this);
		}

		[SecuritySafeCritical]
		private void ReleaseOnDispose()
		{
			try
			{
				IWFObjects p = pInterface;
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
				IWFObjects p = pInterface;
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
			// foreach binds to this public method by pattern even though the class does not
			// implement IEnumerable.
			WFObjectEnumerator p = new WFObjectEnumerator(pInterface.GetEnumerator());
			GC.KeepAlive(this);
			return p;
		}

		[SecuritySafeCritical]
		public void GetItem(int Index, out WFObject WFObject)
		{
			// Index is handed to the native indexer unchecked, so its valid range is set by the
			// native collection.
			WFObject = WFObjectConverter.InterfaceToClass(pInterface[Index]);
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
		public void ItemByUniqueID([In] int ID, out WFObject WFObject)
		{
			// Looks an object up by an integer ID instead of by position; the native result is
			// converted through WFObjectConverter the same way GetItem converts its result.
			WFObject = WFObjectConverter.InterfaceToClass(pInterface.ItemByUniqueID(ID));
			GC.KeepAlive(this);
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
