using System;
using System.CodeDom.Compiler;
using System.Linq;
using Obnevio.ComponentModel;

namespace Obnevio.BatchProcessor.ComponentModel
{
    /// <summary>
    /// Describes a component responsible for creating field templates and validation fields
    /// </summary>
    [System.CLSCompliant(false)]
    public interface IFieldFactory
    {
        /// <summary>
        /// Creates an empty instance of a field belonging to a particular field type
        /// </summary>
        /// <param name="fieldType">The type of field to derive template from</param>
        [System.CLSCompliant(false)]
        FieldProperties CreateTemplateField(FieldType fieldType);

        /// <summary>
        /// Verifies that the structure of this field is valid, regardless if it's required, as long as the entered text possibly matches masked layout 
        /// </summary>
        /// <param name="field">The field masked settings to check</param>
        /// <param name="value">The masked value to check</param>
        bool ValidateMaskedField(FieldProperties field, string value);
    }
}
