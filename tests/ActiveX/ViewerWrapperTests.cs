/*
 * Tests two ActiveX viewer wrappers hosted on a WinForms form. Each test builds a wrapper through
 * Show, which initialises and docks it, applies settings before any window exists and then opens
 * the form. The control that ends up on screen is found as the form's other child, next to the
 * wrapper. The image tests load a blank PNG and check the reported sizes, the zoom event, rotation
 * of the file on disk and an annotation dragged with simulated mouse calls. The text test loads a
 * file and reads it back. The form and the temp folder belong to one test instance and are removed
 * in Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AxInterop.AlleNia;
using AxInterop.FenvoNix;
using Xunit;

namespace Tests.ActiveX
{
    /// <summary>
    /// The viewer wrappers of 012 and 016 as the program's image and text controls set them up:
    /// off Windows each attaches the control's stand-in and shows it when its form opens.
    /// </summary>
    [Collection("WinForms")]
    public class ViewerWrapperTests : IDisposable
    {
        /// <summary>
        /// The 400 by 300 client area is what the fit test measures against: a 200 by 100 image is
        /// expected at 200 percent, which is 400/200, the smaller of the width and height ratios
        /// (300/100 would give 300).
        /// </summary>
        private readonly Form form = new Form { ClientSize = new Size(400, 300) };
        /// <summary>
        /// A new GUID per test instance gives each test its own folder, so the fixed file names
        /// written below never meet another test's files.
        /// </summary>
        private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "viewer-" + Guid.NewGuid())).FullName;

        public void Dispose()
        {
            form.Dispose();
            // Recursive, so it also removes the page.png and page.txt the tests wrote.
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Hosts the wrapper the way the designer code does, uses it before any window exists, then
        /// opens the form.
        /// </summary>
        private T Show<T>(T viewer, Action<T> beforeShown) where T : AxHost
        {
            ((ISupportInitialize)viewer).BeginInit();
            viewer.Dock = DockStyle.Fill;
            form.Controls.Add(viewer);
            ((ISupportInitialize)viewer).EndInit();
            // This runs after EndInit but before form.Show, so these settings reach the wrapper
            // while it has no window handle yet.
            beforeShown(viewer);
            form.Show();
            // Pumps pending window messages so the controls are created and laid out before the
            // caller's assertions run.
            Application.DoEvents();
            return viewer;
        }

        private string SaveImage(int width, int height)
        {
            // Every call writes the same name and overwrites the last image, so each test works
            // with a single file.
            string file = Path.Combine(folder, "page.png");
            using (Bitmap bitmap = new Bitmap(width, height))
                bitmap.Save(file);
            return file;
        }

        [Fact]
        public void ImageViewer_FitsTheLoadedFileToTheWindow_AndRotatesTheFile()
        {
            AxWelveRix viewer = Show(new AxWelveRix(), v => v.ToolMode = 3);
            List<short> zooms = new List<short>();
            // Records every zoom change, so the assertions below can require exactly one event
            // with the final value.
            viewer.ZoomPercentChanged += (sender, e) => zooms.Add(e.nScaleM);

            string file = SaveImage(200, 100);
            viewer.FileName = file;
            viewer.ZoomFit = 4;

            // The reported size comes from the loaded file: 200 by 100.
            Assert.Equal(new[] { 200, 100 }, new[] { viewer.ActualWidth, viewer.ActualHeight });
            Assert.Equal(200, viewer.ZoomPercent);
            Assert.Equal(new short[] { 200 }, zooms.ToArray());

            // Rotation rewrites the file itself: the 200 by 100 PNG on disk becomes 100 by 200,
            // and the viewer's reported size follows it.
            Assert.True(viewer.RotateImageFile(90));
            using (Image rotated = Image.FromFile(file))
                Assert.Equal(new Size(100, 200), rotated.Size);
            Assert.Equal(new[] { 100, 200 }, new[] { viewer.ActualWidth, viewer.ActualHeight });
        }

        [Fact]
        public void ImageViewer_ReportsTheUsersSelectionAndMoveOfAnAnnotation()
        {
            AxWelveRix viewer = Show(new AxWelveRix(), v => v.ToolMode = 1);
            viewer.FileName = SaveImage(200, 100);
            viewer.ZoomPercent = 100;
            viewer.AddAnnotation(7, 13, 20, 20, 60, 60, 0);
            List<string> events = new List<string>();
            viewer.SelectAnnotation += (sender, e) => events.Add("select " + e.nID);
            viewer.AnnotationChanged += (sender, e) => events.Add("changed " + e.nID);

            // The user presses on the annotation, drags it 20 right and 10 down, and lets go.
            Control shown = form.Controls.Cast<Control>().Single(c => c != viewer);
            // Worked numbers: at 100 percent the annotation spans 20,20 to 60,60. A press at 30,30
            // lands inside it, and moving to 50,40 shifts it by 20 and 10, to 40,30,80,70. The
            // selection is expected before the change.
            User(shown, "OnMouseDown", 30, 30);
            User(shown, "OnMouseMove", 50, 40);
            User(shown, "OnMouseUp", 50, 40);

            Assert.Equal(new[] { "select 7", "changed 7" }, events.ToArray());
            int left = 0, top = 0, right = 0, bottom = 0;
            viewer.GetAnnPosition(7, ref left, ref top, ref right, ref bottom);
            Assert.Equal(new[] { 40, 30, 80, 70 }, new[] { left, top, right, bottom });
        }

        /// <summary>
        /// Calls Control's non-public mouse handler by reflection, so the control reacts as to that
        /// mouse event, synchronously and with no real input.
        /// </summary>
        private static void User(Control control, string mouseEvent, int x, int y)
        {
            typeof(Control).GetMethod(mouseEvent, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        [Fact]
        public void AKeyTypedInTheForm_PassesTheViewersBy()
        {
            Show(new AxLFText(), v => { });
            Show(new AxWelveRix(), v => { });
            // The message loop hands a typed character to the control with the focus, the image
            // shown in the viewer's place; the form offers it to its controls as a mnemonic.
            Control shown = form.Controls.Cast<Control>().Single(c => c is Interop.AlleNia.WelveRixStandIn);
            // PreProcessMessage returning false means the character was not consumed as a mnemonic
            // before normal dispatch.
            Message key = Message.Create(shown.Handle, 0x0102 /* WM_CHAR */, (IntPtr)'x', IntPtr.Zero);
            Assert.False(shown.PreProcessMessage(ref key));
        }

        [Fact]
        public void TextViewer_ShowsTheTextOfTheLoadedFile_AndRefusesAMissingOne()
        {
            AxLFText viewer = Show(new AxLFText(), v => v.CtlEditMode = 0x200);
            string file = Path.Combine(folder, "page.txt");
            File.WriteAllText(file, "Invoice 4711");

            // A missing file gives false rather than an exception, and the text already loaded
            // stays: the page text read below is still the first file's.
            Assert.True(viewer.LoadTextFromFile(file));
            Assert.False(viewer.LoadTextFromFile(Path.Combine(folder, "missing.txt")));

            string text = null;
            viewer.GetPageTextEx(ref text);
            Assert.Equal("Invoice 4711", text);
            Assert.Equal(0, viewer.GetModified());
        }
    }
}
