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
    /// JobItem to return the page count of files.
    /// </summary>
    [System.ComponentModel.Designer(typeof(DynamicJobItemDesigner))]
    public class PageCountOfFile : JobItem
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public PageCountOfFile()
        {
            clsid = "{0B57669F-C340-4BE9-B15E-21EBC7D73F94}";
            clsids.Add("{D16C1F03-823C-4E5C-A9AF-17DC81490FC7}");
        }
        #region properties
        /// <summary>
        /// Input file names.
        /// </summary>
        [System.ComponentModel.Editor(typeof(CollectionPropertyValueEditor), typeof(System.Activities.Presentation.PropertyEditing.DialogPropertyValueEditor))]
        [System.ComponentModel.Category("Input")]
        [System.ComponentModel.Description("Edit input file names.")]
        [System.ComponentModel.DisplayName("File Names")]
        public List<FileName> Inputs { get; set; }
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
            // Validation only checks that the list has entries. Entries with null or empty names
            // still pass here and are dropped when the XML is written.
            if (Inputs == null || Inputs.Count == 0)
            {
                metadata.AddValidationError("File names are required.");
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
            if (Inputs != null && Inputs.Count > 0)
            {
                var inp = new XElement("Inputs");
                inp.Add(new XAttribute("type", "array"));
                foreach (var i in Inputs)
                {
                    // Skipped entries leave no placeholder. A list of three with one blank name
                    // writes two Input elements, and Load reads back two.
                    if (i == null || string.IsNullOrEmpty(i.Name))
                        continue;
                    var input = new XElement("Input");
                    input.Add(new XAttribute("type", "string"));
                    // When an input file index is supplied, the value comes from
                    // ParameterInputFile, which receives the index by reference. The entry's own
                    // name is then not written.
                    if (inputfileindex != null)
                    {
                        input.Add(new XAttribute("value", ParameterInputFile(ref inputfileindex)));
                    }
                    else
                    {
                        // Variables are expanded at write time, so "%TEMP%\a.tif" is written as
                        // the full path. Load keeps that expanded text, and the variable form is
                        // not restored.
                        input.Add(new XAttribute("value", Environment.ExpandEnvironmentVariables(i.Name)));
                    }
                    inp.Add(input);
                }
                node.AddFirst(inp);
                if (VerboseXMLInput)
                {
                    // These go in with AddFirst after Inputs, so they appear above it in reverse
                    // call order, with "Definition of the input files." first.
                    node.AddFirst(new XComment("Input files are always passed in an array."));
                    node.AddFirst(new XComment("Definition of the input files."));
                }
            }
            return node;
        }
        /// <summary>
        /// Loads the field from XML node.
        /// </summary>
        /// <param name="node">XML node from which the value will be loaded.</param>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public override void Load(XElement node)
        {
            base.Load(node);
            Inputs = new List<FileName>();
            // This is a descendant search, so every Input value under node is read, whatever its
            // parent.
            foreach (var file in from XAttribute evaluate in (IEnumerable)node.XPathEvaluate(".//Input/@value") select evaluate)
            {
                Inputs.Add(new FileName() { Name = file.Value });
            }
        }
        /// <summary>
        /// Returns with the comments.
        /// </summary>
        /// <returns>List of comments.</returns>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public override List<XComment> Comments()
        {
            // Null rather than an empty list when VerboseXMLInput is off.
            List<XComment> list = null;
            if (VerboseXMLInput)
            {
                list = base.Comments();
                list.Add(new XComment(string.Format("\"{0}\" job item returns page count of the input files.", GetType().Name)));
                list.Add(new XComment("For details see DormeTra.RendaVan.ImageFile.PageCount."));
            }
            return list;
        }
        #endregion methods
    }
}
