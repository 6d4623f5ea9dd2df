/*
 * Wraps a COM collection of module-information objects. Count, GetItem and GetEnumerator forward
 * to the stored IModuleInfos and turn results into managed wrappers: ModuleInfoEnumerator for
 * enumeration and ModuleInfoMarshaler for single items. Each call ends with GC.KeepAlive(this) so
 * the wrapper outlives the COM call. Dispose releases the COM reference and nulls the field, after
 * which all members throw NullReferenceException.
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

	public class ModuleInfos : RendaVanClass, IDisposable
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal IModuleInfos pInterface;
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
		internal ModuleInfos(object p)
		{
			strStack = null;
			pInterface = (IModuleInfos)p;
			CDebugObjects.Debug(this);
		}
		[SecuritySafeCritical]
		private void ClassDispose()
		{
			try
			{
				IModuleInfos moduleInfos = this.pInterface;
				if (moduleInfos != null)
				{
					Marshal.ReleaseComObject(moduleInfos);
				}
			}
			catch (Exception)
			{
			}
			this.pInterface = null;
		}
		/// <summary>
		/// Runs for Dispose(false). The #define DEBUG at the top keeps the Debug.Write call
		/// compiled in, so a set strStack reaches debug listeners before the release.
		/// </summary>
		[SecuritySafeCritical]
		private void ClassUnexpectedDispose()
		{
			if (this.strStack != null)
			{
				Debug.Write(this.strStack);
			}
			try
			{
				IModuleInfos moduleInfos = this.pInterface;
				if (moduleInfos != null)
				{
					Marshal.ReleaseComObject(moduleInfos);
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
			ModuleInfoEnumerator result = new ModuleInfoEnumerator(this.pInterface.GetEnumerator());
			GC.KeepAlive(this);
			return result;
		}
		/// <summary>
		/// Index goes unchanged to the COM indexer, so range checks and whether counting starts at
		/// zero are decided there, not here.
		/// </summary>
		[SecuritySafeCritical]
		public void GetItem(int Index, out ModuleInfo ModuleInfo)
		{
			ModuleInfo = ModuleInfoMarshaler.InterfaceToClass(this.pInterface[Index]);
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
