/*
 * Drives the program's dialogs through its commands and keys, in one program instance shared by
 * every test in the class. ProgramWithHelp writes two executable shell scripts as help topics into
 * a new temp folder, and each script appends its own path to a file named "opened". It then starts
 * the program with -ch pointing at that folder. Opened polls that file, so a help topic counts as
 * opened only once its script has run. Tests act on the UI thread through program.OnUI, open
 * dialogs with MainWindow.Dialog, and undo what they change (a shortcut key, the engine), because
 * later tests reuse the same program.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Obnevio.BatchProcessor;
using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.BatchProcessor.Scanning;
using Obnevio.BatchProcessor.UI;
using Obnevio.Project;
using Obnevio.UI;
using Tests.Display;
using Xunit;

namespace Tests.UI
{
    /// <summary>
    /// The program, given (-ch) a help folder whose topics are programs that note their opening.
    /// </summary>
    public sealed class ProgramWithHelp : IDisposable
    {
        /// <summary>
        /// This field initializer runs before the constructor body, so the folder exists by the
        /// time the topics are written into it; FullName gives its absolute path.
        /// </summary>
        public readonly string Help = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "help-" + Guid.NewGuid().ToString("N"))).FullName;
        public readonly RunningProgram Program;

        public ProgramWithHelp()
        {
            foreach (string topic in new[] { "Standard", "_Customize_Keyboard" })
            {
                string file = Path.Combine(Help, topic);
                // "$0" is the script's own path, so each run appends one line naming the topic;
                // Opened compares only file names.
                File.WriteAllText(file, "#!/bin/sh\necho \"$0\" >> \"" + Path.Combine(Help, "opened") + "\"\n");
                // WaitForExit makes each script executable before the program starts and can open
                // it.
                Process.Start("chmod", "+x \"" + file + "\"").WaitForExit();
            }
            Program = RunningProgram.Start("-ch", Help + "/", "-c");
        }

        /// <summary>Whether the topic was opened (waiting a while for it).</summary>
        public bool Opened(string topic)
        {
            string file = Path.Combine(Help, "opened");
            // Up to 50 checks, 100 ms apart, wait about five seconds in all; the sleep in the
            // loop's step runs only after a check has failed.
            for (int i = 0; i < 50; i++, Thread.Sleep(100))
            {
                // The file does not exist until a script first runs, hence the Exists check; lines
                // hold full paths, so they are cut to file names before comparing.
                if (File.Exists(file) && File.ReadAllLines(file).Select(Path.GetFileName).Contains(topic))
                    return true;
            }
            return false;
        }

        public void Dispose()
        {
            // The program is closed before its help folder is deleted; the delete is recursive.
            Program.Dispose();
            Directory.Delete(Help, true);
        }
    }

    /// <summary>The dialogs the commands open (J9, J6), the shortcut keys and the help.</summary>
    [Collection("Main window")]
    public class DialogTests : IClassFixture<ProgramWithHelp>
    {
        private readonly ProgramWithHelp fixture;
        private readonly RunningProgram program;

        public DialogTests(ProgramWithHelp fixture)
        {
            this.fixture = fixture;
            this.program = fixture.Program;
        }

        private static Button Button(Form dialog, DialogResult result)
        {
            // First throws if the dialog has no button with that DialogResult.
            return MainWindow.All(dialog).OfType<Button>().First(b => b.DialogResult == result);
        }

        /// <summary>Presses the key in the main window, as the user does.</summary>
        private static void Press(Keys key)
        {
            // 0x100 is WM_KEYDOWN, and wParam carries only the key code: Control | J sends J's
            // code, while the modifiers reach ProcessCmdKey through keyData.
            Message message = Message.Create(BPManager.Instance.MainForm.Handle, 0x100, (IntPtr)(int)(key & Keys.KeyCode), IntPtr.Zero);
            object[] args = { message, key };
            // ProcessCmdKey takes the Message by ref, so it is invoked through an argument array.
            typeof(Form).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(BPManager.Instance.MainForm, args);
        }

        [Fact]
        public void About_ShowsTheProgramsNameAndVersion()
        {
            program.OnUI(() => MainWindow.Dialog<About>(() => MainWindow.Click("Help.About"), about =>
            {
                string text = string.Join("\n", MainWindow.All(about).OfType<Label>().Select(l => l.Text));
                Assert.Contains(BaseProject.Name, text);
                Assert.Contains((Assembly.GetEntryAssembly() ?? typeof(About).Assembly).GetName().Version.ToString(), text);
            }));
        }

        [Fact]
        public void GotoPage_GoesToThePageNumberedFromOne_AndCancelStays()
        {
            // Each array is one page, so the document has three pages and document[0..2] exist.
            Document document = program.Scan(new[] { program.Image(100, 100) }, new[] { program.Image(100, 100) }, new[] { program.Image(100, 100) });
            program.OnUI(() =>
            {
                BPManager.Instance.ItemProcessor.SelectItem(document);
                // Page index 1 is the second page, so a dialog that numbers from one should show
                // 2.
                BPManager.Instance.CurrentPage = document[1];
                MainWindow.Dialog<GotoPageDialog>(() => MainWindow.Click("Navigate.GotoPage"), dialog =>
                {
                    Assert.Equal(2, dialog.PageNumber);
                    dialog.PageNumber = 3;
                    Button(dialog, DialogResult.OK).PerformClick();
                });
                Assert.Same(document[2], BPManager.Instance.CurrentPage);
                // Nothing presses OK this time, so Dialog closes it and the typed 1 is dropped;
                // the page stays document[2].
                MainWindow.Dialog<GotoPageDialog>(() => MainWindow.Click("Navigate.GotoPage"), dialog => dialog.PageNumber = 1);
                Assert.Same(document[2], BPManager.Instance.CurrentPage);
            });
        }

        [Fact]
        public void InsertPage_AsksWhereInTheDocumentsPages()
        {
            Document document = program.Scan(new[] { program.Image(100, 100) }, new[] { program.Image(100, 100) });
            program.OnUI(() =>
            {
                BPManager.Instance.ItemProcessor.SelectItem(document);
                BPManager.Instance.CurrentPage = document[0];
                MainWindow.Dialog<InsertNewPageDialog>(() => MainWindow.Click("Scan.InsertPage"), dialog =>
                {
                    Assert.Equal(2, dialog.TotalPageCount);
                    Assert.Equal(2, dialog.PageCount);
                    // With the first page current, the dialog starts with inserting before the
                    // first page chosen.
                    Assert.True(dialog.BeforeFirst);
                });
                // The dialog was closed without OK, so no page was added.
                Assert.Equal(2, document.Count);
            });
        }

        [Fact]
        public void ShortcutKey_ChosenInTheDialog_RunsItsCommand_AndItsHelpTopicOpensOnF1()
        {
            program.OnUI(() =>
            {
                MainWindow.Dialog<ShortcutKeyDialog>(() => MainWindow.Click("File.CustomizeKeyboard"), dialog =>
                {
                    ListView list = MainWindow.All(dialog).OfType<ListView>().Single();
                    ListViewItem about = list.Items.Cast<ListViewItem>().Single(i => ((Command)i.Tag).ID == "Help.About");
                    about.Selected = true;
                    // The protected OnKeyDown is reached through reflection; Control+J assigns
                    // that shortcut to the selected command, Help.About.
                    typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { new KeyEventArgs(Keys.Control | Keys.J) });
                    typeof(Control).GetMethod("OnHelpRequested", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { new HelpEventArgs(Point.Empty) });
                    Button(dialog, DialogResult.OK).PerformClick();
                });
                // Dialog asserts that About opens, which proves that the new shortcut runs its
                // command.
                MainWindow.Dialog<About>(() => Press(Keys.Control | Keys.J));
                // The key is cleared, so later tests on the shared program do not inherit it.
                BaseProject.CommandManager["Help.About"].Key = Keys.None;
            });
            // This runs after OnUI returns because Opened waits by sleeping.
            Assert.True(fixture.Opened("_Customize_Keyboard"));
        }

        [Fact]
        public void HelpContents_OnF1_OpensTheTopicAtTheHelpAddressGiven()
        {
            program.OnUI(() => Press(Keys.F1));
            Assert.True(fixture.Opened("Standard"));
        }

        [Fact]
        public void ChooseEngine_ListsTheEngines_AndTheOneChosenIsUsed()
        {
            program.OnUI(() =>
            {
                EngineManager engines = BPManager.Instance.CurrentSession.EngineManager;
                string before = engines.CurrentEngineName;
                // First throws unless at least two engines are available.
                string other = engines.AvailableEngineNames.First(n => n != before);
                MainWindow.Dialog<ChooseEngineDialog>(() => MainWindow.Click("Scan.ChooseEngine"), dialog =>
                {
                    ComboBox list = MainWindow.All(dialog).OfType<ComboBox>().Single();
                    Assert.Equal(engines.AvailableEngineNames, list.Items.Cast<string>());
                    Assert.Equal(before, list.Text);
                    list.SelectedItem = other;
                    dialog.ShowEngineSetup = false;
                    Button(dialog, DialogResult.OK).PerformClick();
                });
                Assert.Equal(other, engines.CurrentEngineName);
                Assert.False(ScanSettings.Current.SetupAfterEngineChange);
                // The original engine is put back for later tests.
                BPManager.Instance.SessionProcessor.ChangeEngine(engines.GetEngineTypeFromName(before));
            });
        }

        /// <summary>
        /// The dialog the session processor shows when the back sides of a double-sided scan do
        /// not match the fronts: its box keeps the blank pages only while finishing is chosen.
        /// </summary>
        [Fact]
        public void DoubleSided_KeepsBlankPagesOnlyWhenFinishing()
        {
            program.OnUI(() =>
            {
                foreach (bool resume in new[] { false, true })
                {
                    using (var dialog = new DoubleSidedDialog())
                    {
                        dialog.Complete = true;
                        dialog.SetMode(DoubleSidedDialog.Mode.Back, 4);
                        MainWindow.Dialog<DoubleSidedDialog>(() => dialog.ShowDialog(), shown =>
                        {
                            // With the box ticked, DeleteBlankPages follows Continue: false gives
                            // false, and true gives true.
                            MainWindow.All(shown).OfType<CheckBox>().Single().Checked = true;
                            dialog.Continue = resume;
                            Button(shown, DialogResult.OK).PerformClick();
                        });
                        Assert.Equal(resume, dialog.DeleteBlankPages);
                    }
                }
            });
        }

        [Fact]
        public void StoringADocument_ShowsItsProgress()
        {
            Document document = program.Scan(new[] { program.Image(100, 100) }, new[] { program.Image(100, 100) });
            string shown = null;
            program.OnUI(() =>
            {
                BPManager.Instance.ItemProcessor.SelectItem(document);
                // The progress dialog is visible only while the store runs, so its labels are read
                // from within Dialog's use.
                MainWindow.Dialog<DocumentProgressDialog>(() => MainWindow.Click("Action.StoreItem"),
                    dialog => shown = string.Join(" ", MainWindow.All(dialog).OfType<Label>().Select(l => l.Text)));
            });
            Assert.Contains(document.Name, shown);
            // The stored document has two pages, and "2" is expected among the labels' text.
            Assert.Contains("2", shown);
        }
    }
}
