/*
 * Defines the root activity of a designer-editable job: a Sequence subclass whose children are job
 * item activities. A Job is built one of three ways: from a legacy XML file, from a workflow file,
 * or from XAML that is first rewritten by registered Upgrade methods. The static factories then
 * load it into either a new WorkflowDesigner or a caller's ModelTreeManager, and then call
 * SetDesigner, in that order. A static registry built in the static constructor maps clsid strings
 * to job item types. The legacy constructor and the XAML loader depend on that registry. At run
 * time the job builds the OCRJob request XML from its children, hands execution to Launcher, and
 * maps the result message back onto its items through Evaluate.
 */
using System.Activities;
using System.Activities.Presentation;
using System.ComponentModel;
using System.Windows;
using System.Activities.Core.Presentation;
using System.IO;
using DormeTra.RendaVan.JobDesign.BuiltIn.CSDK;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Linq;
using System.Activities.Presentation.Model;
using System;
using System.Xml.XPath;
using System.Xml;
using System.Reflection;
using System.Activities.Presentation.View;
using System.Windows.Controls;
using System.Windows.Data;
using System.Activities.Statements;
using System.Xml.Serialization;
using System.ServiceModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Activities.Presentation.PropertyEditing;
namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    /// <summary>
    /// 現時点では、このクラスはWFを含むので、Serializable出来ません。Clone出来ません。
    /// </summary>
    [TypeDescriptionProvider(typeof(JobTypeDescriptionProvider))]
    [Designer(typeof(JobSequenceDesigner))]
    public class Job : Sequence
    {
        /// <summary>
        /// Registry keyed by lower-cased clsid, including every compatible clsid an item reports,
        /// mapping to the JobItem type that handles it; filled by Register from the static
        /// constructor and read by the legacy XML constructor.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static Dictionary<string, Type> JobItems = new Dictionary<string, Type>();
        /// <summary>
        /// Types found by Register to declare a static non-public
        /// Upgrade(IEnumerable&lt;XElement&gt;, XmlNameTable); LoadJob runs each one over the raw
        /// XAML before it is parsed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static List<Type> UpgradedItems = new List<Type>();
        /// <summary>
        /// Starts true, is set to false by each load factory once the job exists, and is raised to
        /// true only while SaveJob writes the file.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool typedescriptorfallback = true;

        /// <summary>
        /// Cached handle to a parameterless ClearCachedInformation instance method; it may be null,
        /// so CleanDependencies checks it before invoking.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static MethodInfo clearcachedinformationmethod = typeof(Job).GetMethod("ClearCachedInformation", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
        /// <summary>
        /// Cached handle to the private rootActivity field of Activity, cleared by
        /// CleanDependencies; it may be null if the runtime has no such field.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static FieldInfo rootactivityfield = typeof(Activity).GetField("rootActivity", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        /// <summary>
        /// Set by SetDesigner: the designer's own ModelTreeManager service when a designer exists,
        /// otherwise the manager passed to the factory. Used to look up this job's ModelItem.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ModelTreeManager modeltreemanager = null;
        /// <summary>
        /// Non-null only when the factory created its own designer; with an external manager it
        /// stays null, and SaveJob then writes nothing.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal WorkflowDesigner workflowdesigner = null;
        /// <summary>
        /// Backing field for JobState; write through the property so StateChanged is raised.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal JOBSTATE jobstate = JOBSTATE.VALID;
        /// <summary>
        /// False when a non-empty stored password fails to decrypt; an empty or null password
        /// counts as valid.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool opsuserpasswordvalid = true;
        /// <summary>
        /// Starts from the application setting, which the static constructor has already reset to
        /// null if it could not be decrypted.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string opsuserpassword = Properties.Settings.Default.OPSPassword;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool opsv3userpasswordvalid = true;
        /// <summary>
        /// Starts from the V3 application setting; unlike OPSPassword, the static constructor does
        /// not check this setting.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string opsv3userpassword = Properties.Settings.Default.OPSV3Password;

        /// <summary>
        /// Initialised from application settings in both constructors; JobLauncher reads and writes
        /// it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal JOBLAUNCHER joblauncher;

        public string Profile { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string messageid;

        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal System.Threading.SynchronizationContext synchronizationcontext = null;

        /// <summary>
        /// Ids whose position must match the index used in the result message arrays; Evaluate
        /// pairs jobitems[i] with element i of each array.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal List<string> jobitems= new System.Collections.Generic.List<string>();

        /// <summary>
        /// Registers a job item instance's type under its clsid and under each of its compatible
        /// clsids. A later type with the same clsid replaces the mapping, but it is not checked for
        /// Upgrade again.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static void Register(JobItem item)
        {
            // Any exception is swallowed, so one failing item does not stop the static
            // constructor's registration loop.
            try
            {
                var type = item.GetType();
                // Keys are lower-cased here and at every lookup, so clsid matching is
                // case-insensitive.
                var clsid = item.Clsid.ToLower();
                if (!JobItems.ContainsKey(clsid))
                {
                    // The signature must match exactly: static, non-public, with parameters
                    // (IEnumerable<XElement>, XmlNameTable). LoadJob later looks it up again with
                    // the same arguments.
                    var method = type.GetMethod(
                       "Upgrade",
                      System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic,
                       null,
                       new Type[] { typeof(IEnumerable<XElement>), typeof(XmlNameTable) },
                       new ParameterModifier[0]
                       );
                    if (method != null)
                    {
                        UpgradedItems.Add(type);
                    }
                }
                JobItems[clsid] = type;
                // For example, an item with clsid "ABC" reporting compatible "Old" yields keys
                // "abc" and "old", both mapping to its type; an existing entry under either key is
                // overwritten.
                foreach (var compatible in item.GetCompatibleCLSIDs())
                {
                    JobItems[compatible.ToLower()] = type;
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Runs once, before first use of Job. It patches the designer's internal property-editor
        /// styles, registers designer metadata, clears stored keys that cannot be decrypted, and
        /// registers every concrete exported JobItem type. It then saves all settings.
        /// </summary>
        static Job()
        {
            // Uses reflection into the designer assembly's internal property-inspector types. If
            // any of them is missing, the catch skips the whole patch and the default editor
            // templates stay in place.
            try
            {
                var assembly = typeof(System.Activities.Presentation.Model.ModelItem).Assembly;
                var propertyInspectorResources = assembly.GetType("System.Activities.Presentation.Internal.PropertyEditing.Resources.PropertyInspectorResources");
                var getResources = propertyInspectorResources.GetMethod(
                    "GetResources",
                    System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static
                    );
                var resourceDictionary = getResources.Invoke(null, null) as ResourceDictionary;
                var choiceEditor = assembly.GetType("System.Activities.Presentation.Internal.PropertyEditing.FromExpression.Framework.ValueEditors.ChoiceEditor");
                var automatedChoiceEditor = assembly.GetType("System.Activities.Presentation.Internal.PropertyEditing.Automation.AutomatedChoiceEditor");
                var comboBox = assembly.GetType("System.Activities.Presentation.Internal.PropertyEditing.FromExpression.Framework.ValueEditors.ChoiceEditorViewType").GetField("Combo", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public).GetValue(null);
                var viewType = choiceEditor.GetField("ViewTypeProperty", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public).GetValue(null) as DependencyProperty;
                var itemTemplate = choiceEditor.GetField("ItemTemplateProperty", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public).GetValue(null) as DependencyProperty;
                // The triggers of the AutomatedChoiceEditor style decide how a choice editor is
                // shown; only the trigger that switches it to a combo box gets the extra template.
                var styles = (resourceDictionary[automatedChoiceEditor] as Style).Triggers;
                foreach (var style_ in styles)
                {
                    Trigger style = style_ as Trigger;
                    if (style != null)
                    {
                        // Both values come back as objects through reflection, so they are
                        // compared by their string form rather than by type.
                        if (style.Value.ToString() == comboBox.ToString())
                        {
                            if (style.Property == viewType)
                            {

                                // The binding has no Path, so each combo item itself goes through
                                // CustomTextConverter to produce the TextBlock text.
                                DataTemplate template = new DataTemplate();
                                template.VisualTree = new FrameworkElementFactory(typeof(TextBlock));
                                var binding = new System.Windows.Data.Binding();
                                binding.Converter = new CustomTextConverter();
                                binding.UpdateSourceTrigger = UpdateSourceTrigger.Explicit;
                                template.VisualTree.SetBinding(TextBlock.TextProperty, binding);

                                Setter setter = new Setter(itemTemplate, template);

                                style.Setters.Add(setter);
                            }
                        }
                    }
                }
            }
            catch
            {

            }
            // Designer metadata must be registered before CreateDesigner builds any
            // WorkflowDesigner.
            new DesignerMetadata().Register();

            if (!string.IsNullOrEmpty(Properties.Settings.Default.SBSharedAccessKey))
            {

                // A stored key that does not decrypt is set to null, so later code sees it as
                // unset rather than as a broken value.
                if (PasswordConverter.Decrypt(Properties.Settings.Default.SBSharedAccessKey, false) == null)
                {
                    Properties.Settings.Default.SBSharedAccessKey = null;
                }
            }


            if (!string.IsNullOrEmpty(Properties.Settings.Default.OPSPassword))
            {

                if (PasswordConverter.Decrypt(Properties.Settings.Default.OPSPassword, false) == null)
                {
                    Properties.Settings.Default.OPSPassword = null;
                }
            }

            // Copies the verbose XML flags into the static fields on JobItem and JobItemContainer;
            // Settings repeats this after the dialog is confirmed.
            JobItem.VerboseInput = Properties.Settings.Default.VerboseXMLInput;
            JobItem.VerboseOutput = Properties.Settings.Default.VerboseXMLOutput;
            JobItemContainer.VerboseInput = Properties.Settings.Default.VerboseXMLInput;
            // These three objects are created and discarded; only their constructors' effects
            // matter here.
            new CSDK.Settings();
            new CSDK.Properties();
            new CSDK.Parameters();
            // Every public, non-abstract type in this assembly that derives from JobItem is
            // created by its full name and registered, so the registry covers the built-in items.
            var asm = Assembly.GetExecutingAssembly();
            foreach (var type in asm.GetExportedTypes())
            {
                if (typeof(JobItem).IsAssignableFrom(type))
                {
                    if (!type.IsAbstract)
                    {
                        var instance_ = asm.CreateInstance(type.FullName);
                        var instance = instance_ as JobItem;
                        if (instance != null)
                        {
                            Register(instance);
                        }
                    }
                }

            }
            // Marks every setting dirty before saving, so the whole set is written, including the
            // keys nulled above.
            foreach (var p in Properties.Settings.Default.PropertyValues)
            {
                (p as System.Configuration.SettingsPropertyValue).IsDirty = true;
            }
            RendaVan.JobDesign.BuiltIn.JobSettings.Save();

        }
        /// <summary>
        /// Shows the settings dialog. On OK it restores the Converters list from its declared
        /// default XML if the list is empty, sets CreateRuntime, saves, and refreshes the verbose
        /// flags. On cancel, Reload discards whatever the dialog changed in memory.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static void Settings()
        {
            var form = new JobSettings();
            if (form.ShowDialog() == DialogResult.OK)
            {
                if(Properties.Settings.Default.Converters.Count == 0)
                {
                    // The default value is the XML form of a StringCollection, so it is
                    // deserialized with a serializer for the collection's own type.
                    var textreader = new System.IO.StringReader(Properties.Settings.Default.Properties["Converters"].DefaultValue as string);
                    System.Xml.Serialization.XmlSerializer xmlserializer = new System.Xml.Serialization.XmlSerializer(Properties.Settings.Default.Converters.GetType());
                    Properties.Settings.Default.Converters = xmlserializer.Deserialize(textreader) as System.Collections.Specialized.StringCollection; 
                }
                Properties.Settings.Default.CreateRuntime = true;
                RendaVan.JobDesign.BuiltIn.JobSettings.Save();
                JobItem.VerboseInput = Properties.Settings.Default.VerboseXMLInput;
                JobItem.VerboseOutput = Properties.Settings.Default.VerboseXMLOutput;
                JobItemContainer.VerboseInput = Properties.Settings.Default.VerboseXMLInput;
            }
            else
            {
                Properties.Settings.Default.Reload();
            }

        }
        /// <summary>
        /// Returns a designer that is configured but not yet loaded. It targets .NET Framework 4.5,
        /// disables annotations, enables auto-surround with Sequence, and allows loading from
        /// untrusted sources.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static WorkflowDesigner CreateDesigner()
        {
            WorkflowDesigner workflowdesigner = new WorkflowDesigner();
            workflowdesigner.Context.Services.GetService<DesignerConfigurationService>().TargetFrameworkName = new System.Runtime.Versioning.FrameworkName(".NETFramework", new Version(4, 5));
            workflowdesigner.Context.Services.GetService<DesignerConfigurationService>().AnnotationEnabled = false;
            workflowdesigner.Context.Services.GetService<DesignerConfigurationService>().AutoSurroundWithSequenceEnabled = true;
            workflowdesigner.Context.Services.GetService<DesignerConfigurationService>().LoadingFromUntrustedSourceEnabled = true;

            return workflowdesigner;
        }
        /// <summary>
        /// Builds a job from a legacy XML job file through the filename constructor. The display
        /// name is the file name without its extension, for example "scan" for "jobs\scan.xml".
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static Job LoadXML(string file, ModelTreeManager manager = null)
        {
            Job job = new Job(file);
            job.typedescriptorfallback = false;
            WorkflowDesigner designer = null;
            // Without a caller-supplied manager, a fresh designer hosts the job; otherwise the
            // manager loads it and no designer is kept.
            if (manager == null)
            {
                designer = CreateDesigner();
            }
            job.DisplayName = Path.GetFileNameWithoutExtension(file);
            if (designer != null)
            {
                designer.Load(job);
            }
            else
            {
                manager.Load(job);
            }
            // SetDesigner must follow Load, because it reads the designer's services and creates
            // the model item for this job.
            job.SetDesigner(designer, manager);
            return job;
        }
        /// <summary>
        /// Builds a job whose children are the workflows returned by Workflow.Load, added in the
        /// order returned, and then attaches it like the other factories.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static Job LoadXWF(string file, ModelTreeManager manager = null)
        {
            var workflows = Workflow.Load(file);
            var job = new Job();
            job.DisplayName = Path.GetFileNameWithoutExtension(file);
            foreach (var workflow in workflows)
            {
                job.Activities.Add(workflow);
            }
            job.typedescriptorfallback = false;
            WorkflowDesigner designer = null;
            if (manager == null)
            {
                designer =CreateDesigner();
            }
            if (designer != null)
            {
                designer.Load(job);
            }
            else
            {
                manager.Load(job);
            }
            job.SetDesigner(designer, manager);
            return job;
        }

        /// <summary>
        /// Beyond the base cleanup, clears the runtime's cached metadata and root link through the
        /// reflected members, skipping either one if it was not found. It also drops the model tree
        /// reference.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal override void CleanDependencies()
        {
            base.CleanDependencies();
            if(clearcachedinformationmethod!= null)
            {
                clearcachedinformationmethod.Invoke(this, null);
            }
            if(rootactivityfield != null)
            {
                rootactivityfield.SetValue(this, null);
            }

            modeltreemanager = null;

        }
        /// <summary>
        /// Writes the designer's XAML to filename, with typedescriptorfallback raised for the
        /// duration. Flush pushes pending model edits into the text before Save. With no owned
        /// designer, nothing is written.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void SaveJob(string filename)
        {
            this.typedescriptorfallback = true;
            if (workflowdesigner != null)
            {
                workflowdesigner.Flush();
                workflowdesigner.Save(filename);
            }
            this.typedescriptorfallback = false;
        }
        /// <summary>
        /// Loads a XAML job. The file is parsed as XML first so that each registered Upgrade method
        /// can rewrite old elements in place. The result is then serialized to memory and read by
        /// XamlReader.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static Job LoadJob(string file, ModelTreeManager manager = null)
        {
            WorkflowDesigner designer = null;
            if (manager == null)
            {
                designer = CreateDesigner();
            }
            Job job = null;


            using (FileStream f = new FileStream(file, FileMode.Open, FileAccess.Read))
            {
                var document = default(XDocument);
                var settings = new XmlReaderSettings()
                {
                    DtdProcessing = DtdProcessing.Prohibit, // default setting
                    XmlResolver = null, 
                };
                using (var reader = XmlReader.Create(f, settings))
                {
                    document = XDocument.Load(reader);
                    if (UpgradedItems.Count != 0)
                    {

                        // XPath cannot match elements in a default namespace without a prefix, so
                        // "upgrade" is bound to the root's default namespace. A type named Foo is
                        // then searched for as ".//upgrade:Foo".
                        var namespcemanager = new XmlNamespaceManager(reader.NameTable);
                        namespcemanager.AddNamespace("upgrade", document.Root.GetDefaultNamespace().NamespaceName);
                        foreach (var upgraded in UpgradedItems)
                        {
                            // XPathEvaluate yields a non-generic sequence of nodes; Cast makes it
                            // an XElement sequence. It is enumerated lazily, once by Count and
                            // again inside Upgrade.
                            var nodes = ((System.Collections.IEnumerable)document.XPathEvaluate(string.Format(".//upgrade:{0}", upgraded.Name), namespcemanager)).Cast<XElement>();
                            if (nodes != null)
                            {
                                if (nodes.Count() != 0)
                                {
                                    // The lookup matches the one in Register, which added the type
                                    // only after finding this method.
                                    var method = upgraded.GetMethod(
                                        "Upgrade",
                                       System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic,
                                        null,
                                        new Type[] { typeof(IEnumerable<XElement>), typeof(XmlNameTable) },
                                        new ParameterModifier[0]);
                                    // The reader's name table is passed so Upgrade can create
                                    // names atomized in the same table.
                                    method.Invoke(null, new object[] { nodes, reader.NameTable });
                                }
                            }
                        }
                    }
                }
                // Round-trips the possibly upgraded document through a memory stream, because
                // XamlReader reads from a stream rather than from an XDocument.
                using (var stream = new MemoryStream())
                {
                    document.Save(stream);
                    stream.Seek(0, System.IO.SeekOrigin.Begin);
                    job = System.Windows.Markup.XamlReader.Load(stream) as Job;

                }
            }
            job.typedescriptorfallback = false;

            if (designer != null)
            {
                designer.Load(job);
            }
            else
            {
                manager.Load(job);
            }


            job.SetDesigner(designer, manager);
            return job;
        }
        /// <summary>
        /// Creates an empty job and attaches it to a new designer or to the given manager, in the
        /// same order as the other factories.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static Job New(ModelTreeManager manager  = null)
        {
            Job job = new Job();
            job.typedescriptorfallback = false;
            WorkflowDesigner designer = null;
            if (manager== null)
            {
                designer = CreateDesigner();
            }
            if (designer != null)
            {
                designer.Load(job);
            }
            else
            {
                manager.Load(job);
            }
            job.SetDesigner(designer, manager);
            return job;
        }

        /// <summary>
        /// Copies the connection and launcher settings from application settings; the passwords
        /// come from the field initialisers.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Job()
        {
            OmniPageServiceEndPoint = Properties.Settings.Default.OPSEndPoint;
            OmniPageServiceUserName = Properties.Settings.Default.OPSUserName;
            OmniPageServiceDomain = Properties.Settings.Default.OPSDomain;
            OmniPageServiceV3EndPoint = Properties.Settings.Default.OPSV3EndPoint;
            OmniPageServiceV3UserName = Properties.Settings.Default.OPSV3UserName;
            OmniPageServiceV3Domain = Properties.Settings.Default.OPSV3Domain;
            joblauncher = Properties.Settings.Default.JobLauncher;
        }
        /// <summary>
        /// Parses a legacy job file. The optional root profile attribute becomes Profile. Each
        /// JobItem element must have a registered clsid and a unique id, compared
        /// case-insensitively. An optional dependency attribute attaches the item under an earlier
        /// item; items without one become top-level, and base.Load builds the activity tree from
        /// them.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal Job(string filename)
        {
            OmniPageServiceEndPoint = Properties.Settings.Default.OPSEndPoint;
            OmniPageServiceUserName = Properties.Settings.Default.OPSUserName;
            OmniPageServiceDomain = Properties.Settings.Default.OPSDomain;
            OmniPageServiceV3EndPoint = Properties.Settings.Default.OPSV3EndPoint;
            OmniPageServiceV3UserName = Properties.Settings.Default.OPSV3UserName;
            OmniPageServiceV3Domain = Properties.Settings.Default.OPSV3Domain;

            joblauncher = Properties.Settings.Default.JobLauncher;

            var descriptors = new Dictionary<string, JobItemDescriptor>();
            var parentdescriptors = new List<JobItemDescriptor>();
            var setting = new XmlReaderSettings()
            {
                DtdProcessing = DtdProcessing.Prohibit, // default setting
                XmlResolver = null, // default setting
            };
            XDocument document = null;
            using (var reader = XmlReader.Create(filename, setting))
            {
                document = XDocument.Load(reader);
            }
            // Reads the profile attribute through XPath; it stays null when the root has no such
            // attribute.
            var attr = ((System.Collections.IEnumerable)document.Root.XPathEvaluate("./@profile")).Cast<XAttribute>().FirstOrDefault();
            if (attr != null)
            {
                Profile = attr.Value;
            }


            // Elements are visited in document order, and the path matches JobItem elements that
            // have no namespace.
            foreach (var node in document.Root.XPathSelectElements(".//JobItem"))
            {
                JobItemDescriptor descriptor = new JobItemDescriptor();
                descriptor.content = node;
                attr= node.Attribute("clsid");
                if (attr == null)
                {
                    throw new Exception("Missing attribute: clsid");
                }
                if (!JobItems.TryGetValue(attr.Value.ToLower(), out descriptor.type))
                {
                    throw new Exception(string.Format("Unknown clsid: {0}", node.Attribute("clsid").Value));
                }

                attr = node.Attribute("id");
                if(attr == null)
                {
                    throw new Exception("Missing attribute: id");
                }
                // Ids are lower-cased, so "Scan" and "scan" collide and raise "Duplicate id".
                var id = node.Attribute("id").Value.ToLower();
                if (descriptors.ContainsKey(id))
                {
                    throw new Exception(string.Format("Duplicate id: {0}", attr.Value));
                }

                attr = node.Attribute("dependency");
                if (attr != null)
                {
                    JobItemDescriptor parentdescriptor;
                    // Only items already visited are in descriptors, so a dependency must name an
                    // id that appears earlier in the file. For example, A(id 1), B(id 2,
                    // dependency 1), C(id 3) gives roots A and C, with B under A; if B came before
                    // A, it would throw "Unknown dependency id".
                    if (!descriptors.TryGetValue(attr.Value.ToLower(), out parentdescriptor))
                    {
                        throw new Exception(string.Format("Unknown dependency id: {0}", attr.Value));
                    }
                    parentdescriptor.children.Add(descriptor);

                }
                else
                {
                    parentdescriptors.Add(descriptor);

                }
                descriptors[id] = descriptor;
            }
            // With no JobItem elements, base.Load is skipped and the job has no children.
            if (parentdescriptors.Count != 0)
            {
                base.Load(parentdescriptors);
            }

        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal System.Activities.Presentation.WorkflowDesigner WorkflowDesigner
        {
            get
            {
                return workflowdesigner;
            }
        }

        /// <summary>
        /// Links the job to its editing host. When a designer is present, its ModelTreeManager
        /// service replaces the manager argument. The designer also gets validated, its context
        /// menu filtered, and its shell bar limited to mini map, pan and zoom. Then a model item is
        /// created for this job and dependencies are updated.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void SetDesigner(System.Activities.Presentation.WorkflowDesigner designer, ModelTreeManager manager)
        {
            modeltreemanager = manager;
            workflowdesigner = designer;
            if (workflowdesigner != null)
            {
                modeltreemanager = workflowdesigner.Context.Services.GetService<ModelTreeManager>();

                workflowdesigner.Context.Services.GetService<System.Activities.Presentation.Validation.ValidationService>().ValidateWorkflow();
                // The filter hides menu items whose header is exactly "_Paste", "_Copy" or "Cu_t",
                // with the access-key underscores included; other items and non-menu entries stay
                // visible.
                workflowdesigner.ContextMenu.Items.Filter = (obj) =>
                {
                    var menu_ = obj as System.Windows.Controls.MenuItem;
                    if (menu_ == null)
                    {
                        return true;
                    }
                    var value = menu_.Header as string;
                    if (value != null)
                    {
                        switch (value)
                        {
                            case "_Paste":
                            case "_Copy":
                            case "Cu_t":
                                return false;
                        }
                    }
                    return true;
                };
                workflowdesigner.Context.Services.GetService<DesignerView>().WorkflowShellBarItemVisibility = ShellBarItemVisibility.MiniMap | ShellBarItemVisibility.PanMode | ShellBarItemVisibility.Zoom;
            }
            if (modeltreemanager != null)
            {
                // Passing true creates the model item if it does not exist yet, so later
                // GetModelItem(this, false) calls find it.
                modeltreemanager.GetModelItem(this, true);
            }
            UpdateDependency("", modeltreemanager);
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal event Action<JOBSTATE> StateChanged;
        /// <summary>
        /// StateChanged is raised only when the value actually changes, and after the field already
        /// holds the new state.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public JOBSTATE JobState
        {
            get
            {
                return jobstate;
            }
            internal set
            {
                var flag = jobstate != value;

                jobstate = value;
                if (flag == true)
                {
                    if (StateChanged != null)
                    {
                        StateChanged(jobstate);
                    }
                }
            }
        }

        [Category("Connection")]
        [Editor(typeof(StringPropertyValueEditor), typeof(PropertyValueEditor))]
        [DisplayName("EndPoint")]
        [HintText("Enter the name of EndPoint")]
        [ToolTipText("Enter the name of EndPoint")]
        public string OmniPageServiceEndPoint
        {
            get;
            set;
        }
        [Category("Connection")]
        [Editor(typeof(StringPropertyValueEditor), typeof(PropertyValueEditor))]
        [DisplayName("UserName")]
        [HintText("Enter the User Name")]
        [ToolTipText("Enter the User Name")]
        public string OmniPageServiceUserName
        {
            get;
            set;
        }
        /// <summary>
        /// Holds the password in encrypted form and stores it as given. The setter recomputes
        /// validity: empty or null is valid; otherwise it is valid only when Decrypt returns
        /// non-null.
        /// </summary>
        [Category("Connection")]
        [Editor(typeof(PasswordPropertyValueEditor), typeof(PropertyValueEditor))]
        [DisplayName("Password")]
        [HintText("Enter the Password")]
        [ToolTipText("Enter the Password")]
        public string OmniPageServiceSecurePassword
        {
            get
            {
                return opsuserpassword;
            }
            set
            {
                opsuserpassword = value;
                if (string.IsNullOrEmpty(opsuserpassword))
                {
                    opsuserpasswordvalid = true;
                }
                else
                {
                    opsuserpasswordvalid = (PasswordConverter.Decrypt(value, false) != null);
                }
            }
        }

        public bool OmniPageServicePasswordValid
        {
            get
            {
                return opsuserpasswordvalid;
            }
        }
        /// <summary>
        /// Write-only input for a plain-text password; it is encrypted and routed through the
        /// secure setter, so the validity flag is recomputed.
        /// </summary>
        public string OmniPageServicePassword
        {
            set
            {
                this.OmniPageServiceSecurePassword = (string)PasswordConverter.Encrypt(value);
            }
        }
        [Category("Connection")]
        [Editor(typeof(StringPropertyValueEditor), typeof(PropertyValueEditor))]
        [DisplayName("Domain")]
        [HintText("Enter the Domain")]
        [ToolTipText("Enter the Domain")]
        public string OmniPageServiceDomain
        {
            get;
            set;
        }

        [Category("Connection")]
        [Editor(typeof(StringPropertyValueEditor), typeof(PropertyValueEditor))]
        [DisplayName("EndPoint")]
        [HintText("Enter the name of EndPoint")]
        [ToolTipText("Enter the name of EndPoint")]
        public string OmniPageServiceV3EndPoint
        {
            get;
            set;
        }
        [Category("Connection")]
        [Editor(typeof(StringPropertyValueEditor), typeof(PropertyValueEditor))]
        [DisplayName("UserName")]
        [HintText("Enter the User Name")]
        [ToolTipText("Enter the User Name")]
        public string OmniPageServiceV3UserName
        {
            get;
            set;
        }
        /// <summary>
        /// Same storage and validity rule as the first password, applied to the V3 connection
        /// fields.
        /// </summary>
        [Category("Connection")]
        [Editor(typeof(PasswordPropertyValueEditor), typeof(PropertyValueEditor))]
        [DisplayName("Password")]
        [HintText("Enter the Password")]
        [ToolTipText("Enter the Password")]
        public string OmniPageServiceV3SecurePassword
        {
            get
            {
                return opsv3userpassword;
            }
            set
            {
                opsv3userpassword = value;
                if (string.IsNullOrEmpty(opsv3userpassword))
                {
                    opsv3userpasswordvalid = true;
                }
                else
                {
                    opsv3userpasswordvalid = (PasswordConverter.Decrypt(value, false) != null);
                }
            }
        }

        public bool OmniPageServiceV3PasswordValid
        {
            get
            {
                return opsv3userpasswordvalid;
            }
        }
        /// <summary>
        /// Write-only plain-text entry for the V3 password; encrypts and routes through the V3
        /// secure setter.
        /// </summary>
        public string OmniPageServiceV3Password
        {
            set
            {
                this.OmniPageServiceV3SecurePassword = (System.String)PasswordConverter.Encrypt(value);
            }
        }
        [Category("Connection")]
        [Editor(typeof(StringPropertyValueEditor), typeof(PropertyValueEditor))]
        [DisplayName("Domain")]
        [HintText("Enter the Domain")]
        [ToolTipText("Enter the Domain")]
        public string OmniPageServiceV3Domain
        {
            get;
            set;
        }


        /// <summary>
        /// Changing the launcher asks the property inspector to refresh, since other editable
        /// properties may depend on the choice.
        /// </summary>
        [Category("Input")]
        [DisplayName("Executor")]
        public JOBLAUNCHER JobLauncher
        {
            get
            {
                return joblauncher;
            }
            set
            {
                joblauncher = value;
                UpdatePropertyInspector(this.modeltreemanager, this.workflowdesigner, this);

            }
        }
        /// <summary>
        /// Schedules a refresh of the designer's property inspector, at application idle, when
        /// update is the inspector's current primary selection. It returns false, and queues
        /// nothing, if the manager, designer, visible view or update is missing. It also returns
        /// false if a reflected private member is not found or another item is selected.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static bool UpdatePropertyInspector(ModelTreeManager modeltreemanager, WorkflowDesigner workflowdesigner, object update)
        {
            UIElement ui = null;
            ModelItem selection = null;
            ModelItem updatemodelitem = null;
            MethodInfo method = null;
            FieldInfo field = null;
            Selection field_ = null;
            Delegate action = null;
            if (modeltreemanager != null)
            {
                if (workflowdesigner != null)
                {
                    if (workflowdesigner.View != null)
                    {
                        if (workflowdesigner.View.IsVisible)
                        {
                            if (update != null)
                            {
                                ui = workflowdesigner.PropertyInspectorView;

                            }
                        }
                    }
                }
            }
            if (ui != null)
            {
                // The inspector's selection is held in a private _displayedSelection field, so it
                // is read through reflection.
                field = ui.GetType().GetField("_displayedSelection", BindingFlags.NonPublic | BindingFlags.Instance);

            }
            if (field != null)
            {
                field_ = field.GetValue(ui) as Selection;

            }
            if (field_ != null)
            {
                selection = field_.PrimarySelection;

            }
            if (selection != null)
            {
                // Passing true creates a model item for update if needed; it is compared by
                // reference with the primary selection.
                updatemodelitem = modeltreemanager.GetModelItem(update, true);
            }
            if (updatemodelitem != null)
            {
                if (selection == updatemodelitem)
                {
                    method = ui.GetType().GetMethod("RefreshPropertyList", BindingFlags.NonPublic | BindingFlags.Instance);

                }
            }
            if (method != null)
            {
                // Builds a delegate type from the private method's parameter types followed by its
                // return type. For example, a method taking one bool and returning void becomes
                // Action<bool>, bound to the inspector instance.
                action = Delegate.CreateDelegate(
                    System.Linq.Expressions.Expression.GetDelegateType(
                    (from parameter in method.GetParameters() select parameter.ParameterType).Concat(
                     new Type[] { method.ReturnType })
                     .ToArray()),
                    ui,
                    method);
            }
            if (action != null)
            {
                // Posting at ApplicationIdle lets the current property change finish before the
                // inspector re-reads its properties.
                ui.Dispatcher.BeginInvoke(
                            System.Windows.Threading.DispatcherPriority.ApplicationIdle,
                            action,
                            null
                            );
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Overridden only to attach the dialog editor and display attributes; the value is held by
        /// the base class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Editor(typeof(IndirectTextPropertyValueEditor), typeof(DialogPropertyValueEditor))]
        [DisplayName("Workflow XML")]
        [System.ComponentModel.Description("It is the XML description of the job.")]
        [System.ComponentModel.Category("Input")]
        public override string InputXML
        {
            get
            {
                return base.InputXML;
            }
            set
            {
                base.InputXML = value;
            }
        }



        /// <summary>
        /// Renders the XML built by InputXMLContainer as text, or "" if no XDocument comes back.
        /// The same local is passed for all three counters, so they share one storage that starts
        /// as null.
        /// </summary>
        public override string InputXMLText
        {
            get
            {
                int? index = null;
                var xmlDocument = InputXMLContainer(ref index, ref index, ref index);
                var document = xmlDocument as XDocument;

                if (document == null)
                {
                    return "";
                }
                var builder = new System.Text.StringBuilder();
                using (var writer = new System.IO.StringWriter(builder))
                {
                    document.Save(writer);
                }
                return builder.ToString();
            }
        }
        [Category("Input")]
        [DisplayName("Commented Workflow XML")]
        public override bool VerboseXMLInput
        {
            get;
            set;
        }
        /// <summary>
        /// Builds the request document. The root is OCRJob, with a profile attribute when Profile
        /// is set. Each IJobItem child adds its element: container children are flattened, so their
        /// nested JobItem elements sit directly under the root. Other children contribute their
        /// comments followed by their element.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override XContainer InputXMLContainer(ref int? inputfileindex, ref int? outputfileindex, ref int? xmlfileindex)
        {
            // Profile is inserted into the attribute text as is, so the root element parses only
            // if Profile is valid as attribute content.
            var xmlDocument = System.Xml.Linq.XDocument.Parse(string.IsNullOrEmpty(Profile)? "<OCRJob/>" : string.Format("<OCRJob profile=\"{0}\"/>", Profile));

            lock (this)
            {
                if (this.VerboseXMLInput)
                {

                    // AddFirst prepends, so these comments are written in reverse. The document
                    // ends up starting with "This xml will be sent to OCRService." and ending the
                    // group with the enum hint.
                    xmlDocument.AddFirst(new XComment("If \"type\" is an exported enum, then symbolic values can be applied."));
                    xmlDocument.AddFirst(new XComment("\"type\" attibutes determine the interpretation of \"value\" attributes."));
                    xmlDocument.AddFirst(new XComment("The xml is case sensitive."));
                    xmlDocument.AddFirst(new XComment("This xml will be sent to OCRService."));
                }
                foreach (var activity in this.Activities)
                {
                    var activity_ = activity as IJobItem;
                    if (activity_ != null)
                    {
                        var element = activity_.InputXMLContainer(ref inputfileindex, ref outputfileindex, ref xmlfileindex);
                        if (element != null)
                        {
                            if (activity is JobItemContainer)
                            {
                                // Every JobItem under the container, at any depth, is copied to
                                // the root. Because the element already has a parent,
                                // XContainer.Add inserts a copy and leaves the container's element
                                // unchanged.
                                foreach (var child in element.XPathSelectElements(".//JobItem"))
                                {
                                    var stack = new Stack<XComment>();
                                    // Walking back through PreviousNode collects the comments
                                    // directly above the item, nearest first. For example,
                                    // comments c1, c2, then the item are visited as c2, c1; the
                                    // Stack then yields c1, c2, restoring document order.
                                    for (var c = child.PreviousNode as XComment; c != null; c = c.PreviousNode as XComment)
                                    {
                                        stack.Push(c);
                                    }
                                    foreach (var comment in stack)
                                    {
                                        xmlDocument.Root.Add(comment);

                                    }
                                    xmlDocument.Root.Add(child);
                                }
                            }
                            else
                            {
                                // Non-container items supply their comments separately, and the
                                // comments are added before the element so they precede it in the
                                // output.
                                var comments = activity_.Comments();

                                if (comments != null)
                                {
                                    foreach (var comment in comments)
                                    {
                                        xmlDocument.Root.Add(comment);
                                    }

                                }
                                xmlDocument.Root.Add(element);
                            }
                        }
                    }
                }
            }

            return xmlDocument;
        }

        /// <summary>
        /// Error from the last start attempt; CleanErrors resets it and Evaluate fills it.
        /// </summary>
        [Category("Result")]
        [DisplayName("Start Error")]
        [System.ComponentModel.Description("It is the start error occured at the last execution.")]
        [Editor(typeof(ExecutionErrorPropertyValueEditor), typeof(System.Activities.Presentation.PropertyEditing.PropertyValueEditor))]
        public ExecutionError StartError
        {
            get;
            set;
        }
        /// <summary>
        /// Resets StartError before the base cleanup. The value is also set through the existing
        /// model item, without creating one, so the designer's property grid shows the change.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal override void CleanErrors()
        {
            this.StartError = new ExecutionError();
            ModelItem modelitem = null;
            if (modeltreemanager != null)
            {
                modelitem = modeltreemanager.GetModelItem(this, false);
            }

            if (modelitem != null)
            {
                modelitem.Properties["StartError"].SetValue(this.StartError);
            }

            base.CleanErrors();


        }
        /// <summary>
        /// After the base metadata, adds the launcher's metadata and refreshes dependencies. It
        /// updates JobState from validation only when the job is not executing: violations give
        /// INVALID, otherwise VALID. StateChanged fires only if the state differs.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            base.CacheMetadata(metadata);
            DormeTra.RendaVan.JobDesign.BuiltIn.Launcher.AddMetaData(this, metadata);
            UpdateDependency("", modeltreemanager);

            if (JobState != JOBSTATE.EXECUTING)
            {
                if (metadata.HasViolations == true)
                {
                    JobState = JOBSTATE.INVALID;
                }
                else
                {
                    JobState = JOBSTATE.VALID;


                }
            }
        }
        /// <summary>
        /// Hands the job to Launcher.Launch; Cancel likewise hands it to Launcher.Cancel.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void Execute()
        {
            DormeTra.RendaVan.JobDesign.BuiltIn.Launcher.Launch(this);

        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void Cancel()
        {
            DormeTra.RendaVan.JobDesign.BuiltIn.Launcher.Cancel(this);
        }
        /// <summary>
        /// Applies a result message. Element i of StartErrors, RuntimeErrors,
        /// RuntimeErrorDescriptions and ResponseXML belongs to jobitems[i]. Items that are not
        /// found are skipped, but i still advances, so alignment holds.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void Evaluate(OPServiceMessage message)
        {

            for (var i = 0; i < jobitems.Count; i++)
            {
                var child = ((IJobItemInternal)(this)).FindJobItem(jobitems[i]);
                if (child != null)
                {
                    var startError = 0;
                    var runtimeErrors = default(int[]);
                    var runtimeErrorDescriptions = default(string[][]);
                    var responseXML = default(string);
                    // A missing or shorter array leaves the default: for example, with three items
                    // and StartErrors of length 2, the third item gets start error 0.
                    if (message.StartErrors != null)
                    {
                        if (i < message.StartErrors.Length)
                        {
                            startError = message.StartErrors[i];
                        }
                    }
                    if (message.RuntimeErrors != null)
                    {
                        if (i < message.RuntimeErrors.Length)
                        {
                            runtimeErrors = message.RuntimeErrors[i];
                        }
                    }
                    if (message.RuntimeErrorDescriptions != null)
                    {
                        if (i < message.RuntimeErrorDescriptions.Length)
                        {
                            runtimeErrorDescriptions = message.RuntimeErrorDescriptions[i];
                        }
                    }
                    if (message.ResponseXML != null)
                    {
                        if (i < message.ResponseXML.Length)
                        {
                            responseXML = message.ResponseXML[i];
                        }
                    }

                    child.SetErrors(DormeTra.RendaVan.JobDesign.BuiltIn.CSDK.CSDK.Engine, startError, runtimeErrors, runtimeErrorDescriptions, responseXML);
                }
            }
            var environment_ = "";
            // Builds the job-level error text from the code's description plus the environment
            // text, or the code in hex when there is none. For example, code 255 with no
            // environment gives "<description> (FF)".
            string str = JobItem.GetErrorInfo(CSDK.CSDK.Engine, message.StartError, out environment_);
            this.StartError = new ExecutionError
            {
                ErrorString = string.Format("{0} ({1})", str.Trim(), string.IsNullOrEmpty(environment_) ? message.StartError.ToString("X") : environment_.Trim()),
                Error = message.StartError
            };

            ModelItem modelitem = null;
            if (modeltreemanager != null)
            {
                modelitem = modeltreemanager.GetModelItem(this, false);
            }

            // As in CleanErrors, the new error goes through the existing model item so the
            // designer sees it; without a model item, only the CLR property changes.
            if (modelitem != null)
            {
                modelitem.Properties["StartError"].SetValue(this.StartError);
            }
        }

    }
}
