/*
 * Wraps the COM collection of UI languages. Count, GetItem and GetEnumerator read through the
 * stored IUILanguages, turning entries into UILanguage wrappers via UILanguageMarshaler and
 * enumeration into a UILanguageEnumerator. GetEngine returns the COM Engine property as an Engine
 * wrapper. Dispose releases the COM reference and nulls the field.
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

	public class UILanguages : RendaVanClass, IDisposable
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal IUILanguages pInterface;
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
		/// Casting here fails at once with InvalidCastException if p is some other COM interface,
		/// rather than on first use.
		/// </summary>
		[SecuritySafeCritical]
		internal UILanguages(object p)
		{
			strStack = null;
			pInterface = (IUILanguages)p;
			CDebugObjects.Debug(this);
		}
		[SecuritySafeCritical]
		private void ClassDispose()
		{
			try
			{
				IUILanguages uiLanguages = this.pInterface;
				if (uiLanguages != null)
				{
					Marshal.ReleaseComObject(uiLanguages);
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
				IUILanguages uiLanguages = this.pInterface;
				if (uiLanguages != null)
				{
					Marshal.ReleaseComObject(uiLanguages);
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
			UILanguageEnumerator result = new UILanguageEnumerator(this.pInterface.GetEnumerator());
			GC.KeepAlive(this);
			return result;
		}
		/// <summary>
		/// For example, GetItem(0, out x) sends 0 to the COM indexer and wraps whatever interface
		/// it returns; a bad index is handled on the COM side, not checked here.
		/// </summary>
		[SecuritySafeCritical]
		public void GetItem(int Index, out UILanguage UILanguage)
		{
			UILanguage = UILanguageMarshaler.InterfaceToClass(this.pInterface[Index]);
			GC.KeepAlive(this);
		}
		public int Count
		{
			[SecuritySafeCritical]
			get
			{
				// Count is read from COM on every access rather than cached, so it reflects the
				// collection at the time of the call.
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
