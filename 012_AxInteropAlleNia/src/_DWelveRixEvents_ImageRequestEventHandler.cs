/*
 * Handler signature taking a sender and an ImageRequest event object.
 */
namespace AxInterop.AlleNia
{
    public delegate void _DWelveRixEvents_ImageRequestEventHandler(object sender, _DWelveRixEvents_ImageRequestEvent e);
}
