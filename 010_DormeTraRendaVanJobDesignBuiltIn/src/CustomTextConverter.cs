using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Data;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
	/// <summary>
	/// Shows a choice of the property inspector by its type converter's text (an enum by its
	/// description).
	/// </summary>
	internal class CustomTextConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value == null ? "" : TypeDescriptor.GetConverter(value).ConvertToString(null, culture, value);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
