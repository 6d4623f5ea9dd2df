/*
 * Value editor whose inline UI is the ConverterNameEditorTemplate data template from a
 * PropertyEditorResources dictionary; if that key is missing or is not a DataTemplate,
 * InlineEditorTemplate is null.
 */
using System.Windows;
using System.Windows.Controls;
using System.Activities.Presentation.Model;
using System.Activities.Presentation.PropertyEditing;
using System.Activities.Presentation.View;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    class ConverterNamePropertyValueEditor : PropertyValueEditor
    {
        PropertyEditorResources propertyeditorresources = new PropertyEditorResources();

        public ConverterNamePropertyValueEditor()
        {
            this.InlineEditorTemplate = this.propertyeditorresources["ConverterNameEditorTemplate"] as DataTemplate;
        }
    }
}
