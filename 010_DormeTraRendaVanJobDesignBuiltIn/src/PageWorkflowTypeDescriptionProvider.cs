/*
 * Supplies the filtering descriptor for PageWorkflow by wrapping the provider that TypeDescriptor
 * held for PageWorkflow when this class was first initialised. Only non-null instances of
 * PageWorkflow or a derived type get the wrapper.
 */
using System;
using System.ComponentModel;
namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    class PageWorkflowTypeDescriptionProvider : TypeDescriptionProvider
    {
        private static TypeDescriptionProvider defaulttypeprovider = TypeDescriptor.GetProvider(typeof(PageWorkflow));

        public PageWorkflowTypeDescriptionProvider() : base(defaulttypeprovider)
        {
        }

        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            var parent = base.GetTypeDescriptor(objectType, instance);
            if (instance is object && typeof(PageWorkflow).IsAssignableFrom(instance.GetType()))
            {
                var ctd = new PageWorkflowCustomTypeDescriptor(parent, (PageWorkflow)instance);
                return ctd;
            }
            // Type-level queries pass a null instance and get the unfiltered parent descriptor.
            return parent;
        }
    }
}
