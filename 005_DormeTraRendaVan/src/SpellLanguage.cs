/*
 * Wraps one COM spell-language object: the constructor casts and stores ISpellLanguage, ID and
 * GetEngine forward to it, and Dispose releases the reference.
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
	public class SpellLanguage : RendaVanClass, IDisposable
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal ISpellLanguage pInterface;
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
		/// A p of any other type throws InvalidCastException here. The constructor is internal, so
		/// outside code gets instances only through this assembly.
		/// </summary>
		[SecuritySafeCritical]
		internal SpellLanguage(object p)
		{
			strStack = null;
			pInterface = (ISpellLanguage)p;
			CDebugObjects.Debug(this);
		}
		[SecuritySafeCritical]
		private void ClassDispose()
		{
			try
			{
				ISpellLanguage spellLanguage = this.pInterface;
				if (spellLanguage != null)
				{
					Marshal.ReleaseComObject(spellLanguage);
				}
			}
			catch (Exception)
			{
			}
			this.pInterface = null;
		}
		/// <summary>
		/// Reached only through Dispose(false). It writes strStack, if set, then does the same
		/// swallowed-error release and nulling as ClassDispose.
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
				ISpellLanguage spellLanguage = this.pInterface;
				if (spellLanguage != null)
				{
					Marshal.ReleaseComObject(spellLanguage);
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
		/// <summary>
		/// The out parameter receives the result of EngineWrapper.InterfaceToClass on the COM
		/// Engine property; GC.KeepAlive keeps this wrapper alive until that call is done.
		/// </summary>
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
