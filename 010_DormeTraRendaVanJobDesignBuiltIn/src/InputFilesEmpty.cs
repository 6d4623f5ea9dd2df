/*
 * Turns a bound collection of model items into a flag that says whether it holds no usable input
 * file, converted to the binding's target type. A null value counts as empty. A collection counts
 * as non-empty only if its current value is a List of FilePages with at least one entry whose Name
 * is set. Any other value yields null.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Activities.Presentation.Model;
using System.Windows.Data;
using System;
namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    class InputFilesEmpty : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
            ModelItemCollection modelItems = value as ModelItemCollection;
            bool empty = false;
			if (value == null || modelItems != null)
			{
                empty = value == null || (modelItems.Count == 0);
				if (!empty)
				{
					empty = true;
					var list = modelItems.GetCurrentValue() as List<FilePages>;
					if (list != null)
					{
						foreach (FilePages l in list)
						{                            
							if (l!=null && !String.IsNullOrEmpty(l.Name))
							{
								empty = false;
								break;
							}
						}
					}
				}
			}
			else
			{
				return null;
			}

			try
			{
				// Returns null when the flag cannot be converted to targetType.
				return System.Convert.ChangeType(empty, targetType);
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
