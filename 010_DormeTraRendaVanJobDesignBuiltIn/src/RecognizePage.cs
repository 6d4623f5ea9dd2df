using System.Activities;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml;
using System.Xml.Linq;
using DormeTra.RendaVan.JobDesign;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    /// <summary>
    /// Recognize the required page(s).
    /// </summary>
    [Designer(typeof(DynamicJobItemDesigner))]
    public class RecognizePage : AbsolutePageWorkflow
    {
        /// <summary>
        /// Recognize the required page(s).
        /// </summary>
        public RecognizePage()
        {
            clsid = "{963E8AAD-F569-430F-BAF4-189031889835}";
            // The workflow type is fixed here, and unlike the other items no clsids alias is
            // registered.
            type = WORKFLOWTYPE.CWFF_RECOGNIZE;
            XMLOutputRequired = false;
        }

        /// <summary>
        /// Appends comments relating to the action.
        /// When inherit from this method, the errors invoked by the base class should be captured,
        /// e.g.: the <see cref="AbsolutePageWorkflow.AppendComments"/> can throw exception
        /// if the page coordinates are not set out.
        /// </summary>
        /// <param name="list"></param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal override void AppendComments(List<XComment> list)
        {
            // The description comes first and the base comments follow it, so the result reads
            // from the general statement down to the details.
            list.Add(new XComment(string.Format("\"{0}\" job item recognizes the required page(s).", GetType().Name)));
            base.AppendComments(list);
        }

        /// <summary>
        /// Upgrade the node which uses an obsolete notation for this activity action.
        /// </summary>
        /// <param name="elements">All job item elements in the activity XML.</param>
        /// <param name="table">Namespaces in scope for XML which contain the job.</param>
        /// <returns>True if the node has been upgraded successfully.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal new static bool Upgrade(IEnumerable<XElement> elements, XmlNameTable table)
        {
            // new hides the inherited static Upgrade, and this version delegates straight to
            // Workflow.Upgrade and skips the AbsolutePageWorkflow level.
            return Workflow.Upgrade(elements, table); // hide base functionality
        }
    }
}
