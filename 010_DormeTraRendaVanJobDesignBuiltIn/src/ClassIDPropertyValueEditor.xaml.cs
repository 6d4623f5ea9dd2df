using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Activities.Presentation.PropertyEditing;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    internal class ClassIDPropertyValueEditor : PropertyValueEditor
    {
        PropertyEditorResources propertyeditorresources = new PropertyEditorResources();
        /// <summary>
        /// This property value editor doesn't have a dialog box so we set the
        /// InlineEditorTemplate property in the constructor.
        /// </summary>
        public ClassIDPropertyValueEditor()
        {
            // If the resources hold no template under this key, the cast leaves
            // InlineEditorTemplate null instead of throwing.
            InlineEditorTemplate = propertyeditorresources["ClassIDEditorTemplate"] as DataTemplate;
        }
    }
}
