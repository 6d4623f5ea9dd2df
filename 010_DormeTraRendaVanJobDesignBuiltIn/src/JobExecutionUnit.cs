/*
 * Hosts a workflow Job on one STA thread that runs a Windows Forms message loop and is shared by
 * every JobExecutionUnit in the process. The constructor and Dispose reference-count that thread
 * through CreateThread and DestroyThread. Each job operation is marshalled onto the thread with
 * context.Send, which blocks until the delegate finishes. LoadJob must come first, and UpdateJob,
 * SaveJob and ExecuteJob are refused while a run is active. A run ends at the first state other
 * than EXECUTING; OnJobStateChanged then builds the error Report and either releases a synchronous
 * ExecuteJob or raises Ready.
 */
using System;
using System.IO;
using System.Xml.Linq;
using System.Activities;
using System.Activities.Debugger;
using System.Activities.DynamicUpdate;
using System.Activities.Statements;
using System.ComponentModel;
using System.Activities.Presentation;
using System.Activities.Presentation.Model;
using System.Activities.Presentation.Debug;
using System.Activities.Presentation.Hosting;
using System.Activities.Presentation.Services;
using System.Activities.Presentation.View;
using System.Runtime.InteropServices;
using System.Reflection;
using Microsoft.CSharp;
using System.CodeDom.Compiler;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    public class JobExecutionUnit: IDisposable
    {
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static WindowsFormsSynchronizationContext context = null;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int  threadlockcount;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static EventWaitHandle waithandlethread;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool synchron;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool running;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string ocrprojectdir;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal EditingContext editingcontext;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ModelTreeManager modeltreemanager = null;

        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static MethodInfo methodinitializeasroot;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static MethodInfo methodoninternalcachemetadata;

        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool disposed = false;

        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static bool securityinitialized;
        // CoInitializeSecurity requirs Security Privileges

        [DllImport("ole32.dll")]
        internal static extern int CoInitializeSecurity(IAccessControl pVoid, int cAuthSvc, IntPtr asAuthSvc, IntPtr pReserved1, int level, int impers, IntPtr pAuthList, int dwCapabilities, IntPtr pReserved3);

        [EditorBrowsable(EditorBrowsableState.Never)]
        static JobExecutionUnit()
        {
            // Manual-reset and initially unsignalled, so the WaitOne in CreateThread blocks until
            // the new thread calls Set.
            waithandlethread = new EventWaitHandle(false, EventResetMode.ManualReset);
            lock (waithandlethread)
            {
                methodinitializeasroot = typeof(Job).GetMethod("InitializeAsRoot", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, new Type[] { typeof(LocationReferenceEnvironment) }, null);
                methodoninternalcachemetadata = typeof(Job).GetMethod("OnInternalCacheMetadata", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof(bool) }, null);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static void CreateThread()
        {
            // Holding the lock across the whole method keeps the count and the thread creation
            // atomic, so two concurrent constructors never start two threads.
            lock (waithandlethread)
            {
                // Counted before the early return, so every constructor is matched by exactly one
                // decrement in DestroyThread.
                threadlockcount++;
                if (context != null)
                {
                    return;
                }
                // Clears the signal left from a previous thread's startup; without this, WaitOne
                // below would return before the new context exists.
                waithandlethread.Reset();
                Thread thread = new Thread(delegate ()
                {
                    // Disposes any synchronization context already installed on the new thread
                    // before replacing it.
                    IDisposable disposable = SynchronizationContext.Current as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                    // Created on the STA thread itself, so context.Send runs delegates on this
                    // thread through its message loop.
                    context = new WindowsFormsSynchronizationContext();
                    SynchronizationContext.SetSynchronizationContext(context);
                    InitializeSecurity(); // must be called from sta thread of job
                    // Signalled before Application.Run; Send calls made in between are queued and
                    // processed once the loop starts pumping.
                    waithandlethread.Set();
                    // Blocks this thread in a message loop until DestroyThread calls ExitThread on
                    // it.
                    System.Windows.Forms.Application.Run();
                });
                thread.SetApartmentState(ApartmentState.STA);
                // As a background thread, it does not keep the process alive if DestroyThread is
                // never reached.
                thread.IsBackground = true;
                thread.Start();
                // Waits while still holding the lock; the new thread never takes the lock, so this
                // cannot deadlock.
                waithandlethread.WaitOne();
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static void DestroyThread()
        {
            lock (waithandlethread)
            {
                // Only the last unit to be disposed tears the thread down; earlier calls only
                // decrement the count.
                if (--threadlockcount == 0)
                {
                    if (context != null)
                    {
                        try
                        {
                            // Runs on the STA thread, so ExitThread ends that thread's own message
                            // loop. Exceptions inside or around Send are swallowed so that
                            // disposal continues.
                            context.Send(delegate (object obj) { try { System.Windows.Forms.Application.ExitThread(); SynchronizationContext.SetSynchronizationContext(null); context.Dispose(); } catch { } }, null);
                        }
                        catch
                        {
                        }
                        // Cleared so the next CreateThread starts a fresh thread.
                        context = null;
                    }
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal EventWaitHandle waithandle = new EventWaitHandle(false, EventResetMode.ManualReset);

        /// <summary>
        /// Raised when a run started with asynchron true finishes; Report and HasError are already
        /// filled in by then.
        /// </summary>
        public event Action Ready;

        public JobExecutionUnit()
        {
            CreateThread();
        }

        ~JobExecutionUnit()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The flag is tested and set under the lock, so a second Dispose, or Dispose racing
            // the finalizer, skips the cleanup.
            lock (this)
            {
                if (disposed)
                {
                    return;
                }
                disposed = true;
            }
            // Unloads while this unit still holds its reference on the thread; reversing the order
            // could leave context null for UnloadJob's Send.
            UnloadJob();
            DestroyThread();
            if (waithandle != null)
            {
                waithandle.Dispose();
                waithandle = null;
            }
        }

        public Job Job  { get; internal set; }

        public bool HasError { get; internal set; }

        public XElement Report { get; internal set; }

        // Unload a running job
        public void UnloadJob()
        {
            if (Job == null)
            {
                return;
            }
            // Runs on the STA thread where the Job and designer objects were created. The handler
            // is detached before Cancel so the cancellation is not reported to this unit.
            context.Send(delegate (object obj)
            {
                Job.StateChanged -= OnJobStateChanged;
                Job.Cancel();
                Job.CleanDependencies();
                Job = null;
                modeltreemanager = null;
                if (editingcontext != null)
                {
                    editingcontext.Dispose();
                    editingcontext = null;
                }
            }, null);
        }

        // Save a job as ocrjob-file 
        public void SaveJob(string file)
        {
            if (Job == null)
            {
                throw new Exception("Job was not created.");
            }
            if (running)
            {
                throw new Exception("Job already running.");
            }
            // Refreshes the job's metadata before serializing; it repeats the not-created and
            // running checks.
            UpdateJob();
            context.Send(delegate (object obj)
            {
                // Extensions are compared lower-cased, so job.OCRJOB is handled the same as
                // job.ocrjob.
                if (Path.GetExtension(file).ToLower() == ".xml")
                {
                    int? index = null;
                    // The same null index variable is passed for all three ref parameters, and the
                    // resulting XML document is saved straight to the file.
                    Job.InputXMLContainer(ref index, ref index, ref index).Document.Save(file);
                }
                else if (Path.GetExtension(file).ToLower() == ".ocrjob")
                {
                    // Switched on only for the duration of serialization and reset in finally,
                    // even when serialization throws.
                    Job.typedescriptorfallback = true;
                    try
                    {
                        XamlHelperCallback xamlhelpercallback = new XamlHelperCallback(editingcontext);
                        // Builds WorkflowDesignerXamlHelper through reflection, giving it
                        // XamlHelperCallback's transparent proxy as its execution context, then
                        // calls SerializeToString(Job, file) to obtain the XAML text.
                        var xhelper = XamlHelperCallback.constructorinfoxamlhelper.Invoke(new object[] { xamlhelpercallback.GetTransparentProxy() });
                        var savedocument = XamlHelperCallback.methodinfoxamlhelper.Invoke(xhelper, new object[] { Job, file });
                        String xamlCode = savedocument as string;
                        // Overwrites any existing file and writes the text as UTF-8.
                        using (StreamWriter sw = new StreamWriter(file, false, System.Text.Encoding.UTF8))
                        {
                            sw.Write(xamlCode);
                            sw.Flush();
                        }
                    }
                    finally
                    {
                        Job.typedescriptorfallback = false;
                    }
                }
                else
                {
                    // Thrown on the STA thread; Send carries the exception back to the caller.
                    throw new Exception("Unknown file type.");
                }
            }, null);
        }

        // Load a job from ocrjob-file or otherwise create a new job.
        public Job LoadJob(string file)
        {
            if (Job != null)
            {
                throw new Exception("Job already created.");
            }
            if (running)
            {
                throw new Exception("Job already running.");
            }
            // Reset so that a new, unsaved job has no project directory, and ExecuteJob then
            // leaves OCRPROJECTDIR unchanged.
            ocrprojectdir = null;

            context.Send(delegate (object obj)
            {
                editingcontext = new EditingContext();
                modeltreemanager = new ModelTreeManager(editingcontext);
                // DesignerPerfEventProvider is a non-public type of the designer assembly. It is
                // therefore found by name, built through its parameterless constructor and
                // published as a service keyed by that type.
                Type t = editingcontext.GetType().Assembly.GetType("System.Activities.Presentation.DesignerPerfEventProvider");
                object o = t.GetConstructor(Type.EmptyTypes).Invoke(null);
                editingcontext.Services.Publish(t, o);
                // Environment variables are process-wide, so this affects every unit in the
                // process.
                Environment.SetEnvironmentVariable("MYDOCUMENTS",Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                // A null or empty file name creates a new, empty job instead of loading one.
                if (String.IsNullOrEmpty(file))
                {
                    Job = Job.New(modeltreemanager);
                }
                else
                {
                    ocrprojectdir = Path.GetDirectoryName(file);
                    Environment.SetEnvironmentVariable("OCRPROJECTDIR", ocrprojectdir);
                    if (Path.GetExtension(file).ToLower() == ".ocrjob")
                    {
                        Job = Job.LoadJob(file,modeltreemanager);
                    }
                    else if (Path.GetExtension(file).ToLower() == ".xwf")
                    {
                        Job = Job.LoadXWF(file, modeltreemanager);
                    }
                    else if (Path.GetExtension(file).ToLower() == ".xml")
                    {
                        Job = Job.LoadXML(file, modeltreemanager);
                    }
                    else
                    {
                        throw new Exception("Unknown job format.");
                    }
                }
                // Published after the job exists. InitializeAsRoot then receives a null
                // LocationReferenceEnvironment.
                editingcontext.Services.Publish(typeof(ModelTreeManager),modeltreemanager);
                methodinitializeasroot.Invoke(Job, new object[] { null });
            }, null);
            // The state handler is attached on the calling thread after Send returns. If Send
            // threw, for example for an unknown extension, this line is never reached.
            if (Job != null)
            {
                Job.StateChanged += OnJobStateChanged;
            }
            return Job;
        }

        // Update job after it has been modified. 
        public bool UpdateJob()
        {
            if (Job == null)
            {
                throw new Exception("Job was not created.");
            }
            if (running)
            {
                throw new Exception("Job already running.");
            }
            context.Send(delegate (object obj)
            {
                // Invokes Job.OnInternalCacheMetadata(false) on the STA thread; the JobState it
                // leaves behind decides the result below.
                methodoninternalcachemetadata.Invoke(Job, new object[] { false });
            }, null);
            // Returns false only when the state is INVALID.
            return (Job.JobState == JOBSTATE.INVALID ? false : true);
        }

        // Execute job
        public void ExecuteJob(bool asynchron = false)
        {
            if (Job == null)
            {
                throw new Exception("Job was not created.");
            }
            if (running)
            {
                throw new Exception("Job already running.");
            }
            UpdateJob();
            if (Job.JobState == JOBSTATE.INVALID)
            {
                throw new Exception("Job is invalid.");
            }
            this.running = true;
            // The default call (asynchron false) is synchronous and blocks until the run ends.
            this.synchron = !asynchron;
            Report = null;
            HasError = false;
            // Reset before starting so that a signal left from the previous run cannot release the
            // wait below early.
            waithandle.Reset();
            try
            {
                context.Send(delegate (object obj)
                {
                    if (ocrprojectdir != null)
                    {
                        Environment.SetEnvironmentVariable("OCRPROJECTDIR", ocrprojectdir);
                    }
                    // Execute only starts the run; its end is reported later through
                    // OnJobStateChanged.
                    Job.Execute();
                }, null);
                if (synchron)
                {
                    // If the run already ended during Execute, the manual-reset handle is already
                    // set and this returns at once.
                    waithandle.WaitOne();
                }
            }
            catch (Exception e)
            {
                // Clears the running flag so the unit can be used again after a failed start.
                running = false;
                throw e;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void Evaluate(JobItemContainer container, XElement parent)
        {
            foreach (Activity sa in container.ActivityCollection)
            {
                if (sa is JobItemContainer)
                {
                    JobItemContainer c = (JobItemContainer)sa;
                    XElement xc = new XElement(c.GetType().Name);
                    Evaluate(c, xc);
                    parent.Add(xc);
                }
                else if (sa is JobItem)
                {
                    JobItem j = (JobItem)sa;
                    HasError |= (j.StartError.Error != 0);
                    XElement xc = new XElement("JobItem");
                    xc.Add(new XAttribute("Name", j.GetType().Name));
                    xc.Add(new XAttribute("StartError", j.StartError.Error));
                    // A null or empty description becomes an empty attribute; any other
                    // description is trimmed.
                    xc.Add(new XAttribute("StartErrorDescription", (String.IsNullOrEmpty(j.StartError.ErrorString) ? "" : j.StartError.ErrorString.Trim())));
                    foreach (RuntimeError k in j.RuntimeErrors)
                    {
                        HasError = true;
                        XElement xe = new XElement("RuntimeError");
                        xe.Add(new XAttribute("What", k.What));
                        xe.Add(new XAttribute("Where", k.Where));
                        xe.Add(new XAttribute("With", k.With));
                        xc.Add(xe);
                    }
                    parent.Add(xc);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void Evaluate()
        {
            // When called on the STA thread, pending window messages are processed first.
            if (context != null && (context == SynchronizationContext.Current))
            {
                System.Windows.Forms.Application.DoEvents();
            }
            Report = null;
            HasError = (Job.StartError.Error != 0);
            XElement r = new XElement("OCRJob");
            r.Add(new XAttribute("StartError", Job.StartError.Error));
            r.Add(new XAttribute("StartErrorDescription", (String.IsNullOrEmpty(Job.StartError.ErrorString) ? "" : Job.StartError.ErrorString.Trim())));

            Evaluate(Job, r);
            if (HasError)
            {
                Report = r;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void OnJobStateChanged(JOBSTATE state)
        {
            // Only the first non-EXECUTING state of a run is handled; clearing running turns later
            // notifications into no-ops.
            if (running && state != JOBSTATE.EXECUTING)
            {
                running = false;
                Evaluate();
                if (synchron)
                {
                    // Releases the synchronous ExecuteJob blocked on waithandle.
                    waithandle.Set();
                }
                else
                {
                    if (Ready != null)
                    {
                        Ready();
                    }
                }
            }
        }

        // CoInitializeSecurity requirs Security Privileges
        // Call CoInitializeSecurity only if within administrator account
        // If CoInitializeSecurity is not called, dll will crash with stackoverflow exception on next critical section
        [EditorBrowsable(EditorBrowsableState.Never)]
        static internal int InitializeSecurity()
        {
            int status = 0;
            if (!securityinitialized)
            {
                // Set before the call, so a failing or throwing call is never retried.
                securityinitialized = true;
                try
                {
                    // status holds the call's HRESULT, and 0 is returned when the call was skipped
                    // or threw; CreateThread ignores the value.
                    status = CoInitializeSecurity(new AccessControl(), -1, IntPtr.Zero, IntPtr.Zero, 2, 3, IntPtr.Zero, 4, IntPtr.Zero);
                }
                catch
                {
                }
            }
            return status;
        }
    }
}
