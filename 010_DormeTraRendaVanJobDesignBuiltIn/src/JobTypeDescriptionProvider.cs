using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    /// <summary>
    /// Replaces the descriptor only for exact Job instances. Subclasses and type-only requests with
    /// a null instance get the default descriptor.
    /// </summary>
    class JobTypeDescriptionProvider : TypeDescriptionProvider
    {
        /// <summary>
        /// Captured when this class is first used, so it is the provider that was in place before
        /// this one.
        /// </summary>
        static TypeDescriptionProvider defaulttypeprovider = TypeDescriptor.GetProvider(typeof(Job));

        public JobTypeDescriptionProvider() : base(defaulttypeprovider)
        { }

        // Wrap the TypeDescriptor that was returned by the default provider with our own TypeDescriptor.
        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            ICustomTypeDescriptor typedescriptor = base.GetTypeDescriptor(objectType, instance);

            if (instance != null && instance.GetType() == typeof(Job))
            {
                ICustomTypeDescriptor jobtypedescriptor = new JobCustomTypeDescriptor(typedescriptor, (Job)instance);
                return jobtypedescriptor;
            }

            return typedescriptor;
        }
    }

    /// <summary>
    /// Keeps the Job so the fallback flag is read on every property request.
    /// </summary>
    class JobCustomTypeDescriptor : CustomTypeDescriptor
    {
        Job job;
        public JobCustomTypeDescriptor(ICustomTypeDescriptor parent, Job obj)
            : base(parent)
        {
            job = obj;
        }

        // Override GetProperties() so that we can return our own collection of properties for this object.
        // Before returning the collection, filter out any properties that we don't wish to display. 
        public override PropertyDescriptorCollection GetProperties()
        {
            return FilterConnections(base.GetProperties());
        }

        // This method calls GetProperties() so it gives us the value we want.
        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return FilterConnections(base.GetProperties(attributes));
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal PropertyDescriptorCollection FilterConnections(PropertyDescriptorCollection propertydescriptorcollection)
        {
            List<PropertyDescriptor> list = new List<PropertyDescriptor>();

            // With the fallback set, every property is returned unchanged.
            if(job.typedescriptorfallback)
                return propertydescriptorcollection;

            foreach (PropertyDescriptor t in propertydescriptorcollection)
            {
                // Connection settings for each service are wrapped and tagged with that service's
                // launcher so they can be grouped per launcher. All other properties pass through,
                // and the original order is kept.
                if (t.Name == "OmniPageServiceEndPoint" || t.Name == "OmniPageServiceUserName" || t.Name == "OmniPageServiceSecurePassword" || t.Name == "OmniPageServiceDomain")
                    list.Add(new JobPropertyDescriptor(t, job, JOBLAUNCHER.OmniPageService));
                else if (t.Name == "OmniPageServiceV3EndPoint" || t.Name == "OmniPageServiceV3UserName" || t.Name == "OmniPageServiceV3SecurePassword" || t.Name == "OmniPageServiceV3Domain")
                    list.Add(new JobPropertyDescriptor(t, job, JOBLAUNCHER.OmniPageServiceV3));
                else
                    list.Add(t);
            }

            return new PropertyDescriptorCollection(list.ToArray());
        }
    }
}
