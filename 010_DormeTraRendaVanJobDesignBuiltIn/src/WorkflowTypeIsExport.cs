/*
 * One-way binding converter that reports whether a WORKFLOWTYPE value has the CWFF_EXPORTDOC flag
 * set, converted to the target type. A value that is not a WORKFLOWTYPE, including null, yields
 * null, and so does a failed conversion. ConvertBack throws NotImplementedException.
 */
using System.Globalization;
using System.Windows.Data;
using System;
namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    class WorkflowTypeIsExport : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool isexport = false;
            if (value is WORKFLOWTYPE)
            {
                // Other flags set alongside it do not change the result.
                isexport = (((WORKFLOWTYPE)value & WORKFLOWTYPE.CWFF_EXPORTDOC) == WORKFLOWTYPE.CWFF_EXPORTDOC);
            }
            else
            {
                return null;
            }
            try
            {
                return System.Convert.ChangeType(isexport, targetType);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
