/*
 * Runs a workflow job on a remote OCR job service through an IClient and maps the results back
 * onto the job's local files. Launch registers a JobDescriptor in the shared jobs dictionary under
 * the message id the service returns. It then uploads a rewritten copy of the job XML with its
 * input files, starts the job and queues Listen on the thread pool. Listen polls the state until
 * the job ends and then calls Process, which downloads and sorts the results, fills the message
 * through ProcessOutput, reports through Launcher.EvaluateResults and deletes the temp folder.
 * Cancel and Process each remove the entry under the jobs lock, so only the first of them handles
 * a job.
 */
using OCRServerClient;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using System.Xml.XPath;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    internal static class OmniPageServerLauncher
    {
        /// <summary>
        /// Per-job state shared by Launch, the polling thread, Process and Cancel; Listen and
        /// Cancel both lock the instance, so a cancel never interleaves with a GetJobInfo call.
        /// </summary>
        internal class JobDescriptor
        {
            /// <summary>
            /// Set by Cancel while it holds the descriptor lock, and checked by Listen at the start
            /// of each pass before it polls.
            /// </summary>
            internal bool cancelled = false;
            internal Job job;
            internal XDocument document;
            /// <summary>
            /// A unique folder under the system temp path, holding the saved job XML and the
            /// downloaded results; Process or Cancel deletes it.
            /// </summary>
            internal string directory;
            internal IClient client;

            /// <summary>
            /// Last state read from the service; Process reads its State to choose between
            /// reporting failure and downloading results.
            /// </summary>
            internal JobInfo jobinfo;

            internal void Listen()
            {
                try
                {
                    bool done = false;
                    while (!done)
                    {
                        lock (this)
                        {
                            // Leaves without setting done; Cancel has already removed the entry,
                            // so the Process call in finally returns before it reads jobinfo.
                            if (cancelled)
                            {
                                break;
                            }
                            jobinfo = client.GetJobInfo(job.messageid);
                            // The four terminal states end polling; any other state keeps the loop
                            // going.
                            switch (jobinfo.State)
                            {
                                case JobState.Done:
                                case JobState.Error:
                                case JobState.ClientError:
                                case JobState.Cancel:
                                    done = true;
                                    break;
                                default:
                                    break;
                            }
                            if (done)
                            {
                                break;
                            }
                        }
                        // Sleeps outside the lock so Cancel can take the descriptor lock between
                        // polls.
                        Thread.Sleep(500);
                    }
                }
                catch
                {
                    // Any failure while polling, such as a lost connection, becomes an Error state
                    // so Process reports the job as failed instead of reading a stale state.
                    jobinfo = new JobInfo { State = JobState.Error };
                }
                finally
                {
                    // Runs on every exit path; Process itself returns at once if the entry was
                    // already removed.
                    OmniPageServerLauncher.Process(job.messageid);
                }
            }
        }

        /// <summary>
        /// Maps the service message id to its descriptor; Launch adds entries after CreateJob, and
        /// whichever of Process or Cancel takes the lock first removes them.
        /// </summary>
        internal static Dictionary<string, JobDescriptor> jobs = new Dictionary<string, JobDescriptor>();
        /// <summary>
        /// Hosts of job end points, compared ignoring case; read by the certificate callback under
        /// the same lock.
        /// </summary>
        internal static HashSet<string> servers = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        static OmniPageServerLauncher()
        {
            // The callback is added to the process-wide ServicePointManager, so it sees every
            // HttpWebRequest in the process, not only those made here.
            if (!Properties.Settings.Default.SSLValidation)
            {
                // A certificate that fails validation is accepted only from the host of a job's end point; other connections keep the normal check.
                ServicePointManager.ServerCertificateValidationCallback += (object a, X509Certificate b, X509Chain c, SslPolicyErrors d) => { lock (servers) { return d == SslPolicyErrors.None || (a is HttpWebRequest && servers.Contains(((HttpWebRequest)a).RequestUri.Host)); } };
            }
        }

        internal static void Launch(Job job)
        {
            string rendavanfilename;
            XDocument document;
            Launcher.SetupJob(job, out rendavanfilename, out document);

            // A new Guid names the folder, so concurrent jobs never share a directory.
            JobDescriptor descriptor = new JobDescriptor
            {
                job = job,
                document = document,
                directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()),
            };

            try
            {
                lock (servers)
                {
                    // The host is registered before the first request, so the certificate callback
                    // already applies to CreateJob; a malformed end point throws here and goes to
                    // the catch below.
                    servers.Add(new Uri(job.OmniPageServiceEndPoint).Host);
                }
                // Without a user name the client connects with no credentials; otherwise the
                // stored password is decrypted and copied character by character into a
                // SecureString, and a null or empty result gives an empty one.
                if (string.IsNullOrEmpty(job.OmniPageServiceUserName))
                {
                    descriptor.client = new Client(job.OmniPageServiceEndPoint);
                }
                else
                {
                    string s = (string)PasswordConverter.Decrypt(job.OmniPageServiceSecurePassword, true);
                    var ss = new System.Security.SecureString();
                    if (!string.IsNullOrEmpty(s))
                    {
                        foreach (var c in s.ToArray())
                        {
                            ss.AppendChar(c);
                        }
                    }
                    descriptor.client = new Client(job.OmniPageServiceEndPoint, job.OmniPageServiceUserName, ss, job.OmniPageServiceDomain);
                }
                // The returned message id keys the jobs dictionary and identifies the job in every
                // later client call.
                job.messageid = descriptor.client.CreateJob(200);
                // Registered before any upload, so a Cancel issued during the upload can already
                // find and cancel the job.
                lock (jobs)
                {
                    jobs.Add(job.messageid, descriptor);
                }

                Directory.CreateDirectory(descriptor.directory);
                var filedescriptions = new List<FileDescription>();
                var inputfiles = new List<string>();
                XDocument modifieddocument = null;
                // ProcessInput numbers its files from 1 and returns a copy of the document with
                // OutputXML entries added where missing.
                ProcessInput(descriptor, inputfiles, filedescriptions, out modifieddocument);
                string jobfilename = Path.Combine(descriptor.directory, Guid.NewGuid().ToString() + ".xml");
                modifieddocument.Save(jobfilename);
                // The job XML goes in front with FileIndex 0, so each list position equals its
                // FileIndex; with two images the order is job XML 0, images 1 and 2.
                inputfiles.Insert(0, jobfilename);
                filedescriptions.Insert(0, new FileDescription { FileIndex = 0, FileType = (int)FileType.Jobinfo });

                // One upload URL per file, matched to the files by position.
                var uploadurls = descriptor.client.GetUploadUrls(job.messageid, inputfiles.Count);
                // Uploads run in parallel; a failing upload surfaces as an AggregateException from
                // Parallel.For and reaches the catch.
                System.Threading.Tasks.Parallel.For(0, inputfiles.Count, (i) =>
                {
                    descriptor.client.UploadFile(uploadurls.ElementAt(i), inputfiles[i]);
                });

                var jobdescription = new JobDataDescription { FileDescriptions = filedescriptions.ToArray() };
                descriptor.client.SetJobDataDescription(job.messageid, jobdescription);

                // The job starts only after every file and the description have been sent.
                descriptor.client.StartJob(job.messageid);
                // Polling runs on a thread-pool thread, so Launch returns as soon as the job has
                // started.
                ThreadPool.QueueUserWorkItem((o) => { descriptor.Listen(); });
            }
            catch (Exception e)
            {
                // On any failure the job is cancelled through Launcher before the exception is
                // rethrown to the caller.
                Launcher.Cancel(job);
                throw e;
            }
        }

        internal static void ProcessInput(JobDescriptor descriptor, List<string> inputfiles, List<FileDescription> filedescriptions, out XDocument modifieddocument)
        {
            // Index 0 is reserved for the job XML, which Launch inserts afterwards; documentid is
            // the zero-based position of the JobItem.
            int fileindex = 1;
            int documentid = 0;
            // The XDocument copy constructor makes a deep copy, so descriptor.document keeps the
            // original JobItems that ProcessOutput later compares with the results.
            modifieddocument = new XDocument(descriptor.document);

            foreach (var element in modifieddocument.Root.XPathSelectElements(".//JobItem"))
            {
                // Every Input value under the item becomes an image file, in document order.
                foreach (XAttribute input in ((IEnumerable<object>)element.XPathEvaluate(".//Input/@value")).Cast<XAttribute>())
                {
                    inputfiles.Add(input.Value);
                    filedescriptions.Add(new FileDescription { FileIndex = fileindex++, FileType = (int)FileType.Image, DocumentId = documentid });
                }
                // Only the first SP_ATM_TEMPFILENAME value is sent; an extension of .ftl in any
                // case marks a Freemarker template and any other extension an XSL one, so
                // report.FTL gives Freemarkertemplate and report.xslt gives XSLTemplate.
                var atmtemplate = ((IEnumerable<object>)element.XPathEvaluate(".//Parameter[@parametername = \"SP_ATM_TEMPFILENAME\"]/@value")).Cast<XAttribute>().FirstOrDefault();
                if (atmtemplate != null)
                {
                    inputfiles.Add(atmtemplate.Value);
                    var filetype = Path.GetExtension(atmtemplate.Value).ToLower() == ".ftl" ? (int)FileType.Freemarkertemplate : (int)FileType.XSLTemplate;
                    filedescriptions.Add(new FileDescription { FileIndex = fileindex++, FileType = filetype, DocumentId = documentid });
                }
                var ippfilename = ((IEnumerable<object>)element.XPathEvaluate(".//Parameter[@parametername = \"SP_IPP_FILENAME\"]/@value")).Cast<XAttribute>().FirstOrDefault();
                if (ippfilename != null)
                {
                    inputfiles.Add(ippfilename.Value);
                    filedescriptions.Add(new FileDescription { FileIndex = fileindex++, FileType = (int)FileType.IPPFile, DocumentId = documentid });
                }
                var clsfilename = ((IEnumerable<object>)element.XPathEvaluate(".//Parameter[@parametername = \"SP_CLS_PROJECT\"]/@value")).Cast<XAttribute>().FirstOrDefault();
                if (clsfilename != null)
                {
                    inputfiles.Add(clsfilename.Value);
                    filedescriptions.Add(new FileDescription { FileIndex = fileindex++, FileType = (int)FileType.IPPFile, DocumentId = documentid });
                }
                // An item without an OutputXML value gets one named by a new Guid; this changes
                // only the uploaded copy, not descriptor.document.
                if (((IEnumerable<object>)element.XPathEvaluate(".//OutputXML/@value")).Cast<XAttribute>().FirstOrDefault() == null)
                {
                    XElement xmloutput = new XElement("OutputXML");
                    xmloutput.Add(new XAttribute("type", "string"));
                    xmloutput.Add(new XAttribute("value", Guid.NewGuid().ToString() + ".xml"));
                    element.Add(xmloutput);
                }

                // Advances once for each JobItem, even one without files, so DocumentId always
                // equals the item's position.
                documentid++;
            }
        }

        internal static void Process(string id)
        {
            JobDescriptor descriptor = null;
            if (string.IsNullOrEmpty(id))
            {
                return;
            }

            // Removing the entry under the lock makes Process and Cancel exclusive per id; the
            // later caller finds nothing and returns.
            lock (jobs)
            {
                if (!jobs.TryGetValue(id, out descriptor))
                {
                    return;
                }
                jobs.Remove(id);
            }

            if (descriptor == null)
            {
                return;
            }

            OPServiceMessage message = new OPServiceMessage();
            try
            {
                Dictionary<int, List<string>> downloadedfiles = new Dictionary<int, List<string>>();
                Dictionary<int, XDocument> downloadedxmls = new Dictionary<int, XDocument>();


                // These failure states are reported without downloading anything.
                if (descriptor.jobinfo.State == JobState.Error || descriptor.jobinfo.State == JobState.ClientError || descriptor.jobinfo.State == JobState.Cancel)
                {
                    message.StartError = (int)ErrorCode.JobFailed;
                }
                else if (descriptor.jobinfo.State == JobState.Done)
                {
                    var jobdescription = descriptor.client.GetJobDataDescription(id);
                    var downloadurls = descriptor.client.GetDownloadUrls(id);
                    // Files are matched to their descriptions by position, so unequal counts fail
                    // the job; ProcessOutput still runs with empty dictionaries and marks every
                    // item failed.
                    if (downloadurls.Count() != jobdescription.FileDescriptions.Count())
                    {
                        message.StartError = (int)ErrorCode.JobFailed;
                    }
                    else
                    {
                        System.Threading.Tasks.Parallel.For(0, downloadurls.Count(), (i) =>
                        {
                            // Named by index, so that each list below keeps the order of the descriptions.
                            string filename = Path.Combine(descriptor.directory, i.ToString("D10"));
                            descriptor.client.DownloadFile(downloadurls.ElementAt(i), filename);
                            // A META file is parsed as a document's result XML, keyed by
                            // DocumentId; a parse error, or a second META file for the same id
                            // rejected by Add, is swallowed, so that document may end up with no
                            // XML.
                            if (jobdescription.FileDescriptions[i].FileType == (int)FileType.META)
                            {
                                lock (downloadedxmls)
                                {
                                    try
                                    {
                                        downloadedxmls.Add(jobdescription.FileDescriptions[i].DocumentId, XDocument.Load(filename));
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            else
                            {
                                lock (downloadedfiles)
                                {
                                    List<string> documentpath = null;
                                    if (!downloadedfiles.TryGetValue(jobdescription.FileDescriptions[i].DocumentId, out documentpath))
                                    {
                                        documentpath = new List<string>();
                                        downloadedfiles.Add(jobdescription.FileDescriptions[i].DocumentId, documentpath);
                                    }
                                    // The insert position is the count of stored paths that sort
                                    // before this one, so the list stays sorted whatever order the
                                    // parallel downloads finish in; with 2 and 5 stored, 3 has one
                                    // smaller path and goes to index 1, giving 2, 3, 5. The D10
                                    // padding makes ordinal order match numeric order.
                                    documentpath.Insert(documentpath.Count(path => string.CompareOrdinal(path, filename) < 0), filename);
                                }
                            }
                        });
                    }
                    ProcessOutput(descriptor, message, downloadedfiles, downloadedxmls);
                }
            }
            catch
            {
                // Any exception during download or output mapping marks the whole job failed.
                message.StartError = (int)ErrorCode.JobFailed;
            }

            // Results are reported on every path once the entry has been removed; the temp folder
            // is deleted afterwards and delete errors are ignored.
            Launcher.EvaluateResults(descriptor.job, message);

            try
            {
                System.IO.Directory.Delete(descriptor.directory, true);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Walks the original JobItems in order, finds the result XML whose JobRequest/JobItem id
        /// matches each one, rewrites server-side file names in it back to local ones, copies
        /// output files, collects errors and saves the XML as the response. index is the item's
        /// position, and every per-item array has one slot for each item.
        /// </summary>
        internal static void ProcessOutput(JobDescriptor descriptor, OPServiceMessage message, Dictionary<int, List<string>> downloadedfiles, Dictionary<int, XDocument> downloadedxmls)
        {
            var index = 0;
            var jobitems = descriptor.document.Root.XPathSelectElements(".//JobItem");
            message.StartErrors = new int[jobitems.Count()];
            message.ResponseXML = new string[jobitems.Count()];
            message.RuntimeErrors = new int[jobitems.Count()][];
            message.RuntimeErrorDescriptions = new string[jobitems.Count()][][];
            // Maps a server-side input path to the local path it came from; it is cleared for each
            // item.
            Dictionary<string, string> replacefilenames = new Dictionary<string, string>();
            foreach (var jobitem in jobitems)
            {
                string itemid = jobitem.Attribute("id").Value;
                XDocument downloadedxml = null;
                List<string> downloadedpaths = null;
                // Results are matched by item id, not by dictionary key; the key of the matching
                // XML then selects that document's downloaded files.
                foreach (var pair in downloadedxmls)
                {
                    var id = ((IEnumerable<object>)pair.Value.Root.XPathEvaluate(".//JobRequest/JobItem/@id")).Cast<XAttribute>().FirstOrDefault();
                    if (id != null && id.Value == itemid)
                    {
                        downloadedxml = pair.Value;
                        downloadedfiles.TryGetValue(pair.Key, out downloadedpaths);
                        break;
                    }
                }

                if (downloadedxml == null)
                {
                    // Advances index here because continue skips the increment at the end of the
                    // loop.
                    message.StartErrors[index++] = (int)ErrorCode.JobFailed;
                    continue;
                }

                try
                {
                    replacefilenames.Clear();
                    // Pairs local and returned Input values by position, stopping at the shorter
                    // list; a repeated server path makes Add throw, and the item is marked failed.
                    foreach (var pair in ((IEnumerable<object>)jobitem.XPathEvaluate(".//Input/@value")).Cast<XAttribute>().Zip(((IEnumerable<object>)downloadedxml.Root.XPathEvaluate(".//JobRequest//Input/@value")).Cast<XAttribute>(), (originalpath, downloadedpath) => new { original = originalpath.Value, downloaded = downloadedpath.Value }))
                    {
                        replacefilenames.Add(pair.downloaded, pair.original);
                    }
                    foreach (var pair in replacefilenames)
                    {
                        // Each result Parameter containing a server path gets the local path in
                        // its place, and any text before the local path is dropped; if the server
                        // path is C:\srv\a.tif and the local path is D:\in\a.tif, the value
                        // "C:\srv\a.tif p1" becomes "D:\in\a.tif p1".
                        string x = string.Format(".//JobResult//Parameter[contains(.,\"{0}\")]", pair.Key);
                        foreach (var param in ((IEnumerable<object>)downloadedxml.Root.XPathEvaluate(x)).Cast<XElement>())
                        {
                            string paramvalue = param.Value.Replace(pair.Key, pair.Value);
                            paramvalue = paramvalue.Substring(paramvalue.IndexOf(pair.Value));
                            param.Value = paramvalue;
                        }
                        // Matching origin attributes are replaced whole by the local path.
                        x = string.Format(".//JobResult//*[contains(@origin,\"{0}\")]/@origin", pair.Key);
                        foreach (var origin in ((IEnumerable<object>)downloadedxml.Root.XPathEvaluate(x)).Cast<XAttribute>())
                        {
                            origin.Value = pair.Value;
                        }
                    }

                    var outputd = ((IEnumerable<object>)jobitem.XPathEvaluate(".//Output/@value")).Cast<XAttribute>().FirstOrDefault();
                    var outputi = ((IEnumerable<object>)downloadedxml.Root.XPathEvaluate(".//JobRequest//Output/@value")).Cast<XAttribute>().FirstOrDefault();
                    // The folder of the local output path limits where downloaded files may be
                    // copied; without a local Output nothing is copied.
                    string outputfolder = outputd != null ? Path.GetDirectoryName(Path.GetFullPath(outputd.Value)) : null;
                    if (outputd != null && outputi != null)
                    {
                        string extension = Path.GetExtension(outputd.Value);
                        string originaloutputfilenamenoextension = System.IO.Path.ChangeExtension(outputd.Value, null);
                        string downloadedoutputfilename = Path.GetFileNameWithoutExtension(outputi.Value);
                        // The server output name without its extension is replaced by the local
                        // path without its extension, the text before it is cut and a missing
                        // extension is restored; with local D:\out\result.pdf and server
                        // /tmp/abc.pdf, "/tmp/abc_1" becomes "D:\out\result_1.pdf".
                        string x = string.Format(".//JobResult//Output[contains(@file,\"{0}\")]/@file", downloadedoutputfilename);
                        foreach (var outputfile in ((IEnumerable<object>)downloadedxml.Root.XPathEvaluate(x)).Cast<XAttribute>())
                        {
                            string path = outputfile.Value.Replace(downloadedoutputfilename, originaloutputfilenamenoextension);
                            path = path.Substring(path.IndexOf(originaloutputfilenamenoextension));
                            if (!Path.HasExtension(path))
                            {
                                path = Path.ChangeExtension(path, extension);
                            }
                            outputfile.Value = path;
                        }
                    }

                    // Pairs the sorted downloaded files with the Output file attributes by
                    // position, stopping at the shorter list, and copies a file over its target
                    // only when the target lies inside the output folder.
                    if (downloadedpaths != null)
                    {
                        var downloadedfilepath = downloadedpaths.GetEnumerator();
                        var originalpath = ((IEnumerable<object>)downloadedxml.Root.XPathEvaluate(".//JobResult//Output/@file")).Cast<XAttribute>().GetEnumerator();

                        while (downloadedfilepath.MoveNext() && originalpath.MoveNext())
                        {
                            if (outputfolder != null && IsInsideFolder(originalpath.Current.Value, outputfolder))
                            {
                                File.Copy(downloadedfilepath.Current, originalpath.Current.Value, true);
                            }
                        }
                    }

                    // Each RuntimeError gives a code parsed by Int32Converter plus Description,
                    // Operation and Parameter texts in slots 0, 1 and 2; a missing text stays
                    // null, and a missing or unparsable code throws, which marks the item failed.
                    // Items without runtime errors keep null entries.
                    var runtimeerrors = ((IEnumerable<object>)downloadedxml.Root.XPathEvaluate(".//JobResult//RuntimeError")).Cast<XElement>();
                    if (runtimeerrors.Count() != 0)
                    {
                        message.RuntimeErrors[index] = new int[runtimeerrors.Count()];
                        message.RuntimeErrorDescriptions[index] = new string[runtimeerrors.Count()][];
                        int errorindex = 0;
                        foreach (var runtimeerror in runtimeerrors)
                        {
                            message.RuntimeErrorDescriptions[index][errorindex] = new string[3];
                            var attr = runtimeerror.Attribute("code");
                            message.RuntimeErrors[index][errorindex] = (int)new System.ComponentModel.Int32Converter().ConvertFromString(attr.Value);

                            var element = runtimeerror.Element("Description");
                            if (element != null)
                            {
                                message.RuntimeErrorDescriptions[index][errorindex][0] = element.Value;
                            }
                            element = runtimeerror.Element("Operation");
                            if (element != null)
                            {
                                message.RuntimeErrorDescriptions[index][errorindex][1] = element.Value;
                            }
                            element = runtimeerror.Element("Parameter");
                            if (element != null)
                            {
                                message.RuntimeErrorDescriptions[index][errorindex][2] = element.Value;
                            }
                            errorindex++;
                        }
                    }

                    // The first FatalError's code becomes the item's start error; without a code
                    // attribute the slot keeps its default of 0.
                    var fatalerror = ((IEnumerable<object>)downloadedxml.Root.XPathEvaluate(".//JobResult//FatalError")).Cast<XElement>().FirstOrDefault();
                    if (fatalerror != null)
                    {
                        var attr = fatalerror.Attribute("code");
                        if (attr != null)
                        {
                            message.StartErrors[index] = (int)new System.ComponentModel.Int32Converter().ConvertFromString(attr.Value);
                        }
                    }
                    // The returned request's children are replaced by the original item's
                    // elements, so the saved response shows the local request.
                    var request = ((IEnumerable<object>)downloadedxml.Root.XPathEvaluate(".//JobRequest/JobItem")).Cast<XElement>().FirstOrDefault();
                    if (request != null)
                    {
                        request.ReplaceAll(jobitem.Elements());
                    }

                    // Read from the original item, so the OutputXML added to the uploaded copy is
                    // not seen here; a relative path is resolved against the current directory
                    // when saving.
                    var evaluate = ((IEnumerable<object>)jobitem.XPathEvaluate(".//OutputXML/@value")).Cast<XAttribute>().FirstOrDefault();
                    if (evaluate != null)
                    {
                        message.ResponseXML[index] = evaluate.Value;
                        downloadedxml.Save(evaluate.Value);
                    }
                }
                catch
                {
                    message.StartErrors[index] = (int)ErrorCode.JobFailed;
                }
                // Advances on success and on a caught failure alike, keeping index equal to the
                // item's position.
                index++;
            }
        }

        /// <summary>
        /// The folder's trailing separators are trimmed and exactly one is appended, so C:\out
        /// matches C:\out\sub\a.pdf but not C:\outer\a.pdf; the prefix check ignores case.
        /// </summary>
        private static bool IsInsideFolder(string path, string folder)
        {
            string fullpath = Path.GetFullPath(path);
            string basepath = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return fullpath.StartsWith(basepath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Takes the jobs lock and then the descriptor lock; it sets the flag, asks the service to
        /// cancel, removes the entry and deletes the temp folder without reporting results. An
        /// empty or unknown message id does nothing.
        /// </summary>
        internal static void Cancel(Job job)
        {
            JobDescriptor descriptor = null;
            lock (jobs)
            {
                if (!string.IsNullOrEmpty(job.messageid) && jobs.TryGetValue(job.messageid, out descriptor))
                {
                    lock (descriptor)
                    {
                        descriptor.cancelled = true;
                        descriptor.client.CancelJob(job.messageid);
                    }
                    jobs.Remove(job.messageid);
                    try
                    {
                        Directory.Delete(descriptor.directory, true);
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// The two checks are independent, so a job can receive both validation errors at once.
        /// </summary>
        internal static void AddMetaData(Job job, System.Activities.NativeActivityMetadata metadata)
        {
            if (string.IsNullOrEmpty(job.OmniPageServiceEndPoint))
            {
                metadata.AddValidationError("End point is required.");
            }
            if (!job.OmniPageServicePasswordValid)
            {
                metadata.AddValidationError("OmniPage Service password needs to be reset.");
            }
        }
    }
}
