/*
 * End-to-end tests that drive the scanning program the way its user does, through commands,
 * dialogs and keys, and then check the documents and pages it produces. The User extension methods
 * run each click or read on the UI thread through RunningProgram.OnUI, and they poll with WaitFor
 * while the UI thread stays free. ClickLater posts a command so that the dialog it opens can then
 * be found and pressed by Answer. Each test first writes page images to a new folder and points
 * SCANNER_PAGES at it. It then starts the program with Start, scans, and tells pages apart by
 * their image widths. Several tests close the program and use RunningProgram.Restart to check what
 * the next start recovers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using LFSO120Lib;
using Obnevio.BatchProcessor;
using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.BatchProcessor.Processes.Proxies;
using Obnevio.BatchProcessor.Scanning.Basic;
using Obnevio.BatchProcessor.UI;
using Obnevio.Collections;
using Obnevio.ComponentModel;
using Obnevio.Project;
using Tests.Display;
using Tests.Repository;
using Tests.UI;
using Xunit;

namespace Tests.Scanning
{
    /// <summary>
    /// Drives the running program as its user does: commands, and the dialogs they open.
    /// </summary>
    internal static class User
    {
        /// <summary>Clicks the command as its menu item does (it must be enabled), or with a parameter.</summary>
        public static void Click(this RunningProgram program, string command, object parameter = null)
        {
            // With no parameter the command goes through MainWindow.Click. With one, the command
            // manager's Click is called directly, with the main form as sender and the parameter,
            // for example a process proxy type for Action.AddProcess.
            if (parameter == null)
                program.OnUI(() => MainWindow.Click(command));
            else
                program.OnUI(() => BaseProject.CommandManager[command].Click(BPManager.Instance.MainForm, parameter));
        }

        /// <summary>Clicks a command that opens a dialog: the click runs once this has returned.</summary>
        public static void ClickLater(this RunningProgram program, string command)
        {
            // BeginInvoke only queues the click and returns. If the command shows a modal dialog,
            // the UI thread then sits in that dialog's loop, so an OnUI call would not return
            // until the dialog closed. The caller must follow up with Answer. The program argument
            // is not used; the click always goes to the main form.
            BPManager.Instance.MainForm.BeginInvoke(new Action(() => BaseProject.CommandManager[command].Click(BPManager.Instance.MainForm)));
        }

        /// <summary>
        /// Checks the condition on the UI thread every 50 ms, up to 1200 times (about 60 seconds).
        /// It then checks once more inside an assertion, so a timeout fails the test instead of
        /// returning quietly.
        /// </summary>
        public static void WaitFor(this RunningProgram program, Func<bool> condition)
        {
            for (int i = 0; i < 1200 && !program.OnUI(condition); i++)
                Thread.Sleep(50);
            Assert.True(program.OnUI(condition), "the program did not get there");
        }

        /// <summary>
        /// Waits for an open form of the type name (or title), sets it up and presses its button
        /// (by text or dialog result).
        /// </summary>
        public static void Answer(this RunningProgram program, string formType, string button, Action<Form> setUp = null)
        {
            // Only visible forms count, matched by class name or by title; the first match in
            // Application.OpenForms wins. The engine setup dialog is found by its title "Folder
            // Scanner".
            Func<Form> dialog = () => Application.OpenForms.Cast<Form>().FirstOrDefault(f => (f.GetType().Name == formType || f.Text == formType) && f.Visible);
            // The wait runs off the UI thread, so the command queued by ClickLater can run and
            // show the dialog meanwhile.
            program.WaitFor(() => dialog() != null);
            Form form = null;
            program.OnUI(() =>
            {
                // The form is looked up again on the UI thread, and it is kept so its Modal state
                // can be polled after the click.
                form = dialog();
                if (setUp != null)
                    setUp(form);
                // A button matches by its text with & mnemonics removed ("&OK" matches "OK") or by
                // its DialogResult name ("Yes" matches a Yes button). First throws if no button
                // matches.
                MainWindow.All(form).OfType<Button>().First(b => b.Text.Replace("&", "") == button || b.DialogResult.ToString() == button).PerformClick();
            });
            // Under Mono a closed dialog leaves OpenForms at once, while its modal loop still runs
            // what is invoked; the command that showed it goes on once that loop has ended.
            program.WaitFor(() => !form.Modal);
        }

        /// <summary>Clicks the scan command and waits for the scan to end.</summary>
        public static void ScanWith(this RunningProgram program, string command)
        {
            // Click runs the command synchronously on the UI thread. The scan is taken as ended
            // once SessionProcessor.IsProcessing reads false.
            program.Click(command);
            program.WaitFor(() => !BPManager.Instance.SessionProcessor.IsProcessing);
        }

        public static Document[] Documents(this RunningProgram program)
        {
            // The documents are copied to an array on the UI thread, so later scans or deletes do
            // not change what the caller holds.
            return program.OnUI(() => BPManager.Instance.CurrentSession.DocumentManager.GetDocuments().ToArray());
        }
    }

    /// <summary>
    /// xUnit runs the tests of one collection one after another. These tests share the program's
    /// singletons and the main window, so they must not run in parallel with other "Main window"
    /// tests.
    /// </summary>
    [Collection("Main window")]
    public class ScanTests
    {
        /// <summary>
        /// A folder of page images for the scanner, SCANNER_PAGES set to it: text lines, and widths
        /// 600, 610, ... that tell the pages apart.
        /// </summary>
        private static void Pages(int count)
        {
            // Every page gets the same text lines, so Pages(3) writes three sheets 600, 610 and
            // 620 pixels wide. Pages(0) leaves the folder empty.
            Pages(Enumerable.Repeat<Action<Graphics>>(TextLines, count).ToArray());
        }

        private static void Pages(params Action<Graphics>[] pages)
        {
            // The GUID in "N" form gives each call a new folder, so pages from an earlier test are
            // never picked up.
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "pages-" + Guid.NewGuid().ToString("N"))).FullName;
            for (int i = 0; i < pages.Length; i++)
            {
                // Only the width changes with the index: sheet i is 600 + 10 * i wide and 800
                // high. Sheet 4, for example, is 640 wide.
                using (Bitmap page = new Bitmap(600 + 10 * i, 800))
                using (Graphics graphics = Graphics.FromImage(page))
                {
                    // The white background means that only the shapes a page action draws register
                    // as ink in IsInk and InkRows.
                    graphics.Clear(Color.White);
                    pages[i](graphics);
                    // Files are written as page0.png, page1.png and so on, in the order the page
                    // actions were given.
                    page.Save(Path.Combine(folder, "page" + i + ".png"));
                }
            }
            // The variable is set for the whole process, so the last call to Pages before a scan
            // decides which folder the scanner reads.
            Environment.SetEnvironmentVariable("SCANNER_PAGES", folder);
        }

        private static void TextLines(Graphics graphics)
        {
            // Draws 20 black bars, each 400 by 8 pixels, at x 60 and y 80, 110, ... up to 650.
            // That gives 160 inked rows. Pixel (100, 82), which the tests check, lies inside the
            // first bar.
            for (int line = 0; line < 20; line++)
                graphics.FillRectangle(Brushes.Black, 60, 80 + line * 30, 400, 8);
        }

        /// <summary>
        /// Draws nothing, leaving an all-white sheet that the blank-page removal test uses as its
        /// blank front side.
        /// </summary>
        private static void Blank(Graphics graphics)
        {
        }

        private static Bitmap Load(Page page)
        {
            // Image.FromFile keeps the file locked while the image is alive. Copying it into a new
            // Bitmap and disposing the original releases the file, so the program can still
            // replace or delete it.
            using (Image image = Image.FromFile(page.ImageFile))
                return new Bitmap(image);
        }

        private static bool IsInk(Color color)
        {
            // Brightness runs from 0 (black) to 1 (white); anything darker than mid grey counts as
            // ink.
            return color.GetBrightness() < 0.5;
        }

        private static int InkRows(Bitmap image)
        {
            // Counts the rows that hold at least one ink pixel, reading pixels one by one with
            // GetPixel. A TextLines page gives 160, and a Blank page gives 0.
            return Enumerable.Range(0, image.Height).Count(y => Enumerable.Range(0, image.Width).Any(x => IsInk(image.GetPixel(x, y))));
        }

        /// <summary>
        /// Starts the program with the TWAIN engine current, no image processes (Standard mode), and
        /// documents kept until stored (an earlier test's choices stay in this process), on a new
        /// repository.
        /// </summary>
        private static RunningProgram Start(params string[] args)
        {
            // The args go to the program as given; the Basic-mode tests pass "-b".
            RunningProgram program = RunningProgram.Start(args);
            program.OnUI(() =>
            {
                // Selects the TWAIN proxy engine on every start, because an earlier test may have
                // chosen another engine, such as WIA.
                BPManager.Instance.SessionProcessor.ChangeEngine(typeof(TWAINProxy));
                // Only a start without arguments clears the document class's image processes. A
                // "-b" start keeps whatever processes it has.
                if (args.Length == 0)
                    BPManager.Instance.FindDocumentClass().ImageProcesses.Clear();
                // With SendImmediately off, scanned documents stay in the session. Tests that want
                // them stored click Action.SendImmediately after Start.
                BPManager.Instance.CurrentSession.SendImmediately = false;
            });
            return program;
        }

        /// <summary>
        /// The image is disposed straight away so the page file is not held open.
        /// </summary>
        private static int Width(Page page)
        {
            using (Image image = Image.FromFile(page.ImageFile))
                return image.Width;
        }

        private static int[] Widths(Document document)
        {
            // Widths come out in the document's page order. For a three-sheet scan that is 600,
            // 610, 620.
            return document.Select(Width).ToArray();
        }

        [Fact]
        public void Start_ScansThePagesInOrder_AndTheNavigateCommandsMoveThroughThem()
        {
            // Three sheets should become one document of three pages in feeder order, and that
            // document becomes the current item.
            Pages(3);
            using (RunningProgram program = Start())
            {
                program.ScanWith("Scan.Start");
                Document[] documents = program.Documents();
                Assert.Single(documents);
                Assert.Equal(new[] { 600, 610, 620 }, Widths(documents[0]));
                Assert.Same(documents[0], program.OnUI(() => BPManager.Instance.CurrentItem));

                var widths = new List<int>();
                // The expected widths trace the moves: last page 620, previous 610, first 600,
                // then 610 after the fourth command.
                foreach (string command in new[] { "Navigate.LastPage", "Navigate.PreviousPage", "Navigate.FirstPage", "Nagivate.NextPage" })
                {
                    program.Click(command);
                    widths.Add(Width(BPManager.Instance.CurrentPage));
                }
                // Go To Page opens a modal dialog, so it is queued and answered. Page 3 is the
                // 620-wide sheet.
                program.ClickLater("Navigate.GotoPage");
                program.Answer("GotoPageDialog", "OK", d => ((Obnevio.UI.GotoPageDialog)d).PageNumber = 3);
                widths.Add(program.OnUI(() => Width(BPManager.Instance.CurrentPage)));
                Assert.Equal(new[] { 620, 610, 600, 610, 620 }, widths);

                // The feeder is empty: a second scan loads it again, into a second document.
                program.ScanWith("Scan.Start");
                // A second scan makes a second document; Navigate.PrevDocument must then bring
                // back the first one as the current item.
                Assert.Equal(2, program.Documents().Length);
                program.Click("Navigate.PrevDocument");
                Assert.Same(documents[0], program.OnUI(() => BPManager.Instance.CurrentItem));
            }
        }

        [Fact]
        public void DeletePage_Rescan_AndInsertPage_ChangeTheScannedDocument()
        {
            // After the last page is deleted, 600 and 610 remain. The rescan takes sheet 0 again,
            // so the inserted page gets sheet 1, and the document ends as 600, 610, 610.
            Pages(3);
            using (RunningProgram program = Start())
            {
                program.ScanWith("Scan.Start");
                Document document = program.Documents()[0];
                program.Click("Navigate.LastPage");
                program.Click("Edit.DeletePage");
                Assert.Equal(new[] { 600, 610 }, Widths(document));

                // The rescan takes the first sheet again, in the first page's place.
                string first = document[0].ImageFile;
                program.Click("Navigate.FirstPage");
                program.Click("Scan.Rescan");
                // A rescan writes a new image file for the page and removes the old one from disk.
                Assert.NotEqual(first, document[0].ImageFile);
                Assert.False(File.Exists(first));

                program.ClickLater("Scan.InsertPage");
                program.Answer("InsertNewPageDialog", "OK", d => ((Obnevio.BatchProcessor.UI.InsertNewPageDialog)d).AfterLast = true);
                // A message box follows the insert dialog, and it is answered with OK.
                program.Answer("MessageBoxForm", "OK");
                // The page is inserted only after both dialogs close, so the test waits for the
                // third page.
                program.WaitFor(() => document.Count == 3);
                Assert.Equal(new[] { 600, 610, 610 }, Widths(document));
            }
        }

        /// <summary>Edit, Append Page: the page is scanned after the document's last page.</summary>
        private static void AppendPage(RunningProgram program, Document document)
        {
            // The count is taken before the dialogs so the wait can look for exactly one more
            // page.
            int count = document.Count;
            program.ClickLater("Scan.InsertPage");
            program.Answer("InsertNewPageDialog", "OK", d => ((Obnevio.BatchProcessor.UI.InsertNewPageDialog)d).AfterLast = true);
            program.Answer("MessageBoxForm", "OK");
            program.WaitFor(() => document.Count == count + 1);
        }

        [Fact]
        public void Start_AfterAnAppendedPageTookTheLastSheet_LoadsTheFeederAgain()
        {
            // One sheet: the scan uses it and the appended page follows. The next Start must still
            // produce a document holding the 600-wide sheet.
            Pages(1);
            using (RunningProgram program = Start())
            {
                program.ScanWith("Scan.Start");
                AppendPage(program, program.Documents().Single());
                program.ScanWith("Scan.Start");
                Assert.Equal(new[] { 600 }, Widths(program.Documents()[1]));
            }
        }

        [Fact]
        public void AnAppendedPage_IsKeptForTheNextStart()
        {
            // Scanning two sheets gives 600 and 610. The appended page is 600, the first sheet
            // again, and all three pages must survive a restart.
            Pages(2);
            using (RunningProgram program = Start())
            {
                program.ScanWith("Scan.Start");
                AppendPage(program, program.Documents().Single());
            }
            using (RunningProgram program = RunningProgram.Restart())
                Assert.Equal(new[] { 600, 610, 600 }, Widths(program.Documents().Single()));
        }

        [Fact]
        public void Delete_OfADocument_AsksFirst_AndDuringAScanAsksWhetherToStopIt()
        {
            // Edit.Delete is set to fire when the first page shows, and the scan is queued because
            // its prompts are modal. The first prompt is answered Yes and the second No, and the
            // scan still ends with all three pages.
            Pages(3);
            using (RunningProgram program = Start())
            {
                // Delete pressed as the first page is shown: the user agrees, then will not stop
                // the scan, which goes on to the last page.
                AtTheFirstPage(program, "Edit.Delete");
                program.ClickLater("Scan.Start");
                program.Answer("MessageBoxForm", "Yes");
                program.Answer("MessageBoxForm", "No");
                program.WaitFor(() => !BPManager.Instance.SessionProcessor.IsProcessing);
                Assert.Equal(3, program.Documents().Single().Count);

                // Outside a scan, Delete asks once: No keeps the document, Yes removes it.
                program.ClickLater("Edit.Delete");
                program.Answer("MessageBoxForm", "No");
                Assert.Single(program.Documents());
                program.ClickLater("Edit.Delete");
                program.Answer("MessageBoxForm", "Yes");
                Assert.Empty(program.Documents());
            }
        }

        /// <summary>The user clicks the command (Scan.Stop unless named) as the scan's first page is shown.</summary>
        private static void AtTheFirstPage(RunningProgram program, string command = "Scan.Stop")
        {
            // The flag limits the click to the first CurrentItemChanged that has a current page.
            // The handler stays subscribed for the rest of the run but does nothing after that.
            bool clicked = false;
            program.OnUI(() => BPManager.Instance.CurrentItemChanged += (sender, e) =>
            {
                if (!clicked && BPManager.Instance.CurrentPage != null)
                {
                    clicked = true;
                    // The click runs inside the event on the UI thread while the scan is still
                    // going, with a null sender.
                    BaseProject.CommandManager[command].Click(null);
                }
            });
        }

        [Fact]
        public void Stop_EndsTheScanAtOnce_AndResumeGoesOnIntoTheSameDocument()
        {
            // The stop is clicked at the first page, yet a few more sheets may already be through,
            // so the count can be anywhere from 1 to 4. Resume must finish all five sheets, 600 to
            // 640, in the same document.
            Pages(5);
            using (RunningProgram program = Start())
            {
                AtTheFirstPage(program);
                program.ScanWith("Scan.Start");
                int stoppedAt = program.Documents().Single().Count;
                Assert.InRange(stoppedAt, 1, 4);

                program.ScanWith("Scan.Resume");
                Assert.Equal(new[] { 600, 610, 620, 630, 640 }, Widths(program.Documents().Single()));
            }
        }

        [Fact]
        public void ChooseEngine_WithItsSetup_AndDuplexPagesThroughBlankPageRemoval()
        {
            // The front sheet is blank (600 wide) and the second carries text (610 wide).
            Pages(Blank, TextLines);
            using (RunningProgram program = Start())
            {
                program.ClickLater("Scan.ChooseEngine");
                // With the engine setup box ticked, OK on the chooser opens the engine's setup
                // dialog, titled "Folder Scanner". Its only check box is ticked there.
                program.Answer("ChooseEngineDialog", "OK", d => ((CheckBox)d.Controls.Find("uxShowEngineSetup", true)[0]).Checked = true);
                program.Answer("Folder Scanner", "OK", d => d.Controls.OfType<CheckBox>().Single().Checked = true);
                program.Click("Action.AddProcess", typeof(PageRemovalProcessProxy));
                // AfterPageN with the pair (2, 3000) removes only blank pages that come after page
                // 2. The four sides 600, 600, 610, 610 become 600, 600, 610.
                program.OnUI(() => ((PageRemovalProcessProxy)BPManager.Instance.FindDocumentClass().ImageProcesses.Single()).PageRemovalCriteria =
                    new EnumWithData<RemovalCriteria, Pair<int, int>>(RemovalCriteria.AfterPageN, new Pair<int, int>(2, 3000)));
                program.ScanWith("Scan.Start");

                // Sides: the blank first sheet, its back, the text sheet, its back. Blank pages
                // after the second are removed.
                Document document = program.Documents().Single();
                Assert.Equal(new[] { 600, 600, 610 }, Widths(document));
                // The blank front stays as the first page even though it holds no ink at all.
                Assert.Equal(0, InkRows(Load(document[0])));
            }
        }

        [Fact]
        public void ChooseEngine_Wia_ScansNothingWithoutItsDevice()
        {
            Pages(1);
            using (RunningProgram program = Start())
            {
                program.ClickLater("Scan.ChooseEngine");
                // WIA is picked with its setup unticked, so no engine dialog follows. The test
                // then waits for the engine name to change before scanning.
                program.Answer("ChooseEngineDialog", "OK", d =>
                {
                    ((ComboBox)d.Controls.Find("comboBoxEngines", true)[0]).SelectedItem = "WIA";
                    ((CheckBox)d.Controls.Find("uxShowEngineSetup", true)[0]).Checked = false;
                });
                program.WaitFor(() => BPManager.Instance.CurrentSession.EngineManager.CurrentEngineName == "WIA");
                program.ScanWith("Scan.Start");
                // Without a WIA device the scan finishes with no documents.
                Assert.Empty(program.Documents());
            }
        }

        [Fact]
        public void Start_WithAnEmptyFeeder_ReportsNoPaper_AndStops()
        {
            // Pages(0) leaves the folder empty, so the scan finds no sheets.
            Pages(0);
            using (RunningProgram program = Start())
            {
                program.ScanWith("Scan.Start");
                Assert.Empty(program.Documents());
                Assert.False(program.OnUI(() => BPManager.Instance.CurrentSession.EngineManager.IsEngineRunning));
                // The program's Errors must include the no-paper error, and the engine must no
                // longer be running.
                Assert.Contains(program.Errors, e => e != null && e.Message == "No paper in the feeder.");
            }
        }

        [Fact]
        public void Processes_CleanEachScannedPage_AndOcrReportsTheEnginesLicenceRefusal()
        {
            // Text lines plus a 2 by 2 speck at (500, 700). The speck lies outside every bar,
            // since the bars end at x 459.
            Pages(g => { TextLines(g); g.FillRectangle(Brushes.Black, 500, 700, 2, 2); });
            using (RunningProgram program = Start())
            {
                // Despeckle is added as an image process and OCR is added next, so each scanned
                // page goes through both.
                program.Click("Action.AddProcess", typeof(DespecklePagedProcessProxy));
                program.Click("Action.AddOcr");
                program.ScanWith("Scan.Start");

                Page page = program.Documents().Single().Single();
                using (Bitmap image = Load(page))
                {
                    // The speck pixel must be white afterwards, while a pixel inside the first
                    // text bar must stay black.
                    Assert.False(IsInk(image.GetPixel(500, 700)), "the speck is left");
                    Assert.True(IsInk(image.GetPixel(100, 82)), "the text is gone");
                }
                // The engine refuses OCR, so the page gets no text file and the refusal shows up
                // in Errors as a COMException with this code.
                Assert.Null(page.TextFile);
                Assert.Contains(program.Errors, e => e is COMException && ((COMException)e).ErrorCode == unchecked((int)0x80040112));
            }
        }

        [Fact]
        public void Deskew_ChosenFromTheProcessListsMenu_TurnsASkewedPageStraight_ThenIsDeleted()
        {
            // The whole page is drawn rotated by 4 degrees: three bars 400 by 8 at y 200, 400 and
            // 600.
            Pages(g =>
            {
                g.RotateTransform(4);
                for (int line = 1; line <= 3; line++)
                    g.FillRectangle(Brushes.Black, 100, line * 200, 400, 8);
            });
            using (RunningProgram program = Start())
            {
                // Right-clicked in the session tree, the process list offers the processes of its
                // factory; the one added shows in the tree by its display name.
                string shown = program.OnUI(() =>
                {
                    // Selecting the process list in the session tree makes it the tree's selected
                    // node.
                    BPManager.Instance.ItemProcessor.SelectItem(BPManager.Instance.FindDocumentClass().ImageProcesses);
                    TreeView tree = MainWindow.All(BPManager.Instance.SessionTreeViewer.Control).OfType<TreeView>().Single();
                    TreeNode list = tree.SelectedNode;
                    // OnNodeMouseClick is protected, so reflection invokes it with a right-button,
                    // single-click event at (0, 0), as a real right-click on the node would.
                    typeof(TreeView).GetMethod("OnNodeMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(tree, new object[] { new TreeNodeMouseClickEventArgs(list, MouseButtons.Right, 1, 0, 0) });
                    // The context menu is a private field of SessionTreeViewer, so it is read
                    // through reflection.
                    var menu = (ContextMenuStrip)typeof(SessionTreeViewer).GetField("contextMenu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(BPManager.Instance.SessionTreeViewer);
                    menu.Items.Cast<ToolStripItem>().Single(item => item.Text == "Deskew").PerformClick();
                    // The list must now hold exactly one child node, and its text is returned for
                    // the check below.
                    return list.Nodes.Cast<TreeNode>().Single().Text;
                });
                Assert.Equal("Deskew", shown);
                program.ScanWith("Scan.Start");
                // Three lines of 400 by 8 pixels cover about 3 x 36 rows at 4 degrees, 3 x 12 at most straightened.
                Assert.InRange(InkRows(Load(program.Documents().Single()[0])), 24, 45);

                // A process of the list is deleted as other items are.
                program.OnUI(() => BPManager.Instance.ItemProcessor.SelectItem(BPManager.Instance.FindDocumentClass().ImageProcesses.Single()));
                // With the process selected, Edit.Delete removes it, leaving the list empty.
                program.Click("Edit.Delete");
                Assert.Empty(program.OnUI(() => BPManager.Instance.FindDocumentClass().ImageProcesses.ToList()));
            }
        }

        [Fact]
        public void ScannedPages_AreProcessedAndSentStraightToTheRepository()
        {
            Pages(2);
            using (RunningProgram program = Start())
            {
                // Opens a repository connection and creates the docs/Records repository that the
                // storage step writes to.
                var repository = new LFConnectionClass { UserName = "scanner", Password = "secret" };
                repository.Create("docs", "Records");
                program.Click("Action.AddProcess", typeof(RotatePagedProcessProxy));
                program.OnUI(() =>
                {
                    DocumentClass documentClass = BPManager.Instance.FindDocumentClass();
                    ((RotateProcessProxy)documentClass.ImageProcesses.Single()).Rotation = Rotation.Right;
                    // The name and folder set here give the stored entry its path, \Scans\Invoice.
                    documentClass.DocumentProperties.DocumentName = "Invoice";
                    documentClass.DocumentProperties.FolderPath = @"\Scans";
                    ((ScanningDocumentProperties)documentClass.DocumentProperties).Template = Obnevio.BatchProcessor.ComponentModel.Design.TemplateDesignHelper.GetFullTemplate(new TemplateProperties { Name = "Invoice" });
                    ((ScanningDocumentProperties)documentClass.DocumentProperties).Fields.FieldValueStore["Amount"] = new object[] { "qq" };
                });
                // Splits the output pane's text at each "Storage summary:", drops the text before
                // the first one, and joins each summary's lines with spaces. "Storage
                // summary:\r\n0 page(s) stored.\r\n1 storage error(s)." becomes "0 page(s) stored.
                // 1 storage error(s).".
                Func<string[]> summaries = () => ((Control)BPManager.Instance.OutputViewer).Controls[0].Text.Split(new[] { "Storage summary:" }, StringSplitOptions.None)
                    .Skip(1).Select(s => string.Join(" ", s.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))).ToArray();
                // This command makes scanned documents go to the repository once processed,
                // instead of staying in the session.
                program.Click("Action.SendImmediately");

                // The first scan after the start, its Amount no number: the document is put back, its round counts it alone.
                program.ScanWith("Scan.Start");
                program.WaitFor(() => summaries().Length == 1);
                Assert.Equal("0 page(s) stored. 0 document(s) stored. Note: 0 documents were not be successfully stored are present after the process has completed. 1 storage error(s).", summaries()[0]);
                // The refused document stays in the session with both of its pages.
                Assert.Equal(2, program.Documents().Single().Count);
                // An Amount of "12" parses as a number, so the next store can succeed.
                program.OnUI(() => ((ScanningDocumentProperties)BPManager.Instance.FindDocumentClass().DocumentProperties).Fields.FieldValueStore["Amount"] = new object[] { "12" });
                program.ScanWith("Scan.Start");

                // The window is disabled until the documents are sent.
                program.WaitFor(() => BPManager.Instance.MainForm.ToolStripContainer.ContentPanel.Enabled);
                program.WaitFor(() => summaries().Length == 2);
                // The second round reports two pages in one document, the entry under
                // \Scans\Invoice has two pages, and one document stays in the session.
                Assert.StartsWith("2 page(s) stored. 1 document(s) stored.", summaries()[1]);
                Assert.Equal(2, ((ILFDocument)repository.Database.GetEntryByPath(@"\Scans\Invoice")).Pages.Count);
                // The volume files live under the folder named by LFSO_SERVERS, in
                // docs/Records/Scans.
                string volume = Path.Combine(Environment.GetEnvironmentVariable("LFSO_SERVERS"), "docs", "Records", "Scans");
                Assert.Equal(new[] { 800, 800 }, Directory.GetFiles(volume, "*.tif").Select(file => { using (Image page = Image.FromFile(file)) return page.Width; }));
                Assert.Single(program.Documents());
            }
        }

        [Fact]
        public void AFolderChosenInTheFolderBrowser_IsTheExistingOneTheScanIsStoredIn()
        {
            Pages(1);
            using (RunningProgram program = Start())
            {
                var repository = new LFConnectionClass { UserName = "scanner", Password = "secret" };
                repository.Create("docs", "Records");
                // BrowseForFolder shows a modal dialog, so it is posted to the UI thread and
                // answered from here.
                BPManager.Instance.MainForm.BeginInvoke(new Action(() => ScanSession.CurrentDocumentClass.BrowseForFolder()));
                program.Answer("frmBrowseFolders", "OK", d =>
                {
                    // The chosen node, the first child of the first root's first child, must be
                    // the \Scans\Invoices folder that the document properties should end up with.
                    TreeNode scans = ((TreeView)d.Controls["tvwFolders"]).Nodes[0].Nodes[0];
                    scans.Expand();
                    scans.TreeView.SelectedNode = scans.Nodes[0];
                });
                program.Click("Action.SendImmediately");
                program.ScanWith("Scan.Start");

                Assert.Equal(@"\Scans\Invoices", program.OnUI(() => ScanSession.CurrentDocumentClass.DocumentProperties.FolderPath));
                string name = program.OnUI(() => ScanSession.CurrentDocumentClass.DocumentProperties.DocumentName);
                // Storage runs after the scan ends, so the repository is polled. A COMException
                // from GetEntryByPath is counted as "not there yet".
                program.WaitFor(() =>
                {
                    try
                    {
                        return repository.Database.GetEntryByPath(@"\Scans\Invoices\" + name) != null;
                    }
                    catch (COMException)
                    {
                        return false;
                    }
                });
            }
        }

        [Fact]
        public void MoveToNewFolder_PutsTheDocumentInTheFolderChosen_KeptForTheNextStartAndStoredThere()
        {
            Pages(1);
            using (RunningProgram program = Start())
            {
                program.ScanWith("Scan.Start");
                program.ClickLater("Action.MoveToNewFolder");
                program.Answer("frmBrowseFolders", "OK", d =>
                {
                    TreeNode scans = ((TreeView)d.Controls["tvwFolders"]).Nodes[0].Nodes[0];
                    scans.Expand();
                    scans.TreeView.SelectedNode = scans.Nodes[0];
                });
                // The document manager's single entry must hold exactly one item, named
                // \Scans\Invoices, before the program closes.
                Assert.Equal(new[] { @"\Scans\Invoices" }, program.OnUI(() => BPManager.Instance.CurrentSession.DocumentManager.Single().Select(f => f.Name).ToArray()));
            }
            using (RunningProgram program = RunningProgram.Restart())
            {
                // After the restart, Store All must put the recovered document in that folder
                // under its own name.
                string name = program.Documents().Single().Name;
                program.Click("Action.StoreAll");
                var repository = new LFConnectionClass { UserName = "scanner", Password = "secret" };
                repository.Create("docs", "Records");
                Assert.NotNull(repository.Database.GetEntryByPath(@"\Scans\Invoices\" + name));
            }
        }

        [Fact]
        public void ADocumentLeftUnstored_IsRecoveredWithItsPagesAtTheNextStart()
        {
            // Closing the program with a scanned document still unstored must not lose it; the
            // restart brings it back with both pages.
            Pages(2);
            using (RunningProgram program = Start())
                program.ScanWith("Scan.Start");
            using (RunningProgram program = RunningProgram.Restart())
                Assert.Equal(new[] { 600, 610 }, Widths(program.Documents().Single()));
        }

        [Fact]
        public void AStoppedScan_RenamedWithATemplateAndAmount_IsRecoveredSoAtTheNextStart()
        {
            // The stop lands somewhere within the first four sheets, so the expected widths are
            // the first stoppedAt values of 600, 610, 620, 630.
            Pages(5);
            int stoppedAt;
            using (RunningProgram program = Start())
            {
                AtTheFirstPage(program);
                program.ScanWith("Scan.Start");
                Document document = program.Documents().Single();
                stoppedAt = document.Count;
                program.OnUI(() =>
                {
                    // The name, template and Amount are set on the UI thread before the program
                    // closes, and the restart must bring back all three.
                    document.Name = "Invoice 42";
                    document.Template = Obnevio.BatchProcessor.ComponentModel.Design.TemplateDesignHelper.GetFullTemplate(new TemplateProperties { Name = "Invoice" });
                    document.Fields.FieldValueStore["Amount"] = new object[] { "99" };
                });
            }
            using (RunningProgram program = RunningProgram.Restart())
            {
                Document document = program.Documents().Single();
                Assert.Equal(new[] { 600, 610, 620, 630 }.Take(stoppedAt), Widths(document));
                Assert.Equal("Invoice 42", document.Name);
                Assert.True(document.Template.ContainsField("Amount"));
                Assert.Equal(new object[] { "99" }, document.Fields.FieldValueStore["Amount"]);
            }
        }

        /// <summary>After Store, and after Store All, F5 pressed where the focus is scans again.</summary>
        [Fact]
        public void F5_ScansAfterStore_AndAfterStoreAll()
        {
            Pages(1);
            using (RunningProgram program = Start())
            {
                program.ScanWith("Scan.Start");
                // Each store empties the session, and F5 must then start a scan that leaves
                // exactly one document again.
                foreach (string store in new[] { "Action.StoreItem", "Action.StoreAll" })
                {
                    program.Click(store);
                    program.OnUI(() =>
                    {
                        // The key goes to whichever control has focus after the store, as a real
                        // key press would.
                        Control focused = MainWindow.All(BPManager.Instance.MainForm).First(c => c.Focused);
                        // The message carries Keys.F5 as its key code. PreProcessMessage lets the
                        // form's shortcut handling see it before the control does.
                        Message key = Message.Create(focused.Handle, 0x100, (IntPtr)(int)Keys.F5, IntPtr.Zero);
                        focused.PreProcessMessage(ref key);
                    });
                    program.WaitFor(() => !BPManager.Instance.SessionProcessor.IsProcessing);
                    Assert.Single(program.Documents());
                }
            }
        }

        /// <summary>
        /// A store refused for an Amount that is no number shows the error log pane that lists why;
        /// with Options > View "Auto Show Output Pane" unticked, it opens nothing.
        /// </summary>
        [Fact]
        public void ARefusedStore_ShowsTheErrorLogPane_UnlessAutoShowOutputPaneIsOff()
        {
            // A one-page document gets the Invoice template with "abc" as its Amount, which is not
            // a number, so storing it is refused.
            Pages(1);
            using (RunningProgram program = Start())
            {
                program.ScanWith("Scan.Start");
                program.OnUI(() =>
                {
                    Document document = BPManager.Instance.CurrentSession.DocumentManager.GetDocuments().Single();
                    document.Template = Obnevio.BatchProcessor.ComponentModel.Design.TemplateDesignHelper.GetFullTemplate(new TemplateProperties { Name = "Invoice" });
                    document.Fields.FieldValueStore["Amount"] = new object[] { "abc" };
                });
                // Reports whether the error log view is the main form's active pane.
                Func<bool> shown = () => BPManager.Instance.MainForm.IsActive(BPManager.Instance.ErrorLogView);
                Assert.False(program.OnUI(shown));
                program.Click("Action.StoreItem");
                Assert.True(program.OnUI(shown));
                // View.ErrorLog is clicked between the two stores. The last check therefore rests
                // on the option that was unticked, not on the pane staying open.
                program.Click("View.ErrorLog");
                program.OnUI(() => MainWindow.Dialog<Obnevio.UI.OptionsDialog>(() => MainWindow.Click("File.Options"), dialog =>
                {
                    // Index 3 selects the options page that holds the Auto Show Output Pane box.
                    MainWindow.All(dialog).OfType<ListBox>().Single().SelectedIndex = 3;
                    ((CheckBox)MainWindow.All(dialog).Single(c => c.Name == "uxAutoShowOutputPane")).Checked = false;
                    MainWindow.All(dialog).OfType<Button>().Single(b => b.DialogResult == DialogResult.OK).PerformClick();
                }));
                program.Click("Action.StoreItem");
                Assert.False(program.OnUI(shown));
                // Both stores are refused, so the document is still there.
                Assert.Single(program.Documents());
            }
        }

        [Fact]
        public void Exit_WithADocumentNotStored_AsksFirst_AndKeepsTheNameBeingTyped()
        {
            Pages(1);
            using (RunningProgram program = Start())
            {
                program.ScanWith("Scan.Start");
                // A name typed in the property pane and not left yet goes with the document at exit.
                Control name = program.OnUI(() => MainWindow.All(BPManager.Instance.PropertyViewer.Control).OfType<DocumentNameControl>().Single().InputControl);
                program.OnUI(() => name.Text = "KeepA");
                // Exit shows a modal question, so it is queued and answered No. The document
                // stays, and so does the text being typed.
                program.ClickLater("File.Exit");
                program.Answer("MessageBoxForm", "No");
                Assert.Single(program.Documents());
                Assert.Equal("KeepA", program.OnUI(() => name.Text));
            }
            using (RunningProgram program = RunningProgram.Restart())
                Assert.Equal("KeepA", program.Documents().Single().Name);
        }

        [Fact]
        public void ADocumentLeftAtExit_KeepsItsFileForTheNextStart()
        {
            // GetTempFileName creates the file, and the test passes only if it is still on disk
            // once the domain is gone.
            string kept = Path.GetTempFileName();
            // At exit the runtime finalizes what is left, as it does in a domain that is unloaded.
            AppDomain run = AppDomain.CreateDomain("run", null, AppDomain.CurrentDomain.SetupInformation);
            // DoCallBack takes a method with no arguments, so the file path travels as domain
            // data.
            run.SetData("kept", kept);
            run.DoCallBack(LeaveADocument);
            // Unloading the domain finalizes the document left behind. Its XmlFile must survive
            // that finalization.
            AppDomain.Unload(run);
            Assert.True(File.Exists(kept));
        }

        private static void LeaveADocument()
        {
            ((IStorageItem)new ScanningDocument()).XmlFile = (string)AppDomain.CurrentDomain.GetData("kept");
        }

        [Fact]
        public void Basic_EnhancementsForOcrOnly_LeaveTheStoredImage_AndDeleteAllPagesDeletesTheDocument()
        {
            Pages(g => { TextLines(g); g.FillRectangle(Brushes.Black, 500, 700, 2, 2); });
            // The "-b" start runs Basic mode, which keeps its image processes and uses its own
            // Enhancements and OCR dialogs.
            using (RunningProgram program = Start("-b"))
            {
                program.ClickLater("Tools.Enhancements");
                program.Answer("EnhancementsDialog", "OK", d =>
                {
                    var dialog = (Obnevio.BatchProcessor.Scanning.Basic.EnhancementsDialog)d;
                    // Despeckle runs with a value of 3, and Invert is turned on. Listing Invert as
                    // OCR-only means only the copy sent to OCR is inverted.
                    dialog.EnableProcess(Enhancements.Despeckle, true, 3);
                    dialog.EnableProcess(Enhancements.Invert, true);
                    dialog.OcrOnlyProcesses = new List<Enhancements> { Enhancements.Invert };
                });
                program.ClickLater("Tools.OCR");
                program.Answer("OcrSettingsDialog", "OK", d => ((Obnevio.BatchProcessor.UI.OcrSettingsDialog)d).ShouldOcr = true);
                program.ScanWith("Scan.Start");

                // The speck is gone from the stored image, which is not inverted: the inverted copy
                // went only to OCR, which the engine refused.
                using (Bitmap image = Load(program.Documents().Single().Single()))
                {
                    // Both the speck and the corner pixel at (10, 10) must be white. A corner
                    // turned black would show the stored image had been inverted.
                    Assert.False(IsInk(image.GetPixel(500, 700)) || IsInk(image.GetPixel(10, 10)));
                    Assert.True(IsInk(image.GetPixel(100, 82)));
                }
                Assert.Contains(program.Errors, e => e is COMException);

                // Deleting every page, after a Yes, removes the document itself.
                program.ClickLater("Edit.DeleteAllPages");
                program.Answer("MessageBoxForm", "Yes");
                program.WaitFor(() => BPManager.Instance.CurrentSession.DocumentManager.GetDocuments().Count == 0);
            }
        }

        [Fact]
        public void Basic_NewPageDocument_AndDone_StoreEachDocumentWithItsOwnPages_AndDoneEnds()
        {
            // Each scan of two sheets goes to its own document, since New Document runs between
            // the scans.
            Pages(2);
            using (RunningProgram program = Start("-b"))
            {
                program.ScanWith("Scan.Start");
                program.Click("Action.NewDocument");
                program.ScanWith("Scan.Start");
                program.ClickLater("Action.Done");
                // SpinUntil polls on the test thread for up to 30 seconds, because Done closes the
                // main form and OnUI could no longer run.
                Assert.True(SpinWait.SpinUntil(() => BPManager.Instance.MainForm.IsDisposed, 30000), "Done did not end the program");
                Assert.Empty(program.Errors);
            }
            // Reads repository.xml straight from disk and counts the Page elements under each
            // Entry, keeping entries with pages. Two stored documents of two pages each give 2, 2.
            var stored = System.Xml.Linq.XDocument.Load(Path.Combine(Environment.GetEnvironmentVariable("LFSO_SERVERS"), "docs", "Records", "repository.xml"))
                .Descendants("Entry").Select(entry => entry.Elements("Page").Count()).Where(pages => pages > 0);
            Assert.Equal(new[] { 2, 2 }, stored);
        }

        [Fact]
        public void ProcessSettings_AreKeptForTheNextStart()
        {
            Pages(1);
            using (RunningProgram program = Start())
            {
                // The page removal settings, BlankPage with the pair (2, 4000), must come back
                // after a restart.
                program.Click("Action.AddProcess", typeof(PageRemovalProcessProxy));
                program.OnUI(() => ((PageRemovalProcessProxy)BPManager.Instance.FindDocumentClass().ImageProcesses.Single()).PageRemovalCriteria =
                    new EnumWithData<RemovalCriteria, Pair<int, int>>(RemovalCriteria.BlankPage, new Pair<int, int>(2, 4000)));
            }
            using (RunningProgram program = RunningProgram.Restart())
            {
                var criteria = program.OnUI(() => ((PageRemovalProcessProxy)BPManager.Instance.FindDocumentClass().ImageProcesses.Single()).PageRemovalCriteria);
                Assert.Equal(RemovalCriteria.BlankPage, criteria.EnumValue);
                Assert.Equal(4000, criteria.EnumData.Second);
            }
        }

        /// <summary>
        /// With Options → Scanned Document remembering the last document name and template, the
        /// default properties start with them again (their template's fields shown).
        /// </summary>
        [Fact]
        public void TheDefaultNameAndTemplate_AreKeptForTheNextStart_WhenTheOptionsRememberThem()
        {
            // Sets the scanner user's attributes, keyed "[Scanning-" plus the upper-cased Windows
            // user name, so that document name and template both remember the last scan's value. A
            // user named "ops" gives "[Scanning-OPS]DocumentNameSetting".
            LFTrusteeClass user = (LFTrusteeClass)TestRepository.Connect().Database.GetTrusteeByName("scanner");
            foreach (string setting in new[] { "DocumentNameSetting", "TemplateSetting" })
                user.set_Attribute("[Scanning-" + Environment.UserName.ToUpper() + "]" + setting, "LastScanValue");
            // Update saves the attributes, so the restart that follows reads them.
            user.Update();
            // The first restart takes the options. The name and template set during that run must
            // then reappear after the second restart.
            using (RunningProgram program = RunningProgram.Restart())
                program.OnUI(() =>
                {
                    ScanSession.CurrentSession.DocumentProperties.DocumentName = "Invoices";
                    ScanSession.CurrentSession.DocumentProperties.Template = Obnevio.BatchProcessor.ComponentModel.Design.TemplateDesignHelper.GetFullTemplate(new TemplateProperties { Name = "Invoice" });
                });
            using (RunningProgram program = RunningProgram.Restart())
            {
                Assert.Equal("Invoices", program.OnUI(() => ScanSession.CurrentSession.DocumentProperties.DocumentName));
                Assert.Equal("Invoice", program.OnUI(() => ScanSession.CurrentSession.DocumentProperties.Template.Name));
            }
        }
    }
}
