/*
 * Wraps one COM module-information object behind a managed class. The constructor casts and stores
 * the interface, every getter forwards to it and then calls GC.KeepAlive, and Dispose releases the
 * COM reference and nulls the field. Once disposed, any getter or GetEngine throws
 * NullReferenceException because pInterface is null.
 */
#define DEBUG
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;
namespace DormeTra.RendaVan
{

	public class ModuleInfo : RendaVanClass, IDisposable
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal IModuleInfo pInterface;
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
		/// Throws InvalidCastException if p does not implement IModuleInfo. strStack starts null,
		/// so ClassUnexpectedDispose writes nothing unless it is set elsewhere.
		/// </summary>
		[SecuritySafeCritical]
		internal ModuleInfo(object p)
		{
			strStack = null;
			pInterface = (IModuleInfo)p;
			CDebugObjects.Debug(this);
		}
		/// <summary>
		/// Release errors are swallowed and the field is nulled regardless, so a second Dispose
		/// finds null and skips the release.
		/// </summary>
		[SecuritySafeCritical]
		private void ClassDispose()
		{
			try
			{
				IModuleInfo moduleInfo = this.pInterface;
				if (moduleInfo != null)
				{
					Marshal.ReleaseComObject(moduleInfo);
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
				IModuleInfo moduleInfo = this.pInterface;
				if (moduleInfo != null)
				{
					Marshal.ReleaseComObject(moduleInfo);
				}
			}
			catch (Exception)
			{
			}
			this.pInterface = null;
		}
		public KRECMODULES ID
		{
			[SecuritySafeCritical]
			get
			{
				KRECMODULES id = this.pInterface.ID;
				// Keeps the wrapper reachable until the COM call above has returned, so the
				// collector cannot treat it as unreachable while the call runs; every forwarded
				// member follows the same pattern.
				GC.KeepAlive(this);
				return id;
			}
		}
		public MODULESTATUS InitCode
		{
			[SecuritySafeCritical]
			get
			{
				MODULESTATUS initCode = this.pInterface.InitCode;
				GC.KeepAlive(this);
				return initCode;
			}
		}
		public int Version
		{
			[SecuritySafeCritical]
			get
			{
				int version = this.pInterface.Version;
				GC.KeepAlive(this);
				return version;
			}
		}
		[SecuritySafeCritical]
		public void GetEngine(out Engine Engine)
		{
			Engine = EngineWrapper.InterfaceToClass(this.pInterface.Engine);
			GC.KeepAlive(this);
		}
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
