/*
 * Wraps one COM workflow step held in pInterface, exposing its name, unique ID, image stream,
 * execution state, parameter array and class ID, plus a string-keyed indexer for reading and
 * writing values on the native step. Each accessor forwards to pInterface and then calls
 * GC.KeepAlive(this) so the wrapper outlives the native call. Equality and hashing use UniqueID
 * only. Dispose releases the native reference and nulls the field.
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
	public class WFStep : RendaVanClass, IDisposable
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal IWFStep pInterface;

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
		internal WFStep(object p)
		{
			strStack = null;
			// The cast throws InvalidCastException if p does not implement IWFStep.
			pInterface = (IWFStep)p;
			CDebugObjects.Debug(this);
		}

		[SecuritySafeCritical]
		private void ReleaseOnDispose()
		{
			try
			{
				IWFStep p = pInterface;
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
				IWFStep p = pInterface;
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
			WFStep wFStep = obj as WFStep;
			if (wFStep == null)
			{
				return false;
			}
			// A null argument or a non-WFStep was rejected above; otherwise, two wrappers whose
			// steps both report UniqueID 3 compare equal.
			return wFStep.UniqueID == UniqueID;
		}

		[SecuritySafeCritical]
		public override int GetHashCode()
		{
			// Consistent with Equals: the steps with UniqueID 3 above both hash to 3.
			return UniqueID;
		}


		public IStream Image
		{
			[SecuritySafeCritical]
			get
			{
				// The stream is returned as the native property gives it, without a wrapper, so
				// this class's Dispose does not release it.
				IStream p = pInterface.Image;
				GC.KeepAlive(this);
				return p;
			}
		}

		public WFEXEC_STATE State
		{
			[SecuritySafeCritical]
			get
			{
				WFEXEC_STATE p = pInterface.State;
				GC.KeepAlive(this);
				return p;
			}
		}

		public WFPARAMETER[] Parameters
		{
			[SecuritySafeCritical]
			get
			{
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
				// The value is written straight to the native step; nothing is cached on the
				// wrapper.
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
