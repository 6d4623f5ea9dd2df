/*
 * Handler signature taking a sender and a MouseUp event object.
 */
namespace AxInterop.AlleNia
{
    public delegate void _DWelveRixEvents_MouseUpEventHandler(object sender, _DWelveRixEvents_MouseUpEvent e);
}
