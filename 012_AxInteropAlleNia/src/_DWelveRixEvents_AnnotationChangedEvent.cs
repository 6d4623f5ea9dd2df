/*
 * Holds the nID and nChange values that AnnotationChanged forwards to RaiseOnAnnotationChanged.
 */
namespace AxInterop.AlleNia
{
    public class _DWelveRixEvents_AnnotationChangedEvent
    {
        public int nID;
        public int nChange;

        public _DWelveRixEvents_AnnotationChangedEvent(int nID, int nChange)
        {
            this.nID = nID;
            this.nChange = nChange;
        }
    }
}
