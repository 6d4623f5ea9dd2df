using System.Threading;
using System.Windows.Forms;
using Obnevio.BatchProcessor.Scanning;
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
    }
}
