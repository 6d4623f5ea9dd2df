// Stands in for the image viewer ActiveX control's type library (the COM interop assembly
// Interop.AlleNia, of which 007 holds only the event provider): the control's dispatch interface,
// its event interface, the event interface the runtime exposes on the coclass, and the raw event
// delegates. Declarations only, as 012's wrapper and 007's provider name them; the managed control
// that implements them here is WelveRixStandIn.cs.
namespace Interop.AlleNia
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The control's dispatch interface. The property DispIds are the ones 012's wrapper carries;
    /// the methods are bound by name.
    /// </summary>
    [ComImport, Guid("5C1E6F2A-3B0D-4E7A-9F15-8A2D4C6B7E01"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DWelveRix
    {
        [DispId(1)]
        string FileName { get; set; }
        [DispId(2)]
        int ActualWidth { get; set; }
        [DispId(3)]
        int ActualHeight { get; set; }
        [DispId(4)]
        int dpiX { get; set; }
        [DispId(5)]
        int dpiY { get; set; }
        [DispId(6)]
        bool ReadOnly { get; set; }
        [DispId(7)]
        short ToolMode { get; set; }
        [DispId(8)]
        int Brightness_NotImpl { get; set; }
        [DispId(9)]
        int DisplayFlags { get; set; }
        [DispId(10)]
        short Rotation { get; set; }
        [DispId(11)]
        string Caption { get; set; }
        [DispId(12)]
        bool HasScrollBars { get; set; }
        [DispId(13)]
        int XOffset { get; set; }
        [DispId(14)]
        int YOffset { get; set; }
        [DispId(15)]
        short ZoomPercent { get; set; }
        [DispId(16)]
        short ZoomFit { get; set; }
        [DispId(17)]
        int AnnSelected { get; set; }
        [DispId(18)]
        int AnnCount { get; set; }
        [DispId(19)]
        bool SeeThruRedactions { get; set; }
        [DispId(20)]
        int TiffPageNum { get; set; }
        [DispId(21)]
        int Prop2NotImpl { get; set; }
        /// <summary>
        /// Unlike an interop assembly made by Tlbimp, which gives every member of a dispinterface a
        /// DispId attribute, the methods from here down carry none.
        /// </summary>
        void SetTextFound(int nLeft, int nTop, int nRight, int nBottom);
        void SearchFcn2NotImpl();
        int get_ControlProperty(int nPropID);
        void set_ControlProperty(int nPropID, int param0);
        string get_ControlString(int nStringID);
        void set_ControlString(int nStringID, string param0);
        int get_AnnProperty(int nID, int nProperty);
        void set_AnnProperty(int nID, int nProperty, int param0);
        string get_AnnText(int nID);
        void set_AnnText(int nID, string param0);
        int get_AnnStateFlags(int nID);
        void set_AnnStateFlags(int nID, int param0);
        void AboutBox();
        bool SetData(ref object pvarData);
        bool OnEditCommand(int nCmd, int bGetUpdate);
        int GetModified();
        void ClearModified();
        bool RotateImageFile(short nRotation);
        bool SetContextMenuItem(int nID, int nMenu, string strItemText, int nFlags, int bHidden);
        void DeleteAllContextItems();
        void ReversePolarity();
        void MiscFcn1NotImpl();
        void MiscFcn2NotImpl();
        void Print(int hDC, int nFlags, ref int pnStickyIndex);
        void SetPrinterMargins(int lLeftMarginPx, int lTopMarginPx);
        bool AddWatermark(ref object pvarData, int nXPos, int nYPos, int nSizePercent, uint crColor, int bDisplay);
        int GetPageOrientation(int nFlags);
        void DeleteAllWatermarks();
        void PrintFcn2NotImpl();
        void ZoomIn();
        void ZoomOut();
        void GetZoomRect(ref int pnLeft, ref int pnTop, ref int pnWidth, ref int pnHeight, int nFlags);
        void SetZoomRect(int nLeft, int nTop, int nWidth, int nHeight, int bSetDragRect);
        void ZoomAnnotation(int nID, int nZoomCmd);
        void GetCustomScale(ref short pnScaleM, ref short pnScaleN);
        void SetCustomScale(short nScaleM, short nScaleN);
        void SetSizingLimit(int nMaxScaleM, int nMaxScaleN, int bLimitZoomOut);
        void ZoomFcn1NotImpl();
        void ZoomFcn2NotImpl();
        bool AddAnnotation(int nID, int nType, int nLeft, int nTop, int nRight, int nBottom, int nStateFlags);
        void DeleteAnnotation(int nID);
        void DeleteAllAnnotations();
        void OpenAnnotation(int nID);
        void GetAnnPosition(int nID, ref int pnLeft, ref int pnTop, ref int pnRight, ref int pnBottom);
        void SetAnnPosition(int nID, int nLeft, int nTop, int nRight, int nBottom);
        object GetAnnData(int nID);
        bool SetAnnData(int nID, ref object pvarData);
        bool ReassignAnnotID(int nOldID, int nNewID);
        bool AnnotationUndo(int nID);
        bool AnnotationRedoNotImpl(int nID);
        void AnnFcn1NotImpl();
        void AnnFcn2NotImpl();
        int AddSearchHit(int nLeft, int nTop, int nRight, int nBottom);
        int AddStickyNoteHit(int nID, int nStart, int nEnd);
        int SetCurrentSearchHit(int nHitNumber, bool bScrollTo);
        void DeleteAllSearchHits();
    }

    /// <summary>
    /// Outgoing events of the control; the IID is the one 007's provider looks up.
    /// </summary>
    [ComImport, Guid("C3974BC0-1624-49FD-A789-59E3D208B980"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DWelveRixEvents
    {
        [DispId(1)]
        void MouseDown(short button, short shift, int x, int y);
        [DispId(2)]
        void MouseUp(short button, short shift, int x, int y);
        [DispId(3)]
        void NewAnnotation(int nID, short nType, int nXPos, int nYPos);
        [DispId(4)]
        void SelectAnnotation(int nID);
        [DispId(5)]
        void AnnotationChanged(int nID, int nChange);
        [DispId(6)]
        void DeleteAnnotationRequest(int nID);
        [DispId(7)]
        void AnnotationColorRequest(int nID, uint defColor);
        [DispId(8)]
        void OpenAnnotation(int nID);
        [DispId(9)]
        void ContextSelection(int nID);
        [DispId(10)]
        void PageScroll(bool bPageUp, int nScrollSource);
        [DispId(11)]
        void ToolModeRequest(short nToolMode);
        [DispId(12)]
        void ZoomPercentChanged(short nScaleM, short nScaleN);
        [DispId(13)]
        void OffsetsChanged(int nXOffset, int nYOffset);
        [DispId(14)]
        void RotationChanged(short sRotation);
        [DispId(15)]
        void ControlError(int err);
        [DispId(16)]
        void TextRequest(int nLeft, int nTop, int nRight, int nBottom, ref string pbstrText);
        [DispId(17)]
        void ImageRequest(int nPage, ref object pvarData);
    }

    /// <summary>
    /// The events as .NET events; 007's provider implements it over the connection point.
    /// </summary>
    [ComEventInterface(typeof(_DWelveRixEvents), typeof(_DWelveRixEvents_EventProvider)), ComVisible(false)]
    public interface _DWelveRixEvents_Event
    {
        event _DWelveRixEvents_MouseDownEventHandler MouseDown;
        event _DWelveRixEvents_MouseUpEventHandler MouseUp;
        event _DWelveRixEvents_NewAnnotationEventHandler NewAnnotation;
        event _DWelveRixEvents_SelectAnnotationEventHandler SelectAnnotation;
        event _DWelveRixEvents_AnnotationChangedEventHandler AnnotationChanged;
        event _DWelveRixEvents_DeleteAnnotationRequestEventHandler DeleteAnnotationRequest;
        event _DWelveRixEvents_AnnotationColorRequestEventHandler AnnotationColorRequest;
        event _DWelveRixEvents_OpenAnnotationEventHandler OpenAnnotation;
        event _DWelveRixEvents_ContextSelectionEventHandler ContextSelection;
        event _DWelveRixEvents_PageScrollEventHandler PageScroll;
        event _DWelveRixEvents_ToolModeRequestEventHandler ToolModeRequest;
        event _DWelveRixEvents_ZoomPercentChangedEventHandler ZoomPercentChanged;
        event _DWelveRixEvents_OffsetsChangedEventHandler OffsetsChanged;
        event _DWelveRixEvents_RotationChangedEventHandler RotationChanged;
        event _DWelveRixEvents_ControlErrorEventHandler ControlError;
        event _DWelveRixEvents_TextRequestEventHandler TextRequest;
        event _DWelveRixEvents_ImageRequestEventHandler ImageRequest;
    }

    [ComVisible(false)]
    public delegate void _DWelveRixEvents_MouseDownEventHandler(short button, short shift, int x, int y);

    [ComVisible(false)]
    public delegate void _DWelveRixEvents_MouseUpEventHandler(short button, short shift, int x, int y);

    [ComVisible(false)]
    public delegate void _DWelveRixEvents_NewAnnotationEventHandler(int nID, short nType, int nXPos, int nYPos);

    [ComVisible(false)]
    public delegate void _DWelveRixEvents_SelectAnnotationEventHandler(int nID);

    [ComVisible(false)]
    public delegate void _DWelveRixEvents_AnnotationChangedEventHandler(int nID, int nChange);

    [ComVisible(false)]
    public delegate void _DWelveRixEvents_DeleteAnnotationRequestEventHandler(int nID);

    [ComVisible(false)]
    public delegate void _DWelveRixEvents_AnnotationColorRequestEventHandler(int nID, uint defColor);

    [ComVisible(false)]
    public delegate void _DWelveRixEvents_OpenAnnotationEventHandler(int nID);

    [ComVisible(false)]
    public delegate void _DWelveRixEvents_ContextSelectionEventHandler(int nID);

    [ComVisible(false)]
    public delegate void _DWelveRixEvents_PageScrollEventHandler(bool bPageUp, int nScrollSource);

    [ComVisible(false)]
    public delegate void _DWelveRixEvents_ToolModeRequestEventHandler(short nToolMode);

    [ComVisible(false)]
    public delegate void _DWelveRixEvents_ZoomPercentChangedEventHandler(short nScaleM, short nScaleN);

    [ComVisible(false)]
    public delegate void _DWelveRixEvents_OffsetsChangedEventHandler(int nXOffset, int nYOffset);

    [ComVisible(false)]
    public delegate void _DWelveRixEvents_RotationChangedEventHandler(short sRotation);

    [ComVisible(false)]
    public delegate void _DWelveRixEvents_ControlErrorEventHandler(int err);

    [ComVisible(false)]
    public delegate void _DWelveRixEvents_TextRequestEventHandler(int nLeft, int nTop, int nRight, int nBottom, ref string pbstrText);

    [ComVisible(false)]
    public delegate void _DWelveRixEvents_ImageRequestEventHandler(int nPage, ref object pvarData);
}
