using System;
using System.Collections.Generic;
using System.Activities;
using System.Xml.XPath;
using System.Xml.Linq;
using System.Collections.Concurrent;
using System.Xml.Schema;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
	/// <summary>
	/// This is a helper class of <see cref="Launcher"/>.
	/// </summary>
	internal static class OCRServerLauncher
    {
		internal static DormeTra.RendaVan.OCRService Service = CreateService();

		/// <summary>
		/// This is a dictionary between job ID and a job instance it belongs to.
		/// </summary>
		internal static Dictionary<string, Job> Jobs = new Dictionary<string, Job>();

		/// <summary>
		/// Connects to the local job service, its Done event to OnDone; null when there is no service.
		/// </summary>
		static DormeTra.RendaVan.OCRService CreateService()
		{
			try
			{
				DormeTra.RendaVan.OCRService service = new DormeTra.RendaVan.OCRService();
				service.Done += OnDone;
				return service;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// It is the callback attached to the  OCRService client API when it finishes a job.  
		/// </summary>
		/// <param name="ID">ID number of the job. It must be equal to the ID of a job that has been already submitted.</param>
		/// <param name="StartError">Error number received when starting the job.</param>
		/// <param name="StartErrors">Error numbers received when startng the job for each input document</param>
		/// <param name="RuntimeErrors">Error numbers received when the job completes.</param>
		/// <param name="ResponseXMLFiles">Response XML messages.</param>
		internal static void OnDone(string ID, int StartError, Array StartErrors, Array RuntimeErrors, Array RuntimeErrorDescriptions, Array ResponseXMLFiles)
		{
			Job job = null;
			// Under the lock, an entry is looked up and removed together, so a second OnDone for
			// the same ID finds no job and does nothing.
			lock (Jobs)
			{
				if (!string.IsNullOrEmpty(ID))
				{
					Jobs.TryGetValue(ID, out job);
					Jobs.Remove(ID);
				}
			}

			if (job != null)
			{

				OPServiceMessage message = new OPServiceMessage();
				message.StartError = StartError;
				// The service passes one-dimensional int arrays; a cast to int[] fails on any
				// other element type or rank.
				message.StartErrors = (int[])StartErrors;

				if (RuntimeErrors != null)
				{
					message.RuntimeErrors = new int[RuntimeErrors.GetLength(0)][];
					for (int i = 0; i < RuntimeErrors.GetLength(0); i++)
					{						
						message.RuntimeErrors[i] = (int[])RuntimeErrors.GetValue(i);
					}


					// Descriptions are converted only when RuntimeErrors is also present.
					if ( RuntimeErrorDescriptions != null)
					{

						message.RuntimeErrorDescriptions = new string[RuntimeErrorDescriptions.GetLength(0)][][];

						for (int i = 0; i < RuntimeErrorDescriptions.GetLength(0); i++)
						{
							// Each description table is [row k, column j] and is transposed into
							// [j][k]. For example, a 3x2 table becomes 2 arrays of 3 strings.
							var errordescriptions = (string[,])RuntimeErrorDescriptions.GetValue(i);
							if (errordescriptions != null)
							{
								message.RuntimeErrorDescriptions[i] = new string[errordescriptions.GetLength(1)][];

								for (int j = 0; j < errordescriptions.GetLength(1); j++)
								{
									message.RuntimeErrorDescriptions[i][j] = new string[errordescriptions.GetLength(0)];
									for (int k = 0; k < errordescriptions.GetLength(0); k++)
									{
										message.RuntimeErrorDescriptions[i][j][k] = errordescriptions[k, j];
									}
								}
							}
						}						
					}
				}

				message.ResponseXML = (string[])ResponseXMLFiles;



				Launcher.EvaluateResults(job, message);
			}
		}


	    internal static void Launch(Job job)
		{
			if (Service == null)
			{
				throw new Exception("OCRService is not available!");
			}

			string xmlmessage;
			XDocument document;

			Launcher.SetupJob(job, out xmlmessage, out document);

			try
			{
				// The message id is registered before Run, so a completion callback that arrives
				// during Run can already find the job.
				job.messageid = Guid.NewGuid().ToString();
				lock (Jobs)
				{
					Jobs.Add(job.messageid, job);
				}

				if (!string.IsNullOrEmpty(Properties.Settings.Default.LicenseFile) && !string.IsNullOrEmpty(Properties.Settings.Default.LicenseKey))
				{
					Service.SetLicense(Properties.Settings.Default.LicenseFile, Properties.Settings.Default.LicenseKey );
				}

				Service.Run(xmlmessage, job.messageid);
			}
			catch (Exception ex)
			{
				// A launch failure is reported as a start error using the exception's HResult,
				// with no other data. Cancel then resets the job, because OnDone removed the entry
				// first.
				OnDone(job.messageid, ex.HResult, null, null, null, null);
				Launcher.Cancel(job);
			}
		}

		internal static void Cancel(Job job)
		{			
			lock (Jobs)
			{
				// Removing an id that is absent is harmless, but a null messageid makes
				// Dictionary.Remove throw.
				Jobs.Remove(job.messageid);
			}
		}


		internal static void AddMetaData(Job job, NativeActivityMetadata metadata)
		{
			if (Service == null)
			{
				// The job is flagged at design time when no local service has been set, because
				// Launch would throw.
				metadata.AddValidationError("Local JobService is not available.");
			}
		}

    }
}
