/*
 * Carries the nID from SelectAnnotation to RaiseOnSelectAnnotation.
 */
namespace AxInterop.AlleNia
{
    public class _DWelveRixEvents_SelectAnnotationEvent
    {
        public int nID;

        public _DWelveRixEvents_SelectAnnotationEvent(int nID)
        {
            this.nID = nID;
        }
    }
}
