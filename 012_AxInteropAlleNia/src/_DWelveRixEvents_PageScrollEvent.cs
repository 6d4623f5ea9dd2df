/*
 * Carries the bPageUp flag and the nScrollSource value from PageScroll to RaiseOnPageScroll, both
 * in public fields.
 */
namespace AxInterop.AlleNia
{
    public class _DWelveRixEvents_PageScrollEvent
    {
        public bool bPageUp;
        public int nScrollSource;

        public _DWelveRixEvents_PageScrollEvent(bool bPageUp, int nScrollSource)
        {
            this.bPageUp = bPageUp;
            this.nScrollSource = nScrollSource;
        }
    }
}
