/*
 * Defines a job item that returns classification info for chosen pages, each page named by a
 * source file and a list of indices. Validation checks that listed sources have a file name.
 * InputXMLContainer turns the Pages list into a Pages element of Source and SourcePages entries at
 * the head of the base container, with optional explanatory comments, and Load reads that same
 * shape back into a fresh list. Comments returns explanatory text only in verbose mode and null
 * otherwise.
 */
using System.Activities;
using System.Activities.Presentation.Model;
using System.Activities.Presentation.PropertyEditing;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using System;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    /// <summary>
    /// Qualifies the required page.
    /// </summary>
    [Designer(typeof(DynamicJobItemDesigner))]
    public class ClassOfQualifiedPage : JobItem
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ClassOfQualifiedPage()
                  : base()
        {
            clsid = @"{742EF419-013C-47AB-AA98-CAF657EB9579}";
        }


        /// <summary>
        /// Input page indices.
        /// </summary>
        [Editor(typeof(CollectionPropertyValueEditor), typeof(DialogPropertyValueEditor))]
        [Category("Input")]
        [Description("Edit input page indices.")]
        [DisplayName("Pages")]
        public List<FileIndices> Pages { get; set; }

        [SuppressMessage("Microsoft.Usage", "CA1801"), EditorBrowsable(EditorBrowsableState.Never)]
        protected override void CacheMetadata(CodeActivityMetadata metadata)
        {
            base.CacheMetadata(metadata);
            // Null entries are skipped, and the loop stops at the first entry without a file, so
            // several such entries still yield a single validation error.
            if (Pages != null)
            {
                foreach (FileIndices pages in Pages)
                {
                    if (pages != null && string.IsNullOrEmpty(pages.File))
                    {
                        metadata.AddValidationError("File name is required.");
                        break;
                    }
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public override XContainer InputXMLContainer(ref int? inputfileindex, ref int? outputfileindex, ref int? xmlfileindex)
        {
            XContainer container = base.InputXMLContainer(ref inputfileindex, ref outputfileindex, ref xmlfileindex);

            // A null or empty list adds no Pages element and leaves the base container as it was.
            if ((Pages != null) && (Pages.Count != 0))
            {
                XElement pages = new XElement("Pages");

                foreach (FileIndices page in Pages)
                {
                    if (page != null)
                    {
                        XElement filepages = new XElement("Source");
                        filepages.Add(new XAttribute("type", "string"));
                        // When the caller supplies an input-file index, it replaces the configured
                        // file name. The index is passed by reference, so any change
                        // ParameterInputFile makes carries over to the next Source and back to the
                        // caller. Otherwise environment variables in the file name are expanded,
                        // and a missing name is written as an empty value.
                        if (inputfileindex.HasValue)
                            filepages.Add(new XAttribute("value", JobItem.ParameterInputFile(ref inputfileindex)));
                        else
                            filepages.Add(new XAttribute("value", Environment.ExpandEnvironmentVariables(string.IsNullOrEmpty(page.File) ? "" : page.File)));

                        // A Source without indices gets no SourcePages child.
                        if (page.Pages != null && page.Pages.Count != 0)
                        {
                            XElement indeces = new XElement("SourcePages");
                            indeces.Add(new XAttribute("type", "array"));

                            foreach (Index index in page.Pages)
                            {
                                if (index != null)
                                {
                                    XElement element = new XElement("Page");
                                    element.Add(new XAttribute("type", "integer"));
                                    // Index.ToString produces the text that Load later reads back
                                    // with Index.Parse.
                                    element.Add(new XAttribute("value", index.ToString()));
                                    indeces.Add(element);
                                }
                            }

                            filepages.Add(indeces);
                        }

                        pages.Add(filepages);
                    }
                }

                // AddFirst puts Pages ahead of whatever the base container already holds.
                container.AddFirst(pages);

                if (VerboseXMLInput)
                {
                    // Each AddFirst goes to the front, so these comments are added in reverse and
                    // read top to bottom starting with the one added last.
                    pages.AddFirst(new XComment(@"e.g. -1 means the last page in the source."));

                    pages.AddFirst(new XComment(@"If ""value"" is a negative integer then indexing starts from last page of the source."));
                    pages.AddFirst(new XComment(@"""value"" attribute of the ""Page"" tag can be any integer or any value from DormeTra.RendaVan.JobDesign.SPECIALINDEX enumeration"));
                    pages.AddFirst(new XComment(@"""SourcePages"" tag contains page indices in an array."));
                    pages.AddFirst(new XComment(@"""value"" attribute of the ""Source"" tag refers to the source file."));
                    pages.AddFirst(new XComment(@"For details see DormeTra.RendaVan.Page.GetImage and DormeTra.RendaVan.Image.GetOrigin."));
                    pages.AddFirst(new XComment(@"A page of interest is defined with its origin i.e its source file and its index in the source file."));

                    // Added after Pages, so it lands directly in front of it.
                    container.AddFirst(new XComment("Definition of the input pages."));
                }
            }

            return container;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public override List<XComment> Comments()
        {
            // Stays null unless verbose output is on, so callers receive null rather than an empty
            // list.
            List<XComment> list = null;
            if (VerboseXMLInput)
            {
                list = base.Comments();
                list.Add(new XComment(String.Format(@"""{0}"" job item returns the classification info of the the required page(s).", GetType().Name)));
                list.Add(new XComment(@"If the collection is empty then every pages will be included."));
                list.Add(new XComment(@"For details see DormeTra.RendaVan.Page.ClassificationInfo."));
            }

            return list;
        }
         

        /// <summary>
        /// Fills properties with values from xml.
        /// </summary>
        /// <param name="node">Xml.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void Load(XElement node)
        {
            base.Load(node);
            // Replaces any existing list, so Pages is empty rather than null after loading XML
            // that has no Source entries.
            Pages = new List<FileIndices>();

            // Each Source value attribute becomes one entry, and searching from its parent element
            // picks up only the Page indices nested under that Source. For example, two Source
            // elements holding pages 1 and -1 load as two entries with one index each.
            foreach (var inputnode in node.XPathEvaluate(".//Source/@value").Cast<XAttribute>()) {

                FileIndices page = new FileIndices() { File = inputnode.Value };
                foreach (var indexnode in inputnode.Parent.XPathEvaluate(".//Page/@value").Cast<XAttribute>())
                    page.Pages.Add(Index.Parse(indexnode.Value));

                Pages.Add(page);
            }
        }
    }
}
