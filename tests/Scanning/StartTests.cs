/*
 * Tests the program's start path by parsing arguments into a CommandLineArgs and then calling the
 * executable's private static CreateApplication through reflection. The tests check the
 * application created, the one registered in BPManager, the connection factory and a connection
 * copied from the program's own. A wrong password must give a null application and an error raised
 * through the static BaseProject.ShowError event. Two tests also open windows: the main window
 * through RepositoryJobsTests.RunProgram, and the repository's folder browser on a thread of its
 * own. Each test calls TestRepository.Connect first.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Obnevio;
using Obnevio.BatchProcessor;
using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.BatchProcessor.Scanning;
using Obnevio.BatchProcessor.Scanning.StandardMode;
using Obnevio.Project;
using Tests.Repository;
using Xunit;

namespace Tests.Scanning
{
    /// <summary>
    /// Under Mono two threads running windows at once can stall each other, so the program's
    /// window opens only after the tests that run in parallel are done.
    /// </summary>
    [CollectionDefinition("Main window", DisableParallelization = true)]
    public class MainWindowCollection
    {
    }

    /// <summary>The program's start path: its command line parsed, then CreateApplication and Run.</summary>
    [Collection("Main window")]
    public class StartTests
    {
        /// <summary>Parses the arguments as Program.ProcessCommandLine does with a plain command line.</summary>
        internal static CommandLineArgs Parse(params string[] args)
        {
            CommandLineArgs element = new CommandLineArgs();
            element.ConnectionMode = ConnectionMode.Client;
            element.ApplicationType = ScanningApplicationType.Standard;
            element.InsertAfterPageNumber = -1;
            foreach (string arg in args)
                element.ParseCommand(arg.StartsWith("-") ? arg.Substring(1) : arg, arg.StartsWith("-"));
            return element;
        }

        /// <summary>Calls the exe's Program.CreateApplication (a private method of an internal class).</summary>
        internal static ScanningApplication CreateApplication(CommandLineArgs commandLine)
        {
            // Passing true to GetType makes a missing type throw here, rather than leaving a null
            // that would fail later.
            Type program = Assembly.Load("ZalriRa").GetType("Obnevio.BatchProcessor.Scanning.Program", true);
            // NonPublic | Static is needed because the method is private and static; the name must
            // match exactly.
            MethodInfo create = program.GetMethod("CreateApplication", BindingFlags.NonPublic | BindingFlags.Static);
            return (ScanningApplication)create.Invoke(null, new object[] { commandLine });
        }

        [Fact]
        public void Login_ConnectsAndCreatesTheStandardApplication()
        {
            TestRepository.Connect();
            CommandLineArgs commandLine = Parse("ZalriRa.exe", "-login", "-s", "docs", "-r", "Records", "-u", "scanner", "-pw", "secret", "-c");
            Assert.Equal(ConnectionMode.Login, commandLine.ConnectionMode);

            ScanningApplication app = CreateApplication(commandLine);

            Assert.IsType<StandardApplication>(app);
            // Assert.Same checks that the created application is the very object registered as
            // BPManager.Application, not merely an equal one.
            Assert.Same(app, BPManager.Application);
            Assert.IsType<ScanningConnectionFactory>(ScanningApplication.ConnectionFactory);
            Assert.Equal("Records", app.Settings.CommandLine.Repository);
            // Document classes copy the program's connection.
            ConnectionInfo info = new ConnectionInfo();
            // Clone fills the new ConnectionInfo from the program's connection, the way a document
            // class gets its own copy.
            ConnectionManager.Clone(Guid.Empty, info);
            Assert.Equal("Records", info.Repository);
            // A non-empty SerializedConnection shows that the connection itself was copied, not
            // only the repository name.
            Assert.False(string.IsNullOrEmpty(info.SerializedConnection));
        }

        [Fact]
        public void Login_WithAWrongPassword_ReportsTheRepositoryErrorAndCreatesNothing()
        {
            TestRepository.Connect();
            Exception reported = null;
            // The lambda captures the exception into a local so it can be checked after
            // CreateApplication returns.
            EventHandler<ErrorEventArgs> handler = (sender, e) => reported = e.Exception;
            BaseProject.ShowError += handler;
            try
            {
                ScanningApplication app = CreateApplication(Parse("ZalriRa.exe", "-login", "-s", "docs", "-r", "Records", "-u", "scanner", "-pw", "wrong", "-c"));
                Assert.Null(app);
            }
            finally
            {
                // The handler is removed in finally, so a failed assert does not leave it attached
                // to the static event, where it would catch later tests' errors.
                BaseProject.ShowError -= handler;
            }
            Assert.NotNull(reported);
            // "as" gives null when the reported exception is not a COMException.
            Assert.True(LFSOException.IsLFSOException(reported as System.Runtime.InteropServices.COMException));
        }

        [Fact]
        public void Run_OpensTheStandardMainWindow()
        {
            TestRepository.Connect();
            string[] menus = null, panes = null;
            // The lambda runs while the program is open, so menu and pane data are copied into
            // locals there and asserted only after RunProgram returns.
            RepositoryJobsTests.RunProgram(() =>
            {
                menus = BPManager.Instance.MainForm.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray();
                panes = new Control[] { BPManager.Instance.SessionTreeViewer.Control, BPManager.Instance.PropertyViewer.Control, (Control)BPManager.Instance.ImageViewer }
                    .Where(c => c.Visible).Select(c => c.GetType().Name).ToArray();
            }, "-login", "-s", "docs", "-r", "Records", "-u", "scanner", "-pw", "secret", "-c");
            Assert.Equal(new[] { "File", "Edit", "View", "Actions", "Help" }, menus);
            Assert.Equal(3, panes.Length);
        }

        [Fact]
        public void BrowseForFolder_GivesThePathChosenInTheRepositorysFolderBrowser()
        {
            TestRepository.Connect();
            CreateApplication(Parse("ZalriRa.exe", "-login", "-s", "docs", "-r", "Records", "-u", "scanner", "-pw", "secret", "-c"));
            string path = null;
            // BrowseForFolder blocks in a modal dialog, so it runs on its own thread while the
            // test thread waits on Join.
            var thread = new Thread(() =>
            {
                // A Windows Forms timer ticks on the thread that runs its message loop, here the
                // dialog's modal loop, so Tick can act on the dialog while BrowseForFolder waits.
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (sender, e) =>
                {
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == "frmBrowseFolders");
                    // The dialog may not be open yet; the next tick, 100 ms later, looks again.
                    if (dialog == null)
                        return;
                    // The timer is stopped first, so a later tick cannot act on the same dialog a
                    // second time.
                    timer.Stop();
                    TreeView tree = (TreeView)dialog.Controls["tvwFolders"];
                    tree.SelectedNode = tree.Nodes[0].Nodes[0];
                    ((Button)dialog.Controls["cmdOK"]).PerformClick();
                };
                timer.Start();
                path = ObnevioDocumentClassHelper.BrowseForFolder(ScanningApplication.ConnectionFactory, null);
            });
            // Windows Forms dialogs need a single-threaded apartment, and that must be set before
            // Start.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // Join returns false after 60 seconds if the dialog is still open, so the test fails
            // instead of hanging.
            Assert.True(thread.Join(60000), "the dialog did not close");
            Assert.Equal(@"\Scans", path);
        }
    }
}
