/*
 * Turns a FieldType value into the label shown to users, reading each label from the project's
 * string resources rather than from the enum member names.
 */
using Obnevio.ComponentModel;
using Obnevio.BatchProcessor.Properties;

namespace Obnevio.BatchProcessor.ComponentModel.Design
{
    /// <summary>
    /// Internal class that provides converter redirects
    /// </summary>
    public static class FieldTypeConverter
    {
        /// <summary>
        /// Converts a field type to a displayable string
        /// </summary>
        /// <param name="type">internal Obnevio.ComponentModel.FieldType representing the type to convert (CLSCompliant false)</param>
        [System.CLSCompliant(false)]
        public static string FieldTypeToString(FieldType type)
        {
            // Each named case maps one-to-one to the resource entry with the same suffix, so a new
            // FieldType member needs both a case and a resource entry, or it falls through to the
            // default.
            switch (type)
            {
                case FieldType.String:
                    return Resources.FieldType_String;
                case FieldType.Date:
                    return Resources.FieldType_Date;
                case FieldType.Time:
                    return Resources.FieldType_Time;
                case FieldType.DateTime:
                    return Resources.FieldType_DateTime;
                case FieldType.List:
                    return Resources.FieldType_List;
                case FieldType.Numeric:
                    return Resources.FieldType_Numeric;
                case FieldType.Data:
                    return Resources.FieldType_Data;
                case FieldType.Integer:
                    return Resources.FieldType_Integer;
                case FieldType.LongInteger:
                    return Resources.FieldType_LongInteger;
                // Any value not listed above, including an integer cast to FieldType that names no
                // member, gets the String label instead of throwing.
                default:
                    return Resources.FieldType_String;
            }
        }
    }
}
