/*
 * Handler signature taking a sender and a NewAnnotation event object.
 */
namespace AxInterop.AlleNia
{
    public delegate void _DWelveRixEvents_NewAnnotationEventHandler(object sender, _DWelveRixEvents_NewAnnotationEvent e);
}
