using System;
using System.ComponentModel;
using System.Activities;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using System.Xml.XPath;
using OCRServerClientV3.Api;
using OCRServerClientV3.Model;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    static class OmniPageServerV3Launcher
    {
        static internal Dictionary<string, JobDescriptor> jobs = new Dictionary<string, JobDescriptor>();

        internal class JobDescriptor
        {
            internal bool cancelled = false;
            //Job is used only locally to store additional information like messageid, etc
            internal Job job;
            internal XDocument document;
            internal JobsApi jobsapi;
            internal JobInformation jobinformation;
            internal FilesApi filesapi;
            internal Dictionary<string, string> filemap = new Dictionary<string, string>();
            internal Dictionary<string, string> additionalfilemap = new Dictionary<string, string>();
            internal List<String> xmloutputs = new List<string>();
            /// <summary>
            /// Polls the job status every 500 ms until it ends. Process is always called
            /// afterwards, even when polling throws.
            /// </summary>
            internal void Listen()
            {
                try
                {
                    bool complete = false;
                    while (!complete)
                    {
                        // Holding the descriptor lock while polling lets Cancel set the flag and
                        // delete the job without racing a status read.
                        lock (this)
                        {
                            if (cancelled)
                            {
                                // A cancelled job was already removed from jobs, so Process will
                                // find nothing and this status is not reported.
                                this.jobinformation = new JobInformation(Status: JobInformation.StatusEnum.CANCELLED);
                                break;
                            }                            
                            jobinformation = jobsapi.GetJob(jobinformation.Id);
                            switch (jobinformation.Status)
                            {
                                case JobInformation.StatusEnum.QUEUED:
                                case JobInformation.StatusEnum.RUNNING:
                                    //wait in a loop
                                    break;
                                case JobInformation.StatusEnum.COMPLETED:
                                case JobInformation.StatusEnum.FAILED:
                                case JobInformation.StatusEnum.CANCELLED:
                                    complete = true;
                                    break;
                                default:
                                    //should never get here
                                    break;
                            }
                            if (complete)
                            {
                                break;
                            }
                        }
                        // Sleeping outside the lock gives Cancel a chance to take it between
                        // polls.
                        Thread.Sleep(500);
                    }
                }
                catch
                {
                    // Any polling failure, including a network error, is reported as a failed job.
                    this.jobinformation = new JobInformation(Status: JobInformation.StatusEnum.FAILED);
                }
                finally
                {
                    OmniPageServerV3Launcher.Process(job.messageid);
                }
            }
        }

        //Uploads and replaces a filename attribute with the file id for an input element in the given XDocument
        //returns the file id which replaced the filename
        internal static string UploadFile(ref JobDescriptor descriptor, XAttribute input, int index, OCRServerClientV3.Model.Input.TypeEnum type, ref List<OCRServerClientV3.Model.Input> inputs, ref Dictionary<string, string> filenames)
        {
            byte[] buffer = null;
            FileInformation fileinfo = null;
            string id = null;
            using (FileStream fs = new FileStream(input.Value, FileMode.Open, FileAccess.Read))
            {
                using (var reader = new BinaryReader(fs))
                {
                    buffer = reader.ReadBytes((int)(new FileInfo(input.Value).Length));
                }
            }
            fileinfo = descriptor.filesapi.UploadFile(buffer);
            inputs.Add(new OCRServerClientV3.Model.Input($"storage://{fileinfo.Id}", Type: type));
            // Ids count up per upload with three digits, for example index 7 gives "befele007".
            id = String.Format("befele{0:D3}", index);
            // Uploading the same local file twice makes Add throw, because each path may map to
            // only one id.
            filenames.Add(input.Value, id);
            descriptor.filemap.Add(id, input.Value);
            return id;
        }
        
        internal static void ProcessInput(ref JobDescriptor descriptor, ref List<OCRServerClientV3.Model.Input> inputs)
        {
            Dictionary<string, string> filenames = new Dictionary<string, string>();
            string id = null;
            int numinputs = 0;
            int numoutputs = 0;
            //A JobItem is one conversion step
            foreach (XElement item in descriptor.document.Root.XPathSelectElements(".//JobItem"))
            {
                //find the input values and upload those input files
                foreach (XAttribute input in item.XPathEvaluate(".//Input/@value").Cast<XAttribute>())
                {
                    input.Value = UploadFile(ref descriptor, input, numinputs++, OCRServerClientV3.Model.Input.TypeEnum.DOCUMENT, ref inputs, ref filenames);
                }

                //upload template file id
                XAttribute template = item.XPathEvaluate(".//Parameter[@parametername = \"SP_ATM_TEMPFILENAME\"]/@value").Cast<XAttribute>().FirstOrDefault();
                if (template != null)
                {
                    // Templates with the .ftl extension are sent as TEMPLATE, case-insensitively.
                    // Any other extension is sent as CONDITIONS.
                    if (Path.GetExtension(template.Value).ToLower() == ".ftl")
                    {
                        template.Value = UploadFile(ref descriptor, template, numinputs++, OCRServerClientV3.Model.Input.TypeEnum.TEMPLATE, ref inputs, ref filenames);
                    }
                    else
                    {
                        template.Value = UploadFile(ref descriptor, template, numinputs++, OCRServerClientV3.Model.Input.TypeEnum.CONDITIONS, ref inputs, ref filenames);
                    }
                }

                //upload Xpress project file
                XAttribute project = item.XPathEvaluate(".//Parameter[@parametername = \"SP_CLS_PROJECT\"]/@value").Cast<XAttribute>().FirstOrDefault();
                if (project != null)
                {
                    project.Value = UploadFile(ref descriptor, project, numinputs++, OCRServerClientV3.Model.Input.TypeEnum.PROJECT, ref inputs, ref filenames);
                }

                //find the output value and change the reference to the output file
                XAttribute output = item.XPathEvaluate(".//Output/@value").Cast<XAttribute>().FirstOrDefault();
                if (output != null)
                {
                    //if we haven't already converted this filename, assign it it's own internal referencing name
                    if (!filenames.TryGetValue(output.Value, out id))
                    {
                        // Output ids use four digits, for example counter 3 gives "kifele0003".
                        id = String.Format("kifele{0:D4}", numoutputs++);
                        filenames.Add(output.Value, id);
                        descriptor.filemap.Add(id, output.Value);
                    }

                    if (item.XPathEvaluate(".//Converter[contains(translate(@value,\"HTML\",\"html\"),\"html\")]/@value").Cast<XAttribute>().FirstOrDefault() != null)
                    {//> Xpress API 2.3 - HTML can be named whatever the user selects with in regards to the output name
                        // HTML output becomes "id\original file name", so the server keeps the
                        // user's chosen name inside the id directory.
                        id = Path.Combine(id, Path.GetFileName(output.Value));
                    }

                    output.Value = id;
                }

                // Reserves an id for this JobItem's result XML. It uses the same counter as the
                // outputs so it never collides with an output id.
                id = String.Format("kifele{0:D4}", numoutputs++);

                //Is there an OutputXML for this JobItem
                // * if there is not, we will create one.  The new OutputXML with it's value
                //   type="string" points to $"kifele{0000}" which we can remap to the request name
                // * if it does, we replace that value file name with $"kifele{0000}" so that
                //   the resource can be mapped to the initial request name

                XAttribute outputXML = item.XPathEvaluate(".//OutputXML/@value").Cast<XAttribute>().FirstOrDefault();

                if (outputXML == null)
                {
                    // The JobItem is looked up by its id attribute. A JobItem element without an
                    // id makes FirstOrDefault return null and throws here.
                    var jobItem = ((IJobItemInternal)descriptor.job).FindJobItem(item.XPathEvaluate("./@id").Cast<XAttribute>().FirstOrDefault().Value);
                    if (!jobItem.XMLOutputRequired)
                    {
                        var newXml = new XElement("OutputXML");
                        newXml.Add(new XAttribute("type", "string"));
                        newXml.Add(new XAttribute("value", id));
                        item.Add(newXml);
                        descriptor.xmloutputs.Add(id);
                    }
                    else
                    {
                        //if there are no outputs, put an empty value in so we can handle the moved to next iteration
                        descriptor.xmloutputs.Add(null);
                    }
                }
                else
                {
                    //keep the filename so we can rename later
                    descriptor.filemap.Add(id, outputXML.Value);
                    //Substitute the new output file name for the original
                    outputXML.Value = id;
                    descriptor.xmloutputs.Add(id);
                }
            }
        }

        internal static void Launch(Job job)
        {
            string password = "";
            JobDescriptor descriptor = new JobDescriptor();

            Launcher.SetupJob(job, out password, out descriptor.document);
            try
            {

                // Unsupported features are rejected before any file is uploaded.
                if (descriptor.document.Root.XPathEvaluate(".//Parameter[@parametername = \"SP_IPP_FILENAME\"]/@value").Cast<XAttribute>().FirstOrDefault() != null)
                {
                    throw new Exception("Image preprocessing is not supported with OmniPage Server V3.");
                }
                if (descriptor.document.Root.XPathEvaluate(".//JobItem[@clsid = \"{B91FD481-AC9E-43EA-A761-CBA8667231B3}\"]/@clsid").Cast<XAttribute>().FirstOrDefault() != null)
                {
                    throw new Exception("User interactive jobs are not supported with OmniPage Server V3.");
                }

                FileInformation inputfile = null;
                List<OCRServerClientV3.Model.Input> inputs = new List<OCRServerClientV3.Model.Input>();
                descriptor.job = job;
                // With no user name the APIs connect without credentials. Otherwise the stored
                // password is decrypted for both clients.
                if (String.IsNullOrEmpty(job.OmniPageServiceV3UserName))
                {
                    descriptor.filesapi = new FilesApi(job.OmniPageServiceV3EndPoint);
                    descriptor.jobsapi = new JobsApi(job.OmniPageServiceV3EndPoint);
                }
                else
                {
                    var wrappedPassword = (string)PasswordConverter.Decrypt(job.OmniPageServiceV3SecurePassword, true);
                    descriptor.filesapi = new FilesApi(job.OmniPageServiceV3EndPoint, job.OmniPageServiceV3UserName, wrappedPassword, job.OmniPageServiceV3Domain); 
                    descriptor.jobsapi = new JobsApi(job.OmniPageServiceV3EndPoint, job.OmniPageServiceV3UserName, wrappedPassword, job.OmniPageServiceV3Domain);
                }

                ProcessInput(ref descriptor, ref inputs);                

                // The job XML is serialized after ProcessInput so the uploaded copy refers to the
                // server ids, not local paths.
                MemoryStream ms = new MemoryStream();
                descriptor.document.Save(ms);
                inputfile = descriptor.filesapi.UploadFile(ms.ToArray());
                inputs.Add(new OCRServerClientV3.Model.Input($"storage://{inputfile.Id}", Type: OCRServerClientV3.Model.Input.TypeEnum.GENERIC));

                // The workflow result is named "result.xml", and the uploaded job XML is passed as
                // the generic input.
                OCRServerClientV3.Model.Job omnipageJob = new OCRServerClientV3.Model.Job(Inputs: inputs, Conversions: new OCRServerClientV3.Model.Conversions(Workflow: new OCRServerClientV3.Model.Workflow("result.xml")));
                descriptor.jobinformation = descriptor.jobsapi.AddJob(omnipageJob);
                // messageid is the key for jobs and is what Process and Cancel look the job up by.
                job.messageid = descriptor.jobinformation.Id;
                lock (jobs)
                {
                    // The job is registered before the listener starts, so Process can always find
                    // it unless Cancel removed it first.
                    jobs.Add(job.messageid, descriptor);
                }
                ThreadPool.QueueUserWorkItem(o => { descriptor.Listen(); });
            }
            catch (Exception ex)
            {
                // On failure before the job is registered, messageid is still empty and Cancel
                // does nothing.
                Launcher.Cancel(job);
                throw ex;
            }
        }

        internal static void Cancel(Job job)
        {
            JobDescriptor descriptor = null;
            lock (OmniPageServerV3Launcher.jobs)
            {
                if (!String.IsNullOrEmpty(job.messageid) &&
                    OmniPageServerV3Launcher.jobs.TryGetValue(job.messageid, out descriptor))
                {
                    // Holding the descriptor lock makes this wait for any in-progress poll to
                    // finish, and Listen then sees cancelled on its next pass.
                    lock (descriptor) //stops Process from occuring during cancel
                    {
                        descriptor.cancelled = true;
                        OmniPageServerV3Launcher.jobs.Remove(job.messageid);
                        try
                        {
                            // Deleting a job that has already finished or disappeared may fail,
                            // and that failure is ignored.
                            descriptor.jobsapi.DeleteJob(descriptor.jobinformation.Id); //stop a job that is still running
                        }
                        catch { }
                    }
                }
            }
        }
        
        internal static void AddMetaData(Job job, NativeActivityMetadata metadata)
        {
            if (String.IsNullOrEmpty(job.OmniPageServiceV3EndPoint))
            {
                // The endpoint and a valid password are checked at design time so the job fails
                // validation instead of at launch.
                metadata.AddValidationError("End point is required.");
            }
            if (!job.OmniPageServiceV3PasswordValid)
            {
                metadata.AddValidationError("OmniPage Service password needs to be reset.");
            }
        }

        /// <summary>
        /// Tells whether target resolves under folder. A separator is appended so that "C:\out"
        /// does not match "C:\outside\x". An empty folder means the current directory. The
        /// comparison is case-insensitive, as Windows paths are.
        /// </summary>
        private static bool IsInsideFolder(string folder, string target)
        {
            string root = Path.GetFullPath(String.IsNullOrEmpty(folder) ? "." : folder);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            string full = Path.GetFullPath(target);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Runs once per job, after Listen finishes. It reports results through
        /// Launcher.EvaluateResults on every path except an unknown or empty id.
        /// </summary>
        internal static void Process(string id)
        {
            //this function processes the results, gathers the error codes, and then calls
            //Launcher.EvaluateResults with a populated OPServiceMessage which will call back
            //to the originating activity with the outputs

            OPServiceMessage opsm = new OPServiceMessage();
            JobDescriptor descriptor = null;

            if (String.IsNullOrEmpty(id))
            {
                return;
            }
            // Removing the job under the shared lock means only one of Process or Cancel ever
            // handles a given descriptor.
            lock (OmniPageServerV3Launcher.jobs)
            {
                if (OmniPageServerV3Launcher.jobs.TryGetValue(id, out descriptor))
                {
                    OmniPageServerV3Launcher.jobs.Remove(id);
                }
            }

            if (descriptor == null)
            {
                // The job was already cancelled and removed, so nothing is reported.
                return;
            }

            //check to make sure job finished correctly
            if (descriptor.jobinformation.Status == JobInformation.StatusEnum.FAILED)
            {
                opsm.StartError = unchecked((int)0x8004C40D);
                Launcher.EvaluateResults(descriptor.job, opsm);                
                return;
            }
            if (descriptor.jobinformation.Status == JobInformation.StatusEnum.CANCELLED)
            {
                opsm.StartError = unchecked((int)0x8004C405);
                Launcher.EvaluateResults(descriptor.job, opsm);
                return;
            }

            //get the outputs, map them to the orginal names (if OmniPageServerV3IntermediateResults is true, they will be in a folder of the name of the result)
            try
            {
                Dictionary<string, XDocument> xmldocs = new Dictionary<string, XDocument>();
                Dictionary<string, int> errors = new Dictionary<string, int>();
                //for each result
                for (int x = 0; x < descriptor.jobinformation.Outputs.Count; x++)
                {
                    Output output = descriptor.jobinformation.Outputs[x];
                    string filename = output.Uri.Substring("storage://".Length);
                    byte[] contents = descriptor.filesapi.GetFile(filename);
                    //using that filename, get all files that match the regex
                    //check to see if that result is XML meaning it's an output or resource file
                    if (descriptor.xmloutputs.Find(o => o == output.FileName) != null)
                    {//JobResult
                        try
                        {
                            using (MemoryStream ms = new MemoryStream(contents))
                            {
                                xmldocs.Add(output.FileName, XDocument.Load(ms));
                            }
                        }
                        catch { }
                        continue;
                    }

                    //else it's a resource file
                    //find the actual filename and the rest of the elements in the path
                    //ExClusive logic for rest of elements 
                    //hidden assumption - rest of elements are not modified 
                    string path = output.FileName;
                    path = path.Replace('/', '\\');// [2.2] OmniPage CSDK INT-8 Update file output path
                    
                    int indexStringSize = "kifele0000".Length;
                    string relativepath = Path.GetDirectoryName(path); //find the rest of the path
                    if (!String.IsNullOrEmpty(relativepath))
                    {
                        int workLength = "work".Length;
                        int workIndex = relativepath.IndexOf("work");

                        if (workIndex != -1)
                        {
                            if ((workIndex + workLength) < relativepath.Length)
                            {
                                // Keeps only what follows "work" and its separator. For example,
                                // "x\work\kifele0000\out.txt" has workIndex 2, so 2+4+1=7 gives
                                // relativepath "kifele0000" and path "kifele0000\out.txt".
                                relativepath = relativepath.Substring((workIndex + workLength + 1));// Currently skipping "*work\", [work\] 5.5 subtracting workLength to skip "work" in name
                                path = path.Substring((workIndex + workLength + 1));
                            }
                            else if ((workIndex + workLength) == relativepath.Length)
                            {
                                relativepath = ""; 
                            }
                        }
                    }
                    
                    int index = 0;
                    string newfilename = "";
                    string filemapindex = "";
                    string newdir = "";
                    //CRC FIX: 11.03.10   1. Since we are only removing kifele0000 and directory name path, every other valid string is extracted.
                                            //  "[some string]kifele0000\output.txt" -> "[some string]output.txt"
                                            //  "[some string]kifele0000dir\work\output.txt" -> "[some string]work\output.txt"
                                            //  "kifele0000dir\test2file.block.txt" -> "test2file.block.txt"
                    Match m = Regex.Match(path, "kifele[0-9]{4}\\\\");
                    if (m.Success)
                    {
                        //CRC FIX WI: 12.06.10 The following is modified.
                        //1. Bug Fixed: kifele0000dir\work\output.txt gets kifele0000dir\work left behind.
                        //2. New Feature: [some string]kifele0000_work\custom_class_output.txt -> [some string]kifele0000_work\custom_class_output.txt
                        filemapindex = path.Substring(m.Index, indexStringSize);
                        newfilename = descriptor.filemap[filemapindex];
                        // Drops the id and its separator. For example, "kifele0001\out.txt" gives
                        // the filemap key "kifele0001", and path becomes "out.txt".
                        path = path.Substring(m.Index + indexStringSize+1);
                        relativepath = Path.GetDirectoryName(path);
                        //ExClusive logic for filename 
                        // "newfilename" to contain output name
                        if (!String.IsNullOrEmpty(relativepath) && relativepath.EndsWith("_Dir"))
                        {//only retrieve the output that actually has a Jobresult
                            //has a directory
                            string dirbase = Path.GetDirectoryName(newfilename);
                            newdir = Path.Combine(dirbase, relativepath);
                            newfilename = Path.Combine(newdir, Path.GetFileName(path));
                            try
                            {
                                // Rejects resolved paths that leave the original output's
                                // directory before anything is created on disk.
                                if (!IsInsideFolder(dirbase, newfilename))
                                {
                                    throw new UnauthorizedAccessException("Output path is outside the output folder.");
                                }
                                Directory.CreateDirectory(newdir);
                                File.WriteAllBytes(newfilename, contents);
                            }
                            catch { }
                            continue;
                        }
                        path = Path.GetFileName(path);
                        //[regardless of extension] If newfilename and path is same with extra suffix, only save existing text with newfilename 
                        index = path.IndexOf(Path.GetFileNameWithoutExtension(newfilename));
                        indexStringSize = Path.GetFileNameWithoutExtension(newfilename).Length;
                        path = Path.ChangeExtension(path, null);
                    }

                    path = Path.GetFileName(path);
                    if (String.IsNullOrEmpty(newfilename))
                    {
                        // No directory id was found, so the id must appear in the file name
                        // itself. The text before it becomes the prefix and the text after it
                        // becomes the suffix.
                        index = Regex.Match(path, "kifele[0-9]{4}").Index;
                        filemapindex = path.Substring(index, indexStringSize);
                        newfilename = descriptor.filemap[filemapindex];
                    }
                    //embed extra information into the new file
                    string prefix = path.Substring(0, index);
                    string suffix = path.Substring(index + indexStringSize);
                    newdir = Path.GetDirectoryName(newfilename);
                    string outputbase = newdir;
                    if (!String.IsNullOrEmpty(relativepath))
                    {
                        newdir = Path.Combine(newdir, relativepath);
                        if (!String.IsNullOrEmpty(prefix))
                        {
                            if (!String.IsNullOrEmpty(suffix))
                            {
                                newfilename = Path.Combine(newdir, prefix + Path.GetFileNameWithoutExtension(newfilename) + suffix + Path.GetExtension(newfilename));
                            }
                            else
                            {
                                newfilename = Path.Combine(newdir, prefix + Path.GetFileNameWithoutExtension(newfilename) + Path.GetExtension(newfilename));
                            }
                        }
                        else if (!String.IsNullOrEmpty(suffix))
                        {
                            newfilename = Path.Combine(newdir, Path.GetFileNameWithoutExtension(newfilename) + suffix + Path.GetExtension(newfilename));
                        }
                        else
                        {
                            newfilename = Path.Combine(newdir, Path.GetFileName(newfilename));
                        }

                        // Records the server-to-local name mapping so references in the result XML
                        // can be rewritten later. A repeated server file name makes Add throw, and
                        // the outer catch then reports a start error for the whole job.
                        descriptor.additionalfilemap.Add(output.FileName, newfilename);
                    }
                    else if (!String.IsNullOrEmpty(prefix))
                    {
                        if (!String.IsNullOrEmpty(suffix))
                        {
                            newfilename = Path.Combine(newdir, prefix + Path.GetFileNameWithoutExtension(newfilename) + suffix + Path.GetExtension(newfilename));
                        }
                        else
                        {
                            newfilename = Path.Combine(newdir, prefix + Path.GetFileNameWithoutExtension(newfilename) + Path.GetExtension(newfilename));
                        }
                        descriptor.additionalfilemap.Add(output.FileName, newfilename);
                    }
                    else if (!String.IsNullOrEmpty(suffix))
                    {
                        newfilename = Path.Combine(newdir, Path.GetFileNameWithoutExtension(newfilename) + suffix + Path.GetExtension(newfilename));
                        descriptor.additionalfilemap.Add(output.FileName, newfilename);
                    }
                    //write out the mapped results onto the disk
                    try
                    {
                        // Paths that resolve outside the output directory are recorded as an error
                        // for this file rather than written.
                        if (!IsInsideFolder(outputbase, newfilename))
                        {
                            throw new UnauthorizedAccessException("Output path is outside the output folder.");
                        }
                        Directory.CreateDirectory(newdir);
                        File.WriteAllBytes(newfilename, contents);
                    }
                    catch (Exception ex)
                    {//add this error to every consuming result
                        // The error is keyed by the local path. It is matched later against
                        // Output/@file in each result XML, so it is charged to every JobItem that
                        // names that file.
                        errors.Add(newfilename, ex.HResult);
                    }
                }

                //rename the filename values back to the original names
                opsm.StartErrors = new int[descriptor.xmloutputs.Count];
                opsm.ResponseXML = new string[descriptor.xmloutputs.Count];
                opsm.RuntimeErrors = new int[descriptor.xmloutputs.Count][];
                opsm.RuntimeErrorDescriptions = new String[descriptor.xmloutputs.Count][][];
                for (int x = 0; x < descriptor.xmloutputs.Count; x++)
                {
                    if (String.IsNullOrEmpty(descriptor.xmloutputs[x]))
                    {
                        // A JobItem with no XML output gets this start error.
                        opsm.StartErrors[x] = unchecked((int)0x8002000F);
                        continue;
                    }

                    XDocument xmldoc = null;
                    if (!xmldocs.TryGetValue(descriptor.xmloutputs[x], out xmldoc))
                    {
                        // The result XML for this JobItem was not downloaded or could not be
                        // parsed, so the JobItem gets this start error.
                        opsm.StartErrors[x] = unchecked((int)0x8004C40D);
                        continue;
                    }

                    //re-map the file names back
                    //<Output type="string" value="kifele0002\output.xml" />
                    //<OutputXML type="string" value="kifele9999" />
                    //<OutputXML type="string" value="kifele9998 />
                    //<ConverterHtml type="string" value="kiffele0000\kifele9999\report.htm" />
                    //<ConverterHtml type="string" value="kiffele0000\kifele9998\report.htm" />
                    foreach (var aFile in descriptor.additionalfilemap)
                    {
                        // Rewrites every attribute that mentions a server file name to the local
                        // path it was saved to. This must run before the filemap loop, because
                        // these keys also contain an id and the generic rewrite would otherwise
                        // replace them.
                        string path = string.Format(".//@*[contains(.,\"{0}\")]", aFile.Key);
                        foreach (var value in xmldoc.Root.XPathEvaluate(path).Cast<XAttribute>())
                        {
                            value.Value = aFile.Value;
                        }

                        path = string.Format(".//RuntimeError/Parameter[contains(.,\"{0}\")]", aFile.Key);
                        foreach (var value in xmldoc.Root.XPathEvaluate(path).Cast<XElement>())
                        {
                            var parameter = aFile.Value;
                            // Keeps the text after the server name. If that text begins with an
                            // item marker such as "_3 [p]", the part before the first space, '('
                            // or '[' ("_3") is inserted before the extension. A marker at position
                            // 0 is appended unchanged, so " (page 2)" stays as a trailing note.
                            var mypath = value.Value.Substring(value.Value.IndexOf(aFile.Key) + aFile.Key.Length);
                            int index = mypath.IndexOfAny(new char[] { ' ', '(', '[' });
                            string extra = "";
                            if (index > 0)
                            {//some operations include a [] or () or space to indicate the item
                             //such as a specific page.  reconstruct the file path by inserting the
                             //item to the file name.
                                extra = mypath.Substring(0, index);
                                mypath = mypath.Substring(index);
                                parameter = Path.Combine(Path.GetDirectoryName(parameter),
                                    Path.GetFileNameWithoutExtension(parameter) + extra +Path.GetExtension(parameter));
                            }
                            value.Value = parameter + mypath;
                        }
                    }
                    //if we have actually renamed a file (not a prefix/suffix) then reverse it
                    //here 
                    //OPQA Modification on 04.16
                    //File name with "kifele[0-9]{4}" will be mapped by the substring operations.
                    //Example
                    //<ConverterHtml type="string" value="kiffele0000_work_Filter\kifele9999\report.htm" />
                    // with resulting file name
                    // C:\workdir\OmniPage\results\ka51uw3p\kifele0000_work_Filter\kifele0000workfile.html
                    foreach (var sFile in descriptor.filemap)
                    {
                        // A contains() match replaces the whole attribute value, not just the id
                        // inside it. This loop runs after the additionalfilemap loop, so names
                        // already rewritten with a prefix or suffix no longer hold an id.
                        string path = string.Format(".//@*[contains(.,\"{0}\")]", sFile.Key);
                        foreach (var value in xmldoc.Root.XPathEvaluate(path).Cast<XAttribute>())
                        {
                            var parameter = sFile.Value;
                            // Whatever follows the id in the attribute's file name is appended to
                            // the original base name. For example, "kifele0000workfile.html"
                            // mapped to C:\o\doc.pdf gives C:\o\docworkfile.pdf.
                            string mypath = Path.GetFileNameWithoutExtension(value.Value);
                            mypath = mypath.Length > sFile.Key.Length ? mypath.Substring(sFile.Key.Length) : "";
                            if (!String.IsNullOrEmpty(mypath))
                            {//filter e.g. kifele0000workfile.html we retrieve the workfile
                                parameter = Path.Combine(Path.GetDirectoryName(parameter),
                                    Path.GetFileNameWithoutExtension(parameter) + mypath + Path.GetExtension(parameter));
                            }
                            value.Value = parameter;
                        }

                        path = String.Format(".//RuntimeError/Parameter[contains(.,\"{0}\")]", sFile.Key);
                        foreach (var value in xmldoc.Root.XPathEvaluate(path).Cast<XElement>())
                        {
                            var parameter = sFile.Value;
                            // Same item handling as for additionalfilemap. An index of 0 means the
                            // marker text starts immediately, so nothing is inserted into the file
                            // name.
                            var mypath = value.Value.Substring(value.Value.IndexOf(sFile.Key) + sFile.Key.Length);
                            int index = mypath.IndexOfAny(new char[] { ' ', '(', '[' });
                            string extra = "";
                            if (index > 0)
                            {//some operations include a [] or () or space to indicate the item
                             //such as a specific page.  reconstruct the file path by inserting the
                             //item to the file name.
                                extra = mypath.Substring(0, index);
                                mypath = mypath.Substring(index);
                                parameter = Path.Combine(Path.GetDirectoryName(parameter),
                                    Path.GetFileNameWithoutExtension(parameter) + extra + Path.GetExtension(parameter));
                            }
                            value.Value = parameter + mypath;
                        }
                    }

                    //check for errors in the results
                    //<JobResult>
                    //   <JobOutputs><Status state="completed" code="0" /></JobOutputs><ResourceFile file="Updated.pdf" />
                    //</JobResult>
                    var jobResult = xmldoc.Root.XPathEvaluate(".//JobResult//FatalError").Cast<XElement>().FirstOrDefault();
                    if (jobResult != null)
                    {
                        var code = jobResult.Attribute("code");
                        if (code != null)
                        {
                            // Int32Converter accepts both decimal and "0x"-prefixed hexadecimal
                            // codes.
                            opsm.StartErrors[x] = (int)(new Int32Converter().ConvertFromString(code.Value));
                        }
                    }

                    //OPQA 13.04.2012 #RuntimeError is stored as array
                    //<JobResult>
                    //   <JobOutputs><Status state="failed" code="-2147171960" /></JobOutputs>
                    //   <ResourceFile file="Updated.html" />
                    //   <RuntimeError code="-2147024859">
                    //   <Description>Specified extraction region or anchor would not fit on page or was too small</Description>
                    //   <Operation>Extraction</Operation>
                    //   <Parameter>Updated.html</Parameter>
                    //   </RuntimeError>
                    //</JobResult>
                    var jobRuntimeErrors = xmldoc.Root.XPathEvaluate(".//JobResult//RuntimeError").Cast<XElement>();
                    if (jobRuntimeErrors.Count() != 0)
                    {
                        opsm.RuntimeErrors[x] = new int[jobRuntimeErrors.Count()];
                        opsm.RuntimeErrorDescriptions[x] = new String[jobRuntimeErrors.Count()][];
                        int z = 0;
                        foreach (var jobRuntimeError in jobRuntimeErrors)
                        {
                            // Each description slot holds Description, Operation and Parameter at
                            // indexes 0 to 2. Any element that is absent stays null.
                            opsm.RuntimeErrorDescriptions[x][z] = new String[3];

                            var code = jobRuntimeError.Attribute("code");
                            // A RuntimeError without a code attribute throws here, and the outer
                            // catch turns it into a job-wide start error.
                            opsm.RuntimeErrors[x][z] = (int)(new Int32Converter().ConvertFromString(code.Value));

                            var desc = jobRuntimeError.Element("Description");
                            if (desc != null)
                            {
                                opsm.RuntimeErrorDescriptions[x][z][0] = desc.Value;
                            }
                            desc = jobRuntimeError.Element("Operation");
                            if (desc != null)
                            {
                                opsm.RuntimeErrorDescriptions[x][z][1] = desc.Value;
                            }
                            desc = jobRuntimeError.Element("Parameter");
                            if (desc != null)
                            {
                                opsm.RuntimeErrorDescriptions[x][z][2] = desc.Value;
                            }
                            z++;
                        }
                    }
                    //check for any errors with output file creation
                    foreach (var file in xmldoc.Root.XPathEvaluate(".//JobResult//Output/@file").Cast<XAttribute>())
                    {
                        int error = 0;
                        if (errors.TryGetValue(file.Value, out error))
                        {
                            // If several output files failed, the last match wins.
                            opsm.StartErrors[x] = error;
                        }
                    }

                    //get the mapped result XML name, write out the original XML to that file
                    string response = null;
                    // The result XML is written under the original OutputXML name only when one
                    // was supplied. Ids generated for JobItems without one are not in filemap, so
                    // those results are not saved.
                    if (descriptor.filemap.TryGetValue(descriptor.xmloutputs[x], out response))
                    {
                        try
                        {
                            Directory.CreateDirectory(Path.GetDirectoryName(response));
                            xmldoc.Save(response);
                            opsm.ResponseXML[x] = response;
                        }
                        catch (Exception ex)
                        {
                            //set the error on the consuming result
                            opsm.StartErrors[x] = ex.HResult;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An HResult of zero would read as success, so it is replaced with a failure code.
                opsm.StartError = ex.HResult == 0 ? unchecked((int)0x8004C40D) : ex.HResult;
                Launcher.EvaluateResults(descriptor.job, opsm);
                return;
            }

            Launcher.EvaluateResults(descriptor.job, opsm);


        }
    }
}
