/*
 * Handler signature taking a sender and a PageScroll event object.
 */
namespace AxInterop.AlleNia
{
    public delegate void _DWelveRixEvents_PageScrollEventHandler(object sender, _DWelveRixEvents_PageScrollEvent e);
}
