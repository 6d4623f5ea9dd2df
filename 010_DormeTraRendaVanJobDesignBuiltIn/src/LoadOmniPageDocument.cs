using System;
using System.Activities;
using System.Activities.Presentation;
using System.Activities.Presentation.PropertyEditing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    /// <summary>
    /// Loads an OmniPage Document (.opd) and passes it to the succeeding job items 
    /// </summary>
    [Designer(typeof(DynamicJobItemDesigner))]
    public class LoadOmniPageDocument : JobItem
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public LoadOmniPageDocument()
        {
            // Fixed class id that identifies this job item type.
            clsid = "{652A3B95-07EB-4F9B-B9E1-A2C2BD32E2D8}";
            XMLOutputRequired = false;
        }

        /// <summary>
        /// Gets or sets input file name.
        /// </summary>
        [Editor(typeof(FileNamePropertyValueEditor), typeof(DialogPropertyValueEditor))]
        [FileBrowserEditor(FileBrowserEditorMode.Open, "OmniPage documents (*.opd)|*.opd|All files (*.*)|*.*")]
        [ToolTipText("Enter file name for input")]
        [Category("Input")]
        [Description("Edit input document file name.")]
        [DisplayName("Document")]
        public string Input { get; set; }

        /// <summary>
        /// Update meta data.
        /// </summary>
        /// <param name="metadata">The metadata object that contains the activity's constraints.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void CacheMetadata(CodeActivityMetadata metadata)
        {
            // TryParse-style out value; it is not used after the call.
            bool haspreceding = false;
            base.CacheMetadata(metadata);
            // A document is optional when a UserInterface item is on the path before this one. The
            // root is cast straight to Job, so a non-Job root throws here.
            if (string.IsNullOrEmpty(Input) && !((Job)metadata.Environment.Root).IsJobItemTypeOnPath(this, typeof(UserInterface), out haspreceding))
                metadata.AddValidationError("Document is required.");
        }

        /// <summary>
        /// Gets XML input.
        /// </summary>
        /// <param name="inputfileindex">Index of the input file 0, 1, ...</param>
        /// <param name="outputfileindex">Index of the ouput file 0, 1, ...</param>
        /// <param name="xmlfileindex">Index of the xml file 0, 1, ...</param>
        /// <returns>The element of XML input</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override XContainer InputXMLContainer(ref int? inputfileindex, ref int? outputfileindex, ref int? xmlfileindex)
        {
            XContainer container = base.InputXMLContainer(ref inputfileindex, ref outputfileindex, ref xmlfileindex);

            // An empty Input writes no Input element, so the document must come from elsewhere on
            // the path.
            if (!string.IsNullOrEmpty(Input))
            {
                XElement xinput = new XElement("Input");
                xinput.Add(new XAttribute("type", "string"));
                // A tracked input index swaps the file name for a job input-file parameter and
                // advances the index. Otherwise environment variables are expanded.
                if (inputfileindex != null)
                    xinput.Add(new XAttribute("value", JobItem.ParameterInputFile(ref inputfileindex)));
                else
                    xinput.Add(new XAttribute("value", Environment.ExpandEnvironmentVariables(Input)));
                container.AddFirst(xinput);
                if (VerboseXMLInput)
                    container.AddFirst(new XComment("Definition of the input OmniPage Document (.opd) file."));
            }

            return container;
        }
       
        /// <summary>
        /// Gets comment about the item.
        /// </summary>
        /// <returns>The comment about the job item</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override List<XComment> Comments()
        {
            List<XComment> comments = null;
            if (VerboseXMLInput)
            {
                comments = base.Comments();
                comments.Add(new XComment(string.Format("\"{0}\" job item loads an OmniPage Document.", GetType().Name)));
            }
            return comments;
        }

        /// <summary>
        /// Load state
        /// </summary>
        /// <param name="node">State</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void Load(XElement node)
        {
            base.Load(node);
            // Input is cleared first so a node without an Input value does not keep an earlier
            // file name.
            Input = null;
            var xinput = node.XPathEvaluate(".//Input/@value").Cast<XAttribute>().FirstOrDefault();
            if (xinput != null)
                Input = xinput.Value;
        }
    }
}
