/*
 * Carries nXOffset and nYOffset from OffsetsChanged to RaiseOnOffsetsChanged, copied unchanged
 * into public fields.
 */
namespace AxInterop.AlleNia
{
    public class _DWelveRixEvents_OffsetsChangedEvent
    {
        public int nXOffset;
        public int nYOffset;

        public _DWelveRixEvents_OffsetsChangedEvent(int nXOffset, int nYOffset)
        {
            this.nXOffset = nXOffset;
            this.nYOffset = nYOffset;
        }
    }
}
