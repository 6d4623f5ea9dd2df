/*
 * Supplies type descriptors that cut a properties object down to the single property holding the
 * configuration of the workflow's chosen converter. The provider wraps each base descriptor in a
 * custom descriptor that shares its workflow. Both GetProperties overloads pass through
 * FilterProperties, which matches property names exactly against the converter name.
 */
using DormeTra.RendaVan.JobDesign.BuiltIn.CSDK;
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;
using System;
using System.Reflection;
namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    internal class PropertiesObjectTypeDescriptionProvider : PropertiesTypeDescriptionProvider
    {
        /// <summary>
        /// Workflow passed to every descriptor this provider creates.
        /// </summary>
        private Workflow workflow;
        public PropertiesObjectTypeDescriptionProvider(Workflow parentworkflow)
        {
            workflow = parentworkflow;
        }
        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            return new PropertiesObjectCustomTypeDescriptor(base.GetTypeDescriptor(objectType, instance), workflow);
        }
    }
    internal class PropertiesObjectCustomTypeDescriptor : CustomTypeDescriptor
    {
        private Workflow workflow;
        public PropertiesObjectCustomTypeDescriptor(ICustomTypeDescriptor parent, Workflow parentworkflow) : base(parent)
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
            // With no workflow, no parent job, or the job's fallback flag set, all properties pass
            // through unchanged.
            if (workflow == null || workflow.parentjob == null || workflow.parentjob.typedescriptorfallback)
            {
                return propertydescriptorcollection;
            }
            List<PropertyDescriptor> propertydescriptors = new List<PropertyDescriptor>();
            string conversionconfiguration = workflow.Converter;
            if (conversionconfiguration != null)
            {
                // Dots become underscores so the converter name can equal a property name; for
                // example "a.b" matches a property named "a_b".
                conversionconfiguration = conversionconfiguration.Replace('.', '_');
            }
            foreach (PropertyDescriptor propertydescriptor in propertydescriptorcollection)
            {
                // A null Converter matches no property, so the result is then an empty collection.
                // Matching is exact and case-sensitive.
                if (string.Equals(propertydescriptor.Name,conversionconfiguration))
                {
                    propertydescriptors.Add(new CustomClassPropertyDescriptor(propertydescriptor));
                }
            }
            return new PropertyDescriptorCollection(propertydescriptors.ToArray());
        }
    }
}
