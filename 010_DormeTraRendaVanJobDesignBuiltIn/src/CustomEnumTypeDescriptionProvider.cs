/*
 * Gives an enum type a class name of its own and a converter that writes each value as its summary
 * text and reads that text back. The descriptor and the converter both read the name and the
 * summaries dictionary from the provider that created them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
	/// <summary>
	/// Describes an engine enum under a readable name, its values by their documented summaries
	/// (values without one keep their names).
	/// </summary>
	public class CustomEnumTypeDescriptionProvider : TypeDescriptionProvider
	{
		readonly Type enumtype;
		readonly string name;
		readonly Dictionary<object, string> summaries;

		/// <summary>
		/// The enum's provider at construction time becomes the parent, so anything not overridden
		/// here is still described by it.
		/// </summary>
		public CustomEnumTypeDescriptionProvider(Type enumType, string name, Dictionary<object, string> summaries)
			: base(TypeDescriptor.GetProvider(enumType))
		{
			enumtype = enumType;
			this.name = name;
			this.summaries = summaries;
		}

		public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
		{
			return new Descriptor(base.GetTypeDescriptor(objectType, instance), this);
		}

		class Descriptor : CustomTypeDescriptor
		{
			readonly CustomEnumTypeDescriptionProvider provider;

			public Descriptor(ICustomTypeDescriptor parent, CustomEnumTypeDescriptionProvider provider)
				: base(parent)
			{
				this.provider = provider;
			}

			public override string GetClassName() { return provider.name; }
			/// <summary>
			/// A new converter on each request, sharing the provider's summaries dictionary.
			/// </summary>
			public override TypeConverter GetConverter() { return new Converter(provider); }
		}

		class Converter : EnumConverter
		{
			readonly CustomEnumTypeDescriptionProvider provider;

			public Converter(CustomEnumTypeDescriptionProvider provider)
				: base(provider.enumtype)
			{
				this.provider = provider;
			}

			public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
			{
				string summary;
				// Keys are boxed enum values, so only a value of the enum type finds its summary;
				// a value with no summary falls back to EnumConverter, which writes its name.
				if (destinationType == typeof(string) && value != null && provider.summaries.TryGetValue(value, out summary))
					return summary;
				return base.ConvertTo(context, culture, value, destinationType);
			}

			public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
			{
				// A linear search of the summaries; text that matches none, such as a plain value
				// name, goes to EnumConverter, which parses names.
				foreach (KeyValuePair<object, string> pair in provider.summaries)
					if (pair.Value == value as string)
						return pair.Key;
				return base.ConvertFrom(context, culture, value);
			}
		}
	}
}
