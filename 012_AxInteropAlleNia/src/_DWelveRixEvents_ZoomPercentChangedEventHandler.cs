/*
 * Handler signature taking a sender and a ZoomPercentChanged event object.
 */
namespace AxInterop.AlleNia
{
    public delegate void _DWelveRixEvents_ZoomPercentChangedEventHandler(object sender, _DWelveRixEvents_ZoomPercentChangedEvent e);
}
