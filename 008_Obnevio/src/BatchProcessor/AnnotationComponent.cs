using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using Obnevio.Collections;
using System.Drawing;
using System.Runtime.InteropServices;

using AxInterop.AlleNia;
using AxInterop.FenvoNix;
using Obnevio.UI;
using Obnevio.BatchProcessor.ComponentModel.LFSO92;
using static Obnevio.UI.WinAPI;
using Obnevio.BatchProcessor.Scanning.Logging;

namespace Obnevio.BatchProcessor
{
    /// <summary>
    /// The base annotation component that all annotation components will inherit from.
    /// </summary>
    public class AnnotationComponent : Component
    {
        #region Private Members

        // The annotation list that holds all the annotations
        private NoisyList<Annotation> annotationList = new NoisyList<Annotation>();
        // FSSplice to internal annotation ID map
        private Dictionary<int, Annotation> idMap = new Dictionary<int, Annotation>();

        // The image control
        private AxWelveRix imgCtl;
        // The text control
        private AxLFText txtCtl;

        // Annotation that was last selected
        private int selectedAnn = -1;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor when not using a container.
        /// </summary>
        public AnnotationComponent()
        {
            // The designer container is created before the list handlers are attached.
            InitializeComponent();
            
            // initialize the annotation list
            InitializeAnnotationList();
        }

        /// <summary>
        /// Constructor to use when using a container.
        /// </summary>
        /// <param name="container">The container for the component.</param>
        public AnnotationComponent(IContainer container)
        {
            // Registering with the container means the component is disposed when the container
            // is.
            container.Add(this); 
            InitializeComponent();

            // initialize the annotation list
            InitializeAnnotationList();
        }

        #endregion

        #region Annotation List Methods

        /// <summary>
        /// Initializes the annotation list.
        /// </summary>
        private void InitializeAnnotationList()
        {
            // add a number of delegates to the item added/inserted etc. events
            // so that we can update the internal data structures. These event update items
            // on the image/text control as well.

            annotationList.ItemAdded += new NoisyList<Annotation>.ItemAddedEventHandler(annotationList_ItemAdded);
            // Every way of changing the list is hooked, so idMap and both controls follow each
            // change made through the list.
            annotationList.ItemInserted += new NoisyList<Annotation>.ItemInsertedEventHandler(annotationList_ItemInserted);
            annotationList.ItemsCleared += new NoisyList<Annotation>.ItemsClearedEventHandler(annotationList_ItemsCleared);
            annotationList.ItemRemovedAt += new NoisyList<Annotation>.ItemRemovedAtEventHandler(annotationList_ItemRemovedAt);
            annotationList.ItemRemoved += new NoisyList<Annotation>.ItemRemovedEventHandler(annotationList_ItemRemoved);
            annotationList.ItemRangeInserted += new NoisyList<Annotation>.ItemRangeInsertedEventHandler(annotationList_ItemRangeInserted);
            annotationList.ItemRangeAdded += new NoisyList<Annotation>.ItemRangeAddedEventHandler(annotationList_ItemRangeAdded);
            annotationList.RemoveAllItems += new NoisyList<Annotation>.RemoveAllItemsEventHandler(annotationList_RemoveAllItems);
        }

        #endregion

        #region Private Controls

        /// <summary>
        /// Internal image control.
        /// </summary>
        internal AxWelveRix ImageControl
        {
            get { return imgCtl; }
            set
            {
                imgCtl = value;
                // Assigning a control re-pushes every annotation in the list onto it.
                Update();
            }
        }

        /// <summary>
        /// Internal text control.
        /// </summary>
        internal AxLFText TextControl
        {
            get { return txtCtl; }
            set
            {
                txtCtl = value;
                Update();
            }
        }

        /// <summary>
        /// Set the image control.
        /// </summary>
        /// <param name="ctl">The image control.</param>
        public void SetImageControl(Obnevio.UI.ImageControl ctl)
        {
            // Only the image control gets event handlers; the text control is just assigned.
            imgCtl = ctl.InternalControl;

            imgCtl.SeeThruRedactions = true;

            imgCtl.SelectAnnotation += new AxInterop.AlleNia._DWelveRixEvents_SelectAnnotationEventHandler(imgCtl_SelectAnnotation);
            imgCtl.ContextSelection += new AxInterop.AlleNia._DWelveRixEvents_ContextSelectionEventHandler(imgCtl_ContextSelection);
            imgCtl.AnnotationChanged += new AxInterop.AlleNia._DWelveRixEvents_AnnotationChangedEventHandler(imgCtl_AnnotationChanged);

            // Update runs after the handlers are attached, so existing annotations are drawn on
            // the new control.
            Update();
        }

        void imgCtl_ContextSelection(object sender, AxInterop.AlleNia._DWelveRixEvents_ContextSelectionEvent e)
        {
            // BP context menu will be shown by BP instead
        }

        void imgCtl_SelectAnnotation(object sender, AxInterop.AlleNia._DWelveRixEvents_SelectAnnotationEvent e)
        {
            // Only ids greater than zero count as a selection; -1 means none.
            if (selectedAnn > 0 && idMap.ContainsKey(selectedAnn))
            {
                idMap[selectedAnn].IsSelected = false;
            }

            // The id comes from the control event. No selection events are raised from here.
            selectedAnn = e.nID;

            if (selectedAnn > 0 && idMap.ContainsKey(selectedAnn))
            {
                idMap[selectedAnn].IsSelected = true;
            }
        }

        void imgCtl_AnnotationChanged(object sender, AxInterop.AlleNia._DWelveRixEvents_AnnotationChangedEvent e)
        {
        }

        #endregion

        #region AnnotationSelection

        /// <summary>
        /// Gets and sets the selected annotation.
        /// </summary>
        public Annotation SelectedAnnotation
        {
            get
            {
                if (selectedAnn > 0 && idMap.ContainsKey(selectedAnn))
                {
                    // An id no longer in idMap is treated as no selection.
                    return idMap[selectedAnn];
                }

                return null;
            }
            set
            {
                // null, remove the selection
                if (value == null)
                {
                    // -1 marks no selection; the getter returns null for it.
                    selectedAnn = -1;

                    ClearSelectedAnnotation();
                }
                else if (value.Id != selectedAnn)
                {
                    // This is reached only when the id differs from the stored one, so reselecting
                    // the current annotation raises no events.
                    ChangeSelection(value);
                }
            }
        }

        /// <summary>
        /// Clears the selected annotation.
        /// </summary>
        private void ClearSelectedAnnotation()
        {
            // Subclasses see SelectionChanged before SelectionCleared.
            OnSelectionChanged();
            OnSelectionCleared();
        }

        /// <summary>
        /// Change the current selectio.
        /// </summary>
        /// <param name="value">The value to be selecte</param>
        private void ChangeSelection(Annotation value)
        {
            // if newly selected value is not null and the OnBeforeSelectionChanged is true, then call OnSelectionChanged
            if (OnBeforeSelectionChanged(value))
            {
                // A subclass can veto the change by returning false from OnBeforeSelectionChanged.
                selectedAnn = value.Id;
                OnSelectionChanged();
            }
        }

        /// <summary>
        /// Called when selection is cleared.
        /// </summary>
        protected virtual void OnSelectionCleared()
        {
        }

        /// <summary>
        /// Called when selection changed.
        /// </summary>
        protected virtual void OnSelectionChanged()
        {
        }

        /// <summary>
        /// Called before the selection is changed.
        /// </summary>
        /// <param name="value">The value to be selected</param>
        /// <returns></returns>
        protected virtual bool OnBeforeSelectionChanged(Annotation value)
        {
            // By default every selection change is allowed.
            return true;
        }

        #endregion

        #region Text Controls

        /// <summary>
        /// Set the text control.
        /// </summary>
        /// <param name="ctl">The text control.</param>
        public void SetTextControl(TextControl ctl)
        {
            txtCtl = ctl.InternalControl;
            // This re-pushes every annotation in the list so the new text control shows them.
            Update();
        }

        /// <summary>
        /// Update all the annotations.
        /// </summary>
        private void Update()
        {
            // Copy the list first. Clearing it raises the clear handlers, which empty idMap and
            // delete every annotation from both controls. AddRange then pushes each saved
            // annotation back through AddAnnotationInternal onto whichever controls are set now.
            // Without the copy nothing would be re-added.
            List<Annotation> tmpAnns = new List<Annotation>(annotationList);

            // empty all our containers
            annotationList.Clear();
            // and reload them
            annotationList.AddRange(tmpAnns);
        }

        #endregion

        #region Internal Collection

        /// <summary>
        /// Both clear events lead to the same full wipe of idMap and both controls.
        /// </summary>
        void annotationList_RemoveAllItems(object sender, NoisyList<Annotation>.RemoveAllItemsEventArgs e)
        {
            InternalClearAll();
        }

        void annotationList_ItemRangeAdded(object sender, NoisyList<Annotation>.ItemRangeAddedEventArgs e)
        {
            foreach (Annotation annotation in e.Collection)
            {
                AddAnnotationInternal(annotation);
            }
        }

        void annotationList_ItemRangeInserted(object sender, NoisyList<Annotation>.ItemRangeInsertedEventArgs e)
        {
            // The insert position is not used; inserted items are handled the same as added ones.
            foreach (Annotation annotation in e.Collection)
            {
                AddAnnotationInternal(annotation);
            }
        }

        void annotationList_ItemRemoved(object sender, NoisyList<Annotation>.ItemRemovedEventArgs e)
        {
            RemoveAnnotationInternal(e.Item);
        }

        void annotationList_ItemRemovedAt(object sender, NoisyList<Annotation>.ItemRemovedAtEventArgs e)
        {
            RemoveAnnotationInternal(e.Item);
        }

        void annotationList_ItemsCleared(object sender, NoisyList<Annotation>.ItemsClearedEventArgs e)
        {
            InternalClearAll();
        }

        /// <summary>
        /// Clear all items.
        /// </summary>
        private void InternalClearAll()
        {
            // clear the ID map.
            idMap.Clear();

            // clear all annotations from the image control.
            if (imgCtl != null)
            {
                imgCtl.DeleteAllAnnotations();
            }
            if (txtCtl != null)
            {
                txtCtl.DeleteAllAnnotations();
            }
        }

        void annotationList_ItemInserted(object sender, NoisyList<Annotation>.ItemInsertedEventArgs e)
        {
            AddAnnotationInternal(e.Item);
        }

        void annotationList_ItemAdded(object sender, NoisyList<Annotation>.ItemAddedEventArgs e)
        {
            AddAnnotationInternal(e.Item);
        }

        #endregion

        #region Annotation List Methods

        /// <summary>
        /// Clear all annotations.
        /// </summary>
        public void ClearAnnotations()
        {
            annotationList.Clear();
        }

        /// <summary>
        /// Add an annotation.
        /// </summary>
        /// <param name="annotation"></param>
        public void AddAnnotation(Annotation annotation)
        {
            annotationList.Add(annotation);
        }

        /// <summary>
        /// Removes an annotation from the image and text control and annotation map.
        /// </summary>
        /// <param name="annotation"></param>
        private void RemoveAnnotationInternal(Annotation annotation)
        {
            // delete the mapping
            idMap.Remove(annotation.Id);

            // clear from image control
            if (imgCtl != null)
            {
                imgCtl.DeleteAnnotation(annotation.Id);
            }

            // clear from text control
            if (txtCtl != null)
            {
                txtCtl.DeleteAnnotation(annotation.Id);
            }
        }

        /// <summary>
        /// Removes an annotation from the list.
        /// </summary>
        /// <param name="annotation"></param>
        public void RemoveAnnotation(Annotation annotation)
        {
            annotationList.Remove(annotation);
        }

        /// <summary>
        /// Loads annotations from a file.
        /// </summary>
        /// <param name="annotationFile">The file holding the annotation.</param>
        public void LoadAnnotations(string annotationFile)
        {
            AnnotationUtility util = new AnnotationUtility(annotationFile);

            // set to empty
            annotationList.Clear();

            // now add our items.
            annotationList.AddRange(util.Annotations);
        }

        /// <summary>
        /// Saves an annotation to a file.
        /// </summary>
        /// <param name="annotationFile">The annotation file.</param>
        public void SaveAnnotations(string annotationFile)
        {
            AnnotationUtility util = new AnnotationUtility(annotationFile);

            // set to empty
            util.Annotations.Clear();

            // now add our items
            util.AddAnnotations(annotationList);

            // Close is called only after the items are added.
            util.Close();
        }

        #endregion

        #region Annotations

        /// <summary>
        /// Gets the list of annotations.
        /// </summary>
        public IList<Annotation> Annotations
        {
            // This is the live list, not a copy. Changes made by callers raise the same events and
            // reach the controls.
            get { return annotationList; }
        }

        #endregion

        #region Annotation Methods

        /// <summary>
        /// Adds an annotation.
        /// </summary>
        /// <param name="annotation"></param>
        private void AddAnnotationInternal(Annotation annotation)
        {
            // record internally
            idMap[annotation.Id] = annotation;

            // Each cast below requires the Type tag to match the runtime class; a mismatch throws
            // InvalidCastException.
            switch (annotation.Type)
            {
                case BPIClientLib.BPAnnotationTypeEx.BPE_AN_TYPE_ATTACHMENT:
                    this.AddAttachmentAnnotation((AttachmentAnnotation)annotation);
                    break;
                case BPIClientLib.BPAnnotationTypeEx.BPE_AN_TYPE_BITMAP:
                    this.AddBitmapAnnotation((BitmapAnnotation)annotation);
                    break;
                case BPIClientLib.BPAnnotationTypeEx.BPE_AN_TYPE_BLACKOUT:
                    this.AddRedaction((LinkedAnnotation)annotation);
                    break;
                case BPIClientLib.BPAnnotationTypeEx.BPE_AN_TYPE_CALLOUT:
                    this.AddCallout((CalloutAnnotation)annotation);
                    break;
                case BPIClientLib.BPAnnotationTypeEx.BPE_AN_TYPE_FREEHAND:
                    this.AddFreehand((VectorAnnotation)annotation);
                    break;
                case BPIClientLib.BPAnnotationTypeEx.BPE_AN_TYPE_HIGHLIGHT:
                    this.AddHighlight((LinkedAnnotation)annotation);
                    break;
                case BPIClientLib.BPAnnotationTypeEx.BPE_AN_TYPE_LINE:
                    this.AddLine((LineAnnotation)annotation);
                    break;
                case BPIClientLib.BPAnnotationTypeEx.BPE_AN_TYPE_POLYGON:
                    this.AddPolygon((VectorAnnotation)annotation);
                    break;
                case BPIClientLib.BPAnnotationTypeEx.BPE_AN_TYPE_RECTANGLE:
                    this.AddRectangle((RectangleAnnotation)annotation);
                    break;
                case BPIClientLib.BPAnnotationTypeEx.BPE_AN_TYPE_STAMP:
                    this.AddStamp((StampAnnotation)annotation);
                    break;
                case BPIClientLib.BPAnnotationTypeEx.BPE_AN_TYPE_STICKYNOTE:
                    this.AddStickyNote((StickyNoteAnnotation)annotation);
                    break;
                case BPIClientLib.BPAnnotationTypeEx.BPE_AN_TYPE_STRIKEOUT:
                    this.AddStrikeout((LinkedAnnotation)annotation);
                    break;
                case BPIClientLib.BPAnnotationTypeEx.BPE_AN_TYPE_TEXTBOX:
                    this.AddTextbox((TextboxAnnotation)annotation);
                    break;
                case BPIClientLib.BPAnnotationTypeEx.BPE_AN_TYPE_UNDERLINE:
                    this.AddUnderline((LinkedAnnotation)annotation);
                    break;
                // Watermarks stay in the list and idMap but are never drawn. Unlisted types fall
                // to default and are treated the same way without logging.
                case BPIClientLib.BPAnnotationTypeEx.BPE_AN_TYPE_WATERMARK:
                    // waterMark not supported
                    ScanningLogger.Current.Debug("Unknown annotation");
                    break;
                default:
                    break;
            }

        }

        private Rectangle CalculateAnnRectsFromRect(List<Rectangle> rectangles)
        {
            // Only the first rectangle is returned; an empty list throws
            // ArgumentOutOfRangeException.
            return rectangles[0];
        }

        /// <summary>
        /// Add an annotation.
        /// </summary>
        /// <param name="annotation"></param>
        private void AddUnderline(LinkedAnnotation annotation)
        {
            this.AddLinkedAnnotation(annotation, ImageAnnotationType.Underline);
        }

        /// <summary>
        /// Add an annotation.
        /// </summary>
        /// <param name="annotation"></param>
        private void AddTextbox(TextboxAnnotation annotation)
        {
            int state = CalculateState(annotation);
            this.AddAnnotation(annotation.Id, ImageAnnotationType.Textbox, annotation.Rectangle, state);
            this.SetAnnText(annotation.Id, annotation.Text);

            this.SetAnnProperty(annotation.Id, ImageAnnotationDrawProperty.FillColor, annotation.FillColor);
            this.SetAnnProperty(annotation.Id, ImageAnnotationDrawProperty.LineColor, annotation.LineColor);
            this.SetAnnProperty(annotation.Id, ImageAnnotationDrawProperty.LineWidth, annotation.Thickness);
            this.SetAnnProperty(annotation.Id, ImageAnnotationDrawProperty.LineStyle, annotation.LineStyle);
            this.SetAnnProperty(annotation.Id, ImageAnnotationDrawProperty.Opacity, annotation.Opacity);
        }

        /// <summary>
        /// Calculates the state for an annotation.
        /// </summary>
        /// <param name="annotation"></param>
        private int CalculateState(Annotation annotation)
        {
            // Flags are OR'd together. For example, a read-only hidden annotation gives ReadOnly |
            // Hidden, and a visible, unmodified, unselected one stays Default.
            ImageAnnoationState state = ImageAnnoationState.Default;
            if (annotation.IsReadOnly)
            {
                state |= ImageAnnoationState.ReadOnly;
            }
            if (annotation.IsSelected)
            {
                state |= ImageAnnoationState.Selected;
            }
            if (!annotation.IsVisible)
            {
                state |= ImageAnnoationState.Hidden;
            }
            if (annotation.IsModified)
            {
                state |= ImageAnnoationState.Modified;
            }
            // The && short-circuits, so the cast to RedactionAnnotation happens only for blackout
            // annotations. A blackout annotation of any other class throws InvalidCastException.
            if (annotation.Type == BPIClientLib.BPAnnotationTypeEx.BPE_AN_TYPE_BLACKOUT &&
                ((RedactionAnnotation)annotation).IsSeeThru)
            {
                state |= ImageAnnoationState.SeeThru;
            }

            return (int)state;
        }

        /// <summary>
        /// Add an annotation.
        /// </summary>
        /// <param name="annotation"></param>
        private void AddStrikeout(LinkedAnnotation annotation)
        {
            this.AddLinkedAnnotation(annotation, ImageAnnotationType.Strikeout);
        }

        /// <summary>
        /// Add an annotation.
        /// </summary>
        /// <param name="annotation"></param>
        private void AddStickyNote(StickyNoteAnnotation annotation)
        {
            int state = CalculateState(annotation);
            // A sticky note is placed at a single point, sent as a zero-size rectangle.
            this.AddAnnotation(annotation.Id, ImageAnnotationType.StickyNote, new Rectangle(annotation.X, annotation.Y, 0, 0), state);
            this.SetAnnText(annotation.Id, annotation.Text);
            this.SetAnnProperty(annotation.Id, ImageAnnotationDrawProperty.FillColor, annotation.Color);
        }

        /// <summary>
        /// Add an annotation.
        /// </summary>
        /// <param name="annotation"></param>
        private void AddStamp(StampAnnotation annotation)
        {
            // An annotation with null or empty data is not added to the controls at all, though it
            // remains in the list and idMap.
            if(annotation.Data == null || annotation.Data.Length == 0)
            {
                //no data, we'll ignore, since VI returns invalid HRESULT if we attempt to add the annotation
                return;
            }

            int state = CalculateState(annotation);
            this.AddAnnotation(annotation.Id, ImageAnnotationType.Stamp, annotation.Rectangle, state);
            this.SetAnnData(annotation.Id, annotation.Data);
            //stamp text from BPXML not supported. ignoring
            this.SetAnnProperty(annotation.Id, ImageAnnotationDrawProperty.FillColor, annotation.FillColor.ToArgb());
            //stamp foreground from BPXML not supported. ignoring
            this.SetAnnProperty(annotation.Id, ImageAnnotationDrawProperty.Opacity, annotation.Opacity);
            // this is not set before setAnnData because of the way stamp rotation is implemented in the images control.
            this.SetAnnProperty(annotation.Id, ImageAnnotationDrawProperty.StampRotation, (int)annotation.Rotation);
            // do this manually because the image control hardcodes height and width to be 10.
            this.SetAnnPosition(annotation.Id, annotation.Rectangle);
        }
        /// <summary>
        /// Add an annotation.
        /// </summary>
        /// <param name="annotation"></param>
        private void AddRectangle(RectangleAnnotation annotation)
        {
            int state = CalculateState(annotation);
            this.AddAnnotation(annotation.Id, ImageAnnotationType.Rectangle, annotation.Rectangle, state);
            //rectangle annotation type text is not supported. ignoring
            this.SetAnnProperty(annotation.Id, ImageAnnotationDrawProperty.FillColor, annotation.FillColor);
            this.SetAnnProperty(annotation.Id, ImageAnnotationDrawProperty.LineColor, annotation.LineColor);
            this.SetAnnProperty(annotation.Id, ImageAnnotationDrawProperty.LineWidth, annotation.Thickness);
            //rectangle annotation type text font size is not supported. ignoring
            this.SetAnnProperty(annotation.Id, ImageAnnotationDrawProperty.LineStyle, annotation.LineStyle);
            //rectangle annotation type text font color is not supported. ignoring
            this.SetAnnProperty(annotation.Id, ImageAnnotationDrawProperty.Opacity, annotation.Opacity);

        }

        /// <summary>
        /// Add an annotation.
        /// </summary>
        /// <param name="annotation"></param>
        private void AddPolygon(VectorAnnotation annotation)
        {
            AddVectorAnnotation(annotation, ImageAnnotationType.Polygon);
        }


        /// <summary>
        /// Add a line annotation.
        /// </summary>
        /// <param name="annotation">The line annotation.</param>
        private void AddLine(LineAnnotation annotation)
        {
            int state = CalculateState(annotation);

            if (imgCtl != null)
            {
                // The line is sent as its first two points, so Points must hold at least two
                // entries or ArgumentOutOfRangeException is thrown. It is sent straight to the
                // control rather than through AddAnnotation.
                imgCtl.AddAnnotation(annotation.Id, 12, annotation.Points[0].X, annotation.Points[0].Y, annotation.Points[1].X, annotation.Points[1].Y, state);
            }

            // The end colour is stored as the fill colour. BeginStyle maps to the tail style and
            // EndStyle to the head style.
            this.SetAnnProperty(annotation.Id, ImageAnnotationDrawProperty.FillColor, annotation.EndColor);
            this.SetAnnProperty(annotation.Id, ImageAnnotationDrawProperty.LineStyle, annotation.LineStyle);
            this.SetAnnProperty(annotation.Id, ImageAnnotationDrawProperty.LineWidth, annotation.Thickness);
            this.SetAnnProperty(annotation.Id, ImageAnnotationDrawProperty.LineColor, annotation.LineColor);
            this.SetAnnProperty(annotation.Id, ImageAnnotationDrawProperty.LineTailStyle, annotation.BeginStyle);
            this.SetAnnProperty(annotation.Id, ImageAnnotationDrawProperty.LineHeadStyle, annotation.EndStyle);
            this.SetAnnProperty(annotation.Id, ImageAnnotationDrawProperty.Opacity, annotation.Opacity);
        }

        /// <summary>
        /// Add an annotation.
        /// </summary>
        /// <param name="annotation"></param>
        private void AddHighlight(LinkedAnnotation annotation)
        {
            this.AddLinkedAnnotation(annotation, ImageAnnotationType.Highlight);
        }

        /// <summary>
        /// Add an annotation.
        /// </summary>
        /// <param name="annotation"></param>
        private void AddFreehand(VectorAnnotation annotation)
        {
            AddVectorAnnotation(annotation, ImageAnnotationType.Freehand);
        }

        /// <summary>
        /// Add an annotation.
        /// </summary>
        /// <param name="annotation"></param>
        private void AddCallout(CalloutAnnotation annotation)
        {
            int state = CalculateState(annotation);
            this.AddAnnotation(annotation.Id, ImageAnnotationType.Callout, annotation.Rectangle, state);
            this.SetAnnProperty(annotation.Id, ImageAnnotationDrawProperty.FocusX, annotation.FocusX);
            this.SetAnnProperty(annotation.Id, ImageAnnotationDrawProperty.FocusY, annotation.FocusY);
            this.SetAnnText(annotation.Id, annotation.Text);
            this.SetAnnProperty(annotation.Id, ImageAnnotationDrawProperty.FillColor, annotation.FillColor);
            this.SetAnnProperty(annotation.Id, ImageAnnotationDrawProperty.LineColor, annotation.LineColor);
            this.SetAnnProperty(annotation.Id, ImageAnnotationDrawProperty.LineWidth, annotation.Thickness);
            //Note that the Line Font Size, Line Text Color are not supported properties, so this annotation will > not show any text. The Line color and line width > do seem to actually work, all other line properties
            this.SetAnnProperty(annotation.Id, ImageAnnotationDrawProperty.LineStyle, annotation.LineStyle);
            // The callout's focus style is carried by the line head style property.
            this.SetAnnProperty(annotation.Id, ImageAnnotationDrawProperty.LineHeadStyle, annotation.FocusStyle);
            this.SetAnnProperty(annotation.Id, ImageAnnotationDrawProperty.Opacity, annotation.Opacity);
        }

        /// <summary>
        /// Add an annotation.
        /// </summary>
        /// <param name="annotation"></param>
        private void AddRedaction(LinkedAnnotation annotation)
        {
            this.AddLinkedAnnotation(annotation, ImageAnnotationType.Blackout);
        }

        /// <summary>
        /// Add an annotation.
        /// </summary>
        /// <param name="annotation"></param>
        private void AddBitmapAnnotation(BitmapAnnotation annotation)
        {
            int state = CalculateState(annotation);
            this.AddAnnotation(annotation.Id, ImageAnnotationType.Bitmap, annotation.Rectangle, state);
            // Unlike a stamp, a bitmap is still added when it has no data; only the data call is
            // skipped.
            if (annotation.Data != null && annotation.Data.Length != 0)
            {
                this.SetAnnData(annotation.Id, annotation.Data);
            }
            this.SetAnnProperty(annotation.Id, ImageAnnotationDrawProperty.Opacity, annotation.Opacity);
            // this is not set before setAnnData because of the way stamp rotation is implemented in the images control.
            this.SetAnnProperty(annotation.Id, ImageAnnotationDrawProperty.StampRotation, (int)annotation.Rotation);
            this.SetAnnPosition(annotation.Id, annotation.Rectangle);
        }

        /// <summary>
        /// Add an annotation.
        /// </summary>
        /// <param name="annotation"></param>
        private void AddAttachmentAnnotation(AttachmentAnnotation annotation)
        {
            int state = CalculateState(annotation);
            // An attachment is a point marker; its file name is stored as the annotation text.
            this.AddAnnotation(annotation.Id, ImageAnnotationType.Attachment, new Rectangle(annotation.X, annotation.Y, 0, 0), state);
            this.SetAnnText(annotation.Id, annotation.Filename);

        }

        /// <summary>
        /// Add a linked annotation.
        /// </summary>
        /// <param name="annotation">The linked annotation.</param>
        /// <param name="imageAnnotationType">The image annotation type.</param>
        private void AddLinkedAnnotation(LinkedAnnotation annotation, ImageAnnotationType imageAnnotationType)
        {
            // With no image control only the text range is set, and with no text control only the
            // image rectangle is set.
            if (imgCtl != null)
            {
                // The image control takes one bounding rectangle, so only the first rectangle is
                // drawn whatever the count. An empty Rectangles list reaches anns[0] below and
                // throws IndexOutOfRangeException.
                if (annotation.Rectangles.Count == 1)
                {
                    this.AddAnnotation(annotation.Id, imageAnnotationType, annotation.Rectangles[0], CalculateState(annotation));
                }
                else
                {
                    Rectangle[] anns = annotation.Rectangles.ToArray();
                    //Annotation rectangle only supports 1 bounding rectangle
                    this.AddAnnotation(annotation.Id, imageAnnotationType, anns[0], CalculateState(annotation));
                }
                this.SetAnnProperty(annotation.Id, ImageAnnotationDrawProperty.FillColor, annotation.Color);
            }

            if (txtCtl != null)
            {
                // The text control addresses the annotation by character range Start..End. The
                // ARGB colour is reinterpreted as unsigned in the default unchecked context. For
                // example, opaque red is -65536 as an int and 4294901760 as a uint.
                txtCtl.SetAnnotation(annotation.Id, 0, annotation.Start, annotation.End, (uint)annotation.Color.ToArgb());
            }
        }

        /// <summary>
        /// Add a vector annotation.
        /// </summary>
        /// <param name="annotation">The vector annotation.</param>
        /// <param name="imageAnnotationType">The image annotation type.</param>
        private void AddVectorAnnotation(VectorAnnotation annotation, ImageAnnotationType imageAnnotationType)
        {
            int state = CalculateState(annotation);
            // The rectangle passed here is empty; the shape comes only from the point data set
            // below.
            this.AddAnnotation(annotation.Id, imageAnnotationType, Rectangle.Empty, state);

            int pointSize = Marshal.SizeOf(typeof(POINT));
            // This is the byte width of one int coordinate (4). It is the offset of Y inside each
            // POINT slot.
            int floatSize = Marshal.SizeOf(typeof(System.Int32));

            // The buffer holds one POINT-sized slot per point: X at i * pointSize and Y four bytes
            // after it. For example, with an 8-byte POINT and three points, the buffer is 24 bytes
            // and the second point's X is at 8 and its Y at 12. With no points the array is
            // zero-length.
            byte[] data = new byte[pointSize * annotation.Points.Count];

            for (int i = 0; i < annotation.Points.Count; i++)
            {
                // write data into image control using setAnnData instead
                BitConverter.GetBytes(annotation.Points[i].X).CopyTo(data, (i * pointSize));
                BitConverter.GetBytes(annotation.Points[i].Y).CopyTo(data, ((i * pointSize) + floatSize));
            }

            this.SetAnnData(annotation.Id, data);

            this.SetAnnProperty(annotation.Id, ImageAnnotationDrawProperty.LineStyle, annotation.LineStyle);
            this.SetAnnProperty(annotation.Id, ImageAnnotationDrawProperty.LineColor, annotation.LineColor);
            this.SetAnnProperty(annotation.Id, ImageAnnotationDrawProperty.LineWidth, annotation.Thickness);
            this.SetAnnProperty(annotation.Id, ImageAnnotationDrawProperty.Opacity, annotation.Opacity);
        }

        public POINT PointToPoint(Point p)
        {
            return new POINT(p.X, p.Y);
        }

        private void AddAnnotation(int id, ImageAnnotationType imageAnnotationType, System.Drawing.Rectangle rect, int state)
        {
            if (imgCtl != null)
            {
                // The control takes edges, not size. For example, Rectangle(10, 20, 30, 40) is
                // sent as left 10, top 20, right 40, bottom 60.
                imgCtl.AddAnnotation(id, (int)imageAnnotationType, rect.Left, rect.Top, rect.Right, rect.Bottom, state);
            }
        }
        private void SetAnnProperty(int id, ImageAnnotationDrawProperty imageAnnotationDrawProperty, Color color)
        {
            if (imgCtl != null)
            {
                // Colours are passed as their 32-bit ARGB value.
                imgCtl.set_AnnProperty(id, (int)imageAnnotationDrawProperty, color.ToArgb());
            }

        }
        private void SetAnnProperty(int id, ImageAnnotationDrawProperty imageAnnotationDrawProperty, int value)
        {
            if (imgCtl != null)
            {
                imgCtl.set_AnnProperty(id, (int)imageAnnotationDrawProperty, value);
            }
        }
        private void SetAnnPosition(int id, Rectangle rectangle)
        {
            if (imgCtl != null)
            {
                // The edges are sent the same way as in AddAnnotation: right = X + Width, bottom =
                // Y + Height.
                imgCtl.SetAnnPosition(id, rectangle.Left, rectangle.Top, rectangle.Right, rectangle.Bottom);
            }
        }
        private void SetAnnData(int id, Array data)
        {
            object bytes = data;
            // The VariantWrapper makes COM interop pass the array inside a VARIANT by reference,
            // which is what the control's ref parameter takes.
            bytes = new VariantWrapper(data);
            if (imgCtl != null)
            {
                imgCtl.SetAnnData(id, ref bytes);
                imgCtl.GetAnnData(id);
            }
        }
        private void SetAnnText(int id, string text)
        {
            if (imgCtl != null)
            {
                imgCtl.set_AnnText(id, text);
            }
        }
        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
