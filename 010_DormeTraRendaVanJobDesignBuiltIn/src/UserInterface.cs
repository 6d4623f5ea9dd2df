/*
 * Defines registered window message identifiers for a host window, plus a job item that passes
 * user-interface settings to a server-side interactive job item. UserInterface keeps a parent
 * window handle, a language, a timeout and three optional stream file paths as design-time
 * properties. InputXMLContainer prepends each setting to the base input element as a parameter
 * element with type and value attributes. Load reads them back by element name, so the names used
 * in both methods must stay the same.
 */
using System;
using System.Activities;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    /// <summary>
    /// Each identifier is obtained from Windows at type initialization; RegisterWindowMessage
    /// returns the same value for the same string in every process of the session, so cooperating
    /// processes can exchange these messages, and it returns zero if registration fails.
    /// </summary>
    public static class UserInterfaceMessage
    {
        /// <summary>
        /// Unicode marshaling passes the message name to the wide-character version of the
        /// function.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        internal static extern uint RegisterWindowMessage(string lpString);

        /// <summary>
        /// These are static field initializers, so all four registrations run the first time any
        /// member of the class is used.
        /// </summary>
        public static uint WM_HOSTWINDOWCREATED = RegisterWindowMessage("OmniPageOCRHostWindowCreated");
        public static uint WM_HOSTWINDOWDESTROYED = RegisterWindowMessage("OmniPageOCRHostWindowDestroyed");
        public static uint WM_HOSTWINDOWENTERINGUIMODE = RegisterWindowMessage("OmniPageOCRHostWindowEnteringUIMode");
        public static uint WM_HOSTWINDOWLEAVINGUIMODE = RegisterWindowMessage("OmniPageOCRHostWindowLeavingUIMode");
    }

    [Designer(typeof(DynamicJobItemDesigner))]
    //Enables user interactivity within the job.
    public class UserInterface : JobItem
    {
        /// <summary>
        /// Timeout starts at 1 minute; the other properties keep their type defaults, so
        /// ParentWindow is 0, the stream paths are null and Language is the zero value of
        /// LANGUAGES.
        /// </summary>
        public UserInterface()
        {
            //The JobItem's class ID on server side.
            clsid = "{B91FD481-AC9E-43EA-A761-CBA8667231B3}";
            XMLOutputRequired = false;
            Timeout = 1;
        }

        /// <summary>
        /// Adds no validation beyond the base.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void CacheMetadata(CodeActivityMetadata metadata)
        {
            base.CacheMetadata(metadata);
        }

        /// <summary>
        /// Written to the input XML as a decimal number, e.g. a handle of 0x1A2B is sent as 6699.
        /// </summary>
        [Category("Input"), DisplayName("Parent Window"), Description("Specify the handle of parent window.")]
        public ulong ParentWindow { get; set; }
        [Category("Input"), DisplayName("Language"), Description("Specify the language of the user interface.")]
        public LANGUAGES Language { get; set; }
        /// <summary>
        /// Unsigned, so a negative value in loaded XML makes uint.Parse in Load throw.
        /// </summary>
        [Category("Input"), DisplayName("Timeout"), Description("Specify the maximum time for waiting user in minutes.")]
        public uint Timeout { get; set; }
        /// <summary>
        /// Stored as entered; environment variables in the path are expanded only when the input
        /// XML is built.
        /// </summary>
        [Editor(typeof(FileNamePropertyValueEditor), typeof(System.Activities.Presentation.PropertyEditing.DialogPropertyValueEditor))]
        [FileBrowserEditor(FileBrowserEditorMode.OpenFile, "Control Streams (*.stream)|*.stream|All files (*.*)|*.*")]
        [ToolTipText("Enter stream file name to initialize WFInfoView.\r\nIt has effect in embedded mode only.")]
        [Category("Input"), DisplayName("WFInfoView Stream"), Description("Property stream file for WFInfoView.\nYou can use \"Control Property Streamer\" tool to create one.")]
        public string InfoViewStream { get; set; }
        [Editor(typeof(FileNamePropertyValueEditor), typeof(System.Activities.Presentation.PropertyEditing.DialogPropertyValueEditor))]
        [FileBrowserEditor(FileBrowserEditorMode.OpenFile, "Control Streams (*.stream)|*.stream|All files (*.*)|*.*")]
        [ToolTipText("Enter stream file name to initialize ImageView.\r\nIt has effect in embedded mode only.")]
        [Category("Input"), DisplayName("ImageView Stream"), Description("Property stream file for ImageView.\nYou can use \"Control Property Streamer\" tool to create one.")]
        public string ImageViewStream { get; set; }
        [Editor(typeof(FileNamePropertyValueEditor), typeof(System.Activities.Presentation.PropertyEditing.DialogPropertyValueEditor))]
        [FileBrowserEditor(FileBrowserEditorMode.OpenFile, "Control Streams (*.stream)|*.stream|All files (*.*)|*.*")]
        [ToolTipText("Enter stream file name to initialize EditorView.\r\nIt has effect in embedded mode only.")]
        [Category("Input"), DisplayName("EditorView Stream"), Description("Property stream file for EditorView.\nYou can use \"Control Property Streamer\" tool to create one.")]
        public string EditorViewStream { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public override XContainer InputXMLContainer(ref int? inputfileindex, ref int? outputfileindex, ref int? xmlfileindex)
        {
            // Every parameter is added with AddFirst, so the final order is the reverse of the
            // code: ParentWindow, Language, Timeout, InfoViewStream, ImageViewStream,
            // EditorViewStream, then whatever the base produced.
            XContainer node = base.InputXMLContainer(ref inputfileindex, ref outputfileindex, ref xmlfileindex);

            // Stream parameters are written only when a path is set; an empty or null path
            // produces no element.
            if (!string.IsNullOrEmpty(EditorViewStream))
            {
                XElement param = new XElement("EditorViewStream");
                param.Add(new XAttribute("type", "string"));
                // Expanded on the machine that builds the XML, e.g. "%TEMP%\v.stream" becomes the
                // full temp path; Load reads the expanded path back, so the variable form is not
                // restored.
                param.Add(new XAttribute("value", Environment.ExpandEnvironmentVariables(EditorViewStream)));
                node.AddFirst(param);
                if (VerboseXMLInput)
                {
                    // The comments are pushed to the front after the parameter, so they read top
                    // to bottom above it: "Stream file name...", "It has effect...", "You can
                    // use...", then the element.
                    node.AddFirst(new XComment("You can use \"Control Property Streamer\" tool to create a stream."));
                    node.AddFirst(new XComment(@"It has effect in embedded mode only."));
                    node.AddFirst(new XComment(@"Stream file name to initialize EditorView."));
                }
            }
            if (!string.IsNullOrEmpty(ImageViewStream))
            {
                XElement param = new XElement("ImageViewStream");
                param.Add(new XAttribute("type", "string"));
                param.Add(new XAttribute("value", Environment.ExpandEnvironmentVariables(ImageViewStream)));
                node.AddFirst(param);
                if (VerboseXMLInput)
                {
                    node.AddFirst(new XComment("You can use \"Control Property Streamer\" tool to create a stream."));
                    node.AddFirst(new XComment(@"It has effect in embedded mode only."));
                    node.AddFirst(new XComment(@"Stream file name to initialize ImageView."));
                }
            }
            if (!string.IsNullOrEmpty(InfoViewStream))
            {
                XElement param = new XElement("InfoViewStream");
                param.Add(new XAttribute("type", "string"));
                param.Add(new XAttribute("value", Environment.ExpandEnvironmentVariables(InfoViewStream)));
                node.AddFirst(param);
                if (VerboseXMLInput)
                {
                    node.AddFirst(new XComment("You can use \"Control Property Streamer\" tool to create a stream."));
                    node.AddFirst(new XComment(@"It has effect in embedded mode only."));
                    node.AddFirst(new XComment(@"Stream file name to initialize WFInfoView."));
                }
            }
            {
                // Timeout, Language and ParentWindow are always written, even at their default
                // values.
                XElement param = new XElement("Timeout");
                param.Add(new XAttribute("type", "integer"));
                param.Add(new XAttribute("value", Timeout));
                node.AddFirst(param);
                if (VerboseXMLInput)
                {
                    node.AddFirst(new XComment("The maximum time in minutes available for user in one interaction."));
                }
            }
            {
                XElement param = new XElement("Language");
                param.Add(new XAttribute("type", "integer"));
                // Writes the enum member name; Load converts it back with Enum.Parse, which
                // accepts names as well as numeric strings.
                param.Add(new XAttribute("value", Language.ToString()));
                node.AddFirst(param);
                if (VerboseXMLInput)
                {
                    node.AddFirst(new XComment(@"Language of the user interface."));
                }
            }
            {
                XElement param = new XElement("ParentWindow");
                param.Add(new XAttribute("type", "void"));
                // XAttribute writes the ulong in decimal form.
                param.Add(new XAttribute("value", ParentWindow));
                node.AddFirst(param);
                if (VerboseXMLInput)
                {
                    node.AddFirst(new XComment("Handle of the parent window."));
                }
            }
            return node;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public override List<XComment> Comments()
        {
            // Returns null instead of a list when VerboseXMLInput is false.
            List<XComment> comments = null;
            if (VerboseXMLInput)
            {
                comments = base.Comments();
                comments.Add(new XComment(string.Format(@"""{0}"" job item enables user interactivity during the execution of the job.", GetType().Name)));
            }
            return comments;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void Load(XElement node)
        {
            base.Load(node);

            // Attribute of job item
            {
                // The .// path searches all descendants, so the first Timeout element anywhere
                // under node is used; a missing attribute leaves the current value, while a
                // malformed or negative number throws from uint.Parse.
                XAttribute attr = node.XPathEvaluate(@".//Timeout/@value").Cast<XAttribute>().FirstOrDefault();
                if (attr != null)
                    Timeout = uint.Parse(attr.Value);
            }
            {
                XAttribute attr = node.XPathEvaluate(@".//ParentWindow/@value").Cast<XAttribute>().FirstOrDefault();
                if (attr != null)
                    ParentWindow = ulong.Parse(attr.Value);
            }
            {
                // Enum.Parse is case-sensitive here and throws for a name that is not a LANGUAGES
                // member.
                XAttribute attr = node.XPathEvaluate(@".//Language/@value").Cast<XAttribute>().FirstOrDefault();
                if (attr != null)
                    Language = (LANGUAGES)Enum.Parse(typeof(LANGUAGES), attr.Value);
            }
            {
                // Stream paths are taken as stored, with no further expansion.
                XAttribute attr = node.XPathEvaluate(@".//InfoViewStream/@value").Cast<XAttribute>().FirstOrDefault();
                if (attr != null)
                    InfoViewStream = attr.Value;
            }
            {
                XAttribute attr = node.XPathEvaluate(@".//ImageViewStream/@value").Cast<XAttribute>().FirstOrDefault();
                if (attr != null)
                    ImageViewStream = attr.Value;
            }
            {
                XAttribute attr = node.XPathEvaluate(@".//EditorViewStream/@value").Cast<XAttribute>().FirstOrDefault();
                if (attr != null)
                    EditorViewStream = attr.Value;
            }
        }
    }
}
