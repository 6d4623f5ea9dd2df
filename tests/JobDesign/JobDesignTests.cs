using System;
using System.Collections.Specialized;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Xml.Serialization;
using DormeTra.RendaVan;
using DormeTra.RendaVan.JobDesign;
using DormeTra.RendaVan.JobDesign.BuiltIn;
using Xunit;
using JobDesignSettings = DormeTra.RendaVan.JobDesign.BuiltIn.Properties.Settings;

namespace Tests.JobDesign
{
	/// <summary>
	/// The job design's jobs that do not rest on WPF or Workflow Foundation (those do not run under
	/// Mono): the local job service as the launcher reaches it, editing a text in an external
	/// editor, and the job settings form.
	/// </summary>
	public class JobDesignTests
	{
		/// <summary>
		/// The launcher's path through the job service: its licence (the service takes none) and a run
		/// whose answer comes back through Done, one start error a job item; then the handler is removed.
		/// </summary>
		[Fact]
		public void JobServiceAnswersARunThroughDone()
		{
			OCRService service = new OCRService();
			Assert.Equal(OCRServiceClass.NotLicensed, Assert.Throws<COMException>(() => service.SetLicense("licence.lcxz", "key")).ErrorCode);
			string id = null;
			int start = 0;
			Array starts = null;
			ManualResetEventSlim done = new ManualResetEventSlim();
			IOCRServiceEvents_DoneEventHandler handler = (ID, StartError, StartErrors, RuntimeErrors, RuntimeErrorDescriptions, ResponseXMLFiles) =>
			{
				id = ID;
				start = StartError;
				starts = StartErrors;
				done.Set();
			};
			service.Done += handler;
			service.Run("<OCRJob><JobItem id='a'/><JobItem id='b'/></OCRJob>", "job-1");
			Assert.True(done.Wait(10000));
			service.Done -= handler;
			Assert.Equal("job-1", id);
			Assert.Equal(OCRServiceClass.NotLicensed, start);
			Assert.Equal(new[] { OCRServiceClass.NotLicensed, OCRServiceClass.NotLicensed }, (int[])starts);
		}

		/// <summary>
		/// The text goes to the editor in a temporary file and comes back when the editor ends.
		/// </summary>
		[Fact]
		public void PersistTextIsEditedInTheExternalEditor()
		{
			string editor = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".sh");
			File.WriteAllText(editor, "#!/bin/sh\nsleep 1\nprintf '<edited/>' > \"$1\"\n");
			System.Diagnostics.Process.Start("chmod", "+x " + editor).WaitForExit();
			try
			{
				XMLPersistText text = new XMLPersistText("<original/>", true) { Editor = editor };
				bool started = false;
				ManualResetEventSlim ended = new ManualResetEventSlim();
				text.Editing += editing =>
				{
					if (editing)
						started = true;
					else if (started)
						ended.Set();
				};
				text.Edit();
				Assert.True(ended.Wait(10000));
				Assert.Equal("<edited/>", text.Text);
			}
			finally
			{
				File.Delete(editor);
			}
		}

		/// <summary>
		/// The form edits the settings themselves: what is saved is read back, a reload drops what
		/// was not saved; the converters' default list reads as Job.Settings reads it.
		/// </summary>
		[Fact]
		public void JobSettingsEditTheSavedSettings()
		{
			JobDesignSettings settings = JobDesignSettings.Default;
			try
			{
				using (JobSettings form = new JobSettings())
				{
					form.Show();
					Assert.Same(settings, form.Grid.SelectedObject);
					settings.XMLEditor = "xmleditor";
					JobSettings.Save();
					settings.XMLEditor = "unsaved";
					settings.Reload();
					Assert.Equal("xmleditor", settings.XMLEditor);
				}
				StringCollection converters = (StringCollection)new XmlSerializer(typeof(StringCollection)).Deserialize(new StringReader((string)settings.Properties["Converters"].DefaultValue));
				Assert.Empty(converters);
			}
			finally
			{
				settings.Reset();
			}
		}
	}
}
