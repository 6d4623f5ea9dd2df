/*
 * Wraps a COM workflow description object held in pInterface and exposes its settings, steps,
 * objects, info tags, metadata and barcode actions to managed callers. Each public property and
 * method other than Dispose forwards straight to pInterface, then calls GC.KeepAlive(this) so the
 * wrapper stays reachable until the native call has returned. Members that hand back steps,
 * objects or info tags pass the raw native values through the matching converter classes. Dispose
 * releases the COM reference once and nulls the field, so members must not be used afterwards.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security;

namespace DormeTra.RendaVan
{
	public class WFDescInfo : RendaVanClass, IDisposable
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal IWFDescInfo pInterface;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal override object RendaVanInterface
		{
			[SecuritySafeCritical]
			get
			{
				// Returns the raw interface as a plain object, so code that only knows
				// RendaVanClass can still reach the native object.
				return pInterface;
			}
		}

		[SecuritySafeCritical]
		internal WFDescInfo(object p)
		{
			// strStack starts null, so ReleaseOnFinalize writes nothing to debug output unless it
			// is set later.
			strStack = null;
			// The cast throws InvalidCastException if p does not implement IWFDescInfo, so
			// construction fails rather than holding an unusable object.
			pInterface = (IWFDescInfo)p;
			CDebugObjects.Debug(this);
		}

		[SecuritySafeCritical]
		private void ReleaseOnDispose()
		{
			try
			{
				// Copying to a local lets the null check and the release act on the same
				// reference.
				IWFDescInfo p = pInterface;
				if (p != null)
				{
					Marshal.ReleaseComObject(p);
				}
			}
#pragma warning disable RCS1075
			catch (Exception)
			{
			}
#pragma warning restore RCS1075
			// Cleared outside the try, so even a release that throws leaves the wrapper detached,
			// and a second Dispose finds null and skips the release.
			pInterface = null;
		}

		[SecuritySafeCritical]
		private void ReleaseOnFinalize()
		{
			// On the non-disposing path, any recorded stack text is written to debug output before
			// the release.
			if (strStack != null)
			{
				Debug.Write(strStack);
			}
			try
			{
				IWFDescInfo p = pInterface;
				if (p != null)
				{
					Marshal.ReleaseComObject(p);
				}
			}
#pragma warning disable RCS1075
			catch (Exception)
			{
			}
#pragma warning restore RCS1075
			pInterface = null;
		}

		public string FriendlyName
		{
			[SecuritySafeCritical]
			get
			{
				string p = pInterface.FriendlyName;
				// Keeps the wrapper reachable until the native getter has returned, so collection
				// cannot release pInterface in the middle of the call; every forwarded call below
				// uses the same pairing.
				GC.KeepAlive(this);
				return p;
			}
			[SecuritySafeCritical]
			set
			{
				pInterface.FriendlyName = value;
				GC.KeepAlive(this);
			}
		}

		public string FileName
		{
			[SecuritySafeCritical]
			get
			{
				string p = pInterface.FileName;
				GC.KeepAlive(this);
				return p;
			}
		}

		public WFORIGIN Origin
		{
			[SecuritySafeCritical]
			get
			{
				WFORIGIN p = pInterface.Origin;
				GC.KeepAlive(this);
				return p;
			}
		}

		public int StepCount
		{
			[SecuritySafeCritical]
			get
			{
				int p = pInterface.StepCount;
				GC.KeepAlive(this);
				return p;
			}
		}

		[SecuritySafeCritical]
		[return: MarshalAs(UnmanagedType.U1)]
		public bool PageInWF([In] int PageIndex)
		{
			bool p = pInterface.PageInWF(PageIndex);
			GC.KeepAlive(this);
			return p;
		}

		public bool BarcodeCompatible
		{
			[SecuritySafeCritical]
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool p = pInterface.BarcodeCompatible;
				GC.KeepAlive(this);
				return p;
			}
		}

		[SecuritySafeCritical]
		public void SetMetaData([In] string Name, [In] object Value)
		{
			pInterface.SetMetaData(Name, Value);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public object GetMetaData([In] string Name)
		{
			object p = pInterface.GetMetaData(Name);
			GC.KeepAlive(this);
			return p;
		}

		[SecuritySafeCritical]
		public object QueryWFParam([In] string Name)
		{
			object p = pInterface.QueryWFParam(Name);
			GC.KeepAlive(this);
			return p;
		}

		[SecuritySafeCritical]
		public WFSTEP_TYPE QueryStepInfo([In] int StepIndex, out bool UserInteractive, out string StepIID)
		{
			// The step type is the return value, while the interactive flag and the step IID come
			// back through out parameters filled by the native call.
			WFSTEP_TYPE p = pInterface.QueryStepInfo(StepIndex, out UserInteractive, out StepIID);
			GC.KeepAlive(this);
			return p;
		}


		[SecuritySafeCritical]
		public void PrintBarcode()
		{
			pInterface.PrintBarcode();
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void SaveBarcode([In] [Out] ref string FileName)
		{
			// FileName is passed by ref, so any value the native call writes back replaces the
			// caller's string.
			pInterface.SaveBarcode(ref FileName);
			GC.KeepAlive(this);
		}
		[SecuritySafeCritical]
		public void QueryInfoTagsSeverity(out WFSEVERITY WFISeverity)
		{
			pInterface.QueryInfoTagsSeverity(out WFISeverity);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		[return: MarshalAs(UnmanagedType.U1)]
		public bool PageInWFByID([In] int UniqueID)
		{
			bool p = pInterface.PageInWFByID(UniqueID);
			GC.KeepAlive(this);
			return p;
		}

		[SecuritySafeCritical]
		public void GetWFSteps(out WFSteps Steps)
		{
			// The native WFSteps value goes through WFStepsConverter.InterfaceToClass and the out
			// parameter receives its result; GetWFObjects and GetWFInfoTags below follow the same
			// route with their own converters.
			Steps = WFStepsConverter.InterfaceToClass(pInterface.WFSteps);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void GetWFObjects(out WFObjects Objects)
		{
			Objects = WFObjectsConverter.InterfaceToClass(pInterface.WFObjects);
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void GetWFInfoTags(out WFInfoTags InfoTags)
		{
			InfoTags = WFInfoTagsConverter.InterfaceToClass(pInterface.WFInfoTags);
			GC.KeepAlive(this);
		}

		public string[] AvailableWFStepCLSIDs
		{
			[SecuritySafeCritical]
			get
			{
				string[] p = pInterface.AvailableWFStepCLSIDs;
				GC.KeepAlive(this);
				return p;
			}
		}

		[SecuritySafeCritical]
		public void AddWFStep([In] string StepCLSID, out WFStep Step)
		{
			// The native return of AddWFStep is converted through WFStepConverter before it is
			// handed back through Step.
			Step = WFStepConverter.InterfaceToClass(pInterface.AddWFStep(StepCLSID));
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void AddWFObject([In] string ObjectCLSID, out WFObject Object)
		{
			Object = WFObjectConverter.InterfaceToClass(pInterface.AddWFObject(ObjectCLSID));
			GC.KeepAlive(this);
		}

		[SecuritySafeCritical]
		public void Save([In] string FileName, [In] string FriendlyName)
		{
			pInterface.Save(FileName, FriendlyName);
			GC.KeepAlive(this);
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// true comes from Dispose(); false takes the path that also writes strStack to debug
			// output.
			if (disposing)
			{
				ReleaseOnDispose();
				return;
			}
			ReleaseOnFinalize();
		}

		public void Dispose()
		{
			Dispose(true);
			// Suppressing finalization after the release stops a later finalizer pass from running
			// the release again.
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}
}
