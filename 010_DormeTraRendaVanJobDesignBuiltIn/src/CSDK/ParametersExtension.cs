/*
 * Lets code that inspects objects through TypeDescriptor see the members of a Parameters object's
 * Parameter value as if they were properties of Parameters itself. The provider hands out a custom
 * descriptor for Parameters instances. That descriptor lists Parameter's properties, each wrapped
 * in CustomParametersPropertyDescriptor. Each wrapper takes a Parameters component, unwraps it to
 * its Parameter, and forwards reads, writes, resets and serialization checks to the original
 * descriptor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace DormeTra.RendaVan.JobDesign.BuiltIn.CSDK
{
    class ParametersTypeDescriptionProvider : TypeDescriptionProvider
    {
        /// <summary>
        /// Captured once, when this class is first used; passing it to base sends any request this
        /// class does not handle to that provider.
        /// </summary>
        static TypeDescriptionProvider defaulttypeprovider = TypeDescriptor.GetProvider(typeof(Parameters));

        public ParametersTypeDescriptionProvider()
            : base(defaulttypeprovider)
        { }

        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            ICustomTypeDescriptor descriptor = base.GetTypeDescriptor(objectType, instance);
            // The exact type match means subclasses of Parameters, and type-level queries with a
            // null instance, get the ordinary descriptor.
            if (instance != null && instance.GetType() == typeof(Parameters))
            {	// Check that the instance isn't null and type is parameter.

                ICustomTypeDescriptor ctd = new ParametersCustomTypeDescriptor(descriptor, instance);
                return ctd;
            }
            else { return descriptor; }
        }
    }

    class ParametersCustomTypeDescriptor : CustomTypeDescriptor
    {
        private Parameters workflowparameters;

        public ParametersCustomTypeDescriptor(ICustomTypeDescriptor parent, object instance)
            : base(parent)
        {
            // The cast throws if the instance is not a Parameters; the provider only passes
            // Parameters instances here.
            workflowparameters = (Parameters)instance;
        }

        public override PropertyDescriptorCollection GetProperties()
        {
            // Properties come from the current Parameter value on every call, so assigning a
            // different Parameter object changes what is listed next time.
            PropertyDescriptorCollection custColl = TypeDescriptor.GetProperties(workflowparameters.Parameter);
            List<PropertyDescriptor> propColl = new List<PropertyDescriptor>();

            foreach (PropertyDescriptor pDesc in custColl)
            { propColl.Add(new CustomParametersPropertyDescriptor(pDesc)); }

            return new PropertyDescriptorCollection(propColl.ToArray());
        }

        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            PropertyDescriptorCollection custColl = TypeDescriptor.GetProperties(workflowparameters.Parameter, attributes);
            List<PropertyDescriptor> propColl = new List<PropertyDescriptor>();
            foreach (PropertyDescriptor pDesc in custColl)
            {
                // The filter attributes are also handed to the wrapper, which adds them to the
                // attributes it reports.
                propColl.Add(new CustomParametersPropertyDescriptor(pDesc, attributes));
            }
            return new PropertyDescriptorCollection(propColl.ToArray());
        }

    }

    class CustomParametersPropertyDescriptor : System.ComponentModel.PropertyDescriptor
    {

        System.ComponentModel.PropertyDescriptor pd;

        public CustomParametersPropertyDescriptor(MemberDescriptor descr)
            : base(descr)
        { pd = (PropertyDescriptor)descr; }

        public CustomParametersPropertyDescriptor(MemberDescriptor descr, Attribute[] attrs)
            : base(descr, attrs)
        { pd = (PropertyDescriptor)descr; }

        /// <summary>
        /// Each value method casts the component to Parameters and passes its Parameter, the object
        /// the wrapped descriptor was built for; a component of another type throws on the cast.
        /// </summary>
        public override bool CanResetValue(object component)
        { return pd.CanResetValue(((Parameters)component).Parameter); }

        /// <summary>
        /// Reports Parameters rather than the wrapped owner type, so consumers treat these as
        /// properties of the Parameters object they were given.
        /// </summary>
        public override Type ComponentType
        { get { return typeof(Parameters); } }

        public override object GetValue(object component)
        { return pd.GetValue(((Parameters)component).Parameter); }

        public override bool IsReadOnly
        { get { return pd.IsReadOnly; } }

        public override Type PropertyType
        { get { return pd.PropertyType; } }

        public override void ResetValue(object component)
        { pd.ResetValue(((Parameters)component).Parameter); }

        public override void SetValue(object component, object value)
        { pd.SetValue(((Parameters)component).Parameter, value); }

        public override bool ShouldSerializeValue(object component)
        { return pd.ShouldSerializeValue(((Parameters)component).Parameter); }

        public override TypeConverter Converter
        { get { return pd.Converter; } }

        public override bool IsLocalizable
        { get { return pd.IsLocalizable; } }

        public override bool SupportsChangeEvents
        { get { return pd.SupportsChangeEvents; } }

        public override void AddValueChanged(object component, EventHandler handler)
        { pd.AddValueChanged(component, handler); }

        /// <summary>
        /// Equality and hash code both come from the wrapped descriptor, so the two stay consistent
        /// with each other.
        /// </summary>
        public override bool Equals(object obj)
        { return pd.Equals(obj); }

        public override PropertyDescriptorCollection GetChildProperties(object instance, Attribute[] filter)
        { return pd.GetChildProperties(instance, filter); }

        public override object GetEditor(Type editorBaseType)
        { return pd.GetEditor(editorBaseType); }

        public override int GetHashCode()
        { return pd.GetHashCode(); }

        public override void RemoveValueChanged(object component, EventHandler handler)
        { pd.RemoveValueChanged(component, handler); }

    }
}
