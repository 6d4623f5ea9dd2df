/*
 * Handler signature taking a sender and a RotationChanged event object.
 */
namespace AxInterop.AlleNia
{
    public delegate void _DWelveRixEvents_RotationChangedEventHandler(object sender, _DWelveRixEvents_RotationChangedEvent e);
}
