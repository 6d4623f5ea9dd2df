/*
 * Edits lists with the same behaviour as CollectionPropertyValueEditor, including IsReadOnly and
 * IsUnique, but uses the ErrorListEditorTemplate inline template.
 */
namespace DormeTra.RendaVan.JobDesign
{
    using System.ComponentModel.Design;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using System.Windows;
    using System.Activities.Presentation.PropertyEditing;
    using System.Activities.Presentation.Converters;
    using System.Activities.Presentation.Hosting;
    using System.Activities.Presentation.Model;
    using System.Activities.Presentation;

    public class ErrorListCollectionPropertyValueEditor : CollectionPropertyValueEditor
    {
        public ErrorListCollectionPropertyValueEditor()
        {
            // Runs after the base constructor, so this template replaces CollectionEditorTemplate.
            this.InlineEditorTemplate = propertyeditorresources["ErrorListEditorTemplate"] as DataTemplate;
        }
    }
}
