/*
 * Handler signature taking a sender and an AnnotationChanged event object.
 */
namespace AxInterop.AlleNia
{
    public delegate void _DWelveRixEvents_AnnotationChangedEventHandler(object sender, _DWelveRixEvents_AnnotationChangedEvent e);
}
