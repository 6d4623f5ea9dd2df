/*
 * Attribute carrying tooltip text that EditBox reads from the bound property and shows as
 * ToolTipText.
 */
namespace DormeTra.RendaVan.JobDesign
{
    using System;

    public class ToolTipTextAttribute : Attribute
    {

        public ToolTipTextAttribute(string tooltiptext)
        {
            ToolTipText = tooltiptext;
        }

        public string ToolTipText { get; set; }
    }
}
