using System.Collections.Generic;
using System.Drawing;
using BPIClientLib;

namespace Obnevio.UI
{
    /// <summary>
    /// A page annotation: its id (unique on the page), its kind and its state.
    /// </summary>
    public abstract class Annotation
    {
        protected Annotation(BPAnnotationTypeEx type)
        {
            Type = type;
            IsVisible = true;
            Opacity = 100;
        }

        public int Id { get; set; }
        public BPAnnotationTypeEx Type { get; private set; }
        public bool IsReadOnly { get; set; }
        public bool IsSelected { get; set; }
        public bool IsVisible { get; set; }
        public bool IsModified { get; set; }
        /// <summary>
        /// Percent, 0 (clear) to 100 (solid).
        /// </summary>
        public int Opacity { get; set; }
    }

    /// <summary>
    /// An annotation drawn as a box with an outline and a fill.
    /// </summary>
    public abstract class BoxAnnotation : Annotation
    {
        protected BoxAnnotation(BPAnnotationTypeEx type)
            : base(type)
        {
        }

        public Rectangle Rectangle { get; set; }
        public Color FillColor { get; set; }
        public Color LineColor { get; set; }
        public int Thickness { get; set; }
        public int LineStyle { get; set; }
    }

    public class RectangleAnnotation : BoxAnnotation
    {
        public RectangleAnnotation() : base(BPAnnotationTypeEx.BPE_AN_TYPE_RECTANGLE) { }
    }

    public class TextboxAnnotation : BoxAnnotation
    {
        public TextboxAnnotation() : base(BPAnnotationTypeEx.BPE_AN_TYPE_TEXTBOX) { }
        public string Text { get; set; }
    }

    public class CalloutAnnotation : BoxAnnotation
    {
        public CalloutAnnotation() : base(BPAnnotationTypeEx.BPE_AN_TYPE_CALLOUT) { }
        public string Text { get; set; }
        /// <summary>
        /// The point the callout's pointer ends at.
        /// </summary>
        public int FocusX { get; set; }
        public int FocusY { get; set; }
        public int FocusStyle { get; set; }
    }

    /// <summary>
    /// An image placed on the page, given as its file data.
    /// </summary>
    public class BitmapAnnotation : Annotation
    {
        public BitmapAnnotation() : this(BPAnnotationTypeEx.BPE_AN_TYPE_BITMAP) { }
        protected BitmapAnnotation(BPAnnotationTypeEx type) : base(type) { }
        public Rectangle Rectangle { get; set; }
        public byte[] Data { get; set; }
        /// <summary>
        /// Degrees clockwise.
        /// </summary>
        public int Rotation { get; set; }
    }

    public class StampAnnotation : BitmapAnnotation
    {
        public StampAnnotation() : base(BPAnnotationTypeEx.BPE_AN_TYPE_STAMP) { }
        public Color FillColor { get; set; }
    }

    public class StickyNoteAnnotation : Annotation
    {
        public StickyNoteAnnotation() : base(BPAnnotationTypeEx.BPE_AN_TYPE_STICKYNOTE) { }
        public int X { get; set; }
        public int Y { get; set; }
        public string Text { get; set; }
        public Color Color { get; set; }
    }

    public class AttachmentAnnotation : Annotation
    {
        public AttachmentAnnotation() : base(BPAnnotationTypeEx.BPE_AN_TYPE_ATTACHMENT) { }
        public int X { get; set; }
        public int Y { get; set; }
        public string Filename { get; set; }
    }

    /// <summary>
    /// An annotation drawn through points: a freehand line or a polygon.
    /// </summary>
    public class VectorAnnotation : Annotation
    {
        private readonly List<Point> points = new List<Point>();

        public VectorAnnotation(BPAnnotationTypeEx type) : base(type) { }

        public List<Point> Points
        {
            get { return this.points; }
        }

        public Color LineColor { get; set; }
        public int Thickness { get; set; }
        public int LineStyle { get; set; }
    }

    /// <summary>
    /// A straight line from Points[0] to Points[1], with its end styles.
    /// </summary>
    public class LineAnnotation : VectorAnnotation
    {
        public LineAnnotation() : base(BPAnnotationTypeEx.BPE_AN_TYPE_LINE) { }
        public Color EndColor { get; set; }
        public int BeginStyle { get; set; }
        public int EndStyle { get; set; }
    }

    /// <summary>
    /// An annotation tied to a stretch of the page's text (highlight, underline, strikeout,
    /// redaction): its rectangles on the image and its character range in the text.
    /// </summary>
    public class LinkedAnnotation : Annotation
    {
        private readonly List<Rectangle> rectangles = new List<Rectangle>();

        public LinkedAnnotation(BPAnnotationTypeEx type) : base(type) { }

        public List<Rectangle> Rectangles
        {
            get { return this.rectangles; }
        }

        public Color Color { get; set; }
        public int Start { get; set; }
        public int End { get; set; }
    }

    public class RedactionAnnotation : LinkedAnnotation
    {
        public RedactionAnnotation() : base(BPAnnotationTypeEx.BPE_AN_TYPE_BLACKOUT) { }
        /// <summary>
        /// Whether the redacted content shows through for users allowed to see it.
        /// </summary>
        public bool IsSeeThru { get; set; }
    }
}
