using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Obnevio.BatchProcessor;
using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.BatchProcessor.Options;
using Obnevio.Project;
using Obnevio.UI;
using Xunit;

namespace Tests.UI
{
    /// <summary>What the user does in the program's main window (run it with Tests.Display.RunningProgram).</summary>
    internal static class MainWindow
    {
        /// <summary>
        /// Calls open, which shows a modal dialog of type T, and hands the dialog to use once it
        /// is shown; closes it after use unless use did. Returns the dialog.
        /// </summary>
        public static T Dialog<T>(Action open, Action<T> use = null) where T : Form
        {
            T found = null;
            Exception error = null;
            // A short interval, so that a dialog shown only while the program works (a progress
            // dialog, while the program lets messages run) is seen too.
            var timer = new System.Windows.Forms.Timer { Interval = 10 };
            timer.Tick += (sender, e) =>
            {
                found = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (found == null)
                    return;
                timer.Stop();
                try
                {
                    use?.Invoke(found);
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                if (found.Visible)
                    found.Close();
            };
            timer.Start();
            open();
            timer.Stop();
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
            Assert.True(found != null, typeof(T).Name + " did not open");
            return found;
        }

        /// <summary>Clicks the command as its menu item does.</summary>
        public static void Click(string id)
        {
            Command command = BaseProject.CommandManager[id];
            command.RefreshState(BPManager.Instance.MainForm);
            Assert.True(command.Enabled, id + " is disabled");
            command.Click(BPManager.Instance.MainForm);
        }

        /// <summary>The controls in the control, its own and theirs.</summary>
        public static IEnumerable<Control> All(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (Control inner in All(child))
                    yield return inner;
            }
        }

        /// <summary>
        /// Ticks Use Other Calendar in the options page's International dialog and presses OK in
        /// both, twice: the second time the dialog shows the choice applied the first time. The
        /// setting is put back after.
        /// </summary>
        public static void ChooseTheOtherCalendarTwice()
        {
            try
            {
                foreach (bool first in new[] { true, false })
                    Dialog<OptionsDialog>(() => Click("File.Options"), dialog =>
                    {
                        Dialog<InternationalSettings>(() => ((Button)All(dialog).Single(c => c.Name == "uxInternational")).PerformClick(), international =>
                        {
                            Assert.Equal(!first, international.CalendarConvertFields);
                            international.CalendarConvertFields = true;
                            All(international).OfType<Button>().Single(b => b.DialogResult == DialogResult.OK).PerformClick();
                        });
                        All(dialog).OfType<Button>().Single(b => b.DialogResult == DialogResult.OK).PerformClick();
                    });
                Assert.True(ScanSession.CurrentSettings.UseOtherCalendar);
            }
            finally
            {
                ScanSession.CurrentSettings.UseOtherCalendar = false;
            }
        }
    }
}
