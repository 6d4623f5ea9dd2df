/*
 * Four static integer flag values: zero for none, plus distinct powers of two that can be combined
 * by bitwise OR.
 */
using System.Windows.Forms;
using System.ComponentModel.Design;

namespace DormeTra.ToolBoxes
{
    public static class AEMFLAGS
{
	public static int AEMFLAG_DENY_NONE = 0;
	public static int AEMFLAG_DENY_STEPCHANGE = 1;
	public static int AEMFLAG_DENY_SETTINGCHANGE = 2; 
	public static int AEMFLAG_DENY_NEXTBACK = 4;
}


}
