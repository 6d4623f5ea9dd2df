/*
 * Attribute carrying a hint string that EditBox reads from the bound property and shows as
 * HintText.
 */
namespace DormeTra.RendaVan.JobDesign
{
    using System;

    public class HintTextAttribute : Attribute
    {
        public HintTextAttribute(string hinttext)
        {
            HintText = hinttext;
        }

        public string HintText { get; set; }
    }
}
