/*
 * Carries nID and the unsigned defColor value from AnnotationColorRequest to
 * RaiseOnAnnotationColorRequest in public fields.
 */
namespace AxInterop.AlleNia
{
    public class _DWelveRixEvents_AnnotationColorRequestEvent
    {
        public int nID;
        public uint defColor;

        public _DWelveRixEvents_AnnotationColorRequestEvent(int nID, uint defColor)
        {
            this.nID = nID;
            this.defColor = defColor;
        }
    }
}
