/*
 * Carries the single nID from ContextSelection to RaiseOnContextSelection.
 */
namespace AxInterop.AlleNia
{
    public class _DWelveRixEvents_ContextSelectionEvent
    {
        public int nID;

        public _DWelveRixEvents_ContextSelectionEvent(int nID)
        {
            this.nID = nID;
        }
    }
}
