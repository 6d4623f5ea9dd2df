/*
 * Handler signature taking a sender and an OpenAnnotation event object.
 */
namespace AxInterop.AlleNia
{
    public delegate void _DWelveRixEvents_OpenAnnotationEventHandler(object sender, _DWelveRixEvents_OpenAnnotationEvent e);
}
