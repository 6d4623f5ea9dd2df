using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Obnevio.BatchProcessor;
using Obnevio.BatchProcessor.UI;
using Obnevio.Project;
using Tests.Display;
using Xunit;

namespace Tests.UI
{
    /// <summary>The View menu's commands and the window's layout.</summary>
    [Collection("Main window")]
    public class ViewTests
    {
        [Fact]
        public void ViewCommands_ShowAndHideThePanesStatusBarAndToolbars()
        {
            using (var program = new RunningProgram())
            program.OnUI(() =>
            {
                MainForm form = BPManager.Instance.MainForm;
                Command properties = BaseProject.CommandManager["View.Properties"];
                MainWindow.Click("View.Properties");
                properties.RefreshState(form);
                Assert.False(form.IsActive(BPManager.Instance.PropertyViewer) || properties.Checked);
                MainWindow.Click("View.Properties");
                properties.RefreshState(form);
                Assert.True(form.IsActive(BPManager.Instance.PropertyViewer) && properties.Checked);

                MainWindow.Click("View.StatusBar");
                Assert.False(BPManager.Instance.StatusBar.Visible);
                MainWindow.Click("View.StatusBar");
                Assert.True(BPManager.Instance.StatusBar.Visible);

                string id = BaseProject.ToolbarSystem.GetFrameToolbarIDs().First();
                MainWindow.Click("View.Toolbar." + id);
                Assert.False(BaseProject.ToolbarSystem.GetFrameToolbar(id).Visible);
                MainWindow.Click("View.Toolbar." + id);
                Assert.True(BaseProject.ToolbarSystem.GetFrameToolbar(id).Visible);
            });
        }

        [Fact]
        public void PanesDockedAgainstAnother_AreEachShownInsideTheWindow()
        {
            using (var program = new RunningProgram())
            program.OnUI(() =>
            {
                MainWindow.Click("View.Output");
                MainWindow.Click("View.ErrorLog");
                MainForm form = BPManager.Instance.MainForm;
                Control side = BPManager.Instance.ThumbnailViewer.Parent.Parent;
                // The side takes at most half the window's room, the rest is the viewer's; dragged down to half, its panes share what is left.
                Assert.True(2 * side.Height <= side.Parent.Height, "the side takes " + side.Height + " of " + side.Parent.Height);
                side.Height /= 2;
                foreach (Control pane in new[] { BPManager.Instance.ThumbnailViewer, (Control)BPManager.Instance.ErrorLogView, (Control)BPManager.Instance.OutputViewer })
                {
                    Rectangle shown = form.RectangleToClient(pane.RectangleToScreen(pane.ClientRectangle));
                    Assert.True(shown.Height > 0 && form.ClientRectangle.Contains(shown), pane.Name + " at " + shown);
                }
            });
        }

        [Fact]
        public void Layout_IsKeptForTheNextStart()
        {
            using (var program = new RunningProgram())
            program.OnUI(() =>
            {
                MainWindow.Click("View.Properties");
                MainWindow.Click("View.ErrorLog");
                Assert.True(BPManager.Instance.MainForm.IsActive(BPManager.Instance.ErrorLogView));
            });
            using (var program = RunningProgram.Restart())
            program.OnUI(() =>
            {
                MainForm form = BPManager.Instance.MainForm;
                Assert.False(form.IsActive(BPManager.Instance.PropertyViewer));
                Assert.True(form.IsActive(BPManager.Instance.ErrorLogView));
                Assert.True(form.IsActive(BPManager.Instance.SessionTreeViewer) && form.IsActive(BPManager.Instance.ThumbnailViewer));
                Assert.False(form.IsActive(BPManager.Instance.OutputViewer));

                MainWindow.Click("View.RestoreDefault");
                Assert.True(form.IsActive(BPManager.Instance.PropertyViewer));
                Assert.False(form.IsActive(BPManager.Instance.ErrorLogView));
            });
        }

        [Fact]
        public void PanesShownAndClosed_AndRestoreDefaultAfterARestart_LeaveThumbnailsTheirSize()
        {
            using (var program = new RunningProgram())
            program.OnUI(() =>
            {
                Assert.Equal(200, BPManager.Instance.ThumbnailViewer.Parent.Height);
                foreach (string id in new[] { "View.Output", "View.ErrorLog", "View.Output", "View.ErrorLog" })
                    MainWindow.Click(id);
                Assert.Equal(200, BPManager.Instance.ThumbnailViewer.Parent.Height);
                // Dragged smaller, as its splitter is; kept for the next start.
                BPManager.Instance.ThumbnailViewer.Parent.Height = 120;
            });
            using (var program = RunningProgram.Restart())
            program.OnUI(() =>
            {
                MainWindow.Click("View.RestoreDefault");
                Assert.Equal(200, BPManager.Instance.ThumbnailViewer.Parent.Height);
            });
        }
    }
}
