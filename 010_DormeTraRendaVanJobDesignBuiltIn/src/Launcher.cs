using System;
using System.Collections.Generic;
using System.Activities;
using System.Activities.Presentation.Hosting;
using System.Activities.Presentation.Validation;
using System.Text;
using System.Xml.XPath;
using System.Xml.Linq;
using System.Collections.Concurrent;
using System.Xml.Schema;
using System.Threading;
using DormeTra.RendaVan;
using System.IO;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
	/// <summary>
	/// This class is a helper class of <see cref="Job"/> for launching recognition jobs.
	/// </summary>
	internal class OPServiceMessage
	{
		/// <summary>
		/// Initializes a new instance of the OPServiceMessage class.
		/// </summary>
		public OPServiceMessage()
		{
		}

		/// <summary>
		/// Gets or sets the set of response XML documents.
		/// </summary>
		public string[] ResponseXML { get; set; }
		/// <summary>
		/// Gets or sets the errors occurred in the run-time of the job.
		/// </summary>
		public int[][] RuntimeErrors { get; set; }
		/// <summary>
		/// Gets or sets the runtime error descriptions
		/// </summary>
		public string[][][] RuntimeErrorDescriptions { get; set; }
		/// <summary>
		/// Gets or sets the errors occurred while initializing the job.
		/// </summary>
		public int StartError { get; set; }		
		/// <summary>
		/// Gets or sets start errors for each input document		
		/// </summary>
		public int[] StartErrors { get; set; }
	}

	/// <summary>
	/// This is an internal class of <see cref="Job"/>.
	/// </summary>
	internal static class Launcher
	{
		internal static void Launch(Job job)
		{
			// Only a VALID job is launched; in any other state the call does nothing. An unknown
			// launcher value also does nothing.
			if (job.JobState != JOBSTATE.VALID)
				return;

			switch( job.JobLauncher )
			{
				case JOBLAUNCHER.LocalOCRServerOrService: OCRServerLauncher.Launch(job); break;
				case JOBLAUNCHER.OmniPageService: OmniPageServerLauncher.Launch(job); break;
				case JOBLAUNCHER.OmniPageServiceV3: OmniPageServerV3Launcher.Launch(job); break;
			}
		}

		internal static void AddMetaData(Job job, NativeActivityMetadata metadata)
		{
			switch( job.JobLauncher )
			{
				case JOBLAUNCHER.LocalOCRServerOrService: OCRServerLauncher.AddMetaData(job, metadata); break;
				case JOBLAUNCHER.OmniPageService: OmniPageServerLauncher.AddMetaData(job, metadata); break;
				case JOBLAUNCHER.OmniPageServiceV3: OmniPageServerV3Launcher.AddMetaData(job, metadata); break;
			}
		}

		internal static void Cancel(Job job)
		{
			// Only an EXECUTING job can be cancelled. Afterwards the job is put back to VALID with
			// its message id, item list and sync context cleared, so it can be launched again.
			if (job.JobState != JOBSTATE.EXECUTING)
				return;

			if (job.workflowdesigner != null)
				job.workflowdesigner.Context.Items.GetValue<ReadOnlyState>().IsReadOnly = false;

			switch ( job.JobLauncher)
			{
				case JOBLAUNCHER.LocalOCRServerOrService: OCRServerLauncher.Cancel(job); break;
				case JOBLAUNCHER.OmniPageService: OmniPageServerLauncher.Cancel(job); break;
				case JOBLAUNCHER.OmniPageServiceV3: OmniPageServerV3Launcher.Cancel(job); break;			
			}

			job.messageid = null;
			job.jobitems = new List<string>();
			job.JobState = JOBSTATE.VALID;
			job.synchronizationcontext = null;
		}

		internal static void SetupJob(Job job, out string xmlmessage, out XDocument document)
		{
			xmlmessage = "";
			job.messageid = null;
			// The caller's context is captured here so that results can be marshalled back to it.
			// If it is null, EvaluateResults cancels without evaluating.
			job.synchronizationcontext = SynchronizationContext.Current;

			job.jobitems = new List<string>();

			int? fileindex;
			fileindex = null;

			// When the container is not an XDocument, xmlmessage stays empty, yet the job still
			// goes to EXECUTING.
			document = job.InputXMLContainer(ref fileindex, ref fileindex, ref fileindex) as XDocument;
			if( document != null)
			{
				// Every JobItem element must carry an id attribute; if it has none, Attribute
				// returns null and .Value throws.
				foreach (XElement node in document.Root.XPathSelectElements(".//JobItem"))
				{
					job.jobitems.Add(node.Attribute("id").Value.ToString());
				}

				StringBuilder result = new StringBuilder();
				using (TextWriter textwriter = new StringWriter(result))
				{
					document.Save(textwriter);
				}

				xmlmessage = result.ToString();
			}

			job.JobState = JOBSTATE.EXECUTING;
			job.CleanErrors();

			if (job.workflowdesigner != null)
				job.workflowdesigner.Context.Items.GetValue<ReadOnlyState>().IsReadOnly = true;
		}

		internal static void EvaluateResults(Job job, OPServiceMessage message)
		{
			if (job.synchronizationcontext == null )
			{
				Cancel(job);
				return;
			}

			// Evaluate runs on the captured context, for example the UI thread, and Cancel runs
			// after it to reset the job state.
			job.synchronizationcontext.Post(new SendOrPostCallback((obj) => {
				if (job.workflowdesigner != null)
					job.workflowdesigner.Context.Items.GetValue<ReadOnlyState>().IsReadOnly = false;

				job.Evaluate(obj as OPServiceMessage);
				Cancel(job);

			}), message);
		}
	}
}
