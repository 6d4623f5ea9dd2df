/*
 * Wraps a native interface pointer as SearchText and calls four of its functions through delegates
 * read from the interface's function table. The constructor fills these delegates once. Each
 * public method then passes pInterface as the first argument and turns a failing HRESULT into a
 * .NET exception.
 */
using System;
using System.Security;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Diagnostics;

using DormeTra;
using DormeTra.RendaVan;

namespace DormeTra.RendaVan
{
	#region ISearchText_Public class

	public class SearchText : CoClass
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal NextDelegate pNext;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal ProcessDelegate pProcess;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal RedactDelegate pRedact;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal TextDelegate pText;

		[SecuritySafeCritical]
		internal SearchText(IntPtr ptrinterface, bool addref) 
		{
			this.pInterface = ptrinterface;

			// vtable already exists here because field initializers run before the constructor
			// body; each ReadFunction advances ptr, so the call order must match the native table:
			// Next, Process, Redact, Text.
			var ptr = this.vtable.Initialize(this.pInterface, false);
			this.pNext = this.vtable.ReadFunction<NextDelegate>(ref ptr);
			this.pProcess = this.vtable.ReadFunction<ProcessDelegate>(ref ptr);
			this.pRedact = this.vtable.ReadFunction<RedactDelegate>(ref ptr);
			this.pText = this.vtable.ReadFunction<TextDelegate>(ref ptr);
			// When addref is false the constructor takes no reference of its own.
			if (addref)
				vtable.pAddRef(this.pInterface);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal VTable vtable = new VTable();

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal override VTable VTable
		{
			get
			{
				return vtable;
			}
		}

		[SecuritySafeCritical]
		public void Next()
		{
			Marshal.ThrowExceptionForHR(pNext(pInterface));
		}

		[SecuritySafeCritical]
		public void Process(
			FindTextAction Action,
			Boolean Set)
		{
			// The bool goes native as -1 for true and 0 for false, the VARIANT_BOOL convention.
			Marshal.ThrowExceptionForHR(pProcess(
				pInterface, 
				Action, 
				Set ? (short)-1 : (short)0));
		}

		[SecuritySafeCritical]
		public void Redact()
		{
			Marshal.ThrowExceptionForHR(pRedact(pInterface));
		}

		[SecuritySafeCritical]
		public String Text(
			out FINDTEXTCONTEXT Context)
		{
			String Text;
			// If the HRESULT signals failure, an exception is thrown and Text is never returned.
			Marshal.ThrowExceptionForHR(pText(
				pInterface, 
				out Context,
				out Text));
			return Text;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int NextDelegate(
			[In] IntPtr pInterface);

		[EditorBrowsable(EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int ProcessDelegate(
			[In] IntPtr pInterface,
			[In] FindTextAction Action,
			[In] short Set);

		[EditorBrowsable(EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int RedactDelegate(
			[In] IntPtr pInterface);

		/// <summary>
		/// The Text string is converted by the NativeBstrMarshaler custom marshaler named in the
		/// attribute.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[SuppressUnmanagedCodeSecurity]
		internal delegate int TextDelegate(
			[In] IntPtr pInterface,
			out FINDTEXTCONTEXT Context,
			[MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.NET.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] out String Text);
	}

	#endregion
}
