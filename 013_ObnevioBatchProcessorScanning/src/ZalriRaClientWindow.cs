using Obnevio.BatchProcessor.Scanning.Properties;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Obnevio;
using Obnevio.BatchProcessor;
using Obnevio.UI;

namespace Obnevio.BatchProcessor.Scanning
{
    /// <summary>
    /// A window that we can send a window message to to activate the hidden "client" window from 
    /// another application instance.
    /// </summary>

    public class ZalriRaClientWindow : Form
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Set at construction, so activation requests in the first 5 seconds after start are
        /// ignored too. A request 3 seconds after start does nothing, and one 6 seconds after
        /// raises the main form.
        /// </summary>
        DateTime lastActivate = DateTime.Now;
        TimeSpan cooldownTime = TimeSpan.FromSeconds(5);

        public ZalriRaClientWindow()
        {
            InitializeComponent();

            this.Visible = false;
        }

        /// <summary>
        /// WM_ACTIVATE, whether another instance or Windows sends it, becomes WM_NULL before base
        /// handling, so this hidden form never activates itself. The main form is raised instead,
        /// at most once per cooldown.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WinAPI.WM_ACTIVATE)
            {
                // Just use a NOP
                m.Msg = WinAPI.WM_NULL;
                m.Result = new IntPtr(0);
                Visible = false;
                if (BPManager.IsApplicationCreated
                    && BPManager.Instance.MainForm != null 
                    && DateTime.Now - lastActivate > cooldownTime)
                {
                    BPManager.Instance.MainForm.Activate();
                    lastActivate = DateTime.Now;
                }
            }
            base.WndProc(ref m);
        }

        private void ZalriRaClientWindow_Load(object sender, EventArgs e)
        {
            this.Visible = false;
        }

        private void ZalriRaClientWindow_Activated(object sender, EventArgs e)
        {
            this.Visible = false;
            if (BPManager.Instance.MainForm != null)
            {
                BPManager.Instance.MainForm.Activate();
            }
        }

        private void ZalriRaClientWindow_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Closing this window, as WM_CLOSE from CloseOtherWindow does, closes the main form first.
        /// If that form stays undisposed, this window stays open too and the process keeps running.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (BPManager.Instance.MainForm != null)
            {
                RtlMessageBox.SuppressValidationErrors = true;
                BPManager.Instance.MainForm.Close();

                if (!BPManager.Instance.MainForm.IsDisposed)
                {
                    e.Cancel = true;
                }
            }

            base.OnClosing(e);
        }

        /// <summary>
        /// Determines if there is another instance of ZalriRa running.
        /// </summary>
        /// <param name="activateOther">If true and another instance is essentially
        /// the same as this one, it will be activated.
        /// </param>
        /// <returns>True if another instance is already running, false otherwise.
        /// </returns>
        internal bool TestForOtherWindow(bool activateOther)
        {
            // Matches on the fixed caption set in InitializeComponent, which both processes must
            // share. Main calls this before showing its own form. SendMessage waits until the
            // other instance has handled the message.
            IntPtr otherWindow = WinAPI.FindWindowByCaption(0, this.Text);

            if (otherWindow != IntPtr.Zero && activateOther)
            {
                WinAPI.SendMessage(otherWindow, WinAPI.WM_ACTIVATE, IntPtr.Zero, IntPtr.Zero);
            }
            return otherWindow != IntPtr.Zero;
        }

        internal void CloseOtherWindow()
        {
            // SendMessage blocks until the other instance has run its OnClosing, including closing
            // its main form.
            IntPtr otherWindow = WinAPI.FindWindowByCaption(0, this.Text);
            if (otherWindow != IntPtr.Zero)
            {
                WinAPI.SendMessage(otherWindow, WinAPI.WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ZalriRaClientWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(280, 0);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ZalriRaClientWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "{4A8B60CE-F364-4f4f-8159-4D408A714215}";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.Load += new System.EventHandler(this.ZalriRaClientWindow_Load);
            // Hiding in Load does not hold (Show makes the form visible after Load), and where no
            // activation follows the show (X without a window manager) it would stay on screen.
            this.Shown += new System.EventHandler(this.ZalriRaClientWindow_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ZalriRaClientWindow_Paint);
            this.Activated += new EventHandler(ZalriRaClientWindow_Activated);
            this.ResumeLayout(false);

        }
    }

}
