using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Obnevio.BatchProcessor;
using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.BatchProcessor.Runtime;
using Obnevio.BatchProcessor.Scanning;
using Tests.Repository;
using Tests.Scanning;

namespace Tests.Display
{
    /// <summary>
    /// The program in Standard mode on the repository stand-in, its window open on a thread of its
    /// own; the tests act on that thread (OnUI) through the program's own classes.
    /// </summary>
    public sealed class RunningProgram : IDisposable
    {
        private readonly Thread thread;
        private readonly ManualResetEvent shown = new ManualResetEvent(false);
        private Exception error;
        public readonly string Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "display-" + Guid.NewGuid().ToString("N"))).FullName;

        /// <summary>
        /// The errors the program reported through its error channel (its error log pane).
        /// </summary>
        public readonly List<Exception> Errors = new List<Exception>();

        public RunningProgram()
            : this(true)
        {
        }

        /// <summary>
        /// Starts the program again, on the repository the last start used (with the arguments
        /// given after the login).
        /// </summary>
        public static RunningProgram Restart(params string[] args)
        {
            return new RunningProgram(false, args);
        }

        /// <summary>
        /// Starts the program on a new repository with the arguments given after the login.
        /// </summary>
        public static RunningProgram Start(params string[] args)
        {
            return new RunningProgram(true, args);
        }

        private RunningProgram(bool newRepository, params string[] args)
        {
            if (newRepository)
                TestRepository.Connect();
            Obnevio.Project.BaseProject.ShowError += (sender, e) => Errors.Add(e.Exception);
            // The repository information is read again, not kept from a program run before in this process.
            LfApiProvider.Shutdown();
            // Only Standard mode has thumbnail and error log panes: a Basic mode run does not get those a run before left.
            BPManager.Instance.ThumbnailViewer = null;
            BPManager.Instance.ErrorLogView = null;
            this.thread = new Thread(() =>
            {
                try
                {
                    ScanningApplication app = StartTests.CreateApplication(StartTests.Parse(
                        new[] { "-login", "-s", "docs", "-r", "Records", "-u", "scanner", "-pw", "secret" }.Concat(args.Length == 0 ? new[] { "-c" } : args).ToArray()));
                    var timer = new System.Windows.Forms.Timer { Interval = 100 };
                    timer.Tick += (sender, e) =>
                    {
                        if (BPManager.Instance.MainForm == null || !BPManager.Instance.MainForm.Visible)
                            return;
                        timer.Stop();
                        this.shown.Set();
                    };
                    timer.Start();
                    app.Run();
                }
                catch (Exception ex)
                {
                    this.error = ex;
                    this.shown.Set();
                }
            });
            this.thread.SetApartmentState(ApartmentState.STA);
            this.thread.Start();
            if (!this.shown.WaitOne(90000) || this.error != null)
                throw new InvalidOperationException("the main window did not open", this.error);
        }

        public Obnevio.BatchProcessor.UI.DisplayControl Display
        {
            get { return (Obnevio.BatchProcessor.UI.DisplayControl)BPManager.Instance.ImageViewer; }
        }

        /// <summary>
        /// Runs the action on the window's thread, after what the window has queued before it.
        /// </summary>
        public T OnUI<T>(Func<T> action)
        {
            Form form = BPManager.Instance.MainForm;
            T result = (T)form.Invoke(action);
            form.Invoke(new Action(Application.DoEvents));
            return result;
        }

        public void OnUI(Action action)
        {
            OnUI(() => { action(); return 0; });
        }

        /// <summary>
        /// A page image of the size, in a file of its own.
        /// </summary>
        public string Image(int width, int height)
        {
            string file = Path.Combine(Folder, Guid.NewGuid().ToString("N") + ".png");
            using (Bitmap bitmap = new Bitmap(width, height))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(Color.White);
                    graphics.FillRectangle(Brushes.Black, width / 8, height / 8, width / 2, height / 4);
                }
                bitmap.Save(file);
            }
            return file;
        }

        public string Text(string text)
        {
            string file = Path.Combine(Folder, Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(file, text);
            return file;
        }

        /// <summary>
        /// A new document of the session with one page a (image, text, annotations) entry, made as a scan run
        /// makes it: the session processor creates the document and takes each page's XML.
        /// </summary>
        public Document Scan(params string[][] pages)
        {
            return OnUI(() =>
            {
                SessionProcessor processor = BPManager.Instance.SessionProcessor;
                Document document = processor.CreateDocument("<Document Name='Scan'><DocumentProperties><Folder><Path>Records\\Scans</Path></Folder></DocumentProperties></Document>");
                foreach (string[] page in pages)
                    processor.ProcessScannedPage("<Page><ImageFile>" + page[0] + "</ImageFile>" + (page.Length > 1 ? "<TextFile>" + page[1] + "</TextFile>" : "")
                        + (page.Length > 2 ? "<AnnotationFile>" + page[2] + "</AnnotationFile>" : "") + "</Page>");
                return document;
            });
        }

        public void Dispose()
        {
            Form form = BPManager.Instance.MainForm;
            if (form != null && !form.IsDisposed && this.thread.IsAlive)
                form.BeginInvoke(new Action(() =>
                {
                    // Asked whether to exit with documents not stored (Store On Close), the user exits.
                    var answer = new System.Windows.Forms.Timer { Interval = 50, Enabled = true };
                    answer.Tick += (sender, e) => Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList().ForEach(f => f.DialogResult = DialogResult.Yes);
                    form.Close();
                }));
            this.thread.Join(30000);
            Directory.Delete(Folder, true);
        }
    }
}
