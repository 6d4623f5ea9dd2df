using System;
using System.Collections.Generic;
using System.ComponentModel;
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

    [DisplayName("Deskew")]
    public class DeskewPagedProcessProxy : ProcessProxy
    {
        public SkewDetection DeskewType { get; set; }
    }

    [DisplayName("Despeckle")]
    public class DespecklePagedProcessProxy : ProcessProxy
    {
        public EnumWithData<SpeckleSize, int> SpeckleSize { get; set; }
    }

    [DisplayName("Line Removal")]
    public class LineRemovalPagedProcessProxy : ProcessProxy
    {
        public LineOrientation LineOrientation { get; set; }
    }

    [DisplayName("Invert")]
    public class InvertPagedProcessProxy : ProcessProxy
    {
    }

    [DisplayName("Rotate")]
    public class RotateProcessProxy : ProcessProxy
    {
        public Rotation Rotation { get; set; }
    }

    [DisplayName("Rotate Pages")]
    public class RotatePagedProcessProxy : RotateProcessProxy
    {
    }

    [DisplayName("Page Removal")]
    public class PageRemovalProcessProxy : ProcessProxy
    {
        public EnumWithData<RemovalCriteria, Pair<int, int>> PageRemovalCriteria { get; set; }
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
                return file;
            this.enabled = false;
            return null;
        }

        public override void ShowSetupDialog(IntPtr owner)
        {
            Source.ShowSetup(System.Windows.Forms.Control.FromHandle(owner));
        }
    }
}
