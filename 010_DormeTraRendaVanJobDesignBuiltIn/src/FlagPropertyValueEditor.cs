/*
 * Builds in code an inline editor for a flags property of type T: a FlagPropertyEditor bound twice
 * to the PropertyValue's Value, once as text and once as the raw value.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Activities.Presentation.Model;
using System.Activities.Presentation.PropertyEditing;
using System.Activities.Presentation.View;
using System.Windows.Data;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    class FlagPropertyValueEditor<T> : PropertyValueEditor
    {
        PropertyEditorResources propertyeditorresources = new PropertyEditorResources();

        public FlagPropertyValueEditor()
        {
            this.InlineEditorTemplate = new DataTemplate();
            this.InlineEditorTemplate.VisualTree = new FrameworkElementFactory(typeof(FlagPropertyEditor));

            // The shown text goes through FlagStringConverter<T>. With an Explicit trigger, typed
            // text is written back only when UpdateSource is called.
            Binding b = new Binding("Value"); // PropertyValue
            b.Converter = new FlagStringConverter<T>();

            b.UpdateSourceTrigger = UpdateSourceTrigger.Explicit;
			this.InlineEditorTemplate.VisualTree.SetBinding(ComboBox.TextProperty, b);

			// This second binding passes the value to FlagProperty without conversion.
			Binding b2 = new Binding("Value");
			this.InlineEditorTemplate.VisualTree.SetBinding(FlagPropertyEditor.FlagProperty, b2);

        }
    }
}
