/*
 * Turns a workflow into a job item and back, through three paths: the static Load reads a workflow
 * file through the RendaVan engine objects, InputXMLContainer writes the item as an XML input
 * description, and the instance Load reads that description back. The Type flags decide which
 * checks CacheMetadata applies and whether Output is written. UpdateDependency binds the item to
 * its parent Job and designer, and after that the Type and Converter setters refresh the property
 * inspector. Upgrade rewrites names inside a workflow XAML document in place and reports whether
 * it changed anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DormeTra.RendaVan.JobDesign.BuiltIn.CSDK;
using System.Activities;
using System.Activities.Presentation;
using System.Activities.Presentation.Metadata;
using System.ComponentModel;
using System.Activities.Presentation.Model;
using System.Reflection;
using System.Diagnostics;
using System.Collections;
using System.Activities.Presentation.PropertyEditing;
using System.Xml.Linq;
using System.Design;
using System.Windows;
using System.Xml;
using System.Xml.XPath;
using System.Activities.Presentation.View;
using System.Windows.Controls;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    [Designer(typeof(DynamicJobItemDesigner))]
    [TypeDescriptionProvider(typeof(WorkflowTypeDescriptionProvider))]
    public class Workflow : JobItem, IWorkflowBase
    {
        /// <summary>
        /// Backing store for the Type property; it is read and written through the property so that
        /// the inspector refresh in the setter runs.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal WORKFLOWTYPE type;
        /// <summary>
        /// Set to true by UpdateDependency once Parameters has a description provider registered;
        /// from then on each change to Type refreshes the property inspector.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool updateparameters;
        /// <summary>
        /// Backing store for Converter; the constructor sets it to an empty string and the instance
        /// Load sets it to null, and every check treats both as empty through IsNullOrEmpty.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string converter;
        /// <summary>
        /// Set by UpdateDependency once Properties has a description provider registered; from then
        /// on each change to Converter refreshes the property inspector.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool updateproperies;
        /// <summary>
        /// Recomputed on each CacheMetadata call; it is true when a UserInterface job item lies on
        /// the path to this item, and then the Converter, Output and Inputs requirements are not
        /// checked.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool userinterface;
        /// <summary>
        /// The designer of the parent Job, taken from it the first time UpdateDependency runs with
        /// a manager; it stays null until then.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal WorkflowDesigner workflowdesigner;
        /// <summary>
        /// Bound in UpdateDependency and exposed read-only through ParentJob.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Job parentjob;
        /// <summary>
        /// Starts with empty Settings, Parameters and Properties, so the serializing and validating
        /// code finds objects on a new item without null checks.
        /// </summary>
        public Workflow()
        {
            // Sets the identifier this item reports and adds one more identifier to the inherited
            // clsids list.
            this.clsid = "{14ABDDC9-0DF7-4D1C-9687-0AE5F2AD1C3D}";
            this.clsids.Add("{EA3FFD22-C089-411F-B5DD-8829E2B48C47}");
            this.Settings = new Settings();
            this.Parameters = new Parameters();
            this.Properties = new CSDK.Properties();
            // An empty converter makes InputXMLContainer skip the Converter element until one is
            // chosen.
            this.Converter = "";
            this.XMLOutputRequired = false;
        }

        /// <summary>
        /// Drops the three owned objects after the base cleanup; InputXMLContainer then skips them
        /// through its null checks.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal override void CleanDependencies()
        {
            base.CleanDependencies();
            this.Settings = null;
            this.Parameters = null;
            this.Properties = null;
        }

        /// <summary>
        /// Builds job items from a workflow file, one item for each run of steps that ends with an
        /// export step. For example, the steps LoadImage, Recognize, SavePages, LoadImage,
        /// SavePages yield two items, each with Type LOADIMG|EXPORTDOC plus RECOGNIZE for the
        /// first. A file with no steps still returns one empty item, because the first Workflow is
        /// added before any step is read. Unknown step types, repeated step types, unknown
        /// converters and differing output names throw.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static Workflow[] Load(string filename)
        {
            // The list owns the Workflow that is currently being filled; a new one is appended
            // only when the current one already holds an export step.
            List<Workflow> workflows = new List<Workflow>();
            Workflow workflow = new Workflow();
            workflows.Add(workflow);

            DormeTra.RendaVan.Documents documents = null;
            DormeTra.RendaVan.Document document = null;
            DormeTra.RendaVan.WFHandler wfhandler = null;
            DormeTra.RendaVan.WFDescInfo wfdescinfo = null;
            DormeTra.RendaVan.WFSteps wfsteps = null;
            DormeTra.RendaVan.WFObjects wfobjects = null;
            // Each engine wrapper is disposed as soon as the next object has been obtained from
            // it, so the using blocks are chained in call order instead of being nested.
            CSDK.CSDK.Engine.GetDocuments(out documents);
            using(documents)
            {
                documents.Add(out document);
            }
            using(document)
            {
                document.GetWFHandler(out wfhandler);
            }
            using(wfhandler)
            {
                wfhandler.LoadWF(filename, out wfdescinfo);
            }
            using(wfdescinfo)
            {
                wfdescinfo.GetWFSteps(out wfsteps);
                using(wfsteps)
                {
                    // Steps are processed in file order, which matters because an export step
                    // closes the current item and the next step starts a new one.
                    foreach(DormeTra.RendaVan.WFStep wfstep in wfsteps)
                    {
                        using(wfstep)
                        {
                            DormeTra.RendaVan.WFPARAMETER[] wfstepparameters = wfstep.Parameters;
                            WORKFLOWTYPE wftype = WORKFLOWTYPE.CWFF_UNKNOWN;
                            // A step after an export step begins the next Workflow, so one file
                            // can yield several job items, each ending with its own export step.
                            if ((workflow.Type & WORKFLOWTYPE.CWFF_EXPORTDOC) == WORKFLOWTYPE.CWFF_EXPORTDOC)
                            {
                                workflow = new Workflow();
                                workflows.Add(workflow);
                            }
                            string clsid = wfstep.ClassID;
                            // Both kinds of load step read every object of the whole workflow
                            // description, not only objects that belong to this step. Each
                            // FileName object adds its first file-name parameter as an input with
                            // no pages. An empty value adds nothing.
                            if (clsid==DormeTra.RendaVan.WFStepCLSIDs.CLSID_LoadImage || clsid==DormeTra.RendaVan.WFStepCLSIDs.CLSID_LoadCameraImage)
                            {
                                // The objects collection is fetched again for each load step, so
                                // two load steps in one file would each add the same file names,
                                // but only to their own Workflow item.
                                wfdescinfo.GetWFObjects(out wfobjects);
                                using(wfobjects)
                                {
                                    foreach (DormeTra.RendaVan.WFObject wfobject in wfobjects)
                                    {
                                        using (wfobject)
                                        {
                                            if (wfobject.ClassID == DormeTra.RendaVan.WFObjectCLSIDs.CLSID_FileName)
                                            {
                                                foreach (DormeTra.RendaVan.WFPARAMETER wfobjectparameter in wfobject.Parameters)
                                                {
                                                    if (wfobjectparameter.Name == DormeTra.RendaVan.WFObjectParameters.OP_FO_FILENAME)
                                                    {
                                                        if (string.IsNullOrEmpty((string)wfobjectparameter.Value))
                                                            break;
                                                        if (workflow.Inputs == null)
                                                            workflow.Inputs = new List<FilePages>();
                                                        workflow.Inputs.Add(
                                                            new FilePages() { Name = (string)wfobjectparameter.Value });
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                // The type is recorded after the file names are collected; the
                                // duplicate check below then rejects a second load step in the
                                // same item.
                                wftype = WORKFLOWTYPE.CWFF_LOADIMG;
                            }
                            else if (clsid == DormeTra.RendaVan.WFStepCLSIDs.CLSID_RecognizeImage)
                                wftype = WORKFLOWTYPE.CWFF_RECOGNIZE;
                            else if (clsid == DormeTra.RendaVan.WFStepCLSIDs.CLSID_ZoneImage)
                                wftype = WORKFLOWTYPE.CWFF_ZONEIMG;
                            else if (clsid == DormeTra.RendaVan.WFStepCLSIDs.CLSID_EnhanceImage)
                                wftype = WORKFLOWTYPE.CWFF_PREPROCIMG;
                            else if (clsid == DormeTra.RendaVan.WFStepCLSIDs.CLSID_MarkText)
                                wftype = WORKFLOWTYPE.CWFF_MARKTEXT;
                            else if (clsid == DormeTra.RendaVan.WFStepCLSIDs.CLSID_ProofReadPage)
                                wftype = WORKFLOWTYPE.CWFF_PROOFREAD;
                                else if (clsid == DormeTra.RendaVan.WFStepCLSIDs.CLSID_ClassifyPage)
                                wftype = WORKFLOWTYPE.CWFF_CLASSIFY;
                            else if(clsid==DormeTra.RendaVan.WFStepCLSIDs.CLSID_SavePages)
                            {
                                // For an export step, the first loop takes the output file name
                                // and the second takes the converter. Each loop stops at the first
                                // parameter that matches its name.
                                wftype = WORKFLOWTYPE.CWFF_EXPORTDOC;
                                foreach (DormeTra.RendaVan.WFPARAMETER wfstepparameter in wfstepparameters)
                                {
                                    if (wfstepparameter.Name == DormeTra.RendaVan.WFStepParameters.SP_EXP_FILENAMEOUT)
                                    {
                                        // The output parameter holds an array. A missing or empty
                                        // array leaves Output unset; CacheMetadata later reports
                                        // it when no UserInterface item comes first.
                                        string[] filenamesout = (string[])wfstepparameter.Value;
                                        if (filenamesout == null || filenamesout.Length == 0) break;
                                        // Several entries are accepted only when each one equals
                                        // the first, so ["a.pdf","a.pdf"] gives Output "a.pdf",
                                        // while ["a.pdf","b.pdf"] throws.
                                        if (filenamesout.Length > 1)
                                            foreach (string filenameout in filenamesout)
                                                if (filenameout !=filenamesout[0])
                                                    throw new System.Exception(string.Format("Multiple output files are not allowed.", wfstep.Name));
                                        workflow.Output = filenamesout[0];
                                        break;
                                    }
                                }
                                foreach (DormeTra.RendaVan.WFPARAMETER wfstepparameter in wfstepparameters)
                                {
                                    if(wfstepparameter.Name == DormeTra.RendaVan.WFStepParameters.SP_EXP_CONVERTERNAME)
                                    {
                                        // The comparison is case-insensitive, but the converter
                                        // stored is the spelling from ConverterListAll; for
                                        // example "PDF" matching a list entry "Pdf" stores "Pdf".
                                        string val = (string)wfstepparameter.Value;
                                        if (!string.IsNullOrEmpty(val)) val=val.ToLower();
                                        bool found = false;
                                        foreach (string pc in CSDK.Properties.ConverterListAll)
                                        {
                                            if (pc.ToLower()==val)
                                            {
                                                workflow.Converter = pc;
                                                found = true;
                                                break;
                                            }
                                        }
                                        // A converter name found in none of the entries of
                                        // ConverterListAll aborts the whole load, including any
                                        // items built so far.
                                        if (!found) throw new System.Exception(string.Format("Unknown converter:\"{0}\".", wfstepparameter.Value));
                                        break;
                                    }
                                }
                            }
                            else throw new System.Exception(string.Format("Unknown step type:\"{0}\".", wfstep.Name));

                            // The type flags act as a set of the step kinds already seen in the
                            // current item, so a kind that appears twice in one item throws; the
                            // same kind can appear again after an export step, in the next item.
                            if ((wftype & workflow.Type) == wftype)
                                throw new System.Exception(string.Format("Multiple instances of \"{0}\" step are not allowed.", wftype.ToString()));
                            workflow.Type |= wftype;
                            // Copies the step's parameters onto the Parameters object by
                            // reflection. ParameterMap turns a step parameter name into a property
                            // name, and parameters without a mapping or without a matching
                            // property are ignored.
                            foreach (DormeTra.RendaVan.WFPARAMETER wfstepparameter in wfstepparameters)
                            {
                                if (Parameters.ParameterMap.ContainsKey(wfstepparameter.Name))
                                {
                                    // GetType is taken from the current instance, so properties
                                    // that exist only on the runtime type of Parameters.Parameter
                                    // are found as well.
                                    PropertyInfo property = workflow.Parameters.Parameter.GetType().GetProperty(Parameters.ParameterMap[wfstepparameter.Name]);
                                    if (property != null)
                                    {
                                        Type propertytype = null;
                                        bool isarray = false;
                                        object val = wfstepparameter.Value;
                                        // A property listed in ParameterTypes is a list property
                                        // whose type is given there; for any other property the
                                        // type is taken from the value itself, so a null value
                                        // cannot be typed and is skipped.
                                        if (Parameters.ParameterTypes.ContainsKey(Parameters.ParameterMap[wfstepparameter.Name]))
                                        {
                                            propertytype = Parameters.ParameterTypes[Parameters.ParameterMap[wfstepparameter.Name]];
                                            isarray = true;
                                        }
                                        else
                                        {
                                            // continue moves on to the next step parameter; the
                                            // property keeps its previous value.
                                            if (val == null) continue;
                                            propertytype = val.GetType();
                                        }
                                        // A null value on a list property becomes a new empty
                                        // instance of the list type, which clears the list.
                                        if (val == null)
                                            val = Activator.CreateInstance(propertytype);
                                        else if (val.GetType() == typeof(int))
                                        {
                                            // Integers are turned into the enum when the target
                                            // type is an enum; otherwise the integer is stored
                                            // unchanged.
                                            if (propertytype.IsEnum)
                                                val = Enum.ToObject(propertytype, val);
                                        }
                                        else if (val.GetType().IsArray)
                                        {
                                            // An array is copied only into a generic list
                                            // property, and each element is converted to the
                                            // list's enum element type if it has one. For example,
                                            // int[]{1,3} becomes a list holding the enum values 1
                                            // and 3.
                                            if (!isarray) continue;
                                            if (!propertytype.IsGenericType) continue;
                                            IList array = (IList)Activator.CreateInstance(propertytype);
                                            foreach (object av in (Array)val)
                                            {
                                                if (propertytype.GenericTypeArguments[0].IsEnum)
                                                    array.Add(Enum.ToObject(propertytype.GenericTypeArguments[0], av));
                                                else
                                                    array.Add(av);
                                            }
                                            val = array;
                                        }
                                        else if (val.GetType() == typeof(string) && Parameters.EncryptedString.Contains(property.Name))
                                        {
                                            // String parameters whose property name is listed in
                                            // EncryptedString are stored in their encrypted form,
                                            // not as the plain text read from the file.
                                            val = PasswordConverter.Encrypt(val);
                                        }
                                        // The value is written to Parameters.Parameter, the same
                                        // object that InputXMLContainer later serializes through
                                        // Parameters.GetXML.
                                        property.SetValue(workflow.Parameters.Parameter, val);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Items come back in file order, so the first item holds the first run of steps.
            return workflows.ToArray();
        }

        /// <summary>
        /// Each entry is a file name with an optional page list. Entries that are null or have no
        /// name are skipped when the XML is written and do not count as input in CacheMetadata.
        /// </summary>
        [Editor(typeof(CollectionPropertyValueEditor), typeof(DialogPropertyValueEditor))]
        [Category("Input")]
        [DisplayName("File Names")]
        [Description("Edit input file names.")]
        public List<FilePages> Inputs
        {
            get;
            set;
        }

        /// <summary>
        /// Flags for the step kinds this item runs. They decide whether Output is written and which
        /// validation rules apply.
        /// </summary>
        [Category("Input")]
        [Description("Specify workflow type.")]
        [Editor(typeof(FlagPropertyValueEditor<WORKFLOWTYPE>), typeof(PropertyValueEditor))]
        public WORKFLOWTYPE Type
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
                // Refreshes the inspector only after UpdateDependency has bound a designer, so
                // values set during construction or the static Load do not touch the UI.
                if (updateparameters)
                    Job.UpdatePropertyInspector(this.modeltreemanager, this.workflowdesigner, this);
            }
        }

        /// <summary>
        /// Owned settings object; InputXMLContainer locks it while turning it into XML.
        /// </summary>
        [Browsable(true)]
        [ReadOnly(true)]
        [Category("Input")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DisplayName("OCR Engine's Settings")]
        [Description("Modify OCR settings.")]
        public Settings Settings
        {
            get;
            set;
        }

        /// <summary>
        /// Owned parameters object, filled by reflection in the static Load and read back from XML
        /// in the instance Load.
        /// </summary>
        [Browsable(true)]
        [ReadOnly(true)]
        [Category("Input")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DisplayName("Workflow's Parameters")]
        [Description("Modify workflow's parameters")]
        public Parameters Parameters
        {
            get;
            set;
        }

        /// <summary>
        /// The converter name held here is a spelling taken from ConverterListAll whenever it comes
        /// from either Load method, because both of them resolve names case-insensitively against
        /// that list.
        /// </summary>
        [Editor(typeof(ConverterNamePropertyValueEditor), typeof(PropertyValueEditor))]
        [Category("Input")]
        [Description("Select a converter for output")]
        public virtual string Converter
        {
            get
            {
                return converter;
            }
            set
            {
                converter=value;
                // A change of converter refreshes the inspector so that the properties shown for
                // the converter can follow it.
                if(updateproperies)
                    Job.UpdatePropertyInspector(this.modeltreemanager, this.workflowdesigner, this);
            }
        }

        /// <summary>
        /// Holds converter properties; GetXML and SetXML receive the current Converter name along
        /// with it.
        /// </summary>
        [Browsable(true)]
        [ReadOnly(true)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Category("Input")]
        [DisplayName("Converters' Properties")]
        [Description("Modify converters' properties")]
        public CSDK.Properties Properties
        {
            get;
            set;
        }

        /// <summary>
        /// Output path, which may contain environment variables; InputXMLContainer expands them
        /// unless an output file index is given.
        /// </summary>
        [Editor(typeof(FileNamePropertyValueEditor), typeof(DialogPropertyValueEditor))]
        [FileBrowserEditor(FileBrowserEditorMode.Save, "All files (*.*)|*.*")]
        [ToolTipText("Enter file name for workflow output")]
        [Category("Input")]
        [Description("Edit output file name.")]
        public string Output
        {
            get;
            set;
        }

        /// <summary>
        /// Validates the item for the workflow runtime. The root of the activity environment must
        /// be a Job, because it is cast to one to check for a UserInterface item on the path. Each
        /// rule that fails adds its own error, so one item can report several problems at once.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void CacheMetadata(CodeActivityMetadata metadata)
        {
            bool inside = false;
            // The out value is not used; only the returned result, whether the path contains a
            // UserInterface item, is kept.
            userinterface = ((Job)metadata.Environment.Root).IsJobItemTypeOnPath(this,typeof(UserInterface), out inside);
            base.CacheMetadata(metadata);
            if (Type == 0)
                metadata.AddValidationError("Type is required.");
            // An export needs both a converter and an output file unless a UserInterface item
            // comes first.
            if ((Type & WORKFLOWTYPE.CWFF_EXPORTDOC) == WORKFLOWTYPE.CWFF_EXPORTDOC && !userinterface)
            {
                if (string.IsNullOrEmpty(this.Converter))
                    metadata.AddValidationError("Converter is required.");
                if (string.IsNullOrEmpty(Output))
                    metadata.AddValidationError("Output is required.");
            }
            if ((Type & WORKFLOWTYPE.CWFF_LOADIMG) == WORKFLOWTYPE.CWFF_LOADIMG)
            {
                // Looked up by name through reflection; when the parameter object has no such
                // property, the password check is skipped.
                PropertyInfo property = Parameters.Parameter.GetType().GetProperty("SP_LDI_PDFPASSWORD_VALID");
                if (property != null && !(bool)property.GetValue(Parameters.Parameter))
                    metadata.AddValidationError("PDF password needs to be reset.");
                if (!userinterface)
                {
                    if (Inputs == null || Inputs.Count == 0)
                        metadata.AddValidationError("Input files are required.");
                    else
                    {
                        // Despite its name, noinput becomes true as soon as one entry has a file
                        // name, and the error is added only when no entry has one. For example,
                        // [null, {Name=""}] fails, and [{Name="a.tif"}] passes.
                        bool noinput = false;
                        foreach (FilePages filepages in Inputs)
                        {
                            if (filepages != null && !string.IsNullOrEmpty(filepages.Name))
                                noinput= true;
                        }
                        if (!noinput)
                            metadata.AddValidationError("File names are required.");
                    }
                }
            }
            // A proofread step is valid only behind a UserInterface item, whatever else the type
            // contains.
            if ((Type & WORKFLOWTYPE.CWFF_PROOFREAD) != 0 && !userinterface)
                metadata.AddValidationError("Preceeding UserInterface job item is required.");
        }

        /// <summary>
        /// Null until UpdateDependency has found the root Job.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Job ParentJob
        {
            get { return parentjob; }
        }

        /// <summary>
        /// Binds the item to its designer context the first time it is called with a manager whose
        /// root is a Job; later calls only return the base result. It registers description
        /// providers on Properties and Parameters so the inspector can show them, enables the
        /// refresh flags in the Type and Converter setters, and refreshes once.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal override string UpdateDependency(string id, ModelTreeManager manager)
        {
            string ret = base.UpdateDependency(id, manager);
            // The null designer doubles as the "not yet bound" marker, so the providers are
            // registered only once for each item.
            if (this.workflowdesigner == null && manager != null)
            {
                Job job = manager.Root.GetCurrentValue() as Job;
                if (job != null)
                {
                    this.parentjob = job;
                    this.workflowdesigner = job.workflowdesigner;
                    if (this.Properties != null)
                    {
                        this.updateproperies = true;
                        TypeDescriptor.AddProvider(new PropertiesObjectTypeDescriptionProvider(this), this.Properties);
                    }
                    if (this.Parameters != null)
                    {
                        this.updateparameters = true;
                        TypeDescriptor.AddProvider(new ParametersObjectTypeDescriptionProvider(this), this.Parameters);
                    }
                    Job.UpdatePropertyInspector(this.modeltreemanager, this.workflowdesigner, this);
                }
            }
            return ret;
        }

        /// <summary>
        /// Builds the XML input description on top of the base container. Each block is inserted
        /// with AddFirst, so blocks added later come out earlier: the final order is Type, Inputs,
        /// Parameters, Settings, Output, Converter, then the base content. A comment added after
        /// its element lands in front of it. The index references are passed on to
        /// ParameterInputFile and ParameterOutputFile when they hold a value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override XContainer InputXMLContainer(ref int? inputfileindex, ref int? outputfileindex, ref int? xmlfileindex)
        {
            XContainer xml = base.InputXMLContainer(ref inputfileindex, ref outputfileindex, ref xmlfileindex);
            // Nothing about the converter is written when none is set, whatever Properties
            // contains.
            if (!string.IsNullOrEmpty(this.Converter))
            {
                XElement xmlconverter = new XElement("Converter");
                xmlconverter.Add(new XAttribute("value", this.Converter));
                CSDK.Properties properties = this.Properties;
                if (properties != null)
                {
                    // The object is locked while its XML is built, so other code that locks the
                    // same object cannot run alongside it.
                    lock (properties)
                    {
                        XElement xmlproperties = properties.GetXML(this.VerboseXMLInput, this.Converter);
                        if (xmlproperties != null)
                        {
                            xmlconverter.Add(xmlproperties);
                            if (VerboseXMLInput)
                            {
                                // The four comments are inserted in reverse order with AddFirst,
                                // so they read top to bottom starting with "Definition of the
                                // Converter's properties.".
                                xmlconverter.AddFirst(new XComment("For details see the CSDK documentation."));
                                xmlconverter.AddFirst(new XComment("Default values are not transmitted."));
                                xmlconverter.AddFirst(new XComment("Each property is defined with \"propertyname\", \"type\" and \"value\"."));
                                xmlconverter.AddFirst(new XComment("Definition of the Converter's properties."));
                            }
                        }
                    }
                }
                xml.AddFirst(xmlconverter);
                if (VerboseXMLInput)
                    xml.AddFirst(new XComment("Definition of the converter used to generate output."));
            }

            // Output is written only for an item whose type includes an export step, even when the
            // field is set.
            if (!string.IsNullOrEmpty(Output) && (Type & WORKFLOWTYPE.CWFF_EXPORTDOC) == WORKFLOWTYPE.CWFF_EXPORTDOC)
            {
                XElement xmloutput = new XElement("Output");
                xmloutput.Add(new XAttribute("type", "string"));
                // With an index, the value comes from ParameterOutputFile, which takes the index
                // by reference; without one, environment variables are expanded, so
                // "%TEMP%\out.pdf" becomes the full temporary path.
                if (outputfileindex.HasValue)
                    xmloutput.Add(new XAttribute("value", ParameterOutputFile(ref outputfileindex)));
                else
                    xmloutput.Add(new XAttribute("value", Environment.ExpandEnvironmentVariables(Output)));
                xml.AddFirst(xmloutput);
                if (VerboseXMLInput)
                    xml.AddFirst(new XComment("Definition of the output file."));
            }

            // A local copy is locked and serialized, so one object reference is used for the null
            // check, the lock and the call.
            Settings settings = this.Settings;
            if (settings != null)
            {
                lock (settings)
                {
                    XElement xmlsettings = settings.GetXML(this.VerboseXMLInput, null);
                    if (xmlsettings != null)
                    {
                        xml.AddFirst(xmlsettings);
                        if (VerboseXMLInput)
                        {
                            xml.AddFirst(new XComment("For details see the CSDK documentation."));
                            xml.AddFirst(new XComment("Each setting is defined with \"settingname\", \"type\" and \"value\"."));
                            xml.AddFirst(new XComment("Definition of the Document's settings."));
                        }
                    }
                }
            }

            Parameters parameters = this.Parameters;
            if (parameters != null)
            {
                lock (parameters)
                {
                    XElement xmlparameters = parameters.GetXML(this.VerboseXMLInput, null);
                    if (xmlparameters != null)
                    {
                        xml.AddFirst(xmlparameters);
                        if (VerboseXMLInput)
                        {
                            xml.AddFirst(new XComment("For available parameters see DormeTra.RendaVan.WFStepParameters class."));
                            xml.AddFirst(new XComment("Default values are not transmitted."));
                            xml.AddFirst(new XComment("Each parameter is defined with \"parametername\", \"type\" and \"value\"."));
                            xml.AddFirst(new XComment("Definition of the Workflow's parameters."));
                        }
                    }
                }
            }

            // Entries without a name are skipped, so an Inputs list of only empty entries still
            // writes an empty Inputs array element.
            if (this.Inputs != null && this.Inputs.Count>0)
            {
                XElement xmlinputs = new XElement("Inputs");
                xmlinputs.Add(new XAttribute("type", "array"));
                foreach (FilePages fp in this.Inputs)
                {
                    if (fp != null && !string.IsNullOrEmpty(fp.Name))
                    {
                        XElement xmlinput = new XElement("Input");
                        xmlinput.Add(new XAttribute("type", "string"));
                        // ParameterInputFile receives the index by reference once for each named
                        // entry.
                        if (inputfileindex.HasValue)
                            xmlinput.Add(new XAttribute("value", ParameterInputFile(ref inputfileindex)));
                        else
                            xmlinput.Add(new XAttribute("value", Environment.ExpandEnvironmentVariables(fp.Name)));
                        if (fp.Pages != null && fp.Pages.Count > 0)
                        {
                            XElement xmlpages = new XElement("Pages");
                            xmlpages.Add(new XAttribute("type", "array"));
                            // Each page becomes its own Page element of type integer inside a
                            // Pages array; the page list is left out when it is empty.
                            foreach (int n in fp.Pages)
                            {
                                XElement xmlpage = new XElement("Page");
                                xmlpage.Add(new XAttribute("type", "integer"));
                                xmlpage.Add(new XAttribute("value", n));
                                xmlpages.Add(xmlpage);
                            }    
                            xmlinput.Add(xmlpages);
                        }
                        xmlinputs.Add(xmlinput);
                    }
                }
                xml.AddFirst(xmlinputs);
                if (VerboseXMLInput)
                {
                    xml.AddFirst(new XComment("Input files are always passed in an array."));
                    xml.AddFirst(new XComment("Definition of the input files."));
                }
            }

            XElement xmltype = new XElement("Type");
            xmltype.Add(new XAttribute("type", "integer"));
            // Turns the comma separators of a combined enum name into pipes after the fixed
            // prefix. For example, "CWFF_LOADIMG, CWFF_RECOGNIZE" gives
            // "IWFT_WFS_DIRECT|CWFF_LOADIMG| CWFF_RECOGNIZE", with the space kept. Load reverses
            // this.
            xmltype.Add(new XAttribute("value", "IWFT_WFS_DIRECT" + "|" + this.Type.ToString().Replace(',', '|')));
            xml.AddFirst(xmltype);
            if (VerboseXMLInput)
                xml.AddFirst(new XComment("Definition of the steps in the workflow."));
            return xml;
        }

        /// <summary>
        /// Returns null unless verbose XML input is on, so callers must accept a null list.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override List<XComment> Comments()
        {
            List<XComment> list = null;
            if (VerboseXMLInput)
            {
                list = base.Comments();
                AppendComments(list);
            }
            return list;
        }

        /// <summary>
        /// Overridable so that derived job items can replace or extend the description lines added
        /// to the base comments.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual void AppendComments(List<XComment> list)
        {
            list.Add(new XComment(string.Format("\"{0}\" job item executes a standard OmniPage workflow.", this.GetType().Name)));
            list.Add(new XComment("The number of the available steps is limited."));
        }

        /// <summary>
        /// Rebuilds the item from an XML description. All owned objects and values are reset first,
        /// so nothing from the previous state survives a partial description. Each value is looked
        /// up anywhere below the node through ".//", and for single values the first match wins. An
        /// unknown converter or a page that is not an integer throws.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void Load(XElement node)
        {
            base.Load(node);
            // New objects replace the ones that UpdateDependency registered description providers
            // on, and the Type setter can refresh the inspector during the load if the item is
            // already bound.
            this.Settings = new Settings();
            this.Parameters = new Parameters();
            this.Properties = new CSDK.Properties();
            this.Converter = null;
            this.Output = null;
            this.Inputs = new List<FilePages>();
            this.Type = WORKFLOWTYPE.CWFF_UNKNOWN;
            // The converter is resolved case-insensitively against ConverterListAll, and the
            // stored name is the list's spelling.
            XAttribute xa = (from xmlconverter in node.XPathEvaluate(".//Converter/@value").Cast<XAttribute>() select xmlconverter).FirstOrDefault();
            if (xa != null)
            {
                bool found = false;
                foreach (string conv in CSDK.Properties.ConverterListAll)
                {
                    if (conv.ToLower() == xa.Value.ToLower())
                    {
                        this.Converter = conv;
                        found=true;
                        break;
                    }
                }
                if (!found) throw new System.Exception(string.Format("Unknown converter:\"{0}\".", xa.Value));
                // Converter properties are read only after the converter is known, because SetXML
                // receives its name.
                this.Properties.SetXML(node, this.Converter);
            }

            xa = (from xmloutput in node.XPathEvaluate(".//Output/@value").Cast<XAttribute>() select xmloutput).FirstOrDefault();
            if (xa != null)
            {
                this.Output = xa.Value;
            }

            // Settings and Parameters are read from the same node in every case, whatever Type or
            // Converter turn out to be.
            Settings.SetXML(node, null);
            Parameters.SetXML(node, null);

            // Each Input value attribute becomes one entry, in document order.
            var xmlinputs = from xmlinput in node.XPathEvaluate(".//Input/@value").Cast<XAttribute>() select xmlinput;
            foreach (XAttribute xi in xmlinputs)
            {
                // Pages are searched below the Input element that carries the attribute, so each
                // input keeps only its own pages.
                var xmlpages = from xmlpage in xi.Parent.XPathEvaluate(".//Page/@value").Cast<XAttribute>() select xmlpage;
                FilePages fp = new FilePages() { Name = xi.Value };
                foreach (XAttribute xp in xmlpages)
                {
                    // int.Parse throws on a value that is not an integer, which aborts the rest of
                    // the load.
                    fp.Pages.Add(int.Parse(xp.Value));
                }
                this.Inputs.Add(fp);
            }

            // Type is read last; it accepts either a plain integer or the pipe-joined names
            // written by InputXMLContainer.
            xa = (from xmltype in node.XPathEvaluate(".//Type/@value").Cast<XAttribute>() select xmltype).FirstOrDefault();
            if (xa != null)
            {
                int type = 0;
                // The integer form is masked to clear bit 0x10000000 before the cast. The text
                // form turns pipes into commas and removes the IWFT_WFS_DIRECT token, so
                // "IWFT_WFS_DIRECT|CWFF_LOADIMG| CWFF_RECOGNIZE" parses as LOADIMG plus RECOGNIZE.
                if (int.TryParse(xa.Value, out type))
                    this.Type = (WORKFLOWTYPE)(type & ~0x10000000);
                else
                    this.Type = (WORKFLOWTYPE)Enum.Parse(typeof(WORKFLOWTYPE), xa.Value.Replace('|',',').Replace(",IWFT_WFS_DIRECT","").Replace("IWFT_WFS_DIRECT,",""));
            }
        }

        /// <summary>
        /// Rewrites a workflow XAML document in place and returns true if any rewrite ran. First,
        /// namespaces on the root whose last segment is "assembly=Converters" or "assembly=CSDK"
        /// are renamed. Then, under each element, file-name lists, page lists, settings,
        /// parameters, trade-off attributes and converter lists are turned into their new element
        /// names and shapes. A null first element returns false at once.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static bool Upgrade(IEnumerable<XElement> elements, XmlNameTable table)
        {
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(table);
            XElement root = elements.FirstOrDefault();
            if (root == null) return false;
            bool result = false;
            // The prefixes map to the renamed namespaces, so the queries below only match elements
            // after the namespace pass has moved them there; that is why the namespace pass must
            // run first.
            nsmgr.AddNamespace("upgrade", root.GetDefaultNamespace().NamespaceName);
            nsmgr.AddNamespace("scg", "clr-namespace:System.Collections.Generic;assembly=mscorlib");
            nsmgr.AddNamespace("x", "http://schemas.microsoft.com/winfx/2006/xaml");
            nsmgr.AddNamespace("local", "clr-namespace:;assembly=CSDKWorkflow");
            nsmgr.AddNamespace("local1", "clr-namespace:;assembly=CSDKConverters");
            nsmgr.AddNamespace("s", "clr-namespace:System;assembly=mscorlib");
            nsmgr.AddNamespace("k", "clr-namespace:Kernel;assembly=CSDKWorkflow");

            XDocument doc = root.Document;
            XPathNavigator doc_navigator = doc.Root.CreateNavigator();
            foreach (KeyValuePair < string, string> pair in doc_navigator.GetNamespacesInScope(XmlNamespaceScope.All))
            {
                // Only the last segment is compared exactly, so "assembly=CSDKWorkflow" or
                // "assembly=CSDKConverters" is not matched again on a second run.
                string[] ss = pair.Value.Split(';');
                if (ss.Last() == "assembly=Converters")
                {
                    result = true;
                    XNamespace nn = pair.Value.Replace("assembly=Converters", "assembly=CSDKConverters");
                    doc.Root.SetAttributeValue(XNamespace.Xmlns + pair.Key, nn);
                    foreach (XElement xe in doc.Root.Descendants().Where(x => x.Name.Namespace == pair.Value))
                    {
                        xe.Name = nn + xe.Name.LocalName;
                    }
                }
                // The xmlns declaration is replaced under the same prefix, and each descendant in
                // the old namespace is moved to the new one, keeping its local name.
                if (ss.Last() == "assembly=CSDK")
                {
                    result = true;
                    XNamespace nn = pair.Value.Replace("assembly=CSDK", "assembly=CSDKWorkflow");
                    doc.Root.SetAttributeValue(XNamespace.Xmlns + pair.Key, nn);
                    foreach (XElement xe in doc.Root.Descendants().Where(x => x.Name.Namespace == pair.Value))
                    {
                        xe.Name = nn + xe.Name.LocalName;
                    }
                }
            }
            // All the structural rewrites below run on every element passed in, not only on the
            // root.
            foreach (XElement element in elements)
            {
                if (doc == null) doc = element.Document;
                // A FileName list becomes a FilePages list, and each item's text moves into a Name
                // attribute, so <FileName>a.tif</FileName> becomes <FilePages
                // Name="a.tif"></FilePages>.
                foreach (XElement xb in element.XPathEvaluate(".//scg:List[@x:TypeArguments=\"FileName\"]", nsmgr).Cast<XElement>())
                {
                    result = true;
                    (xb.XPathEvaluate("./@x:TypeArguments", nsmgr).Cast<XAttribute>()).FirstOrDefault().Value = "FilePages";
                    foreach (XElement xe in xb.XPathEvaluate(".//upgrade:FileName", nsmgr).Cast<XElement>())
                    {
                        xe.Name = XName.Get("FilePages", xe.Name.NamespaceName);
                        xe.Add(new XAttribute("Name", xe.Value));
                        xe.Value = "";
                    }
                }
                XNamespace ns2006 = "http://schemas.microsoft.com/winfx/2006/xaml";
                XNamespace nnsdotmscorlib = "clr-namespace:System;assembly=mscorlib";
                // Only UInt32 lists nested in FilePages lists are changed to Int32, together with
                // the type argument and each item element.
                foreach (XElement xb in element.XPathEvaluate(".//scg:List[@x:TypeArguments=\"FilePages\"]//upgrade:ClonableList[@x:TypeArguments=\"s:UInt32\"]", nsmgr).Cast<XElement>())
                {
                    result = true;
                    xb.SetAttributeValue(ns2006 + "TypeArguments", "s:Int32");
                    foreach (XElement xe in xb.XPathEvaluate(".//s:UInt32", nsmgr).Cast<XElement>())
                    {
                        xe.Name = nnsdotmscorlib + "Int32";
                    }
                }

                XNamespace nnssetting = "clr-namespace:;assembly=CSDKWorkflow";
                // Both Setting and Settings elements become CSDKSettings, and child names have the
                // same word replaced, so "Settings.Foo" becomes "CSDKSettings.Foo".
                foreach (XElement xe in element.XPathEvaluate(".//local:Setting", nsmgr).Cast<XElement>())
                {
                    result = true;
                    xe.Name = nnssetting + "CSDKSettings";
                    foreach (XElement xi in xe.Elements())
                    {
                        xi.Name = nnssetting + xi.Name.LocalName.Replace("Setting", "CSDKSettings");
                    }
                }
                foreach (XElement xe in element.XPathEvaluate(".//local:Settings", nsmgr).Cast<XElement>())
                {
                    result = true;
                    xe.Name = nnssetting + "CSDKSettings";
                    foreach (XElement xi in xe.Elements())
                    {
                        xi.Name = nnssetting + xi.Name.LocalName.Replace("Settings", "CSDKSettings");
                    }
                }
                XNamespace nnssetups = "clr-namespace:Kernel;assembly=CSDKWorkflow";
                XNamespace nnssetupdetails = "clr-namespace:Kernel.OcrMgr;assembly=CSDKWorkflow";
                // A TradeOff attribute becomes a property element holding a TradeOffSetting that
                // carries the old value, and then the attribute is removed.
                foreach (XAttribute xa in element.XPathEvaluate(".//k:OcrMgrSetting/@TradeOff", nsmgr).Cast<XAttribute>())
                {
                    result = true;
                    XElement xelem = xa.Parent;
                    XElement xec = new XElement(nnssetups + "OcrMgrSetting.TradeOff");
                    xelem.Add(xec);
                    XElement xe = new XElement(nnssetupdetails + "TradeOffSetting");
                    xec.Add(xe);
                    xe.Add(new XAttribute("Value", xa.Value));
                    xa.Remove();
                }
                // Parameters elements become CSDKParameters, and child names are changed in the
                // same way as for settings.
                foreach (XElement xe in element.XPathEvaluate(".//local:Parameters", nsmgr).Cast<XElement>())
                {
                    result = true;
                    xe.Name = nnssetting + "CSDKParameters";
                    foreach (XElement xi in xe.Elements())
                    {
                        xi.Name = nnssetting + xi.Name.LocalName.Replace("Parameters", "CSDKParameters");
                    }
                }
                // Converters elements become OutputConverters; a child name changes only where it
                // contains "Converters.".
                IEnumerable<XElement> cp= element.XPathEvaluate(".//local1:Converters", nsmgr).Cast<XElement>();
                XNamespace nnssetup = "clr-namespace:;assembly=CSDKConverters";
                foreach (XElement xe in cp)
                {
                    result = true;
                    xe.Name = nnssetup + "OutputConverters";
                    foreach (XElement xi in xe.Elements())
                    {
                        xi.Name = nnssetup + xi.Name.LocalName.Replace("Converters.","OutputConverters.");
                    }
                }
            }
            // True means at least one rewrite matched, so the document has changed.
            return result;
        }
    }
}
