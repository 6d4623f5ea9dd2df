/*
 * Carries the short sRotation value from RotationChanged to RaiseOnRotationChanged unchanged.
 */
namespace AxInterop.AlleNia
{
    public class _DWelveRixEvents_RotationChangedEvent
    {
        public short sRotation;

        public _DWelveRixEvents_RotationChangedEvent(short sRotation)
        {
            this.sRotation = sRotation;
        }
    }
}
