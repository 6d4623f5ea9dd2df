/*
 * Carries button, shift, x and y, copied straight from the constructor arguments, from the MouseUp
 * callback to RaiseOnMouseUpEvent.
 */
namespace AxInterop.AlleNia
{
    public class _DWelveRixEvents_MouseUpEvent
    {
        public short button;
        public short shift;
        public int x;
        public int y;

        public _DWelveRixEvents_MouseUpEvent(short button, short shift, int x, int y)
        {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }
}
