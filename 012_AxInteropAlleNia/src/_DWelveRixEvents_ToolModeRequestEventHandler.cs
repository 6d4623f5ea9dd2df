/*
 * Handler signature taking a sender and a ToolModeRequest event object.
 */
namespace AxInterop.AlleNia
{
    public delegate void _DWelveRixEvents_ToolModeRequestEventHandler(object sender, _DWelveRixEvents_ToolModeRequestEvent e);
}
