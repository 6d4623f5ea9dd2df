/*
 * Handler signature taking a sender and a ControlError event object.
 */
namespace AxInterop.AlleNia
{
    public delegate void _DWelveRixEvents_ControlErrorEventHandler(object sender, _DWelveRixEvents_ControlErrorEvent e);
}
