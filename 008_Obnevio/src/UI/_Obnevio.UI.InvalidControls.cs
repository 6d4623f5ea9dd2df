/*
 * Signature for zoom-change events, which carry the new zoom as string data.
 */
using System.Windows.Forms;

namespace Obnevio.UI
{
    public delegate void ZoomChangedEventHandler(object sender, Obnevio.StringArgs e);
}
