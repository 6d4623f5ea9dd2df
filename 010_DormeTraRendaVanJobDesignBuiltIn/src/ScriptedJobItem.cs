/*
 * Describes a job item that sends a C# script, optional XML parameters and debug settings to a
 * server-side scripting job item. The static constructor probes the registry once per process to
 * build the list of selectable debuggers, and the Debugger setter accepts only entries from that
 * list. CacheMetadata checks the script and the parameter XML at design time. InputXMLContainer
 * writes the script as text and the parameters as a single child element. Load reverses that
 * layout: the direct text nodes become the script and the first child element not named OutputXML
 * becomes the parameters.
 */
using System;
using System.Activities;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    [Designer(typeof(DynamicJobItemDesigner))]
    //Runs a C# script inside the sandbox of the server.
    public class ScriptedJobItem : JobItem
    {
        /// <summary>
        /// Shared by all instances and filled once by the static constructor; it always holds at
        /// least the empty entry that means no debugger.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        static string[] debuggers;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string csharpscript;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string xmlparameters;

        /// <summary>
        /// Builds the debugger list from Visual Studio DTE registrations found under
        /// HKEY_CLASSES_ROOT.
        /// </summary>
        static ScriptedJobItem()
        {
            List<string> debuggerlist = new List<string>();

            debuggerlist.Add(""); // Empty debugger field means no debugger.
            try
            {
                // Determine available versions of Visual Studio.
                Microsoft.Win32.RegistryKey dte = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(@"VisualStudio.DTE\CurVer", false);
                if (dte != null)
                {
                    // The CurVer default value is split on dots and its third part is taken, e.g.
                    // "VisualStudio.DTE.14.0" gives 14; a missing value or a shorter string throws
                    // and lands in the catch below.
                    int last = int.Parse(((string)dte.GetValue(null)).Split('.')[2]);
                    // Each version from 12 up to the current one is checked separately, so gaps
                    // are skipped, e.g. with 12 and 14 registered but not 13 the list becomes "",
                    // "Microsoft Visual Studio 12", "Microsoft Visual Studio 14".
                    for (int i = 12; i <= last; ++i)
                    {
                        // Add the available Visual Studio version to the possible debuggers.
                        if (Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(string.Format(@"VisualStudio.DTE.{0}.0", i), false) != null)
                            debuggerlist.Add(string.Format(@"Microsoft Visual Studio {0}", i));
                    }
                }
            }
            catch
            {
                // If any error happens, all exceptions are ignored.
            }
            // Runs after the catch, so versions added before an exception are kept.
            debuggers = debuggerlist.ToArray();
        }

        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string debugger = "";

        /// <summary>
        /// Sets the server-side identification fields and loads the default script from resources;
        /// Debugger keeps its empty initializer, so a new item has no debugger.
        /// </summary>
        public ScriptedJobItem()
        {
            //The JobItem's class ID on server side.
            clsid = "{6CB28ACD-B91B-48C8-936A-05739AC2ABF3}";
            clsids.Add("{9AEB0E0C-7D16-4FD6-B68B-B5046D7DF488}");
            Debug = false;
            XMLOutputRequired = false;
            CSharpScript = Properties.Resources.Script;
            assemblyname = "OCRScripting";
            classname = "OCRScripting.ScriptingJobItem";
        }

        // A C# Script which will be passed to a script job item on server side.
        [Editor(typeof(TextPropertyValueEditor), typeof(System.Activities.Presentation.PropertyEditing.DialogPropertyValueEditor))]
        [Category("Input"), TextType(TextType.CSharp), Description("Edit C# script."), DisplayName("C# Script")]
        public string CSharpScript
        {
            get { return csharpscript; }
            set
            {
                // Normalize end of line characters.
                string val = value;
                // Replacing CRLF with LF first keeps the second replace from producing CR CR LF,
                // e.g. "a\r\nb\nc" becomes "a\nb\nc" and then "a\r\nb\r\nc"; null and empty values
                // are stored unchanged, and a lone CR is left as it is.
                if (!string.IsNullOrEmpty(val))
                    val = val.Replace("\r\n", "\n").Replace("\n", "\r\n");
                csharpscript = val;
            }
        }

        // XML parameters might be specified in XML fromat.
        // If the XML parameters are valid XML then theirs root element will be extracted and it will be a single input parameter.
        [Editor(typeof(TextPropertyValueEditor), typeof(System.Activities.Presentation.PropertyEditing.DialogPropertyValueEditor))]
        [Category("Input"), TextType(TextType.XML), Description("Edit XML parameters for script."), DisplayName("XML Parameters for Script")]
        public string XMLParameters
        {
            get { return xmlparameters; }
            set
            {
                // Normalize end of line characters.
                string val = value;
                // Same end-of-line normalization as CSharpScript, so the XML text is stored with
                // CRLF line ends.
                if (!string.IsNullOrEmpty(val))
                    val = val.Replace("\r\n", "\n").Replace("\n", "\r\n");
                xmlparameters = val;
            }
        }
        [Category("Input"), Description("Set debug mode."), DisplayName("Debug")]
        public bool Debug { get; set; }
        [Editor(typeof(DebuggerPropertyValueEditor), typeof(System.Activities.Presentation.PropertyEditing.PropertyValueEditor))]
        [Category("Input"), Description("Select a debugger to launch in debug mode."), DisplayName("Debugger")]
        public string Debugger
        {
            get { return debugger; }
            set
            {
                // Any value not in the shared list, including null, falls back to the empty
                // string, e.g. a job saved with a Visual Studio version that is not registered on
                // this machine loads with no debugger.
                if (debuggers.Contains(value))
                    debugger = value;
                else
                    debugger = "";
            }
        }

        /// <summary>
        /// Hidden from the property grid; callers receive the shared static array itself, the same
        /// one the Debugger setter checks against.
        /// </summary>
        [Browsable(false)]
        public string[] Debuggers
        {
            get { return debuggers; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void CacheMetadata(CodeActivityMetadata metadata)
        {
            base.CacheMetadata(metadata);

            // Check script
            if (string.IsNullOrEmpty(CSharpScript))
                metadata.AddValidationError("C# script is required.");
            // The parameters are parsed here only to validate them, so a parse failure becomes a
            // validation error rather than an exception.
            if (!string.IsNullOrEmpty(XMLParameters))
            {
                try
                {
                    XElement xml = XElement.Parse(XMLParameters);
                    // OutputXML is reserved, it must not be parameter's name!
                    if (xml.Name == "OutputXML")
                        metadata.AddValidationError("Name of the XML parameters' root is invalid. \"OutputXML\" name is reserved.");
                }
                catch
                {
                    metadata.AddValidationError("XML parameters are invalid.");
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public override XContainer InputXMLContainer(ref int? inputfileindex, ref int? outputfileindex, ref int? xmlfileindex)
        {
            // The base result is cast to XElement and used without a null check, so this override
            // relies on the base returning an element.
            XElement node = base.InputXMLContainer(ref inputfileindex, ref outputfileindex, ref xmlfileindex) as XElement;

            node.Add(new XAttribute("debug", Debug.ToString()));

            if (!string.IsNullOrEmpty(Debugger))
                node.Add(new XAttribute("debugger", Debugger.Split(' ', '.')[3]));

            // The copy constructor makes a separate element with the attributes and children of
            // node; node keeps its own children, which are re-added below after the script text.
            XElement jobitem = new XElement(node);

            if (!string.IsNullOrEmpty(CSharpScript))
            {
                // SetValue replaces all child nodes of the copy with the script text, and the base
                // children are appended after it; with an empty script the copy keeps those
                // children as copied.
                jobitem.SetValue(CSharpScript);
                if (VerboseXMLInput)
                {
                    // Each AddFirst goes in front of the previous one, so these comments end up in
                    // the reverse of the order written here, starting with the "Definition of the
                    // C# the script." line.
                    jobitem.AddFirst(new XComment("The compiled JobItem will run in sandbox with very limited rights."));
                    jobitem.AddFirst(new XComment("The compiled JobItem will get the \"JobItem\" tag's XML snippet, thus it can access its parameters."));
                    jobitem.AddFirst(new XComment("The script must contain one and only one class derived from DormeTra.RendaVan.JobItem."));
                    jobitem.AddFirst(new XComment("Definition of the C# the script."));
                }
                jobitem.Add(node.Nodes().ToArray());
            }

            if (!string.IsNullOrEmpty(XMLParameters))
            {
                try
                {
                    // Parsed again because only the string is stored; invalid XML is skipped
                    // silently here and reported by CacheMetadata instead. The parameter and then
                    // its comments go to the front, giving comments, parameter, script comments,
                    // script text, base children.
                    XElement theparameter = XElement.Parse(XMLParameters);
                    jobitem.AddFirst(theparameter);
                    if (VerboseXMLInput)
                    {
                        jobitem.AddFirst(new XComment("Only one tag can be passed to the script, but it can have child tags."));
                        jobitem.AddFirst(new XComment("Definition of parameters for the script."));
                    }
                }
                catch (Exception)
                {
                    // Ignore
                }
            }

            return jobitem;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public override List<XComment> Comments()
        {
            List<XComment> comments = null;
            // Returns null, not an empty list, when VerboseXMLInput is false, so callers must
            // accept null.
            if (VerboseXMLInput)
            {
                comments = base.Comments();
                comments.Add(new XComment(string.Format(@"""{0}"" job executes a C# script on the server side.", GetType().Name)));
                comments.Add(new XComment(string.Format(@"""{0}"" has two special attributes.", GetType().Name)));
                comments.Add(new XComment(@"""debug"": if it's true then the server generates debuggable code from the script."));
                comments.Add(new XComment(@"""debugger"": if it's set then the server launches the specified Visual Studio, and sets breakpoints on the functions of the script."));
            }
            return comments;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void Load(XElement node)
        {
            base.Load(node);

            // Attributes of the job item.
            XAttribute attr = node.XPathEvaluate(@"./@debug").Cast<XAttribute>().FirstOrDefault();
            if (attr != null)
                Debug = attr.Value.ParseBoolean();

            // Cleared first so that an element without a parameter child leaves XMLParameters null
            // instead of keeping an earlier value.
            XMLParameters = null;
            // Only the direct text nodes of the element form the script, so text inside the
            // parameter element is not included.
            CSharpScript = string.Concat(node.Nodes().OfType<XText>().Select(t => t.Value));
            // The first child element not named OutputXML is taken as the parameters, which is why
            // CacheMetadata rejects OutputXML as the parameter root; any further elements are
            // ignored.
            foreach (XElement param in node.Elements())
            {
                if (param.Name != "OutputXML")
                {
                    XMLParameters = param.ToString();
                    break;
                }
            }
        }
    }
}
