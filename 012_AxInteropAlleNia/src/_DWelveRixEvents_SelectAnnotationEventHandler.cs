/*
 * Handler signature taking a sender and a SelectAnnotation event object.
 */
namespace AxInterop.AlleNia
{
    public delegate void _DWelveRixEvents_SelectAnnotationEventHandler(object sender, _DWelveRixEvents_SelectAnnotationEvent e);
}
