/*
 * Carries the err code from ControlError to RaiseOnControlError.
 */
namespace AxInterop.AlleNia
{
    public class _DWelveRixEvents_ControlErrorEvent
    {
        public int err;

        public _DWelveRixEvents_ControlErrorEvent(int err)
        {
            this.err = err;
        }
    }
}
