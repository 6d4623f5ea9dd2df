using LFSO120Lib;

namespace Obnevio.BatchProcessor.ComponentModel.LFSO92
{
    /// <summary>
    /// Writes the values of a field that belongs to a multi-value group. The client library knows
    /// no field groups, so every field is an ordinary one and the caller sets it itself.
    /// </summary>
    internal static class MVFieldGroupHelper
    {
        /// <summary>
        /// Returns true when it has written the values; false leaves the field to the caller.
        /// </summary>
        public static bool SetExpandedFieldValues(string fieldName, object[] values, ILFFieldData fieldData)
        {
            return false;
        }
    }
}
