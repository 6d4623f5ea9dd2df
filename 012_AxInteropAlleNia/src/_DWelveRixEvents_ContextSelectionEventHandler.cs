/*
 * Handler signature taking a sender and a ContextSelection event object.
 */
namespace AxInterop.AlleNia
{
    public delegate void _DWelveRixEvents_ContextSelectionEventHandler(object sender, _DWelveRixEvents_ContextSelectionEvent e);
}
