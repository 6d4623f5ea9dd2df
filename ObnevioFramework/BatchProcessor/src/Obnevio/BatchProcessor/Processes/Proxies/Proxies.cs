using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using DormeTra.RendaVan;
using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.Collections;
using Obnevio.ComponentModel;
using Obnevio.Project.Scanning.TwainApi;

namespace Obnevio.BatchProcessor.Processes.Proxies
{
    public enum Rotation
    {
        None,
        Auto,
        Left,
        Right,
        UpsideDown
    }

    public enum SkewDetection
    {
        FastestDeskew,
        AccurateDeskew
    }

    public enum LineOrientation
    {
        Horizontal,
        Vertical
    }

    public enum SpeckleSize
    {
        Size2x2,
        Small,
        Medium,
        Large
    }

    public enum RemovalCriteria
    {
        AfterPageN,
        BlankPage
    }

    /// <summary>
    /// Straightens the page: turns it back by the slope of its text lines, found to a half degree
    /// (fastest) or a tenth (accurate).
    /// </summary>
    [DisplayName("Deskew")]
    public class DeskewPagedProcessProxy : ProcessProxy
    {
        public SkewDetection DeskewType { get; set; }

        internal override Bitmap Process(Bitmap image, ProcessedPage page)
        {
            double angle = ProcessedPage.SkewAngle(image, DeskewType == SkewDetection.AccurateDeskew ? 0.1 : 0.5);
            return angle == 0 ? image : ProcessedPage.Rotate(image, -angle);
        }
    }

    /// <summary>
    /// Removes specks: groups of ink no larger than the size (in pixels) the setting's data gives.
    /// </summary>
    [DisplayName("Despeckle")]
    public class DespecklePagedProcessProxy : ProcessProxy
    {
        public EnumWithData<SpeckleSize, int> SpeckleSize { get; set; }

        internal override Bitmap Process(Bitmap image, ProcessedPage page)
        {
            int[] pixels = ProcessedPage.Pixels(image);
            ProcessedPage.Despeckle(pixels, image.Width, SpeckleSize == null ? 2 : SpeckleSize.EnumData);
            ProcessedPage.SetPixels(image, pixels);
            return image;
        }
    }

    [DisplayName("Line Removal")]
    public class LineRemovalPagedProcessProxy : ProcessProxy
    {
        public LineOrientation LineOrientation { get; set; }

        internal override Bitmap Process(Bitmap image, ProcessedPage page)
        {
            int[] pixels = ProcessedPage.Pixels(image);
            ProcessedPage.RemoveLines(pixels, image.Width, LineOrientation == LineOrientation.Horizontal);
            ProcessedPage.SetPixels(image, pixels);
            return image;
        }
    }

    [DisplayName("Invert")]
    public class InvertPagedProcessProxy : ProcessProxy
    {
        internal override Bitmap Process(Bitmap image, ProcessedPage page)
        {
            int[] pixels = ProcessedPage.Pixels(image);
            for (int i = 0; i < pixels.Length; i++)
                pixels[i] ^= 0xFFFFFF;
            ProcessedPage.SetPixels(image, pixels);
            return image;
        }
    }

    /// <summary>
    /// Turns the page a quarter right, half or a quarter left. Auto turns a page that lies on its
    /// side (its ink varies more from column to column than from row to row, as text lines run
    /// down it) a quarter right.
    /// </summary>
    [DisplayName("Rotate")]
    public class RotateProcessProxy : ProcessProxy
    {
        public Rotation Rotation { get; set; }

        internal override Bitmap Process(Bitmap image, ProcessedPage page)
        {
            Rotation rotation = Rotation == Rotation.Auto && LiesOnItsSide(image) ? Rotation.Right : Rotation;
            if (rotation == Rotation.Right)
                image.RotateFlip(RotateFlipType.Rotate90FlipNone);
            else if (rotation == Rotation.UpsideDown)
                image.RotateFlip(RotateFlipType.Rotate180FlipNone);
            else if (rotation == Rotation.Left)
                image.RotateFlip(RotateFlipType.Rotate270FlipNone);
            return image;
        }

        private static bool LiesOnItsSide(Bitmap image)
        {
            int[] pixels = ProcessedPage.Pixels(image);
            double[] rows = new double[image.Height], columns = new double[image.Width];
            for (int i = 0; i < pixels.Length; i++)
            {
                if (ProcessedPage.IsInk(pixels[i]))
                {
                    rows[i / image.Width]++;
                    columns[i % image.Width]++;
                }
            }
            return Variance(columns) > Variance(rows);
        }

        private static double Variance(double[] counts)
        {
            double mean = 0, sum = 0;
            foreach (double count in counts)
                mean += count / counts.Length;
            foreach (double count in counts)
                sum += (count - mean) * (count - mean);
            return sum / counts.Length;
        }
    }

    [DisplayName("Rotate Pages")]
    public class RotatePagedProcessProxy : RotateProcessProxy
    {
    }

    /// <summary>
    /// Removes blank pages: pages with fewer ink pixels than the criteria's second number. With
    /// AfterPageN only the pages after the first number's page are removed.
    /// </summary>
    [DisplayName("Page Removal")]
    public class PageRemovalProcessProxy : ProcessProxy
    {
        public EnumWithData<RemovalCriteria, Pair<int, int>> PageRemovalCriteria { get; set; }

        internal override Bitmap Process(Bitmap image, ProcessedPage page)
        {
            if (PageRemovalCriteria == null)
                return image;
            Pair<int, int> limits = PageRemovalCriteria.EnumData;
            if (PageRemovalCriteria.EnumValue == RemovalCriteria.BlankPage || page.PageNumber > limits.First)
                page.Removed = ProcessedPage.CountInk(ProcessedPage.Pixels(image)) < limits.Second;
            return image;
        }
    }

    /// <summary>
    /// A process that reads the page's text.
    /// </summary>
    public abstract class OCRProcessProxy : ProcessProxy
    {
        public override bool IsOcrProcess
        {
            get { return true; }
        }

        /// <summary>
        /// The languages the OCR reads: name to display text.
        /// </summary>
        [Browsable(false)]
        public virtual IDictionary<string, string> SupportedLanguages
        {
            get { return new Dictionary<string, string> { { "English", "English" } }; }
        }

        public string CurrentLanguage { get; set; }
        public bool Decolumnize { get; set; }
        public OcrOptimization OcrOptimization { get; set; }

        [Browsable(false)]
        public virtual bool SupportsDecolumnize
        {
            get { return true; }
        }

        [Browsable(false)]
        public virtual bool SupportsOptimization
        {
            get { return true; }
        }
    }

    [DisplayName("OCR")]
    public class OmniOcrPagedProcessProxy : OCRProcessProxy
    {
        public OmniOcrPagedProcessProxy()
        {
            CurrentLanguage = "English";
            OcrOptimization = OcrOptimization.Balance;
        }

        public bool AutoRotate { get; set; }

        /// <summary>
        /// Reads the page with the OCR engine and keeps its text beside the image.
        /// </summary>
        internal override Bitmap Process(Bitmap image, ProcessedPage page)
        {
            string file = Path.ChangeExtension(page.ImageFile, ".ocr.tif");
            image.Save(file, ImageFormat.Tiff);
            try
            {
                using (Engine engine = new Engine())
                {
                    engine.Init();
                    Documents documents;
                    engine.GetDocuments(out documents);
                    DormeTra.RendaVan.Document document;
                    documents.Add(out document);
                    DormeTra.RendaVan.Page first;
                    document.LoadImage(file, -1, -1, out first);
                    first.Recognize();
                    string textFile = Path.ChangeExtension(page.ImageFile, ".txt");
                    first.ConvertResults(textFile);
                    page.TextFile = textFile;
                }
            }
            finally
            {
                File.Delete(file);
            }
            return image;
        }
    }

    /// <summary>
    /// The scanner's device, reached through WIA. No device is reachable on this machine, so it
    /// acquires no pages.
    /// </summary>
    [DisplayName("WIA")]
    public class WIAProxy : EngineProxy
    {
        public override string AcquirePage()
        {
            return null;
        }
    }

    /// <summary>
    /// The scanner's device, reached through its TWAIN source. The first acquisition enables the
    /// source, which loads its feeder; each one then transfers the next page, until the feeder is
    /// empty. Paper left in the feeder when a scan stops is scanned by the next.
    /// </summary>
    [DisplayName("TWAIN")]
    public class TWAINProxy : EngineProxy
    {
        private TwainSource source;
        private bool enabled;

        private TwainSource Source
        {
            get { return this.source ?? (this.source = TwainSource.Open(null)); }
        }

        public override string AcquirePage()
        {
            if (!this.enabled)
            {
                Source.Enable();
                this.enabled = true;
            }
            string file = NewPageFile(UseJPEGCompression ? ".jpg" : ".tif");
            if (Source.Transfer(file))
            {
                // Once the feeder ran out the source is disabled, so the next acquisition loads it
                // again; a running scan keeps it for its next acquisition, which ends the scan.
                this.enabled = Source.FeederLoaded || BPManager.Instance.CurrentSession.EngineManager.IsEngineRunning;
                return file;
            }
            this.enabled = false;
            return null;
        }

        public override void ShowSetupDialog(IntPtr owner)
        {
            Source.ShowSetup(System.Windows.Forms.Control.FromHandle(owner));
        }
    }
}
