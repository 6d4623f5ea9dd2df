/*
 * Carries nID, the short nType and the nXPos and nYPos values from NewAnnotation to
 * RaiseOnNewAnnotation, each copied unchanged into a public field.
 */
namespace AxInterop.AlleNia
{
    public class _DWelveRixEvents_NewAnnotationEvent
    {
        public int nID;
        public short nType;
        public int nXPos;
        public int nYPos;

        public _DWelveRixEvents_NewAnnotationEvent(int nID, short nType, int nXPos, int nYPos)
        {
            this.nID = nID;
            this.nType = nType;
            this.nXPos = nXPos;
            this.nYPos = nYPos;
        }
    }
}
