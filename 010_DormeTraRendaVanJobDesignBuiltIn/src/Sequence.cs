/*
 * Job designer container that runs child job items one after another by wrapping a
 * System.Activities Sequence. Activities and Variables pass through to the inner sequence, which
 * CacheMetadata registers as an implementation child and checks for being non-empty. Load turns a
 * descriptor chain into consecutive activities and hands any fan-out to a Parallel, which in turn
 * builds Sequences for branches that continue.
 */
using System;
using System.Activities;
using System.Activities.Presentation.Model;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    /// <summary>
    /// The sequence activity container.
    /// </summary>
    [Designer(typeof(JobSequenceDesigner))]
    public class Sequence : JobItemContainer
    {
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Activities.Statements.Sequence innerSequence = new System.Activities.Statements.Sequence();

        [EditorBrowsable(EditorBrowsableState.Never)]
        public Sequence()
        {
            xmlTagName = "Sequence";
        }

        #region JobItem implementation
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        override internal Collection<Activity> ActivityCollection
        {
            get
            {
                return this.Activities;
            }
        }       

        /// <summary>
        /// The collection of workflow activities that make up the inner part of the sequence container.
        /// </summary>
        [Browsable(false)]
        public System.Collections.ObjectModel.Collection<System.Activities.Activity> Activities
        {
            get
            { return this.innerSequence.Activities; }
        }

        /// <summary>
        /// The collection of variables in scope for this activity.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never), Browsable(false)]
        public System.Collections.ObjectModel.Collection<System.Activities.Variable> Variables
        {
            get
            { return this.innerSequence.Variables; }
        }

        #endregion

        #region Overiding core Activity stuff

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            // Add the inner activities, NEEDED FOR COMPILATION.
            metadata.AddImplementationChild(this.innerSequence);

            base.CacheMetadata(metadata);

            // An empty sequence is reported as a validation error.
            if (this.Activities == null || this.Activities.Count == 0)
                metadata.AddValidationError("At least one job item is required.");
        }

        #endregion

        #region Serialization

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal override void Load(List<JobItemDescriptor> list)
        {
            // A single root descriptor is followed as a chain; several roots are treated as
            // parallel branches from the start.
            if (list.Count == 1)
            {
                var jobitem = list[0];
                while (true)
                {
                    // Example: A→B→{C, D} adds A, then B, then a Parallel whose branches come from
                    // C and D, and the loop ends after that Parallel.
                    JobItem ji = (JobItem)Activator.CreateInstance(jobitem.type);
                    Activities.Add(ji);
                    ji.Load(jobitem.content);

                    // Zero children ends the chain, one child continues the loop with that child,
                    // and more than one hands all the children to a new Parallel.
                    switch (jobitem.children.Count)
                    {
                        case 0:
                            return;
                        case 1:
                            jobitem = jobitem.children[0];
                            break;
                        default:
                            var p = new Parallel();
                            Activities.Add(p);
                            p.Load(jobitem.children);
                            return;
                    }
                }
            }
            else
            {
                // An empty list also takes this path and adds a Parallel with no branches, which
                // that Parallel's CacheMetadata reports as invalid.
                var p = new Parallel();
                Activities.Add(p);
                p.Load(list);
            }
        }
        #endregion
    }

}
