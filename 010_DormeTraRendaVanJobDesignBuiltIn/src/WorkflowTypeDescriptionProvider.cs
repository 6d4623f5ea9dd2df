/*
 * Hides a workflow's Settings property from TypeDescriptor consumers unless developer mode or the
 * job's fallback flag is on. The provider builds on the provider that was in place for Workflow
 * when the static field was filled. It wraps only descriptors requested for a Workflow instance in
 * a filtering descriptor.
 */
using System.Linq;
using System.Reflection;
using System;
using System.ComponentModel;
using System.Collections.Generic;
namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    internal class WorkflowTypeDescriptionProvider : TypeDescriptionProvider
    {
        /// <summary>
        /// Filled once, before the first instance of this provider is built, so the base chain
        /// points at whatever provider Workflow had at that moment.
        /// </summary>
        private static TypeDescriptionProvider defaulttypeprovider = TypeDescriptor.GetProvider(typeof(Workflow));
        public WorkflowTypeDescriptionProvider() : base(defaulttypeprovider)
        {
        }
        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            ICustomTypeDescriptor descriptor = base.GetTypeDescriptor(objectType, instance);
            // Only exact Workflow instances are wrapped; type-only requests with a null instance,
            // and subclasses, get the base descriptor.
            if (instance != null && instance.GetType() == typeof(Workflow))
            {
                ICustomTypeDescriptor workflowdescriptor = new WorkflowCustomTypeDescriptor(descriptor, (Workflow)instance);
                return workflowdescriptor;
            }
            return descriptor;
        }
    }
    internal class WorkflowCustomTypeDescriptor : CustomTypeDescriptor
    {
        private Workflow workflow;
        public WorkflowCustomTypeDescriptor(ICustomTypeDescriptor parent, Workflow parentworkflow) : base(parent)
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
            // Any of these conditions returns the full set, including Settings.
            if (workflow == null || workflow.parentjob == null || workflow.parentjob.typedescriptorfallback || Personalization.DeveloperMode)
            {
                return propertydescriptorcollection;
            }
            List<PropertyDescriptor> propertydescriptors = new List<PropertyDescriptor>();
            foreach (PropertyDescriptor propertydescriptor in propertydescriptorcollection)
            {
                // Drops only the property named exactly Settings; every other descriptor is kept
                // as it is, without wrapping.
                if (propertydescriptor.Name != "Settings")
                {
                    propertydescriptors.Add(propertydescriptor);
                }
            }
            return new PropertyDescriptorCollection(propertydescriptors.ToArray());
        }
    }
}
