using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Obnevio.BatchProcessor;
using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.BatchProcessor.Scanning;
using Obnevio.Project;
using Tests.Repository;
using Xunit;

namespace Tests.Scanning
{
    /// <summary>
    /// The program's main window, driven step by step on its own thread: each step runs on the
    /// window's thread when the one before it is done (returns true).
    /// </summary>
    internal static class MainWindow
    {
        /// <summary>The errors reported through the program's error channel during the last run.</summary>
        public static readonly System.Collections.Generic.List<string> Errors = new System.Collections.Generic.List<string>();

        public static void Run(params Func<bool>[] steps)
        {
            Errors.Clear();
            EventHandler<Obnevio.ErrorEventArgs> handler = (sender, e) => Errors.Add(e.Exception != null ? e.Exception.ToString() : e.Message);
            BaseProject.ShowError += handler;
            TestRepository.Connect();
            Exception error = null;
            var thread = new Thread(() =>
            {
                try
                {
                    Type program = Assembly.Load("ZalriRa").GetType("Obnevio.BatchProcessor.Scanning.Program", true);
                    CommandLineArgs commandLine = new CommandLineArgs { ConnectionMode = ConnectionMode.Client, ApplicationType = ScanningApplicationType.Standard, InsertAfterPageNumber = -1 };
                    foreach (string arg in new[] { "ZalriRa.exe", "-login", "-s", "docs", "-r", "Records", "-u", "scanner", "-pw", "secret", "-c" })
                        commandLine.ParseCommand(arg.StartsWith("-") ? arg.Substring(1) : arg, arg.StartsWith("-"));
                    var app = (ScanningApplication)program.GetMethod("CreateApplication", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { commandLine });
                    int step = 0;
                    var timer = new System.Windows.Forms.Timer { Interval = 100 };
                    timer.Tick += (sender, e) =>
                    {
                        Form form = BPManager.Instance.MainForm;
                        if (form == null || !form.Visible)
                            return;
                        try
                        {
                            while (step < steps.Length && steps[step]())
                                step++;
                        }
                        catch (Exception ex)
                        {
                            error = ex;
                            step = steps.Length;
                        }
                        if (step == steps.Length)
                        {
                            timer.Stop();
                            form.Close();
                        }
                    };
                    timer.Start();
                    app.Run();
                }
                catch (Exception ex)
                {
                    error = error ?? ex;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            bool closed = thread.Join(120000);
            BaseProject.ShowError -= handler;
            Assert.True(closed, "the main window did not close");
            if (error != null)
                throw new Exception("In the main window: " + error + "\nReported: " + string.Join("\n", Errors), error);
        }

        public static bool Click(string command)
        {
            BaseProject.CommandManager[command].Click(BPManager.Instance.MainForm);
            return true;
        }

        public static bool ScanDone()
        {
            return !BPManager.Instance.SessionProcessor.IsProcessing;
        }
    }

    [Collection("Main window")]
    public class ScanTests
    {
        /// <summary>A folder of page images for the scanner: widths 600, 610, ... tell the pages apart.</summary>
        internal static string Pages(int count)
        {
            string folder = Path.Combine(Path.GetTempPath(), "pages-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            for (int i = 0; i < count; i++)
            {
                using (Bitmap page = new Bitmap(600 + 10 * i, 800))
                using (Graphics graphics = Graphics.FromImage(page))
                {
                    graphics.Clear(Color.White);
                    for (int line = 0; line < 20; line++)
                        graphics.FillRectangle(Brushes.Black, 60, 80 + line * 30, 400, 8);
                    page.Save(Path.Combine(folder, "page" + i + ".png"));
                }
            }
            Environment.SetEnvironmentVariable("SCANNER_PAGES", folder);
            return folder;
        }

        private static int[] Widths(Document document)
        {
            return document.Select(p => { using (Image i = Image.FromFile(p.ImageFile)) return i.Width; }).ToArray();
        }

        [Fact]
        public void Start_ScansThePagesIntoADocumentOfTheSession()
        {
            Pages(3);
            Document[] documents = null;
            int[] widths = null;
            MainWindow.Run(
                () => MainWindow.Click("Scan.Start"),
                MainWindow.ScanDone,
                () =>
                {
                    documents = BPManager.Instance.CurrentSession.DocumentManager.GetDocuments().ToArray();
                    widths = Widths(documents[0]);
                    return true;
                });
            Assert.Single(documents);
            Assert.Equal(new[] { 600, 610, 620 }, widths);
        }
    }
}
