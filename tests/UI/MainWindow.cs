using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Obnevio.BatchProcessor;
using Obnevio.BatchProcessor.Scanning;
using Obnevio.Project;
using Tests.Scanning;
using Xunit;

namespace Tests.UI
{
    /// <summary>The program's main window on the test repository, run as StartTests runs it.</summary>
    internal static class MainWindow
    {
        private static readonly string[] Login = { "ZalriRa.exe", "-login", "-s", "docs", "-r", "Records", "-u", "scanner", "-pw", "secret" };

        /// <summary>
        /// Starts the program with the login and the arguments (Standard mode when none are
        /// given), calls shown on its UI thread once the window is visible, then closes the
        /// window, which saves the settings.
        /// </summary>
        public static void Run(Action<Form> shown, params string[] args)
        {
            Exception error = null;
            var thread = new Thread(() =>
            {
                try
                {
                    ScanningApplication app = StartTests.CreateApplication(StartTests.Parse(Login.Concat(args.Length == 0 ? new[] { "-c" } : args).ToArray()));
                    var timer = new System.Windows.Forms.Timer { Interval = 200 };
                    timer.Tick += (sender, e) =>
                    {
                        Form form = BPManager.Instance.MainForm;
                        if (form == null || !form.Visible)
                            return;
                        timer.Stop();
                        try
                        {
                            shown(form);
                        }
                        catch (Exception ex)
                        {
                            error = ex;
                        }
                        form.Close();
                    };
                    timer.Start();
                    app.Run();
                }
                catch (Exception ex)
                {
                    error = error ?? ex;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(90000), "the main window did not close");
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>
        /// Calls open, which shows a modal dialog of type T, and hands the dialog to use once it
        /// is shown; closes it after use unless use did. Returns the dialog.
        /// </summary>
        public static T Dialog<T>(Action open, Action<T> use = null) where T : Form
        {
            T found = null;
            Exception error = null;
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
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
    }
}
