/*
 * Carries the two short values nScaleM and nScaleN from ZoomPercentChanged to
 * RaiseOnZoomPercentChanged unchanged.
 */
namespace AxInterop.AlleNia
{
    public class _DWelveRixEvents_ZoomPercentChangedEvent
    {
        public short nScaleM;
        public short nScaleN;

        public _DWelveRixEvents_ZoomPercentChangedEvent(short nScaleM, short nScaleN)
        {
            this.nScaleM = nScaleM;
            this.nScaleN = nScaleN;
        }
    }
}
