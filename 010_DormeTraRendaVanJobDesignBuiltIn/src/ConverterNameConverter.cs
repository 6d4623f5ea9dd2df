/*
 * Turns a stored converter key into the text shown in the designer. In developer mode the raw key
 * is shown; otherwise its display name comes from the full converter map. An empty or missing key
 * shows as blank or "Not set".
 */
using System;
using System.Windows.Data;
using DormeTra.RendaVan.JobDesign.BuiltIn.CSDK;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    class ConverterNameConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null && value is string && !string.IsNullOrEmpty((string)value))
            {
                if (Personalization.DeveloperMode)
                    return value;
                else
                    return CSDK.Properties.ConverterMapAll[(string)value];
            }
            else
                return Personalization.DeveloperMode ? "" : "Not set";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
