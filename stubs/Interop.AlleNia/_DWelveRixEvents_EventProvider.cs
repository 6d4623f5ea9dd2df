// Stands in for the rest of the image viewer interop's event provider (007 holds its add and
// remove methods): the .NET events of _DWelveRixEvents_Event mapped onto those methods, and the
// teardown its Dispose calls.
namespace Interop.AlleNia
{
    using System.Runtime.InteropServices;

    internal sealed partial class _DWelveRixEvents_EventProvider
    {
        event _DWelveRixEvents_MouseDownEventHandler _DWelveRixEvents_Event.MouseDown { add { add_MouseDown(value); } remove { remove_MouseDown(value); } }
        event _DWelveRixEvents_MouseUpEventHandler _DWelveRixEvents_Event.MouseUp { add { add_MouseUp(value); } remove { remove_MouseUp(value); } }
        event _DWelveRixEvents_NewAnnotationEventHandler _DWelveRixEvents_Event.NewAnnotation { add { add_NewAnnotation(value); } remove { remove_NewAnnotation(value); } }
        event _DWelveRixEvents_SelectAnnotationEventHandler _DWelveRixEvents_Event.SelectAnnotation { add { add_SelectAnnotation(value); } remove { remove_SelectAnnotation(value); } }
        event _DWelveRixEvents_AnnotationChangedEventHandler _DWelveRixEvents_Event.AnnotationChanged { add { add_AnnotationChanged(value); } remove { remove_AnnotationChanged(value); } }
        event _DWelveRixEvents_DeleteAnnotationRequestEventHandler _DWelveRixEvents_Event.DeleteAnnotationRequest { add { add_DeleteAnnotationRequest(value); } remove { remove_DeleteAnnotationRequest(value); } }
        event _DWelveRixEvents_AnnotationColorRequestEventHandler _DWelveRixEvents_Event.AnnotationColorRequest { add { add_AnnotationColorRequest(value); } remove { remove_AnnotationColorRequest(value); } }
        event _DWelveRixEvents_OpenAnnotationEventHandler _DWelveRixEvents_Event.OpenAnnotation { add { add_OpenAnnotation(value); } remove { remove_OpenAnnotation(value); } }
        event _DWelveRixEvents_ContextSelectionEventHandler _DWelveRixEvents_Event.ContextSelection { add { add_ContextSelection(value); } remove { remove_ContextSelection(value); } }
        event _DWelveRixEvents_PageScrollEventHandler _DWelveRixEvents_Event.PageScroll { add { add_PageScroll(value); } remove { remove_PageScroll(value); } }
        event _DWelveRixEvents_ToolModeRequestEventHandler _DWelveRixEvents_Event.ToolModeRequest { add { add_ToolModeRequest(value); } remove { remove_ToolModeRequest(value); } }
        event _DWelveRixEvents_ZoomPercentChangedEventHandler _DWelveRixEvents_Event.ZoomPercentChanged { add { add_ZoomPercentChanged(value); } remove { remove_ZoomPercentChanged(value); } }
        event _DWelveRixEvents_OffsetsChangedEventHandler _DWelveRixEvents_Event.OffsetsChanged { add { add_OffsetsChanged(value); } remove { remove_OffsetsChanged(value); } }
        event _DWelveRixEvents_RotationChangedEventHandler _DWelveRixEvents_Event.RotationChanged { add { add_RotationChanged(value); } remove { remove_RotationChanged(value); } }
        event _DWelveRixEvents_ControlErrorEventHandler _DWelveRixEvents_Event.ControlError { add { add_ControlError(value); } remove { remove_ControlError(value); } }
        event _DWelveRixEvents_TextRequestEventHandler _DWelveRixEvents_Event.TextRequest { add { add_TextRequest(value); } remove { remove_TextRequest(value); } }
        event _DWelveRixEvents_ImageRequestEventHandler _DWelveRixEvents_Event.ImageRequest { add { add_ImageRequest(value); } remove { remove_ImageRequest(value); } }

        /// <summary>
        /// Unadvises every sink still connected and releases the connection point.
        /// </summary>
        public void Finalize()
        {
            // A C# method named Finalize is an ordinary method, not a finalizer, so in this stub
            // the garbage collector never runs this teardown and it happens only when called. In
            // the generated interop provider, Finalize is the real finalizer, which Dispose also
            // calls. The generated one also catches and drops any exception thrown while
            // unadvising or releasing, whereas here such an exception leaves the method.
            lock (this)
            {
                if (m_ConnectionPoint == null)
                    return;
                foreach (_DWelveRixEvents_SinkHelper sh in m_aEventSinkHelpers)
                    m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                if (Marshal.IsComObject(m_ConnectionPoint))
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                m_ConnectionPoint = null;
                m_aEventSinkHelpers = null;
            }
        }
    }
}
