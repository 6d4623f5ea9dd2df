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
    /// Remove zone(s) of the required page.
    /// </summary>
    [Designer(typeof(DynamicJobItemDesigner))]
    public class RemovePageZones : JobItem
    {
        /// <summary>
        /// Remove zone(s) of the required page.
        /// </summary>
        public RemovePageZones()
        {
            clsid = "{14BD7EDE-7704-4DC4-8A52-C6745A6A2450}";
            // No XML output is required, since this item only removes zones.
            XMLOutputRequired = false;
        }

        #region Designer

        /// <summary>
        /// Gets or sets the input page indices.
        /// </summary>
        [EditorAttribute(typeof(CollectionPropertyValueEditor), typeof(System.Activities.Presentation.PropertyEditing.DialogPropertyValueEditor))]
        [CategoryAttribute("Input")]
        [UniqueCollectionAttribute]
        [DescriptionAttribute("Edit input page indices.")]
        [DisplayNameAttribute("Pages")]
        public List<Index> Pages { get; set; }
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
            // Nothing is written for an empty Pages list, and the comment text documents that this
            // means every page.
            if (Pages != null && Pages.Count != 0)
            {
                XElement pages = new XElement("Pages");
                pages.Add(new XAttribute("type", "array"));
                foreach (Index item in Pages)
                {
                    // Null entries are dropped on save.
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
                comments.Add(new XComment(string.Format("\"{0}\" job item removes zones of the required page(s).", this.GetType().Name)));
                // The format argument is unused, because the text has no placeholder.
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

            // The list is reset before the read, so the values of an earlier load never carry
            // over.
            Pages = new List<Index>();
            IEnumerable<XAttribute> allattrs = ((System.Collections.IEnumerable)node.XPathEvaluate(".//Page/@value")).Cast<XAttribute>();
            foreach (XAttribute item in allattrs)
            {
                // Index.Parse is given every Page value found beneath the node.
                Pages.Add(Index.Parse(item.Value));
            }
        }
        #endregion


    }
}
