/*
 * Wraps a COM collection of workflow steps held in pInterface, offering enumeration, lookup by
 * position, and Count. Each call goes to pInterface and then calls GC.KeepAlive(this); GetItem
 * converts the native item through WFStepConverter, and the native enumerator is wrapped in
 * WFStepEnumerator. Dispose releases the native collection and nulls the field, so the collection
 * must not be used afterwards.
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
	public class WFSteps : RendaVanClass, IDisposable
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal IWFSteps pInterface;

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
		internal WFSteps(object p)
		{
			strStack = null;
			pInterface = (IWFSteps)p;
			CDebugObjects.Debug(this);
		}

		[SecuritySafeCritical]
		private void ReleaseOnDispose()
		{
			try
			{
				IWFSteps p = pInterface;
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
				IWFSteps p = pInterface;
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
			WFStepEnumerator p = new WFStepEnumerator(pInterface.GetEnumerator());
			GC.KeepAlive(this);
			return p;
		}

		[SecuritySafeCritical]
		public void GetItem(int Index, out WFStep WFStep)
		{
			// Index is handed to the native indexer unchecked, so its valid range and out-of-range
			// behavior are set by the native collection.
			WFStep = WFStepConverter.InterfaceToClass(pInterface[Index]);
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
