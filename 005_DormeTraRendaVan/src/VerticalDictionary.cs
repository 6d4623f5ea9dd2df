/*
 * Wraps one COM vertical dictionary. Language, Name, NameID and Enabled read through the stored
 * IVerticalDictionary, Enabled can also be set, and GetEngine and GetDocument return related
 * objects as managed wrappers. Every member calls GC.KeepAlive(this) after its COM call. Dispose
 * releases the COM reference and nulls the field, after which members throw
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
	public class VerticalDictionary : RendaVanClass, IDisposable
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal IVerticalDictionary pInterface;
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
		internal VerticalDictionary(object p)
		{
			// strStack is cleared here; ClassUnexpectedDispose writes it only if something later
			// sets it.
			strStack = null;
			pInterface = (IVerticalDictionary)p;
			CDebugObjects.Debug(this);
		}
		[SecuritySafeCritical]
		private void ClassDispose()
		{
			try
			{
				IVerticalDictionary verticalDictionary = this.pInterface;
				if (verticalDictionary != null)
				{
					Marshal.ReleaseComObject(verticalDictionary);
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
				IVerticalDictionary verticalDictionary = this.pInterface;
				if (verticalDictionary != null)
				{
					Marshal.ReleaseComObject(verticalDictionary);
				}
			}
			catch (Exception)
			{
			}
			this.pInterface = null;
		}
		public LANGUAGES Language
		{
			[SecuritySafeCritical]
			get
			{
				LANGUAGES language = this.pInterface.Language;
				GC.KeepAlive(this);
				return language;
			}
		}
		public string Name
		{
			[SecuritySafeCritical]
			get
			{
				string name = this.pInterface.Name;
				GC.KeepAlive(this);
				return name;
			}
		}
		/// <summary>
		/// Not cached: each get reads the COM property and each set writes straight through, so the
		/// value matches the COM object at the time of the call.
		/// </summary>
		public bool Enabled
		{
			[SecuritySafeCritical]
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool enabled = this.pInterface.Enabled;
				GC.KeepAlive(this);
				return enabled;
			}
			[SecuritySafeCritical]
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				this.pInterface.Enabled = value;
				GC.KeepAlive(this);
			}
		}
		[SecuritySafeCritical]
		public void GetEngine(out Engine Engine)
		{
			Engine = EngineWrapper.InterfaceToClass(this.pInterface.Engine);
			GC.KeepAlive(this);
		}
		/// <summary>
		/// Converts the COM Document property through DocumentWrapper.InterfaceToClass into the out
		/// parameter. Like every member, it throws NullReferenceException once Dispose has run.
		/// </summary>
		[SecuritySafeCritical]
		public void GetDocument(out Document Document)
		{
			Document = DocumentWrapper.InterfaceToClass(this.pInterface.Document);
			GC.KeepAlive(this);
		}
		public int NameID
		{
			[SecuritySafeCritical]
			get
			{
				int nameID = this.pInterface.NameID;
				GC.KeepAlive(this);
				return nameID;
			}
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
		/// Calling this twice releases only once: the second call finds pInterface null and skips
		/// ReleaseComObject.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}
}
