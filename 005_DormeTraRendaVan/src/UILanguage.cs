/*
 * Wraps one COM user-interface language object and forwards ID, Name, Name_639_2B and GetEngine to
 * the stored IUILanguage. GC.KeepAlive follows each call so the wrapper stays reachable during it.
 * Dispose releases the COM reference once and leaves pInterface null, so later member calls throw
 * NullReferenceException.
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
	public class UILanguage : RendaVanClass, IDisposable
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal IUILanguage pInterface;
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
		internal UILanguage(object p)
		{
			strStack = null;
			pInterface = (IUILanguage)p;
			CDebugObjects.Debug(this);
		}
		/// <summary>
		/// The try block covers only the release. pInterface is set to null even when
		/// ReleaseComObject throws, so the wrapper does not keep a reference after disposal.
		/// </summary>
		[SecuritySafeCritical]
		private void ClassDispose()
		{
			try
			{
				IUILanguage uiLanguage = this.pInterface;
				if (uiLanguage != null)
				{
					Marshal.ReleaseComObject(uiLanguage);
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
				IUILanguage uiLanguage = this.pInterface;
				if (uiLanguage != null)
				{
					Marshal.ReleaseComObject(uiLanguage);
				}
			}
			catch (Exception)
			{
			}
			this.pInterface = null;
		}
		public LANGUAGES ID
		{
			[SecuritySafeCritical]
			get
			{
				LANGUAGES id = this.pInterface.ID;
				GC.KeepAlive(this);
				return id;
			}
		}
		public string Name
		{
			[SecuritySafeCritical]
			get
			{
				// The string comes back as COM returns it; no null or empty check is made here.
				string name = this.pInterface.Name;
				GC.KeepAlive(this);
				return name;
			}
		}
		[SecuritySafeCritical]
		public void GetEngine(out Engine Engine)
		{
			Engine = EngineWrapper.InterfaceToClass(this.pInterface.Engine);
			GC.KeepAlive(this);
		}
		/// <summary>
		/// Read like Name, but from its own COM property; the value is passed back unchanged.
		/// </summary>
		public string Name_639_2B
		{
			[SecuritySafeCritical]
			get
			{
				string name_639_2B = this.pInterface.Name_639_2B;
				GC.KeepAlive(this);
				return name_639_2B;
			}
		}
		/// <summary>
		/// disposing true means an explicit Dispose call and takes ClassDispose. False takes
		/// ClassUnexpectedDispose, which also writes strStack.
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
