/*
 * Wraps a COM scanner collection: members forward to the held COM interface, and returned
 * interfaces are converted into wrapper classes. Three .NET events share one COM connection-point
 * subscription. Each add combines the delegate and calls Advise, which connects on the first
 * subscription and only counts later ones. A remove that really drops a handler calls Unadvise,
 * which disconnects when the last counted subscription goes. The nested sink receives COM
 * callbacks and invokes the subscribed handlers. Dispose ends any live subscription and releases
 * the interface.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.ComponentModel;
using System.Security;
using System.Runtime.ExceptionServices;
using System.Collections;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;

namespace DormeTra.RendaVan
{
	/// <summary>
	/// Each member calls GC.KeepAlive(this) after the COM call, so the wrapper that releases
	/// pInterface on disposal stays reachable until the native call has returned.
	/// </summary>
	public class Scanners: RendaVanClass, System.IDisposable
	{
		/// <summary>
		/// ErrorCode is handed through exactly as the COM event delivers it.
		/// </summary>
		public delegate void ScanWizardFinishedHandler(Scanners Scanners, int ErrorCode);
		/// <summary>
		/// Cookie returned by IConnectionPoint.Advise; zero means no connection exists.
		/// </summary>
		[EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		internal int iCookieIScannersEvents;
		/// <summary>
		/// Number of subscriptions, summed over all three events, that share the single cookie
		/// above.
		/// </summary>
		[EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		internal int iCookieIScannersEventsRefCount;
		/// <summary>
		/// Sink created once in the constructor and given to every Advise call as the callback
		/// target.
		/// </summary>
		[EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		internal IScannersEventsClass pIScannersEventsClass;
		/// <summary>
		/// Set to null after release.
		/// </summary>
		[EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		internal IScanners pInterface;
		/// <summary>
		/// Multicast chains that the sink reads on every callback.
		/// </summary>
		[EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		internal ScanWizardFinishedHandler pScanWizardFinishedHandler;
		[EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		internal SettingsLoadedHandler pSettingsLoadedHandler;
		[EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		internal SelectionChangedHandler pSelectionChangedHandler;
		[EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		internal override object RendaVanInterface
		{
			[SecuritySafeCritical]
			get
			{
				return this.pInterface;
			}
		}

		/// <summary>
		/// The cast throws InvalidCastException if p does not implement IScanners. The sink is
		/// built last so it holds a fully set-up parent.
		/// </summary>
		[SecuritySafeCritical]
		internal Scanners(object p)
		{
			this.strStack = null;
			this.pInterface = (IScanners)p;
			CDebugObjects.Debug(this);
			this.iCookieIScannersEvents = 0;
			this.iCookieIScannersEventsRefCount = 0;
			this.pScanWizardFinishedHandler = null;
			this.pSettingsLoadedHandler = null;
			this.pSelectionChangedHandler = null;
			this.pIScannersEventsClass = new IScannersEventsClass(this);
		}

		/// <summary>
		/// Release errors are swallowed so disposal can finish, and the field is cleared either
		/// way.
		/// </summary>
		[SecuritySafeCritical]
		private void ReleaseInterface()
		{
			try { if (this.pInterface != null) Marshal.ReleaseComObject(this.pInterface); } catch (System.Exception) {}
			this.pInterface = null;
		}

		/// <summary>
		/// Like ReleaseInterface, but first writes any stored strStack text to debug output.
		/// </summary>
		[SecuritySafeCritical]
		private void ReleaseInterfaceOnFinalize()
		{
			if (this.strStack != null) Debug.Write(this.strStack);
			try { if (this.pInterface != null) Marshal.ReleaseComObject(this.pInterface); } catch (System.Exception) {}
			this.pInterface = null;
		}

		[SecuritySafeCritical]
		public IEnumerator GetEnumerator()
		{
			ScannerCollectionEnumerator result = new ScannerCollectionEnumerator(this.pInterface.GetEnumerator());
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// Item goes to the COM indexer unchanged, so whatever key types that indexer accepts apply
		/// here.
		/// </summary>
		[SecuritySafeCritical]
		public void GetItem(object Item, out Scanner Scanner)
		{
			Scanner = ScannerConverter.InterfaceToClass(this.pInterface[Item]);
			GC.KeepAlive(this);
		}

		public int Count
		{
			[SecuritySafeCritical]
			get
			{
				int result = this.pInterface.Count;
				GC.KeepAlive(this);
				return result;
			}
		}

		public SCCFG_LOC ConfigFileLocation
		{
			[SecuritySafeCritical]
			get
			{
				SCCFG_LOC result = this.pInterface.ConfigFileLocation;
				GC.KeepAlive(this);
				return result;
			}
			[SecuritySafeCritical]
			set
			{
				this.pInterface.ConfigFileLocation = value;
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
		/// Left out, the parameters default to the given application name, a zero window handle and
		/// a synchronous run.
		/// </summary>
		[SecuritySafeCritical]
		public void ScannerWizard([System.Runtime.InteropServices.In, Optional, DefaultParameterValue("RendaVan v16.0")] string ApplicationName, [System.Runtime.InteropServices.In, Optional] IntPtr hWnd, [System.Runtime.InteropServices.In, Optional, DefaultParameterValue(false), MarshalAs(UnmanagedType.U1)] bool Asynchronously)
		{
			this.pInterface.ScannerWizard(ApplicationName, hWnd, Asynchronously);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void LoadSettings([System.Runtime.InteropServices.In] string FileName)
		{
			this.pInterface.LoadSettings(FileName);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void SaveSettings([System.Runtime.InteropServices.In] string FileName)
		{
			this.pInterface.SaveSettings(FileName);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void GetPaperSize([System.Runtime.InteropServices.In] RSDPP PaperFormat, out int Width, out int Height)
		{
			this.pInterface.GetPaperSize(PaperFormat, out Width, out Height);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Setting may be null (the default); it is unwrapped to its COM interface before the call.
		/// </summary>
		[SecuritySafeCritical]
		public void Selected([System.Runtime.InteropServices.In, Optional, DefaultParameterValue(null)] SettingManager Setting, out Scanner Scanner)
		{
			Scanner = ScannerConverter.InterfaceToClass(this.pInterface.Selected(SettingManagerUnwrapper.ClassToInterface(Setting)));
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Write-only; no getter is exposed.
		/// </summary>
		public string CustomerID
		{
			[SecuritySafeCritical]
			set
			{
				this.pInterface.CustomerID = value;
				GC.KeepAlive(this);
			}
		}

		public event ScanWizardFinishedHandler OnScanWizardFinished
		{
			[SecuritySafeCritical]
			add
			{
				// Every add raises the shared count through Advise, whichever of the three events
				// it targets, so one connection serves them all.
				this.pScanWizardFinishedHandler = (ScanWizardFinishedHandler)Delegate.Combine(this.pScanWizardFinishedHandler, value);
				this.Advise(typeof(IScannersEvents), ref this.iCookieIScannersEvents, ref this.iCookieIScannersEventsRefCount, this.pIScannersEventsClass);
			}
			[SecuritySafeCritical]
			remove
			{
				// Delegate.Remove returns the same instance when value is not in the chain, so the
				// reference check lets only a real removal lower the shared count.
				ScanWizardFinishedHandler previous = this.pScanWizardFinishedHandler;
				this.pScanWizardFinishedHandler = (ScanWizardFinishedHandler)Delegate.Remove(this.pScanWizardFinishedHandler, value);
				if (!object.ReferenceEquals(previous, this.pScanWizardFinishedHandler))
				{
					this.Unadvise(typeof(IScannersEvents), ref this.iCookieIScannersEvents, ref this.iCookieIScannersEventsRefCount);
				}
			}
		}

		public event SettingsLoadedHandler OnSettingsLoaded
		{
			[SecuritySafeCritical]
			add
			{
				this.pSettingsLoadedHandler = (SettingsLoadedHandler)Delegate.Combine(this.pSettingsLoadedHandler, value);
				this.Advise(typeof(IScannersEvents), ref this.iCookieIScannersEvents, ref this.iCookieIScannersEventsRefCount, this.pIScannersEventsClass);
			}
			[SecuritySafeCritical]
			remove
			{
				SettingsLoadedHandler previous = this.pSettingsLoadedHandler;
				this.pSettingsLoadedHandler = (SettingsLoadedHandler)Delegate.Remove(this.pSettingsLoadedHandler, value);
				if (!object.ReferenceEquals(previous, this.pSettingsLoadedHandler))
				{
					this.Unadvise(typeof(IScannersEvents), ref this.iCookieIScannersEvents, ref this.iCookieIScannersEventsRefCount);
				}
			}
		}

		public event SelectionChangedHandler OnSelectionChanged
		{
			[SecuritySafeCritical]
			add
			{
				this.pSelectionChangedHandler = (SelectionChangedHandler)Delegate.Combine(this.pSelectionChangedHandler, value);
				this.Advise(typeof(IScannersEvents), ref this.iCookieIScannersEvents, ref this.iCookieIScannersEventsRefCount, this.pIScannersEventsClass);
			}
			[SecuritySafeCritical]
			remove
			{
				SelectionChangedHandler previous = this.pSelectionChangedHandler;
				this.pSelectionChangedHandler = (SelectionChangedHandler)Delegate.Remove(this.pSelectionChangedHandler, value);
				if (!object.ReferenceEquals(previous, this.pSelectionChangedHandler))
				{
					this.Unadvise(typeof(IScannersEvents), ref this.iCookieIScannersEvents, ref this.iCookieIScannersEventsRefCount);
				}
			}
		}
		public delegate void SettingsLoadedHandler(Scanners Scanners);
		/// <summary>
		/// COM calls the Fire methods on this sink. Each method dispatches to the parent's matching
		/// delegate chain.
		/// </summary>
		[EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		internal class IScannersEventsClass: CEventClass, IScannersEvents
		{
			public Scanners pParent;

			[SecuritySafeCritical]
			public IScannersEventsClass(Scanners pparent)
			{
				this.pParent = pparent;
			}

			/// <summary>
			/// GetInvocationList takes a snapshot, so handlers added or removed during dispatch do
			/// not affect this round. Each handler gets its own AddRef'd wrapper. Any exception
			/// from a handler is swallowed, so later handlers still run and nothing flows back to
			/// the COM caller. The final Release balances the incoming reference even when no one
			/// is subscribed.
			/// </summary>
			[SecuritySafeCritical]
			public virtual void FireScanWizardFinished(IScanners Scanners, int ErrorCode)
			{
				if (this.pParent.pScanWizardFinishedHandler != null)
				{
					Delegate[] invocationList = this.pParent.pScanWizardFinishedHandler.GetInvocationList();
					for (int i = 0; i < invocationList.Length; i++)
					{
						Delegate @delegate = invocationList[i];
						if (!(@delegate == null))
						{
							try
							{
								((ScanWizardFinishedHandler)@delegate)(ScannersWrapper.InterfaceToClass(CEventClass.AddRef(Scanners) as IScanners), ErrorCode);
							}
							catch (Exception)
							{
							}
						}
					}
				}
				CEventClass.Release(Scanners);
				GC.KeepAlive(this);
			}

			/// <summary>
			/// Same dispatch pattern as FireScanWizardFinished, with only the collection argument.
			/// </summary>
			[SecuritySafeCritical]
			public virtual void FireSettingsLoaded(IScanners Scanners)
			{
				if (this.pParent.pSettingsLoadedHandler != null)
				{
					Delegate[] invocationList = this.pParent.pSettingsLoadedHandler.GetInvocationList();
					for (int i = 0; i < invocationList.Length; i++)
					{
						Delegate @delegate = invocationList[i];
						if (!(@delegate == null))
						{
							try
							{
								((SettingsLoadedHandler)@delegate)(ScannersWrapper.InterfaceToClass(CEventClass.AddRef(Scanners) as IScanners));
							}
							catch (Exception)
							{
							}
						}
					}
				}
				CEventClass.Release(Scanners);
				GC.KeepAlive(this);
			}

			/// <summary>
			/// Same dispatch pattern, but both incoming interfaces are AddRef'd per handler and
			/// each is released once at the end.
			/// </summary>
			[SecuritySafeCritical]
			public virtual void FireSelectionChanged(IScanners Scanners, IScanner Scanner)
			{
				if (this.pParent.pSelectionChangedHandler != null)
				{
					Delegate[] invocationList = this.pParent.pSelectionChangedHandler.GetInvocationList();
					for (int i = 0; i < invocationList.Length; i++)
					{
						Delegate @delegate = invocationList[i];
						if (!(@delegate == null))
						{
							try
							{
								((SelectionChangedHandler)@delegate)(ScannersWrapper.InterfaceToClass(CEventClass.AddRef(Scanners) as IScanners), ScannerConverter.InterfaceToClass(CEventClass.AddRef(Scanner) as IScanner));
							}
							catch (Exception)
							{
							}
						}
					}
				}
				CEventClass.Release(Scanners);
				CEventClass.Release(Scanner);
				GC.KeepAlive(this);
			}
		}
		public delegate void SelectionChangedHandler(Scanners Scanners, Scanner Scanner);

		/// <summary>
		/// Locks on this so that concurrent adds cannot both see a zero cookie and connect twice.
		/// </summary>
		[EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[SecuritySafeCritical]
		internal void Advise(Type type, ref int iCookie, ref int iRefCount, object pEvents)
		{
			Monitor.Enter(this);
			try
			{
				// First subscription: find the connection point by the event interface GUID,
				// advise the sink, then release the connection-point wrapper. For example, with
				// count 0, a returned cookie of 7 sets count 1, and a later add on any of the
				// three events only takes it to 2.
				if (iCookie == 0)
				{
					IConnectionPoint connectionPoint = null;
					IConnectionPointContainer container = (IConnectionPointContainer)this.pInterface;
					Guid gUID = type.GUID;
					container.FindConnectionPoint(ref gUID, out connectionPoint);
					connectionPoint.Advise(pEvents, out iCookie);
					if (Marshal.IsComObject(connectionPoint)) Marshal.ReleaseComObject(connectionPoint);
					// A zero cookie means the connection failed, so the count is not raised.
					if (iCookie != 0)
					{
						iRefCount++;
					}
				}
				else
				{
					iRefCount++;
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Takes the same lock as Advise, so the count and cookie change together.
		/// </summary>
		[EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[SecuritySafeCritical]
		internal void Unadvise(Type type, ref int iCookie, ref int iRefCount)
		{
			Monitor.Enter(this);
			try
			{
				// The connection point is torn down only when the last subscription goes away;
				// earlier removals just lower the count. The remove accessors call this only for a
				// handler they actually removed, so the count stays in step with the handlers.
				if (iCookie != 0 && iRefCount == 1)
				{
					// For example, with count 2 the call only drops it to 1; at count 1 the
					// connection is unadvised, the cookie is reset to 0 and the count ends at 0.
					IConnectionPoint connectionPoint = null;
					IConnectionPointContainer container = (IConnectionPointContainer)this.pInterface;
					Guid gUID = type.GUID;
					container.FindConnectionPoint(ref gUID, out connectionPoint);
					connectionPoint.Unadvise(iCookie);
					if (Marshal.IsComObject(connectionPoint)) Marshal.ReleaseComObject(connectionPoint);
					iCookie = 0;
				}
				iRefCount--;
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// When disposing, the count is forced to 1 so that Unadvise disconnects no matter how many
		/// handlers remain. If teardown throws, the cookie is still cleared so the object no longer
		/// counts as connected. The delegate fields are left as they are.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				if (this.iCookieIScannersEvents != 0)
				{
					try
					{
						this.iCookieIScannersEventsRefCount = 1;
						this.Unadvise(typeof(IScannersEvents), ref this.iCookieIScannersEvents, ref this.iCookieIScannersEventsRefCount);
					}
					catch (System.Exception)
					{
						this.iCookieIScannersEvents = 0;
					}
				}
				this.ReleaseInterface();
			}
			else
			{
				this.ReleaseInterfaceOnFinalize();
			}
		}

		/// <summary>
		/// GC.SuppressFinalize keeps the runtime from finalizing this object after the explicit
		/// release.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}
}
