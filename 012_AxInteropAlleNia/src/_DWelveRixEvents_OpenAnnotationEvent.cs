/*
 * Carries the nID from OpenAnnotation to RaiseOnOpenAnnotationEvent.
 */
namespace AxInterop.AlleNia
{
    public class _DWelveRixEvents_OpenAnnotationEvent
    {
        public int nID;

        public _DWelveRixEvents_OpenAnnotationEvent(int nID)
        {
            this.nID = nID;
        }
    }
}
