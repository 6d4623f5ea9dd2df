/*
 * Wraps the COM collection of spell languages and hands out managed views of it. GetEnumerator
 * wraps the COM enumerator in SpellLanguageEnumerator, GetItem turns one indexed entry into a
 * SpellLanguage through SpellLanguageMarshaler, and Count reads the size directly. All members go
 * through the single pInterface field, which Dispose releases and sets to null.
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

	public class SpellLanguages : RendaVanClass, IDisposable
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal ISpellLanguages pInterface;
		/// <summary>
		/// Exposes the raw COM interface to other code in the assembly; after Dispose it returns
		/// null.
		/// </summary>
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
		internal SpellLanguages(object p)
		{
			strStack = null;
			pInterface = (ISpellLanguages)p;
			CDebugObjects.Debug(this);
		}
		[SecuritySafeCritical]
		private void ClassDispose()
		{
			try
			{
				ISpellLanguages spellLanguages = this.pInterface;
				if (spellLanguages != null)
				{
					Marshal.ReleaseComObject(spellLanguages);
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
				ISpellLanguages spellLanguages = this.pInterface;
				if (spellLanguages != null)
				{
					Marshal.ReleaseComObject(spellLanguages);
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
			// A public GetEnumerator returning IEnumerator lets foreach work on this class by
			// pattern, even though it does not implement IEnumerable.
			SpellLanguageEnumerator result = new SpellLanguageEnumerator(this.pInterface.GetEnumerator());
			GC.KeepAlive(this);
			return result;
		}
		[SecuritySafeCritical]
		public void GetItem(int Index, out SpellLanguage SpellLanguage)
		{
			SpellLanguage = SpellLanguageMarshaler.InterfaceToClass(this.pInterface[Index]);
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
		/// <summary>
		/// Dispose(true) releases the COM reference first. SuppressFinalize then skips finalization
		/// for this object, since the release has already happened.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}
}
