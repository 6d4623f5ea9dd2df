/*
 * Type description provider whose descriptors return every property wrapped in
 * CustomClassPropertyDescriptor, so the shown names follow developer mode. It chains to the
 * default provider of object, which describes by reflection. Only the two GetProperties overloads
 * are changed.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
	/// <summary>
	/// Describes the generated converter setting classes: their properties through
	/// CustomClassPropertyDescriptor, so developer mode shows the developer names.
	/// </summary>
	public class CustomizedClassTypeDescriptonProvider<T> : TypeDescriptionProvider
	{
		public CustomizedClassTypeDescriptonProvider()
			: base(TypeDescriptor.GetProvider(typeof(object)))
		{
		}

		public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
		{
			return new Descriptor(base.GetTypeDescriptor(objectType, instance));
		}

		class Descriptor : CustomTypeDescriptor
		{
			public Descriptor(ICustomTypeDescriptor parent)
				: base(parent)
			{
			}

			public override PropertyDescriptorCollection GetProperties()
			{
				return Wrap(base.GetProperties());
			}

			/// <summary>
			/// The attribute-filtered overload wraps only the properties the filter leaves.
			/// </summary>
			public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
			{
				return Wrap(base.GetProperties(attributes));
			}

			static PropertyDescriptorCollection Wrap(PropertyDescriptorCollection properties)
			{
				// Every property is wrapped and the order is kept, so the grid shows the same set
				// of properties it would show unwrapped.
				return new PropertyDescriptorCollection(properties.Cast<PropertyDescriptor>().Select(p => (PropertyDescriptor)new CustomClassPropertyDescriptor(p)).ToArray());
			}
		}
	}
}
