/*
 * Tests a job item that loads an image into an engine document, counts its pages, tries to
 * recognise them and writes an XML response. The first test calls the job directly. The second
 * marshals it to a native pointer and back as a DelegateJobItem, so every call and the Done event
 * cross that boundary, and checks for the same results. The constructor gives each test its own
 * temporary folder, engine and document, and Dispose removes them. WriteTiff is given two sizes,
 * and AssertResponse expects two pages.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using DormeTra.RendaVan;
using Xunit;

namespace Tests.RendaVan
{
    /// <summary>
    /// Custom job items (014): a job item run by the SDK, and the same job item driven as a native
    /// delegate job item through the vtables the SDK builds.
    /// </summary>
    public class JobItemTests : IDisposable
    {
        /// <summary>
        /// The recognition failure both run tests expect; AssertResponse checks its hexadecimal
        /// code and token in the response file.
        /// </summary>
        const int CLASS_E_NOTLICENSED = unchecked((int)0x80040112);
        /// <summary>
        /// Every test gets a new class instance, so each one has its own folder, which Dispose
        /// deletes recursively.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "rendavan-" + Guid.NewGuid().ToString("N"));
        readonly Engine engine = new Engine();
        readonly Document document;
        readonly PageCountJobItem job = new PageCountJobItem();

        public JobItemTests()
        {
            Directory.CreateDirectory(dir);
            engine.GetDocuments(out Documents documents);
            documents.Add(out document);
            string image = EngineJobsTests.WriteTiff(dir, new Size(30, 20), new Size(30, 20));
            // Run reads the parameters named Input and Response, so these names must match; the
            // response file goes into the test folder.
            job.SetXML(XElement.Parse($"<Parameters><Input type='string' value='{image}'/><Response value='{Path.Combine(dir, "response.xml")}'/></Parameters>"));
        }

        public void Dispose()
        {
            engine.Dispose();
            Directory.Delete(dir, true);
        }

        /// <summary>Loads the input image, counts its pages and tries to recognise them.</summary>
        class PageCountJobItem : JobItem
        {
            /// <summary>
            /// Empty rather than null, so GetResult reports Error 0 and an empty HRESULT list if
            /// Recognize succeeds; descriptions stays null in that case.
            /// </summary>
            int[] errors = new int[0];
            string[,] descriptions;
            string response;
            public override event DoneDelegate Done;
            public override event NewObjectDelegate NewObject;
            public override event ProgressDelegate Progress;
            public override event NeedResultDelegate NeedResult;
            public override event NeedParentDelegate NeedParent;
            public override event NeedDelegateDelegate NeedDelegate;

            public override void Run()
            {
                XDocument result = CreateJobResponseDocument("Page count");
                XElement element = CreateJobResultElement(result, "Page count");
                string input = GetValue<string>("Input", false);
                Document.LoadImage(input, -1, -1, out Page _);
                Document.GetPages(out Pages pages);
                // Counts the pages after loading, before recognition, so the count reaches the
                // response even when recognition fails.
                element.Add(new XElement("Pages", pages.Count));
                try
                {
                    Document.Recognize();
                }
                catch (COMException e)
                {
                    errors = new[] { e.ErrorCode };
                    // Three rows of one column each, with the step name in row 1; J14 reads
                    // errors[1, 0] and J15 reads all of row 1.
                    descriptions = new string[,] { { e.Message }, { "Recognize" }, { input } };
                    AddRuntimeErrorsToResult(element, errors, descriptions);
                }
                // The assignment keeps the path, so GetResult can return it as ResponseFile.
                WriteResult(result, response = GetValue<string>("Response", false));
                // Raised only after the response file is written; J15 uses it to show that events
                // come back through the native interface.
                Done?.Invoke();
            }

            public override void GetResult(out int Error, out int[] HRESULTs, out string[,] Errors, out string ResponseFile)
            {
                Error = errors.Length;
                HRESULTs = errors;
                Errors = descriptions;
                ResponseFile = response;
            }

            public override void Ping(bool KickIdle, int TimeOutMilSec) { }
        }

        static void AssertResponse(string responseFile)
        {
            // The JobResult element comes from CreateJobResultElement, and the RuntimeError code
            // and token attributes come from AddRuntimeErrorsToResult in Run.
            XElement result = XDocument.Load(responseFile).Root.Element("JobResult");
            Assert.Equal("2", result.Element("Pages").Value);
            XElement error = result.Element("RuntimeErrors").Element("RuntimeError");
            Assert.Equal("0x80040112", error.Attribute("code").Value);
            Assert.Equal("CLASS_E_NOTLICENSED", error.Attribute("token").Value);
        }

        [Fact]
        public void J14_JobItem_RunsOnTheDocument_AndReportsTheRefusedRecognition()
        {
            job.Run(engine, document);
            // GetResult returns the fields Run set, so it is only meaningful after Run.
            job.GetResult(out int error, out int[] hresults, out string[,] errors, out string response);
            job.CleanUp();

            Assert.Equal(1, error);
            Assert.Equal(new[] { CLASS_E_NOTLICENSED }, hresults);
            Assert.Equal("Recognize", errors[1, 0]);
            AssertResponse(response);
        }

        [Fact]
        public void J15_DelegateJobItem_DrivesAJobItemThroughItsNativeInterface()
        {
            // Wraps the managed job in its native interface, then wraps that pointer as a
            // DelegateJobItem, so calls on item reach job only through the vtables.
            IntPtr native = JobItemMarshaler.GetInstance(null).MarshalManagedToNative(job);
            var item = (DelegateJobItem)DelegateJobItemMarshaler.GetInstance(null).MarshalNativeToManaged(native);
            bool done = false;
            // Becoming true shows that Done crossed back from the native side to the wrapper's
            // subscribers.
            item.Done += () => done = true;

            item.Run(engine, document);
            item.GetResult(out int error, out int[] hresults, out string[,] errors, out string response);
            item.CleanUp();
            item.Dispose();

            Assert.True(done);
            Assert.Equal(1, error);
            Assert.Equal(new[] { CLASS_E_NOTLICENSED }, hresults);
            // The array comes back through marshalling, so its column count is read rather than
            // assumed; row 1 must hold only "Recognize".
            Assert.Equal(new[] { "Recognize" }, Enumerable.Range(0, errors.GetLength(1)).Select(i => errors[1, i]));
            AssertResponse(response);
        }

        [Fact]
        public void GetValue_ConvertsByTheParameterType_AndRequiresWhatIsNotOptional()
        {
            // Replaces the constructor's parameters, so only A to D exist for this test.
            job.SetXML(XElement.Parse("<P><A type='integer' value='3'/><B type='integer' value='ROT_LEFT'/><C type='securedstring' value='x'/><D type='double' value='2.5'/></P>"));
            // A securedstring value is passed through DecryptText, so C must come back with this
            // handler's prefix.
            job.DecryptText += (string text, out string result) => result = "plain " + text;

            Assert.Equal(3L, job.GetValue<long>("A"));
            Assert.Equal(IMG_ROTATE.ROT_LEFT, job.GetValue<IMG_ROTATE>("B"));
            Assert.Equal("plain x", job.GetValue<string>("C"));
            Assert.Equal(2.5, job.GetValue<double>("D"));
            // An optional missing parameter returns the given default; a non-optional one throws,
            // and its HResult is checked.
            Assert.Equal(7, job.GetValue("Missing", true, 7));
            Assert.Equal(unchecked((int)0x8002000F), Assert.Throws<ParameterNotOptionalException>(() => job.GetValue<int>("Missing", false)).HResult);
        }
    }
}
