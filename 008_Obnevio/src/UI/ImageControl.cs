/*
 * Hosts an AxHost imaging control (imgCtl) inside a WinForms user control and exposes it as an
 * image viewer and backend item. A cached zoom-fit mode is kept in step with the control and
 * applied again each time a non-empty file is loaded. When an IZoneItem is assigned, its zones are
 * drawn as rectangle annotations whose ids equal the zone ids. Zone collection events push changes
 * into the control, and the control's annotation events (change, select, delete request) write
 * user edits back into the zones. Visibility is tracked in a private flag, and Tab is handled here
 * so that it moves focus instead of going to the hosted control.
 */
#pragma warning disable 1591
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obnevio.BatchProcessor;
using Obnevio.BatchProcessor.ComponentModel;
using LFAnnType = Obnevio.UI.WelveRixAnnType;
using LFDISPFlag = Obnevio.UI.WelveRixDispFlag;
using EM = Obnevio.UI.WelveRixEditMode;
using FH = Obnevio.UI.WelveRixFilterMode;
using Gama = Obnevio.UI.WelveRixGamma;
using GR = Obnevio.UI.WelveRixGridAndRulors;
using NP = Obnevio.UI.WelveRixNegative;
using IP = Obnevio.UI.WelveRixPlunge;
using LFPointerStyle = Obnevio.UI.WelveRixPointerStyle;
using RR = Obnevio.UI.WelveRixRedaRectFlag;
using RSD = Obnevio.UI.WelveRixReleaseMode;
using RT = Obnevio.UI.WelveRixRectType;
using Rota = Obnevio.UI.WelveRixRotationAngle;
using SP = Obnevio.UI.WelveRixSetProp;
using TM = Obnevio.UI.WelveRixToolMode;

namespace Obnevio.UI
{
    /// <summary>
    /// Name, Description and Visible are declared with new, so their change events fire only when
    /// the code goes through this class; a caller holding a plain Control reference reaches the
    /// base members and raises none of them.
    /// </summary>
    public class ImageControl : UserControl, IImageViewer, IBackendItemWithKey, IBackendItem, IImageViewerTools
    {
        #region Events/Delegates
        /// <summary>
        /// Lets the Zoom getter run GetZoom on the UI thread through Invoke, which returns the int
        /// boxed as object.
        /// </summary>
        private delegate int GetZoomDelegate();
        #endregion // Events/Delegates

        #region Fields
        /// <summary>
        /// Cached fit mode, applied by the Filename setter to each newly loaded image. It starts as
        /// FitWidth, is set to None by ZoomIn and ZoomOut, and is read back from the control by
        /// GetZoom, SetZoom and UpdateZoomPercent.
        /// </summary>
        private ImageZoomFit zoomFit = ImageZoomFit.FitWidth;
        /// <summary>
        /// Pre-incremented by TestAddAnn, so the first test annotation gets id 1, the next id 2,
        /// and so on.
        /// </summary>
        private int testId;
        /// <summary>
        /// Logical visibility returned by the Visible property; base.Visible is pushed back toward
        /// it in ImageControl_VisibleChanged.
        /// </summary>
        private bool visible;
        /// <summary>
        /// Guard that lets ImageControl_VisibleChanged reassign base.Visible once without looping,
        /// because that reassignment raises VisibleChanged again.
        /// </summary>
        private bool triedToSetVisible;
        private IZoneItem zoneItem;
        private int lastSelectedAnnId = -1;
        private System.ComponentModel.IContainer components;
        private AxInterop.AlleNia.AxWelveRix imgCtl;
        #endregion // Fields

        #region Constructors/Initializers

       

        public ImageControl()
        {
            InitializeComponent();

            // Seeds the flag from the real base value before the handler is attached, so the first
            // comparison in ImageControl_VisibleChanged starts from matching states.
            this.visible = base.Visible;

            // base. is required here because this class's own VisibleChanged event hides the
            // inherited one.
            base.VisibleChanged += new EventHandler(ImageControl_VisibleChanged);

            this.imgCtl.ToolMode = (short)ImageControlTools.Hand;
            this.imgCtl.SeeThruRedactions = true;

            //add context menu items
            imgCtl.SetContextMenuItem((short)ContextMenuIndexes.ZoomIn, 0, Resources.ZoomIn, 0, 0);
            imgCtl.SetContextMenuItem((short)ContextMenuIndexes.ZoomOut, 0, Resources.ZoomOut, 0, 0);
            imgCtl.SetContextMenuItem((short)ContextMenuIndexes.ZoomFitWidth, 0, Resources.ZoomFitWidth, 0, 0);
            imgCtl.SetContextMenuItem((short)ContextMenuIndexes.ZoomFitHeight, 0, Resources.ZoomFitHeight, 0, 0);
        }
        #endregion // Constructors/Initializers

        #region Properties

        internal AxInterop.AlleNia.AxWelveRix InternalControl
        {
            get { return this.imgCtl; }
        }

        /// <summary>
        /// Rotate the image
        /// </summary>
        /// <param name="rotation"></param>
        public void RotateImage(ImageRotation rotation)
        {
            const int WELVERIX_ALWAYS_COMPRESS_ROTATED = 75;

            IBPOptionsEx bpOptionsEx = BPManager.Instance.Options as IBPOptionsEx;
            // A null options object or one that does not implement IBPOptionsEx fails the 'is
            // object' test, so JPEG compression defaults to on.
            bool useJPEGCompression = bpOptionsEx is object ? bpOptionsEx.GetOption<bool>("UseJPEGCompression") : true;
            // Set before RotateImageFile so that the rotation uses the chosen compression setting.
            imgCtl.set_ControlProperty(WELVERIX_ALWAYS_COMPRESS_ROTATED, useJPEGCompression ? 1 : 0);

            imgCtl.RotateImageFile((short)rotation);
        }

        /// <summary>
        /// Zooms out
        /// </summary>
        public void ZoomOut()
        {
            imgCtl.ZoomOut();

            // A manual zoom step drops the cached fit, so the next file loads with ZoomFit None
            // instead of being refitted.
            this.zoomFit = ImageZoomFit.None;
        }

        /// <summary>
        /// Zooms in
        /// </summary>
        public void ZoomIn()
        {
            imgCtl.ZoomIn();

            this.zoomFit = ImageZoomFit.None;
        }

        /// <summary>
        /// Sets the zoom fit
        /// </summary>
        /// <param name="fit"></param>
        public void ZoomFit(ImageZoomFit fit)
        {
            // Both the cache and the control are updated; the cache is the value Filename
            // reapplies later.
            this.zoomFit = fit;
            imgCtl.ZoomFit = (short)fit;
        }

        /// <summary>
        /// Gets / sets the zoom
        /// </summary>
        public int Zoom
        {
            get
            {
                // Calls from another thread are marshalled to the UI thread; Invoke returns
                // object, which is unboxed to int.
                if (this.InvokeRequired)
                {
                    
                    GetZoomDelegate del = new GetZoomDelegate(GetZoom);
                    return (int)this.Invoke(del);
                }
                else
                {
                    return GetZoom();
                }
            }
            set
            {
                if (this.InvokeRequired)
                {
                    var del = new Action<int>(SetZoom);
                    this.Invoke(del, value);
                }
                else
                {
                    SetZoom(value);
                }
            }
        }

        private int GetZoom()
        {
            // Reading the zoom also refreshes the cached fit from the control, so a fit mode
            // changed inside the control is picked up here.
            this.zoomFit = imgCtl.ZoomFit != (short)ImageZoomFit.None ? (ImageZoomFit)imgCtl.ZoomFit : ImageZoomFit.None;
            return imgCtl.ZoomPercent;
        }

        private void SetZoom(int value)
        {
            // The value is narrowed to short without a range check, so input above 32767 wraps,
            // for example 40000 becomes -25536. The control is written only when the value differs
            // from its current one.
            if (imgCtl.ZoomPercent != (short)value)
            {
                imgCtl.ZoomPercent = (short)value;
            }
            // The cache is updated only while the control still reports a fit. If the control
            // reports None, the previous cached fit is kept.
            if (imgCtl.ZoomFit != (short)ImageZoomFit.None)
            {
                zoomFit = (ImageZoomFit)imgCtl.ZoomFit;
            }
        }

        /// <summary>
        /// Gets/sets the image file
        /// </summary>
        public string Filename
        {
            get { return imgCtl.FileName; }
            set
            {
                // Assigning the current file name again does nothing, so the fit is not reapplied.
                if (imgCtl.FileName != value)
                {
                    imgCtl.FileName = value;

                    // A new image gets the cached fit mode. A null or empty name unloads the file,
                    // and Refresh repaints the cleared view.
                    if (!String.IsNullOrEmpty(value))
                        imgCtl.ZoomFit = (short)zoomFit;
                    else
                        imgCtl.Refresh();
                }
            }
        }

        /// <summary>
        /// Ads an annotation
        /// </summary>
        public void TestAddAnn()
        {
            // Creates a test ellipse from (10,0) to (200,200) with the next testId, labelled with
            // that id and styled like zone annotations. Its ids can collide with zone ids, since
            // both share the control's id space.
            imgCtl.AddAnnotation(++testId, (int)LFAnnType.ellipse, 10, 0, 200, 200, 0);
            imgCtl.set_AnnText(testId, testId.ToString());
            imgCtl.set_AnnProperty(testId, (int)WelveRixAnnStyleProperty.AnnPropShadowStyle, -1);
            imgCtl.set_AnnProperty(testId, (int)WelveRixAnnStyleProperty.AnnPropLineColor, Color.Black.ToArgb());
            imgCtl.set_AnnProperty(testId, (int)WelveRixAnnStyleProperty.AnnPropLineWidth, 2);
        }

        /// <summary>
        /// Gets/sets the current tool mode
        /// </summary>
        public ImageControlTools CurrentTool
        {
            // Converts between ImageControlTools and the control's short tool mode by plain casts,
            // with no validation.
            get { return (ImageControlTools)imgCtl.ToolMode; }
            set { imgCtl.ToolMode = (short)value; }
        }

        #endregion // Properties

        #region Interface Implementations
        #region IBackendItemWithKey

        /// <summary>
        /// Event raised when the backend item's name changes
        /// </summary>
        public event NameChangedEventHandler NameChanged;

        /// <summary>
        /// Event raised when the zoom percentage changes
        /// </summary>
        public event ZoomChangedEventHandler ZoomChanged;

        /// <summary>
        /// Event raised when the backend item's description changes
        /// </summary>
        /// <remarks>The <see cref="Control.Text"/> property is used as the description</remarks>
        public event DescriptionChangedEventHandler DescriptionChanged;

        /// <summary>
        /// Event raised when the Visible property changes
        /// </summary>
        public new event EventHandler VisibleChanged;

        /// <summary>
        /// Raises NameChanged with the old and new names only when the value actually changes.
        /// </summary>
        public new string Name
        {
            get { return base.Name; }
            set
            {
                if (base.Name != value)
                {
                    string oldName = base.Name;
                    base.Name = value;

                    if (this.NameChanged != null)
                        this.NameChanged(this, new NameChangedEventArgs(oldName, value));
                }
            }
        }

        /// <summary>
        /// Stored in Control.Text; DescriptionChanged fires only on a real change.
        /// </summary>
        public string Description
        {
            get { return this.Text; }
            set
            {
                if (this.Text != value)
                {
                    string oldText = this.Text;
                    this.Text = value;

                    if (this.DescriptionChanged != null)
                        this.DescriptionChanged(this, new DescriptionChangedEventArgs(oldText, value));
                }
            }
        }

        /// <summary>
        /// The flag is updated before base.Visible is assigned. That way the base VisibleChanged
        /// handler, which runs during the assignment, finds the two equal and only resets its
        /// guard. This class's own VisibleChanged is raised only from this setter.
        /// </summary>
        public new bool Visible
        {
            get { return this.visible; }
            set
            {
                if (this.visible != value)
                {
                    this.visible = value;

                    if (base.Visible != this.visible)
                    {
                        base.Visible = this.visible;
                    }

                    if (this.VisibleChanged != null)
                        this.VisibleChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Every instance returns the same fixed key.
        /// </summary>
        public string Key
        {
            get { return "ImageControl"; }
        }

        public Image Image
        {
            // Always null; the image is reached through imgCtl, not through this property.
            get { return null; }
        }

        public bool IsTabbedDocument
        {
            get { return false; }
        }

        public Control Control
        {
            get { return this; }
        }

        /// <summary>
        /// When base visibility changes outside the Visible setter, it is pushed back to the flag
        /// once. Example: the flag is false and base becomes true; the guard is set, base.Visible
        /// is set to false, and the nested event finds them equal and clears the guard. If the
        /// reassignment does not take, the nested call still sees the guard and clears it, so there
        /// is no loop.
        /// </summary>
        private void ImageControl_VisibleChanged(object sender, EventArgs e)
        {
            if (base.Visible != this.visible && !this.triedToSetVisible)
            {
                this.triedToSetVisible = true;
                base.Visible = this.visible;
            }
            else
                this.triedToSetVisible = false;
        }

        #endregion // IBackendItemWithKey

        #region IImageViewer

        /// <summary>
        /// Gets the image size
        /// </summary>
        public System.Drawing.Size ImageSize
        {
            get { return new System.Drawing.Size(imgCtl.ActualWidth, imgCtl.ActualHeight); }
        }

        /// <summary>
        /// Gets the image DPI
        /// </summary>
        public System.Drawing.Size ImageDpi
        {
            get { return new System.Drawing.Size(imgCtl.dpiX, imgCtl.dpiY); }
        }

        /// <summary>
        /// Forwards to Filename, so the same change check and fit reapplication apply to interface
        /// callers.
        /// </summary>
        string IImageViewer.CurrentImageFile
        {
            get { return Filename; }
            set { Filename = value; }
        }

        #endregion // IImageViewer

        #endregion // Interface Implementations

        #region Event Handlers/Overrides
        /// <summary>
        /// Reports the new percent to listeners as text built with Resources.ZoomFormat, then
        /// resyncs the cached fit, because the control may change its zoom on its own.
        /// </summary>
        private void UpdateZoomPercent(Object sender , AxInterop.AlleNia._DWelveRixEvents_ZoomPercentChangedEvent e)
        {
            if(this.ZoomChanged != null)
            {
                this.ZoomChanged(this, new StringArgs(String.Format(Resources.ZoomFormat, imgCtl.ZoomPercent)));
            }

            this.zoomFit = imgCtl.ZoomFit != (short)ImageZoomFit.None ? (ImageZoomFit)imgCtl.ZoomFit : ImageZoomFit.None;
        }

        /// <summary>
        /// Any tool mode the control asks for is granted unchanged.
        /// </summary>
        private void HandleToolModeRequest(Object sender, AxInterop.AlleNia._DWelveRixEvents_ToolModeRequestEvent e)
        {
            imgCtl.ToolMode = e.nToolMode;
        }

        private void HandleDeleteAnnRequest(Object sender, AxInterop.AlleNia._DWelveRixEvents_DeleteAnnotationRequestEvent e)
        {
            // Deletion is allowed only if the count stays at or above MinimumZones after one
            // removal. Example: with MinimumZones 1, two zones pass (1 <= 1) but one zone fails (1
            // <= 0), and the annotation stays. Without a zone item the request is ignored.
            if (this.zoneItem is object && this.zoneItem.MinimumZones <= this.zoneItem.Zones.Count - 1)
            {
                imgCtl.DeleteAnnotation(e.nID);
                DeleteZone(e.nID, this.zoneItem);
            }
        }

        /// <summary>
        /// Linear search by id; only the first matching zone is removed, and an id with no match
        /// changes nothing.
        /// </summary>
        private void DeleteZone(int zoneId, IZoneItem item)
        {
            for (int i = 0; i < item.Zones.Count; i++)
            {
                if (item.Zones[i].Id == zoneId)
                {
                    zoneItem.Zones.Remove(item.Zones[i]);
                    break;
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="IZoneItem"/>
        /// </summary>
        public IZoneItem ZoneItem
        {
            get { return this.zoneItem; }
            set
            {
                // Reassigning the same instance is ignored, which avoids rebuilding the
                // annotations and subscribing the handlers twice.
                if (!object.ReferenceEquals(this.zoneItem, value))
                {
                    // Handlers are detached from the old collection first, so its later changes no
                    // longer affect the annotations.
                    if (this.zoneItem != null && this.zoneItem.Zones != null)
                    {
                        this.zoneItem.Zones.ZoneAdded -= Zones_ZoneAdded;
                        this.zoneItem.Zones.ZonesAdded -= Zones_ZonesAdded;
                        this.zoneItem.Zones.ZoneChanged -= Zones_ZoneChanged;
                        this.zoneItem.Zones.ZoneRemoved -= Zones_ZoneRemoved;
                        this.zoneItem.Zones.ZonesRemoved -= Zones_ZonesRemoved;
                        this.zoneItem.Zones.SelectedZoneChanged -= Zones_SelectedZoneChanged;
                        this.zoneItem.Zones.ZonesCleared -= Zones_ZonesCleared;

                    }
                    this.zoneItem = value;

                    // Rebuilds the annotations from the new item before its events are attached.
                    ProcessZoneItem();

                    if (this.zoneItem != null && this.zoneItem.Zones != null)
                    {
                        this.zoneItem.Zones.ZoneAdded += Zones_ZoneAdded;
                        this.zoneItem.Zones.ZonesAdded += Zones_ZonesAdded;
                        this.zoneItem.Zones.ZoneChanged += Zones_ZoneChanged;
                        this.zoneItem.Zones.ZoneRemoved += Zones_ZoneRemoved;
                        this.zoneItem.Zones.ZonesRemoved += Zones_ZonesRemoved;
                        this.zoneItem.Zones.SelectedZoneChanged += Zones_SelectedZoneChanged;
                        this.zoneItem.Zones.ZonesCleared += Zones_ZonesCleared;
                    }
                }
            }
        }

        private void Zones_ZoneAdded(object sender, EventArgs<Zone> e)
        {
            AddZoneAnnotation(e.Value);
        }

        private void Zones_ZonesAdded(object sender, EventArgs<Zone[]> e)
        {
            foreach (var zone in e.Value)
                AddZoneAnnotation(zone);
        }

        /// <summary>
        /// Only name and dimension changes are mirrored; other change types are ignored.
        /// </summary>
        private void Zones_ZoneChanged(object sender, ZoneChangedEventArgs e)
        {
            if (e.Type == ZoneChangedType.NameChanged)
                imgCtl.set_AnnText(e.Zone.Id, e.Zone.Name);
            else if (e.Type == ZoneChangedType.DimensionsChanged)
                imgCtl.SetAnnPosition(e.Zone.Id, e.Zone.Left, e.Zone.Top, e.Zone.Right, e.Zone.Bottom);
        }


        private void Zones_ZoneRemoved(object sender, EventArgs<Zone> e)
        {
            imgCtl.DeleteAnnotation(e.Value.Id);
        }

        private void Zones_ZonesRemoved(object sender, EventArgs<Zone[]> e)
        {
            foreach (var zone in e.Value)
                imgCtl.DeleteAnnotation(zone.Id);
        }

        /// <summary>
        /// Selecting no zone sets AnnSelected to -1, which clears the selection in the control.
        /// </summary>
        private void Zones_SelectedZoneChanged(object sender, ChangedEventArgs<Zone> e)
        {
            imgCtl.AnnSelected = e.NewValue is object ? e.NewValue.Id : -1;
            lastSelectedAnnId = e.OldValue is object ? e.OldValue.Id : -1;
        }

        /// <summary>
        /// The cleared zones arrive in the event args and are deleted one by one, so annotations
        /// without a matching zone are not touched.
        /// </summary>
        private void Zones_ZonesCleared(object sender, EventArgs<Zone[]> e)
        {
            foreach (var zone in e.Value)
                imgCtl.DeleteAnnotation(zone.Id);
        }

        /// <summary>
        /// Every annotation is cleared first, test annotations included. With ShowZones false
        /// nothing is drawn here, but the handlers are still attached, so zones added later are
        /// drawn anyway.
        /// </summary>
        private void ProcessZoneItem()
        {
            imgCtl.DeleteAllAnnotations();
            this.lastSelectedAnnId = -1;
            if (this.zoneItem is object && this.zoneItem.ShowZones)
            {
                for (int i = 0; i < this.zoneItem.Zones.Count; i++)
                    AddZoneAnnotation(this.zoneItem.Zones[i]);
            }
        }

        /// <summary>
        /// The zone id doubles as the annotation id; this is how each handler links the two in both
        /// directions. The style matches TestAddAnn: shadow -1, black line, width 2, with the zone
        /// name as text.
        /// </summary>
        private void AddZoneAnnotation(Zone zone)
        {
            imgCtl.AddAnnotation(zone.Id, (int)WelveRixAnnType.rect, zone.Left, zone.Top
                                                          , zone.Right, zone.Bottom, 0);
            imgCtl.set_AnnProperty(zone.Id, (int)WelveRixAnnStyleProperty.AnnPropShadowStyle, -1);
            imgCtl.set_AnnProperty(zone.Id, (int)WelveRixAnnStyleProperty.AnnPropLineColor, Color.Black.ToArgb());
            imgCtl.set_AnnProperty(zone.Id, (int)WelveRixAnnStyleProperty.AnnPropLineWidth, 2);
            imgCtl.set_AnnText(zone.Id, zone.Name);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The key code is taken with the modifiers masked off; Shift being held selects
            // backward movement.
            Keys key = keyData & Keys.KeyCode;
            Boolean reverse = ((keyData & Keys.Shift) == Keys.Shift);
            // Handle TAB key
            if (key == Keys.Tab)
            {
                // Tab moves focus among the form's tab stops, including nested ones, without
                // wrapping, and the result of SelectNextControl is returned as handled.
                Form parent = FindForm();

                if (reverse)
                    return parent.SelectNextControl(this, false, true, true, false);
                else
                    return parent.SelectNextControl(this, true, true, true, false);
            }
            // All other keys get the default handling.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnRightToLeftChanged(EventArgs e)
        {
            base.OnRightToLeftChanged(e);

            // Only the mirror bit of DisplayFlags is set or cleared; the other display flags are
            // kept.
            if (this.RightToLeft == RightToLeft.Yes)
                this.imgCtl.DisplayFlags |= (int)WelveRixDispFlag.DISP_FLAG_MIRROR;
            else
                this.imgCtl.DisplayFlags &= ~(int)WelveRixDispFlag.DISP_FLAG_MIRROR;
        }

        public override bool PreProcessMessage(ref Message msg)
        {
            // For message code 0x0100, the low 16 bits of WParam are read as the key code.
            if (msg.Msg == 0x0100)
            {
                int nVirtKey = msg.WParam.ToInt32();
                Keys keyData = ModifierKeys;
                Keys keyCode = (Keys)(nVirtKey & 0xFFFF);

                // Focus moves forward unless Shift is the only modifier held, so Ctrl+Shift+Tab
                // still goes forward. Unlike ProcessCmdKey, the search runs within this control
                // and wraps.
                if (keyCode == Keys.Tab)
                    return SelectNextControl(this, keyData != Keys.Shift, true, true, true);
            }

            return base.PreProcessMessage(ref msg);
        }

        private void HandleAnnotationChanged(object sender, AxInterop.AlleNia._DWelveRixEvents_AnnotationChangedEvent e)
        {
            // With no zone item, edits made in the control are not written anywhere.
            if (this.zoneItem == null)
                return;
            for (int i = 0; i < zoneItem.Zones.Count; i++)
            {
                Zone zone = zoneItem.Zones[i];
                if (zone.Id == e.nID)
                {
                    // Copies the annotation's text and position back into the matching zone, then
                    // asks the item processor to update the current item under a key such as
                    // "Zone:3".
                    zone.Name = imgCtl.get_AnnText(e.nID);

                    int imageLeft = 0;
                    int imageTop = 0;
                    int imageRight = 0;
                    int imageBottom = 0;

                    // GetAnnPosition fills the four zero-initialized locals by ref.
                    imgCtl.GetAnnPosition(e.nID, ref imageLeft, ref imageTop, ref imageRight, ref imageBottom);
                    zone.SetRectanglePoints(imageLeft, imageTop, imageRight, imageBottom);

                    BPManager.Instance.ItemProcessor.UpdateItem(BPManager.Instance.CurrentItem, "Zone:" + zone.Id.ToString());
                    break;
                }
            }
        }

        private void HandleAnnotationSelected(object sender, AxInterop.AlleNia._DWelveRixEvents_SelectAnnotationEvent e)
        {
            // Recorded before the zone check, so it is updated even when there is no zone item.
            lastSelectedAnnId = e.nID;

            if (this.zoneItem is object && this.zoneItem.Zones is object)
            {
                // An id that matches no zone leaves SelectedIndex unchanged.
                if (e.nID == 0) // None selected, clear selected index
                {
                    this.zoneItem.Zones.SelectedIndex = -1;
                    return;
                }

                for (int i = 0; i < zoneItem.Zones.Count; i++)
                {
                    if (zoneItem.Zones[i].Id == e.nID)
                    {
                        zoneItem.Zones.SelectedIndex = i;
                        break;
                    }
                }
            }
        }
        #endregion // Event Handlers/Overrides

        /// <summary>
        /// Intentionally does nothing for this viewer.
        /// </summary>
        void IImageViewer.EnsureImageVisible()
        {
            // Not Supported
        }

        /// <summary>
        /// Zooms the view to the given rectangle by passing its four values straight to the
        /// control.
        /// </summary>
        void IImageViewerTools.Zoom(int x, int y, int width, int height)
        {
            imgCtl.SetZoomRect(x, y, width, height, 0);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the components container only on explicit disposal; the base class handles
            // the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates imgCtl with its saved OcxState inside a BeginInit/EndInit pair and attaches the
        /// five control events that drive zoom, tool mode and annotation syncing.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImageControl));
            this.imgCtl = new AxInterop.AlleNia.AxWelveRix();
            ((System.ComponentModel.ISupportInitialize)(this.imgCtl)).BeginInit();
            this.SuspendLayout();
            // 
            // imgCtl
            // 
            this.imgCtl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imgCtl.Enabled = true;
            this.imgCtl.Location = new System.Drawing.Point(0, 0);
            this.imgCtl.Name = "imgCtl";
            this.imgCtl.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("imgCtl.OcxState")));
            this.imgCtl.Size = new System.Drawing.Size(150, 150);
            this.imgCtl.TabIndex = 0;
            this.imgCtl.ZoomPercentChanged += new AxInterop.AlleNia._DWelveRixEvents_ZoomPercentChangedEventHandler(this.UpdateZoomPercent);
            this.imgCtl.DeleteAnnotationRequest += new AxInterop.AlleNia._DWelveRixEvents_DeleteAnnotationRequestEventHandler(this.HandleDeleteAnnRequest);
            this.imgCtl.SelectAnnotation += new AxInterop.AlleNia._DWelveRixEvents_SelectAnnotationEventHandler(this.HandleAnnotationSelected);
            this.imgCtl.AnnotationChanged += new AxInterop.AlleNia._DWelveRixEvents_AnnotationChangedEventHandler(this.HandleAnnotationChanged);
            this.imgCtl.ToolModeRequest += new AxInterop.AlleNia._DWelveRixEvents_ToolModeRequestEventHandler(this.HandleToolModeRequest);
            // 
            // ImageControl
            // 
            this.Controls.Add(this.imgCtl);
            this.Name = "ImageControl";
            ((System.ComponentModel.ISupportInitialize)(this.imgCtl)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
