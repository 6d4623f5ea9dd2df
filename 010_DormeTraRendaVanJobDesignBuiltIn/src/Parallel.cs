/*
 * Job designer container that runs its child job items as the branches of a wrapped
 * System.Activities Parallel. Branches, CompletionCondition and Variables pass straight through to
 * that inner activity, which CacheMetadata registers as an implementation child. Load rebuilds
 * branches from descriptor trees and hands any descriptor with children to a Sequence, which may
 * itself create a nested Parallel. Dependency updates and path queries walk the branches in order.
 */
using System;
using System.Activities;
using System.Activities.Presentation.Model;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading.Tasks;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    [Designer(typeof(JobParallelDesigner))]
    public class Parallel : JobItemContainer
    {
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Activities.Statements.Parallel innerParallel = new System.Activities.Statements.Parallel();

        public Parallel()
        {
            xmlTagName = "Parallel";
        }

        #region IJobItem

        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        override internal Collection<Activity> ActivityCollection
        {
            get
            { return this.Branches; }
        }

        // Update UID dependencies.
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal override string UpdateDependency(string id, ModelTreeManager modeltreemanager)
        {
            // Each branch updates its own dependencies with the same id, and the id is returned
            // unchanged.
            foreach (var acttiviy in this.ActivityCollection)
                (acttiviy as IJobItemInternal).UpdateDependency(id, modeltreemanager);
            return id;
        }

        [Browsable(false)]
        public System.Collections.ObjectModel.Collection<System.Activities.Activity> Branches
        {
            get
            { return this.innerParallel.Branches; }
        }

        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never), Browsable(false)]
        public System.Activities.Activity<bool> CompletionCondition
        {
            get
            { return this.innerParallel.CompletionCondition; }
            set
            { this.innerParallel.CompletionCondition = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never), Browsable(false)]
        public System.Collections.ObjectModel.Collection<System.Activities.Variable> Variables
        {
            get
            { return this.innerParallel.Variables; }
        }


        #endregion

        #region Overiding core Activity stuff

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            // Add the inner activities, NEEDED FOR COMPILATION.
            metadata.AddImplementationChild(this.innerParallel);

            // Base metadata is gathered after the inner activity is registered.
            base.CacheMetadata(metadata);

            // An empty branch list is reported as a design-time validation error.
            if (this.Branches == null || this.Branches.Count == 0)
                metadata.AddValidationError("At least one job item is required.");
        }

        #endregion

        #region Serialization

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal override void Load(List<JobItemDescriptor> list)
        {
            foreach (var jobitem in list)
            {
                // A leaf descriptor becomes a branch by itself. Example: descriptors A (no
                // children) and B→C produce two branches, A and a Sequence holding B then C.
                if (jobitem.children.Count == 0)
                {
                    // The descriptor's type must derive from JobItem and have a public
                    // parameterless constructor, or CreateInstance or the cast fails.
                    var ji = (JobItem)Activator.CreateInstance(jobitem.type);
                    Branches.Add(ji);
                    ji.Load(jobitem.content);
                }
                else
                {
                    // A one-element list makes Sequence.Load follow this descriptor's chain
                    // instead of wrapping it in another Parallel.
                    var branch = new List<JobItemDescriptor> { jobitem };
                    var s = new Sequence();
                    Branches.Add(s);
                    s.Load(branch);
                }
            }
        }
        #endregion

        #region Trigger specific.
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal override bool IsJobItemTypeOnPath(JobItem jobitemonpathend, Type jobitemtype, out bool pathendfound)
        {
            pathendfound = false;
            foreach (var item in ActivityCollection)
            {
                // Stops at the first branch that contains the path end and returns whether the
                // type was found on that path; branches without the end are skipped. After the
                // loop pathendfound holds the last branch's result, which is false, so no branch
                // contained the end.
                if ((bool)(item as IJobItemInternal).IsJobItemTypeOnPath(jobitemonpathend, jobitemtype, out pathendfound) && pathendfound)
                    return true;
                else if (pathendfound)
                    return false;
            }
            return false;
        }
        #endregion

    }

}
