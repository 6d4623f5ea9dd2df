/*
 * Wraps a native COM engine object so managed code can drive it: the public constructor creates
 * the object, the internal one adopts an existing one, and both keep it in pInterface. Properties
 * and the Get/Set methods pass calls to pInterface, and returned sub-objects are turned into
 * wrapper classes. Two events, OnModuleStateChange and OnHelp, share a single connection-point
 * sink. Advise attaches that sink on the first subscription and counts any later ones, and
 * Unadvise detaches it when the count drops from one. Dispose detaches any attached sink and then
 * releases the COM object; the non-disposing path only releases it.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Threading;


namespace DormeTra.RendaVan
{
	public class Engine : RendaVanClass, IDisposable
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal override object RendaVanInterface
		{
			[SecuritySafeCritical]
			get
			{
				// Gives code that works through the base type the raw engine object; after
				// disposal this is null.
				return pInterface;
			}
		}

		[SecuritySafeCritical]
		public Engine()
		{
			// Creation happens inside the scope of a CActivationContext, which is disposed when
			// the constructor leaves this block, whether it returns or throws.
			using (CActivationContext actCtx = new CActivationContext())
			{
				strStack = null;

				Guid guid;
				Guid guid2 = new Guid("B8465AE6-2B74-4EC9-94C6-1868EB23072E");
				object pUnk = null;

				guid = typeof(IEngine).GUID;
				// The third argument, 1, asks for an in-process server. The returned HRESULT is
				// kept only to go into the exception below.
				int num = (int)CActivationContext.CoCreateInstance(ref guid2, null, 1u, ref guid, out pUnk);
				IEngine pinterface = (IEngine)pUnk;
				pInterface = pinterface;
				// A failed creation leaves pUnk null, and casting null gives a null pinterface, so
				// failure shows up here rather than at the cast.
				if (pinterface == null)
				{
					throw new COMException("Omnipage SDK directory was not found.", num);
				}
				// Event state starts empty: a cookie of 0 means no sink is attached, and a count
				// of 0 means no subscriptions.
				CDebugObjects.Debug(this);
				this.iCookieIEngineEvents = 0;
				this.iCookieIEngineEventsRefCount = 0;
				pModuleStateChangeHandler = null;
				pHelpHandler = null;
				// One sink object per Engine serves both events, so both share the same cookie and
				// count.
				pIEngineEventsClass = new IEngineEventsClass(this);
			}
		}

		/// <summary>
		/// Adopts an object the caller already holds, with no activation context and no null check.
		/// The cast throws if p does not implement IEngine.
		/// </summary>
		[SecuritySafeCritical]
		internal Engine(object p)
		{
			strStack = null;
			pInterface = (IEngine)p;
			CDebugObjects.Debug(this);
			this.iCookieIEngineEvents = 0;
			this.iCookieIEngineEventsRefCount = 0;
			pModuleStateChangeHandler = null;
			pHelpHandler = null;
			pIEngineEventsClass = new IEngineEventsClass(this);

		}


		/// <summary>
		/// Release errors are swallowed and pInterface is set to null anyway. Any member used after
		/// this dereferences null and throws NullReferenceException.
		/// </summary>
		[SecuritySafeCritical]
		private void ReleaseInterface()
		{
			try
			{
				IEngine pinterface = pInterface;
				if (pinterface != null)
				{
					Marshal.ReleaseComObject(pinterface);
				}
			}
			catch (Exception)
			{
			}
			pInterface = null;
		}

		/// <summary>
		/// Does the same release as ReleaseInterface, but first writes strStack to debug output
		/// when it is set. Both constructors set it to null.
		/// </summary>
		[SecuritySafeCritical]
		private void ReleaseInterfaceOnFinalize()
		{
			if (strStack != null)
			{
				Debug.Write(strStack);
			}
			try
			{
				IEngine pinterface = pInterface;
				if (pinterface != null)
				{
					Marshal.ReleaseComObject(pinterface);
				}
			}
			catch (Exception)
			{
			}
			pInterface = null;
		}

		public int Version
		{
			[SecuritySafeCritical]
			get
			{
				int version = pInterface.Version;
				// Keeps this wrapper reachable until the native call has returned, so it cannot be
				// collected and its interface released in the middle of the call. Every forwarding
				// member below ends the same way.
				GC.KeepAlive(this);
				return version;
			}
		}

		public string SerialNumber
		{
			[SecuritySafeCritical]
			get
			{
				string serialNumber = pInterface.SerialNumber;
				GC.KeepAlive(this);
				return serialNumber;
			}
		}

		public IntPtr WindowHandle
		{
			[SecuritySafeCritical]
			get
			{
				IntPtr windowHandle = pInterface.WindowHandle;
				GC.KeepAlive(this);
				return windowHandle;
			}
			[SecuritySafeCritical]
			set
			{
				pInterface.WindowHandle = value;
				GC.KeepAlive(this);
			}
		}

		public string ProductName
		{
			[SecuritySafeCritical]
			get
			{
				string productName = pInterface.ProductName;
				GC.KeepAlive(this);
				return productName;
			}
			[SecuritySafeCritical]
			set
			{
				pInterface.ProductName = value;
				GC.KeepAlive(this);
			}
		}

		public int TimeOut
		{
			[SecuritySafeCritical]
			get
			{
				int timeOut = pInterface.TimeOut;
				GC.KeepAlive(this);
				return timeOut;
			}
			[SecuritySafeCritical]
			set
			{
				pInterface.TimeOut = value;
				GC.KeepAlive(this);
			}
		}

		[SecuritySafeCritical]
		public void GetDocuments(out Documents Documents)
		{
			// The raw collection from the engine is turned into its managed wrapper before it is
			// handed out. The other Get methods that return objects follow this pattern.
			Documents = DocumentsWrapper.InterfaceToClass(pInterface.Documents);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void GetModuleInfos(out ModuleInfos ModuleInfos)
		{
			ModuleInfos = ModuleInfosWrapper.InterfaceToClass(pInterface.ModuleInfos);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void GetUILanguages(out UILanguages UILanguages)
		{
			UILanguages = UILanguagesWrapper.InterfaceToClass(pInterface.UILanguages);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void GetScanners(out Scanners Scanners)
		{
			Scanners = ScannersWrapper.InterfaceToClass(pInterface.Scanners);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void GetConverters(out Converters Converters)
		{
			Converters = ConvertersWrapper.InterfaceToClass(pInterface.Converters);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void GetVerticalDictionaries(out VerticalDictionaries VertDicts)
		{
			VertDicts = VerticalDictionariesWrapper.InterfaceToClass(pInterface.VerticalDictionaries);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void GetRecognitionLanguages(out RecognitionLanguages RecognitionLanguages)
		{
			RecognitionLanguages = RecognitionLanguagesWrapper.InterfaceToClass(pInterface.RecognitionLanguages);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void GetSpellLanguages(out SpellLanguages SpellLanguages)
		{
			SpellLanguages = SpellLanguagesWrapper.InterfaceToClass(pInterface.SpellLanguages);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void GetBarcodeTypes(out BarcodeTypes BarcodeTypes)
		{
			BarcodeTypes = BarcodeTypesWrapper.InterfaceToClass(pInterface.BarcodeTypes);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void GetImageFiles(out ImageFiles ImageFiles)
		{
			ImageFiles = ImageFilesWrapper.InterfaceToClass(pInterface.ImageFiles);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void GetMemoryBitmaps(out MemoryBitmaps MemoryBitmaps)
		{
			MemoryBitmaps = MemoryBitmapsWrapper.InterfaceToClass(pInterface.MemoryBitmaps);
			GC.KeepAlive(this);
		}

		public LANGUAGES UILang
		{
			[SecuritySafeCritical]
			get
			{
				LANGUAGES uILang = pInterface.UILang;
				GC.KeepAlive(this);
				return uILang;
			}
			[SecuritySafeCritical]
			set
			{
				pInterface.UILang = value;
				GC.KeepAlive(this);
			}
		}

		[SecuritySafeCritical]
		public void GetUDManager(out UDManager UDManager)
		{
			UDManager = UDManagerWrapper.InterfaceToClass(pInterface.UDManager);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void GetSettingManager (out SettingManager SettingManager)
		{
			SettingManager = SettingManagerWrapper.InterfaceToClass(pInterface.SettingManager);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void SetDialogFolderPath([In] DIALOG_FOLDER Type, [In] string Path)
		{
			pInterface.SetDialogFolderPath(Type, Path);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public string GetDialogFolderPath([In] DIALOG_FOLDER Type)
		{
			string dialogFolderPath = pInterface.GetDialogFolderPath(Type);
			GC.KeepAlive(this);
			return dialogFolderPath;
		}

		public int ProcessID
		{
			[SecuritySafeCritical]
			get
			{
				int processID = pInterface.ProcessID;
				GC.KeepAlive(this);
				return processID;
			}
		}

		/// <summary>
		/// Any argument the caller leaves out is passed to the engine as an empty string.
		/// </summary>
		[SecuritySafeCritical]
		public void Init([In][Optional][DefaultParameterValue("")] string CompanyName, [In][Optional][DefaultParameterValue("")] string ProductName, [In][Optional][DefaultParameterValue("")] string OEMLicenseFileName, [In][Optional][DefaultParameterValue("")] string OEMLicenseKey)
		{
			pInterface.Init(CompanyName, ProductName, OEMLicenseFileName, OEMLicenseKey);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void SetDefaults()
		{
			pInterface.SetDefaults();
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void SaveSettings([In] string FileName)
		{
			pInterface.SaveSettings(FileName);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void LoadSettings([In] string FileName)
		{
			pInterface.LoadSettings(FileName);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void LoadLicenseFile([In] string FileName, [In] int OEMID, [In] int OEMPW)
		{
			pInterface.LoadLicenseFile(FileName, OEMID, OEMPW);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsMultiPageFormat([In] IMF_FORMAT ImgFileFormat)
		{
			bool result = pInterface.IsMultiPageFormat(ImgFileFormat);
			GC.KeepAlive(this);
			return result;
		}

		[SecuritySafeCritical]
		public string GetErrorInfo([In] int Error, out string Name)
		{
			// Returns the description for an engine error code and supplies its name through the
			// out parameter.
			string errorInfo = pInterface.GetErrorInfo(Error, out Name);
			GC.KeepAlive(this);
			return errorInfo;
		}

		[SecuritySafeCritical]
		public void GetWFFileInfo([In] string FileName, out WFDescInfo WFDescInfo)
		{
			WFDescInfo = WFDescInfoWrapper.InterfaceToClass(pInterface.GetWFFileInfo(FileName));
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void Links([In] LINKTYPE Type, out Links Links)
		{
			Links = LinksWrapper.InterfaceToClass(pInterface.Links(Type));
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void GetEmptyWFInfo(out WFDescInfo WFDescInfo)
		{
			WFDescInfo = WFDescInfoWrapper.InterfaceToClass(pInterface.GetEmptyWFInfo());
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void GetFormTemplateLibraries(out FormTemplateLibraries FormTemplateLibraries)
		{
			FormTemplateLibraries = FormTemplateLibrariesWrapper.InterfaceToClass(pInterface.FormTemplateLibraries);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void GetDocumentClassifierProjects(out DocumentClassifierProjects DocumentClassifierProjects)
		{
			DocumentClassifierProjects = DocumentClassifierProjectsWrapper.InterfaceToClass(pInterface.DocumentClassifierProjects);
			GC.KeepAlive(this);
		}

		public event ModuleStateChangeHandler OnModuleStateChange
		{
			[SecuritySafeCritical]
			add
			{
				pModuleStateChangeHandler = (ModuleStateChangeHandler)Delegate.Combine(pModuleStateChangeHandler, value);
				// Advise runs on every add. Only the first one attaches the sink; each later one
				// raises the shared count.
				this.Advise(typeof(IEngineEvents), ref this.iCookieIEngineEvents, ref this.iCookieIEngineEventsRefCount, this.pIEngineEventsClass);
			}
			[SecuritySafeCritical]
			remove
			{
				// Delegate.Remove returns the same instance when value was never subscribed, so
				// comparing references shows whether a handler was really removed. Only a real
				// removal lowers the shared count.
				ModuleStateChangeHandler previous = pModuleStateChangeHandler;
				pModuleStateChangeHandler = (ModuleStateChangeHandler)Delegate.Remove(pModuleStateChangeHandler, value);
				if (!object.ReferenceEquals(previous, pModuleStateChangeHandler))
				{
					this.Unadvise(typeof(IEngineEvents), ref this.iCookieIEngineEvents, ref this.iCookieIEngineEventsRefCount);
				}
			}
		}

		public event HelpHandler OnHelp
		{
			[SecuritySafeCritical]
			add
			{
				pHelpHandler = (HelpHandler)Delegate.Combine(pHelpHandler, value);
				this.Advise(typeof(IEngineEvents), ref this.iCookieIEngineEvents, ref this.iCookieIEngineEventsRefCount, this.pIEngineEventsClass);
			}
			[SecuritySafeCritical]
			remove
			{
				HelpHandler previous = pHelpHandler;
				pHelpHandler = (HelpHandler)Delegate.Remove(pHelpHandler, value);
				if (!object.ReferenceEquals(previous, pHelpHandler))
				{
					this.Unadvise(typeof(IEngineEvents), ref this.iCookieIEngineEvents, ref this.iCookieIEngineEventsRefCount);
				}
			}
		}

		/// <summary>
		/// Serialized with a Monitor on this Engine. The connection point is found through
		/// pInterface's IConnectionPointContainer and released after use, and only the cookie is
		/// kept. Example: subscribing OnHelp twice and OnModuleStateChange once attaches once and
		/// leaves the count at 3.
		/// </summary>
		[SecuritySafeCritical]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal void Advise(Type type, ref int iCookie, ref int iRefCount, object pEvents)
		{
			Monitor.Enter(this);
			try
			{
				if (iCookie == 0)
				{
					System.Runtime.InteropServices.ComTypes.IConnectionPoint connPt = null;
					Guid riid = type.GUID;
					((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)pInterface).FindConnectionPoint(ref riid, out connPt);
					connPt.Advise(pEvents, out iCookie);
					if (Marshal.IsComObject(connPt)) Marshal.ReleaseComObject(connPt);
					// A zero cookie means Advise did not attach, so the count is not raised and
					// the next add tries again.
					if (iCookie != 0)
					{
						++iRefCount;
					}
				}
				else 
				{
					++iRefCount;
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Detaches only when the sink is attached and exactly one subscription remains. Continuing
		/// the example, removing the three handlers takes the count 3→2→1, and the third removal
		/// detaches, which sets the cookie to 0 and the count to 0.
		/// </summary>
		[SecuritySafeCritical]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal void Unadvise(Type type, ref int iCookie, ref int iRefCount)
		{
			Monitor.Enter(this);
			try
			{
				if (iCookie != 0 && iRefCount == 1)
				{
					System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP = null;
					Guid riid = type.GUID;
					((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)pInterface).FindConnectionPoint(ref riid, out pCP);
					pCP.Unadvise(iCookie);
					if (Marshal.IsComObject(pCP)) Marshal.ReleaseComObject(pCP);
					// Clearing the cookie lets a later Advise attach a fresh sink.
					iCookie = 0;
				}
				// This decrement also runs when no sink was attached; the remove accessors call
				// this only for a handler they actually removed.
				--iRefCount;
			}
			finally
			{
				Monitor.Exit(this);
			}

		}

		/// <summary>
		/// HandleProcessCorruptedStateExceptions lets the catch below also receive corrupted-state
		/// exceptions raised while detaching.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				if (this.iCookieIEngineEvents != 0)
				{
					try
					{
						// Setting the count to 1 makes Unadvise detach now, however many handlers
						// are still subscribed.
						this.iCookieIEngineEventsRefCount = 1;
						this.Unadvise(typeof(IEngineEvents), ref this.iCookieIEngineEvents, ref this.iCookieIEngineEventsRefCount);
					}
					catch (Exception)
					{
						// If detaching fails, the cookie is still cleared so the engine is treated
						// as having no sink attached.
						this.iCookieIEngineEvents = 0;
					}
				}
				// The sink is detached before the interface is released, because Unadvise reaches
				// the connection point through pInterface.
				ReleaseInterface();
			}
			else
			{
				ReleaseInterfaceOnFinalize();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			// Disposal has already released the interface, so the finalizer call is suppressed.
			// KeepAlive holds this object until both calls have finished.
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}



		#region "Delegates"


		public delegate void HelpHandler(HELPCALLER HELPCALLER, IntPtr HandleCaller, HELPTYPE HELPTYPE, int HelpItem);

		public delegate void ModuleStateChangeHandler(string Path, string Module, MODULESTATUS Status);


		#endregion


		/// <summary>
		/// Connection-point cookie for the shared sink; 0 means it is not attached.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal int iCookieIEngineEvents;

		/// <summary>
		/// Number of event subscriptions counted against the one sink, across both events.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal int iCookieIEngineEventsRefCount;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal IEngineEventsClass pIEngineEventsClass;

		/// <summary>
		/// The wrapped engine object. It is set by a constructor and becomes null after either
		/// release method.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal IEngine pInterface;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal ModuleStateChangeHandler pModuleStateChangeHandler;


		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal HelpHandler pHelpHandler;

		/// <summary>
		/// Sink passed to the connection point. The engine calls its Fire methods, and they raise
		/// the parent's events.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal class IEngineEventsClass : CEventClass, IEngineEvents
		{
			public Engine pParent;
			[SecuritySafeCritical]
			public IEngineEventsClass(Engine pparent)
			{
				pParent = pparent;
			}

			[SecuritySafeCritical]
			public virtual void FireModuleStateChange([In] string Path, [In] string Module, [In] MODULESTATUS Status)
			{
				if (pParent.pModuleStateChangeHandler != null)
				{
					// Each handler in the invocation list is called on its own, so one that throws
					// does not stop the rest. Its exception is swallowed instead of reaching the
					// engine that fired the event.
					Delegate[] invocationList = pParent.pModuleStateChangeHandler.GetInvocationList();
					for (int i = 0; i < invocationList.Length; i++)
					{
						Delegate del = invocationList[i];
						if (!(del == null))
						{
							try
							{
								ModuleStateChangeHandler moduleStateChangeHandler = (ModuleStateChangeHandler)del;
								moduleStateChangeHandler(Path, Module, Status);
							}
							catch (Exception)
							{
							}
						}
					}
				}
				// Keeps the sink reachable until every handler has returned.
				GC.KeepAlive(this);
			}

			[SecuritySafeCritical]
			public virtual void FireHelp([In] HELPCALLER HELPCALLER, IntPtr HandleCaller, [In] HELPTYPE HELPTYPE, [In] int HelpItem)
			{
				if (pParent.pHelpHandler != null)
				{
					Delegate[] invocationList = pParent.pHelpHandler.GetInvocationList();
					for (int i = 0; i < invocationList.Length; i++)
					{
						Delegate del = invocationList[i];
						if (!(del == null))
						{
							try
							{
								HelpHandler l_OnHelpHandler = (HelpHandler)del;
								l_OnHelpHandler(HELPCALLER, HandleCaller, HELPTYPE, HelpItem);
							}
							catch (Exception)
							{
							}
						}
					}
				}
				// Has the same handler isolation and KeepAlive as FireModuleStateChange, here for
				// the help callback.
				GC.KeepAlive(this);
			}
		}
	}
}
