/*
 * Wraps a COM scanner object in a managed class. Most public properties and methods forward to the
 * IScanner held in pInterface, then call GC.KeepAlive(this) so the wrapper stays reachable until
 * the native call returns. The four scan events share one connection to the object's
 * IScannerEvents connection point. Their add accessors store handlers in per-event delegate fields
 * and call Advise, which connects on first use and counts subscribers. Their remove accessors call
 * Unadvise, which disconnects when the last counted subscriber goes. Native callbacks reach the
 * nested IScannerEventsClass sink, which reads the parent's delegate fields and invokes each
 * handler. Dispose drops any live connection before releasing the COM reference.
 */
#define DEBUG

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.CustomMarshalers;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Diagnostics;

#pragma warning disable 1591
#pragma warning disable 1574
#pragma warning disable 1587
#pragma warning disable 108

namespace DormeTra.RendaVan
{
	/// <summary>
	/// Holds one COM reference and at most one event connection. Dispose tears them down in that
	/// order: first the connection, then the reference.
	/// </summary>
	public class Scanner : RendaVanClass, IDisposable
	{
		
		[global::System.Security.SecuritySafeCritical]
		internal Scanner(object p)
		{
			// strStack starts null. ReleaseInterfaceOnFinalize writes it to debug output only if
			// something has set it by then.
			strStack = null;
			// The cast throws InvalidCastException when p does not implement IScanner, so
			// construction stops before the event fields are initialised.
			pInterface = (IScanner)p;
			CDebugObjects.Debug(this);
			// A cookie of zero means no event connection exists. Advise, Unadvise and Dispose all
			// test for that value.
			this.iCookieIScannerEvents = 0;
			// One count covers subscriptions to all four events together, not each event
			// separately.
			this.iCookieIScannerEventsRefCount = 0;
			this.pScanInitFinishedHandler = null;
			this.pScanFinishedHandler = null;
			this.pScanContinueHandler = null;
			this.pScanProgressHandler = null;
			// One sink is created per wrapper and passed to every Advise call. It keeps a back
			// reference to this wrapper so it can read the handler fields when a callback arrives.
			this.pIScannerEventsClass = new IScannerEventsClass(this);
		}
		
		/// <summary>
		/// Holds the cookie returned by IConnectionPoint.Advise for IScannerEvents. It is nonzero
		/// while connected and reset to zero on disconnect or on a failed disconnect in Dispose.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		internal int iCookieIScannerEvents;
		
		/// <summary>
		/// Counts add calls not yet matched by an effective remove. Unadvise disconnects when it is
		/// 1 and decrements it on every call.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		internal int iCookieIScannerEventsRefCount;
		
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		internal IScannerEventsClass pIScannerEventsClass;
		
		/// <summary>
		/// Holds the wrapped COM object. It is null after either release method has run, and from
		/// then on every forwarding member dereferences a null field.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		internal IScanner pInterface;
		
		/// <summary>
		/// These multicast delegates back the four events and are null while no handler is
		/// attached. The sink tests them for null before firing.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		internal ScanInitFinishedHandler pScanInitFinishedHandler;
		
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		internal ScanFinishedHandler pScanFinishedHandler;
		
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		internal ScanContinueHandler pScanContinueHandler;
		
		/// <summary>
		/// Progress and continue handlers take Continue by reference, so a handler can write a
		/// value back through the sink to the COM caller.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		internal ScanProgressHandler pScanProgressHandler;
		
		/// <summary>
		/// Overrides the base member to expose the raw COM object rather than this wrapper. It
		/// returns null once the interface has been released.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		internal override object RendaVanInterface
		{
			[global::System.Security.SecuritySafeCritical]
			get
			{
				return pInterface;
			}
		}
		
		[global::System.Security.SecuritySafeCritical]
		private void ReleaseInterface()
		{
			// Any exception from ReleaseComObject, such as the ArgumentException thrown for a
			// non-COM object, is swallowed so the field is always cleared afterwards.
			try { if ((object)pInterface != null) { Marshal.ReleaseComObject((object)pInterface); } } catch (global::System.Exception) {}
			
			// Clearing the field makes a second call skip the null-guarded release instead of
			// releasing the same reference again.
			pInterface = null;
		}
		
		[global::System.Security.SecuritySafeCritical]
		private void ReleaseInterfaceOnFinalize()
		{
			// Debug.Write is compiled in because DEBUG is defined at the top of the file. This
			// write is the only difference from ReleaseInterface.
			if (strStack != null) { System.Diagnostics.Debug.Write(strStack); }
			try { if ((object)pInterface != null) { Marshal.ReleaseComObject((object)pInterface); } } catch (global::System.Exception) {}
			
			pInterface = null;
		}
		
		public string Name
		{
			[global::System.Security.SecuritySafeCritical]
			get
			{
				// Reads the COM property first, then calls GC.KeepAlive(this). This keeps the
				// wrapper, and so its COM reference, from being collected while the native call is
				// still running. Every forwarding member below follows the same pattern.
				var ret = pInterface.Name;
				GC.KeepAlive(this);
				return ret;
			}
		}
		
		public string Version
		{
			[global::System.Security.SecuritySafeCritical]
			get
			{
				var ret = pInterface.Version;
				GC.KeepAlive(this);
				return ret;
			}
		}
		
		public bool Initialized
		{
			// Marks the bool return for one-byte marshaling. This applies only where the getter is
			// reached through interop.
			[global::System.Security.SecuritySafeCritical]
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				var ret = pInterface.Initialized;
				GC.KeepAlive(this);
				return ret;
			}
		}
		
		public bool Scanning
		{
			[global::System.Security.SecuritySafeCritical]
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				var ret = pInterface.Scanning;
				GC.KeepAlive(this);
				return ret;
			}
		}
		
		/// <summary>
		/// The Available* properties are read-only. The matching settable properties do no range
		/// checks of their own, so any limits are enforced, or not, by the COM object.
		/// </summary>
		public RSDST AvailableUIModes
		{
			[global::System.Security.SecuritySafeCritical]
			get
			{
				var ret = pInterface.AvailableUIModes;
				GC.KeepAlive(this);
				return ret;
			}
		}
		
		public RSDPS AvailablePaperSources
		{
			[global::System.Security.SecuritySafeCritical]
			get
			{
				var ret = pInterface.AvailablePaperSources;
				GC.KeepAlive(this);
				return ret;
			}
		}
		
		public RSDPS PaperSource
		{
			[global::System.Security.SecuritySafeCritical]
			get
			{
				var ret = pInterface.PaperSource;
				GC.KeepAlive(this);
				return ret;
			}
			[global::System.Security.SecuritySafeCritical]
			set
			{
				// Nothing is validated or cached here. A value the COM object rejects surfaces as
				// an exception from this assignment, and the getter rereads the object each time.
				pInterface.PaperSource = value;
				GC.KeepAlive(this);
			}
		}
		
		public RSDPS AvailableADFModes
		{
			[global::System.Security.SecuritySafeCritical]
			get
			{
				var ret = pInterface.AvailableADFModes;
				GC.KeepAlive(this);
				return ret;
			}
		}
		
		public RSDPS ADFMode
		{
			[global::System.Security.SecuritySafeCritical]
			get
			{
				var ret = pInterface.ADFMode;
				GC.KeepAlive(this);
				return ret;
			}
			[global::System.Security.SecuritySafeCritical]
			set
			{
				pInterface.ADFMode = value;
				GC.KeepAlive(this);
			}
		}
		
		public RSDDX AvailableDuplexModes
		{
			[global::System.Security.SecuritySafeCritical]
			get
			{
				var ret = pInterface.AvailableDuplexModes;
				GC.KeepAlive(this);
				return ret;
			}
		}
		
		public RSDDX DuplexMode
		{
			[global::System.Security.SecuritySafeCritical]
			get
			{
				var ret = pInterface.DuplexMode;
				GC.KeepAlive(this);
				return ret;
			}
			[global::System.Security.SecuritySafeCritical]
			set
			{
				pInterface.DuplexMode = value;
				GC.KeepAlive(this);
			}
		}
		
		public RSDRS AvailableResolutions
		{
			[global::System.Security.SecuritySafeCritical]
			get
			{
				var ret = pInterface.AvailableResolutions;
				GC.KeepAlive(this);
				return ret;
			}
		}
		
		/// <summary>
		/// Resolution is a plain int passed straight through. Its allowed values are whatever the
		/// COM object accepts, with AvailableResolutions as the related query.
		/// </summary>
		public int Resolution
		{
			[global::System.Security.SecuritySafeCritical]
			get
			{
				var ret = pInterface.Resolution;
				GC.KeepAlive(this);
				return ret;
			}
			[global::System.Security.SecuritySafeCritical]
			set
			{
				pInterface.Resolution = value;
				GC.KeepAlive(this);
			}
		}
		
		public RSDOR AvailableOrientations
		{
			[global::System.Security.SecuritySafeCritical]
			get
			{
				var ret = pInterface.AvailableOrientations;
				GC.KeepAlive(this);
				return ret;
			}
		}
		
		public RSDOR Orientation
		{
			[global::System.Security.SecuritySafeCritical]
			get
			{
				var ret = pInterface.Orientation;
				GC.KeepAlive(this);
				return ret;
			}
			[global::System.Security.SecuritySafeCritical]
			set
			{
				pInterface.Orientation = value;
				GC.KeepAlive(this);
			}
		}
		
		public bool AvailableAutoBrightness
		{
			[global::System.Security.SecuritySafeCritical]
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				var ret = pInterface.AvailableAutoBrightness;
				GC.KeepAlive(this);
				return ret;
			}
		}
		
		public int BrightnessMax
		{
			[global::System.Security.SecuritySafeCritical]
			get
			{
				var ret = pInterface.BrightnessMax;
				GC.KeepAlive(this);
				return ret;
			}
		}
		
		public int BrightnessDefault
		{
			[global::System.Security.SecuritySafeCritical]
			get
			{
				var ret = pInterface.BrightnessDefault;
				GC.KeepAlive(this);
				return ret;
			}
		}
		
		/// <summary>
		/// Percent is optional: C# callers that omit it pass false, through the Optional and
		/// DefaultParameterValue attributes. The COM object decides the scale of the result.
		/// </summary>
		[global::System.Security.SecuritySafeCritical]
		public int GetBrightness([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Optional][global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)][global::System.Runtime.InteropServices.DefaultParameterValue(false)]bool Percent)
		{
			var ret = pInterface.GetBrightness(Percent);
			GC.KeepAlive(this);
			return ret;
		}
		
		/// <summary>
		/// Unlike GetBrightness, Percent is required here. Percent and Brightness are forwarded
		/// together in one COM call.
		/// </summary>
		[global::System.Security.SecuritySafeCritical]
		public void SetBrightness([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)]bool Percent, [global::System.Runtime.InteropServices.In]int Brightness)
		{
			pInterface.SetBrightness(Percent, Brightness);
			GC.KeepAlive(this);
		}
		
		public int ContrastMax
		{
			[global::System.Security.SecuritySafeCritical]
			get
			{
				var ret = pInterface.ContrastMax;
				GC.KeepAlive(this);
				return ret;
			}
		}
		
		public int ContrastDefault
		{
			[global::System.Security.SecuritySafeCritical]
			get
			{
				var ret = pInterface.ContrastDefault;
				GC.KeepAlive(this);
				return ret;
			}
		}
		
		/// <summary>
		/// Uses the same optional Percent handling as GetBrightness, defaulting to false when
		/// omitted.
		/// </summary>
		[global::System.Security.SecuritySafeCritical]
		public int GetContrast([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)][global::System.Runtime.InteropServices.Optional][global::System.Runtime.InteropServices.DefaultParameterValue(false)]bool Percent)
		{
			var ret = pInterface.GetContrast(Percent);
			GC.KeepAlive(this);
			return ret;
		}
		
		[global::System.Security.SecuritySafeCritical]
		public void SetContrast([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)]bool Percent, [global::System.Runtime.InteropServices.In]int Contrast)
		{
			pInterface.SetContrast(Percent, Contrast);
			GC.KeepAlive(this);
		}
		
		public RSDII AvailableColorModes
		{
			[global::System.Security.SecuritySafeCritical]
			get
			{
				var ret = pInterface.AvailableColorModes;
				GC.KeepAlive(this);
				return ret;
			}
		}
		
		public RSDII ColorMode
		{
			[global::System.Security.SecuritySafeCritical]
			get
			{
				var ret = pInterface.ColorMode;
				GC.KeepAlive(this);
				return ret;
			}
			[global::System.Security.SecuritySafeCritical]
			set
			{
				pInterface.ColorMode = value;
				GC.KeepAlive(this);
			}
		}
		
		public RSDLC AvailableDropouts
		{
			[global::System.Security.SecuritySafeCritical]
			get
			{
				var ret = pInterface.AvailableDropouts;
				GC.KeepAlive(this);
				return ret;
			}
		}
		
		public RSDLC Dropout
		{
			[global::System.Security.SecuritySafeCritical]
			get
			{
				var ret = pInterface.Dropout;
				GC.KeepAlive(this);
				return ret;
			}
			[global::System.Security.SecuritySafeCritical]
			set
			{
				pInterface.Dropout = value;
				GC.KeepAlive(this);
			}
		}
		
		public RSDAS ADFStatus
		{
			[global::System.Security.SecuritySafeCritical]
			get
			{
				var ret = pInterface.ADFStatus;
				GC.KeepAlive(this);
				return ret;
			}
		}
		
		/// <summary>
		/// Returns the engine through an out parameter. EngineWrapper.InterfaceToClass turns the
		/// COM engine reference into the managed Engine class before it is assigned.
		/// </summary>
		[global::System.Security.SecuritySafeCritical]
		public void GetEngine(out global::DormeTra.RendaVan.Engine @Engine)
		{
			@Engine = global::EngineWrapper.InterfaceToClass(pInterface.Engine);
			GC.KeepAlive(this);
		}
		
		/// <summary>
		/// Asynchronously is forwarded as given. FileName is optional for C# callers, and both go
		/// to the COM Init in a single call.
		/// </summary>
		[global::System.Security.SecuritySafeCritical]
		public void Init([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)]bool Asynchronously, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Optional][global::System.Runtime.InteropServices.DefaultParameterValue("")]string FileName)
		{
			pInterface.Init(Asynchronously, FileName);
			GC.KeepAlive(this);
		}
		
		[global::System.Security.SecuritySafeCritical]
		public void SetDefaults()
		{
			pInterface.SetDefaults();
			GC.KeepAlive(this);
		}
		
		[global::System.Security.SecuritySafeCritical]
		public void SaveSettings([global::System.Runtime.InteropServices.In]string FileName)
		{
			pInterface.SaveSettings(FileName);
			GC.KeepAlive(this);
		}
		
		[global::System.Security.SecuritySafeCritical]
		public void LoadSettings([global::System.Runtime.InteropServices.In]string FileName)
		{
			pInterface.LoadSettings(FileName);
			GC.KeepAlive(this);
		}
		
		[global::System.Security.SecuritySafeCritical]
		public void ResetScanner()
		{
			pInterface.ResetScanner();
			GC.KeepAlive(this);
		}
		
		[global::System.Security.SecuritySafeCritical]
		public void ReserveScanner()
		{
			pInterface.ReserveScanner();
			GC.KeepAlive(this);
		}
		
		[global::System.Security.SecuritySafeCritical]
		public void ReleaseScanner()
		{
			pInterface.ReleaseScanner();
			GC.KeepAlive(this);
		}
		
		/// <summary>
		/// One COM call returns the mode and fills Keep through the out parameter.
		/// </summary>
		[global::System.Security.SecuritySafeCritical]
		public RSDST GetUIMode(out bool Keep)
		{
			RSDST ret = pInterface.GetUIMode(out Keep);
			GC.KeepAlive(this);
			return ret;
		}
		
		/// <summary>
		/// Keep may be omitted by C# callers, in which case false is passed.
		/// </summary>
		[global::System.Security.SecuritySafeCritical]
		public void SetUIMode([global::System.Runtime.InteropServices.In]RSDST UIMode, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Optional][global::System.Runtime.InteropServices.DefaultParameterValue(false)][global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)]bool Keep)
		{
			pInterface.SetUIMode(UIMode, Keep);
			GC.KeepAlive(this);
		}
		
		/// <summary>
		/// The four size getters (scanner, flatbed, ADF, transparency) each fill Width and Height
		/// from one COM call. Units are those of the COM object.
		/// </summary>
		[global::System.Security.SecuritySafeCritical]
		public void GetScannerSize(out int Width, out int Height)
		{
			pInterface.GetScannerSize(out Width, out Height);
			GC.KeepAlive(this);
		}
		
		[global::System.Security.SecuritySafeCritical]
		public void GetFlatbedSize(out int Width, out int Height)
		{
			pInterface.GetFlatbedSize(out Width, out Height);
			GC.KeepAlive(this);
		}
		
		[global::System.Security.SecuritySafeCritical]
		public void GetADFSize(out int Width, out int Height)
		{
			pInterface.GetADFSize(out Width, out Height);
			GC.KeepAlive(this);
		}
		
		[global::System.Security.SecuritySafeCritical]
		public void GetTransparencySize(out int Width, out int Height)
		{
			pInterface.GetTransparencySize(out Width, out Height);
			GC.KeepAlive(this);
		}
		
		[global::System.Security.SecuritySafeCritical]
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsPaperSizeSupported([global::System.Runtime.InteropServices.In]RSDPP PaperSize, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)]bool Portrait, [global::System.Runtime.InteropServices.In]RSDPS PaperSource)
		{
			bool ret = pInterface.IsPaperSizeSupported(PaperSize, Portrait, PaperSource);
			GC.KeepAlive(this);
			return ret;
		}
		
		[global::System.Security.SecuritySafeCritical]
		public void SetPaperSize([global::System.Runtime.InteropServices.In]int Width, [global::System.Runtime.InteropServices.In]int Height)
		{
			pInterface.SetPaperSize(Width, Height);
			GC.KeepAlive(this);
		}
		
		[global::System.Security.SecuritySafeCritical]
		public void GetPaperSize(out int Width, out int Height)
		{
			pInterface.GetPaperSize(out Width, out Height);
			GC.KeepAlive(this);
		}
		
		/// <summary>
		/// Arguments go to the COM call in left, top, Width, Height order, the same order
		/// GetScanArea fills its out parameters.
		/// </summary>
		[global::System.Security.SecuritySafeCritical]
		public void SetScanArea([global::System.Runtime.InteropServices.In]int left, [global::System.Runtime.InteropServices.In]int top, [global::System.Runtime.InteropServices.In]int Width, [global::System.Runtime.InteropServices.In]int Height)
		{
			pInterface.SetScanArea(left, top, Width, Height);
			GC.KeepAlive(this);
		}
		
		[global::System.Security.SecuritySafeCritical]
		public void GetScanArea(out int left, out int top, out int Width, out int Height)
		{
			pInterface.GetScanArea(out left, out top, out Width, out Height);
			GC.KeepAlive(this);
		}
		
		[global::System.Security.SecuritySafeCritical]
		public void PreloadADF()
		{
			pInterface.PreloadADF();
			GC.KeepAlive(this);
		}
		
		[global::System.Security.SecuritySafeCritical]
		public void UnloadADF()
		{
			pInterface.UnloadADF();
			GC.KeepAlive(this);
		}
		
		[global::System.Security.SecuritySafeCritical]
		public void ReloadADF()
		{
			pInterface.ReloadADF();
			GC.KeepAlive(this);
		}
		
		/// <summary>
		/// All four arguments are forwarded. Append may be omitted by C# callers, passing false.
		/// </summary>
		[global::System.Security.SecuritySafeCritical]
		public void ScanPages([global::System.Runtime.InteropServices.In]string FileName, [global::System.Runtime.InteropServices.In]IMF_FORMAT Format, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)]bool Asynchronously, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Optional][global::System.Runtime.InteropServices.DefaultParameterValue(false)][global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)]bool Append)
		{
			pInterface.ScanPages(FileName, Format, Asynchronously, Append);
			GC.KeepAlive(this);
		}
		
		public bool PaperSizeAdjustable
		{
			[global::System.Security.SecuritySafeCritical]
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				var ret = pInterface.PaperSizeAdjustable;
				GC.KeepAlive(this);
				return ret;
			}
		}
		
		public bool MarginsAdjustable
		{
			[global::System.Security.SecuritySafeCritical]
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				var ret = pInterface.MarginsAdjustable;
				GC.KeepAlive(this);
				return ret;
			}
		}
		
		[global::System.Security.SecuritySafeCritical]
		public void GetStandardPaperSize([global::System.Runtime.InteropServices.In]RSDPP PaperSize, out int Width, out int Height)
		{
			pInterface.GetStandardPaperSize(PaperSize, out Width, out Height);
			GC.KeepAlive(this);
		}
		
		/// <summary>
		/// SettingManagerUnwrapper turns the managed SettingManager into its COM interface before
		/// CloneAt is called. ScannerConverter wraps the returned COM scanner, so the caller
		/// receives a separate Scanner wrapper.
		/// </summary>
		[global::System.Security.SecuritySafeCritical]
		public void CloneAt([global::System.Runtime.InteropServices.In]global::DormeTra.RendaVan.SettingManager SettingManager, out global::DormeTra.RendaVan.Scanner Scanner)
		{
			@Scanner = global::ScannerConverter.InterfaceToClass(pInterface.CloneAt(global::SettingManagerUnwrapper.ClassToInterface(SettingManager)));
			GC.KeepAlive(this);
		}
		
		[global::System.Security.SecuritySafeCritical]
		public void CopyTo([global::System.Runtime.InteropServices.In]global::DormeTra.RendaVan.SettingManager SettingManager)
		{
			// Uses the same unwrapping as CloneAt, but nothing is returned. CopyFrom below differs
			// only in the COM method it calls.
			pInterface.CopyTo(SettingManagerUnwrapper.ClassToInterface(SettingManager));
			GC.KeepAlive(this);
		}
		
		[global::System.Security.SecuritySafeCritical]
		public void CopyFrom([global::System.Runtime.InteropServices.In]global::DormeTra.RendaVan.SettingManager SettingManager)
		{
			pInterface.CopyFrom(SettingManagerUnwrapper.ClassToInterface(SettingManager));
			GC.KeepAlive(this);
		}
		
		[global::System.Security.SecuritySafeCritical]
		public void Select()
		{
			pInterface.Select();
			GC.KeepAlive(this);
		}
		
		public bool Selected
		{
			[global::System.Security.SecuritySafeCritical]
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				var ret = pInterface.Selected;
				GC.KeepAlive(this);
				return ret;
			}
		}
		
		/// <summary>
		/// Returns the array produced by the COM call for the given paper source.
		/// </summary>
		[global::System.Security.SecuritySafeCritical]
		public RSDSUPPORTEDPAPER[] SupportedPapers([global::System.Runtime.InteropServices.In]RSDPS PaperSource)
		{
			RSDSUPPORTEDPAPER[] ret = pInterface.SupportedPapers(PaperSource);
			GC.KeepAlive(this);
			return ret;
		}
		
		[global::System.Security.SecuritySafeCritical]
		public void Unselect()
		{
			pInterface.Unselect();
			GC.KeepAlive(this);
		}
		
		public event ScanInitFinishedHandler OnScanInitFinished
		{
			[global::System.Security.SecuritySafeCritical]
			add
			{
				// Combine appends the handler, and Advise follows on every add. The shared count
				// therefore rises by one per add, even when the connection already exists.
				pScanInitFinishedHandler = (ScanInitFinishedHandler)System.Delegate.Combine(pScanInitFinishedHandler, value);
				// Example: adding a ScanFinished handler and then a ScanProgress handler connects
				// once, on the first add (cookie set, count 1). The second add only raises the
				// count to 2.
				Advise(typeof(IScannerEvents), ref iCookieIScannerEvents, ref iCookieIScannerEventsRefCount, pIScannerEventsClass);
			}
			[global::System.Security.SecuritySafeCritical]
			remove
			{
				// Keeps the old delegate so the reference comparison below can tell whether Remove
				// changed anything.
				var pOldScanInitFinishedHandler = pScanInitFinishedHandler;
				pScanInitFinishedHandler = (ScanInitFinishedHandler)System.Delegate.Remove(pScanInitFinishedHandler, value);
				// Called only when the delegate was in the list, so each remove pairs with an
				// earlier add and the shared count does not drop early for the other events.
				if ((object)pOldScanInitFinishedHandler != (object)pScanInitFinishedHandler)
					Unadvise(typeof(IScannerEvents), ref iCookieIScannerEvents, ref iCookieIScannerEventsRefCount);
			}
		}
		
		public event ScanFinishedHandler OnScanFinished
		{
			[global::System.Security.SecuritySafeCritical]
			add
			{
				pScanFinishedHandler = (ScanFinishedHandler)System.Delegate.Combine(pScanFinishedHandler, value);
				Advise(typeof(IScannerEvents), ref iCookieIScannerEvents, ref iCookieIScannerEventsRefCount, pIScannerEventsClass);
			}
			[global::System.Security.SecuritySafeCritical]
			remove
			{
				// Same pattern as the other events: take a snapshot, remove the handler, and call
				// Unadvise only when the delegate list changed.
				var pOldScanFinishedHandler = pScanFinishedHandler;
				pScanFinishedHandler = (ScanFinishedHandler)System.Delegate.Remove(pScanFinishedHandler, value);
				if ((object)pOldScanFinishedHandler != (object)pScanFinishedHandler)
					Unadvise(typeof(IScannerEvents), ref iCookieIScannerEvents, ref iCookieIScannerEventsRefCount);
			}
		}
		
		public event ScanContinueHandler OnScanContinue
		{
			[global::System.Security.SecuritySafeCritical]
			add
			{
				// Continue handlers share the same connection and count as the other three events.
				pScanContinueHandler = (ScanContinueHandler)System.Delegate.Combine(pScanContinueHandler, value);
				Advise(typeof(IScannerEvents), ref iCookieIScannerEvents, ref iCookieIScannerEventsRefCount, pIScannerEventsClass);
			}
			[global::System.Security.SecuritySafeCritical]
			remove
			{
				var pOldScanContinueHandler = pScanContinueHandler;
				pScanContinueHandler = (ScanContinueHandler)System.Delegate.Remove(pScanContinueHandler, value);
				if ((object)pOldScanContinueHandler != (object)pScanContinueHandler)
					Unadvise(typeof(IScannerEvents), ref iCookieIScannerEvents, ref iCookieIScannerEventsRefCount);
			}
		}
		
		public event ScanProgressHandler OnScanProgress
		{
			[global::System.Security.SecuritySafeCritical]
			add
			{
				// Progress handlers join the same shared connection, adding one to the common
				// count.
				pScanProgressHandler = (ScanProgressHandler)System.Delegate.Combine(pScanProgressHandler, value);
				Advise(typeof(IScannerEvents), ref iCookieIScannerEvents, ref iCookieIScannerEventsRefCount, pIScannerEventsClass);
			}
			[global::System.Security.SecuritySafeCritical]
			remove
			{
				var pOldScanProgressHandler = pScanProgressHandler;
				pScanProgressHandler = (ScanProgressHandler)System.Delegate.Remove(pScanProgressHandler, value);
				if ((object)pOldScanProgressHandler != (object)pScanProgressHandler)
					Unadvise(typeof(IScannerEvents), ref iCookieIScannerEvents, ref iCookieIScannerEventsRefCount);
			}
		}
		
		/// <summary>
		/// Holds the monitor on this wrapper so cookie and count updates from concurrent add and
		/// remove calls do not interleave. The finally block always releases it.
		/// </summary>
		[global::System.Security.SecuritySafeCritical]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		internal void Advise(Type type, ref int iCookie, ref int iRefCount, object pEvents)
		{
			System.Threading.Monitor.Enter(this);
			
			try
			{
				// First subscriber: finds the connection point by the GUID of the event interface
				// type through the object's IConnectionPointContainer, then registers pEvents as
				// the sink.
				if (iCookie == 0)
				{
					global::System.Runtime.InteropServices.ComTypes.IConnectionPoint pConnectionPoint = null;
					System.Guid thisEvent = type.GUID;
					// If the COM object does not support connection points, this cast throws
					// InvalidCastException. Advise then exits with the count unchanged and the
					// monitor released.
					var pContainer = (global::System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)pInterface;
					pContainer.FindConnectionPoint(ref thisEvent, out pConnectionPoint);
					pConnectionPoint.Advise(pEvents, out iCookie);
					// The connection point is released right after use and only the cookie is
					// kept. Unadvise looks the point up again.
					if (Marshal.IsComObject(pConnectionPoint)) Marshal.ReleaseComObject(pConnectionPoint);
					// A zero cookie is treated as not connected, so the count does not grow and
					// the next add tries to connect again.
					if (iCookie != 0)
					{
						iRefCount = iRefCount + 1;
					}
				}
				else
				{
					// Already connected, so only the count grows.
					iRefCount = iRefCount + 1;
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		[global::System.Security.SecuritySafeCritical]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		internal void Unadvise(Type type, ref int iCookie, ref int iRefCount)
		{
			// Takes the same lock as Advise, so a disconnect and a new connection cannot overlap.
			System.Threading.Monitor.Enter(this);
			
			try
			{
				// Disconnects only when this call removes the last counted subscriber. With a
				// count of 3, the first call leaves 2 and the second leaves 1. The third
				// disconnects, clears the cookie and leaves 0.
				if (iCookie != 0 && iRefCount == 1)
				{
					System.Runtime.InteropServices.ComTypes.IConnectionPoint pConnectionPoint = null;
					System.Guid thisEvent = type.GUID;
					var pContainer = (global::System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)pInterface;
					pContainer.FindConnectionPoint(ref thisEvent, out pConnectionPoint);
					pConnectionPoint.Unadvise(iCookie);
					if (Marshal.IsComObject(pConnectionPoint)) Marshal.ReleaseComObject(pConnectionPoint);
					
					// Zeroing the cookie lets a later Advise reconnect from scratch.
					iCookie = 0;
				}
				
				// Runs on every call, including the one that dropped the connection; the remove
				// accessors call this only for a handler they actually removed.
				iRefCount = iRefCount - 1;
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// HandleProcessCorruptedStateExceptions lets the catch below also receive corrupted-state
		/// exceptions raised during teardown on the .NET Framework.
		/// </summary>
		[global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)]bool disposing)
		{
			if (disposing)
			{
				// Teardown of events happens only when a connection exists. A count left over
				// without a cookie is not touched.
				if (iCookieIScannerEvents != 0)
				{
					try
					{
						// Forcing the count to 1 makes Unadvise disconnect however many handlers
						// are still attached, and the count then ends at 0. The handler fields
						// themselves are not cleared.
						iCookieIScannerEventsRefCount = 1;
						Unadvise(typeof(IScannerEvents), ref iCookieIScannerEvents, ref iCookieIScannerEventsRefCount);
					}
					catch (global::System.Exception)
					{
						// If disconnecting throws, the cookie is still zeroed, so the wrapper no
						// longer treats itself as connected.
						iCookieIScannerEvents = 0;
					}
				}
				// The interface is released after the disconnect because Unadvise needs pInterface
				// to reach the connection point.
				ReleaseInterface();
			}
			else
			{
				// The non-disposing path skips Unadvise entirely and only releases the reference,
				// adding the debug write.
				ReleaseInterfaceOnFinalize();
			}
		}
		
		public void Dispose()
		{
			Dispose(true);
			// Suppresses finalization once cleanup has run, so no finalizer runs for this object
			// afterwards.
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
		
		/// <summary>
		/// This sink is what gets registered with the connection point. The COM object calls its
		/// IScannerEvents methods, and each one forwards to the handlers stored in the parent
		/// wrapper.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		internal class IScannerEventsClass : CEventClass, IScannerEvents
		{
			/// <summary>
			/// The back reference is read on every callback, so handlers added or removed after
			/// connecting are seen without reconnecting.
			/// </summary>
			public global::DormeTra.RendaVan.Scanner pParent;
			
			[global::System.Security.SecuritySafeCritical]
			public IScannerEventsClass(global::DormeTra.RendaVan.Scanner pparent)
			{
				pParent = pparent;
			}
			
			[global::System.Security.SecuritySafeCritical]
			public virtual void FireScanInitFinished(global::DormeTra.RendaVan.IScanner Scanner, int ErrorCode)
			{
				// Reads the parent's field at fire time. With no handler attached, the loop is
				// skipped and only the Release below runs.
				if (this.pParent.pScanInitFinishedHandler != null)
				{
					// Iterates a snapshot of the invocation list, calling each handler separately
					// so that one failure does not stop the rest.
					System.Delegate[] list = this.pParent.pScanInitFinishedHandler.GetInvocationList();
					int i = 0;
					while (i < list.Length)
					{
						var d0 = (ScanInitFinishedHandler)list[i];
						if (d0 != null)
						{
							// Exceptions from a handler are caught and dropped, so they never
							// propagate back into the COM caller.
							try
							{
								// Each handler receives its own managed wrapper, which
								// ScannerConverter builds from the value AddRef returns for the
								// incoming interface.
								d0(ScannerConverter.InterfaceToClass(AddRef(Scanner) as IScanner), ErrorCode);
							}
							catch (global::System.Exception)
							{
							}
						}
						i++;
					}
				}
				
				// Release is called on the incoming Scanner once, after the loop, whether or not
				// any handler ran.
				Release(Scanner);
				GC.KeepAlive(this);
			}
			
			[global::System.Security.SecuritySafeCritical]
			public virtual void FireScanFinished(global::DormeTra.RendaVan.IScanner Scanner, int ErrorCode)
			{
				// Follows the same flow as FireScanInitFinished, passing ErrorCode unchanged to
				// every handler.
				if (this.pParent.pScanFinishedHandler != null)
				{
					System.Delegate[] list = this.pParent.pScanFinishedHandler.GetInvocationList();
					int i = 0;
					while (i < list.Length)
					{
						var d0 = (ScanFinishedHandler)list[i];
						if (d0 != null)
						{
							try
							{
								d0(ScannerConverter.InterfaceToClass(AddRef(Scanner) as IScanner), ErrorCode);
							}
							catch (global::System.Exception)
							{
							}
						}
						i++;
					}
				}
				
				Release(Scanner);
				GC.KeepAlive(this);
			}

			[global::System.Security.SecuritySafeCritical]
			public virtual void FireScanContinue(global::DormeTra.RendaVan.IScanner Scanner, ref bool Continue)
			{
				// With no continue handler attached, Continue goes back to the COM caller
				// unchanged.
				if (this.pParent.pScanContinueHandler != null)
				{
					System.Delegate[] list = this.pParent.pScanContinueHandler.GetInvocationList();
					int i = 0;
					while (i < list.Length)
					{
						var d0 = (ScanContinueHandler)list[i];
						if (d0 != null)
						{
							try
							{
								// Continue is passed by reference through every handler in order,
								// so each sees the value left by the one before, and the final
								// value returns to the COM caller. A handler that throws may
								// already have changed it.
								d0(ScannerConverter.InterfaceToClass(AddRef(Scanner) as IScanner), ref Continue);
							}
							catch (global::System.Exception)
							{
							}
						}
						i++;
					}
				}
				
				Release(Scanner);
				GC.KeepAlive(this);
			}
			
			[global::System.Security.SecuritySafeCritical]
			public virtual void FireScanProgress(global::DormeTra.RendaVan.IScanner Scanner, int Percent, ref bool Continue)
			{
				// Percent reaches each handler unchanged, while Continue is chained through the
				// handlers as in FireScanContinue.
				if (this.pParent.pScanProgressHandler != null)
				{
					System.Delegate[] list = this.pParent.pScanProgressHandler.GetInvocationList();
					int i = 0;
					while (i < list.Length)
					{
						var d0 = (ScanProgressHandler)list[i];
						if (d0 != null)
						{
							try
							{
								d0(ScannerConverter.InterfaceToClass(AddRef(Scanner) as IScanner), Percent, ref Continue);
							}
							catch (global::System.Exception)
							{
							}
						}
						i++;
					}
				}
				
				// As in the other fire methods, the incoming interface is released once after all
				// handlers.
				Release(Scanner);
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Continue is a ref parameter so a handler can write back a decision, which the sink
		/// returns to the COM caller.
		/// </summary>
		public delegate void ScanContinueHandler(global::DormeTra.RendaVan.Scanner Scanner, ref bool Continue);
		public delegate void ScanFinishedHandler(global::DormeTra.RendaVan.Scanner Scanner, int ErrorCode);
		public delegate void ScanInitFinishedHandler(global::DormeTra.RendaVan.Scanner Scanner, int ErrorCode);
		/// <summary>
		/// Progress handlers receive Percent by value and Continue by reference, and the last value
		/// written wins.
		/// </summary>
		public delegate void ScanProgressHandler(global::DormeTra.RendaVan.Scanner Scanner, int Percent, ref bool Continue);
	}
	
}
#pragma warning restore 1591
#pragma warning restore 1574
#pragma warning restore 1587
#pragma warning restore 108
