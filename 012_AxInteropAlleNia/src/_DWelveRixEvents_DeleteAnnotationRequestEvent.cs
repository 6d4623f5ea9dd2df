/*
 * Carries the nID from DeleteAnnotationRequest to RaiseOnDeleteAnnotationRequest.
 */
namespace AxInterop.AlleNia
{
    public class _DWelveRixEvents_DeleteAnnotationRequestEvent
    {
        public int nID;

        public _DWelveRixEvents_DeleteAnnotationRequestEvent(int nID)
        {
            this.nID = nID;
        }
    }
}
