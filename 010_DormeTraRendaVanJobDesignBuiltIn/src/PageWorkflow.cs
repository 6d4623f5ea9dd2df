/*
 * Provides the page-oriented job items: PageWorkflow adds OCR Settings and workflow Parameters to
 * a job item, and two abstract subclasses add page selections, either a flat list of indices or
 * per-source-file index lists. SelectPageFromXMLResult is a separate job item that stores an XPath
 * expression, a referenced class ID and a selection mode. Each InputXMLContainer first calls its
 * base, then prepends its own elements with AddFirst, so a subclass's elements come out ahead of
 * its base's. Load rebuilds the same properties from the element names that InputXMLContainer
 * writes. UpdateDependency attaches the parent job and its designer the first time a model tree
 * manager with a Job root is supplied.
 */
using DormeTra.RendaVan.JobDesign;
using DormeTra.RendaVan.JobDesign.BuiltIn.CSDK;
using System;
using System.Activities;
using System.Activities.Presentation;
using System.Activities.Presentation.Model;
using System.Activities.Presentation.PropertyEditing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Security;
using System.Xml.Linq;
using System.Xml.XPath;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    /// <summary>
    /// Base class for all page workflows
    /// </summary>
    [TypeDescriptionProvider(typeof(PageWorkflowTypeDescriptionProvider))]
    public abstract class PageWorkflow : JobItem, IWorkflowBase
    {
        /// <summary>
        /// Workflow type
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal WORKFLOWTYPE type;

        /// <summary>
        /// Workflow designer
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal WorkflowDesigner workflowdesigner;

        /// <summary>
        /// Constructor
        /// </summary>
        public PageWorkflow()
        {
            // Both objects exist from construction, so InputXMLContainer and UpdateDependency see
            // them before any Load; Load later replaces them with fresh instances.
            Settings = new Settings();
            Parameters = new Parameters();
        }

        /// <summary>
        /// Gets workflow type.
        /// </summary>
        [Category("Input")]
        [Description("Specify workflow type.")]
        [Editor(typeof(FlagPropertyValueEditor<WORKFLOWTYPE>), typeof(PropertyValueEditor))]
        public WORKFLOWTYPE Type { get { return type; } }

        /// <summary>
        /// Gets or sets settings.
        /// </summary>
        [Browsable(true)]
        [ReadOnly(true)]
        [Category("Input")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DisplayName("OCR Engine's Settings")]
        [Description("Modify OCR settings.")]
        public Settings Settings { get; set; }

        /// <summary>
        /// Gets or sets parameters.
        /// </summary>
        [Browsable(true)]
        [ReadOnly(true)]
        [Category("Input")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DisplayName("Workflow's Parameters")]
        [Description("Modify workflow's parameters")]
        public Parameters Parameters { get; set; }

        /// <summary>
        /// Gets parent job.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Job ParentJob { get { return parentjob; } }

        /// <summary>
        /// Parent job
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Job parentjob;
        
        /// <summary>
        /// Update dependencies
        /// </summary>
        /// <param name="id">The activity ID of this item</param>
        /// <param name="manager">Manager</param>
        /// <returns>Activity ID of the next node in the parent job</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal override string UpdateDependency(string id, ModelTreeManager manager)
        {
            //basic dependency
            string nextid = base.UpdateDependency(id, manager);

            //page workflow need some extra settings, we get the workflow designer from the job and update those settings
            if (this.workflowdesigner == null && manager != null)
            {
                // The root value is cast with as, so a root that is not a Job leaves the fields
                // unset, and the block is tried again on the next call.
                Job job = manager.Root.GetCurrentValue() as Job;
                if (job != null)
                {
                    // This is the only place parentjob is set, so ParentJob stays null until a
                    // dependency update has run with a Job root.
                    parentjob = job;
                    // Once this is non-null, later calls skip the whole block; if the job's own
                    // designer is still null, the block repeats on the next call.
                    this.workflowdesigner = job.workflowdesigner;
                    // The provider is registered for the Parameters instance that exists now, tied
                    // to this item; an instance assigned later, for example by Load, is not
                    // covered by this call.
                    if (Parameters != null)
                        TypeDescriptor.AddProvider(new ParametersObjectTypeDescriptionProvider(this), Parameters);
                    // The model tree manager held by the base, the designer just taken and this
                    // item are handed to the job's property-inspector update.
                    Job.UpdatePropertyInspector(modeltreemanager, workflowdesigner, this);
                }
            }

            // The base's next id is returned unchanged; everything above only adds side effects.
            return nextid;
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
            // Base content comes first; settings and then parameters are prepended, so in the
            // output the parameters block precedes the settings block, which precedes the base
            // content.
            XContainer container = base.InputXMLContainer(ref inputfileindex, ref outputfileindex, ref xmlfileindex);
            Settings settings = Settings;
            if (settings != null)
            {
                // Locking the Settings object keeps serialization in step with any other code that
                // locks the same instance.
                lock (settings)
                {
                    // A null result adds neither the element nor its explanatory comments.
                    XElement xsettings = settings.GetXML(VerboseXMLInput, null);
                    if (xsettings != null)
                    {
                        container.AddFirst(xsettings);
                        if (VerboseXMLInput)
                        {
                            // AddFirst reverses order, so these three lines end up reading
                            // "Definition...", "Each setting...", "For details..." directly above
                            // the settings element.
                            container.AddFirst(new XComment("For details see the CSDK documentation."));
                            container.AddFirst(new XComment("Each setting is defined with \"settingname\", \"type\" and \"value\"."));
                            container.AddFirst(new XComment("Definition of the Document's settings."));
                        }
                    }
                }
            }
            // Taken into a local like Settings, so the null check and the lock use the same
            // instance even if the property is reassigned meanwhile.
            Parameters parameters = Parameters;
            if (parameters != null)
            {
                lock (parameters)
                {
                    XElement xparameters = parameters.GetXML(VerboseXMLInput, null);
                    if (xparameters != null)
                    {
                        container.AddFirst(xparameters);
                        if (VerboseXMLInput)
                        {
                            // Added in reverse so the output reads "Definition...", "Each
                            // parameter...", "Default values...", "For available parameters..."
                            // above the parameters element.
                            container.AddFirst(new XComment("For available parameters see DormeTra.RendaVan.WFStepParameters class."));
                            container.AddFirst(new XComment("Default values are not transmitted."));
                            container.AddFirst(new XComment("Each parameter is defined with \"parametername\", \"type\" and \"value\"."));
                            container.AddFirst(new XComment("Definition of the Workflow's parameters."));
                        }
                    }
                }
            }
            // With verbose output off, only elements are added, never comments.
            return container;
        }
        
        /// <summary>
        /// Gets comment about the item.
        /// </summary>
        /// <returns>The comment about the job item</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override List<XComment> Comments()
        {
            // The local shares the method's name. The result stays null when VerboseXMLInput is
            // off, so callers get null rather than an empty list.
            List<XComment> Comments = null;
            if (VerboseXMLInput)
            {
                Comments = base.Comments();
                // Subclasses extend the list through this virtual hook; their lines follow
                // whatever the base returned.
                AppendComments(Comments);
            }
            return Comments;
        }

        /// <summary>
        /// Append comments
        /// </summary>
        /// <param name="list"></param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual void AppendComments(List<XComment> list)
        {
            // The list is changed in place and must not be null; Comments only calls this when it
            // holds the base's list.
            list.Add(new XComment("If the collection is empty then every pages will be included."));
        }

        /// <summary>
        /// Load state
        /// </summary>
        /// <param name="node">State</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void Load(XElement node)
        {
            // The base state is loaded first. Settings and Parameters are then replaced with new
            // objects, so a load never merges with values held before.
            base.Load(node);
            Settings = new Settings();
            Parameters = new Parameters();
            // Both read from the same node with a null second argument, matching the GetXML calls
            // that wrote them.
            Settings.SetXML(node, null);
            Parameters.SetXML(node, null);
        }
    }
    
    /// <summary>
    /// Base class for page workflow with absolute page input
    /// </summary>
    public abstract class AbsolutePageWorkflow : PageWorkflow
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public AbsolutePageWorkflow()
        {

        }

        /// <summary>
        /// Gets or sets input pages. 
        /// </summary>
        [Editor(typeof(CollectionPropertyValueEditor), typeof(DialogPropertyValueEditor))]
        [Category("Input")]
        [UniqueCollection]
        [Description("Edit input page indices.")]
        [DisplayName("Pages")]
        public List<Index> Pages { get; set; }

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
            // Calling the base first means the Pages element is prepended ahead of the parameters
            // and settings blocks.
            XContainer container = base.InputXMLContainer(ref inputfileindex, ref outputfileindex, ref xmlfileindex);
            // A null or empty list writes nothing, which is the case the comment from
            // AppendComments describes as including every page.
            if (Pages != null && Pages.Count != 0)
            {
                XElement pages = new XElement("Pages");
                pages.Add(new XAttribute("type", "array"));
                foreach (var index in Pages)
                {
                    // Null entries are skipped, so a list holding only nulls still writes an empty
                    // Pages element that carries just its type attribute.
                    if (index != null)
                    {
                        XElement xpage = new XElement("Page");
                        xpage.Add(new XAttribute("type", "integer"));
                        // Load turns this text back into an index with Index.Parse, so ToString
                        // and Parse must round-trip.
                        xpage.Add(new XAttribute("value", index.ToString()));
                        pages.Add(xpage);
                    }
                }
                // The element is placed in the container before its comments are added, and those
                // comments go inside it as first children.
                container.AddFirst(pages);
                if (VerboseXMLInput)
                {
                    // Added in reverse, so inside Pages they read "value: any integer...", "If
                    // value is negative...", "e.g. -1..." before the Page elements.
                    pages.AddFirst(new XComment("e.g. -1 means the last page."));
                    pages.AddFirst(new XComment("If \"value\" is a negative integer then indexing starts from last page."));
                    pages.AddFirst(new XComment("\"value\": any integer or any value from DormeTra.RendaVan.JobDesign.SPECIALINDEX enumeration"));
                    container.AddFirst(new XComment("Definition of the input page indices in an array."));
                }
            }
            return container;
        }

        /// <summary>
        /// Load state
        /// </summary>
        /// <param name="node">State</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void Load(XElement node)
        {
            // Pages is always a new list after Load, empty rather than null when no Page values
            // are found.
            base.Load(node);
            Pages = new List<Index>();
            // .//Page searches every descendant of node, so Page elements at any depth are
            // collected in document order.
            foreach (var value in node.XPathEvaluate(".//Page/@value").Cast<XAttribute>())
                Pages.Add(Index.Parse(value.Value));
        }
    }

    /// <summary>
    /// Base class for page workflow with relative page input
    /// </summary>
    public abstract class RelativePageWorkflow : PageWorkflow
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public RelativePageWorkflow()
        {

        }

        /// <summary>
        /// Gets input pages. 
        /// </summary>
        [Editor(typeof(CollectionPropertyValueEditor), typeof(DialogPropertyValueEditor))]
        [Category("Input")]
        [Description("Edit input page indices.")]
        [DisplayName("Pages")]
        public List<FileIndices> Pages { get; set; }

        /// <summary>
        /// Update meta data.
        /// </summary>
        /// <param name="metadata">The metadata object that contains the activity's constraints.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void CacheMetadata(CodeActivityMetadata metadata)
        {
            // Null entries are ignored; any non-null entry without a file name fails validation.
            base.CacheMetadata(metadata);
            if (Pages != null)
                foreach (var source in Pages)
                    if (source != null && string.IsNullOrEmpty(source.File))
                    {
                        // The loop stops at the first entry without a file name, so only one error
                        // is reported however many entries lack one.
                        metadata.AddValidationError("File name is required.");
                        break;
                    }                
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
            // Base content first, then the Pages element is prepended ahead of it.
            XContainer container = base.InputXMLContainer(ref inputfileindex, ref outputfileindex, ref xmlfileindex);
            // With no entries, neither the Pages element nor its comments are written.
            if (Pages != null && Pages.Count != 0)
            {
                XElement xpages = new XElement("Pages");
                foreach (var info in Pages)
                {
                    if (info != null)
                    {
                        // One Source element is written per non-null entry, carrying its file and,
                        // optionally, its indices.
                        XElement xsource = new XElement("Source");
                        xsource.Add(new XAttribute("type", "string"));
                        // When an input file index is set, the parameter reference replaces the
                        // entry's File; it is passed by ref, so any change the call makes reaches
                        // the next entry and the caller. Otherwise environment variables are
                        // expanded, and a null or empty File is written as "".
                        if (inputfileindex != null)
                            xsource.Add(new XAttribute("value", JobItem.ParameterInputFile(ref inputfileindex)));
                        else
                            xsource.Add(new XAttribute("value", Environment.ExpandEnvironmentVariables(string.IsNullOrEmpty(info.File) ? "" : info.File)));

                        // An entry without indices writes a Source with no SourcePages child.
                        if (info.Pages != null && info.Pages.Count != 0)
                        {
                            XElement xsourcepages = new XElement("SourcePages");
                            xsourcepages.Add(new XAttribute("type", "array"));
                            foreach (var index in info.Pages)
                            {
                                if (index != null)
                                {
                                    XElement xpage = new XElement("Page");
                                    xpage.Add(new XAttribute("type", "integer"));
                                    xpage.Add(new XAttribute("value", index.ToString()));
                                    xsourcepages.Add(xpage);
                                }
                            }
                            // SourcePages is nested inside its Source, which lets Load match each
                            // page list to its file.
                            xsource.Add(xsourcepages);
                        }

                        xpages.Add(xsource);
                    }
                }
                // Unlike the absolute variant, this Pages element gets no type attribute.
                container.AddFirst(xpages);
                if (VerboseXMLInput)
                {
                    // Added in reverse, so inside Pages the "Source" comment comes first and the
                    // "e.g. -1" comment last.
                    xpages.AddFirst(new XComment("e.g. -1 means the last page in the source."));
                    xpages.AddFirst(new XComment("If \"value\" is a negative integer then indexing starts from last page of the source."));
                    xpages.AddFirst(new XComment("\"value\" attribute of the \"Page\" tag can be any integer or any value from DormeTra.RendaVan.JobDesign.SPECIALINDEX enumeration"));
                    xpages.AddFirst(new XComment("\"SourcePages\" tag contains page indices in an array."));
                    xpages.AddFirst(new XComment("\"value\" attribute of the \"Source\" tag refers to the source file."));
                    // The three container-level comments also end up reversed, reading
                    // "Definition...", "A page of interest...", "For details..." above Pages.
                    container.AddFirst(new XComment("For details see DormeTra.RendaVan.Page.GetImage and DormeTra.RendaVan.Image.GetOrigin."));
                    container.AddFirst(new XComment("A page of interest is defined with its origin i.e its source file and its index in the source file."));
                    container.AddFirst(new XComment("Definition of the input pages."));
                }
            }
            return container;
        }

        /// <summary>
        /// Load state
        /// </summary>
        /// <param name="node">State</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void Load(XElement node)
        {
            // Pages is replaced with a new list, so values from before the load do not survive.
            base.Load(node);
            Pages = new List<FileIndices>();
            // Each Source value attribute becomes one entry, in document order.
            foreach (var value in node.XPathEvaluate(".//Source/@value").Cast<XAttribute>())
            {
                FileIndices info = new FileIndices() { File = value.Value };
                // value.Parent is the Source element, so this search stays within it and each file
                // receives only its own indices.
                foreach (var pagevalue in value.Parent.XPathEvaluate(".//Page/@value").Cast<XAttribute>())
                    info.Pages.Add(Index.Parse(pagevalue.Value));
                Pages.Add(info);
            }
        }
    }
    
    /// <summary>
    /// Selects pages according to the XML result of the preceding job item on the path
    /// </summary>
    [Designer(typeof(DynamicJobItemDesigner))]
    public class SelectPageFromXMLResult : JobItem
    {
        /// <summary>
        /// Class ID pattern regex
        /// </summary>
        private static System.Text.RegularExpressions.Regex Regex = new System.Text.RegularExpressions.Regex(@"^\{[a-fA-F0-9]{8}-[a-fA-F0-9]{4}-[a-fA-F0-9]{4}-[a-fA-F0-9]{4}-[a-fA-F0-9]{12}}$");

        /// <summary>
        /// Constructor
        /// </summary>
        public SelectPageFromXMLResult()
        {
            // This fixed class ID identifies the item type; it is set in the constructor, not
            // exposed as a property.
            clsid = "{DB026D53-F938-4F7F-8FAD-A79410E9E324}";
            XMLOutputRequired = false;
            // Select is the default both here and when Load finds no SelectionMode attribute.
            SelectionMode = SELECTIONMODE.SELECTIONMODE_SELECT;
        }
        
        /// <summary>
        /// Gets or sets XPath for pages selection.
        /// </summary>
        [Category("Input")]
        [Editor(typeof(StringPropertyValueEditor), typeof(PropertyValueEditor))]
        [HintText("Enter an XPath expression")]
        [ToolTipText("Enter an XPath expression")]
        [DisplayName("Page Definiton")]
        [Description("XPath for Query Pages")]
        public string Pages { get; set; }

        /// <summary>
        /// Gets or sets published identifier
        /// </summary>
        [Category("Input")]
        [Editor(typeof(ClassIDPropertyValueEditor), typeof(PropertyValueEditor))]
        [Description("CLSID of the requred job item")]
        [DisplayName("Referenced Job Item")]
        public string ReferenceJobItem { get; set; }

        /// <summary>
        /// Gets or sets selection mode.
        /// </summary>
        [Category("Input")]
        [Description("Selection mode.")]
        [DisplayName("Selection Mode")]
        public SELECTIONMODE SelectionMode { get; set; }

        /// <summary>
        /// Update meta data.
        /// </summary>
        /// <param name="metadata">The metadata object that contains the activity's constraints.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void CacheMetadata(CodeActivityMetadata metadata)
        {
            // Both inputs are required; Pages is only checked for presence, not for valid XPath
            // syntax.
            base.CacheMetadata(metadata);
            if (string.IsNullOrEmpty(Pages))
                metadata.AddValidationError("XPath expression is required.");
            // The trimmed value must be a braced GUID, so " {DB026D53-F938-4F7F-8FAD-A79410E9E324}
            // " passes, while the same digits without braces fail.
            if (string.IsNullOrEmpty(ReferenceJobItem))
                metadata.AddValidationError("Parent Class ID is required.");
            else if (!Regex.Match(ReferenceJobItem.Trim()).Success)
                metadata.AddValidationError("Class ID is invalid.");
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
            // The three elements are prepended in turn, so the output order is ReferenceJobItem,
            // Pages, SelectionMode, then the base content.
            XContainer container = base.InputXMLContainer(ref inputfileindex, ref outputfileindex, ref xmlfileindex);

            XElement xmode = new XElement("SelectionMode");
            xmode.Add(new XAttribute("type", "integer"));
            // ToString writes the enum member's name, and Load reads it back with Enum.TryParse,
            // which accepts that name.
            xmode.Add(new XAttribute("value", SelectionMode.ToString()));
            container.AddFirst(xmode);
            if (VerboseXMLInput)
                container.AddFirst(new XComment("the mode of the selection."));

            XElement xpage = new XElement("Pages");
            xpage.Add(new XAttribute("type", "string"));
            // A null Pages is written as an empty string, so the attribute is always present.
            xpage.Add(new XAttribute("value", string.IsNullOrEmpty(Pages) ? "" : Pages));
            container.AddFirst(xpage);
            if (VerboseXMLInput)
                container.AddFirst(new XComment("Definition of the input page indices with XPath."));

            XElement xjobitem = new XElement("ReferenceJobItem");
            xjobitem.Add(new XAttribute("type", "string"));
            // The class ID is trimmed here too, matching the trimmed form that validation checks.
            xjobitem.Add(new XAttribute("value", string.IsNullOrEmpty(ReferenceJobItem) ? "" : ReferenceJobItem.Trim()));
            container.AddFirst(xjobitem);
            if (VerboseXMLInput)
            {
                // Reversed by AddFirst, these read "CLSID of the preceding job item." and then
                // "XML result...", above ReferenceJobItem.
                container.AddFirst(new XComment("XML result of this item will be evaluated with XPath expression."));
                container.AddFirst(new XComment("CLSID of the preceding job item."));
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
            // Stays null when VerboseXMLInput is off, as in the other Comments overrides.
            List<XComment> comments = null;
            if (VerboseXMLInput)
            {
                comments = base.Comments();
                comments.Add(new XComment(string.Format("\"{0}\" job item evaluates the XML result of a preceding job item.", GetType().Name)));
                comments.Add(new XComment("The result of XPath expression is handled as collection of page indices, and these pages will be selected."));
                comments.Add(new XComment("The target job item must produce XML output."));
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
            // The base state is loaded before this item's three values are read.
            base.Load(node);
            var xsel = node.XPathEvaluate(".//SelectionMode/@value").Cast<XAttribute>().FirstOrDefault();
            // If the attribute is missing, sel keeps Select; if it is present but fails to parse,
            // TryParse overwrites sel with the enum's zero value.
            var sel = SELECTIONMODE.SELECTIONMODE_SELECT;
            if (xsel != null)
                Enum.TryParse<SELECTIONMODE>(xsel.Value, out sel);
            SelectionMode = sel;

            // Pages and ReferenceJobItem are only assigned when their attributes are found;
            // otherwise they keep whatever values they held before the load.
            var xpage = node.XPathEvaluate(".//Pages/@value").Cast<XAttribute>().FirstOrDefault();
            if (xpage != null)
                Pages = xpage.Value;

            var xclassid = node.XPathEvaluate(".//ReferenceJobItem/@value").Cast<XAttribute>().FirstOrDefault();
            // Trimmed on load so the stored value matches what validation and output use.
            if (xclassid != null)
                ReferenceJobItem = xclassid.Value.Trim();
        }
    }
}
