using System;
using System.Collections.Generic;

namespace Obnevio.BatchProcessor.ComponentModel.Design
{
    /// <summary>
    /// Describes an implementation responsible for validating metadata
    /// </summary>
    [System.CLSCompliant(false)]
    public interface IFieldValidator
    {
        /// <summary>
        /// Validates a field value
        /// </summary>
        /// <param name="field">The field value to validate</param>
        /// <param name="value">Any configurations to validate against. Null elements skip validating
        /// respected templates. Therefore, the array must be the same length as the ValueSize
        /// property. Null array checks every values.
        /// </param>
        /// <param name="errors">Any returned field errors</param>
        /// <param name="listValues">Represents all of the value for each list value parent.
        /// KeyValuePair(int,IList) maps the field ID to the list values
        /// </param>
        /// <returns>True if the field was successfully validated</returns>
        [System.CLSCompliant(false)]
        bool ValidateField(FieldProperties field, object[] value, List<Obnevio.ComponentModel.FieldValidationError> errors, Dictionary<int, IReadOnlyList<string>> listValues = null);
    }
}
