/*
 * Edits list properties of workflow activities in the property grid, showing an inline template
 * from the editor resources and a dialog that runs the Windows Forms CollectionEditor. ShowDialog
 * copies the current list, asks IsReadOnly whether to wrap it read-only, and asks IsUnique whether
 * to deduplicate the result. The class also acts as service provider and editor service, so the
 * editor's form comes back through the Form overload of ShowDialog, which sets edited. Both checks
 * find the owning activity through ModelPropertyEntryToOwnerActivityConverter and look for marker
 * attributes on the named property. Subclasses can override either check or swap the template.
 */
namespace DormeTra.RendaVan.JobDesign
{
    using System;
    using System.Reflection;
    using System.ComponentModel.Design;
    using System.Windows.Forms;
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows.Forms.Design;
    using System.ComponentModel;
    using System.Windows;
    using System.Activities.Presentation.PropertyEditing;
    using System.Activities.Presentation.Converters;
    using System.Activities.Presentation.Hosting;
    using System.Activities.Presentation.Model;
    using System.Activities.Presentation;

    public class CollectionPropertyValueEditor : DialogPropertyValueEditor, IServiceProvider, IWindowsFormsEditorService, ITypeDescriptorContext
    {
        /// <summary>
        /// Written by the Form overload of ShowDialog when the dialog closes; the value dialog
        /// reads it after EditValue and writes back only when it is true.
        /// </summary>
        private bool edited;
        /// <summary>
        /// Element type of the edited list, read from its Item indexer and used to retitle the
        /// dialog.
        /// </summary>
        private Type propertytype;
        /// <summary>
        /// Protected so that subclasses can pick another template by key, as
        /// ErrorListCollectionPropertyValueEditor does.
        /// </summary>
        protected PropertyEditorResources propertyeditorresources = new PropertyEditorResources();

        public CollectionPropertyValueEditor()
        {
            // Takes the inline view from the resource key CollectionEditorTemplate; the result is
            // null if that entry isn't a DataTemplate.
            this.InlineEditorTemplate = propertyeditorresources["CollectionEditorTemplate"] as DataTemplate;
        }

        /// <summary>
        /// Returns true only when the owning activity's property of this name carries
        /// UniqueCollectionAttribute; the attribute filter on TypeDescriptor.GetProperties keeps
        /// only marked properties, so Find succeeds just for those, and any step that yields null
        /// gives false.
        /// </summary>
        public virtual bool IsUnique(PropertyValue propertyValue)
        {
            PropertyDescriptorCollection colln = null;
            object target = null;
            bool result = false;
            // The converter maps the property entry to the ModelItem of the activity that owns it.
            ModelItem item = new ModelPropertyEntryToOwnerActivityConverter().Convert(propertyValue.ParentProperty, typeof(ModelItem), false, null) as ModelItem;
            if (item != null)
            {
                target = item.GetCurrentValue();
            }
            if (target != null)
            {
                colln = TypeDescriptor.GetProperties(target, new Attribute[] { new UniqueCollectionAttribute() });
            }
            if (colln != null)
            {
                result = colln.Find(propertyValue.ParentProperty.PropertyName, false) != null;
            }
            return result;
        }

        /// <summary>
        /// Reports read-only when the designer's ReadOnlyState says so, or else when the property
        /// carries ReadOnlyCollectionAttribute, and also outputs the type to hand to the editor.
        /// </summary>
        public virtual bool IsReadOnly(PropertyValue propertyValue, out Type type)
        {
            bool result = false;
            EditingContext context = null;
            ModelItem item = new ModelPropertyEntryToOwnerActivityConverter().Convert(propertyValue.ParentProperty, typeof(ModelItem), false, null) as ModelItem;
            if (item != null)
            {
                context = item.GetEditingContext();
            }
            if (context != null)
            {
                result = context.Items.GetValue<ReadOnlyState>().IsReadOnly;
            }
            if (!result && item != null)
            {
                PropertyDescriptorCollection colln = null;
                object target = item.GetCurrentValue();
                if (target != null)
                    colln = TypeDescriptor.GetProperties(target, new Attribute[] { new ReadOnlyCollectionAttribute() });
                if (colln != null)
                {
                    result = colln.Find(propertyValue.ParentProperty.PropertyName, false) != null;
                }
            }
            if (result)
            {
                // For a read-only property, List`1 is rewritten as ReadOnlyCollection`1, so
                // List<RuntimeError> becomes ReadOnlyCollection<RuntimeError>; otherwise the
                // declared property type is returned.
                string name = propertyValue.ParentProperty.PropertyType.AssemblyQualifiedName.Replace("Generic.List`1", "ObjectModel.ReadOnlyCollection`1");
                type = Type.GetType(name);
            }
            else
            {
                type = propertyValue.ParentProperty.PropertyType;
            }
            return result;
        }

        public override void ShowDialog(PropertyValue propertyValue, IInputElement commandSource)
        {
            object obj = null;
            obj = propertyValue.Value;
            // A null value starts from an empty instance of the declared type, so the dialog
            // always has a list to show.
            if (propertyValue.Value == null)
            {
                obj = Activator.CreateInstance(propertyValue.ParentProperty.PropertyType);
            }
            Type objtype = propertyValue.ParentProperty.PropertyType;
            // objtype starts as the declared type, and IsReadOnly overwrites it with the type to
            // edit.
            bool readOnly = this.IsReadOnly(propertyValue, out objtype);
            IList newList = null;
            IList list = obj as IList;
            if (list != null)
            {
                // The copy is built from the declared type, with ICloneable items cloned, so edits
                // stay off the model until OK.
                newList = Activator.CreateInstance(propertyValue.ParentProperty.PropertyType) as IList;
            }
            if (newList != null)
            {
                foreach (object item in list)
                {
                    if (item is ICloneable)
                    {
                        newList.Add((item as ICloneable).Clone());
                    }
                    else
                    {
                        newList.Add(item);
                    }
                }
                obj = newList;
            }
            if (readOnly)
            {
                // Wraps the copied list in the read-only type; ReadOnlyCollection<T> takes the
                // list in its constructor.
                obj = Activator.CreateInstance(objtype, new object[] { obj });
            }
            CollectionEditor editor = null;
            if (objtype == typeof(List<string>))
            {
                foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
                {
                    if (asm.GetName().Name == "System.Design")
                    {
                        try
                        {
                            editor = asm.CreateInstance("System.Windows.Forms.Design.StringCollectionEditor", false, (BindingFlags.CreateInstance | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic), null, new object[] { objtype }, null, null) as CollectionEditor;
                        }
                        catch
                        {
                        }
                        // Stops at the first System.Design assembly; if creating the string editor
                        // throws, editor stays null and the method returns.
                        break;
                    }
                }
            }
            else
            {
                editor = new CollectionEditor(objtype);
            }
            if (editor == null)
            {
                return;
            }
            PropertyInfo prop = objtype.GetProperty("Item");
            if (prop != null)
            {
                propertytype = prop.PropertyType;
            }
            // EditValue calls GetService and the Form overload of ShowDialog on this object.
            obj = editor.EditValue(this, this, obj);
            if (readOnly || !edited)
            {
                return;
            }
            IList result = obj as IList;
            // An empty result, or one that isn't a list, clears the property to null.
            if (result == null || result.Count == 0)
            {
                propertyValue.Value = null;
            }
            else
            {
                if (IsUnique(propertyValue))
                {
                    // Deduplicates into a new instance of the declared type, keeping first
                    // occurrences in order through Contains, so [x, y, x] gives [x, y].
                    object newobj = Activator.CreateInstance(propertyValue.ParentProperty.PropertyType);
                    IList unique = newobj as IList;
                    if (unique == null)
                    {
                        propertyValue.Value = null;
                        return;
                    }
                    foreach (object item in result)
                    {
                        if (!unique.Contains(item))
                            unique.Add(item);
                    }
                    obj = newobj;
                }
                propertyValue.Value = obj;
            }
        }

        #region IServiceProvider Members

        /// <summary>
        /// Serves only IWindowsFormsEditorService, which this object provides, so the collection
        /// editor's form passes through ShowDialog(Form).
        /// </summary>
        public object GetService(Type serviceType)
        {
            if (serviceType != typeof(IWindowsFormsEditorService))
                return null;
            return this;
        }

        #endregion

        #region IWindowsFormsEditorService Members

        public void CloseDropDown()
        { }

        public void DropDownControl(Control control)
        { }

        /// <summary>
        /// Before showing the form modally, this puts the element type's DisplayName in the title,
        /// hides the grid toolbar and sorting, the label found through non-public fields, and the
        /// help button; fields that aren't found are skipped.
        /// </summary>
        public DialogResult ShowDialog(Form dialog)
        {
            DisplayNameAttribute attribute = null;
            AttributeCollection collection = null;
            if (propertytype != null)
            {
                collection = TypeDescriptor.GetAttributes(propertytype);
            }
            if (collection != null)
            {
                attribute = collection[typeof(DisplayNameAttribute)] as DisplayNameAttribute;
            }
            if (attribute != null && !string.IsNullOrEmpty(attribute.DisplayName))
            {
                dialog.Text = dialog.Text.Replace(propertytype.Name, attribute.DisplayName);
            }
            FieldInfo info = dialog.GetType().GetField("propertyBrowser", BindingFlags.Instance | BindingFlags.NonPublic);
            PropertyGrid grid = null;
            if (info != null)
            {
                grid = info.GetValue(dialog) as PropertyGrid;
            }
            if (grid != null)
            {
                grid.ToolbarVisible = false;
                grid.PropertySort = PropertySort.NoSort;
            }
            info = dialog.GetType().GetField("propertiesLabel", BindingFlags.Instance | BindingFlags.NonPublic);
            Label label = null;
            if (info != null)
            {
                label = info.GetValue(dialog) as Label;
            }
            if (label != null)
            {
                label.Visible = false;
            }
            dialog.HelpButton = false;
            DialogResult result = dialog.ShowDialog();
            // Any result other than OK leaves edited false, so ShowDialog(PropertyValue) keeps the
            // old value.
            edited = result == DialogResult.OK;
            return result;
        }

        #endregion

        #region ITypeDescriptorContext Members

        /// <summary>
        /// As a type descriptor context, this object reports no container, instance or descriptor
        /// and allows every change.
        /// </summary>
        public IContainer Container
        {
            get { return null; }
        }

        public object Instance
        {
            get { return null; }
        }

        public void OnComponentChanged()
        { }

        public bool OnComponentChanging()
        {
            return true;
        }

        public PropertyDescriptor PropertyDescriptor
        {
            get { return null; }
        }

        #endregion
    }
}
