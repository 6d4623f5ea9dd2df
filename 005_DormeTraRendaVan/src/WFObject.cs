/*
 * Wraps one COM workflow object held in pInterface, exposing its name, unique ID, hidden flag,
 * parameter array and class ID, plus a string-keyed indexer that reads and writes values on the
 * native object. Each accessor forwards to pInterface and then calls GC.KeepAlive(this) so the
 * wrapper outlives the native call. Equality and hashing use UniqueID only. Dispose releases the
 * native reference and nulls the field.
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
	public class WFObject : RendaVanClass, IDisposable
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal IWFObject pInterface;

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
		internal WFObject(object p)
		{
			strStack = null;
			// The cast throws InvalidCastException if p does not implement IWFObject.
			pInterface = (IWFObject)p;
			CDebugObjects.Debug(this);
		}

		[SecuritySafeCritical]
		private void ReleaseOnDispose()
		{
			try
			{
				IWFObject p = pInterface;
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
				IWFObject p = pInterface;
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

		public string Name
		{
			[SecuritySafeCritical]
			get
			{
				string p = pInterface.Name;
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
			WFObject wFObject = obj as WFObject;
			if (wFObject == null)
			{
				return false;
			}
			// Only the IDs are compared, each read through its own native interface; a null
			// argument or one that is not a WFObject was already rejected above.
			return wFObject.UniqueID == UniqueID;
		}

		[SecuritySafeCritical]
		public override int GetHashCode()
		{
			// Matches Equals: two objects with UniqueID 12 are equal and both hash to 12.
			return UniqueID;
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
		}

		public WFPARAMETER[] Parameters
		{
			[SecuritySafeCritical]
			get
			{
				// Each read makes a new native call and returns whatever array that call gives
				// back.
				WFPARAMETER[] p = pInterface.Parameters;
				GC.KeepAlive(this);
				return p;
			}
		}

		public object this[string Name]
		{
			[SecuritySafeCritical]
			get
			{
				// The name is passed through unchanged, so the result for an unknown name is left
				// to the native indexer.
				object p = pInterface[Name];
				GC.KeepAlive(this);
				return p;
			}
			[SecuritySafeCritical]
			set
			{
				// Writes go straight to the native object; this wrapper keeps no cached copy of
				// the value.
				pInterface[Name] = value;
				GC.KeepAlive(this);
			}
		}

		public string ClassID
		{
			[SecuritySafeCritical]
			get
			{
				string p = pInterface.ClassID;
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
