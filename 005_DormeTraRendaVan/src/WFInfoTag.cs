/*
 * Wraps a single COM info tag held in pInterface, exposing its text, token, code, severity and
 * unique ID as read-only properties, and handing back its related WFObject and WFStep through the
 * converter classes. Each accessor forwards to pInterface and then calls GC.KeepAlive(this) so the
 * wrapper outlives the native call. Equality and hashing rest on UniqueID alone. Dispose releases
 * the native reference and nulls the field.
 */
using System;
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
	public class WFInfoTag : RendaVanClass, IDisposable
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal IWFInfoTag pInterface;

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
		internal WFInfoTag(object p)
		{
			strStack = null;
			// The cast throws InvalidCastException if p does not implement IWFInfoTag.
			pInterface = (IWFInfoTag)p;
			CDebugObjects.Debug(this);
		}

		[SecuritySafeCritical]
		private void ReleaseOnDispose()
		{
			try
			{
				IWFInfoTag p = pInterface;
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
			// Cleared even when the release throws, so a second Dispose finds null and does
			// nothing.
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
				IWFInfoTag p = pInterface;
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

		public string InfoText
		{
			[SecuritySafeCritical]
			get
			{
				string p = pInterface.InfoText;
				GC.KeepAlive(this);
				return p;
			}
		}

		public string InfoToken
		{
			[SecuritySafeCritical]
			get
			{
				string p = pInterface.InfoToken;
				GC.KeepAlive(this);
				return p;
			}
		}

		public int Code
		{
			[SecuritySafeCritical]
			get
			{
				int p = pInterface.Code;
				GC.KeepAlive(this);
				return p;
			}
		}

		public WFSEVERITY Severity
		{
			[SecuritySafeCritical]
			get
			{
				WFSEVERITY p = pInterface.Severity;
				GC.KeepAlive(this);
				return p;
			}
		}

		public int UniqueID
		{
			[SecuritySafeCritical]
			get
			{
				int p = pInterface.UniqueID;
				GC.KeepAlive(this);
				return p;
			}
		}

		[SecuritySafeCritical]
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object obj)
		{
			// A null argument or one that is not a WFInfoTag yields false.
			WFInfoTag wFInfoTag = obj as WFInfoTag;
			if (wFInfoTag == null)
			{
				return false;
			}
			// Both IDs are read through the native interface, so two distinct wrappers around tags
			// with UniqueID 7 compare equal.
			return wFInfoTag.UniqueID == UniqueID;
		}

		[SecuritySafeCritical]
		public override int GetHashCode()
		{
			// Returning the ID keeps hashing consistent with Equals: the two tags with UniqueID 7
			// above both hash to 7.
			return UniqueID;
		}

		[SecuritySafeCritical]
		public void GetWFObject(out WFObject WFObject)
		{
			// The native WFObject is converted through WFObjectConverter and the result is
			// returned through the out parameter; GetWFStep does the same with WFStepConverter.
			WFObject = WFObjectConverter.InterfaceToClass(pInterface.WFObject);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void GetWFStep(out WFStep WFStep)
		{
			WFStep = WFStepConverter.InterfaceToClass(pInterface.WFStep);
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
			// Stops a later finalizer pass from releasing again once Dispose has run.
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}
}
