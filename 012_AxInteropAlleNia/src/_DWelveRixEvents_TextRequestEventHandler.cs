/*
 * Handler signature taking a sender and a TextRequest event object.
 */
namespace AxInterop.AlleNia
{
    public delegate void _DWelveRixEvents_TextRequestEventHandler(object sender, _DWelveRixEvents_TextRequestEvent e);
}
