// Stand-in for the client library of the remote OCR server (v2) that 010's v2 launcher submits
// jobs to; the server is not available here. A plain HTTP client
// of the calls the launcher makes, against the end point the job names (its setting OPSEndPoint):
// a job is created, its files uploaded to the URLs the server gives, described and started; its
// state is polled, its result files are downloaded. Descriptions travel as XML.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security;
using System.Xml.Serialization;

namespace OCRServerClient
{
	public enum JobState { Created, Queued, Running, Done, Error, ClientError, Cancel }

	public enum FileType { Jobinfo, Image, IPPFile, META, XSLTemplate, Freemarkertemplate }

	/// <summary>Start error of a job the server failed (the failure code of the job service).</summary>
	public enum ErrorCode { JobFailed = unchecked((int)0x8004C40D) }

	public class JobInfo
	{
		public JobState State { get; set; }
	}

	public class FileDescription
	{
		public int FileIndex { get; set; }
		public int FileType { get; set; }
		public int DocumentId { get; set; }
	}

	public class JobDataDescription
	{
		public FileDescription[] FileDescriptions { get; set; }
	}

	public interface IClient
	{
		string CreateJob(int priority);
		IEnumerable<string> GetUploadUrls(string jobId, int count);
		void UploadFile(string url, string fileName);
		void SetJobDataDescription(string jobId, JobDataDescription description);
		void StartJob(string jobId);
		JobInfo GetJobInfo(string jobId);
		JobDataDescription GetJobDataDescription(string jobId);
		IEnumerable<string> GetDownloadUrls(string jobId);
		void DownloadFile(string url, string fileName);
		void CancelJob(string jobId);
	}

	public class Client : IClient
	{
		readonly string endpoint;
		readonly ICredentials credentials;

		public Client(string endPoint)
		{
			endpoint = endPoint.TrimEnd('/') + "/jobs";
		}

		public Client(string endPoint, string userName, SecureString password, string domain)
			: this(endPoint)
		{
			credentials = new NetworkCredential(userName, password, domain);
		}

		WebClient Web()
		{
			return new WebClient { Credentials = credentials };
		}

		string Send(string method, string url, string body)
		{
			using (WebClient web = Web())
				return method == "GET" ? web.DownloadString(url) : web.UploadString(url, method, body ?? "");
		}

		static string Xml(JobDataDescription description)
		{
			StringWriter writer = new StringWriter();
			new XmlSerializer(typeof(JobDataDescription)).Serialize(writer, description);
			return writer.ToString();
		}

		static string[] Lines(string text)
		{
			return text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
		}

		public string CreateJob(int priority) { return Send("POST", endpoint + "?priority=" + priority, null).Trim(); }
		public IEnumerable<string> GetUploadUrls(string jobId, int count) { return Lines(Send("GET", endpoint + "/" + jobId + "/uploads?count=" + count, null)); }
		public void SetJobDataDescription(string jobId, JobDataDescription description) { Send("PUT", endpoint + "/" + jobId + "/description", Xml(description)); }
		public void StartJob(string jobId) { Send("POST", endpoint + "/" + jobId + "/start", null); }
		public IEnumerable<string> GetDownloadUrls(string jobId) { return Lines(Send("GET", endpoint + "/" + jobId + "/downloads", null)); }
		public void CancelJob(string jobId) { Send("DELETE", endpoint + "/" + jobId, null); }

		public JobInfo GetJobInfo(string jobId)
		{
			return new JobInfo { State = (JobState)Enum.Parse(typeof(JobState), Send("GET", endpoint + "/" + jobId, null).Trim(), true) };
		}

		public JobDataDescription GetJobDataDescription(string jobId)
		{
			return (JobDataDescription)new XmlSerializer(typeof(JobDataDescription)).Deserialize(new StringReader(Send("GET", endpoint + "/" + jobId + "/description", null)));
		}

		public void UploadFile(string url, string fileName)
		{
			using (WebClient web = Web())
				web.UploadFile(url, "PUT", fileName);
		}

		public void DownloadFile(string url, string fileName)
		{
			using (WebClient web = Web())
				web.DownloadFile(url, fileName);
		}
	}
}
