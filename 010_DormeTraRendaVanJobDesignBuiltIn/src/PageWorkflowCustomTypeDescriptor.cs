/*
 * Hides the Settings property of a PageWorkflow from property grids and other TypeDescriptor
 * consumers and leaves every other property visible. Both GetProperties overloads pass the base
 * descriptor's result through FilterProperties. FilterProperties checks the workflow captured at
 * construction on every call, so whether Settings is hidden follows the current state of the
 * workflow's parent job and of developer mode.
 */
using DormeTra.RendaVan;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    class PageWorkflowCustomTypeDescriptor : CustomTypeDescriptor
    {
        private PageWorkflow workflow;

        public PageWorkflowCustomTypeDescriptor(ICustomTypeDescriptor parent, PageWorkflow parentworkflow) : base(parent)
        {
            workflow = parentworkflow;
        }

        public override PropertyDescriptorCollection GetProperties()
        {
            return FilterProperties(base.GetProperties());
        }

        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return FilterProperties(base.GetProperties(attributes));
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal PropertyDescriptorCollection FilterProperties(PropertyDescriptorCollection propertydescriptorcollection)
        {
            // Any of these conditions returns the incoming collection unchanged, so Settings stays
            // visible when there is no owning job, when the job sets typedescriptorfallback, or
            // when developer mode is on.
            if (workflow is null || workflow.parentjob is null || workflow.parentjob.typedescriptorfallback || Personalization.DeveloperMode)
                return propertydescriptorcollection;

            var filteredcollection = new List<PropertyDescriptor>();
            foreach (PropertyDescriptor item in propertydescriptorcollection)
            {
                if (item.Name != nameof(PageWorkflow.Settings))
                    filteredcollection.Add(item);
            }
            return new PropertyDescriptorCollection(filteredcollection.ToArray());
        }
    }
}
