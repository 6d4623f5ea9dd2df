// Stand-in for the scanner: its TWAIN data source (the device's driver, reached through the TWAIN
// source manager). The paper in its feeder is the page images of the folder that the environment
// variable SCANNER_PAGES names (files .tif, .tiff, .png, .jpg, .jpeg, .bmp, .gif, in name order,
// one sheet each). Enabling the source loads that paper; each transfer writes the next sheet to the
// file the caller names, in the format its extension gives; when the feeder is empty the transfers
// end. With duplex on, each sheet gives its front and then its back, which, as these originals are
// printed on one side, comes out blank.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Obnevio.Project.Scanning.TwainApi
{
    /// <summary>A source or transfer failure, as the source reports it.</summary>
    public class TwainException : Exception
    {
        public TwainException(string message) : base(message) { }
    }

    public sealed class TwainSource : IDisposable
    {
        public const string PagesVariable = "SCANNER_PAGES";
        private const string SourceName = "Folder Scanner";
        private static readonly string[] Extensions = { ".tif", ".tiff", ".png", ".jpg", ".jpeg", ".bmp", ".gif" };

        private readonly string folder;
        private readonly Queue<string> feeder = new Queue<string>();
        private Size backSide = Size.Empty;

        private TwainSource(string folder)
        {
            this.folder = folder;
        }

        /// <summary>The sources on this machine: the folder scanner when its folder is set.</summary>
        public static string[] GetSources()
        {
            return string.IsNullOrEmpty(Environment.GetEnvironmentVariable(PagesVariable)) ? new string[0] : new[] { SourceName };
        }

        /// <summary>Opens the source of the name (null: the default source).</summary>
        public static TwainSource Open(string name)
        {
            string folder = Environment.GetEnvironmentVariable(PagesVariable);
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder) || (name != null && !GetSources().Contains(name)))
                throw new TwainException("No scanner source is available: set " + PagesVariable + " to a folder of page images.");
            return new TwainSource(folder);
        }

        public string Name
        {
            get { return SourceName; }
        }

        public bool DuplexEnabled { get; set; }

        /// <summary>Whether sheets are left in the feeder.</summary>
        public bool FeederLoaded
        {
            get { return this.feeder.Count > 0 || this.backSide != Size.Empty; }
        }

        /// <summary>The source's own setup dialog.</summary>
        public bool ShowSetup(IWin32Window owner)
        {
            using (Form form = new Form { Text = Name, FormBorderStyle = FormBorderStyle.FixedDialog, ClientSize = new Size(360, 110), StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false })
            {
                CheckBox duplex = new CheckBox { Text = "Duplex (both sides)", Checked = DuplexEnabled, Location = new Point(10, 40), AutoSize = true };
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(190, 75) };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(275, 75) };
                form.Controls.AddRange(new Control[] { new Label { Text = "Paper: " + this.folder, Location = new Point(10, 12), AutoSize = true }, duplex, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                if (form.ShowDialog(owner) != DialogResult.OK)
                    return false;
                DuplexEnabled = duplex.Checked;
                return true;
            }
        }

        /// <summary>Loads the feeder with the folder's sheets; an empty folder is a feeder without paper.</summary>
        public void Enable()
        {
            this.feeder.Clear();
            this.backSide = Size.Empty;
            foreach (string file in Directory.GetFiles(this.folder).Where(f => Extensions.Contains(Path.GetExtension(f).ToLowerInvariant())).OrderBy(f => f, StringComparer.Ordinal))
                this.feeder.Enqueue(file);
            if (this.feeder.Count == 0)
                throw new TwainException("No paper in the feeder.");
        }

        /// <summary>Scans the next side into the file; false when the feeder is empty.</summary>
        public bool Transfer(string file)
        {
            Bitmap side;
            if (this.backSide != Size.Empty)
            {
                side = new Bitmap(this.backSide.Width, this.backSide.Height);
                using (Graphics graphics = Graphics.FromImage(side))
                    graphics.Clear(Color.White);
                this.backSide = Size.Empty;
            }
            else if (this.feeder.Count > 0)
            {
                using (Image original = Image.FromStream(new MemoryStream(File.ReadAllBytes(this.feeder.Dequeue()))))
                {
                    side = new Bitmap(original);
                    if (original.HorizontalResolution > 0 && original.VerticalResolution > 0)
                        side.SetResolution(original.HorizontalResolution, original.VerticalResolution);
                }
                if (DuplexEnabled)
                    this.backSide = side.Size;
            }
            else
                return false;
            using (side)
                side.Save(file, Format(file));
            return true;
        }

        private static ImageFormat Format(string file)
        {
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".jpg":
                case ".jpeg": return ImageFormat.Jpeg;
                case ".png": return ImageFormat.Png;
                case ".bmp": return ImageFormat.Bmp;
                default: return ImageFormat.Tiff;
            }
        }

        public void Dispose()
        {
            this.feeder.Clear();
        }
    }
}
