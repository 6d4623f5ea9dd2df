/*
 * Drives the folder browser's modal dialog on an STA thread. A timer on that thread waits for the
 * dialog, passes its tree to the test for inspection and presses a button. Tests check the folders
 * of the TestRepository tree, the path returned with and without the repository prefix, and the
 * empty result of Cancel.
 */
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using LFSOFolderBrowser;
using Xunit;

namespace Tests.Repository
{
    public class FolderBrowserTests
    {
        /// <summary>Shows the dialog of the control, hands its tree to look, then presses the button.</summary>
        private static string Browse(LFFolderBrowserCtrl browser, string button, System.Action<TreeView> look)
        {
            string path = null;
            // The dialog runs its message loop on a thread of its own, as it does in the program.
            var thread = new Thread(() =>
            {
                // A Windows Forms timer ticks on the message loop of the thread that created it;
                // BrowseFolders runs that loop while the dialog is open, so the handler reaches
                // the dialog's controls on their own thread.
                var timer = new Timer { Interval = 100 };
                timer.Tick += (sender, e) =>
                {
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == "frmBrowseFolders");
                    if (dialog != null)
                    {
                        // Stopped before the click, so a later tick cannot inspect or press again
                        // while the dialog closes.
                        timer.Stop();
                        look((TreeView)dialog.Controls["tvwFolders"]);
                        ((Button)dialog.Controls[button]).PerformClick();
                    }
                };
                timer.Start();
                path = browser.BrowseFolders();
            });
            // Windows Forms dialogs need a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // If the dialog never closes, the test fails after 60 seconds instead of hanging.
            Assert.True(thread.Join(60000), "the dialog did not close");
            return path;
        }

        [Fact]
        public void BrowseFolders_ListsTheFoldersAndReturnsTheOneChosen()
        {
            var connection = TestRepository.Connect();
            var browser = new LFFolderBrowserCtrl { DatabaseObject = connection.Database, InitialPath = @"Records\Scans\Invoices", PrefixPathWithRepository = true };
            string[] top = null;
            string[] inScans = null;
            string chosen = null;

            string path = Browse(browser, "cmdOK", tree =>
            {
                // Top-level folders are the Folder entries whose parent is 1: Scans and Archive.
                // The Letter document is not listed.
                top = tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
                inScans = tree.Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
                chosen = tree.SelectedNode.Text;
            });

            Assert.Equal(new[] { "Scans", "Archive" }, top);
            Assert.Equal(new[] { "Invoices" }, inScans);
            Assert.Equal("Invoices", chosen);
            // With PrefixPathWithRepository set, the path begins with the repository name
            // "Records".
            Assert.Equal(@"Records\Scans\Invoices", path);
        }

        [Fact]
        public void BrowseFolders_WithoutPrefixGivesTheRepositoryPathAndCancelGivesNone()
        {
            var connection = TestRepository.Connect();
            var browser = new LFFolderBrowserCtrl { DatabaseObject = connection.Database, InitialPath = @"\Scans", PrefixPathWithRepository = false };

            Assert.Equal(@"\Scans", Browse(browser, "cmdOK", tree => { }));
            // Cancel returns an empty string, not null.
            Assert.Equal("", Browse(browser, "cmdCancel", tree => { }));
            browser.PrefixPathWithRepository = true;
        }
    }
}
