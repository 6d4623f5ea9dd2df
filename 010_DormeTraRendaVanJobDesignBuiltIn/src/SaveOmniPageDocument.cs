using System;
using System.Xml.Linq;
using System.Activities;
using System.ComponentModel;
using System.Collections.Generic;
using System.Xml.XPath;
using System.Linq;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    /// <summary>
    /// Job item whose execution saves the document into an OmniPage document.
    /// </summary>
    [Designer(typeof(DynamicJobItemDesigner))]
    #region Documentation
    /// <example>
    /// "C:\Output.opd" is created
    /// 
    /// Configuration of the Job:
    /// The Job Title property of this item should be set to "SaveOmniPageDocument".
    /// The value of "value" attribute of the "Output" subnode should be set to "C:\Output.opd"
    /// "OutputXMLRequired" tag should be removed from the Job
    /// </example>
    #endregion
    public class SaveOmniPageDocument : JobItem
    {
        /// <summary>
        /// Class Constructor.
        /// </summary>
        public SaveOmniPageDocument()
        {
            // This item has a single class identifier and adds nothing to clsids.
            clsid = "{C3E2E234-D034-43CE-9622-9A6319FD776D}"; // CLSID_JI_SAVEOMNIPAGEDOCUMENT
            // This item writes no XML response, so output XML is off by default.
            XMLOutputRequired = false;
        }
        #region Members
        /// <summary>
        /// Field semantic
        /// </summary>
        [Editor(typeof(FileNamePropertyValueEditor), typeof(System.Activities.Presentation.PropertyEditing.DialogPropertyValueEditor))]
        [FileBrowserEditor(FileBrowserEditorMode.Output, "OmniPage documents (*.opd)|*.opd|All files (*.*)|*.*")]
        [ToolTipText("Enter file name for output")]
        [Category("Input"), Description("Edit output document file name."), DisplayName("Document")]
        public string Output { get; set; }
        #endregion
        //-----------------------------Properties-------------------------------
        #region Properties
        #endregion
        //-----------------------------Methods-------------------------------
        #region Methods
        /// <summary>
        /// Validates specified job item properties.
        /// </summary>
        /// <param name="metadata">Object containing validation results.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void CacheMetadata(CodeActivityMetadata metadata)
        {
            // This output value is required by IsJobItemTypeOnPath but is not used afterwards.
            bool bContainsUserInterface = false;
            base.CacheMetadata(metadata);
            // An empty Output is allowed when a UserInterface item lies on the path to this item.
            // Otherwise a document name is required.
            if (string.IsNullOrEmpty(Output))
            {
                // The cast assumes the root of the workflow is a Job. Any other root throws
                // InvalidCastException.
                var job = (Job)metadata.Environment.Root;
                if (!job.IsJobItemTypeOnPath(this, typeof(UserInterface), out bContainsUserInterface))
                {
                    metadata.AddValidationError("Document is required.");
                }
            }
        }
        /// <summary>
        /// Serializes the input information of the job item.
        /// </summary>
        /// <param name="inputfileindex">Index of the next overridden input file.</param>
        /// <param name="outputfileindex">Index of the next overridden output file.</param>
        /// <param name="xmlfileindex">Index of the next overridden output XML response file.</param>
        /// <returns>Serialized input information of the job item.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override XContainer InputXMLContainer(ref System.Nullable<int> inputfileindex, ref System.Nullable<int> outputfileindex, ref System.Nullable<int> xmlfileindex)
        {
            XContainer retVal = base.InputXMLContainer(ref inputfileindex, ref outputfileindex, ref xmlfileindex);
            // An empty Output writes no Output node at all, and Load then reads Output back as
            // null.
            if (!string.IsNullOrEmpty(Output))
            {
                XElement pOutput = new XElement("Output");
                pOutput.Add(new XAttribute("type", "string"));
                // When an output index is given, the path comes from the shared output-file
                // counter, passed by ref, instead of the designer value.
                if (outputfileindex.HasValue)
                    pOutput.Add(new XAttribute("value", JobItem.ParameterOutputFile(ref outputfileindex)));
                else
                    pOutput.Add(new XAttribute("value", System.Environment.ExpandEnvironmentVariables(Output)));
                // The comment below is prepended after the node, so it sits directly in front of
                // Output.
                retVal.AddFirst(pOutput);
                if (VerboseXMLInput)
                    retVal.AddFirst(new XComment("Definition of the output OmniPage Document (.opd) file."));
            }
            return retVal;
        }
        /// <summary>
        /// Gets comments for serialized parameter values.
        /// </summary>
        /// <returns>Comments for serialized art parameters.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override List<XComment> Comments()
        {
            // Non-verbose output gives null instead of an empty list.
            List<XComment> retVal = null;
            if (VerboseXMLInput)
            {
                retVal = base.Comments();
                retVal.Add(new XComment(string.Format(@"""{0}"" job item saves the current document to an OmniPage Document (.opd) file.", this.GetType().Name)));
            }
            return retVal;
        }
        /// <summary>
        /// Loads the serialized arguments of the job item (call it when the "TakeFiles" parameter is specified).
        /// </summary>
        /// <param name="node">The XML node that represents the "Parameters" node of the current job item.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void Load(XElement node)
        {
            base.Load(node);
            // Output is reset first, so a missing attribute leaves null rather than an earlier
            // value. An expanded or index-based path is read back exactly as written.
            Output = null;
            XAttribute pOut = node.XPathEvaluate(".//Output/@value").Cast<XAttribute>().FirstOrDefault();
            if (pOut != null) Output = pOut.Value;
        }
        #endregion
    }
}
