/*
 * Handler signature taking a sender and a DeleteAnnotationRequest event object.
 */
namespace AxInterop.AlleNia
{
    public delegate void _DWelveRixEvents_DeleteAnnotationRequestEventHandler(object sender, _DWelveRixEvents_DeleteAnnotationRequestEvent e);
}
