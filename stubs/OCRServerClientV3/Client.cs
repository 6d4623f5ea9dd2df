// Stand-in for the REST client library of the remote OCR server (v3) that 010's v3 launcher
// submits jobs to; the server is not available here. A plain HTTP client
// of the calls the launcher makes, against the end point the job names (its setting
// OPSV3EndPoint): files are stored and fetched under /files, jobs added, read and deleted under
// /jobs. Jobs and job information travel as XML.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Xml.Serialization;
using OCRServerClientV3.Model;

namespace OCRServerClientV3.Model
{
	public class FileInformation
	{
		public string Id { get; set; }
	}

	public class Output
	{
		public string Uri { get; set; }
		public string FileName { get; set; }
	}

	public class JobInformation
	{
		public enum StatusEnum { QUEUED, RUNNING, COMPLETED, FAILED, CANCELLED }

		public JobInformation() { }

		public JobInformation(string Id = null, StatusEnum Status = StatusEnum.QUEUED, List<Output> Outputs = null)
		{
			this.Id = Id;
			this.Status = Status;
			this.Outputs = Outputs ?? new List<Output>();
		}

		public string Id { get; set; }
		public StatusEnum Status { get; set; }
		public List<Output> Outputs { get; set; }
	}

	public class Input
	{
		public enum TypeEnum { DOCUMENT, CONDITIONS, GENERIC, PROJECT, TEMPLATE }

		public Input() { }

		public Input(string Uri, TypeEnum Type)
		{
			this.Uri = Uri;
			this.Type = Type;
		}

		public string Uri { get; set; }
		public TypeEnum Type { get; set; }
	}

	/// <summary>The workflow of a job: the name of its result.</summary>
	public class Workflow
	{
		public Workflow() { }
		public Workflow(string Result) { this.Result = Result; }
		public string Result { get; set; }
	}

	public class Conversions
	{
		public Conversions() { }
		public Conversions(Workflow Workflow) { this.Workflow = Workflow; }
		public Workflow Workflow { get; set; }
	}

	public class Job
	{
		public Job() { }

		public Job(List<Input> Inputs, Conversions Conversions)
		{
			this.Inputs = Inputs;
			this.Conversions = Conversions;
		}

		public List<Input> Inputs { get; set; }
		public Conversions Conversions { get; set; }
	}
}

namespace OCRServerClientV3.Api
{
	public abstract class ApiBase
	{
		readonly string endpoint;
		readonly ICredentials credentials;

		protected ApiBase(string endPoint, string path, string userName, string password, string domain)
		{
			endpoint = endPoint.TrimEnd('/') + path;
			if (!String.IsNullOrEmpty(userName))
				credentials = new NetworkCredential(userName, password, domain);
		}

		protected WebClient Web(out string url, string id)
		{
			url = id == null ? endpoint : endpoint + "/" + Uri.EscapeDataString(id);
			return new WebClient { Credentials = credentials };
		}

		protected static string Xml<T>(T value)
		{
			StringWriter writer = new StringWriter();
			new XmlSerializer(typeof(T)).Serialize(writer, value);
			return writer.ToString();
		}

		protected static T Read<T>(string xml)
		{
			return (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(xml));
		}
	}

	public class FilesApi : ApiBase
	{
		public FilesApi(string endPoint) : base(endPoint, "/files", null, null, null) { }
		public FilesApi(string endPoint, string userName, string password, string domain) : base(endPoint, "/files", userName, password, domain) { }

		public FileInformation UploadFile(byte[] contents)
		{
			string url;
			using (WebClient web = Web(out url, null))
				return new FileInformation { Id = web.Encoding.GetString(web.UploadData(url, "POST", contents)).Trim() };
		}

		public byte[] GetFile(string id)
		{
			string url;
			using (WebClient web = Web(out url, id))
				return web.DownloadData(url);
		}
	}

	public class JobsApi : ApiBase
	{
		public JobsApi(string endPoint) : base(endPoint, "/jobs", null, null, null) { }
		public JobsApi(string endPoint, string userName, string password, string domain) : base(endPoint, "/jobs", userName, password, domain) { }

		public JobInformation AddJob(Job job)
		{
			string url;
			using (WebClient web = Web(out url, null))
				return Read<JobInformation>(web.UploadString(url, "POST", Xml(job)));
		}

		public JobInformation GetJob(string id)
		{
			string url;
			using (WebClient web = Web(out url, id))
				return Read<JobInformation>(web.DownloadString(url));
		}

		public void DeleteJob(string id)
		{
			string url;
			using (WebClient web = Web(out url, id))
				web.UploadString(url, "DELETE", "");
		}
	}
}
