/*
 * Wraps one COM document-classifier project held in pInterface. It forwards properties and calls
 * (classes, meta and stop words, saving, training, classifying) and converts wrapper objects to
 * interfaces going in and interfaces to wrappers coming out. Six delegate fields back the public
 * events, and all of them share one sink object that is joined to the COM connection point through
 * a cookie and a subscription count guarded by a lock. Dispose(true) disconnects the sink before
 * releasing the interface, while Dispose(false) only releases it. The DEBUG define keeps the
 * Debug.Write call in the release path compiled in.
 */
#define DEBUG

using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Collections;
using System.Threading;
using System.Diagnostics;
using System.ComponentModel;

namespace DormeTra.RendaVan
{
	/// <summary>
	/// RendaVanInterface hands the base class the same pInterface object the members here call, so
	/// the base sees null once either release path has run.
	/// </summary>
	public class DocumentClassifierProject : DormeTra.RendaVan.RendaVanClass, IDisposable
	{
		#region Delegates


		/// <summary>
		/// The class events hand subscribers a wrapped class together with its UniqueID, and the
		/// sink builds the wrapper separately for each subscriber.
		/// </summary>
		public delegate void ClassAddedHandler(DormeTra.RendaVan.DocumentClassifierClass Class, System.IntPtr UniqueID);
		public delegate void ClassNameChangedHandler(DormeTra.RendaVan.DocumentClassifierClass Class, System.IntPtr UniqueID, string Name);
		public delegate void ClassRemovedHandler(DormeTra.RendaVan.DocumentClassifierClass Class, System.IntPtr UniqueID);
		

		#region Other delegates




		/// <summary>
		/// Success is declared as a one-byte boolean so the signature lines up with the matching
		/// sink method.
		/// </summary>
		public delegate void ClassificationReadyHandler([MarshalAs(UnmanagedType.U1)] bool Success);
		
		/// <summary>
		/// The sink passes all four values through unchanged from the COM object.
		/// </summary>
		public delegate void ProgressHandler(int OverallPercent, int Percent, string File, int Page);
		
		public delegate void ProjectTrainedHandler([MarshalAs(UnmanagedType.U1)] bool Success);

		#endregion


		#endregion

		#region Declarations

		/// <summary>
		/// A cookie of zero means the sink is not connected, and any other value is the one Advise
		/// got back and Unadvise must hand in to disconnect.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal int iCookieIDocumentClassifierProjectEvents = 0;
		/// <summary>
		/// Counts subscriptions across all six events: Advise raises it, and Unadvise lowers it and
		/// disconnects only while it is 1.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal int iCookieIDocumentClassifierProjectEventsRefCount = 0;
		/// <summary>
		/// This is the single sink passed to every Advise call, whichever event was subscribed, so
		/// the COM side sees only one connection.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal DocumentClassifierProject.IDocumentClassifierProjectEventsClass pIDocumentClassifierProjectEventsClass = null;

		/// <summary>
		/// Both release paths set this to null, and the forwarding members read it directly.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal IDocumentClassifierProject pInterface = null;
		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal override object RendaVanInterface { [System.Security.SecuritySafeCritical] get { return this.pInterface; } }

		/// <summary>
		/// The six handler fields are built up by the event accessors and read by the sink's Fire
		/// methods at the moment an event arrives.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal DocumentClassifierProject.ClassAddedHandler pClassAddedHandler = null;
		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal DocumentClassifierProject.ClassRemovedHandler pClassRemovedHandler = null;
		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal DocumentClassifierProject.ClassNameChangedHandler pClassNameChangedHandler = null;
		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal DocumentClassifierProject.ProjectTrainedHandler pProjectTrainedHandler = null;
		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal DocumentClassifierProject.ProgressHandler pProgressHandler = null;
		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal DocumentClassifierProject.ClassificationReadyHandler pClassificationReadyHandler = null;


		#endregion

		#region Constructors

		/// <summary>
		/// The cast of p to IDocumentClassifierProject throws if p does not support that interface,
		/// and a null p leaves pInterface null.
		/// </summary>
		[System.Security.SecuritySafeCritical]
		internal DocumentClassifierProject(object p)
		{
			strStack = null;
			pInterface = (IDocumentClassifierProject) p;
			CDebugObjects.Debug(this);
			iCookieIDocumentClassifierProjectEvents = 0;
			iCookieIDocumentClassifierProjectEventsRefCount = 0;
			pClassAddedHandler = null;
			pClassRemovedHandler = null;
			pClassNameChangedHandler = null;
			pProjectTrainedHandler = null;
			pProgressHandler = null;
			pClassificationReadyHandler = null;
			// The sink is created last and keeps this instance as its parent, so the handler
			// fields above must already be set when it is built.
			pIDocumentClassifierProjectEventsClass = new DocumentClassifierProject.IDocumentClassifierProjectEventsClass(this);
		}
		/// <summary>
		/// Called only from Dispose(true), after the sink has been disconnected, because Unadvise
		/// still needs pInterface to find the connection point.
		/// </summary>
		[System.Security.SecuritySafeCritical]
		private void ReleaseInterface()
		{
			try
			{
				IDocumentClassifierProject p = this.pInterface;
				if (p != null)
				{
					// ReleaseComObject lowers the runtime wrapper's reference count. Any exception
					// is swallowed so that disposal still reaches the line that clears the field.
					Marshal.ReleaseComObject(p);
				}
			}
			catch (Exception)
			{
			}
			// pInterface is cleared even if the release threw, so a second Dispose finds null and
			// skips the release.
			this.pInterface = null;
		}
		/// <summary>
		/// The Dispose(false) path, which skips Unadvise and only releases the interface.
		/// </summary>
		[System.Security.SecuritySafeCritical]
		private void ReleaseInterfaceFromFinalizer()
		{
			if (this.strStack != null)
			{
				// strStack is reset to null in the constructor, so text is written here only if
				// something else has set it since.
				Debug.Write(this.strStack);
			}
			try
			{
				IDocumentClassifierProject p = this.pInterface;
				if (p != null)
				{
					Marshal.ReleaseComObject(p);
				}
			}
			catch (Exception)
			{
			}
			this.pInterface = null;
		}

	


		#endregion

		#region Functions

		/// <summary>
		/// The raw COM enumerator is wrapped in ComEnumeratorWrapper so foreach can walk the
		/// project's classes.
		/// </summary>
		[System.Security.SecuritySafeCritical]
		public IEnumerator GetEnumerator()
		{
			System.Collections.IEnumerator result = new ComEnumeratorWrapper(this.pInterface.GetEnumerator());
			// KeepAlive comes after the interop call so this wrapper stays reachable until the
			// call returns; without it the collector could treat this as dead once pInterface was
			// read. Most of the other forwarding members follow the same call, then KeepAlive,
			// then return order.
			System.GC.KeepAlive(this);
			return result;
		}
		[System.Security.SecuritySafeCritical]
		public void GetItem([In] object NameOrIndex, out DormeTra.RendaVan.DocumentClassifierClass Class)
		{
			// NameOrIndex goes to the COM indexer unchanged, and the interface it returns is
			// mapped to a wrapper.
			Class = DocumentClassifierClassMapper.InterfaceToClass(this.pInterface[NameOrIndex]);
			System.GC.KeepAlive(this);
			return;
		}
		public int Count { [System.Security.SecuritySafeCritical] get { int result = this.pInterface.Count; System.GC.KeepAlive(this); return result; } }
		[System.Security.SecuritySafeCritical]
		public void GetEngine(out DormeTra.RendaVan.Engine Engine)
		{
			// The engine interface read from the project is converted to an Engine wrapper before
			// it is handed out.
			Engine = EngineWrapper.InterfaceToClass(this.pInterface.Engine);
			System.GC.KeepAlive(this);
			return;
		}
		/// <summary>
		/// This COM-supplied identity is what Equals and GetHashCode rely on.
		/// </summary>
		public System.IntPtr UniqueID { [System.Security.SecuritySafeCritical] get { System.IntPtr result = this.pInterface.UniqueID; System.GC.KeepAlive(this); return result; } }
		/// <summary>
		/// Two wrappers are equal when their COM objects report the same UniqueID, even if they are
		/// different managed instances.
		/// </summary>
		[System.Security.SecuritySafeCritical]
		public override bool Equals([In] object obj)
		{
			// A null argument, or one that is not a DocumentClassifierProject, yields false before
			// any COM call is made.
			DormeTra.RendaVan.DocumentClassifierProject other = obj as DormeTra.RendaVan.DocumentClassifierProject;
			if (other == null)
			{
				return false;
			}
			// Each UniqueID read is a separate COM call, one on this object and one on other.
			System.IntPtr uniqueId = this.UniqueID;
			bool result = other.UniqueID == uniqueId;
			System.GC.KeepAlive(this);
			return result;
		}
		/// <summary>
		/// Keeps the low 32 bits of the 64-bit ID. For example, 0x100000005 becomes 5, the same
		/// hash as ID 5; equal IDs still give equal hashes, as Equals requires.
		/// </summary>
		[System.Security.SecuritySafeCritical]
		public override int GetHashCode()
		{
			int result = unchecked((int) this.UniqueID.ToInt64());
			System.GC.KeepAlive(this);
			return result;
		}
		/// <summary>
		/// Editable, Dirty and Trained read live COM state on each access and are not cached here.
		/// </summary>
		public bool Editable { [System.Security.SecuritySafeCritical] get { bool result = this.pInterface.Editable; System.GC.KeepAlive(this); return result; } }
		public bool Dirty { [System.Security.SecuritySafeCritical] get { bool result = this.pInterface.Dirty; System.GC.KeepAlive(this); return result; } }
		/// <summary>
		/// Name and ConfidenceThreshold are the only properties in this group that also have
		/// setters, and both write straight to the COM object.
		/// </summary>
		public string Name { [System.Security.SecuritySafeCritical] get { string result = this.pInterface.Name; System.GC.KeepAlive(this); return result; } [System.Security.SecuritySafeCritical] set { this.pInterface.Name = value; System.GC.KeepAlive(this); return; } }
		public bool Trained { [System.Security.SecuritySafeCritical] get { bool result = this.pInterface.Trained; System.GC.KeepAlive(this); return result; } }
		/// <summary>
		/// The array comes straight from the COM call and is not copied or filtered here.
		/// </summary>
		public string[] Warnings { [System.Security.SecuritySafeCritical] get { string[] result = this.pInterface.Warnings; System.GC.KeepAlive(this); return result; } }
		public int ConfidenceThreshold { [System.Security.SecuritySafeCritical] get { int result = this.pInterface.ConfidenceThreshold; System.GC.KeepAlive(this); return result; } [System.Security.SecuritySafeCritical] set { this.pInterface.ConfidenceThreshold = value; System.GC.KeepAlive(this); return; } }
		[System.Security.SecuritySafeCritical]
		public void GetSettingManager(out DormeTra.RendaVan.SettingManager SettingManager)
		{
			// The returned interface is converted to a SettingManager wrapper.
			SettingManager = SettingManagerWrapper.InterfaceToClass(this.pInterface.SettingManager);
			System.GC.KeepAlive(this);
			return;
		}
		[System.Security.SecuritySafeCritical]
		public void GetAlienClass(out DormeTra.RendaVan.DocumentClassifierClass Class)
		{
			// The alien class comes from its own COM property rather than from the indexer, but it
			// is mapped to the same wrapper type.
			Class = DocumentClassifierClassMapper.InterfaceToClass(this.pInterface.AlienClass);
			System.GC.KeepAlive(this);
			return;
		}
		public DormeTra.RendaVan.DOCCLASSIFIER Classifier { [System.Security.SecuritySafeCritical] get { DormeTra.RendaVan.DOCCLASSIFIER result = this.pInterface.Classifier; System.GC.KeepAlive(this); return result; } [System.Security.SecuritySafeCritical] set { this.pInterface.Classifier = value; System.GC.KeepAlive(this); return; } }
		/// <summary>
		/// Cache has no getter; the value is marshalled as a one-byte boolean.
		/// </summary>
		public bool Cache { [param: MarshalAs(UnmanagedType.U1)][System.Security.SecuritySafeCritical] set { this.pInterface.Cache = value; System.GC.KeepAlive(this); return; } }
		public DormeTra.RendaVan.DCProjectType Type { [System.Security.SecuritySafeCritical] get { DormeTra.RendaVan.DCProjectType result = this.pInterface.Type; System.GC.KeepAlive(this); return result; } [System.Security.SecuritySafeCritical] set { this.pInterface.Type = value; System.GC.KeepAlive(this); return; } }
		/// <summary>
		/// The meta-word and stop-word methods come in Get, Set and GetDefault triples per
		/// language, each forwarding Language unchanged and returning or passing arrays as they
		/// are.
		/// </summary>
		[System.Security.SecuritySafeCritical]
		public DormeTra.RendaVan.DCMETAWORD[] GetMetaWords([In] DormeTra.RendaVan.LANGUAGES Language)
		{
			DormeTra.RendaVan.DCMETAWORD[] result = this.pInterface.GetMetaWords(Language);
			System.GC.KeepAlive(this);
			return result;
		}
		[System.Security.SecuritySafeCritical]
		public void SetMetaWords([In] DormeTra.RendaVan.LANGUAGES Language, [In] DormeTra.RendaVan.DCMETAWORD[] MetaWords)
		{
			// The MetaWords array goes to COM as it is, with no checks on null or length here.
			this.pInterface.SetMetaWords(Language, MetaWords);
			System.GC.KeepAlive(this);
			return;
		}
		[System.Security.SecuritySafeCritical]
		public DormeTra.RendaVan.DCMETAWORD[] GetDefaultMetaWords([In] DormeTra.RendaVan.LANGUAGES Language)
		{
			DormeTra.RendaVan.DCMETAWORD[] result = this.pInterface.GetDefaultMetaWords(Language);
			System.GC.KeepAlive(this);
			return result;
		}
		[System.Security.SecuritySafeCritical]
		public string[] GetStopWords([In] DormeTra.RendaVan.LANGUAGES Language)
		{
			string[] result = this.pInterface.GetStopWords(Language);
			System.GC.KeepAlive(this);
			return result;
		}
		/// <summary>
		/// StopWords is passed to COM unchanged; reading the list back goes through GetStopWords
		/// with the same language.
		/// </summary>
		[System.Security.SecuritySafeCritical]
		public void SetStopWords([In] DormeTra.RendaVan.LANGUAGES Language, [In] string[] StopWords)
		{
			this.pInterface.SetStopWords(Language, StopWords);
			System.GC.KeepAlive(this);
			return;
		}
		[System.Security.SecuritySafeCritical]
		public string[] GetDefaultStopWords([In] DormeTra.RendaVan.LANGUAGES Language)
		{
			string[] result = this.pInterface.GetDefaultStopWords(Language);
			System.GC.KeepAlive(this);
			return result;
		}
		/// <summary>
		/// EmbeddingDocument defaults to null and always passes through
		/// DocumentUnwrapper.ClassToInterface before COM sees it.
		/// </summary>
		[System.Security.SecuritySafeCritical]
		public void Save([In] string Project, [In][Optional][DefaultParameterValue(null)] DormeTra.RendaVan.Document EmbeddingDocument)
		{
			this.pInterface.Save(Project, DocumentUnwrapper.ClassToInterface(EmbeddingDocument));
			System.GC.KeepAlive(this);
			return;
		}
		[System.Security.SecuritySafeCritical]
		public void Add([In] string Name, out DormeTra.RendaVan.DocumentClassifierClass DocumentClassifierClass)
		{
			// The interface returned by the COM Add is mapped to a wrapper, so the caller gets a
			// wrapper for the new class.
			DocumentClassifierClass = DocumentClassifierClassMapper.InterfaceToClass(this.pInterface.Add(Name));
			System.GC.KeepAlive(this);
			return;
		}
		[System.Security.SecuritySafeCritical]
		public void Remove([In] object IndexOrClass)
		{
			// Unlike GetItem, which passes its key unchanged, the argument here goes through
			// ComObjectConverter.ObjectToObject before reaching COM.
			this.pInterface.Remove(ComObjectConverter.ObjectToObject(IndexOrClass));
			System.GC.KeepAlive(this);
			return;
		}
		[System.Security.SecuritySafeCritical]
		public void ItemByUniqueID([In] System.IntPtr ID, out DormeTra.RendaVan.DocumentClassifierClass Class)
		{
			// The class is looked up by the same kind of IntPtr ID that the class events report.
			Class = DocumentClassifierClassMapper.InterfaceToClass(this.pInterface.ItemByUniqueID(ID));
			System.GC.KeepAlive(this);
			return;
		}
		[System.Security.SecuritySafeCritical]
		public string[] Check()
		{
			// Returns the string array the COM Check call produces, without changing it.
			string[] result = this.pInterface.Check();
			System.GC.KeepAlive(this);
			return result;
		}
		[System.Security.SecuritySafeCritical]
		public int CalculateBestConfidence([In] double MisClassified, [In] double FalseNegative, [In] double FalsePositive)
		{
			// The three rates go to COM unchanged, and the integer it returns is passed straight
			// back.
			int result = this.pInterface.CalculateBestConfidence(MisClassified, FalseNegative, FalsePositive);
			System.GC.KeepAlive(this);
			return result;
		}
		[System.Security.SecuritySafeCritical]
		public void Train([In][Optional][MarshalAs(UnmanagedType.U1)][DefaultParameterValue(false)] bool Async)
		{
			this.pInterface.Train(Async);
			System.GC.KeepAlive(this);
			return;
		}
		[System.Security.SecuritySafeCritical]
		public void CancelAsynchronousCall()
		{
			// Forwards to the COM object with no local state to reset.
			this.pInterface.CancelAsynchronousCall();
			System.GC.KeepAlive(this);
			return;
		}
		[System.Security.SecuritySafeCritical]
		public bool WaitForTrained([In][Optional][DefaultParameterValue(- 1)] int Milliseconds)
		{
			bool result = this.pInterface.WaitForTrained(Milliseconds);
			System.GC.KeepAlive(this);
			return result;
		}
		[System.Security.SecuritySafeCritical]
		public void ClearCache()
		{
			// Forwards to the COM object; nothing is cached on this side.
			this.pInterface.ClearCache();
			System.GC.KeepAlive(this);
			return;
		}
		[System.Security.SecuritySafeCritical]
		public DormeTra.RendaVan.DCMatchDecision GetDecision([In] DormeTra.RendaVan.DocumentClassifierClass PredictedClass, [In] DormeTra.RendaVan.DocumentClassifierClass TargetClass, [In] int Confidence, [In][Optional] object Treshold, [In][Optional] object ProjectType)
		{
			// Both class wrappers become interfaces through ComObjectConverter.ClassToInterface,
			// while Treshold and ProjectType pass through as plain objects.
			DormeTra.RendaVan.DCMatchDecision result = this.pInterface.GetDecision(ComObjectConverter.ClassToInterface(PredictedClass), ComObjectConverter.ClassToInterface(TargetClass), Confidence, Treshold, ProjectType);
			System.GC.KeepAlive(this);
			return result;
		}
		[System.Security.SecuritySafeCritical]
		public DormeTra.RendaVan.DCMatchDecision GetDecisionByName([In] string PredictedClass, [In] string TargetClass, [In] int Confidence, [In][Optional] object Treshold, [In][Optional] object ProjectType)
		{
			// The same decision as GetDecision, but the classes are named by strings, so no
			// conversion is needed.
			DormeTra.RendaVan.DCMatchDecision result = this.pInterface.GetDecisionByName(PredictedClass, TargetClass, Confidence, Treshold, ProjectType);
			System.GC.KeepAlive(this);
			return result;
		}
		/// <summary>
		/// The predicted class arrives in a local interface variable because the COM out parameter
		/// has the interface type and has to be mapped to a wrapper afterwards. ConfidenceLevel,
		/// Result and Confident are written straight through.
		/// </summary>
		[System.Security.SecuritySafeCritical]
		public void ClassifyPage([In] DormeTra.RendaVan.Page Page, out DormeTra.RendaVan.DocumentClassifierClass PredictedClass, out int ConfidenceLevel, out DormeTra.RendaVan.DOCCLASSIFICATIONINFO[] Result, out bool Confident, [In][Optional][MarshalAs(UnmanagedType.U1)][DefaultParameterValue(false)] bool Async)
		{
			DormeTra.RendaVan.IDocumentClassifierClass predictedInterface = null;
			// Page is unwrapped to its interface before the call.
			this.pInterface.ClassifyPage(PageUnwrapper.ClassToInterface(Page), out predictedInterface, out ConfidenceLevel, out Result, out Confident, Async);
			PredictedClass = DocumentClassifierClassMapper.InterfaceToClass(predictedInterface);
			System.GC.KeepAlive(this);
			return;
		}
		[System.Security.SecuritySafeCritical]
		public void ClassifyText([In] string Text, out DormeTra.RendaVan.DocumentClassifierClass PredictedClass, out int ConfidenceLevel, out DormeTra.RendaVan.DOCCLASSIFICATIONINFO[] Result, out bool Confident, [In][Optional][MarshalAs(UnmanagedType.U1)][DefaultParameterValue(false)] bool Async)
		{
			DormeTra.RendaVan.IDocumentClassifierClass predictedInterface = null;
			// Text goes straight to COM; the way the prediction comes back matches ClassifyPage.
			this.pInterface.ClassifyText(Text, out predictedInterface, out ConfidenceLevel, out Result, out Confident, Async);
			PredictedClass = DocumentClassifierClassMapper.InterfaceToClass(predictedInterface);
			System.GC.KeepAlive(this);
			return;
		}
		[System.Security.SecuritySafeCritical]
		public void ClassifyFile([In] string File, [In] int Page, out DormeTra.RendaVan.DocumentClassifierClass PredictedClass, out int ConfidenceLevel, out DormeTra.RendaVan.DOCCLASSIFICATIONINFO[] Result, out bool Confident, [In][Optional][MarshalAs(UnmanagedType.U1)][DefaultParameterValue(false)] bool Async)
		{
			DormeTra.RendaVan.IDocumentClassifierClass predictedInterface = null;
			// File and Page are forwarded unchanged; only the predicted class needs mapping.
			this.pInterface.ClassifyFile(File, Page, out predictedInterface, out ConfidenceLevel, out Result, out Confident, Async);
			PredictedClass = DocumentClassifierClassMapper.InterfaceToClass(predictedInterface);
			System.GC.KeepAlive(this);
			return;
		}
		[System.Security.SecuritySafeCritical]
		public void ClassifyImage([In] DormeTra.RendaVan.ImageFile Image, [In] int Page, out DormeTra.RendaVan.DocumentClassifierClass PredictedClass, out int ConfidenceLevel, out DormeTra.RendaVan.DOCCLASSIFICATIONINFO[] Result, out bool Confident, [In][Optional][MarshalAs(UnmanagedType.U1)][DefaultParameterValue(false)] bool Async)
		{
			DormeTra.RendaVan.IDocumentClassifierClass predictedInterface = null;
			// The ImageFile wrapper is converted by ImageFileToInterfaceMarshaler before the call,
			// and Page is forwarded as given.
			this.pInterface.ClassifyImage(ImageFileToInterfaceMarshaler.ClassToInterface(Image), Page, out predictedInterface, out ConfidenceLevel, out Result, out Confident, Async);
			PredictedClass = DocumentClassifierClassMapper.InterfaceToClass(predictedInterface);
			System.GC.KeepAlive(this);
			return;
		}
		/// <summary>
		/// Returns the COM boolean and fills the same four outputs as the classify methods.
		/// Milliseconds defaults to -1 and is passed on unchanged.
		/// </summary>
		[System.Security.SecuritySafeCritical]
		public bool WaitForClassification(out DormeTra.RendaVan.DocumentClassifierClass PredictedClass, out int ConfidenceLevel, out DormeTra.RendaVan.DOCCLASSIFICATIONINFO[] Result, out bool Confident, [In][Optional][DefaultParameterValue(- 1)] int Milliseconds)
		{
			bool result;
			DormeTra.RendaVan.IDocumentClassifierClass predictedInterface = null;
			result = this.pInterface.WaitForClassification(out predictedInterface, out ConfidenceLevel, out Result, out Confident, Milliseconds);
			// The mapping runs after the COM call whatever result it returned.
			PredictedClass = DocumentClassifierClassMapper.InterfaceToClass(predictedInterface);
			System.GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// Every add attaches the handler and raises the shared subscription count. A remove lowers
		/// it only when it took a handler out. The six events differ only in which delegate field they change.
		/// </summary>
		public event DormeTra.RendaVan.DocumentClassifierProject.ClassAddedHandler OnClassAdded { [System.Security.SecuritySafeCritical] add { this.pClassAddedHandler += value; this.Advise(typeof(DormeTra.RendaVan.IDocumentClassifierProjectEvents), ref this.iCookieIDocumentClassifierProjectEvents, ref this.iCookieIDocumentClassifierProjectEventsRefCount, this.pIDocumentClassifierProjectEventsClass); } [System.Security.SecuritySafeCritical] remove { DormeTra.RendaVan.DocumentClassifierProject.ClassAddedHandler previous = this.pClassAddedHandler; this.pClassAddedHandler -= value; if (!object.ReferenceEquals(previous, this.pClassAddedHandler)) this.Unadvise(typeof(DormeTra.RendaVan.IDocumentClassifierProjectEvents), ref this.iCookieIDocumentClassifierProjectEvents, ref this.iCookieIDocumentClassifierProjectEventsRefCount); } }
		/// <summary>
		/// Worked example: adding A to OnClassAdded and B to OnProgress leaves the count at 2.
		/// Removing A takes it to 1 while staying connected. Removing B calls Unadvise with the
		/// count at 1, which disconnects and leaves 0. Removing a handler that was never added
		/// returns the same delegate instance, so ReferenceEquals is true and nothing changes.
		/// </summary>
		public event DormeTra.RendaVan.DocumentClassifierProject.ClassRemovedHandler OnClassRemoved { [System.Security.SecuritySafeCritical] add { this.pClassRemovedHandler += value; this.Advise(typeof(DormeTra.RendaVan.IDocumentClassifierProjectEvents), ref this.iCookieIDocumentClassifierProjectEvents, ref this.iCookieIDocumentClassifierProjectEventsRefCount, this.pIDocumentClassifierProjectEventsClass); } [System.Security.SecuritySafeCritical] remove { DormeTra.RendaVan.DocumentClassifierProject.ClassRemovedHandler previous = this.pClassRemovedHandler; this.pClassRemovedHandler -= value; if (!object.ReferenceEquals(previous, this.pClassRemovedHandler)) this.Unadvise(typeof(DormeTra.RendaVan.IDocumentClassifierProjectEvents), ref this.iCookieIDocumentClassifierProjectEvents, ref this.iCookieIDocumentClassifierProjectEventsRefCount); } }
		public event DormeTra.RendaVan.DocumentClassifierProject.ClassNameChangedHandler OnClassNameChanged { [System.Security.SecuritySafeCritical] add { this.pClassNameChangedHandler += value; this.Advise(typeof(DormeTra.RendaVan.IDocumentClassifierProjectEvents), ref this.iCookieIDocumentClassifierProjectEvents, ref this.iCookieIDocumentClassifierProjectEventsRefCount, this.pIDocumentClassifierProjectEventsClass); } [System.Security.SecuritySafeCritical] remove { DormeTra.RendaVan.DocumentClassifierProject.ClassNameChangedHandler previous = this.pClassNameChangedHandler; this.pClassNameChangedHandler -= value; if (!object.ReferenceEquals(previous, this.pClassNameChangedHandler)) this.Unadvise(typeof(DormeTra.RendaVan.IDocumentClassifierProjectEvents), ref this.iCookieIDocumentClassifierProjectEvents, ref this.iCookieIDocumentClassifierProjectEventsRefCount); } }
		public event DormeTra.RendaVan.DocumentClassifierProject.ProjectTrainedHandler OnProjectTrained { [System.Security.SecuritySafeCritical] add { this.pProjectTrainedHandler += value; this.Advise(typeof(DormeTra.RendaVan.IDocumentClassifierProjectEvents), ref this.iCookieIDocumentClassifierProjectEvents, ref this.iCookieIDocumentClassifierProjectEventsRefCount, this.pIDocumentClassifierProjectEventsClass); } [System.Security.SecuritySafeCritical] remove { DormeTra.RendaVan.DocumentClassifierProject.ProjectTrainedHandler previous = this.pProjectTrainedHandler; this.pProjectTrainedHandler -= value; if (!object.ReferenceEquals(previous, this.pProjectTrainedHandler)) this.Unadvise(typeof(DormeTra.RendaVan.IDocumentClassifierProjectEvents), ref this.iCookieIDocumentClassifierProjectEvents, ref this.iCookieIDocumentClassifierProjectEventsRefCount); } }
		public event DormeTra.RendaVan.DocumentClassifierProject.ProgressHandler OnProgress { [System.Security.SecuritySafeCritical] add { this.pProgressHandler += value; this.Advise(typeof(DormeTra.RendaVan.IDocumentClassifierProjectEvents), ref this.iCookieIDocumentClassifierProjectEvents, ref this.iCookieIDocumentClassifierProjectEventsRefCount, this.pIDocumentClassifierProjectEventsClass); } [System.Security.SecuritySafeCritical] remove { DormeTra.RendaVan.DocumentClassifierProject.ProgressHandler previous = this.pProgressHandler; this.pProgressHandler -= value; if (!object.ReferenceEquals(previous, this.pProgressHandler)) this.Unadvise(typeof(DormeTra.RendaVan.IDocumentClassifierProjectEvents), ref this.iCookieIDocumentClassifierProjectEvents, ref this.iCookieIDocumentClassifierProjectEventsRefCount); } }
		public event DormeTra.RendaVan.DocumentClassifierProject.ClassificationReadyHandler OnClassificationReady { [System.Security.SecuritySafeCritical] add { this.pClassificationReadyHandler += value; this.Advise(typeof(DormeTra.RendaVan.IDocumentClassifierProjectEvents), ref this.iCookieIDocumentClassifierProjectEvents, ref this.iCookieIDocumentClassifierProjectEventsRefCount, this.pIDocumentClassifierProjectEventsClass); } [System.Security.SecuritySafeCritical] remove { DormeTra.RendaVan.DocumentClassifierProject.ClassificationReadyHandler previous = this.pClassificationReadyHandler; this.pClassificationReadyHandler -= value; if (!object.ReferenceEquals(previous, this.pClassificationReadyHandler)) this.Unadvise(typeof(DormeTra.RendaVan.IDocumentClassifierProjectEvents), ref this.iCookieIDocumentClassifierProjectEvents, ref this.iCookieIDocumentClassifierProjectEventsRefCount); } }


		#endregion

		#region IConnectionPoint function entries

		/// <summary>
		/// Takes a lock on this so concurrent subscriptions cannot both connect. Only the first
		/// connection runs the COM query; later calls just raise iRefCount.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[System.Security.SecuritySafeCritical]
		internal void Advise(System.Type type, ref int iCookie, ref int iRefCount, object pEvents)
		{
			Monitor.Enter(this);
			try
			{
				if (iCookie == 0)
				{
					System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint = null;
					// Casting the runtime wrapper to IConnectionPointContainer queries the COM
					// object for that interface and throws if it is missing.
					System.Runtime.InteropServices.ComTypes.IConnectionPointContainer container = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer) (object) this.pInterface;
					// The connection point is found by the GUID of the events interface type
					// passed in by the caller.
					Guid guid = type.GUID;
					container.FindConnectionPoint(ref guid, out connectionPoint);
					connectionPoint.Advise(pEvents, out iCookie);
					// The connection point is released at once so its runtime wrapper does not
					// linger; the cookie alone is enough to disconnect later.
					if (Marshal.IsComObject(connectionPoint)) Marshal.ReleaseComObject(connectionPoint);
					// The count rises only when COM returned a nonzero cookie, so a failed connect
					// leaves both values at zero.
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
		/// Disconnects only when connected and this is the last counted subscription. For example,
		/// a count of 2 drops to 1 and stays connected, while a count of 1 disconnects and drops to
		/// 0.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[System.Security.SecuritySafeCritical]
		internal void Unadvise(System.Type type, ref int iCookie, ref int iRefCount)
		{
			Monitor.Enter(this);
			try
			{
				if (iCookie != 0 && iRefCount == 1)
				{
					System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint = null;
					System.Runtime.InteropServices.ComTypes.IConnectionPointContainer container = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer) (object) this.pInterface;
					Guid guid = type.GUID;
					container.FindConnectionPoint(ref guid, out connectionPoint);
					connectionPoint.Unadvise(iCookie);
					if (Marshal.IsComObject(connectionPoint)) Marshal.ReleaseComObject(connectionPoint);
					// The cookie is reset so the next Advise makes a new connection rather than
					// only counting.
					iCookie = 0;
				}
				// This decrement happens on every call, whether or not a disconnect took place.
				iRefCount--;
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
		#endregion

		#region IDisposable

		/// <summary>
		/// HandleProcessCorruptedStateExceptions lets the catch blocks in this method receive
		/// corrupted-state exceptions from the COM calls.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				if (this.iCookieIDocumentClassifierProjectEvents != 0)
				{
					try
					{
						// The count is forced to 1 so the following Unadvise disconnects however
						// many subscriptions are still open, and then leaves the count at 0.
						this.iCookieIDocumentClassifierProjectEventsRefCount = 1;
						this.Unadvise(typeof(DormeTra.RendaVan.IDocumentClassifierProjectEvents), ref this.iCookieIDocumentClassifierProjectEvents, ref this.iCookieIDocumentClassifierProjectEventsRefCount);
					}
					catch (Exception)
					{
						// If disconnecting throws, the cookie is still cleared so the wrapper no
						// longer counts itself as connected.
						this.iCookieIDocumentClassifierProjectEvents = 0;
					}
				}
				// Released only after Unadvise, because Unadvise needs pInterface to find the
				// connection point.
				this.ReleaseInterface();
				return;
			}
			// The false path never touches the connection point and only releases the interface.
			this.ReleaseInterfaceFromFinalizer();
		}
		public void Dispose()
		{
			this.Dispose(true);
			// SuppressFinalize keeps the release from running a second time through the finalizer
			// path.
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
		#endregion

		#region DocumentClassifierProjectEvents

		/// <summary>
		/// This sink is what COM calls back through IDocumentClassifierProjectEvents. Each Fire
		/// method reads the parent's matching delegate field at the moment the event arrives.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal class IDocumentClassifierProjectEventsClass : CEventClass, DormeTra.RendaVan.IDocumentClassifierProjectEvents
		{
			/// <summary>
			/// The back-reference through which every Fire method reaches the parent's handler
			/// fields.
			/// </summary>
			public DormeTra.RendaVan.DocumentClassifierProject pParent;
			[System.Security.SecuritySafeCritical]
			public IDocumentClassifierProjectEventsClass(DormeTra.RendaVan.DocumentClassifierProject pparent)
			{
				pParent = pparent;
			}
			[System.Security.SecuritySafeCritical]
			public virtual void FireClassAdded(DormeTra.RendaVan.IDocumentClassifierClass Class, System.IntPtr UniqueID)
			{
				if (pParent.pClassAddedHandler != null)
				{
					// Taking a snapshot of the invocation list means a handler added or removed
					// during dispatch does not affect this round.
					Delegate[] handlers = pParent.pClassAddedHandler.GetInvocationList();
					int index = 0;
					while (index < handlers.Length)
					{
						Delegate handler = handlers[index];
						// Each handler runs in its own try block, so one that throws neither skips
						// the rest nor sends the exception back into COM.
						if (handler != null)
						{
							try
							{
								((DocumentClassifierProject.ClassAddedHandler) handler)(DocumentClassifierClassMapper.InterfaceToClass(CEventClass.AddRef(Class) as DormeTra.RendaVan.IDocumentClassifierClass), UniqueID);
							}
							catch (Exception)
							{
							}
						}
						index++;
					}
				}
				// Class is released once after the loop, even when no handlers were attached;
				// inside the loop it goes through AddRef once for each handler.
				CEventClass.Release(Class);
				GC.KeepAlive(this);
			}
			[System.Security.SecuritySafeCritical]
			public virtual void FireClassRemoved(DormeTra.RendaVan.IDocumentClassifierClass Class, System.IntPtr UniqueID)
			{
				if (pParent.pClassRemovedHandler != null)
				{
					// Same dispatch as FireClassAdded: a snapshot of the list, one try per
					// handler, and a fresh wrapper for each handler.
					Delegate[] handlers = pParent.pClassRemovedHandler.GetInvocationList();
					int index = 0;
					while (index < handlers.Length)
					{
						Delegate handler = handlers[index];
						if (handler != null)
						{
							try
							{
								((DocumentClassifierProject.ClassRemovedHandler) handler)(DocumentClassifierClassMapper.InterfaceToClass(CEventClass.AddRef(Class) as DormeTra.RendaVan.IDocumentClassifierClass), UniqueID);
							}
							catch (Exception)
							{
							}
						}
						index++;
					}
				}
				// Runs whether or not any handler was attached, like the release in
				// FireClassAdded.
				CEventClass.Release(Class);
				GC.KeepAlive(this);
			}
			[System.Security.SecuritySafeCritical]
			public virtual void FireClassNameChanged(DormeTra.RendaVan.IDocumentClassifierClass Class, System.IntPtr UniqueID, string Name)
			{
				if (pParent.pClassNameChangedHandler != null)
				{
					// Name is passed to each handler exactly as COM supplied it, next to the class
					// wrapper and UniqueID.
					Delegate[] handlers = pParent.pClassNameChangedHandler.GetInvocationList();
					int index = 0;
					while (index < handlers.Length)
					{
						Delegate handler = handlers[index];
						if (handler != null)
						{
							try
							{
								((DocumentClassifierProject.ClassNameChangedHandler) handler)(DocumentClassifierClassMapper.InterfaceToClass(CEventClass.AddRef(Class) as DormeTra.RendaVan.IDocumentClassifierClass), UniqueID, Name);
							}
							catch (Exception)
							{
							}
						}
						index++;
					}
				}
				// This is the last of the three Fire methods that take a COM class argument and
				// release it after dispatch.
				CEventClass.Release(Class);
				GC.KeepAlive(this);
			}
			[System.Security.SecuritySafeCritical]
			public virtual void FireProjectTrained([MarshalAs(UnmanagedType.U1)] bool Success)
			{
				if (pParent.pProjectTrainedHandler != null)
				{
					// There is no COM object argument here, so nothing needs AddRef or Release;
					// Success reaches every handler unchanged.
					Delegate[] handlers = pParent.pProjectTrainedHandler.GetInvocationList();
					int index = 0;
					while (index < handlers.Length)
					{
						Delegate handler = handlers[index];
						if (handler != null)
						{
							try
							{
								((DocumentClassifierProject.ProjectTrainedHandler) handler)(Success);
							}
							catch (Exception)
							{
							}
						}
						index++;
					}
				}
				GC.KeepAlive(this);
			}
			[System.Security.SecuritySafeCritical]
			public virtual void FireProgress(int OverallPercent, int Percent, string File, int Page)
			{
				if (pParent.pProgressHandler != null)
				{
					// All four progress values go to each handler unchanged, with no scaling or
					// checks on their ranges.
					Delegate[] handlers = pParent.pProgressHandler.GetInvocationList();
					int index = 0;
					while (index < handlers.Length)
					{
						Delegate handler = handlers[index];
						if (handler != null)
						{
							try
							{
								((DocumentClassifierProject.ProgressHandler) handler)(OverallPercent, Percent, File, Page);
							}
							catch (Exception)
							{
							}
						}
						index++;
					}
				}
				GC.KeepAlive(this);
			}
			[System.Security.SecuritySafeCritical]
			public virtual void FireClassificationReady([MarshalAs(UnmanagedType.U1)] bool Success)
			{
				if (pParent.pClassificationReadyHandler != null)
				{
					// Follows the same dispatch pattern as FireProjectTrained, with only the
					// delegate field being different.
					Delegate[] handlers = pParent.pClassificationReadyHandler.GetInvocationList();
					int index = 0;
					while (index < handlers.Length)
					{
						Delegate handler = handlers[index];
						if (handler != null)
						{
							try
							{
								((DocumentClassifierProject.ClassificationReadyHandler) handler)(Success);
							}
							catch (Exception)
							{
							}
						}
						index++;
					}
				}
				// Keeps the sink reachable until dispatch has finished.
				GC.KeepAlive(this);
			}
		}
		#endregion
	}
}
