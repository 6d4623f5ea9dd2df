/*
 * Keeps two static lookup tables between job item class IDs and job item type names, built from
 * the distinct types in Job.JobItems, and uses them to convert values both ways for data binding.
 * Creating a converter rebuilds the tables only when the registry's item count differs from the
 * count seen at the last build. Convert maps class IDs to names, ConvertBack maps names to class
 * IDs, and GetValues lists the names. Keys are stored lowercased, so lookups ignore case, and
 * unknown strings pass through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    /// <summary>
    /// Converts OCR engine Class IDs to Class Names.
    /// </summary>
    internal class ClassIDConverter : IValueConverter
    {
        /// <summary>
        /// Item count of Job.JobItems at the last Initialize; because it starts at 0, an empty
        /// registry never triggers a build.
        /// </summary>
        internal static int CLSIDCount = 0;
        internal static Dictionary<string, string> CLSIDToClass = new Dictionary<string, string>();
        internal static Dictionary<string, string> ClassToCLSID = new Dictionary<string, string>();
        /// <summary>
        /// Constructor.
        /// </summary>
        public ClassIDConverter()
        {
            // Staleness is judged only by count, so a registry whose count is unchanged keeps the
            // existing tables.
            if (Job.JobItems.Count != CLSIDCount)
            {
                Initialize();
            }
        }
        /// <summary>
        /// Initializes the CLSIDToClass and ClassToCLSID static members.
        /// </summary>
        internal void Initialize()
        {
            CLSIDToClass = new Dictionary<string, string>();
            ClassToCLSID = new Dictionary<string, string>();

            foreach (var type in new HashSet<Type>(Job.JobItems.Values))
            {
                // Each type needs a public parameterless constructor, and any type whose instance
                // is not a JobItem is skipped.
                var ji = Activator.CreateInstance(type) as JobItem;
                if (ji != null)
                {
                    // If two types share a class ID or a lowercased name, the type enumerated
                    // later overwrites the earlier entry.
                    CLSIDToClass[ji.Clsid.ToLower()] = type.Name;
                    ClassToCLSID[type.Name.ToLower()] = ji.Clsid;
                }
            }

            //sort by name
            CLSIDToClass = CLSIDToClass.OrderBy(x => x.Value).ToDictionary(x => x.Key, x => x.Value);
            CLSIDCount = Job.JobItems.Count;
        }
        /// <summary>
        /// Returns collection of the class names.
        /// </summary>
        /// <returns></returns>
        public Array GetValues()
        {
            var values = new string[CLSIDToClass.Count];
            CLSIDToClass.Values.CopyTo(values, 0);
            return values;
        }
        /// <summary>
        /// Converts a GUID from CLSIDToClass into a string.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        internal static string Convert(object value)
        {
            // Null and non-string values both yield "", unlike the binding Convert, which returns
            // a non-string unchanged; this version also does not trim.
            var str = value == null ? "" : value as string;
            if (str == null)
                return "";
            string convertedStr = str;
            str = str.ToLower();
            string CLSIDto = null;
            if (CLSIDToClass.TryGetValue(str, out CLSIDto))
                convertedStr = CLSIDto;
            return convertedStr;
        }
        #region IValueConverter Members

        /// <summary>
        /// IValueConverter Convert method.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var str = value == null ? "" : value as string;
            if (str == null)
                return value;
            string convertedStr = str;
            str = str.ToLower().Trim();
            string CLSIDto = null;
            if (CLSIDToClass.TryGetValue(str, out CLSIDto))
                convertedStr = CLSIDto;
            return convertedStr;
        }
        /// <summary>
        /// IValueConverter ConvertBack method.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var str = value == null ? "" : value as string;
            if (str == null)
                return value;
            string convertedStr = str;
            // Example: " TextOnPage " becomes "textonpage"; if a type of that name was registered,
            // its class ID comes back in its stored casing, otherwise the untrimmed input is
            // returned.
            str = str.ToLower().Trim();
            string CLSIDto = null;
            if (ClassToCLSID.TryGetValue(str, out CLSIDto))
                convertedStr = CLSIDto;
            return convertedStr;
        }
        #endregion IValueConverter Members
    }
}
