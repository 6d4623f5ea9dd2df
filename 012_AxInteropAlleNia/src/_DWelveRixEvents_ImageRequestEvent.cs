/*
 * Carries nPage and a data object; after handlers run, the multicaster returns pvarData through
 * its ref parameter.
 */
namespace AxInterop.AlleNia
{
    public class _DWelveRixEvents_ImageRequestEvent
    {
        public int nPage;
        public object pvarData;

        public _DWelveRixEvents_ImageRequestEvent(int nPage, object pvarData)
        {
            this.nPage = nPage;
            this.pvarData = pvarData;
        }
    }
}
