using System;
using System.Drawing;
using System.IO;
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
            // The depths of the bottom side's panes (Thumbnails, Error Log, Output; 0 where closed) and of the side.
            Func<int[]> depths = () => new[] { BPManager.Instance.ThumbnailViewer, (Control)BPManager.Instance.ErrorLogView, (Control)BPManager.Instance.OutputViewer,
                BPManager.Instance.ThumbnailViewer.Parent }.Select(c => c.Parent.Visible ? c.Parent.Height : 0).ToArray();
            int[] fresh = null, moved = null;
            int dragged = 0;
            using (var program = new RunningProgram())
            program.OnUI(() =>
            {
                Assert.Equal(200, BPManager.Instance.ThumbnailViewer.Parent.Height);
                foreach (string id in new[] { "View.Output", "View.ErrorLog", "View.Output", "View.ErrorLog", "View.Output" })
                    MainWindow.Click(id);
                fresh = depths();
                MainWindow.Click("View.Output");
                // Thumbnails alone fill the side: no splitter of a closed pane is left under them.
                Assert.Equal(new[] { 200, 0, 0, 200 }, depths());
            });
            using (var program = RunningProgram.Restart())
            program.OnUI(() =>
            {
                // Output shown after a restart gets the room it gets after the first start.
                MainWindow.Click("View.Output");
                Assert.Equal(fresh, depths());
                // The side dragged smaller than its panes' own sizes: Error Log, or Output, closed leaves the
                // other panes shown and the side no deeper; the depth is kept for the next start.
                MainWindow.Click("View.ErrorLog");
                BPManager.Instance.ThumbnailViewer.Parent.Parent.Height -= 80;
                dragged = depths()[3];
                MainWindow.Click("View.ErrorLog");
                int[] shown = depths();
                Assert.True(shown[0] >= 20 && shown[2] >= 20 && shown[3] <= dragged, string.Join(" ", shown));
                MainWindow.Click("View.ErrorLog");
                MainWindow.Click("View.Output");
                shown = depths();
                Assert.True(shown[0] >= 20 && shown[1] >= 20 && shown[3] <= dragged, string.Join(" ", shown));
                MainWindow.Click("View.Output");
            });
            Assert.DoesNotContain("Height=\"-", File.ReadAllText(BPManager.Instance.MainForm.LayoutPath));
            using (var program = RunningProgram.Restart())
            program.OnUI(() =>
            {
                Assert.Equal(dragged, depths()[3]);
                // Thumbnails alone, the side dragged deeper: they fill it, also after the next start.
                MainWindow.Click("View.ErrorLog");
                MainWindow.Click("View.Output");
                BPManager.Instance.ThumbnailViewer.Parent.Parent.Height += 80;
                dragged = depths()[0];
                Assert.Equal(dragged, depths()[3]);
            });
            using (var program = RunningProgram.Restart())
            program.OnUI(() =>
            {
                Assert.Equal(new[] { dragged, 0, 0, dragged }, depths());
                MainWindow.Click("View.RestoreDefault");
                Assert.Equal(200, BPManager.Instance.ThumbnailViewer.Parent.Height);
                // All three shown: a drag of the splitter between Thumbnails and Error Log moves it by the drag, Output stays.
                MainWindow.Click("View.Output");
                MainWindow.Click("View.ErrorLog");
                int[] shown = depths();
                BPManager.Instance.ThumbnailViewer.Parent.Height += 30;
                moved = depths();
                Assert.Equal(new[] { shown[0] + 30, shown[1] - 30, shown[2], shown[3] }, moved);
                // Dragged on by more than Error Log's depth: Error Log keeps its least depth (25), also shown again, and Output stays.
                BPManager.Instance.ThumbnailViewer.Parent.Height += moved[1] + 50;
                MainWindow.Click("View.ErrorLog");
                MainWindow.Click("View.ErrorLog");
                moved = depths();
                Assert.Equal(new[] { shown[0] + shown[1] - 25, 25, shown[2], shown[3] }, moved);
            });
            using (var program = RunningProgram.Restart())
            program.OnUI(() =>
            {
                Assert.Equal(moved, depths());
                // The side dragged to its least depth and back: each pane is readable again (not a sliver beside an
                // innermost pane taking the rest), and so are Thumbnails left alone, also after the next start.
                Control side = BPManager.Instance.ThumbnailViewer.Parent.Parent;
                side.Height = 25;
                side.Height = moved[3];
                int[] shown = depths();
                Assert.True(Enumerable.Range(0, 3).All(i => 2 * shown[i] >= moved[i]), string.Join(" ", shown));
                MainWindow.Click("View.ErrorLog");
                MainWindow.Click("View.Output");
                dragged = depths()[0];
                Assert.True(2 * dragged >= moved[0], dragged + " of " + moved[0]);
            });
            using (var program = RunningProgram.Restart())
            program.OnUI(() => Assert.Equal(new[] { dragged, 0, 0, dragged }, depths()));
        }
    }
}
