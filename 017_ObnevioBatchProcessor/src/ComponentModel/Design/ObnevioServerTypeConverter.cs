using System.Collections.Generic;
using System.ComponentModel;
using Obnevio.BatchProcessor.ComponentModel.LFSO92;

namespace Obnevio.BatchProcessor.ComponentModel.Design
{
    /// <summary>
    /// Provides the list of known servers
    /// </summary>
    public class ObnevioServerTypeConverter : TypeConverter
    {
        /// <summary>
        /// Gets the standard values collection
        /// </summary>
        /// <param name="context">Not used</param>
        /// <returns>List of known servers</returns>
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // The drop-down values come from the static Lfso92Connection.Servers list.
            return new TypeConverter.StandardValuesCollection(Lfso92Connection.Servers);
        }


        /// <summary>
        /// Returns that the list of servers is supported
        /// </summary>
        /// <param name="context">Not Supported</param>
        /// <returns>true</returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Allows any value for the server field
        /// </summary>
        /// <returns>false to indicate that any value can be entered</returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // The list is not exclusive, so a server name that is not in the list can still be
            // typed in.
            return false;
        }
    }
}
