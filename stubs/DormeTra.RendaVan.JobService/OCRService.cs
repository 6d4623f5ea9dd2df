// Stand-in for the OCR job service: the rest of its type library (the event interface, the service
// interface and coclass) and the out-of-process COM server itself, which is not available here.
// The service runs jobs only under a licence it can check; it checks none, so it takes no licence
// (SetLicense refuses every key) and answers every job it is given with a start error: not
// licensed. Its Done event reaches the subscribers through 001's event provider and sink helper,
// as the events of the COM server do.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
using System.Xml.Linq;

namespace DormeTra.RendaVan
{
	[ComEventInterface(typeof(IOCRServiceEvents), typeof(IOCRServiceEvents_EventProvider))]
	public interface IOCRServiceEvents_Event
	{
		event IOCRServiceEvents_DoneEventHandler Done;
		event IOCRServiceEvents_PingEventHandler Ping;
	}

	public interface IOCRService
	{
		/// <summary>Runs the job XML; Done reports its result under ID.</summary>
		void Run(string XML, string ID);
		void SetLicense(string LicenseFile, string LicenseKey);
	}

	[ComImport, Guid("5B7E3C1A-9F0D-4C52-8E61-2D4A7B90C3E8"), CoClass(typeof(OCRServiceClass))]
	public interface OCRService : IOCRService, IOCRServiceEvents_Event
	{
	}

	public class OCRServiceClass : OCRService, IConnectionPointContainer, IConnectionPoint
	{
		/// <summary>CLASS_E_NOTLICENSED</summary>
		public const int NotLicensed = unchecked((int)0x80040112);
		readonly IOCRServiceEvents_EventProvider events;
		readonly Dictionary<int, IOCRServiceEvents> sinks = new Dictionary<int, IOCRServiceEvents>();
		int cookie;

		public OCRServiceClass()
		{
			events = new IOCRServiceEvents_EventProvider(this);
		}

		public event IOCRServiceEvents_DoneEventHandler Done { add { events.Done += value; } remove { events.Done -= value; } }
		public event IOCRServiceEvents_PingEventHandler Ping { add { events.Ping += value; } remove { events.Ping -= value; } }

		public void SetLicense(string LicenseFile, string LicenseKey)
		{
			throw new COMException("The job service takes no licence here: it cannot check " + LicenseFile + ".", NotLicensed);
		}

		/// <summary>
		/// Reads the job and answers it later, from another thread as the server does: each job item
		/// of the job is refused with NotLicensed.
		/// </summary>
		public void Run(string XML, string ID)
		{
			int items = 0;
			foreach (XElement item in XDocument.Parse(XML).Descendants("JobItem"))
				items++;
			int[] errors = new int[items];
			for (int i = 0; i < items; i++)
				errors[i] = NotLicensed;
			ThreadPool.QueueUserWorkItem(o =>
			{
				List<IOCRServiceEvents> targets;
				lock (sinks)
					targets = new List<IOCRServiceEvents>(sinks.Values);
				foreach (IOCRServiceEvents sink in targets)
					sink.Done(ID, NotLicensed, errors, null, null, new string[items]);
			});
		}

		public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
		{
			if (riid != typeof(IOCRServiceEvents).GUID)
				throw new COMException("No such connection point.", unchecked((int)0x80040200));
			ppCP = this;
		}

		public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) { throw new NotImplementedException(); }
		public void GetConnectionInterface(out Guid pIID) { pIID = typeof(IOCRServiceEvents).GUID; }
		public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) { ppCPC = this; }
		public void EnumConnections(out IEnumConnections ppEnum) { throw new NotImplementedException(); }

		public void Advise(object pUnkSink, out int pdwCookie)
		{
			lock (sinks)
				sinks[pdwCookie = ++cookie] = (IOCRServiceEvents)pUnkSink;
		}

		public void Unadvise(int dwCookie)
		{
			lock (sinks)
				sinks.Remove(dwCookie);
		}
	}
}
