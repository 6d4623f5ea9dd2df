/*
 * Drives the Basic mode's main window, started with -b, through MainWindow.Dialog and
 * MainWindow.Click on the UI thread, then checks what each dialog left in the current document
 * class. The options dialog is walked page by page. The OCR settings turn OCR on with a language.
 * The enhancements dialog enables two processes and marks one as run only for OCR. The toolbar
 * test instead sets the document name and waits until the toolbar shows it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.BatchProcessor.Processes.Proxies;
using Obnevio.BatchProcessor.Scanning;
using Obnevio.BatchProcessor.Scanning.Basic;
using Obnevio.BatchProcessor.UI;
using Obnevio.Collections;
using Obnevio.Project;
using Obnevio.UI;
using Tests.Display;
using Tests.Scanning;
using Xunit;

namespace Tests.UI
{
    /// <summary>The Basic mode's dialogs: its options pages, the OCR settings (Tools.OCR) and the enhancements (Tools.Enhancements); its toolbar's boxes.</summary>
    [Collection("Main window")]
    public class BasicDialogTests
    {
        [Fact]
        public void BasicOptions_OcrSettings_AndEnhancementsForOcrOnly()
        {
            using (var program = RunningProgram.Start("-b"))
            program.OnUI(() =>
            {
                var pages = new List<string>();
                MainWindow.Dialog<OptionsDialog>(() => MainWindow.Click("File.Options"), dialog =>
                {
                    ListBox list = MainWindow.All(dialog).OfType<ListBox>().Single();
                    // The page name is added in the loop's step, after each selection, so each
                    // item adds exactly one name; a list with no items leaves pages empty.
                    for (int i = 0; i < list.Items.Count; i++, pages.Add(MainWindow.All(dialog).OfType<OptionsPageBase>().Single().GetType().Name))
                        list.SelectedIndex = i;
                });
                // Basic mode shows these two pages, in this order, where the program started
                // without -b shows six.
                Assert.Equal(new[] { "BasicOptions", "ScannedDocumentOptions" }, pages);

                string language = null;
                MainWindow.Dialog<OcrSettingsDialog>(() => MainWindow.Click("Tools.OCR"), dialog =>
                {
                    dialog.ShouldOcr = true;
                    var languages = (ComboBox)MainWindow.All(dialog).Single(c => c.Name == "uxLanguageCombo");
                    // The last language in the list is chosen and its shown text is kept, so the
                    // OCR process's language can be compared with it after OK.
                    languages.SelectedIndex = languages.Items.Count - 1;
                    language = ((Display<string>)languages.SelectedItem).DisplayValue;
                    MainWindow.All(dialog).OfType<Button>().First(b => b.DialogResult == DialogResult.OK).PerformClick();
                });
                // Single fails unless exactly one of the class's image processes is an OCR
                // process.
                var ocr = (OCRProcessProxy)ScanSession.CurrentDocumentClass.ImageProcesses.Cast<ProcessProxy>().Single(p => p.IsOcrProcess);
                Assert.True(ocr.Enabled);
                Assert.Equal(language, ocr.CurrentLanguage);

                // The enhancements run only for OCR are chosen among those that run.
                MainWindow.Dialog<EnhancementsDialog>(() => MainWindow.Click("Tools.Enhancements"), enhancements =>
                {
                    enhancements.EnableProcess(Enhancements.Invert, true);
                    enhancements.EnableProcess(Enhancements.Despeckle, true, 3);
                    MainWindow.Dialog<ForOcrOnly>(() => MainWindow.All(enhancements).OfType<Button>().Single(b => b.Text == "For OCR Only").PerformClick(), ocrOnly =>
                    {
                        // Only the two enhancements enabled above are offered, sorted by name so
                        // the check does not depend on their list order.
                        Assert.Equal(new object[] { Enhancements.Despeckle, Enhancements.Invert }, ocrOnly.Items.OrderBy(e => e.ToString()));
                        // Checking just Invert makes it the temporary, OCR-only process while
                        // Despeckle stays a permanent one, as the asserts after the dialog show.
                        ocrOnly.CheckedItems = new object[] { Enhancements.Invert };
                        MainWindow.All(ocrOnly).OfType<Button>().Single(b => b.DialogResult == DialogResult.OK).PerformClick();
                    });
                    MainWindow.All(enhancements).OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                });
                ProcessList processes = ScanSession.CurrentDocumentClass.ImageProcesses;
                Assert.True(processes["Invert"].IsTemporary);
                Assert.False(processes["Despeckle"].IsTemporary);
            });
        }

        /// <summary>The General page's International dialog: the other calendar chosen is applied and shown again.</summary>
        [Fact]
        public void BasicOptions_International_OtherCalendar_IsAppliedAndShownAgain()
        {
            using (var program = RunningProgram.Start("-b"))
            program.OnUI(MainWindow.ChooseTheOtherCalendarTwice);
        }

        /// <summary>The toolbar's document name and folder boxes show the document class's, as they change.</summary>
        [Fact]
        public void Toolbar_ShowsTheDocumentClasssNameAndFolder()
        {
            using (var program = RunningProgram.Start("-b"))
            {
                program.OnUI(() => ScanSession.CurrentDocumentClass.DocumentProperties.DocumentName = "Invoices");
                // The check is repeated through WaitFor until the toolbar's text boxes hold
                // exactly the new name and then a folder of "\", in that order.
                program.WaitFor(() => BaseProject.ToolbarSystem.GetFrameToolbar("LfFolderBrowserToolbar").ToolStrip.Items.OfType<ToolStripTextBox>()
                    .Select(box => box.Text).SequenceEqual(new[] { "Invoices", "\\" }));
            }
        }
    }
}
