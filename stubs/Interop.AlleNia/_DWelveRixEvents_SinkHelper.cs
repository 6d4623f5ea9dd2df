// Stands in for the event sink helper of the image viewer's COM interop assembly: the object
// 007's provider advises on the control's connection point, one per added handler, forwarding
// each event to the one delegate it holds.
namespace Interop.AlleNia
{
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _DWelveRixEvents_SinkHelper : _DWelveRixEvents
    {
        public int m_dwCookie;
        public _DWelveRixEvents_MouseDownEventHandler m_MouseDownDelegate;
        public _DWelveRixEvents_MouseUpEventHandler m_MouseUpDelegate;
        public _DWelveRixEvents_NewAnnotationEventHandler m_NewAnnotationDelegate;
        public _DWelveRixEvents_SelectAnnotationEventHandler m_SelectAnnotationDelegate;
        public _DWelveRixEvents_AnnotationChangedEventHandler m_AnnotationChangedDelegate;
        public _DWelveRixEvents_DeleteAnnotationRequestEventHandler m_DeleteAnnotationRequestDelegate;
        public _DWelveRixEvents_AnnotationColorRequestEventHandler m_AnnotationColorRequestDelegate;
        public _DWelveRixEvents_OpenAnnotationEventHandler m_OpenAnnotationDelegate;
        public _DWelveRixEvents_ContextSelectionEventHandler m_ContextSelectionDelegate;
        public _DWelveRixEvents_PageScrollEventHandler m_PageScrollDelegate;
        public _DWelveRixEvents_ToolModeRequestEventHandler m_ToolModeRequestDelegate;
        public _DWelveRixEvents_ZoomPercentChangedEventHandler m_ZoomPercentChangedDelegate;
        public _DWelveRixEvents_OffsetsChangedEventHandler m_OffsetsChangedDelegate;
        public _DWelveRixEvents_RotationChangedEventHandler m_RotationChangedDelegate;
        public _DWelveRixEvents_ControlErrorEventHandler m_ControlErrorDelegate;
        public _DWelveRixEvents_TextRequestEventHandler m_TextRequestDelegate;
        public _DWelveRixEvents_ImageRequestEventHandler m_ImageRequestDelegate;

        internal _DWelveRixEvents_SinkHelper()
        {
        }

        public void MouseDown(short button, short shift, int x, int y)
        {
            if (m_MouseDownDelegate != null)
                m_MouseDownDelegate(button, shift, x, y);
        }

        public void MouseUp(short button, short shift, int x, int y)
        {
            if (m_MouseUpDelegate != null)
                m_MouseUpDelegate(button, shift, x, y);
        }

        public void NewAnnotation(int nID, short nType, int nXPos, int nYPos)
        {
            if (m_NewAnnotationDelegate != null)
                m_NewAnnotationDelegate(nID, nType, nXPos, nYPos);
        }

        public void SelectAnnotation(int nID)
        {
            if (m_SelectAnnotationDelegate != null)
                m_SelectAnnotationDelegate(nID);
        }

        public void AnnotationChanged(int nID, int nChange)
        {
            if (m_AnnotationChangedDelegate != null)
                m_AnnotationChangedDelegate(nID, nChange);
        }

        public void DeleteAnnotationRequest(int nID)
        {
            if (m_DeleteAnnotationRequestDelegate != null)
                m_DeleteAnnotationRequestDelegate(nID);
        }

        public void AnnotationColorRequest(int nID, uint defColor)
        {
            if (m_AnnotationColorRequestDelegate != null)
                m_AnnotationColorRequestDelegate(nID, defColor);
        }

        public void OpenAnnotation(int nID)
        {
            if (m_OpenAnnotationDelegate != null)
                m_OpenAnnotationDelegate(nID);
        }

        public void ContextSelection(int nID)
        {
            if (m_ContextSelectionDelegate != null)
                m_ContextSelectionDelegate(nID);
        }

        public void PageScroll(bool bPageUp, int nScrollSource)
        {
            if (m_PageScrollDelegate != null)
                m_PageScrollDelegate(bPageUp, nScrollSource);
        }

        public void ToolModeRequest(short nToolMode)
        {
            if (m_ToolModeRequestDelegate != null)
                m_ToolModeRequestDelegate(nToolMode);
        }

        public void ZoomPercentChanged(short nScaleM, short nScaleN)
        {
            if (m_ZoomPercentChangedDelegate != null)
                m_ZoomPercentChangedDelegate(nScaleM, nScaleN);
        }

        public void OffsetsChanged(int nXOffset, int nYOffset)
        {
            if (m_OffsetsChangedDelegate != null)
                m_OffsetsChangedDelegate(nXOffset, nYOffset);
        }

        public void RotationChanged(short sRotation)
        {
            if (m_RotationChangedDelegate != null)
                m_RotationChangedDelegate(sRotation);
        }

        public void ControlError(int err)
        {
            if (m_ControlErrorDelegate != null)
                m_ControlErrorDelegate(err);
        }

        public void TextRequest(int nLeft, int nTop, int nRight, int nBottom, ref string pbstrText)
        {
            if (m_TextRequestDelegate != null)
                m_TextRequestDelegate(nLeft, nTop, nRight, nBottom, ref pbstrText);
        }

        public void ImageRequest(int nPage, ref object pvarData)
        {
            if (m_ImageRequestDelegate != null)
                m_ImageRequestDelegate(nPage, ref pvarData);
        }
    }
}
