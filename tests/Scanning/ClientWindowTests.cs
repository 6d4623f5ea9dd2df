using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Obnevio.BatchProcessor.Scanning;
using Obnevio.UI;
using Tests.Repository;
using Xunit;

namespace Tests.Scanning
{
    [Collection("Main window")]
    public class ClientWindowTests
    {
        /// <summary>
        /// Main shows the window that later instances find by its caption; it is meant hidden,
        /// and it keeps its handle (the caption) while hidden.
        /// </summary>
        [Fact]
        public void ClientWindow_IsHiddenOnceShown_AndKeepsItsHandle()
        {
            bool visible = true, handle = false;
            var thread = new Thread(() =>
            {
                using (var window = new ZalriRaClientWindow())
                {
                    window.Show();
                    Application.DoEvents();
                    visible = window.Visible;
                    handle = window.IsHandleCreated;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(30000));
            Assert.False(visible);
            Assert.True(handle);
        }

        /// <summary>
        /// ZalriRa.exe -shutdown finds the running program's window by its caption (user32's
        /// stand-in on the X display) and closes it: both processes end with exit code 0.
        /// </summary>
        [Fact]
        public void Shutdown_ClosesTheRunningProgram()
        {
            TestRepository.Connect();
            string exe = typeof(ZalriRaClientWindow).Assembly.Location;
            Func<string, Process> start = args => Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + args) { UseShellExecute = false, WorkingDirectory = Path.GetDirectoryName(exe) });
            using (Process running = start("-login -s docs -r Records -u scanner -pw secret -c"))
            {
                try
                {
                    // The main window (titled as 015's MainFormTitleText) is open.
                    for (int i = 0; i < 450 && WinAPI.FindWindowByCaption(0, "A3 Scan") == IntPtr.Zero && !running.HasExited; i++)
                        Thread.Sleep(200);
                    Assert.NotEqual(IntPtr.Zero, WinAPI.FindWindowByCaption(0, "A3 Scan"));
                    using (Process shutdown = start("-shutdown"))
                    {
                        Assert.True(shutdown.WaitForExit(60000), "-shutdown did not end");
                        Assert.Equal(0, shutdown.ExitCode);
                    }
                    Assert.True(running.WaitForExit(60000), "the running program did not end");
                    Assert.Equal(0, running.ExitCode);
                }
                finally
                {
                    if (!running.HasExited)
                        running.Kill();
                }
            }
        }
    }
}
