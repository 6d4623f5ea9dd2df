using System;
using System.Activities;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using DormeTra.RendaVan.JobDesign;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    /// <summary>
    /// Select the pages for processing.
    /// </summary>
    [Designer(typeof(DynamicJobItemDesigner))]
    public class SelectPage : JobItem
    {
        /// <summary>
        /// Select the pages for processing.
        /// </summary>
        public SelectPage()
        {
            clsid = "{E2B069EA-C021-409C-9164-24AA72A09249}";
            XMLOutputRequired = false;
            // SELECT is the default mode, and Load falls back to the same value when the attribute
            // is missing.
            this.SelectionMode = SELECTIONMODE.SELECTIONMODE_SELECT;
        }

        #region Designer

        /// <summary>
        /// Gets or sets input page indices.
        /// </summary>
        [EditorAttribute(typeof(CollectionPropertyValueEditor), typeof(System.Activities.Presentation.PropertyEditing.DialogPropertyValueEditor))]
        [CategoryAttribute("Input")]
        [UniqueCollectionAttribute]
        [DescriptionAttribute("Edit input page indices.")]
        [DisplayNameAttribute("Pages")]
        public List<Index> Pages { get; set; }

        /// <summary>
        /// Gets or sets selection mode.
        /// </summary>
        [CategoryAttribute("Input")]
        [DescriptionAttribute("Selection mode.")]
        [DisplayNameAttribute("Selection Mode")]
        public SELECTIONMODE SelectionMode { get; set; }

        #endregion

        #region Common

        /// <summary>
        /// Caches the meta-data associated with this activity, such as arguments, variables and child activities.
        /// This method is called automatically by the workflow framework at runtime.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void CacheMetadata(CodeActivityMetadata metadata)
        {
            base.CacheMetadata(metadata);
        }

        /// <summary>
        /// Saves input data of the activity to a container.
        /// Implements by the descendent classes if they have their own input (e.g. JobItems). 
        /// </summary>
        /// <param name="inputfileindex">Shows which code can be used to indicate a file.</param>
        /// <param name="outputfileindex">Shows which code can be used to indicate a file.</param> 
        /// <param name="xmlfileindex">Shows which code can be used to indicate an xml file.</param> 
        /// <returns>Container to store data.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override XContainer InputXMLContainer(ref int? inputfileindex, ref int? outputfileindex, ref int? xmlfileindex)
        {
            XContainer root = base.InputXMLContainer(ref inputfileindex, ref outputfileindex, ref xmlfileindex);

            // An empty or null Pages list writes no Pages element, which the generated comments
            // describe as selecting every page.
            if (Pages != null && Pages.Count != 0)
            {
                XElement pages = new XElement("Pages");
                pages.Add(new XAttribute("type", "array"));
                foreach (Index item in Pages)
                {
                    // Null entries are skipped, so the saved array can be shorter than Pages.
                    if (item != null)
                    {
                        XElement page = new XElement("Page");
                        page.Add(new XAttribute("type", "integer"));
                        page.Add(new XAttribute("value", item.ToString()));
                        pages.Add(page);
                    }
                }
                root.AddFirst(pages);

                if (VerboseXMLInput)
                {
                    pages.AddFirst(new XComment("e.g. -1 means the last page."));
                    pages.AddFirst(new XComment("If \"value\" is a negative integer then indexing starts from last page."));
                    pages.AddFirst(new XComment("\"value\": any integer or any value from DormeTra.RendaVan.JobDesign.SPECIALINDEX enumeration"));
                    root.AddFirst(new XComment("Definition of the input page indices in an array."));
                }
            }

            XElement sm = new XElement("SelectionMode");
            sm.Add(new XAttribute("type", "integer"));
            // The enum is written by name, not by number, even though the type attribute says
            // integer.
            sm.Add(new XAttribute("value", this.SelectionMode.ToString()));
            // SelectionMode is always written, and because it is prepended last it sits above
            // Pages.
            root.AddFirst(sm);
            if (VerboseXMLInput)
            {
                root.AddFirst(new XComment("the mode of the selection."));
            }

            return root;
        }

        /// <summary>
        /// Adds comments to the generated XML.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override List<XComment> Comments()
        {
            List<XComment> comments = null;
            if (VerboseXMLInput)
            {
                comments = base.Comments();
                comments.Add(new XComment(string.Format("\"{0}\" job item selects the required page(s).", this.GetType().Name)));
                // The format argument is unused, since the text has no placeholder.
                comments.Add(new XComment(string.Format("If the collection is empty then every pages will be included.", this.GetType().Name)));
            }
            return comments;
        }

        /// <summary>
        /// Loads the activity XML node.
        /// </summary>
        /// <param name="node">activity XML node</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void Load(XElement node)
        {
            base.Load(node);

            XAttribute smNode = ((System.Collections.IEnumerable)node.XPathEvaluate(".//SelectionMode/@value")).Cast<XAttribute>().FirstOrDefault();

            // SELECT is the fallback, and Enum.TryParse sets sm to the default of zero on failure,
            // which replaces SELECT.
            SELECTIONMODE sm = SELECTIONMODE.SELECTIONMODE_SELECT;
            if (smNode != null)
            {
                Enum.TryParse(smNode.Value, out sm);
            }
            SelectionMode = sm;
            
            Pages = new List<Index>();
            // Any Page value beneath the node is collected, not only those inside Pages, so a Page
            // element nested elsewhere would also be picked up.
            IEnumerable<XAttribute> allattrs = ((System.Collections.IEnumerable)node.XPathEvaluate(".//Page/@value")).Cast<XAttribute>();
            foreach (XAttribute item in allattrs)
            {
                Pages.Add(Index.Parse(item.Value));
            }
        }
        #endregion
    }
}
