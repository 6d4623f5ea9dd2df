/*
 * Builds one XML element from an ordered set of child activities and passes tree-wide operations
 * down to those children. A derived class supplies the children through ActivityCollection.
 * InputXMLContainer wraps each child's comments and XML in an element named by xmlTagName.
 * InputXMLText turns that element into text. The cleanup, dependency, lookup and error-clearing
 * members each walk the same collection in order, delegating to each child's IJobItemInternal
 * implementation.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Activities;
using System.Activities.Expressions;
using System.Activities.Statements;
using System.Activities.Presentation.Metadata;
using System.Activities.Presentation.Model;
using System.Activities.Presentation.PropertyEditing;
using System.Activities.Presentation.View;
using System.Activities.Presentation;
using System.Activities.Presentation.Validation;
using System.Activities.Presentation.Toolbox;
using System.ComponentModel.Design;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Xml.Schema;
using System.Windows;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    /// <summary>
    /// The JobItemContainer class is a derived class of NativeActivity and is the base class for all IMAGEENGINEINSTANCE element instancess.
    /// </summary>
    public abstract class JobItemContainer : NativeActivity, IJobItem, IJobItemInternal
    {
        /// <summary>
        /// Used both as the wrapper element's name in InputXMLContainer and inside the verbose
        /// comments from Comments.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        protected string xmlTagName = "Container";

        /// <summary>
        /// Process-wide default that the constructor copies into VerboseXMLInput, so changing it
        /// later affects only containers created afterwards.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        internal static bool VerboseInput = false;

        /// <summary>
        /// Each instance gets its own fresh GUID, and the doubled braces in the format string
        /// produce one literal brace on each side.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        protected string clsid = string.Format( "{{{0}}}", Guid.NewGuid().ToString() );

        /// <summary>
        /// GetCompatibleCLSIDs returns this list itself rather than a copy, so it stays empty
        /// unless a derived class fills it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        protected List<string> clsids = new List<string>();

        /// <summary>
        /// Every traversal below enumerates this collection in its current order, and that order
        /// decides the order of XML output and of dependency updates.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        internal abstract Collection<Activity> ActivityCollection { get; }

        /// <summary>
        /// Initializes a new instance of the JobItemContainer class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public JobItemContainer()
        {
            VerboseXMLInput = VerboseInput;
        }

        /// <summary>
        /// Gets or sets its name.
        /// </summary>
        [DisplayName( "Name" )]
        public string DisplayName
        {
            get { return base.DisplayName; }
            set { base.DisplayName = value; }
        }

        /// <summary>
        /// Gets or sets whether the generated XML will contain a comment element.
        /// </summary>
        [Category( "Input" )]
        [DisplayName( "Commented XML Snippet" )]
        public virtual bool VerboseXMLInput { get; set; }

        /// <summary>
        /// Children that do not implement IJobItem are skipped, and an empty collection yields an
        /// empty element. The three index references go to each child in turn, so any advance a
        /// child makes is seen by the next sibling.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual XContainer InputXMLContainer(ref int? inputfileindex, ref int? outputfileindex, ref int? xmlfileindex )
        {

            XElement XML = new XElement(xmlTagName);

            foreach (Activity activity in ActivityCollection )
            {
                IJobItem jobitemactivity = activity as IJobItem;
                if (jobitemactivity != null)
                {
                    // The child's comments are added before its element, so in the output they sit
                    // just above the element they describe.
                    List<XComment> comments = jobitemactivity.Comments();

                    if (comments !=null)
                    {
                        foreach (XComment comment in comments)
                        {                            
                            XML.Add(comment);
                        }
                    }

                    // A child that returns null adds only its comments, not an element.
                    XContainer xmlcontainer = jobitemactivity.InputXMLContainer(ref inputfileindex, ref outputfileindex, ref xmlfileindex);
                    if (xmlcontainer != null)
                    {
                        XML.Add( xmlcontainer );
                    }
                }
            }
            return XML;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual List<XComment> Comments()
        {
            List<XComment> comments = new List<XComment>();
            // Returns an empty list rather than null when verbose output is off.
            if (VerboseXMLInput)
            {
                comments.Add(new XComment(string.Format("Xml tag \"{0}\" is temporary.", xmlTagName)));
                comments.Add(new XComment("It will be removed in Job XML."));
            }
            return comments;
        }


        public virtual string InputXMLText
        {
            get
            {
                // One variable is passed by reference for all three index parameters, so the
                // input, output and XML indexes share a single counter that starts at null.
                int? i;
                i = null;

                string Xml = "";
                XContainer container = InputXMLContainer(ref i, ref i, ref i);

                if (container == null)
                    return Xml;

                // This container's own comments are not placed inside its element by
                // InputXMLContainer, so they are prepended here as text. For example, with verbose
                // on and the default tag, the result is two comment lines followed by the
                // serialized Container element.
                if (VerboseXMLInput)
                {
                    List<XComment> comments = Comments();
                    if (comments != null)
                    {
                        foreach (XComment comment in comments)
                        {                            
                            Xml += comment.ToString();
                        }
                    }
                }

                Xml += container.ToString();

                return Xml;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        [Description("It is the XML description of the sequence.")]
        [DisplayName("Generated XML Snippet")]
        [Category("Input")]
        [Editor(typeof(IndirectTextPropertyValueEditor), typeof(System.Activities.Presentation.PropertyEditing.DialogPropertyValueEditor))]
        public virtual string InputXML
        {
            // The getter always returns a fixed placeholder and the setter discards its value.
            get { return "(XML content)"; }
            set { }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        public string Identifier
        {
            get { return null; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        public string Clsid
        {
            get { return clsid; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public List<string> GetCompatibleCLSIDs()
        {
            return clsids;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        public string Dependency
        {
            get { return null; }
        }


        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void Execute(NativeActivityContext context)
        {
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public void Load(XElement node)
        {

        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal abstract void Load(List<JobItemDescriptor> list );

        /// <summary>
        /// The explicit interface members forward to internal virtual methods so that derived
        /// classes can override the behavior.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        void IJobItemInternal.CleanDependencies()
        {
            CleanDependencies();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual void CleanDependencies()
        {
            // Recurses depth-first so that every descendant is cleaned before this level's
            // collection is cleared. Clearing after the loop avoids changing the collection while
            // it is being enumerated.
            foreach (Activity activity in ActivityCollection)
            {
                IJobItemInternal jobitemactivity = activity as IJobItemInternal;
                if (jobitemactivity != null)
                {
                    jobitemactivity.CleanDependencies();
                }
            }
            ActivityCollection.Clear();
        }


        [EditorBrowsable(EditorBrowsableState.Never)]
        bool IJobItemInternal.IsJobItemTypeOnPath(JobItem jobitemonpathend, Type jobitemtype, out bool pathendfound)
        {
            return IsJobItemTypeOnPath(jobitemonpathend, jobitemtype, out pathendfound);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual bool IsJobItemTypeOnPath(JobItem jobitemonpathend, Type jobitemtype, out bool pathendfound)
        {
            // If the collection is empty, the method reports that the path end was not found and
            // returns false.
            pathendfound = false;

            bool jobitemtypefound = false;
            // Children are checked in order until one reports the path end. The result is true
            // only if some child up to and including that one reported the type. For example, if
            // child A reports the type and child B then reports the end, the result is true. If B
            // reports the end and no child before it reported the type, the result is false. If no
            // child reports the end, the result is false, even when the type was seen.
            foreach (Activity activity in ActivityCollection)
            {
                // The cast requires every child to implement IJobItemInternal, otherwise it throws
                // InvalidCastException.
                if (((IJobItemInternal)activity).IsJobItemTypeOnPath(jobitemonpathend, jobitemtype, out pathendfound))
                {
                    jobitemtypefound = true;
                }

                if (pathendfound && jobitemtypefound)
                {
                    return true;
                }

                if (pathendfound)
                {
                    return false;
                }
            }
            return false;
        }


        [EditorBrowsable(EditorBrowsableState.Never)]
        string IJobItemInternal.UpdateDependency(string id, ModelTreeManager manager)
        {
            return UpdateDependency(id, manager);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual string UpdateDependency(string id, ModelTreeManager modeltreemanager)
        {
            // The id is threaded through the children: each child receives the value returned by
            // the previous one. An empty collection returns the id unchanged.
            foreach (Activity activity in ActivityCollection)
            {
                id = ((IJobItemInternal)activity).UpdateDependency(id, modeltreemanager);
            }
            return id;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        JobItem IJobItemInternal.FindJobItem(string id)
        {
            // Returns the first match in collection order, or null if no child finds the id.
            foreach (Activity activity in ActivityCollection)
            {
                JobItem job = ((IJobItemInternal)activity).FindJobItem(id);
                if (job != null)
                {
                    return job;
                }
            }
            return null;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        void IJobItemInternal.CleanErrors()
        {
            CleanErrors();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual void CleanErrors()
        {
            foreach (Activity activity in ActivityCollection)
            {
                ((IJobItemInternal)activity).CleanErrors();
            }
        }
    }
}
