/*
 * Borderless, taskbar-hidden splash form showing a logo, a status message and an animated row of
 * dots over a background picture copied from the screen area beneath the form each time it moves.
 * A timer started on load drives HandleTick, and Dispose frees the last captured background
 * bitmap.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Obnevio.BatchProcessor.UI
{
    public class ScanningSplashScreen : Form
    {
        private IContainer components;
        private PictureBox uxLogo;
        private Label label1;
        private Panel panel1;
        private Label uxDotDotDot;
        private Timer uxDotDotDotTimer;
        private PictureBox uxBgPicture;
        private Label uxStatusText;

        public ScanningSplashScreen()
        {
            InitializeComponent();
            this.uxLogo.Image = Resources.LfLogo;
        }

        /// <summary>
        /// Called when the form is loaded.
        /// </summary>
        /// <param name="e">
        /// Event data associated with this event.
        /// </param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The timer starts only once the form has loaded, so the dots begin animating when the
            // form is shown.
            this.uxDotDotDotTimer.Enabled = true;
        }

        /// <summary>
        /// Called when the user moves the form through the user-interface.
        /// </summary>
        /// <param name="e">
        /// Event data associated with this event.
        /// </param>
        protected override void OnMove(EventArgs e)
        {
            SetImage();
            base.OnMove(e);
        }

        /// <summary>
        /// The status message displayed on the splash screen.
        /// </summary>
        public string StatusMessage
        {
            set
            {
                // A value set from a non-UI thread is dropped rather than marshaled, so callers on
                // other threads must invoke onto the UI thread first.
                if (!this.InvokeRequired)
                    this.uxStatusText.Text = value;
            }
            get
            {

                return this.uxStatusText.Text;
            }
        }

        public void SetImage()
        {
            // A new bitmap the size of the form receives the screen pixels at the form's location.
            Bitmap b = new Bitmap(this.Width, this.Height);
           
            using (Graphics g = Graphics.FromImage(b))
            {
                Point p = this.Location;
                
                try
                {
                    // If the screen copy throws, the bitmap is filled with the window background
                    // color instead.
                    g.CopyFromScreen(p, Point.Empty, this.uxBgPicture.Size);
                }
                catch (System.Exception)
                {
                    g.FillRectangle(SystemBrushes.Window, 0, 0, b.Width, b.Height);
                }
            }
            
            // Because this method keeps setting the image. 
            // We need to dispose every previous image.
            Image img = uxBgPicture.Image;
            // SetImage runs on every move, so the previous bitmap is disposed before it is
            // replaced.
            if (img != null)
                img.Dispose();

            this.uxBgPicture.Image = b;
            this.uxBgPicture.Invalidate();
        }

        public void HandleTick(object sender, EventArgs e)
        {
            this.uxDotDotDot.Text = this.uxDotDotDot.Text + Resources.SplashScreenDot;
            // Once the dots text grows past 20 characters it is cleared, so the animation loops.
            if (uxDotDotDot.Text.Length > 20)
            {
                uxDotDotDot.Text = String.Empty;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            
            // The last background bitmap is released even when disposing is false.
            if (uxBgPicture.Image != null)
                uxBgPicture.Image.Dispose();
            uxBgPicture.Image = null;

            

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScanningSplashScreen));
            this.uxLogo = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.uxStatusText = new System.Windows.Forms.Label();
            this.uxDotDotDot = new System.Windows.Forms.Label();
            this.uxDotDotDotTimer = new System.Windows.Forms.Timer(this.components);
            this.uxBgPicture = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.uxLogo)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxBgPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // uxLogo
            // 
            resources.ApplyResources(this.uxLogo, "uxLogo");
            this.uxLogo.Name = "uxLogo";
            this.uxLogo.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.label1.Name = "label1";
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.uxStatusText);
            this.panel1.Controls.Add(this.uxDotDotDot);
            this.panel1.Controls.Add(this.label1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // uxStatusText
            // 
            resources.ApplyResources(this.uxStatusText, "uxStatusText");
            this.uxStatusText.ForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.uxStatusText.Name = "uxStatusText";
            // 
            // uxDotDotDot
            // 
            resources.ApplyResources(this.uxDotDotDot, "uxDotDotDot");
            this.uxDotDotDot.ForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.uxDotDotDot.Name = "uxDotDotDot";
            // 
            // uxDotDotDotTimer
            // 
            this.uxDotDotDotTimer.Tick += new System.EventHandler(this.HandleTick);
            // 
            // uxBgPicture
            // 
            resources.ApplyResources(this.uxBgPicture, "uxBgPicture");
            this.uxBgPicture.Name = "uxBgPicture";
            this.uxBgPicture.TabStop = false;
            // 
            // ScanningSplashScreen
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.uxLogo);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.uxBgPicture);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ScanningSplashScreen";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.uxLogo)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxBgPicture)).EndInit();
            this.ResumeLayout(false);

        }
    }

}
