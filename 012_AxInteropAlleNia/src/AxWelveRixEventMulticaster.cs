/*
 * Receives callbacks from the COM control through the _DWelveRixEvents interface and forwards each
 * one to the AxWelveRix it was built with. Every callback packs its arguments into a new event
 * object and passes it, with the parent as sender, to one Raise method on that parent. The only
 * state is the parent reference, which is set once in the constructor. TextRequest and
 * ImageRequest differ from the rest: after the Raise call returns, they copy a field from the
 * event object back into their ref parameter. Whatever a handler stores there is returned to the
 * COM caller.
 */
namespace AxInterop.AlleNia
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// ClassInterfaceType.None stops COM from generating a class interface, so COM clients reach
    /// this object only through the interfaces it implements, such as _DWelveRixEvents.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class AxWelveRixEventMulticaster : Interop.AlleNia._DWelveRixEvents
    {
        /// <summary>
        /// Target of every Raise call, and also passed as the sender, so handlers see the control
        /// wrapper rather than this multicaster.
        /// </summary>
        private AxWelveRix parent;

        /// <summary>
        /// The parent is stored without a null check, so a null parent makes each later callback
        /// throw NullReferenceException when it calls a Raise method.
        /// </summary>
        public AxWelveRixEventMulticaster(AxWelveRix parent)
        {
            this.parent = parent;
        }

        /// <summary>
        /// The argument values are copied into the event object unchanged; the shown code does no
        /// conversion or range check on button, shift, x or y.
        /// </summary>
        public virtual void MouseDown(short button, short shift, int x, int y)
        {
            _DWelveRixEvents_MouseDownEvent e = new _DWelveRixEvents_MouseDownEvent(button, shift, x, y);
            parent.RaiseOnMouseDownEvent(parent, e);
        }

        public virtual void MouseUp(short button, short shift, int x, int y)
        {
            _DWelveRixEvents_MouseUpEvent e = new _DWelveRixEvents_MouseUpEvent(button, shift, x, y);
            parent.RaiseOnMouseUpEvent(parent, e);
        }

        public virtual void NewAnnotation(int nID, short nType, int nXPos, int nYPos)
        {
            _DWelveRixEvents_NewAnnotationEvent e = new _DWelveRixEvents_NewAnnotationEvent(nID, nType, nXPos, nYPos);
            parent.RaiseOnNewAnnotation(parent, e);
        }

        public virtual void SelectAnnotation(int nID)
        {
            _DWelveRixEvents_SelectAnnotationEvent e = new _DWelveRixEvents_SelectAnnotationEvent(nID);
            parent.RaiseOnSelectAnnotation(parent, e);
        }

        public virtual void AnnotationChanged(int nID, int nChange)
        {
            _DWelveRixEvents_AnnotationChangedEvent e = new _DWelveRixEvents_AnnotationChangedEvent(nID, nChange);
            parent.RaiseOnAnnotationChanged(parent, e);
        }

        public virtual void DeleteAnnotationRequest(int nID)
        {
            _DWelveRixEvents_DeleteAnnotationRequestEvent e = new _DWelveRixEvents_DeleteAnnotationRequestEvent(nID);
            parent.RaiseOnDeleteAnnotationRequest(parent, e);
        }

        public virtual void AnnotationColorRequest(int nID, uint defColor)
        {
            _DWelveRixEvents_AnnotationColorRequestEvent e = new _DWelveRixEvents_AnnotationColorRequestEvent(nID, defColor);
            parent.RaiseOnAnnotationColorRequest(parent, e);
        }

        public virtual void OpenAnnotation(int nID)
        {
            _DWelveRixEvents_OpenAnnotationEvent e = new _DWelveRixEvents_OpenAnnotationEvent(nID);
            // The Raise method names are not uniform: this one and the mouse ones end in Event,
            // while most others do not, so check the name when adding a callback.
            parent.RaiseOnOpenAnnotationEvent(parent, e);
        }

        public virtual void ContextSelection(int nID)
        {
            _DWelveRixEvents_ContextSelectionEvent e = new _DWelveRixEvents_ContextSelectionEvent(nID);
            parent.RaiseOnContextSelection(parent, e);
        }

        public virtual void PageScroll(bool bPageUp, int nScrollSource)
        {
            _DWelveRixEvents_PageScrollEvent e = new _DWelveRixEvents_PageScrollEvent(bPageUp, nScrollSource);
            parent.RaiseOnPageScroll(parent, e);
        }

        public virtual void ToolModeRequest(short nToolMode)
        {
            _DWelveRixEvents_ToolModeRequestEvent e = new _DWelveRixEvents_ToolModeRequestEvent(nToolMode);
            parent.RaiseOnToolModeRequest(parent, e);
        }

        public virtual void ZoomPercentChanged(short nScaleM, short nScaleN)
        {
            _DWelveRixEvents_ZoomPercentChangedEvent e = new _DWelveRixEvents_ZoomPercentChangedEvent(nScaleM, nScaleN);
            parent.RaiseOnZoomPercentChanged(parent, e);
        }

        public virtual void OffsetsChanged(int nXOffset, int nYOffset)
        {
            _DWelveRixEvents_OffsetsChangedEvent e = new _DWelveRixEvents_OffsetsChangedEvent(nXOffset, nYOffset);
            parent.RaiseOnOffsetsChanged(parent, e);
        }

        public virtual void RotationChanged(short sRotation)
        {
            _DWelveRixEvents_RotationChangedEvent e = new _DWelveRixEvents_RotationChangedEvent(sRotation);
            parent.RaiseOnRotationChanged(parent, e);
        }

        public virtual void ControlError(int err)
        {
            _DWelveRixEvents_ControlErrorEvent e = new _DWelveRixEvents_ControlErrorEvent(err);
            parent.RaiseOnControlError(parent, e);
        }

        /// <summary>
        /// The incoming text is placed in the event before handlers run, so a handler can read it
        /// and replace it.
        /// </summary>
        public virtual void TextRequest(int nLeft, int nTop, int nRight, int nBottom, ref string pbstrText)
        {
            _DWelveRixEvents_TextRequestEvent e = new _DWelveRixEvents_TextRequestEvent(nLeft, nTop, nRight, nBottom, pbstrText);
            parent.RaiseOnTextRequest(parent, e);
            // This must follow the Raise call: if a handler sets e.pbstrText to "abc", the caller
            // receives "abc"; if no handler assigns it, the caller gets back the string it passed
            // in.
            pbstrText = e.pbstrText;
        }

        /// <summary>
        /// Follows the same round trip as TextRequest: pvarData goes into the event, handlers may
        /// replace it, and the result is copied back.
        /// </summary>
        public virtual void ImageRequest(int nPage, ref object pvarData)
        {
            _DWelveRixEvents_ImageRequestEvent e = new _DWelveRixEvents_ImageRequestEvent(nPage, pvarData);
            parent.RaiseOnImageRequest(parent, e);
            // If this ran before RaiseOnImageRequest, the caller would only ever get back its own
            // pvarData.
            pvarData = e.pvarData;
        }
    }
}
