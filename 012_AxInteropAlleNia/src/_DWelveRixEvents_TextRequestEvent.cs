/*
 * Carries four bounds, nLeft, nTop, nRight and nBottom, plus a text string; after handlers run,
 * the multicaster returns pbstrText through its ref parameter, so a handler answers by assigning
 * that field.
 */
namespace AxInterop.AlleNia
{
    public class _DWelveRixEvents_TextRequestEvent
    {
        public int nLeft;
        public int nTop;
        public int nRight;
        public int nBottom;
        public string pbstrText;

        public _DWelveRixEvents_TextRequestEvent(int nLeft, int nTop, int nRight, int nBottom, string pbstrText)
        {
            this.nLeft = nLeft;
            this.nTop = nTop;
            this.nRight = nRight;
            this.nBottom = nBottom;
            this.pbstrText = pbstrText;
        }
    }
}
