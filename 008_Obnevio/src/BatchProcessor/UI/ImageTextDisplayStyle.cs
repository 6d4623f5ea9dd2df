/*
 * The six image/text layouts: image only, text only, or both side by side or stacked, in either
 * order.
 */
using System.Drawing;
using System.Windows.Forms;

using Obnevio;
using Obnevio.BatchProcessor;
using Obnevio.BatchProcessor.UI;
using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.Project;
using Obnevio.BatchProcessor.ComponentModel.LFSO92;
using Obnevio.UI;

namespace Obnevio.BatchProcessor.UI
{
	public enum ImageTextDisplayStyle { Image, Text, ImageBeforeText, ImageAfterText, ImageAboveText, ImageBelowtext }
}
