/*
 * Theme for ScanDocumentDesigner that paints panels a fixed light gray.
 */
using System.Drawing;

namespace Obnevio.BatchProcessor.ComponentModel.Design
{
    class ScanDocumentTheme : BPTheme
    {
		protected override Color PanelBackColor
		{
			get
			{
				return ColorTranslator.FromHtml("#E6E6E6");
			}
		}
    }
}
