using System;
using System.Collections.Generic;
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
            // Documents left unstored by an earlier run would be recovered into this one.
            string left = Path.Combine(Path.GetTempPath(), "Obnevio Scanning", "Documents");
            if (Directory.Exists(left))
                Directory.Delete(left, true);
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
                            if (step < steps.Length && steps[step]())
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

        /// <summary>Clicks the command once the step is over, so a dialog it opens does not hold the steps.</summary>
        public static bool Click(string command, object parameter = null)
        {
            Form form = BPManager.Instance.MainForm;
            form.BeginInvoke(new Action(() => BaseProject.CommandManager[command].Click(form, parameter)));
            return true;
        }

        /// <summary>A step that waits for an open form of the type name, sets it up and presses its button.</summary>
        public static Func<bool> Answer(string formType, string button, Action<Form> setUp = null)
        {
            return () =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == formType && f.Visible);
                if (dialog == null)
                    return false;
                if (setUp != null)
                    setUp(dialog);
                Controls(dialog).OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick();
                return true;
            };
        }

        public static System.Collections.Generic.IEnumerable<Control> Controls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in Controls(child))
                    yield return grandChild;
            }
        }

        public static bool ScanDone()
        {
            return !BPManager.Instance.SessionProcessor.IsProcessing;
        }

        public static Document[] Documents()
        {
            return BPManager.Instance.CurrentSession.DocumentManager.GetDocuments().ToArray();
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

        private static int Width(Page page)
        {
            using (Image image = Image.FromFile(page.ImageFile))
                return image.Width;
        }

        private static int[] Widths(Document document)
        {
            return document.Select(Width).ToArray();
        }

        /// <summary>A step that notes the width of the current page.</summary>
        private static Func<bool> Note(List<int> widths)
        {
            return () => { widths.Add(Width(BPManager.Instance.CurrentPage)); return true; };
        }

        [Fact]
        public void Start_ScansThePagesInOrder_AndTheNavigateCommandsMoveThroughThem()
        {
            Pages(3);
            var widths = new List<int>();
            Document[] documents = null;
            object previousDocument = null;
            MainWindow.Run(
                () => MainWindow.Click("Scan.Start"), MainWindow.ScanDone,
                () => { documents = MainWindow.Documents(); return true; },
                () => MainWindow.Click("Navigate.LastPage"), Note(widths),
                () => MainWindow.Click("Navigate.PreviousPage"), Note(widths),
                () => MainWindow.Click("Navigate.FirstPage"), Note(widths),
                () => MainWindow.Click("Nagivate.NextPage"), Note(widths),
                () => MainWindow.Click("Navigate.GotoPage"), MainWindow.Answer("GotoPageDialog", "OK", d => ((Obnevio.UI.GotoPageDialog)d).PageNumber = 3), Note(widths),
                // The feeder is empty: a second scan loads it again and makes a second document.
                () => MainWindow.Click("Scan.Start"), MainWindow.ScanDone,
                () => MainWindow.Click("Navigate.PrevDocument"), () => { previousDocument = BPManager.Instance.CurrentItem; return true; });
            Assert.Single(documents);
            Assert.Equal(new[] { 600, 610, 620 }, Widths(documents[0]));
            Assert.Equal(new[] { 620, 610, 600, 610, 620 }, widths);
            Assert.Same(documents[0], previousDocument);
        }

        [Fact]
        public void DeletePage_Rescan_AndInsertPage_ChangeTheScannedDocument()
        {
            Pages(3);
            Document document = null;
            string rescanned = null;
            int[] afterDelete = null;
            MainWindow.Run(
                () => MainWindow.Click("Scan.Start"), MainWindow.ScanDone,
                () => { document = MainWindow.Documents()[0]; return MainWindow.Click("Navigate.LastPage"); },
                () => MainWindow.Click("Edit.DeletePage"),
                () => { afterDelete = Widths(document); rescanned = document[0].ImageFile; return MainWindow.Click("Navigate.FirstPage"); },
                // The rescan takes the first sheet again, in the first page's place.
                () => MainWindow.Click("Scan.Rescan"),
                () => MainWindow.Click("Scan.InsertPage"),
                MainWindow.Answer("InsertNewPageDialog", "OK", d => ((Obnevio.BatchProcessor.UI.InsertNewPageDialog)d).AfterLast = true),
                MainWindow.Answer("MessageBoxForm", "OK"),
                () => document.Count == 3);
            Assert.Equal(new[] { 600, 610 }, afterDelete);
            Assert.NotEqual(rescanned, document[0].ImageFile);
            Assert.False(File.Exists(rescanned));
            Assert.Equal(new[] { 600, 610, 610 }, Widths(document));
        }
    }
}
