/*
 * Tests the running program's image and text display end to end through one shared RunningProgram
 * fixture. Each test scans pages made of an image, a text file and an optional annotation file
 * into a document and selects it as the session tree would. It then clicks named commands, or
 * calls the mouse and key handlers of the viewer shown in the image viewer's place. Work on
 * controls goes through program.OnUI, and checks after a click mostly run in a later OnUI call.
 * Because xUnit shares the fixture across the class, settings such as the bound zone item and the
 * view layout carry over between tests.
 */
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
        /// <summary>
        /// One instance serves every test in this class (IClassFixture), so state one test leaves
        /// behind is seen by the next.
        /// </summary>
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
            // Single throws unless exactly one wrapper of this type sits in the image control.
            get { return Display.ImageControl.Controls.OfType<AxWelveRix>().Single(); }
        }

        private AxLFText TextViewer
        {
            get { return Display.TextControl.Controls.OfType<AxLFText>().Single(); }
        }

        private static void Click(string command)
        {
            // Looks the command up by name and clicks it with a null argument; every caller runs
            // this inside OnUI.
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
        /// The viewer control shown in the image viewer's place.
        /// </summary>
        private Control Shown
        {
            // The only child of the image control other than the wrapper; the simulated mouse and
            // key calls below go to it.
            get { return Display.ImageControl.Controls.Cast<Control>().Single(c => !(c is AxWelveRix)); }
        }

        /// <summary>
        /// The user's mouse (left button) or key on the shown viewer.
        /// </summary>
        private void User(string handler, System.EventArgs args)
        {
            // Invokes Control's protected handler by reflection, so the viewer reacts as to that
            // input without any real message.
            typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Shown, new object[] { args });
        }

        private void Mouse(string handler, int x, int y)
        {
            User(handler, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }

        [Fact]
        public void SelectedPage_IsShownInTheImageAndTextViewers_AndThePageCommandsMoveThroughTheDocument()
        {
            string first = program.Image(400, 200), second = program.Image(100, 300);
            // Scan takes one array per page: here each page is an image followed by a text file,
            // two pages in all.
            Document document = program.Scan(new[] { first, program.Text("first page") }, new[] { second, program.Text("second page") });

            Select(document);
            program.OnUI(() =>
            {
                Assert.Equal(first, Display.ImageControl.Filename);
                Assert.Equal(new Size(400, 200), Display.ImageControl.ImageSize);
                Assert.Equal("first page", TextViewer.PageText);
                // The details come from the first page's size and resolution.
                Assert.Equal("400 x 200 pixels, 96 x 96 dpi", BPManager.Instance.StatusBar.Details);
                Click("Nagivate.NextPage");
            });
            program.OnUI(() =>
            {
                // After NextPage, both viewers have moved to the second page's image and text.
                Assert.Equal(second, ImageViewer.FileName);
                Assert.Equal("second page", TextViewer.PageText);
                Click("Navigate.FirstPage");
            });
            Assert.Equal(first, program.OnUI(() => ImageViewer.FileName));
        }

        [Fact]
        public void ViewCommands_ShowTheImage_TheText_OrBoth_InTheOrderNamed()
        {
            // Taken once and reused: the image and text controls move between this container's two
            // panels as the view changes.
            SplitContainer panes = program.OnUI(() => (SplitContainer)Display.ImageControl.Parent.Parent);
            program.OnUI(() => Click("View.Text"));
            program.OnUI(() =>
            {
                // View.Text collapses the first panel, and the image control stays in it, hidden.
                Assert.True(panes.Panel1Collapsed && !panes.Panel2Collapsed);
                Assert.Same(panes.Panel1, Display.ImageControl.Parent);
                // A page to be shown brings the image back beside the text.
                BPManager.Instance.ImageViewer.EnsureImageVisible();
            });
            program.OnUI(() =>
            {
                // After the image is brought back, the layout is image first, then text.
                Assert.Equal(ImageTextDisplayStyle.ImageBeforeText, Display.DisplayStyle);
                Click("View.ImageAfterText");
            });
            program.OnUI(() =>
            {
                // ImageAfterText puts the text in the first panel and the image in the second,
                // side by side (vertical splitter).
                Assert.False(panes.Panel1Collapsed || panes.Panel2Collapsed);
                Assert.Same(panes.Panel2, Display.ImageControl.Parent);
                Assert.Same(panes.Panel1, Display.TextControl.Parent);
                Assert.Equal(Orientation.Vertical, panes.Orientation);
                Click("View.ImageAboveText");
            });
            program.OnUI(() =>
            {
                // ImageAboveText returns the image to the first panel and stacks the panes
                // (horizontal splitter).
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
            // The viewer's client size is what the fit commands fit to, so the expected zooms
            // below are computed from it.
            Size window = program.OnUI(() => Shown.ClientSize);
            CommandChoice zoom = (CommandChoice)BaseProject.CommandManager["Image.Zoom"];

            program.OnUI(() => Click("Image.ZoomFitWidth"));
            // Integer arithmetic: a 600-pixel-wide client and the 400-pixel-wide image give
            // 600*100/400 = 150.
            Assert.Equal(window.Width * 100 / 400, program.OnUI(() => Display.ImageControl.Zoom));
            program.OnUI(() => Click("Image.ZoomFitHeight"));
            Assert.Equal(window.Height * 100 / 200, program.OnUI(() => Display.ImageControl.Zoom));
            program.OnUI(() => { Click("Image.Zoom.100"); Click("Image.ZoomIn"); });
            // Zoom.100 then ZoomIn gives 200. The box shows "200%", and the viewer's fit mode is 0
            // once an explicit zoom is set.
            Assert.Equal(new object[] { 200, "200%", (short)0 }, program.OnUI(() => new object[] { Display.ImageControl.Zoom, zoom.SelectedText, ImageViewer.ZoomFit }));
            program.OnUI(() => zoom.SetTextFromUser("50%"));
            Assert.Equal(50, program.OnUI(() => Display.ImageControl.Zoom));
            // Text naming a fit mode selects that mode instead of a percentage.
            program.OnUI(() => zoom.SetTextFromUser("Fit-Window"));
            Assert.Equal((short)ImageZoomFit.FitWindow, program.OnUI(() => ImageViewer.ZoomFit));
            program.OnUI(() => zoom.RefreshState(BPManager.Instance));
            // After the fit, refreshing the box shows the computed zoom followed by a percent
            // sign.
            Assert.Equal(program.OnUI(() => Display.ImageControl.Zoom) + "%", zoom.SelectedText);
            // None of the errors the program recorded came from the image command code.
            Assert.DoesNotContain(program.Errors, e => e.StackTrace.Contains("ImageCommands"));

            program.OnUI(() => Click("Image.Rotate90"));
            // Rotate90 rewrites the file on disk: 400 by 200 becomes 200 by 400, and the display's
            // image size follows.
            using (Image rotated = Image.FromFile(file))
                Assert.Equal(new Size(200, 400), rotated.Size);
            Assert.Equal(new Size(200, 400), program.OnUI(() => Display.ImageControl.ImageSize));

            Command hand = BaseProject.CommandManager["Image.PanTool"];
            // RefreshState updates the command's Checked state to match the tool; a second click
            // returns to Normal.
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
            // 87.6 is rounded to 88, not cut to 87, and text that is not a number sets 100.
            Assert.Equal(88, program.OnUI(() => Display.ImageControl.Zoom));
            program.OnUI(() => zoom.SetTextFromUser("large"));
            Assert.Equal(100, program.OnUI(() => Display.ImageControl.Zoom));
        }
    
        [Fact]
        public void PageAnnotations_AreMirroredIntoTheViewers_AndFollowTheAnnotationList()
        {
            string file = Path.Combine(program.Folder, "page.ann");
            AnnotationUtility saved = new AnnotationUtility(file);
            RectangleAnnotation box = new RectangleAnnotation { Id = 1, Rectangle = new Rectangle(10, 20, 30, 40), LineColor = Color.Red, Thickness = 3 };
            RedactionAnnotation redaction = new RedactionAnnotation { Id = 4, Start = 0, End = 7, Color = Color.Black, IsSeeThru = true };
            redaction.Rectangles.Add(new Rectangle(5, 5, 20, 10));
            LineAnnotation line = new LineAnnotation { Id = 3 };
            line.Points.AddRange(new[] { new Point(0, 0), new Point(100, 50) });
            // Ids 1 to 4 cover a rectangle, a sticky note, a line and a see-through redaction. The
            // file is closed before the scan takes it.
            saved.AddAnnotations(new Annotation[] { box, new StickyNoteAnnotation { Id = 2, X = 50, Y = 60, Text = "check" }, line, redaction });
            saved.Close();
            // The annotation file is the third entry of the first page only; the second page has
            // none.
            Document document = program.Scan(new[] { program.Image(400, 200), program.Text("Invoice 4711"), file }, new[] { program.Image(400, 200) });

            Select(document);
            program.OnUI(() =>
            {
                Assert.Equal(4, ImageViewer.AnnCount);
                int left = 0, top = 0, right = 0, bottom = 0;
                ImageViewer.GetAnnPosition(1, ref left, ref top, ref right, ref bottom);
                // Rectangle(10, 20, 30, 40) is x, y, width, height, so its edges are left 10, top
                // 20, right 40, bottom 60.
                Assert.Equal(new[] { 10, 20, 40, 60 }, new[] { left, top, right, bottom });
                Assert.Equal(Color.Red.ToArgb(), ImageViewer.get_AnnProperty(1, (int)ImageAnnotationDrawProperty.LineColor));
                Assert.Equal("check", ImageViewer.get_AnnText(2));
                ImageViewer.GetAnnPosition(3, ref left, ref top, ref right, ref bottom);
                // The line's points (0,0) and (100,50) give its bounds.
                Assert.Equal(new[] { 0, 0, 100, 50 }, new[] { left, top, right, bottom });
                Assert.Equal((int)ImageAnnoationState.SeeThru, ImageViewer.get_AnnStateFlags(4));
                int style = 0, start = 0, end = 0, color = 0;
                TextViewer.GetAnnotation(4, ref style, ref start, ref end, ref color);
                // The redaction also reaches the text viewer, as the character range 0 to 7 given
                // by its Start and End.
                Assert.Equal(new[] { 0, 7 }, new[] { start, end });

                Display.Annotations.Remove(Display.Annotations.Single(a => a.Id == 1));
                // Removing an entry from the display's annotation list removes it from the viewer
                // at once: 4 becomes 3.
                Assert.Equal(3, ImageViewer.AnnCount);
                Click("Nagivate.NextPage");
            });
            // The second page has no annotation file, so both counts drop to 0.
            Assert.Equal(new[] { 0, 0 }, program.OnUI(() => new[] { ImageViewer.AnnCount, Display.Annotations.Count }));
        }

        [Fact]
        public void Zones_AreShownAsRectangles_AndTheUsersMoveSelectionAndDeletionGoBackIntoThem()
        {
            Document document = program.Scan(new[] { program.Image(400, 200) });
            Select(document);
            Page page = document[0];
            page.ShowZones = true;
            page.Zones.AddRange(new[] { new Zone { Id = 1, Name = "Amount", Left = 10, Top = 10, Right = 60, Bottom = 40 }, new Zone { Id = 2, Name = "Date", Left = 100, Top = 10, Right = 150, Bottom = 40 } });
            program.OnUI(() =>
            {
                BPManager.Instance.ImageViewer.ZoneItem = page;
                Display.ImageControl.CurrentTool = ImageControlTools.Normal;
                Click("Image.Zoom.100");
                ImageViewer.XOffset = ImageViewer.YOffset = 0;
            });
            // Each zone becomes an annotation under the zone's Id, with the zone's Name as its
            // text.
            Assert.Equal(new object[] { 2, "Amount" }, program.OnUI(() => new object[] { ImageViewer.AnnCount, ImageViewer.get_AnnText(1) }));

            // The user drags the first zone 20 right and 10 down, then presses Delete on it.
            program.OnUI(() => { Mouse("OnMouseDown", 20, 20); Mouse("OnMouseMove", 40, 30); Mouse("OnMouseUp", 40, 30); });
            // Worked numbers: at 100 percent with zero offsets, screen and image coordinates
            // match. The press at 20,20 is inside Amount (10..60, 10..40), and the move to 40,30
            // shifts it by 20 and 10. That selects index 0 and writes 30,20,80,50 back into the
            // zone.
            Assert.Equal(0, page.Zones.SelectedIndex);
            Assert.Equal(new[] { 30, 20, 80, 50 }, new[] { page.Zones[0].Left, page.Zones[0].Top, page.Zones[0].Right, page.Zones[0].Bottom });
            program.OnUI(() => User("OnKeyDown", new KeyEventArgs(Keys.Delete)));
            // Delete removes the selected zone from the page's collection, leaving only id 2.
            Assert.Equal(new[] { 2 }, page.Zones.Select(z => z.Id).ToArray());

            program.OnUI(() => page.Zones.Add(new Zone { Id = 3, Name = "Total", Left = 10, Top = 100, Right = 60, Bottom = 130 }));
            // A zone added to the bound collection shows up in the viewer at once, with id 3 and
            // text Total.
            Assert.Equal(new object[] { 2, "Total" }, program.OnUI(() => new object[] { ImageViewer.AnnCount, ImageViewer.get_AnnText(3) }));
        }

        [Fact]
        public void AnAnnotationDraggedInTheViewer_WithNoZoneItemBound_IsMoved()
        {
            string file = Path.Combine(program.Folder, "box.ann");
            AnnotationUtility saved = new AnnotationUtility(file);
            saved.AddAnnotations(new Annotation[] { new RectangleAnnotation { Id = 1, Rectangle = new Rectangle(10, 20, 30, 40), LineColor = Color.Red, Thickness = 3 } });
            saved.Close();
            // Unbound before the page is shown, since binding (or unbinding) clears the viewer's annotations.
            program.OnUI(() => BPManager.Instance.ImageViewer.ZoneItem = null);
            // An empty text file, with the annotation file third in the page's list.
            Select(program.Scan(new[] { program.Image(400, 200), program.Text(""), file }));
            program.OnUI(() =>
            {
                Display.ImageControl.CurrentTool = ImageControlTools.Normal;
                Click("Image.Zoom.100");
                ImageViewer.XOffset = ImageViewer.YOffset = 0;
            });

            // The user drags the rectangle 20 right and 10 down.
            program.OnUI(() => { Mouse("OnMouseDown", 20, 30); Mouse("OnMouseMove", 40, 40); Mouse("OnMouseUp", 40, 40); });
            // Worked numbers: the rectangle spans 10..40 by 20..60. The press at 20,30 is inside,
            // and the drag of 20 right and 10 down moves it to 30,30,60,70.
            Assert.Equal(new[] { 30, 30, 60, 70 }, program.OnUI(() =>
            {
                int left = 0, top = 0, right = 0, bottom = 0;
                ImageViewer.GetAnnPosition(1, ref left, ref top, ref right, ref bottom);
                return new[] { left, top, right, bottom };
            }));
        }

        [Fact]
        public void DeletingAZone_IsRefused_WhenFewerThanTheItemsMinimumWouldRemain()
        {
            Select(program.Scan(new[] { program.Image(400, 200) }));
            ZoneItem item = new ZoneItem { MinimumZones = 1 };
            item.Zones.Add(new Zone { Id = 5, Name = "Only", Left = 10, Top = 10, Right = 60, Bottom = 40 });
            program.OnUI(() =>
            {
                BPManager.Instance.ImageViewer.ZoneItem = item;
                // Selects the only zone by its id, so the Delete below targets it.
                ImageViewer.AnnSelected = 5;
                User("OnKeyDown", new KeyEventArgs(Keys.Delete));
            });
            // With one zone and a minimum of one, the delete is refused: both the item and the
            // viewer keep one.
            Assert.Equal(new[] { 1, 1 }, program.OnUI(() => new[] { item.Zones.Count, ImageViewer.AnnCount }));
        }

        [Fact]
        public void TextViewer_ShowsThePagesText_InTheFontSet_AndKeepsItsFileWhenTheNextIsMissing()
        {
            string text = program.Text("Invoice 4711"), empty = program.Text("");
            // Three pages: the second names a text file that does not exist, and the third has an
            // empty one.
            Document document = program.Scan(new[] { program.Image(400, 200), text }, new[] { program.Image(400, 200), Path.Combine(program.Folder, "missing.txt") },
                new[] { program.Image(400, 200), empty });
            ITextViewer viewer = BPManager.Instance.TextViewer;
            Select(document);
            program.OnUI(() =>
            {
                viewer.TextFont = new Font(FontFamily.GenericSerif, 12.5f, FontStyle.Bold);
                RichTextBox shown = Display.TextControl.Controls.OfType<RichTextBox>().Single();
                // The 12.5-point bold font is expected to show as 12 points, still bold.
                Assert.Equal(new object[] { 12f, true }, new object[] { shown.Font.SizeInPoints, shown.Font.Bold });
                Assert.Equal(new[] { "Copy", "Select all" }, shown.ContextMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text));
                Click("Nagivate.NextPage");
            });
            // With the second page's file missing, the viewer keeps the first file and its text.
            Assert.Equal(new[] { text, "Invoice 4711" }, program.OnUI(() => new[] { viewer.CurrentTextFile, TextViewer.PageText }));
            program.OnUI(() => Click("Navigate.LastPage"));
            // An empty file is loaded, not treated as missing: the current file switches to it and
            // the text becomes empty.
            Assert.Equal(new[] { empty, "" }, program.OnUI(() => new[] { viewer.CurrentTextFile, TextViewer.PageText }));
        }

        /// <summary>
        /// The smallest zone item the viewer can bind; ShowZones is fixed at true, and the minimum
        /// is set by the test.
        /// </summary>
        private class ZoneItem : IZoneItem
        {
            private readonly Zones zones = new Zones();
            public Zones Zones { get { return zones; } }
            public bool ShowZones { get { return true; } }
            public int MinimumZones { get; set; }
        }
    }
}
