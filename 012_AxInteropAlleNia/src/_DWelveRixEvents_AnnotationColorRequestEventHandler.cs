/*
 * Handler signature taking a sender and an AnnotationColorRequest event object.
 */
namespace AxInterop.AlleNia
{
    public delegate void _DWelveRixEvents_AnnotationColorRequestEventHandler(object sender, _DWelveRixEvents_AnnotationColorRequestEvent e);
}
