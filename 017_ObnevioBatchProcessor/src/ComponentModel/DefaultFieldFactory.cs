/*
 * Default IFieldFactory: CreateTemplateField returns a new, empty FieldProperties regardless of
 * fieldType, and ValidateMaskedField accepts every value; both are virtual so subclasses can
 * replace them.
 */
using Obnevio.ComponentModel;
using System;

namespace Obnevio.BatchProcessor.ComponentModel
{
    public class DefaultFieldFactory : IFieldFactory
    {
        [CLSCompliant(false)]
        public virtual FieldProperties CreateTemplateField(FieldType fieldType)
        {
            FieldProperties item = new FieldProperties();
            return item;
        }

        public virtual Boolean ValidateMaskedField(FieldProperties field, String value)
        {
            return true;
        }
    }
}
