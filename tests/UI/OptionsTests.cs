/*
 * Drives the options dialog of the program started without arguments through MainWindow.Dialog and
 * MainWindow.Click, and checks the settings it changes. Persistence is checked by ending the
 * program, starting it again with RunningProgram.Restart and reading the value back. The shortcut
 * test also clears the key in memory before the restart, so the restarted program can only get
 * Ctrl+J from what was saved.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.BatchProcessor.Scanning;
using Obnevio.Project;
using Obnevio.UI;
using Tests.Display;
using Xunit;

namespace Tests.UI
{
    /// <summary>The options dialog (File.Options) and its pages; the settings they change are kept by the repository.</summary>
    [Collection("Main window")]
    public class OptionsTests
    {
        [Fact]
        public void Options_ShowEachPage_AndAChangedOptionIsReadBackAtTheNextStart()
        {
            // Declared outside the run so the list of pages can still be checked after the program
            // has closed.
            var pages = new List<string>();
            using (var program = new RunningProgram())
            program.OnUI(() =>
            {
                MainWindow.Dialog<OptionsDialog>(() => MainWindow.Click("File.Options"), dialog =>
                {
                    ListBox list = MainWindow.All(dialog).OfType<ListBox>().Single();
                    for (int i = 0; i < list.Items.Count; i++)
                    {
                        list.SelectedIndex = i;
                        pages.Add(MainWindow.All(dialog).OfType<OptionsPageBase>().Single().GetType().Name);
                        if (pages[i] == "NavigationOptions")
                        {
                            var fast = (CheckBox)MainWindow.All(dialog).Single(c => c.Name == "uxFastNavigation");
                            // Fast navigation is expected to be off at start, so the true value
                            // read after OK can only come from this click.
                            Assert.False(fast.Checked);
                            fast.Checked = true;
                        }
                    }
                    MainWindow.All(dialog).OfType<Button>().Single(b => b.DialogResult == DialogResult.OK).PerformClick();
                });
                Assert.True(ScanSettings.Current.FastNavigation);
            });
            // Six pages, in this order; Basic mode shows just BasicOptions and
            // ScannedDocumentOptions.
            Assert.Equal(new[] { "ScanningOptions", "Toolbar", "NavigationOptions", "ViewOptions", "Prompts", "ScannedDocumentOptions" }, pages);
            // Closing the window saved the settings in the user's attributes, in the repository's file.
            Assert.Contains("FastNavigation", File.ReadAllText(Path.Combine(Environment.GetEnvironmentVariable("LFSO_SERVERS"), "docs", "Records", "repository.xml")));

            using (RunningProgram.Restart())
                Assert.True(ScanSettings.Current.FastNavigation);
        }

        [Fact]
        public void Options_View_RestoreDefaultFont_ThenCancel_LeavesTheTextFont()
        {
            using (var program = new RunningProgram())
            program.OnUI(() =>
            {
                Font font = ScanSession.CurrentSettings.TextFont = new Font(FontFamily.GenericSerif, 14);
                MainWindow.Dialog<OptionsDialog>(() => MainWindow.Click("File.Options"), dialog =>
                {
                    // Index 3 is ViewOptions in the page order checked in the first test:
                    // ScanningOptions, Toolbar, NavigationOptions, ViewOptions.
                    MainWindow.All(dialog).OfType<ListBox>().Single().SelectedIndex = 3;
                    ((Button)MainWindow.All(dialog).Single(c => c.Name == "restoreDefault")).PerformClick();
                    // Cancel must undo the default font the restore button put on the page, so the
                    // 14-point serif font set above is still the setting.
                    MainWindow.All(dialog).OfType<Button>().Single(b => b.DialogResult == DialogResult.Cancel).PerformClick();
                });
                Assert.Equal(font, ScanSession.CurrentSettings.TextFont);
            });
        }

        [Fact]
        public void Options_International_OtherCalendar_IsAppliedAndShownAgain()
        {
            // The same calendar check as in Basic mode, here in the program started without
            // arguments.
            using (var program = new RunningProgram())
            program.OnUI(MainWindow.ChooseTheOtherCalendarTwice);
        }

        [Fact]
        public void ShortcutKeys_AreReadBackAtTheNextStart()
        {
            // Ctrl+J is set while the first run is open; the restarted program is expected to read
            // it back.
            using (var program = new RunningProgram())
                program.OnUI(() => BaseProject.CommandManager["Help.About"].Key = Keys.Control | Keys.J);
            // As in a new process, which starts with the default keys.
            BaseProject.CommandManager["Help.About"].Key = Keys.None;
            try
            {
                using (RunningProgram.Restart())
                    Assert.Equal(Keys.Control | Keys.J, BaseProject.CommandManager["Help.About"].Key);
            }
            finally
            {
                // Puts back the default key and deletes the saved command file whether or not the
                // check passed, so later runs start with the default keys.
                BaseProject.CommandManager["Help.About"].Key = Keys.None;
                File.Delete(BaseProject.CommandManager.DefaultCommandFile);
            }
        }
    }
}
