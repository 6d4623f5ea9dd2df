/*
 * Handler signature taking a sender and a MouseDown event object.
 */
namespace AxInterop.AlleNia
{
    public delegate void _DWelveRixEvents_MouseDownEventHandler(object sender, _DWelveRixEvents_MouseDownEvent e);
}
