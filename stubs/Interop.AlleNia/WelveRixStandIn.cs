// Stands in for the image viewer ActiveX control itself, which AxHost cannot create under Mono:
// a plain managed control behind _DWelveRix that keeps the loaded image file (System.Drawing), its
// page, zoom, fit, rotation, offsets and the annotations by id, draws them, and fires the control's
// events to the sink the wrapper hands it (012's AxWelveRix attaches it off Windows).
namespace Interop.AlleNia
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public class WelveRixStandIn : Control, _DWelveRix
    {
        private class Annotation
        {
            public int Id, Type, State;
            public Rectangle Rect;
            public string Text = string.Empty;
            public object Data;
            public Dictionary<int, int> Props = new Dictionary<int, int>();
        }

        // Annotation types, drawing properties, state flags, tools and edit commands as the program
        // passes them (008's ImageAnnotationType, ImageAnnotationDrawProperty, ImageAnnoationState,
        // ImageControlTools, ImageZoomFit and ImageContextID).
        private const int Highlight = 0, Blackout = 2, Strikeout = 4, Underline = 6, Line = 12, Polygon = 14, Freehand = 17;
        private const int PropLineWidth = 2, PropLineColor = 3, PropFillColor = 8;
        private const int StateMoving = 0x2, StateReadOnly = 0x100, StateHidden = 0x1000;
        private const short ToolNormal = 1, ToolZoom = 2, ToolHand = 3;
        private const short FitWidth = 4, FitHeight = 8;
        private static readonly short[] ZoomLevels = { 25, 33, 50, 66, 75, 100, 200, 300, 400, 500 };

        private readonly _DWelveRixEvents sink;
        private readonly List<Annotation> annotations = new List<Annotation>();
        private readonly List<Tuple<int, int, string, bool>> contextItems = new List<Tuple<int, int, string, bool>>();
        private readonly Dictionary<int, int> controlProperties = new Dictionary<int, int>();
        private readonly Dictionary<int, string> controlStrings = new Dictionary<int, string>();
        private Image image;
        private string fileName = string.Empty;
        private int page = 1, xOffset, yOffset, selected;
        private short zoom = 100, zoomFit, rotation, toolMode = ToolNormal;
        private bool modified;
        private Point dragStart;
        private Annotation dragged;
        private Rectangle draggedFrom;

        public WelveRixStandIn(_DWelveRixEvents sink)
        {
            this.sink = sink;
            DoubleBuffered = true;
            ResizeRedraw = true;
            BackColor = SystemColors.AppWorkspace;
        }

        /// <summary>
        /// Puts this control where the wrapper stands, in the wrapper's parent, since the wrapper
        /// itself gets no window here.
        /// </summary>
        public void ShowInPlaceOf(Control host)
        {
            if (host.Parent == null || Parent == host.Parent)
                return;
            Dock = host.Dock;
            Anchor = host.Anchor;
            Bounds = host.Bounds;
            host.Parent.Controls.Add(this);
            host.Parent.Controls.SetChildIndex(this, host.Parent.Controls.GetChildIndex(host));
        }

        #region _DWelveRix properties

        public string FileName
        {
            get { return fileName; }
            set
            {
                if (image != null)
                    image.Dispose();
                image = null;
                fileName = value ?? string.Empty;
                page = 1;
                modified = false;
                if (fileName.Length != 0)
                {
                    try
                    {
                        // Read into memory so that the file stays free to be rotated, moved or deleted.
                        image = Image.FromStream(new MemoryStream(File.ReadAllBytes(fileName)));
                    }
                    catch (Exception e)
                    {
                        sink.ControlError(e.HResult);
                    }
                }
                ApplyFit();
                Invalidate();
            }
        }

        public int ActualWidth { get { return image == null ? 0 : image.Width; } set { throw new NotSupportedException(); } }
        public int ActualHeight { get { return image == null ? 0 : image.Height; } set { throw new NotSupportedException(); } }
        public int dpiX { get { return image == null ? 0 : (int)image.HorizontalResolution; } set { throw new NotSupportedException(); } }
        public int dpiY { get { return image == null ? 0 : (int)image.VerticalResolution; } set { throw new NotSupportedException(); } }
        public bool ReadOnly { get; set; }
        public short ToolMode { get { return toolMode; } set { toolMode = value; } }
        public int Brightness_NotImpl { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public int DisplayFlags { get; set; }
        public string Caption { get; set; }
        public bool HasScrollBars { get; set; }
        public int AnnCount { get { return annotations.Count; } set { throw new NotSupportedException(); } }
        public int Prop2NotImpl { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }

        /// <summary>
        /// Display rotation in degrees (0, 90, 180, 270); the file is left as it is.
        /// </summary>
        public short Rotation
        {
            get { return rotation; }
            set
            {
                value = (short)(((value % 360) + 360) % 360);
                if (rotation == value)
                    return;
                rotation = value;
                sink.RotationChanged(rotation);
                ApplyFit();
                Invalidate();
            }
        }

        public int XOffset { get { return xOffset; } set { SetOffsets(value, yOffset); } }
        public int YOffset { get { return yOffset; } set { SetOffsets(xOffset, value); } }

        /// <summary>
        /// The zoom in percent; setting it ends the fit. A value below 1 (-1, the document's zoom)
        /// leaves zoom and fit as they are.
        /// </summary>
        public short ZoomPercent
        {
            get { return zoom; }
            set
            {
                if (value < 1)
                    return;
                zoomFit = 0;
                SetZoom(value);
            }
        }

        /// <summary>
        /// 0 for none, else fit to width, height or both (the window); kept until zoomed by hand.
        /// </summary>
        public short ZoomFit
        {
            get { return zoomFit; }
            set
            {
                zoomFit = value;
                ApplyFit();
            }
        }

        /// <summary>
        /// Selects an annotation by id (0 or -1 for none) without firing SelectAnnotation, which
        /// reports the user's selections only.
        /// </summary>
        public int AnnSelected
        {
            get { return selected; }
            set
            {
                selected = value > 0 ? value : 0;
                Invalidate();
            }
        }

        public bool SeeThruRedactions { get; set; }

        /// <summary>
        /// The page shown, 1 for the first page of a multi-page file.
        /// </summary>
        public int TiffPageNum
        {
            get { return page; }
            set
            {
                if (image == null || value < 1 || value > image.GetFrameCount(FrameDimension.Page))
                    return;
                page = value;
                image.SelectActiveFrame(FrameDimension.Page, page - 1);
                ApplyFit();
                Invalidate();
            }
        }

        #endregion

        #region _DWelveRix methods

        public int get_ControlProperty(int nPropID)
        {
            int value;
            return controlProperties.TryGetValue(nPropID, out value) ? value : 0;
        }

        public void set_ControlProperty(int nPropID, int param0) { controlProperties[nPropID] = param0; }

        public string get_ControlString(int nStringID)
        {
            string value;
            return controlStrings.TryGetValue(nStringID, out value) ? value : string.Empty;
        }

        public void set_ControlString(int nStringID, string param0) { controlStrings[nStringID] = param0; }

        public int get_AnnProperty(int nID, int nProperty)
        {
            int value;
            return Find(nID).Props.TryGetValue(nProperty, out value) ? value : 0;
        }

        public void set_AnnProperty(int nID, int nProperty, int param0)
        {
            Find(nID).Props[nProperty] = param0;
            Invalidate();
        }

        public string get_AnnText(int nID) { return Find(nID).Text; }

        public void set_AnnText(int nID, string param0)
        {
            Find(nID).Text = param0 ?? string.Empty;
            Invalidate();
        }

        public int get_AnnStateFlags(int nID) { return Find(nID).State; }

        public void set_AnnStateFlags(int nID, int param0)
        {
            Find(nID).State = param0;
            Invalidate();
        }

        public int GetModified() { return modified ? 1 : 0; }
        public void ClearModified() { modified = false; }

        /// <summary>
        /// Rotates the image file itself by the given degrees, writes it back in its own format and
        /// shows it again.
        /// </summary>
        public bool RotateImageFile(short nRotation)
        {
            RotateFlipType turn;
            switch (((nRotation % 360) + 360) % 360)
            {
                case 90: turn = RotateFlipType.Rotate90FlipNone; break;
                case 180: turn = RotateFlipType.Rotate180FlipNone; break;
                case 270: turn = RotateFlipType.Rotate270FlipNone; break;
                default: return true;
            }
            if (image == null)
                return false;
            try
            {
                ImageFormat format = image.RawFormat;
                using (Image rotated = Image.FromStream(new MemoryStream(File.ReadAllBytes(fileName))))
                {
                    rotated.RotateFlip(turn);
                    rotated.Save(fileName, format);
                }
                int shown = page;
                FileName = fileName;
                TiffPageNum = shown;
                return true;
            }
            catch (Exception e)
            {
                sink.ControlError(e.HResult);
                return false;
            }
        }

        /// <summary>
        /// Runs one of the control's own commands (zoom, fit, rotate, tool requests); with
        /// bGetUpdate set it only tells whether the command is known.
        /// </summary>
        public bool OnEditCommand(int nCmd, int bGetUpdate)
        {
            bool known = (nCmd >= 300 && nCmd <= 304) || (nCmd >= 310 && nCmd <= 328 && nCmd % 2 == 0) || nCmd == 333 || (nCmd >= 340 && nCmd <= 342);
            if (!known || bGetUpdate != 0)
                return known;
            if (nCmd == 300)
                ZoomIn();
            else if (nCmd == 301)
                ZoomOut();
            else if (nCmd <= 304)
                ZoomFit = (short)((nCmd - 301) * FitWidth);
            else if (nCmd <= 328)
                ZoomPercent = ZoomLevels[(nCmd - 310) / 2];
            else if (nCmd == 333)
                Rotation += 90;
            else
                sink.ToolModeRequest((short)(nCmd - 339));
            return true;
        }

        /// <summary>
        /// Adds an item to the context menu (nMenu 0) or to the annotation context menu (nMenu 1).
        /// </summary>
        public bool SetContextMenuItem(int nID, int nMenu, string strItemText, int nFlags, int bHidden)
        {
            contextItems.RemoveAll(i => i.Item1 == nID && i.Item2 == nMenu);
            contextItems.Add(Tuple.Create(nID, nMenu, strItemText, bHidden != 0));
            return true;
        }

        public void DeleteAllContextItems() { contextItems.Clear(); }

        public int GetPageOrientation(int nFlags)
        {
            bool wide = (ActualWidth > ActualHeight) != (rotation % 180 != 0);
            return wide ? 2 : 1;
        }

        public void ZoomIn()
        {
            foreach (short level in ZoomLevels)
            {
                if (level > zoom)
                {
                    ZoomPercent = level;
                    return;
                }
            }
        }

        public void ZoomOut()
        {
            for (int i = ZoomLevels.Length - 1; i >= 0; i--)
            {
                if (ZoomLevels[i] < zoom)
                {
                    ZoomPercent = ZoomLevels[i];
                    return;
                }
            }
        }

        /// <summary>
        /// The part of the image shown, in image pixels.
        /// </summary>
        public void GetZoomRect(ref int pnLeft, ref int pnTop, ref int pnWidth, ref int pnHeight, int nFlags)
        {
            Point[] corners = { Point.Empty, new Point(ClientSize.Width, ClientSize.Height) };
            Matrix toImage = View();
            toImage.Invert();
            toImage.TransformPoints(corners);
            Rectangle shown = Rectangle.FromLTRB(Math.Min(corners[0].X, corners[1].X), Math.Min(corners[0].Y, corners[1].Y), Math.Max(corners[0].X, corners[1].X), Math.Max(corners[0].Y, corners[1].Y));
            pnLeft = shown.Left;
            pnTop = shown.Top;
            pnWidth = shown.Width;
            pnHeight = shown.Height;
        }

        /// <summary>
        /// Zooms so that the given image rectangle fills the window, with its corner at the top left.
        /// </summary>
        public void SetZoomRect(int nLeft, int nTop, int nWidth, int nHeight, int bSetDragRect)
        {
            if (nWidth <= 0 || nHeight <= 0)
                return;
            bool turned = rotation % 180 != 0;
            int across = turned ? nHeight : nWidth, down = turned ? nWidth : nHeight;
            zoomFit = 0;
            SetZoom((short)Math.Max(1, Math.Min(ClientSize.Width * 100 / across, ClientSize.Height * 100 / down)));
            int keepX = xOffset, keepY = yOffset;
            xOffset = yOffset = 0;
            Point[] corners = { new Point(nLeft, nTop), new Point(nLeft + nWidth, nTop + nHeight) };
            View().TransformPoints(corners);
            xOffset = keepX;
            yOffset = keepY;
            SetOffsets(Math.Min(corners[0].X, corners[1].X), Math.Min(corners[0].Y, corners[1].Y));
        }

        public void GetCustomScale(ref short pnScaleM, ref short pnScaleN)
        {
            pnScaleM = zoom;
            pnScaleN = 100;
        }

        public void SetCustomScale(short nScaleM, short nScaleN) { ZoomPercent = (short)(nScaleM * 100 / nScaleN); }

        /// <summary>
        /// Adds an annotation at the given image rectangle (for a line, its two end points); false
        /// when the id is taken.
        /// </summary>
        public bool AddAnnotation(int nID, int nType, int nLeft, int nTop, int nRight, int nBottom, int nStateFlags)
        {
            if (annotations.Exists(a => a.Id == nID))
                return false;
            annotations.Add(new Annotation { Id = nID, Type = nType, State = nStateFlags, Rect = Rectangle.FromLTRB(nLeft, nTop, nRight, nBottom) });
            Invalidate();
            return true;
        }

        public void DeleteAnnotation(int nID)
        {
            annotations.RemoveAll(a => a.Id == nID);
            if (selected == nID)
                selected = 0;
            Invalidate();
        }

        public void DeleteAllAnnotations()
        {
            annotations.Clear();
            selected = 0;
            Invalidate();
        }

        public void GetAnnPosition(int nID, ref int pnLeft, ref int pnTop, ref int pnRight, ref int pnBottom)
        {
            Rectangle rect = Find(nID).Rect;
            pnLeft = rect.Left;
            pnTop = rect.Top;
            pnRight = rect.Right;
            pnBottom = rect.Bottom;
        }

        public void SetAnnPosition(int nID, int nLeft, int nTop, int nRight, int nBottom)
        {
            Find(nID).Rect = Rectangle.FromLTRB(nLeft, nTop, nRight, nBottom);
            Invalidate();
        }

        /// <summary>
        /// The annotation's data: for a polygon or freehand line its points, as pairs of 32-bit x
        /// and y in one byte array.
        /// </summary>
        public object GetAnnData(int nID) { return Find(nID).Data; }

        public bool SetAnnData(int nID, ref object pvarData)
        {
            VariantWrapper wrapper = pvarData as VariantWrapper;
            Find(nID).Data = wrapper != null ? wrapper.WrappedObject : pvarData;
            Invalidate();
            return true;
        }

        public bool ReassignAnnotID(int nOldID, int nNewID)
        {
            Annotation annotation = annotations.Find(a => a.Id == nOldID);
            if (annotation == null || annotations.Exists(a => a.Id == nNewID))
                return false;
            annotation.Id = nNewID;
            if (selected == nOldID)
                selected = nNewID;
            return true;
        }

        public void SetTextFound(int nLeft, int nTop, int nRight, int nBottom) { throw new NotSupportedException(); }
        public void SearchFcn2NotImpl() { throw new NotSupportedException(); }
        public void AboutBox() { throw new NotSupportedException(); }
        public bool SetData(ref object pvarData) { throw new NotSupportedException(); }
        public void ReversePolarity() { throw new NotSupportedException(); }
        public void MiscFcn1NotImpl() { throw new NotSupportedException(); }
        public void MiscFcn2NotImpl() { throw new NotSupportedException(); }
        public void Print(int hDC, int nFlags, ref int pnStickyIndex) { throw new NotSupportedException(); }
        public void SetPrinterMargins(int lLeftMarginPx, int lTopMarginPx) { throw new NotSupportedException(); }
        public bool AddWatermark(ref object pvarData, int nXPos, int nYPos, int nSizePercent, uint crColor, int bDisplay) { throw new NotSupportedException(); }
        public void DeleteAllWatermarks() { throw new NotSupportedException(); }
        public void PrintFcn2NotImpl() { throw new NotSupportedException(); }
        public void ZoomAnnotation(int nID, int nZoomCmd) { throw new NotSupportedException(); }
        public void SetSizingLimit(int nMaxScaleM, int nMaxScaleN, int bLimitZoomOut) { throw new NotSupportedException(); }
        public void ZoomFcn1NotImpl() { throw new NotSupportedException(); }
        public void ZoomFcn2NotImpl() { throw new NotSupportedException(); }
        public void OpenAnnotation(int nID) { throw new NotSupportedException(); }
        public bool AnnotationUndo(int nID) { throw new NotSupportedException(); }
        public bool AnnotationRedoNotImpl(int nID) { throw new NotSupportedException(); }
        public void AnnFcn1NotImpl() { throw new NotSupportedException(); }
        public void AnnFcn2NotImpl() { throw new NotSupportedException(); }
        public int AddSearchHit(int nLeft, int nTop, int nRight, int nBottom) { throw new NotSupportedException(); }
        public int AddStickyNoteHit(int nID, int nStart, int nEnd) { throw new NotSupportedException(); }
        public int SetCurrentSearchHit(int nHitNumber, bool bScrollTo) { throw new NotSupportedException(); }
        public void DeleteAllSearchHits() { throw new NotSupportedException(); }

        #endregion

        #region Zoom, view and drawing

        /// <summary>
        /// The annotation with this id; for an unknown id a detached one, so that reading gives
        /// defaults and writing changes nothing.
        /// </summary>
        private Annotation Find(int nID)
        {
            return annotations.Find(a => a.Id == nID) ?? new Annotation { Id = nID };
        }

        private void SetZoom(short value)
        {
            value = Math.Max((short)1, value);
            if (zoom == value)
                return;
            zoom = value;
            sink.ZoomPercentChanged(zoom, 100);
            Invalidate();
        }

        private void SetOffsets(int x, int y)
        {
            if (x == xOffset && y == yOffset)
                return;
            xOffset = x;
            yOffset = y;
            sink.OffsetsChanged(x, y);
            Invalidate();
        }

        /// <summary>
        /// Recomputes the zoom from the fit mode, the window and the (turned) image size.
        /// </summary>
        private void ApplyFit()
        {
            if (zoomFit == 0 || image == null || ClientSize.Width <= 0 || ClientSize.Height <= 0)
                return;
            bool turned = rotation % 180 != 0;
            int across = turned ? image.Height : image.Width, down = turned ? image.Width : image.Height;
            int byWidth = ClientSize.Width * 100 / across, byHeight = ClientSize.Height * 100 / down;
            int fitted = (zoomFit & FitWidth) == 0 ? byHeight : (zoomFit & FitHeight) == 0 ? byWidth : Math.Min(byWidth, byHeight);
            SetOffsets(0, 0);
            SetZoom((short)Math.Min(short.MaxValue, fitted));
        }

        /// <summary>
        /// Image pixels to window pixels: turned by the rotation, scaled by the zoom, moved by the
        /// offsets.
        /// </summary>
        private Matrix View()
        {
            Matrix view = new Matrix();
            view.Translate(-xOffset, -yOffset);
            view.Scale(zoom / 100f, zoom / 100f);
            view.Rotate(rotation);
            int width = ActualWidth, height = ActualHeight;
            if (rotation == 90)
                view.Translate(0, -height);
            else if (rotation == 180)
                view.Translate(-width, -height);
            else if (rotation == 270)
                view.Translate(-width, 0);
            return view;
        }

        private Point ToImage(Point client)
        {
            Point[] point = { client };
            Matrix toImage = View();
            toImage.Invert();
            toImage.TransformPoints(point);
            return point[0];
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            ApplyFit();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (image == null)
                return;
            Graphics g = e.Graphics;
            g.Transform = View();
            g.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height));
            foreach (Annotation annotation in annotations)
            {
                if ((annotation.State & StateHidden) == 0)
                    Draw(g, annotation);
            }
        }

        private void Draw(Graphics g, Annotation annotation)
        {
            int value;
            Color line = annotation.Props.TryGetValue(PropLineColor, out value) ? Color.FromArgb(value | unchecked((int)0xFF000000)) : Color.Red;
            Color fill = annotation.Props.TryGetValue(PropFillColor, out value) ? Color.FromArgb(value) : Color.Yellow;
            float width = annotation.Props.TryGetValue(PropLineWidth, out value) ? Math.Max(1, value) : 1;
            Rectangle rect = annotation.Rect;
            using (Pen pen = new Pen(line, width))
            {
                int[] points = PointsOf(annotation);
                if (annotation.Type == Highlight || annotation.Type == Blackout)
                {
                    Color color = annotation.Type == Blackout ? Color.FromArgb(SeeThruRedactions ? 128 : 255, Color.Black) : Color.FromArgb(96, fill);
                    using (Brush brush = new SolidBrush(color))
                        g.FillRectangle(brush, rect);
                }
                else if (annotation.Type == Strikeout || annotation.Type == Underline)
                {
                    int y = annotation.Type == Strikeout ? rect.Top + rect.Height / 2 : rect.Bottom;
                    g.DrawLine(pen, rect.Left, y, rect.Right, y);
                }
                else if (annotation.Type == Line)
                    g.DrawLine(pen, rect.Left, rect.Top, rect.Right, rect.Bottom);
                else if (points != null && points.Length >= 4)
                {
                    Point[] shape = new Point[points.Length / 2];
                    for (int i = 0; i < shape.Length; i++)
                        shape[i] = new Point(points[2 * i], points[2 * i + 1]);
                    if (annotation.Type == Polygon)
                        g.DrawPolygon(pen, shape);
                    else
                        g.DrawLines(pen, shape);
                }
                else
                {
                    g.DrawRectangle(pen, rect);
                    using (Brush brush = new SolidBrush(line))
                        g.DrawString(annotation.Text, Font, brush, rect);
                }
            }
            if (annotation.Id == selected)
            {
                using (Pen focus = new Pen(Color.Blue, 1) { DashStyle = DashStyle.Dash })
                    g.DrawRectangle(focus, Rectangle.Inflate(BoxOf(annotation), 2, 2));
            }
        }

        /// <summary>
        /// The x, y pairs of a polygon or freehand annotation's point data, or null.
        /// </summary>
        private static int[] PointsOf(Annotation annotation)
        {
            byte[] data = annotation.Data as byte[];
            if ((annotation.Type != Polygon && annotation.Type != Freehand) || data == null)
                return null;
            int[] points = new int[data.Length / 4];
            Buffer.BlockCopy(data, 0, points, 0, points.Length * 4);
            return points;
        }

        private static Rectangle BoxOf(Annotation annotation)
        {
            Rectangle rect = annotation.Rect;
            return Rectangle.FromLTRB(Math.Min(rect.Left, rect.Right), Math.Min(rect.Top, rect.Bottom), Math.Max(rect.Left, rect.Right), Math.Max(rect.Top, rect.Bottom));
        }

        #endregion

        #region User input

        private Annotation HitTest(Point client)
        {
            Point at = ToImage(client);
            for (int i = annotations.Count - 1; i >= 0; i--)
            {
                if ((annotations[i].State & StateHidden) == 0 && Rectangle.Inflate(BoxOf(annotations[i]), 3, 3).Contains(at))
                    return annotations[i];
            }
            return null;
        }

        private static short ButtonOf(MouseButtons button)
        {
            return (short)(button == MouseButtons.Left ? 1 : button == MouseButtons.Right ? 2 : button == MouseButtons.Middle ? 4 : 0);
        }

        private static short ShiftOf(Keys modifiers)
        {
            return (short)(((modifiers & Keys.Shift) != 0 ? 1 : 0) | ((modifiers & Keys.Control) != 0 ? 2 : 0) | ((modifiers & Keys.Alt) != 0 ? 4 : 0));
        }

        /// <summary>
        /// Normal tool: a click selects the annotation under it (SelectAnnotation, 0 for none) and
        /// a drag moves it (AnnotationChanged). Hand tool: a drag pans. Zoom tool: a click zooms in,
        /// a right click out. A right click shows the context menu items the host set.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            sink.MouseDown(ButtonOf(e.Button), ShiftOf(ModifierKeys), e.X, e.Y);
            dragStart = e.Location;
            Annotation hit = toolMode == ToolHand || toolMode == ToolZoom ? null : HitTest(e.Location);
            if (toolMode == ToolZoom)
            {
                if (e.Button == MouseButtons.Left)
                    ZoomIn();
                else
                    ZoomOut();
                return;
            }
            if (toolMode != ToolHand && (hit == null ? 0 : hit.Id) != selected)
            {
                selected = hit == null ? 0 : hit.Id;
                sink.SelectAnnotation(selected);
                Invalidate();
            }
            if (e.Button == MouseButtons.Right)
                ShowContextMenu(e.Location, hit == null ? 0 : 1);
            else if (hit != null && !ReadOnly && (hit.State & StateReadOnly) == 0)
            {
                dragged = hit;
                draggedFrom = hit.Rect;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button != MouseButtons.Left)
                return;
            if (toolMode == ToolHand)
            {
                SetOffsets(xOffset - (e.X - dragStart.X), yOffset - (e.Y - dragStart.Y));
                dragStart = e.Location;
            }
            else if (dragged != null)
            {
                Point from = ToImage(dragStart), to = ToImage(e.Location);
                dragged.Rect = draggedFrom;
                dragged.Rect.Offset(to.X - from.X, to.Y - from.Y);
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Annotation moved = dragged;
            dragged = null;
            if (moved != null && moved.Rect != draggedFrom)
            {
                modified = true;
                sink.AnnotationChanged(moved.Id, StateMoving);
            }
            sink.MouseUp(ButtonOf(e.Button), ShiftOf(ModifierKeys), e.X, e.Y);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            SetOffsets(xOffset, yOffset - e.Delta / 4);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Delete && selected > 0 && !ReadOnly)
                sink.DeleteAnnotationRequest(selected);
        }

        private void ShowContextMenu(Point at, int menu)
        {
            ContextMenuStrip strip = new ContextMenuStrip();
            foreach (Tuple<int, int, string, bool> item in contextItems)
            {
                if (item.Item2 != menu || item.Item4)
                    continue;
                int id = item.Item1;
                strip.Items.Add(item.Item3, null, delegate
                {
                    if (!OnEditCommand(id, 0))
                        sink.ContextSelection(id);
                });
            }
            if (strip.Items.Count != 0)
                strip.Show(this, at);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && image != null)
            {
                image.Dispose();
                image = null;
            }
            base.Dispose(disposing);
        }
    }
}
