/*
 * Wraps a native job item reached through a raw interface pointer and re-raises its native
 * callbacks as .NET events. The constructor reads the item's function table into NativeJobitem,
 * then finds the item's event connection point and registers a NativeJobitemEvents sink, keeping
 * the returned cookie. Native calls on that sink are forwarded to the DelegateJobItem's public
 * events. Its public methods call straight through the stored function pointers and do nothing
 * once Dispose has cleared nativejobitem. Dispose uses the cookie to detach the sink before
 * releasing the interface pointer.
 */
using DormeTra.RendaVan.NativeMarshalers;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using System.Xml.Linq;

namespace DormeTra.RendaVan
{
	/// <summary>
	/// Holds one reference to the native interface, taken over from the constructor's argument and
	/// released in Dispose. Every call is guarded by nativejobitem being non-null, so a disposed or
	/// zero-pointer instance quietly ignores calls.
	/// </summary>
	public class DelegateJobItem : IDisposable
	{
		[SecuritySafeCritical]
		public delegate void DecryptTextDelegate(string Text, out string Result);

		[SecuritySafeCritical]
		public delegate void DoneDelegate();

		[SecuritySafeCritical]
		public delegate void NeedDelegateDelegate(string JobItemCLSID, out DelegateJobItem JobItem);

		[SecuritySafeCritical]
		public delegate void NeedParentDelegate(string JobItemID, out string ParentJobItemID);

		[SecuritySafeCritical]
		public delegate void NeedProfileDelegate(out string Profile);

		[SecuritySafeCritical]
		public delegate void NeedResultDelegate(string JobItemID, out string Result);

		[SecuritySafeCritical]
		public delegate void NewObjectDelegate();

		[SecuritySafeCritical]
		public delegate void ProgressDelegate();

		/// <summary>
		/// Native-callable event sink that holds the owning DelegateJobItem and forwards each
		/// native callback to the matching event on it.
		/// </summary>
		internal class NativeJobitemEvents : NativeInterface<DelegateJobItem>
		{
			/// <summary>
			/// The field order is the native table layout: three IUnknown slots followed by the
			/// seven callbacks in the order the native side calls them. Reordering or inserting
			/// fields shifts every slot after it.
			/// </summary>
			private struct VTABLE : IVTable
			{
				public IntPtr pQueryInterface;

				public IntPtr pAddRef;

				public IntPtr pRelease;

				public IntPtr pDone;

				public IntPtr pNewObject;

				public IntPtr pProgress;

				public IntPtr pNeedResult;

				public IntPtr pNeedParent;

				public IntPtr pNeedDelegate;

				public IntPtr pDecryptText;

				public IntPtr pNeedProfile;

				public void SetQueryInterface(IntPtr ptr)
				{
					pQueryInterface = ptr;
				}

				public void SetAddRef(IntPtr ptr)
				{
					pAddRef = ptr;
				}

				public void SetRelease(IntPtr ptr)
				{
					pRelease = ptr;
				}

				/// <summary>
				/// These four setters store nothing because the table has no dispatch slots; only
				/// the three IUnknown pointers and the callbacks are kept.
				/// </summary>
				public void SetGetTypeInfoCount(IntPtr ptr)
				{
				}

				public void SetGetTypeInfo(IntPtr ptr)
				{
				}

				public void SetGetIDsOfNames(IntPtr ptr)
				{
				}

				public void SetInvoke(IntPtr ptr)
				{
				}
			}

			/// <summary>
			/// These fields keep the delegates reachable for as long as the sink exists. Only their
			/// function pointers sit in the table, and a collected delegate would leave those
			/// pointers dangling.
			/// </summary>
			private Delegate delegateDone;

			private Delegate delegateNewObject;

			private Delegate delegateProgress;

			private Delegate delegateNeedResult;

			private Delegate delegateNeedParent;

			private Delegate delegateNeedDelegate;

			private Delegate delegateDecryptText;

			private Delegate delegateNeedProfile;

			public override void OnFinalRelease()
			{
				base.OnFinalRelease();
			}

			/// <summary>
			/// Answers only for the sink's own interface and the events interface, handing out the
			/// same table pointer with one added reference. Any other id gets a null pointer and a
			/// failure code.
			/// </summary>
			public override int QueryInterface([In] IntPtr ptr, [In] ref Guid guid, out IntPtr pvObject)
			{
				pvObject = IntPtr.Zero;
				if (guid == typeof(NativeInterface<DelegateJobItem>).GUID || guid == typeof(IOCRJobItemEvents).GUID)
				{
					pvObject = Interface;
					AddRef(IntPtr.Zero);
					return 0;
				}
				return new NotImplementedException().HResult;
			}

			/// <summary>
			/// The three notification callbacks copy the invocation list and call each handler in
			/// turn. All of them return 0 whether or not any handlers are attached.
			/// </summary>
			[SecuritySafeCritical]
			private int Done([In] IntPtr ptr)
			{
				if (base.managedobject.Done != null)
				{
					Delegate[] invocationList = base.managedobject.Done.GetInvocationList();
					for (int i = 0; i < invocationList.Length; i++)
					{
						((DoneDelegate)invocationList[i])();
					}
				}
				return 0;
			}

			[SecuritySafeCritical]
			private int NewObject([In] IntPtr ptr)
			{
				if (base.managedobject.NewObject != null)
				{
					Delegate[] invocationList = base.managedobject.NewObject.GetInvocationList();
					for (int i = 0; i < invocationList.Length; i++)
					{
						((NewObjectDelegate)invocationList[i])();
					}
				}
				return 0;
			}

			[SecuritySafeCritical]
			private int Progress([In] IntPtr ptr)
			{
				if (base.managedobject.Progress != null)
				{
					Delegate[] invocationList = base.managedobject.Progress.GetInvocationList();
					for (int i = 0; i < invocationList.Length; i++)
					{
						((ProgressDelegate)invocationList[i])();
					}
				}
				return 0;
			}

			/// <summary>
			/// The output is preset to null, so the native caller gets null when nobody is
			/// subscribed. With several handlers the multicast call lets each overwrite Result, and
			/// the last handler's value is returned. The other value-returning callbacks below
			/// follow the same pattern.
			/// </summary>
			[SecuritySafeCritical]
			private int NeedResult([In] IntPtr ptr, [In][MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(NativeBstrMarshaler))] string JobItemID, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(NativeBstrMarshaler))] out string Result)
			{
				Result = null;
				if (base.managedobject.NeedResult != null)
				{
					base.managedobject.NeedResult(JobItemID, out Result);
				}
				return 0;
			}

			[SecuritySafeCritical]
			private int NeedParent([In] IntPtr ptr, [In][MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(NativeBstrMarshaler))] string JobItemID, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(NativeBstrMarshaler))] out string ParentJobItemID)
			{
				ParentJobItemID = null;
				if (base.managedobject.NeedParent != null)
				{
					base.managedobject.NeedParent(JobItemID, out ParentJobItemID);
				}
				return 0;
			}

			[SecuritySafeCritical]
			private int NeedDelegate([In] IntPtr ptr, [In][MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(NativeBstrMarshaler))] string JobItemCLSID, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(DelegateJobItemMarshaler))] out DelegateJobItem JobItem)
			{
				JobItem = null;
				if (base.managedobject.NeedDelegate != null)
				{
					base.managedobject.NeedDelegate(JobItemCLSID, out JobItem);
				}
				return 0;
			}

			[SecuritySafeCritical]
			private int DecryptText([In] IntPtr ptr, [In][MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(NativeBstrMarshaler))] string Text, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(NativeBstrMarshaler))] out string Result)
			{
				Result = null;
				if (base.managedobject.DecryptText != null)
				{
					base.managedobject.DecryptText(Text, out Result);
				}
				return 0;
			}

			[SecuritySafeCritical]
			private int NeedProfile([In] IntPtr ptr, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(NativeBstrMarshaler))] out string Profile)
			{
				Profile = null;
				if (base.managedobject.NeedProfile != null)
				{
					base.managedobject.NeedProfile(out Profile);
				}
				return 0;
			}

			[SecuritySafeCritical]
			public NativeJobitemEvents(DelegateJobItem jobitem)
				: base(jobitem)
			{
				// Each callback is wrapped in a Native delegate type whose signature and
				// marshalling must match the native slot. Its function pointer is then written
				// into the table before CreateInterface builds the sink from it.
				VTABLE initialValue = default(VTABLE);
				delegateDone = new Native.DoneDelegate(Done);
				initialValue.pDone = Marshal.GetFunctionPointerForDelegate(delegateDone);
				delegateNewObject = new Native.NewObjectDelegate(NewObject);
				initialValue.pNewObject = Marshal.GetFunctionPointerForDelegate(delegateNewObject);
				delegateProgress = new Native.ProgressDelegate(Progress);
				initialValue.pProgress = Marshal.GetFunctionPointerForDelegate(delegateProgress);
				delegateNeedResult = new Native.NeedResultDelegate(NeedResult);
				initialValue.pNeedResult = Marshal.GetFunctionPointerForDelegate(delegateNeedResult);
				delegateNeedParent = new Native.NeedParentDelegate(NeedParent);
				initialValue.pNeedParent = Marshal.GetFunctionPointerForDelegate(delegateNeedParent);
				delegateNeedDelegate = new Native.NeedDelegateDelegate(NeedDelegate);
				initialValue.pNeedDelegate = Marshal.GetFunctionPointerForDelegate(delegateNeedDelegate);
				delegateDecryptText = new Native.DecryptTextDelegate(DecryptText);
				initialValue.pDecryptText = Marshal.GetFunctionPointerForDelegate(delegateDecryptText);
				delegateNeedProfile = new Native.NeedProfileDelegate(NeedProfile);
				initialValue.pNeedProfile = Marshal.GetFunctionPointerForDelegate(delegateNeedProfile);
				CreateInterface(initialValue);
			}
		}

		/// <summary>
		/// Outgoing side: function pointers read from the native item's table, called with the
		/// item's interface pointer as the first argument.
		/// </summary>
		internal class NativeJobitem : VTable
		{
			public Native.SetXMLDelegate pSetXML;

			public Native.GetResultDelegate pGetResult;

			public Native.DocumentDelegate pDocument;

			public Native.RunDelegate pRun;

			public Native.PingDelegate pPing;

			public Native.CleanUpDelegate pCleanUp;

			public NativeJobitem(IntPtr pInterface)
			{
				// Each ReadFunction call takes the next slot through the ref pointer, so these
				// lines must stay in the native table order.
				pInterface = Initialize(pInterface, false);
				pSetXML = ReadFunction<Native.SetXMLDelegate>(ref pInterface);
				pGetResult = ReadFunction<Native.GetResultDelegate>(ref pInterface);
				pDocument = ReadFunction<Native.DocumentDelegate>(ref pInterface);
				pRun = ReadFunction<Native.RunDelegate>(ref pInterface);
				pPing = ReadFunction<Native.PingDelegate>(ref pInterface);
				pCleanUp = ReadFunction<Native.CleanUpDelegate>(ref pInterface);
			}
		}

		/// <summary>
		/// Native item pointer passed to the constructor; every outgoing call uses it as its first
		/// argument, and Dispose releases it.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal IntPtr pInterface;

		/// <summary>
		/// Last document handed out by the Document getter. It is disposed when replaced or in
		/// CleanUp.
		/// </summary>
		internal Document document;

		/// <summary>
		/// Registration cookie returned by Advise. A value of 0 means no sink was registered, so
		/// Dispose skips the unadvise step.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal uint cookie;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal NativeJobitem nativejobitem;

		public event DoneDelegate Done;

		public event NewObjectDelegate NewObject;

		public event ProgressDelegate Progress;

		public event NeedResultDelegate NeedResult;

		public event NeedParentDelegate NeedParent;

		public event NeedDelegateDelegate NeedDelegate;

		public event DecryptTextDelegate DecryptText;

		public event NeedProfileDelegate NeedProfile;

		/// <summary>
		/// A zero pointer gives an inert instance: nativejobitem stays null and every method does
		/// nothing. Each failed lookup along the connection chain silently skips event wiring while
		/// leaving the outgoing calls usable.
		/// </summary>
		[SecuritySafeCritical]
		internal DelegateJobItem(IntPtr jobiteminterface)
		{
			pInterface = IntPtr.Zero;
			pInterface = jobiteminterface;
			if (pInterface != IntPtr.Zero)
			{
				nativejobitem = new NativeJobitem(pInterface);
				IntPtr ptr = IntPtr.Zero;
				Guid punkOuter = new Guid("B196B284-BAB4-101A-B69C-00AA00341D07");
				Native.QueryInterface(pInterface, ref punkOuter, out ptr);
				if (ptr != IntPtr.Zero)
				{
					// Slot 4 of the container table is read as FindConnectionPoint, which is used
					// to look up the events interface.
					Native.FindConnectionPointDelegate findConnectionPointDelegate = VTable.ReadFunction<Native.FindConnectionPointDelegate>(ptr, 4);
					if (findConnectionPointDelegate != null)
					{
						IntPtr ptr2 = IntPtr.Zero;
						punkOuter = typeof(IOCRJobItemEvents).GUID;
						findConnectionPointDelegate(ptr, ref punkOuter, out ptr2);
						if (ptr2 != IntPtr.Zero)
						{
							// Slots 5 and 6 of the connection point table are read as Advise and
							// Unadvise.
							Native.AdviseDelegate adviseDelegate = VTable.ReadFunction<Native.AdviseDelegate>(ptr2, 5);
							if (adviseDelegate != null)
							{
								NativeJobitemEvents nativeJobitemEvents = new NativeJobitemEvents(this);
								adviseDelegate(ptr2, nativeJobitemEvents.Interface, out cookie);
								// The local reference to the sink is dropped once Advise has
								// returned. The sink then stays alive through the reference the
								// connection point holds.
								nativeJobitemEvents.Release(IntPtr.Zero);
							}
							Native.Release(ptr2);
						}
					}
					Native.Release(ptr);
				}
			}
		}

		/// <summary>
		/// The finalizer runs the same Dispose. The nativejobitem null check makes a second run a
		/// no-op.
		/// </summary>
		[SecuritySafeCritical]
		~DelegateJobItem()
		{
			Dispose();
		}

		[SecuritySafeCritical]
		public void Dispose()
		{
			if (nativejobitem != null)
			{
				// The connection point is looked up again here because no pointer to it is kept
				// after construction.
				if (cookie != 0)
				{
					IntPtr ptr = IntPtr.Zero;
					Guid punkOuter = new Guid("B196B284-BAB4-101A-B69C-00AA00341D07");
					Native.QueryInterface(pInterface, ref punkOuter, out ptr);
					if (ptr != IntPtr.Zero)
					{
						Native.FindConnectionPointDelegate findConnectionPointDelegate = VTable.ReadFunction<Native.FindConnectionPointDelegate>(ptr, 4);
						if (findConnectionPointDelegate != null)
						{
							IntPtr ptr2 = IntPtr.Zero;
							punkOuter = typeof(IOCRJobItemEvents).GUID;
							findConnectionPointDelegate(ptr, ref punkOuter, out ptr2);
							if (ptr2 != IntPtr.Zero)
							{
								Native.UnadviseDelegate unadviseDelegate = VTable.ReadFunction<Native.UnadviseDelegate>(ptr2, 6);
								if (unadviseDelegate != null)
								{
									unadviseDelegate(ptr2, cookie);
								}
								Native.Release(ptr2);
							}
						}
						Native.Release(ptr);
					}
				}
				Native.Release(pInterface);
				nativejobitem = null;
			}
		}

		[SecuritySafeCritical]
		public void SetXML(XElement XMLNode)
		{
			if (nativejobitem != null)
			{
				nativejobitem.pSetXML(pInterface, XMLNode);
			}
		}

		/// <summary>
		/// Outputs are preset to 0 and null so a disposed instance still hands back defined values.
		/// </summary>
		[SecuritySafeCritical]
		public void GetResult(out int Error, out int[] HRESULTs, out string[,] Errors, out string ResponseFile)
		{
			Error = 0;
			HRESULTs = null;
			Errors = null;
			ResponseFile = null;
			if (nativejobitem != null)
			{
				nativejobitem.pGetResult(pInterface, out Error, out HRESULTs, out Errors, out ResponseFile);
			}
		}

		/// <summary>
		/// Each read disposes the document returned by the previous read before fetching a new one.
		/// A caller must therefore not keep using an earlier Document after reading this property
		/// again.
		/// </summary>
		public virtual Document Document
		{
			[SecuritySafeCritical]
			get
			{
				if (nativejobitem != null)
				{
					if (document != null)
					{
						document.Dispose();
					}
					nativejobitem.pDocument(pInterface, out document);
					return document;
				}
				return null;
			}
		}

		[SecuritySafeCritical]
		public void Run(Engine Engine, Document Document)
		{
			if (nativejobitem != null)
			{
				nativejobitem.pRun(pInterface, Engine, Document);
			}
		}

		[SecuritySafeCritical]
		public void Ping(bool KickIdle, int TimeOutMilSec)
		{
			if (nativejobitem != null)
			{
				// KickIdle is sent as a 16-bit boolean: -1 for true and 0 for false.
				nativejobitem.pPing(pInterface, KickIdle ? ((short)(-1)) : ((short)0), TimeOutMilSec);
			}
		}

		/// <summary>
		/// The native clean-up runs only while the item is live, but the cached document is
		/// disposed and cleared even after Dispose.
		/// </summary>
		[SecuritySafeCritical]
		public void CleanUp()
		{
			if (nativejobitem != null)
			{
				nativejobitem.pCleanUp(pInterface);
			}
			if (document != null)
			{
				document.Dispose();
				document = null;
			}
		}
	}
}
