/*
 * A workflow designer property value editor whose inline editor is a data template fetched by key
 * from the shared editor resources.
 */
using System.Activities.Presentation.PropertyEditing;

namespace DormeTra.RendaVan.JobDesign
{
    public class ExecutionErrorPropertyValueEditor : PropertyValueEditor
    {
        PropertyEditorResources propertyeditorresources = new PropertyEditorResources();
        public ExecutionErrorPropertyValueEditor()
            : base()
        {
            // The as cast leaves the template null if the key is absent or the resource is not a
            // DataTemplate.
            InlineEditorTemplate = propertyeditorresources["ErrorEditorTemplate"] as System.Windows.DataTemplate;
        }
    }
}
