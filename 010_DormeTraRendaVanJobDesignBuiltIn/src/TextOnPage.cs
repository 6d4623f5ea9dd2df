using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    /// <summary>
    /// JobItem to recognize text on pages.
    /// </summary>
    [System.ComponentModel.Designer(typeof(DynamicJobItemDesigner))]
    public class TextOnPage : JobItem
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public TextOnPage()
        {
            clsid = "{3E9238DC-1279-43EA-9464-6203152094D5}";
            clsids.Add("{E3AA947E-E450-4608-9BE9-9A855D50E962}");
        }
        #region properties
        /// <summary>
        /// Indices of the pages the text recognition works on.
        /// </summary>
        [System.ComponentModel.Editor(typeof(CollectionPropertyValueEditor), typeof(System.Activities.Presentation.PropertyEditing.DialogPropertyValueEditor))]
        [System.ComponentModel.Category("Input")]
        [UniqueCollectionAttribute]
        [System.ComponentModel.Description("Edit input page indices.")]
        [System.ComponentModel.DisplayName("Pages")]
        public List<Index> Pages { get; set; }
        
        /// <summary>
        /// Paragraphs will be broken into lines.
        /// </summary>
        [System.ComponentModel.Category("Input")]
        [System.ComponentModel.Description("Break paragraphs into lines.")]
        [System.ComponentModel.DisplayName("Break paragraphs")]
        public bool EndOfLines { get; set; }
        #endregion properties
        #region methods
        /// <summary>
        /// Returns with the input XML code.
        /// </summary>
        /// <param name="inputfileindex">Zero based index of the input image files.</param>
        /// <param name="outputfileindex">Zero based index of the output image files.</param>
        /// <param name="xmlfileindex">Zero based index of the input XML files.</param>
        /// <returns>Input XML container.</returns>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public override XContainer InputXMLContainer(ref int? inputfileindex, ref int? outputfileindex, ref int? xmlfileindex)
        {
            XContainer node = base.InputXMLContainer(ref inputfileindex, ref outputfileindex, ref xmlfileindex);
            // No Pages are added for a null or empty list; EndOfLines is written either way. The
            // verbose header says an empty collection means every page.
            if (Pages != null && Pages.Count > 0)
            {
                var prs = new XElement("Pages");
                prs.Add(new XAttribute("type", "array"));
                foreach (var page in Pages)
                {
                    // Null entries are skipped, so fewer Page elements than Pages.Count can be
                    // written.
                    if (page == null)
                        continue;
                    var pr = new XElement("Page");
                    pr.Add(new XAttribute("type", "integer"));
                    // Index.ToString must give text that Index.Parse accepts in Load, or the page
                    // list will not round-trip.
                    pr.Add(new XAttribute("value", page.ToString()));
                    prs.Add(pr);
                }
                // AddFirst puts each new node ahead of earlier ones. The final order is the
                // EndOfLines comment, EndOfLines, the Pages comment, Pages, then the base content.
                node.AddFirst(prs);
                if (VerboseXMLInput)
                {
                    // These are added in reverse so that they read top-down inside Pages.
                    prs.AddFirst(new XComment("e.g. -1 means the last page."));
                    prs.AddFirst(new XComment("If \"value\" is a negative integer then indexing starts from last page."));
                    prs.AddFirst(new XComment("\"value\": any integer or any value from DormeTra.RendaVan.JobDesign.SPECIALINDEX enumeration"));
                    node.AddFirst(new XComment("Definition of the input page indices in an array."));
                }
            }
            var ends = new XElement("EndOfLines");
            ends.Add(new XAttribute("type", "boolean"));
            // A bool attribute is written as lowercase true or false, which bool.TryParse in
            // Load accepts.
            ends.Add(new XAttribute("value", EndOfLines));
            node.AddFirst(ends);
            if (VerboseXMLInput)
            {
                node.AddFirst(new XComment("Break paragragraphs into lines."));
            }
            return node;
        }
        /// <summary>
        /// Returns with the comments.
        /// </summary>
        /// <returns>List of comments.</returns>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public override List<XComment> Comments()
        {
            // Returns null rather than an empty list when VerboseXMLInput is off, so callers must
            // allow for that.
            List<XComment> list = null;
            if (VerboseXMLInput)
            {
                list = base.Comments();
                list.Add(new XComment(string.Format("\"{0}\" job item returns the recognized text on the required page(s).", GetType().Name)));
                list.Add(new XComment(string.Format("If the collection is empty then every pages will be included.", GetType().Name)));
                list.Add(new XComment("For details see DormeTra.RendaVan.Page.CharacterArray."));
            }
            return list;
        }
        /// <summary>
        /// Loads the field from XML node.
        /// </summary>
        /// <param name="node">XML node from which the value will be loaded.</param>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public override void Load(XElement node)
        {
            base.Load(node);
            // This is a descendant search, so the first EndOfLines anywhere under node wins. A
            // missing or unparsable value leaves it false.
            XAttribute sbr = (from XAttribute evaluate in (IEnumerable)node.XPathEvaluate(".//EndOfLines/@value") select evaluate).FirstOrDefault();
            bool b = false;
            if (sbr != null)
                bool.TryParse((sbr as XAttribute).Value, out b);
            EndOfLines = b;
            // Always a new list, so after Load Pages is empty rather than null when no Page values
            // exist.
            Pages = new List<Index>();
            foreach (var value in from XAttribute evaluate in (IEnumerable)node.XPathEvaluate(".//Page/@value") select evaluate)
            {
                Pages.Add(Index.Parse(value.Value));
            }
        }
        #endregion methods
    }
}
