namespace Obnevio.UI
{
    public enum ImageAnnotationBrushStyle
    {
        Invalid = -1,
        Null = 0,
        Transparent = 1,
        Solid = 2,
        Secure = 3
    }

    public enum ImageAnnotationDrawProperty
    {
        Invalid = -1,
        LineStyle = 1,
        LineWidth = 2,
        LineColor = 3,
        LineTailStyle = 4,
        LineHeadStyle = 5,
        BrushStyle = 6,
        FillStyle = 7,
        FillColor = 8,
        BoxStyle = 9,
        Opacity = 10,
        StampRotation = 11,
        FocusX = 12,
        FocusY = 13,
        InvertForeGround = 14,
        MinPolyPoints = 15,
        MaxPolyPoints = 16
    }

    public enum ImageAnnotationFillStyle
    {
        Invalid = -1,
        Null = 0,
        Solid = 1,
        HorizontalHatch = 2,
        VerticalHatch = 3,
        ForwardDiagonalHatch = 4,
        BackwardDiagonalHatch = 5,
        CrossHatch = 6,
        CrossDiagonalHatch = 7
    }

    /// <summary>
    /// Invalid and None share 0, so they compare equal. Negative ids are kept for the search hit
    /// and the selection.
    /// </summary>
    public enum ImageAnnotationID
    {
        Invalid = 0,
        None = 0,
        SearchHit = -2,
        Selected = -1
    }

    public enum ImageAnnotationPenStyle
    {
        Invalid = -1,
        Solid = 0,
        Dash = 1,
        Dot = 2,
        DashDot = 3,
        DashDotDot = 4,
        Null = 5,
        InsideFrame = 6
    }


    /// <summary>
    /// The values are bit masks to be combined with bitwise operators, but the enum has no Flags
    /// attribute. 0x80 is unused.
    /// </summary>
    public enum ImageAnnoationState
    {
        Default = 0,
        Open = 0x1,
        Moving = 0x2,
        Resizing = 0x4,
        Selected = 0x8,
        New = 0x10,
        Modified = 0x20,
        Deleted = 0x40,
        ReadOnly = 0x100,
        Linked = 0x200,
        SeeThru = 0x400,
        NoSelect = 0x800,
        Hidden = 0x1000
    }

    /// <summary>
    /// The values have gaps (0, 2, 4, 6, 8), so stepping by one does not visit only valid types.
    /// </summary>
    public enum ImageAnnotationType
    {
        Highlight = 0,
        Blackout = 2,
        Strikeout = 4,
        Underline = 6,
        StickyNote = 8,
        Attachment = 9,
        Textbox = 10,
        Bitmap = 11,
        Line = 12,
        Rectangle = 13,
        Polygon = 14,
        Callout = 15,
        Stamp = 16,
        Freehand = 17,
        Unknown = 18
    }

    /// <summary>
    /// There is no zero member, so a value with no flags set has no name.
    /// </summary>
    [System.Flags]
    public enum ImageControlDisplayFlags
    {
        ScaleToGray = 0x1,
        DitherAnnotationOnColor = 0x2,
        RTL = 0x4,
    }

    public enum ImageControlPageScroll
    {
        /// <summary>
        /// KeyMask is ArrowKey | PageKey (1 | 2 = 3).
        /// </summary>
        None = 0,           // No page scrolling allowed
        ArrowKey = 0x1,    // Scroll with arrow keys
        PageKey = 0x2,    // Scroll with page up/down keys
        KeyMask = 0x3,    // All scrolling keys
        Wheel = 0x4    // Scroll with mouse wheel
    }

    /// <summary>
    /// First (10) and Last (49) bound one range of ids; BrushStyle and the values after it (51 to
    /// 56) lie outside it.
    /// </summary>
    public enum ImageControlProperty
    {
        SysDefaults = 0,
        Background = 1,
        ErrorText = 2,
        SearchHit = 3,
        BlackRedactCR = 4,
        WhiteRedactCR = 5,
        First = 10,
        RectFillStyle = 11,
        RectLineStyle = 12,
        RectLineWidth = 13,
        RectLineCR = 14,
        RectOpacity = 15,
        CalloutHead = 16,
        LineStyle = 20,
        LineWidth = 21,
        LineColor = 22,
        LineOpacity = 23,
        LineEndCR = 24,
        LineHeadStyle = 25,
        LineTailStyle = 26,
        HighlightCR = 30,
        RedactionCR = 31,
        StrikeUnderCR = 32,
        BitmapOpacity = 33,
        StampOpacity = 34,
        StampCR = 35,
        StickyNoteCR = 36,
        PointCR = 37,
        Last = 49,
        BrushStyle = 51,    // All annotations except Highlight and Redaction
        BoxStyle = 52,
        InvertForgrnd = 53,
        PolygonCR = 54,
        MinPolyPoints = 55,  // Minimum number of points (clicks) user must enter when creating a polygon annotation or 0 if unlimited points allowed
        MaxPolyPoints = 56   // Maximum number of points (clicks) user can enter when creating a polygon annotation. 0 == unlimited.
    }

    public enum ImageControlString
    {
        StickyNote = 0,
        DeleteNote = 1,
        PrintNote = 2,
        NoteColor = 3,
    }

    /// <summary>
    /// Backed by short.
    /// </summary>
    public enum ImageControlTools : short
    {
        Invalid = 0,
        Normal = 1,
        Zoom = 2,
        Hand = 3,
        Highlight = 4,
        Redaction = 5,
        Underline = 6,
        Strikeout = 7,
        Sticky = 8,
        Stamp = 9,
        Rectangle = 10,
        Textbox = 11,
        Callout = 12,
        Line = 13,
        LineSeg = 14,
        Freehand = 15,
        Bitmap = 16,
        Attachment = 17,
        Zone = 18,
        Point = 19,
        Poly = 20,
        MultiSelect = 21
    }

	public enum ImageOrientation
	{
		Portrait = 1,	// Boolean resolves to ImageOrientation.Portrait == true
		Landscape = 2,	// Boolean resolves to ImageOrientation.Landscape == true
	}

    /// <summary>
    /// The values are degrees of clockwise-or-counter rotation steps of 90.
    /// </summary>
    public enum ImageRotation : short
    {
        Zero = 0,
        Ninety = 90,
        OneEighty = 180,
        TwoSeventy = 270,
    }

    public enum ImageZoomFit : short
    {
        /// <summary>
        /// FitWindow is FitWidth | FitHeight (4 | 8 = 12). FitMask has the same value, so value
        /// &amp; FitMask isolates the fit bits.
        /// </summary>
        None = 0,
        FitWidth = 4,
        FitHeight = 8,
        FitWindow = 12,
        FitMask = 12
    }

    public enum ImageZoomRect
    {
        /// <summary>
        /// DragRectFirst is DragRectOnly | ViewRectOnly (1 | 2 = 3).
        /// </summary>
        DragRectOnly = 0x1,	// Display will show the drag rectange
        ViewRectOnly = 0x2,	// Display will show the current viewport
        DragRectFirst = 0x3 	// Display will show the drag rectangle, but after a click will show the current viewport.
                            // Mouseup must come within the viewport or the click will be ignored
    }
    [System.Obsolete("Not really obsolete, make sure values match http://repo.example/svn/parts/ImageControl/Trunk/ImgCtrlDefs.h")]
    public enum ImageContextID
	{
		RootMenu = 0,
		AnnotationMenu = 1,

		Reserved = 10,

		// These are the top menu and toolbar messages:

		ZoomIn = 300,	// Quick zoom one step
		ZoomOut = 301,	// Quick zoom one step
		FitWidth = 302,	// Zoom fit to width
		FitHeight = 303,	// Zoom fit to height
		FitWindow = 304,	// Zoom fit to window

			// These are always 2 apart so you can tell from the low bit whether this is an enabled or disabled entry. 
			// If the low bit is 0 this is a command that you can send to select the zoom
			// If the low bit is 1 this is a status that indicates whether this zoom level is currently enabled or not
			// A message is sent to each of these items to populate the combobox when it is set to empty. (see help)
		Zoom25 = 310,	// Zoom to 25%
		Zoom33 = 312,	// Zoom to 33%
		Zoom50 = 314,	// Zoom to 50%
		Zoom66 = 316,	// Zoom to 66%
		Zoom75 = 318,	// Zoom to 75%
		Zoom100 = 320,	// Zoom to 100%
		Zoom200 = 322,	// Zoom to 200%
		Zoom300 = 324,	// Zoom to 300%
		Zoom400 = 326,	// Zoom to 400%
		Zoom500 = 328,	// Zoom to 500%

		Lighten = 330,	// Coarse lightening of the image (each time this is pushed it gets lighter)
		Darken = 331,	// Coarse darkening of the image (each time this is pushed it gets darker)
		Greyscale = 332,	// Toggles between color and greyscale
		Rotate = 333,	// Rotate by 90 degrees

		// NOTE: this block is numbered ToolNormal=340, ToolZoom, ToolHand
		ToolNormal = 340,	// Select normal tool
		ToolZoom = 341,	// Select zoom tool
		ToolHand = 342,	// Select hand tool

		// NOTE: this block is numbered AnnotationHighlight = 350; AnnotationBlackout, AnnotationStickyNote, AnnotationStamp, AnnotationZone, AnnotationFreehand, AnnotationPoint, AnnotationLine = 357
		AnnotationHighlight = 350,	// Change tool
		AnnotationBlackout = 351,	// Change tool
		AnnotationStickyNote = 352,	// Change tool
		AnnotationStamp = 353,	// Change tool
		AnnotationZone = 354,	// Select the zone tool
		AnnotationFreehand = 355,
		AnnotationPoint = 356,
		AnnotationLine = 357,

		
		// These are the context menu messages:
		Copy = 360,	// Copy the image file to the clipboard (not the image data).
							// This can be used in the right-click case.
		
		
		OpenNote = 370,	// StickyNote: Open the note popup or CD25K 2.1 File Attachment annotation
		AnnotationColor = 371,	// Set color of the CD25K 2.1 File Attachment annotation
		AnnotationRotate = 372,	// Rotate the CD25K 2.1 File Attachment annotation image by 90 degrees
		AnnotationZoom = 373,	// Zoom the CD25K 2.1 File Attachment annotation image
		AnnotationDelete = 374,	// Delete the selected CD25K 2.1 File Attachment annotation
		
	}

	[System.Obsolete("Not really obsolete, make sure values match http://repo.example/svn/parts/ImageControl/Trunk/ImgCtrlDefs.h")]
	public enum ImageControlPrint
	{
		None = 0,
		OtherAnnotations = 1,
		Highlights = 2,
		StickyNotes = 4,
		Stamps = 8,
		Redactions = 16,
		/// <summary>
		/// SecureRedactions (32) lies outside AllAnnotations (1 + 2 + 4 + 8 + 16 = 31), so it must
		/// be added on its own.
		/// </summary>
		AllAnnotations = 31,	// Bitwise OR of the above.
		SecureRedactions = 32,
		ZoomedRegion = 64,
        ScaleToFit = 128,
		AutoOrient = 256,		// Print landscape, but only if it improves the scale to fit.
		UsePrintBitmap = 512,	// Uses the bitmap from ImageControlPropGetPrintBitmap
		IncludeSearchHits = 1024
	}
}
