/*
 * Shows a document's image, its text, or both, inside a split container nested in the second panel
 * of an outer split whose first panel starts collapsed. Setting DisplayStyle turns the chosen
 * layout into show, orientation and order flags and applies them on the container's UI thread. The
 * panels' BackColor values (AppWorkspace for the image side, Control for the text side) act as
 * markers, so a child control created later lands on the correct side. The image control may be
 * created lazily: the image-file accessors queue a thread-pool item that posts creation back to
 * the UI thread, while SafeImageControl and TextControl create on demand under their own locks.
 */
using Obnevio;
using Obnevio.BatchProcessor;
using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.BatchProcessor.ComponentModel.LFSO92;
using Obnevio.Project;
using Obnevio.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Obnevio.BatchProcessor.UI
{

	/// <summary>
	/// Control that displays a document's image and text.
	/// </summary>
	public class DisplayControl : UserControl, IImageViewer, IBackendItemWithKey, ITextViewer, IEDocViewer, IAnnotationViewer, IImageViewerTools, IExtendedDisplayControl, IExtendedImageViewer, IExtendedTextViewer
	{
		/// <summary>
		/// Starts as Image, which matches the designer collapsing Panel2, so no layout call is
		/// needed at construction.
		/// </summary>
		private ImageTextDisplayStyle displayStyle = ImageTextDisplayStyle.Image;
		/// <summary>
		/// May be null until one of the creation paths runs; every creation path checks for null
		/// first.
		/// </summary>
		private ImageControl imageControl1;
		private TextControl textControl1;

		public DisplayControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Both controls are created after InitializeComponent because they attach to
			// uxImageTextContainer panels and to annManager. With the designer colors, the image
			// goes into Panel1 (AppWorkspace) and the text into Panel2.
			InitializeImageControl();
			InitializeTextControl();
			TabStop = false;
			imageControl1.TabStop = false;
			// Caches the starting visibility; the hiding Visible property reads this field instead
			// of base.Visible.
			visible = base.Visible;
			// Subscribes to the base event explicitly, because this class declares its own
			// VisibleChanged event that hides the inherited one.
			base.VisibleChanged += new System.EventHandler(ImageControl_VisibleChanged);
			imageControl1.ZoomChanged += new ZoomChangedEventHandler(imageControl1_ZoomChanged);
			uxImageTextContainer.Resize += new EventHandler(uxImageTextContainer_Resize);
		}

		/// <summary>
		/// Lets the current item designer, if any, react whenever the image/text area changes size.
		/// </summary>
		void uxImageTextContainer_Resize(object sender, EventArgs e)
		{
			if (BPManager.Instance.CurrentItemDesigner != null)
			{
				BPManager.Instance.CurrentItemDesigner.onResize();
			}
		}

		private void imageControl1_ZoomChanged(object sender, StringArgs e)
		{
			// The as-cast yields null when no "Image.Zoom" command exists or it is not a
			// CommandChoice, and the update is then skipped.
			CommandChoice cmd = Obnevio.Project.BaseProject.CommandManager["Image.Zoom"] as CommandChoice;
			if (cmd != null)
			{
				cmd.SelectedText = e.StringData;
			}
		}

		/// <summary>
		/// Gets or sets the display style.
		/// </summary>
		/// <value>Current display style.</value>
		public ImageTextDisplayStyle DisplayStyle
		{
			get { return displayStyle; }
			set
			{
				// Assigning the current value does nothing, so the layout is not reapplied.
				if (displayStyle != value)
				{
					displayStyle = value;
					UpdateDisplayStyle();
				}
			}
		}

		#region Accessors
		/// <summary>
		/// Returns the field as is and may return null, unlike SafeImageControl.
		/// </summary>
		public ImageControl ImageControl
		{
			get { return imageControl1; }
		}
		/// <summary>
		/// Creates the image control on first use, under imageCtrlLock, so the delayed creation
		/// path cannot run at the same time.
		/// </summary>
		public ImageControl SafeImageControl
		{
			get
			{
				lock (imageCtrlLock)
				{
					if (imageControl1 == null)
					{
						InitializeImageControl();
					}
					return imageControl1;
				}
			}
		}
		/// <summary>
		/// Creates the text control on demand. The ITextViewer members and the reparenting in
		/// UpdateDisplayStyle go through here.
		/// </summary>
		public TextControl TextControl
		{
			get
			{
				lock (textCtrlLock)
				{
					if (textControl1 == null)
					{
						InitializeTextControl();
					}
					return textControl1;
				}
			}
		}
		/// <summary>
		/// Image and text each use their own lock, so creating one never waits on the other.
		/// </summary>
		private readonly object imageCtrlLock = new object();
		private readonly object textCtrlLock = new object();
		#endregion

		#region Update Display Style
		/// <summary>
		/// Has the same signature as the four-flag overload, so Invoke can call that overload with
		/// boxed arguments.
		/// </summary>
		delegate void UpdateDisplayStyleHandler(bool showImage, bool showText, bool vertical, bool reverse);
		/// <summary>
		/// Every enum value has a case. For example, ImageBelowtext gives showImage and showText
		/// true, vertical true and reverse true, so the panels stack with the text on top and the
		/// image below.
		/// </summary>
		private void UpdateDisplayStyle()
		{
			bool showImage = false, showText = false;
			bool vertical = false, reverse = false;

			switch (displayStyle)
			{
				case ImageTextDisplayStyle.Image:
					showImage = true; showText = false;
					vertical = false; reverse = false;
					break;
				case ImageTextDisplayStyle.Text:
					showImage = false; showText = true;
					vertical = false; reverse = false;
					break;
				case ImageTextDisplayStyle.ImageBeforeText:
					showImage = true; showText = true;
					vertical = false; reverse = false;
					break;
				case ImageTextDisplayStyle.ImageAfterText:
					showImage = true; showText = true;
					vertical = false; reverse = true;
					break;
				case ImageTextDisplayStyle.ImageAboveText:
					showImage = true; showText = true;
					vertical = true; reverse = false;
					break;
				case ImageTextDisplayStyle.ImageBelowtext:
					showImage = true; showText = true;
					vertical = true; reverse = true;
					break;
			}

			// Marshals the layout onto the container's UI thread when needed; otherwise, including
			// before the handle exists, the layout is applied directly.
			if (uxImageTextContainer.InvokeRequired)
				uxImageTextContainer.Invoke(new UpdateDisplayStyleHandler(UpdateDisplayStyle),
					showImage, showText, vertical, reverse);
			else
				UpdateDisplayStyle(showImage, showText, vertical, reverse);
		}
		/// <summary>
		/// Collapsing by panel number works because only non-reversed styles hide a side, and those
		/// styles keep the image in Panel1.
		/// </summary>
		private void UpdateDisplayStyle(bool showImage, bool showText, bool vertical, bool reverse)
		{
			uxImageTextContainer.Panel1Collapsed = !showImage;
			uxImageTextContainer.Panel2Collapsed = !showText;

			// In SplitContainer terms, a stacked layout uses a horizontal splitter, so vertical
			// maps to Orientation.Horizontal.
			uxImageTextContainer.Orientation = vertical ? Orientation.Horizontal : Orientation.Vertical;

			if (reverse)
			{
				// Case: Reverse with no image control
				if (imageControl1 == null)
				{
					// With no image control yet, the marker colors are swapped so a later
					// InitializeImageControl attaches to Panel2 and InitializeTextControl attaches
					// to Panel1.
					uxImageTextContainer.Panel1.BackColor = System.Drawing.SystemColors.Control;
					uxImageTextContainer.Panel2.BackColor = System.Drawing.SystemColors.AppWorkspace;
				}
				// Case: Reverse with image control
				else if (ImageControl.Parent == uxImageTextContainer.Panel1)
				{
					// Suspending layout lets both reparentings lay out once instead of twice.
					uxImageTextContainer.SuspendLayout();
					ImageControl.Parent = uxImageTextContainer.Panel2;
					TextControl.Parent = uxImageTextContainer.Panel1;
					uxImageTextContainer.ResumeLayout();
				}
			}
			else
			{
				// Case: Normal with no image control
				if (imageControl1 == null)
				{
					uxImageTextContainer.Panel1.BackColor = System.Drawing.SystemColors.AppWorkspace;
					uxImageTextContainer.Panel2.BackColor = System.Drawing.SystemColors.Control;
				}
				// Case: Normal with image control
				else if (ImageControl.Parent != uxImageTextContainer.Panel1)
				{
					uxImageTextContainer.SuspendLayout();
					ImageControl.Parent = uxImageTextContainer.Panel1;
					TextControl.Parent = uxImageTextContainer.Panel2;
					uxImageTextContainer.ResumeLayout();
				}
			}
		}
		#endregion

		/// <summary>
		/// Adds the top and bottom tool strips, then moves the fill-docked containers to the front
		/// so that docking places the toolbars first and the containers take the remaining area.
		/// </summary>
		public void SetToolbars(BPToolbar topToolbar, BPToolbar lowerToolbar)
		{
			InitializeToolbar(topToolbar, DockStyle.Top);
			InitializeToolbar(lowerToolbar, DockStyle.Bottom);

			// Fix z-order, bring control containers to front.
			uxThumbViewContainer.BringToFront();
			uxImageTextContainer.BringToFront();
		}
		private void InitializeToolbar(BPToolbar toolbar, DockStyle dockStyle)
		{
			// A null toolbar is skipped. Any other toolbar must be an LfToolbar, or the cast
			// throws.
			if (toolbar != null)
			{
				LfToolbar lfToolbar = (LfToolbar)toolbar;
				ToolStrip toolStrip = LfToolbar.GenerateToolStrip(lfToolbar, true);
				toolStrip.BackColor = System.Drawing.ColorTranslator.FromHtml("#FBFBFB");
				toolStrip.Stretch = true;
				toolStrip.Dock = dockStyle;
				toolStrip.GripStyle = ToolStripGripStyle.Hidden;

				Controls.Add(toolStrip);
				toolStrip.BringToFront();

				// Registers the toolbar as a frame toolbar only if its Id is not already listed,
				// so calling this again adds no duplicate.
				if (!Obnevio.Project.BaseProject.ToolbarSystem.GetFrameToolbarIDs().Contains(toolbar.Id))
				{
					Obnevio.Project.BaseProject.ToolbarSystem.AddFrameToolbar(toolbar.Id, lfToolbar);
				}
			}
		}

		/// <summary>
		/// Gets or sets the ratio of the two preview sections' sizes (on the splitter)
		/// </summary>
		public float SplitterRatio
		{
			get
			{
                // The ratio is taken against height when the panels are stacked and against width
                // otherwise. For example, a distance of 201 over a width of 605 gives about 0.332.
                if (uxImageTextContainer.Orientation == Orientation.Horizontal)
                {
                    return (float)uxImageTextContainer.SplitterDistance / (float)uxImageTextContainer.Height;
                }
                else
                {
                    return (float)uxImageTextContainer.SplitterDistance / (float)uxImageTextContainer.Width;
                }
			}
			set
			{
				try
				{
					int distance = uxImageTextContainer.SplitterDistance;
					if (uxImageTextContainer.Orientation == Orientation.Horizontal)
					{
						// For example, a height of 307 and a value of 0.5 give 153 after
						// truncation.
						distance = (int)(uxImageTextContainer.Height * value);
					}
					else
					{
						distance = (int)(uxImageTextContainer.Width * value);
					}

					// Results of zero or less are ignored. Any exception from SplitterDistance,
					// such as one for an out-of-range value, is swallowed and leaves the old
					// split.
					if (distance > 0)
					{
						uxImageTextContainer.SplitterDistance = distance;
					}
				}
				catch { }
			}
		}

		#region IImageViewer
		string IImageViewer.CurrentImageFile
		{
			get
			{
				// Instead of creating the control on the caller's thread, this schedules its
				// creation and reports no file for now.
				if (ImageControl == null)
				{
					ThreadPool.QueueUserWorkItem(new WaitCallback(DelayLoadImageControl));
					return string.Empty;
				}
				return ImageControl.Filename;
			}
			set
			{
				// Without an image control, a missing, empty or zero-length file only triggers
				// creation. Any other value is posted to SetImage asynchronously, so reading the
				// name right after setting it may still show the old file.
				if (ImageControl == null &&
					(string.IsNullOrEmpty(value) || !File.Exists(value) || new FileInfo(value).Length == 0))
				{
					if (ImageControl == null)
					{
						ThreadPool.QueueUserWorkItem(new WaitCallback(DelayLoadImageControl));
					}
				}
				else
				{
					BeginInvoke(new SetImageHandler(SetImage), value);
				}
			}
		}
		private void DelayLoadImageControl(object state)
		{
			// Make sure we used the ThreadPool object to issue the command above or this will never work.
			BeginInvoke(new VoidDelegate(DelayedInitializeImageControl));
		}
		/// <summary>
		/// Checks again under the lock because SafeImageControl may have created the control since
		/// the work item was queued.
		/// </summary>
		private void DelayedInitializeImageControl()
		{
			lock (imageCtrlLock)
			{
				if (imageControl1 == null)
				{
					InitializeImageControl();
				}
			}
		}
		private delegate void SetImageHandler(string file);
		private void SetImage(string value)
		{
			// Blanking the name first when it matches (ignoring case) makes the assignment that
			// follows a real change instead of a same-value set.
			if (string.Equals(SafeImageControl.Filename, value, StringComparison.InvariantCultureIgnoreCase))
			{
				SafeImageControl.Filename = string.Empty;
			}
			SafeImageControl.Filename = value;

            if (!string.IsNullOrEmpty(value) && System.IO.File.Exists(value))
			{

				Size imageSize = SafeImageControl.ImageSize;
				Size imageDpi = SafeImageControl.ImageDpi;

                // A width or height of -1 is treated as an unknown size, and no details are shown.
                if (BPManager.Instance.StatusBar != null && imageSize.Width != -1 && imageSize.Height != -1)
				{
                    BPManager.Instance.StatusBar.Details = string.Format(Resources.ImageDetailsStatusMessage,
						imageSize.Width, imageSize.Height, imageDpi.Width, imageDpi.Height);
				}
			}
			else if (BPManager.Instance.StatusBar != null)
			{
                // Clears the details when the name is empty or the file does not exist.
                BPManager.Instance.StatusBar.Details = string.Empty;
			}
		}
		#endregion

		#region IBackendItemWithKey

		public event NameChangedEventHandler NameChanged;

		public event DescriptionChangedEventHandler DescriptionChanged;

		public event EventHandler VisibleChanged;

		/// <summary>
		/// Hides Control.Name so that a change made through this type raises NameChanged with the
		/// old and new values. Setting it through a Control reference bypasses the event.
		/// </summary>
		public new string Name
		{
			get
			{
				return base.Name;
			}
			set
			{
				if (base.Name != value)
				{
					string oldValue = base.Name;
					base.Name = value;
					if (NameChanged != null)
						NameChanged(this, new NameChangedEventArgs(oldValue, value));
				}
			}
		}

		/// <summary>
		/// Stores the description in Text and raises DescriptionChanged only on an actual change.
		/// </summary>
		public new string Description
		{
			get
			{
				return Text;
			}
			set
			{
				if (Text != value)
				{
					string oldValue = Text;
					Text = value;
					if (DescriptionChanged != null)
						DescriptionChanged(this, new DescriptionChangedEventArgs(oldValue, value));
				}
			}
		}

		/// <summary>
		/// Updating the visible setting
		/// </summary>
		private bool visible;

		/// <summary>
		/// Stores the requested state first, pushes it to the base control only when they differ,
		/// then raises this class's VisibleChanged.
		/// </summary>
		public new bool Visible
		{
			get
			{
				return visible;
			}
			set
			{
				if (visible != value)
				{
					visible = value;
					if (base.Visible != visible)
					{
						base.Visible = visible;
					}
					if (VisibleChanged != null)
						VisibleChanged(this, EventArgs.Empty);
				}
			}
		}

		public string Key
		{
			get
			{
				return "DisplayControl";
			}
		}

		public Image Image
		{
			get
			{
				return null;
			}
		}

		public bool IsTabbedDocument
		{
			get { return false; }
		}

		public Control Control
		{
			get
			{
				return this;
			}
		}

		/// <summary>
		/// Reasserts the cached state once when the base visibility drifts. For example, if visible
		/// is true and base goes false, the flag is set and base is set to true. The resulting
		/// event then takes the else branch and clears the flag, which ends the loop.
		/// </summary>
		private void ImageControl_VisibleChanged(object sender, EventArgs e)
		{
			if (base.Visible != visible && !triedToSetVisible)
			{
				triedToSetVisible = true;
				base.Visible = visible;
			}
			else
			{
				triedToSetVisible = false;
			}
		}
		#endregion

		private bool triedToSetVisible = false;

        #region Control Initialization

        /// <summary>
        /// Thread-pool threads are MTA, so a call from one is re-run synchronously on the control's
        /// thread through Invoke.
        /// </summary>
        private void InitializeImageControl()
		{
			ApartmentState apartmentState = Thread.CurrentThread.GetApartmentState();
			if (apartmentState == ApartmentState.MTA)
			{
				Invoke(new VoidDelegate(InitializeImageControl));
				return;
			}

			// Create instance
			imageControl1 = new ImageControl();

			// Set Properties
			imageControl1.CurrentTool = ImageControlTools.Normal;
			imageControl1.Description = "";
			imageControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			imageControl1.Filename = "";
			imageControl1.Location = new System.Drawing.Point(0, 0);
			imageControl1.Name = "imageControl1";
			imageControl1.Size = new System.Drawing.Size(605, 282);
			imageControl1.TabIndex = 0;
			imageControl1.TabStop = false;
			imageControl1.ZoneItem = null;
			// The image starts zoomed to fit the container's width.
			imageControl1.ZoomFit(ImageZoomFit.FitWidth);
			imageControl1.TabStop = false;

			// Attach
			uxImageTextContainer.SuspendLayout();
			// Attaches to whichever panel carries the AppWorkspace marker, falling back to Panel2.
			if (uxImageTextContainer.Panel1.BackColor == SystemColors.AppWorkspace)
			{
				uxImageTextContainer.Panel1.SuspendLayout();
				uxImageTextContainer.Panel1.Controls.Add(imageControl1);
				uxImageTextContainer.Panel1.ResumeLayout();
			}
			else
			{
				uxImageTextContainer.Panel2.SuspendLayout();
				uxImageTextContainer.Panel2.Controls.Add(imageControl1);
				uxImageTextContainer.Panel2.ResumeLayout(false);
			}
			uxImageTextContainer.ResumeLayout(false);

			// Update annotation component
			annManager.SetImageControl(imageControl1);
		}
		/// <summary>
		/// Uses the same MTA redirect as image creation, then attaches to the panel marked with the
		/// Control color, otherwise to Panel2.
		/// </summary>
		private void InitializeTextControl()
		{
			ApartmentState apartmentState = Thread.CurrentThread.GetApartmentState();
			if (apartmentState == ApartmentState.MTA)
			{
				Invoke(new VoidDelegate(InitializeTextControl));
				return;
			}

			// Create instance
			textControl1 = new TextControl();

			// Set Properties
			textControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			textControl1.Location = new System.Drawing.Point(0, 0);
			textControl1.Name = "textControl1";
			textControl1.Size = new System.Drawing.Size(96, 100);
			textControl1.TabIndex = 0;
			textControl1.TabStop = false;

			// Attach
			if (uxImageTextContainer.Panel1.BackColor == SystemColors.Control)
			{
				uxImageTextContainer.Panel1.Controls.Add(textControl1);
			}
			else
			{
				uxImageTextContainer.Panel2.Controls.Add(textControl1);
			}

			// Update annotation component
			annManager.SetTextControl(textControl1);
		}
		#endregion

		#region IImageViewer implementation
		
		public IZoneItem ZoneItem
		{
			get
			{
				// Expects the image control to exist; it reads the field through ImageControl
				// without creating it.
				return ImageControl.ZoneItem;
			}
			set
			{
				ImageControl.ZoneItem = value;
			}
		}
		
		#endregion
		
		#region ITextViewer implementation
		string ITextViewer.CurrentTextFile
		{
			get
			{
				return ((ITextViewer)TextControl).CurrentTextFile;
			}
			set
			{
				((ITextViewer)TextControl).CurrentTextFile = value;
			}
		}
		Font ITextViewer.TextFont
		{
			set
			{
				((ITextViewer)TextControl).TextFont = value;
			}
		}
		#endregion // ITextViewer interface

		/// <summary>
		/// Ensures that the image is visible.
		/// An image will be displayed if the image is not already visible.
		/// </summary>
		public void EnsureImageVisible()
		{
			// Acts only when the style is text only. RightToLeft No puts the image before the
			// text, while Yes or Inherit puts it after.
			if (displayStyle == ImageTextDisplayStyle.Text)
			{
				DisplayStyle = (RightToLeft == RightToLeft.No) ?
					ImageTextDisplayStyle.ImageBeforeText : ImageTextDisplayStyle.ImageAfterText;
			}
		}

		/// <summary>
		/// The panel whithin this control that contains imageControl and/or textControl
		/// </summary>
		public Control EDocViewerPanel
		{
			get
			{
				// Returns Panel2 only when the image control sits there, and Panel1 in every other
				// case.
				return ((ImageControl.Parent as Panel) == this.uxImageTextContainer.Panel2) ?
					this.uxImageTextContainer.Panel2 : this.uxImageTextContainer.Panel1;
			}
		}

		#region Annotation Manager
		/// <summary>
		/// The annotation members delegate to annManager, which received both viewers when they
		/// were created.
		/// </summary>
		public void ClearAnnotations()
		{
			annManager.ClearAnnotations();
		}
		public void LoadAnnotations(string annotationFile)
		{
			annManager.LoadAnnotations(annotationFile);
		}
		public void SaveAnnotations(string annotationFile)
		{
			annManager.SaveAnnotations(annotationFile);
		}

		public IList<Annotation> Annotations
		{
			get { return annManager.Annotations; }
		}
		#endregion

		// IImageViewerTools implementation (zoom)
		void IImageViewerTools.Zoom(int x, int y, int width, int height)
		{
			((IImageViewerTools)imageControl1).Zoom(x, y, width, height);
		}

		// IExtendedDisplayControl
		ImageControl IExtendedImageViewer.ImageControl
		{
			// Returns the field without lazy creation, so it can be null.
			get { return imageControl1; }
		}
		bool IExtendedImageViewer.ImageControlVisible
		{
			// Judged only from the style, not from the control's actual state. It is true for
			// every style except Text.
			get { return DisplayStyle != ImageTextDisplayStyle.Text; }
		}
		TextControl IExtendedTextViewer.TextControl
		{
			get { return textControl1; }
		}
		bool IExtendedTextViewer.TextControlVisible
		{
			// True for every style except Image.
			get { return DisplayStyle != ImageTextDisplayStyle.Image; }
		}


		#region Component Designer generated code
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// The outer split, whose Panel1 starts collapsed and whose Panel2 hosts the image/text
		/// split.
		/// </summary>
		private System.Windows.Forms.SplitContainer uxThumbViewContainer;
		/// <summary>
		/// Its panels' BackColor values decide where newly created image and text controls attach.
		/// </summary>
		private System.Windows.Forms.SplitContainer uxImageTextContainer;
		/// <summary>
		/// Built with the components container and receives the image and text controls as they are
		/// created.
		/// </summary>
		private AnnotationComponent annManager;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The components container is disposed only on explicit disposal, before the base
			// control cleans up.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.uxThumbViewContainer = new System.Windows.Forms.SplitContainer();
            this.uxImageTextContainer = new System.Windows.Forms.SplitContainer();
            this.annManager = new Obnevio.BatchProcessor.AnnotationComponent(this.components);
            this.uxThumbViewContainer.Panel2.SuspendLayout();
            this.uxThumbViewContainer.SuspendLayout();
            this.uxImageTextContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // uxThumbViewContainer
            // 
            this.uxThumbViewContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uxThumbViewContainer.Location = new System.Drawing.Point(0, 0);
            this.uxThumbViewContainer.Name = "uxThumbViewContainer";
            // 
            // uxThumbViewContainer.Panel1
            // 
            this.uxThumbViewContainer.Panel1Collapsed = true;
            // 
            // uxThumbViewContainer.Panel2
            // 
            this.uxThumbViewContainer.Panel2.Controls.Add(this.uxImageTextContainer);
            this.uxThumbViewContainer.Size = new System.Drawing.Size(605, 307);
            this.uxThumbViewContainer.SplitterDistance = 294;
            this.uxThumbViewContainer.TabIndex = 0;
            this.uxThumbViewContainer.TabStop = false;
            // 
            // uxImageTextContainer
            // 
            this.uxImageTextContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uxImageTextContainer.Location = new System.Drawing.Point(0, 0);
            this.uxImageTextContainer.Name = "uxImageTextContainer";
            // 
            // uxImageTextContainer.Panel1
            // 
            this.uxImageTextContainer.Panel1.BackColor = System.Drawing.SystemColors.AppWorkspace;
            // 
            // uxImageTextContainer.Panel2Collapsed
            // 
            this.uxImageTextContainer.Panel2Collapsed = true;
            this.uxImageTextContainer.Size = new System.Drawing.Size(605, 307);
            this.uxImageTextContainer.SplitterDistance = 201;
            this.uxImageTextContainer.SplitterIncrement = 5;
            this.uxImageTextContainer.TabIndex = 0;
            this.uxImageTextContainer.TabStop = false;
            // 
            // annManager
            // 
            this.annManager.SelectedAnnotation = null;
            // 
            // DisplayControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uxThumbViewContainer);
            this.Name = "DisplayControl";
            this.Size = new System.Drawing.Size(605, 307);
            this.uxThumbViewContainer.Panel2.ResumeLayout(false);
            this.uxThumbViewContainer.ResumeLayout(false);
            this.uxImageTextContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion
	}
}
