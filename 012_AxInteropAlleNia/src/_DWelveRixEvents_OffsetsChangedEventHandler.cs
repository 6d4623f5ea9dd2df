/*
 * Handler signature taking a sender and an OffsetsChanged event object.
 */
namespace AxInterop.AlleNia
{
    public delegate void _DWelveRixEvents_OffsetsChangedEventHandler(object sender, _DWelveRixEvents_OffsetsChangedEvent e);
}
