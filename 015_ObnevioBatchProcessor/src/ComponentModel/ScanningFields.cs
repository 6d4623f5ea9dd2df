using Obnevio.BatchProcessor.Scanning;

namespace Obnevio.BatchProcessor.ComponentModel
{
    /// <summary>
    /// Represents fields for a scanned document.
    /// </summary>
    public class ScanningFields
        : BPFields
    {
        /// <summary>
        /// Called when the <see cref="Template"/> property has changed. 
        /// </summary>
        /// <param name="oldTemplate">The old template.</param>
        protected override void OnTemplateChanged(TemplateProperties oldTemplate)
        {
            // The base handler runs first, so the template switch has been applied before values
            // are merged in.
            base.OnTemplateChanged(oldTemplate);

            // If the ScanSettings are tracking temporary field value changes, add them to the field store
            if (ScanSettings.Current.UseClonedEntry)
            {
                FieldValueStore beforeFields = ScanSettings.Current.FieldValues;
                foreach (string key in beforeFields.FieldNames)
                {
                    if (base.Template.ContainsField(key) && !FieldValueStore.ContainsField(key))
                    {
                        this.FieldValueStore[key] = beforeFields[key];
                    }
                }
            }
        }
    }
}
