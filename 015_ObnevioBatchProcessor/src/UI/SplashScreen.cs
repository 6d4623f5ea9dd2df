/*
 * Borderless, taskbar-hidden splash form with a fixed 421 by 221 client area filled by one picture
 * box, which shows Resources.SplashScreenImage once InitializeComponent has created the controls.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Obnevio.BatchProcessor.UI
{
    public class SplashScreen : Form
    {
        private IContainer components;
        private PictureBox imageSplashScreen;

        public SplashScreen()
        {
            InitializeComponent();
            this.imageSplashScreen.Image = Resources.SplashScreenImage;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.imageSplashScreen = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.imageSplashScreen)).BeginInit();
            this.SuspendLayout();
            // 
            // imageSplashScreen
            // 
            this.imageSplashScreen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imageSplashScreen.Location = new System.Drawing.Point(0, 0);
            this.imageSplashScreen.Name = "imageSplashScreen";
            this.imageSplashScreen.Size = new System.Drawing.Size(421, 221);
            this.imageSplashScreen.TabIndex = 0;
            this.imageSplashScreen.TabStop = false;
            // 
            // SplashScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(421, 221);
            this.Controls.Add(this.imageSplashScreen);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SplashScreen";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "SplashScreen";
            ((System.ComponentModel.ISupportInitialize)(this.imageSplashScreen)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
