using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AxInterop.AlleNia;
using AxInterop.FenvoNix;
using Obnevio.BatchProcessor;
using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.BatchProcessor.ComponentModel.LFSO92;
using Obnevio.BatchProcessor.UI;
using Obnevio.Project;
using Obnevio.UI;
using Xunit;

namespace Tests.Display
{
    /// <summary>
    /// The image and text display (008) in the running program: pages scanned into the session are
    /// shown, and the display's commands, annotations, zones and text view act on them.
    /// </summary>
    [Collection("Main window")]
    public class DisplayTests : IClassFixture<RunningProgram>
    {
        private readonly RunningProgram program;

        public DisplayTests(RunningProgram program)
        {
            this.program = program;
        }

        private DisplayControl Display
        {
            get { return program.Display; }
        }

        private AxWelveRix ImageViewer
        {
            get { return Display.ImageControl.Controls.OfType<AxWelveRix>().Single(); }
        }

        private AxLFText TextViewer
        {
            get { return Display.TextControl.Controls.OfType<AxLFText>().Single(); }
        }

        private static void Click(string command)
        {
            BaseProject.CommandManager[command].Click(null);
        }

        /// <summary>
        /// Selects the item as the session tree does, and lets the display take the page.
        /// </summary>
        private void Select(ISessionItem item)
        {
            program.OnUI(() => BPManager.Instance.ItemProcessor.SelectItem(item));
        }

        /// <summary>
        /// The user's mouse on the viewer control shown in the image viewer's place.
        /// </summary>
        private void Mouse(string mouseEvent, int x, int y)
        {
            Control shown = Display.ImageControl.Controls.Cast<Control>().Single(c => !(c is AxWelveRix));
            typeof(Control).GetMethod(mouseEvent, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(shown, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        [Fact]
        public void SelectedPage_IsShownInTheImageAndTextViewers_AndThePageCommandsMoveThroughTheDocument()
        {
            string first = program.Image(400, 200), second = program.Image(100, 300);
            Document document = program.Scan(new[] { first, program.Text("first page") }, new[] { second, program.Text("second page") });

            Select(document);
            program.OnUI(() =>
            {
                Assert.Equal(first, Display.ImageControl.Filename);
                Assert.Equal(new Size(400, 200), Display.ImageControl.ImageSize);
                Assert.Equal("first page", TextViewer.PageText);
                Assert.Equal("400 x 200 pixels, 96 x 96 dpi", BPManager.Instance.StatusBar.Details);
                Click("Nagivate.NextPage");
            });
            program.OnUI(() =>
            {
                Assert.Equal(second, ImageViewer.FileName);
                Assert.Equal("second page", TextViewer.PageText);
                Click("Navigate.FirstPage");
            });
            Assert.Equal(first, program.OnUI(() => ImageViewer.FileName));
        }

        [Fact]
        public void ViewCommands_ShowTheImage_TheText_OrBoth_InTheOrderNamed()
        {
            SplitContainer panes = program.OnUI(() => (SplitContainer)Display.ImageControl.Parent.Parent);
            program.OnUI(() => Click("View.Text"));
            program.OnUI(() =>
            {
                Assert.True(panes.Panel1Collapsed && !panes.Panel2Collapsed);
                Assert.Same(panes.Panel1, Display.ImageControl.Parent);
                Click("View.ImageAfterText");
            });
            program.OnUI(() =>
            {
                Assert.False(panes.Panel1Collapsed || panes.Panel2Collapsed);
                Assert.Same(panes.Panel2, Display.ImageControl.Parent);
                Assert.Same(panes.Panel1, Display.TextControl.Parent);
                Assert.Equal(Orientation.Vertical, panes.Orientation);
                Click("View.ImageAboveText");
            });
            program.OnUI(() =>
            {
                Assert.Same(panes.Panel1, Display.ImageControl.Parent);
                Assert.Equal(Orientation.Horizontal, panes.Orientation);
                Click("View.Image");
            });
            program.OnUI(() => Assert.True(!panes.Panel1Collapsed && panes.Panel2Collapsed));
        }
    
        [Fact]
        public void ImageCommands_ZoomFitAndRotateTheShownPage_AndTheHandToolToggles()
        {
            string file = program.Image(400, 200);
            Select(program.Scan(new[] { file }));
            Size window = program.OnUI(() => Display.ImageControl.Controls.Cast<Control>().Single(c => !(c is AxWelveRix)).ClientSize);
            CommandChoice zoom = (CommandChoice)BaseProject.CommandManager["Image.Zoom"];

            program.OnUI(() => Click("Image.ZoomFitWidth"));
            Assert.Equal(window.Width * 100 / 400, program.OnUI(() => Display.ImageControl.Zoom));
            program.OnUI(() => Click("Image.ZoomFitHeight"));
            Assert.Equal(window.Height * 100 / 200, program.OnUI(() => Display.ImageControl.Zoom));
            program.OnUI(() => { Click("Image.Zoom.100"); Click("Image.ZoomIn"); });
            Assert.Equal(new object[] { 200, "200%", (short)0 }, program.OnUI(() => new object[] { Display.ImageControl.Zoom, zoom.SelectedText, ImageViewer.ZoomFit }));
            program.OnUI(() => zoom.SetTextFromUser("50%"));
            Assert.Equal(50, program.OnUI(() => Display.ImageControl.Zoom));
            program.OnUI(() => zoom.SetTextFromUser("Fit-Window"));
            Assert.Equal((short)ImageZoomFit.FitWindow, program.OnUI(() => ImageViewer.ZoomFit));
            program.OnUI(() => zoom.RefreshState(BPManager.Instance));
            Assert.Equal(program.OnUI(() => Display.ImageControl.Zoom) + "%", zoom.SelectedText);
            Assert.DoesNotContain(program.Errors, e => e.StackTrace.Contains("ImageCommands"));

            program.OnUI(() => Click("Image.Rotate90"));
            using (Image rotated = Image.FromFile(file))
                Assert.Equal(new Size(200, 400), rotated.Size);
            Assert.Equal(new Size(200, 400), program.OnUI(() => Display.ImageControl.ImageSize));

            Command hand = BaseProject.CommandManager["Image.PanTool"];
            program.OnUI(() => { Click("Image.PanTool"); hand.RefreshState(BPManager.Instance); });
            Assert.Equal(new object[] { ImageControlTools.Hand, true }, program.OnUI(() => new object[] { Display.ImageControl.CurrentTool, hand.Checked }));
            program.OnUI(() => Click("Image.PanTool"));
            Assert.Equal(ImageControlTools.Normal, program.OnUI(() => Display.ImageControl.CurrentTool));
        }

        [Fact]
        public void ZoomBox_RoundsATypedFraction_AndTakesOtherTextAs100()
        {
            Select(program.Scan(new[] { program.Image(400, 200) }));
            CommandChoice zoom = (CommandChoice)BaseProject.CommandManager["Image.Zoom"];
            program.OnUI(() => zoom.SetTextFromUser("87.6%"));
            Assert.Equal(88, program.OnUI(() => Display.ImageControl.Zoom));
            program.OnUI(() => zoom.SetTextFromUser("large"));
            Assert.Equal(100, program.OnUI(() => Display.ImageControl.Zoom));
        }
    }
}
