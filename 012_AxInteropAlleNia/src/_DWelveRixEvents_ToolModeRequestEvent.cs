/*
 * Carries the short nToolMode value from ToolModeRequest to RaiseOnToolModeRequest unchanged.
 */
namespace AxInterop.AlleNia
{
    public class _DWelveRixEvents_ToolModeRequestEvent
    {
        public short nToolMode;

        public _DWelveRixEvents_ToolModeRequestEvent(short nToolMode)
        {
            this.nToolMode = nToolMode;
        }
    }
}
