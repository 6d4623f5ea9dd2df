/*
 * Supplies fixed colors for the document properties panels by overriding the BPTheme color
 * properties with constant values. The panel background, title background, both title gradient
 * colors and both selected-title colors all return one shared value, while the outer container
 * background returns a different one. Each getter parses its hex string or builds its RGB color
 * again on every read; nothing is cached.
 */
using System.Drawing;

namespace Obnevio.BatchProcessor.ComponentModel.Design
{
    public class DocumentPropertiesTheme : BPTheme
    {
        protected override System.Drawing.Color PanelContainerBackColor
        {
            get
            {
                // Only the container differs from the shared panel and title value returned below.
                return ColorTranslator.FromHtml("#FFF9EE");
            }
        }

        protected override System.Drawing.Color PanelBackColor
        {
            get
            {
                return ColorTranslator.FromHtml("#FFF2D9");
            }
        }

        /// <summary>
        /// Returning the panel value here and in the gradient and selected properties makes each
        /// pair of gradient endpoints equal.
        /// </summary>
        protected override System.Drawing.Color TitleBackColor
        {
            get
            {
                return ColorTranslator.FromHtml("#FFF2D9");
            }
        }

        protected override System.Drawing.Color TitleGradientColor
        {
            get
            {
                return ColorTranslator.FromHtml("#FFF2D9");
            }
        }

        protected override System.Drawing.Color TitleSelectedBackColor
        {
            get
            {
                return ColorTranslator.FromHtml("#FFF2D9");
            }
        }

        protected override System.Drawing.Color TitleSelectedGradientColor
        {
            get
            {
                return ColorTranslator.FromHtml("#FFF2D9");
            }
        }

        /// <summary>
        /// The checked-button middle, end and highlight all share one RGB value, so the two
        /// gradient stops are equal.
        /// </summary>
        protected override Color ButtonCheckedGradientMiddle
        {
            get
            {
                return Color.FromArgb(239, 226, 185);
            }
        }

        protected override Color ButtonCheckedGradientEnd
        {
            get
            {
                return Color.FromArgb(239, 226, 185);
            }
        }

        protected override Color ButtonCheckedHighlight
        {
            get
            {
                return Color.FromArgb(239, 226, 185);
            }
        }
        protected override Color TabBorderColor
        {
            get
            {
                return Color.FromArgb(0, 0, 255);
            }
        }

        protected override Color ButtonSelectedBorder
        {
            get
            {
                return Color.Black;
            }
        }
        /// <summary>
        /// Title text is black whether or not the title is selected, matching the selected button
        /// border.
        /// </summary>
        protected override Color TitleTextColor
        {
            get
            {
                return Color.Black;
            }
        }
        protected override Color TitleSelectedTextColor
        {
            get
            {
                return Color.Black;
            }
        }
    }
}
