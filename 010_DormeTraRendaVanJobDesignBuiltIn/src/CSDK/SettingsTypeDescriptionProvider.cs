/*
 * Lets a Settings instance show, through TypeDescriptor, the properties of the object in its
 * Setting property in place of its own. The provider hands out SettingsCustomTypeDescriptor only
 * when the instance's exact type is Settings. That descriptor lists Setting's properties and wraps
 * each one in CustomSettingsPropertyDescriptor. Value reads, writes, resets and serialization
 * checks made against the Settings component are then redirected to its Setting object. Editors,
 * converters, child properties and change handlers go to the wrapped descriptor unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DormeTra.RendaVan.JobDesign;
using DormeTra.RendaVan.JobDesign.BuiltIn;
using System.ComponentModel;
using System.Reflection;

namespace DormeTra.RendaVan.JobDesign.BuiltIn.CSDK
{
    class SettingsTypeDescriptionProvider : TypeDescriptionProvider
    {
        /// <summary>
        /// Static, so it is read once, on first use of this class; passing it to base makes the
        /// standard descriptor in GetTypeDescriptor come from this provider.
        /// </summary>
        private static TypeDescriptionProvider defaulttypeprovider = TypeDescriptor.GetProvider(typeof(Settings));
        public SettingsTypeDescriptionProvider() : base(defaulttypeprovider)
        {
        }

        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            ICustomTypeDescriptor standardTypeDescriptor =
                   base.GetTypeDescriptor(objectType, instance);
            // Exact type match: a subclass of Settings, or a type-only query with a null instance,
            // gets the standard descriptor, since the custom one needs an instance to reach
            // Setting.
            if (instance != null &&
                instance.GetType() == typeof(Settings))
            {
                ICustomTypeDescriptor myCustomTypeDescriptor =
                    new SettingsCustomTypeDescriptor(standardTypeDescriptor, instance);
                return myCustomTypeDescriptor;
            }
            return standardTypeDescriptor;
        }
    }

    class SettingsCustomTypeDescriptor : CustomTypeDescriptor
    {
        Settings settings;
        public SettingsCustomTypeDescriptor(ICustomTypeDescriptor parent, object instance)
            : base(parent)
        {
            // Cast at construction, so an instance of another type fails here rather than later
            // when properties are requested.
            settings = (Settings)instance;
        }

        /// <summary>
        /// Describes Setting, not Settings: each property found on the Setting object is wrapped so
        /// it can be read and written with the Settings instance as component, and Settings' own
        /// properties are not listed.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties()
        {
            PropertyDescriptorCollection pc = TypeDescriptor.GetProperties(settings.Setting);
            List<PropertyDescriptor> setting = new List<PropertyDescriptor>();
            foreach (PropertyDescriptor item in pc)
            {
                setting.Add(new CustomSettingsPropertyDescriptor(item));
            }//for

            return new PropertyDescriptorCollection(setting.ToArray());
        }
        /// <summary>
        /// Same as the parameterless overload, but the attribute filter both selects Setting's
        /// properties and is merged into each wrapper's attributes through the base constructor.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            PropertyDescriptorCollection pc = TypeDescriptor.GetProperties(settings.Setting, attributes);
            List<PropertyDescriptor> setting = new List<PropertyDescriptor>();
            foreach (PropertyDescriptor item in pc)
            {
                setting.Add(new CustomSettingsPropertyDescriptor(item, attributes));
            }//for
            return new PropertyDescriptorCollection(setting.ToArray());
        }
    }

    /// <summary>
    /// Methods taking a component cast it to Settings and forward its Setting object to the wrapped
    /// descriptor, so passing a component of any other type throws an InvalidCastException.
    /// </summary>
    class CustomSettingsPropertyDescriptor : PropertyDescriptor
    {
        private PropertyDescriptor pd;

        public CustomSettingsPropertyDescriptor(MemberDescriptor descr) : base(descr)
        {
            // The cast needs descr to be a PropertyDescriptor; the callers in this file pass items
            // taken from a PropertyDescriptorCollection.
            pd = (PropertyDescriptor)descr;
        }

        public CustomSettingsPropertyDescriptor(MemberDescriptor descr, Attribute[] attrs) :
            base(descr, attrs)
        {
            pd = (PropertyDescriptor)descr;
        }

        public override bool CanResetValue(object component)
        {
            return pd.CanResetValue(((Settings)component).Setting);
        }

        public override Type ComponentType
        {
            get { return typeof(Settings); }
        }

        public override object GetValue(object component)
        {
            return pd.GetValue(((Settings)component).Setting);
        }

        public override bool IsReadOnly
        {
            get { return pd.IsReadOnly; }
        }

        public override Type PropertyType
        {
            get { return pd.PropertyType; }
        }

        public override void ResetValue(object component)
        {
            pd.ResetValue(((Settings)component).Setting);
        }

        public override void SetValue(object component, object value)
        {
            pd.SetValue(((Settings)component).Setting, value);
        }

        public override bool ShouldSerializeValue(object component)
        {
            return pd.ShouldSerializeValue(((Settings)component).Setting);
        }

        public override TypeConverter Converter
        {
            get { return pd.Converter; }
        }

        public override bool IsLocalizable
        {
            get { return pd.IsLocalizable; }
        }

        public override bool SupportsChangeEvents
        {
            get { return pd.SupportsChangeEvents; }
        }

        /// <summary>
        /// Unlike GetValue and SetValue, the component is passed through as given, so the handler
        /// is registered against the Settings instance itself rather than its Setting.
        /// </summary>
        public override void AddValueChanged(object component, EventHandler handler)
        {
            pd.AddValueChanged(component, handler);
        }

        public override bool Equals(object obj)
        {
            return pd.Equals(obj);
        }

        public override PropertyDescriptorCollection GetChildProperties(object instance, Attribute[] filter)
        {
            return pd.GetChildProperties(instance, filter);
        }

        public override object GetEditor(Type editorBaseType)
        {
            return pd.GetEditor(editorBaseType);
        }

        public override int GetHashCode()
        {
            return pd.GetHashCode();
        }

        public override void RemoveValueChanged(object component, EventHandler handler)
        {
            pd.RemoveValueChanged(component, handler);
        }
    }
}
