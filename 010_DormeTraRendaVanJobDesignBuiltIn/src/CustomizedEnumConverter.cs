/*
 * Enum converter that shows values of T by their DescriptionAttribute texts and reads those texts
 * back. Combined flags are split at commas, each part is mapped on its own, and the parts are
 * joined again with ", ". A part with no matching field or description stays as it is, so plain
 * names still convert.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
	/// <summary>
	/// Enum converter that shows each value by its Description (flags joined by ", ") and reads
	/// descriptions or names back.
	/// </summary>
	public class CustomizedEnumConverter<T> : EnumConverter
	{
		public CustomizedEnumConverter()
			: base(typeof(T))
		{
		}

		static string Description(string name)
		{
			// Parts arrive with the space left after a comma, hence the trim. A name with no field
			// or no DescriptionAttribute is returned unchanged.
			FieldInfo field = typeof(T).GetField(name.Trim(), BindingFlags.Public | BindingFlags.Static);
			DescriptionAttribute description = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
			return description == null ? name.Trim() : description.Description;
		}

		static string Name(string text)
		{
			text = text.Trim();
			// Compares the description of every public static field with the text. Text that
			// matches none is passed on unchanged, for EnumConverter to parse as a name.
			FieldInfo field = typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(f => Description(f.Name) == text);
			return field == null ? text : field.Name;
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			// Only values of exactly type T are rewritten. Example: base text "A, B" splits into
			// "A" and " B", and each is replaced by its description.
			if (destinationType == typeof(string) && value != null && value.GetType() == typeof(T))
				return string.Join(", ", ((string)base.ConvertTo(context, culture, value, destinationType)).Split(',').Select(Description));
			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string text = value as string;
			if (text != null)
				return base.ConvertFrom(context, culture, string.Join(", ", text.Split(',').Select(Name)));
			return base.ConvertFrom(context, culture, value);
		}
	}
}
