using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace DormeTra.RendaVan.JobDesign.BuiltIn.CSDK
{
    /// <summary>
    /// Provides type information about the Properties class by acting as a proxy for an existing TypeDescriptionProvider.
    /// </summary>
    class PropertiesTypeDescriptionProvider : TypeDescriptionProvider
    {
        #region Private Members

        /// <summary>
        /// Read once, when this class is first used, which happens before any instance can be
        /// registered. The base chain therefore ends at the provider that was in place earlier, not
        /// at this one.
        /// </summary>
        private static TypeDescriptionProvider defaulttypeprovider = TypeDescriptor.GetProvider(typeof(Properties));

        #endregion

        #region Construction

        /// <summary>
        /// Initializes an instance of the PropertiesTypeDescriptionProvider type.
        /// </summary>
        public PropertiesTypeDescriptionProvider()
            : base(defaulttypeprovider)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns a custom type descriptor for the given type and object.
        /// </summary>
        /// <param name="objectType">The type of object for which to retrieve the type descriptor. This argument must be a reference to an instance of Properties or one of the types it inherits from.</param>
        /// <param name="instance">An instance of the type. Can be null if no instance was passed to the TypeDescriptor.</param>
        /// <returns>A TypeDescriptor that supplies information about the Properties type.</returns>
        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            ICustomTypeDescriptor typeDescriptor;

            typeDescriptor = base.GetTypeDescriptor(objectType, instance);

            // Only an exact Properties instance gets the wrapper. A null instance (a type-level
            // query) or a derived type gets the default descriptor unchanged.
            if ((instance != null) &&
                (instance.GetType() == typeof(Properties)))
            {
                // The default descriptor is kept as the parent, so everything except property
                // lists (attributes, converter, events) still comes from it.
                ICustomTypeDescriptor wrapper = new PropertiesCustomTypeDescriptor(typeDescriptor, instance);
                return wrapper;
            }

            return typeDescriptor;
        }

        #endregion
    }


    /// <summary>
    /// Provides type information about converters properties for the Properties class.
    /// </summary>
    class PropertiesCustomTypeDescriptor : CustomTypeDescriptor
    {
        #region Private Members

        private Properties convertersproperties;

        #endregion


        #region Construction

        /// <summary>
        /// Initializes an instance of the PropertiesCustomTypeDescriptor type.
        /// </summary>
        /// <param name="parent">The parent object used by the base CustomTypeDescriptor for returning type information about unrelated properties.</param>
        /// <param name="instance">The Properties object for which to retrieve type information.</param>
        public PropertiesCustomTypeDescriptor(ICustomTypeDescriptor parent, object instance)
            : base(parent)
        {
            convertersproperties = (Properties)instance;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the properties for a given object.
        /// </summary>
        /// <returns>A PropertyDescriptorCollection indicating the properties for the type this type description provider describes.</returns>
        public override PropertyDescriptorCollection GetProperties()
        {
            PropertyDescriptorCollection result;
            List<PropertyDescriptor> properties;

            // The list is built from the Converters object, not from Properties. The grid shows
            // only the converter options' members, and the members declared on Properties itself
            // are hidden.
            result = TypeDescriptor.GetProperties(convertersproperties.Converters);

            properties = new List<PropertyDescriptor>();

            foreach (PropertyDescriptor property in result)
            {
                // Each inner descriptor is wrapped so the grid can hand it the Properties object.
                // The wrapper then redirects the call to Converters.
                properties.Add(new CustomPropertiesPropertyDescriptor(property));
            }

            // A new collection is built on every call. Converters is read each time, so a replaced
            // Converters object shows up on the next query.
            return new PropertyDescriptorCollection(properties.ToArray());
        }

        /// <summary>
        /// Returns a collection of property descriptors for the object represented by this type descriptor.
        /// </summary>
        /// <param name="attributes">An array of attributes to use as a filter. This can be null.</param>
        /// <returns>A PropertyDescriptorCollection indicating the properties for the object this type descriptor describes.</returns>
        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            PropertyDescriptorCollection result;
            List<PropertyDescriptor> properties;

            // The same filter is applied to the inner object, so only Converters members that
            // match it are returned.
            result = TypeDescriptor.GetProperties(convertersproperties.Converters, attributes);

            properties = new List<PropertyDescriptor>();

            foreach (PropertyDescriptor property in result)
            {
                // The filter attributes are also merged into each wrapper's own attribute set. A
                // later attribute check on the wrapper then agrees with the filter used here.
                properties.Add(new CustomPropertiesPropertyDescriptor(property, attributes));
            }

            return new PropertyDescriptorCollection(properties.ToArray());
        }

        #endregion
    }


    /// <summary>
    /// Represents a property for the Properties type that takes the object on which it exists as a parameter when modifying its value.
    /// </summary>
    class CustomPropertiesPropertyDescriptor : PropertyDescriptor
    {
        #region Private Members

        /// <summary>
        /// This is the inner descriptor, bound to the Converters object's type. Every value
        /// operation is delegated to it with Converters as the target.
        /// </summary>
        PropertyDescriptor pd;

        #endregion

        #region Construction

        /// <summary>
        /// Initializes an instance of the CustomPropertiesPropertyDescriptor type.
        /// </summary>
        /// <param name="descr">A MemberDescriptor to be used as the basis of the new CustomPropertiesPropertyDescriptor.</param>
        public CustomPropertiesPropertyDescriptor(MemberDescriptor descr)
            : base(descr)
        {
            // The base constructor copies the name, display name and attributes from descr. The
            // grid therefore labels the property exactly as on the inner object.
            this.pd = (PropertyDescriptor)descr;
        }

        /// <summary>
        /// Initializes an instance of the CustomPropertiesPropertyDescriptor type.
        /// </summary>
        /// <param name="descr">A MemberDescriptor to be used as the basis of the new CustomPropertiesPropertyDescriptor.</param>
        /// <param name="attrs">An array of attributes to initialize this instance with.</param>
        public CustomPropertiesPropertyDescriptor(MemberDescriptor descr, Attribute[] attrs)
            : base(descr, attrs)
        {
            // The base constructor merges attrs with descr's attributes. pd still holds the
            // unmerged inner descriptor, which is used for all value access.
            this.pd = (PropertyDescriptor)descr;
        }

        #endregion

        #region Methods

        /// <summary>
        /// When overridden in a derived class, returns whether resetting an object changes its value.
        /// </summary>
        /// <param name="component">The component to test for reset capability.</param>
        /// <returns>Returns true if resetting this property component changes its value.</returns>
        public override bool CanResetValue(object component)
        {
            Properties converters;

            // The component must be a Properties instance; anything else throws
            // InvalidCastException here.
            converters = (Properties)component;

            // The reset check runs against the Converters object, so a default value or Reset
            // method defined there decides the answer.
            return pd.CanResetValue(converters.Converters);
        }


        /// <summary>
        /// When overridden in a derived class, gets the type of the component this property is bound to.
        /// </summary>
        /// <returns>The Type representing the component this property is bound to.</returns>
        public override Type ComponentType
        {
            // This reports Properties rather than the inner type, so the grid treats this
            // descriptor as a member of the Properties object it is showing.
            get { return typeof(Properties); }
        }

        /// <summary>
        /// When overridden in a derived class, gets the current value of the property component.
        /// </summary>
        /// <param name="component">The Properties instance whose property is to be retrieved.</param>
        /// <returns>The value of the property on the provided Properties instance.</returns>
        public override object GetValue(object component)
        {
            Properties converters;

            // Converters is fetched on every read rather than cached. Values always come from the
            // object currently assigned to Properties.
            converters = (Properties)component;

            // The displayed value is the one stored on Converters. Properties itself holds no copy
            // of it.
            return pd.GetValue(converters.Converters);
        }

        /// <summary>
        /// When overridden in a derived class, gets a value indicating whether this property is read-only.
        /// </summary>
        /// <returns>Returns true if the property is read-only; false otherwise.</returns>
        public override bool IsReadOnly
        {
            // Read-only state follows the inner property. A setter missing on Converters makes the
            // grid row read-only as well.
            get { return pd.IsReadOnly; }
        }

        /// <summary>
        /// When overridden in a derived class, gets the type of the property.
        /// </summary>
        /// <returns>A Type representing the type of the property.</returns>
        public override Type PropertyType
        {
            // The type comes from the inner property, so the grid picks editors and converters for
            // the converter option's own type.
            get { return pd.PropertyType; }
        }

        /// <summary>
        /// When overridden in a derived class, resets the value for this property of the component.
        /// </summary>
        /// <param name="component">The Properties instance whose property is to be reset.</param>
        public override void ResetValue(object component)
        {
            Properties converters;

            converters = (Properties)component;

            // The reset is applied to Converters, so the property returns to whatever default the
            // inner object defines.
            pd.ResetValue(converters.Converters);
        }

        /// <summary>
        /// When overridden in a derived class, sets the value of the component to a different value.
        /// </summary>
        /// <param name="component">The Properties instance whose property is to be set.</param>
        /// <param name="value">The new value.</param>
        public override void SetValue(object component, object value)
        {
            Properties converters;

            converters = (Properties)component;

            // The edit is written into the Converters object. Any change handling on Properties is
            // not invoked by this call.
            pd.SetValue(converters.Converters, value);
        }

        /// <summary>
        /// When overridden in a derived class, determines a value indicating whether the value of this property needs to be persisted.
        /// </summary>
        /// <param name="component">The Properties instance whose property is to be examined.</param>
        /// <returns>True if the property should be persisted; false otherwise.</returns>
        public override bool ShouldSerializeValue(object component)
        {
            Properties converters;

            converters = (Properties)component;

            // The save check runs against Converters, so whether a value counts as changed from
            // its default is decided by the inner object's rules.
            return pd.ShouldSerializeValue(converters.Converters);
        }

        /// <summary>
        /// When overridden in a derived class, gets a type converter for this property.
        /// </summary>
        /// <returns>A TypeConverter for this property.</returns>
        public override TypeConverter Converter
        {
            // The inner property's converter is returned, so text shown and typed in the grid is
            // parsed exactly as for the inner object.
            get { return pd.Converter; }
        }

        /// <summary>
        /// When overridden in a derived class, gets a value indicating whether this property is localizable.
        /// </summary>
        public override bool IsLocalizable
        {
            get { return pd.IsLocalizable; }
        }

        /// <summary>
        /// When overridden in a derived class, gets a value indicating whether this PropertyDescriptor supports change notifications.
        /// </summary>
        public override bool SupportsChangeEvents
        {
            get { return pd.SupportsChangeEvents; }
        }

        /// <summary>
        /// Sets the handler to invoke when the value of the property changes.
        /// </summary>
        /// <param name="component">The Properties instance whose property's value may change.</param>
        /// <param name="handler">An EventHandler delegate to invoke when the property value is changed.</param>
        public override void AddValueChanged(object component, EventHandler handler)
        {
            pd.AddValueChanged(component, handler);
        }

        /// <summary>
        /// Determines whether the provided object equals the current one.
        /// </summary>
        /// <param name="obj">An object to test.</param>
        /// <returns>True if the provided object equals the current one; false otherwise.</returns>
        public override bool Equals(object obj)
        {
            return pd.Equals(obj);
        }

        /// <summary>
        /// Gets a collection of property descriptors representing any child properties of this property.
        /// </summary>
        /// <param name="instance">The Properties instance whose property's child properties may be retrieved.</param>
        /// <param name="filter">An array of attributes to filter the returned collection by.</param>
        /// <returns>A PropertyDescriptorCollection representing the child properties of this property.</returns>
        public override PropertyDescriptorCollection GetChildProperties(object instance, Attribute[] filter)
        {
            return pd.GetChildProperties(instance, filter);
        }

        /// <summary>
        /// Gets an editor of the specified type for this property.
        /// </summary>
        /// <param name="editorBaseType">The base type of the editor for this property.</param>
        /// <returns>An instance of the specified type of the editor for this property.</returns>
        public override object GetEditor(Type editorBaseType)
        {
            // Editors also come from the inner property, so any editor attribute on the converter
            // option still applies in the grid.
            return pd.GetEditor(editorBaseType);
        }

        /// <summary>
        /// Gets the hash code for this property descriptor.
        /// </summary>
        /// <returns>The hash code for this property.</returns>
        public override int GetHashCode()
        {
            return pd.GetHashCode();
        }

        /// <summary>
        /// Removes the provided handler as the value changed event handler for this property.
        /// </summary>
        /// <param name="component">The Properties instance whose property to remove the handler from.</param>
        /// <param name="handler">The EventHandler to remove.</param>
        public override void RemoveValueChanged(object component, EventHandler handler)
        {
            pd.RemoveValueChanged(component, handler);
        }

        #endregion
    }
}
