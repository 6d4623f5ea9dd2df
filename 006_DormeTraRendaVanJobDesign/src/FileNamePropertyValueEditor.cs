/*
 * A dialog editor for file-path properties in the property grid: it shows an inline template, and
 * ShowDialog opens a file dialog and stores the selected path as the property value. The owning
 * activity is found through ModelPropertyEntryToOwnerActivityConverter and is used both for the
 * read-only check and for reading FileBrowserEditorAttribute. That attribute is looked up first on
 * the CLR property of the activity's type, then in the matching model property's attribute
 * collection. Without an activity or attribute it opens an unfiltered Open dialog.
 */
using System;
using System.Text;
using System.Activities.Presentation.PropertyEditing;
using System.Windows;
using Microsoft.Win32;
using System.Reflection;
using System.Linq;
using System.Activities.Presentation;
using System.Activities.Presentation.Converters;
using System.Activities.Presentation.Model;
using System.Activities.Presentation.Hosting;

namespace DormeTra.RendaVan.JobDesign
{
    public class FileNamePropertyValueEditor : DialogPropertyValueEditor
    {
        PropertyEditorResources propertyeditorresources = new PropertyEditorResources();
        public FileNamePropertyValueEditor()
            : base()
        { 
            this.InlineEditorTemplate = propertyeditorresources["FileBrowserEditorTemplate"] as System.Windows.DataTemplate;
        }

        public override void ShowDialog(PropertyValue propertyValue, IInputElement commandSource)
        {

            FileBrowserEditorAttribute fileBrowserAttribute = null;
            string filter = null;
            FileBrowserEditorMode mode = FileBrowserEditorMode.Open;
            // Owning model item of the edited property; if null, both the read-only check and the
            // attribute lookup are skipped.
            ModelItem activity = (ModelItem)new ModelPropertyEntryToOwnerActivityConverter().Convert(propertyValue.ParentProperty, typeof(ModelItem), false, null);

            // if target is readonly, do not show the dialog
            if (activity != null)
            {
                EditingContext currentContext = ModelItemExtensions.GetEditingContext(activity);
                if (currentContext != null && currentContext.Items.GetValue<ReadOnlyState>().IsReadOnly)
                {
                    return;
                }
            }

            if (activity != null)
            {
                // Null when the item type has no CLR property with the edited property's name.
                PropertyInfo targetprop = activity.ItemType.GetProperty(propertyValue.ParentProperty.PropertyName);
                if (targetprop != null)
                {
                    fileBrowserAttribute = (FileBrowserEditorAttribute)Attribute.GetCustomAttribute(targetprop, typeof(FileBrowserEditorAttribute));
                }
                // The fallback covers names with no CLR property or an attribute present only in
                // the model property's own attribute collection.
                if (fileBrowserAttribute == null)
                {
                    // Takes the first model property whose name matches, or null when none does.
                    ModelProperty expProp = activity.Properties.Where(f => f.Name == propertyValue.ParentProperty.PropertyName).FirstOrDefault();
                    if (expProp != null)
                    {
                        fileBrowserAttribute = expProp.Attributes[typeof(FileBrowserEditorAttribute)] as FileBrowserEditorAttribute;
                    }
                }
            }

            if (fileBrowserAttribute != null)
            {
                filter = fileBrowserAttribute.Filter;
                mode = fileBrowserAttribute.Mode;
            }

            FileDialog dialog = null;
            // Every mode other than Open gives a Save dialog.
            if (mode == FileBrowserEditorMode.Open)
            {
                dialog = new OpenFileDialog();
            }
            else
            {
                dialog = new SaveFileDialog();
            }

            if (filter != null)
            {
                dialog.Filter = filter;
            }

            // Only a true result writes back; assigning Value pushes the path into the edited
            // property.
            if (dialog.ShowDialog() == true)
            {
                propertyValue.Value = dialog.FileName;
            }


        }
    }

}
