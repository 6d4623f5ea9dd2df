/*
 * Job item that recognizes text on pages identified by their source file and their page indices
 * within that file, with an option to break paragraphs into lines. CacheMetadata rejects entries
 * without a file name, and InputXMLContainer writes the settings as an XML input container. Load
 * reads the same shape back into Pages and EndOfLines. Comments supplies descriptive header
 * comments only when verbose XML input is on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Activities;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    /// <summary>
    /// JobItem to recognize text on pages.
    /// </summary>
    [System.ComponentModel.Designer(typeof(DynamicJobItemDesigner))]
    public class TextOnQualifiedPage : JobItem
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public TextOnQualifiedPage()
        {
            clsid = "{B3D81573-E37B-4344-984D-E2589890CECE}";
            clsids.Add("{BD6C2331-6634-44CA-A39B-6C2F3194E547}");
        }
        #region properties
        /// <summary>
        /// Indices of the pages the text recognition works on.
        /// </summary>
        [System.ComponentModel.Editor(typeof(CollectionPropertyValueEditor), typeof(System.Activities.Presentation.PropertyEditing.DialogPropertyValueEditor))]
        [System.ComponentModel.Category("Input")]
        [System.ComponentModel.Description("Edit input page indices.")]
        [System.ComponentModel.DisplayName("Pages")]
        public List<FileIndices> Pages { get; set; }
                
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
        /// Registers all the arguments used by this Activity.
        /// </summary>
        /// <param name="metadata"></param>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void CacheMetadata(CodeActivityMetadata metadata)
        {
            base.CacheMetadata(metadata);
            // Null or empty Pages passes validation and null entries are ignored; the break stops
            // at the first entry with an empty File, so at most one error is added.
            if (Pages != null)
            {
                foreach (var page in Pages)
                {
                    if (page != null && string.IsNullOrEmpty(page.File))
                    {
                        metadata.AddValidationError("File name is required.");
                        break;
                    }
                }
            }
        }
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
            // With no pages, no Pages element is written, but EndOfLines below is still added.
            if (Pages != null && Pages.Count > 0)
            {
                // Unlike SourcePages, this element gets no type attribute.
                var prs = new XElement("Pages");
                foreach (var page in Pages)
                {
                    if (page == null)
                        continue;
                    var pr = new XElement("Source");
                    pr.Add(new XAttribute("type", "string"));
                    // When an input file index is supplied, the written value is what
                    // ParameterInputFile returns for that index, passed by reference, instead of
                    // the entry's own File.
                    if (inputfileindex != null)
                    {
                        pr.Add(new XAttribute("value", ParameterInputFile(ref inputfileindex)));
                    }
                    else
                    {
                        // A null File is turned into "" first because
                        // Environment.ExpandEnvironmentVariables throws on null; an empty File is
                        // written as an empty value, which CacheMetadata reports.
                        pr.Add(new XAttribute("value", Environment.ExpandEnvironmentVariables(string.IsNullOrEmpty(page.File) ? "" : page.File)));
                    }
                    // SourcePages is omitted when an entry has no indices; if every index is null,
                    // an empty SourcePages element is still added.
                    if (page.Pages != null && page.Pages.Count > 0)
                    {
                        var pages = new XElement("SourcePages");
                        pages.Add(new XAttribute("type", "array"));
                        foreach (var pag in page.Pages)
                        {
                            if (pag == null)
                                continue;
                            var p = new XElement("Page");
                            p.Add(new XAttribute("type", "integer"));
                            p.Add(new XAttribute("value", pag.ToString()));
                            pages.Add(p);
                        }
                        pr.Add(pages);
                    }
                    prs.Add(pr);
                }
                node.AddFirst(prs);
                if (VerboseXMLInput)
                {
                    // Each AddFirst puts its node before everything already there, so these
                    // comments appear in reverse call order: under Pages they read from the
                    // "Source" comment down to the "-1" example, ahead of the first Source.
                    prs.AddFirst(new XComment("e.g. -1 means the last page in the source."));
                    prs.AddFirst(new XComment("If \"value\" is a negative integer then indexing starts from last page of the source."));
                    prs.AddFirst(new XComment("\"value\" attribute of the \"Page\" tag can be any integer or any value from DormeTra.RendaVan.JobDesign.SPECIALINDEX enumeration"));
                    prs.AddFirst(new XComment("\"SourcePages\" tag contains page indices in an array."));
                    prs.AddFirst(new XComment("\"value\" attribute of the \"Source\" tag refers to the source file."));
                    node.AddFirst(new XComment("For details see DormeTra.RendaVan.Page.GetImage and DormeTra.RendaVan.Image.GetOrigin."));
                    node.AddFirst(new XComment("A page of interest is defined with its origin i.e its source file and its index in the source file."));
                    node.AddFirst(new XComment("Definition of the input pages."));
                }
            }
            var ends = new XElement("EndOfLines");
            ends.Add(new XAttribute("type", "boolean"));
            // The bool is written as "true" or "false", which bool.TryParse in Load reads back.
            ends.Add(new XAttribute("value", EndOfLines));
            // Added last with AddFirst, EndOfLines and its verbose comment end up at the top of
            // the container, ahead of the Pages block and whatever the base call produced.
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
            // Returns null, not an empty list, when verbose input is off, so callers must check
            // for null.
            List<XComment> list = null;
            if (VerboseXMLInput)
            {
                list = base.Comments();
                list.Add(new XComment(string.Format("\"{0}\" job item returns the recognized text on the required page(s).", GetType().Name)));
                list.Add(new XComment("If the collection is empty then every pages will be included."));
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
            // Only the first EndOfLines value found anywhere under node counts; a missing or
            // unparseable value leaves EndOfLines false.
            XAttribute sbr = (from XAttribute evaluate in (IEnumerable)node.XPathEvaluate(".//EndOfLines/@value") select evaluate).FirstOrDefault();
            bool b = false;
            if (sbr != null)
                bool.TryParse((sbr as XAttribute).Value, out b);
            EndOfLines = b;
            Pages = new List<FileIndices>();
            // Every Source value found at any depth becomes one entry.
            foreach (var value in from XAttribute evaluate in (IEnumerable)node.XPathEvaluate(".//Source/@value") select evaluate)
            {
                FileIndices fi = new FileIndices() { File = value.Value };
                // The page search starts at the attribute's parent, the Source element, so only
                // Page values nested inside that Source are collected; fi.Pages is used without a
                // null check, so FileIndices must create it.
                foreach (var page in from XAttribute evaluate in (IEnumerable)value.Parent.XPathEvaluate(".//Page/@value") select evaluate)
                {
                    fi.Pages.Add(Index.Parse(page.Value));
                }
                // A Source without SourcePages loads with an empty page list, matching how it was
                // written.
                Pages.Add(fi);
            }
        }
        #endregion methods
    }
}
