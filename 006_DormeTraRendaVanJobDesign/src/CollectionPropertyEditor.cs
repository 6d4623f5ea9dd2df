/*
 * Opens the Windows Forms collection editor from a WPF button on the list that the Values property
 * is bound to, inside a workflow designer. On click, the handler resolves the binding to a
 * ModelItem and its CLR property, then copies the current list, cloning any ICloneable items. It
 * wraps the copy in a read-only collection when editing is barred and runs
 * CollectionEditor.EditValue, passing the control itself as the service provider and editor
 * service. The control's ShowDialog adjusts the dialog and records in edited whether OK was
 * pressed. The click handler then reads edited to decide whether to write back, and removes
 * duplicates first when Unique is set.
 */
namespace DormeTra.RendaVan.JobDesign
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms.Design;
    using System.ComponentModel.Design;
    using System.Collections;
    using System.Reflection;
    using System.Activities.Presentation;
    using System.Activities.Presentation.Model;
    using System.Activities.Presentation.Hosting;

    /// <summary>
    /// Interaction logic for CollectionPropertyEditor.xaml
    /// </summary>
    public partial class CollectionPropertyEditor : UserControl, IServiceProvider, IWindowsFormsEditorService, ITypeDescriptorContext
    {
        /// <summary>
        /// Holds the bound collection, usually a ModelItemCollection from the designer; setting it
        /// pushes the edited list back through the binding.
        /// </summary>
        public static readonly DependencyProperty ValuesProperty = DependencyProperty.Register("Values", typeof(object), typeof(CollectionPropertyEditor));
        /// <summary>
        /// When true, the edited list is deduplicated before it is written back to Values.
        /// </summary>
        public static readonly DependencyProperty UniqueProperty = DependencyProperty.Register("Unique", typeof(bool), typeof(CollectionPropertyEditor));
        /// <summary>
        /// When true, the dialog opens on a read-only wrapper and nothing is written back; the
        /// designer's ReadOnlyState has the same effect.
        /// </summary>
        public static readonly DependencyProperty ReadOnlyProperty = DependencyProperty.Register("ReadOnly", typeof(bool), typeof(CollectionPropertyEditor));

        /// <summary>
        /// ShowDialog sets this to whether the dialog closed with OK; it is reset before each edit,
        /// so a cancelled dialog leaves Values unchanged.
        /// </summary>
        private bool edited;
        /// <summary>
        /// Element type of the list, read from its Item indexer; ShowDialog uses it to put the
        /// type's DisplayName in the dialog title.
        /// </summary>
        private Type propertytype;

        // Methods
        public CollectionPropertyEditor()
        {
            this.InitializeComponent();
        }

        private void OnButtonClick(object sender, RoutedEventArgs e)
        {
            // The binding on Values locates the model item and property being edited; without it,
            // or with a source that is not a ModelItem, the click does nothing.
            BindingExpression bindingE = GetBindingExpression(ValuesProperty);
            if (bindingE == null)
            {
                return;
            }
            ModelItem model = bindingE.ResolvedSource as ModelItem;
            if (model == null)
            {
                return;
            }
            EditingContext context = model.GetEditingContext();
            if (context == null)
            {
                return;
            }
            bool readOnly = this.ReadOnly || context.Items.GetValue<ReadOnlyState>().IsReadOnly;
            // The CLR property on the item's type supplies the concrete list type to instantiate,
            // because Values may be null or a model wrapper.
            PropertyInfo info = model.ItemType.GetProperty(bindingE.ResolvedSourcePropertyName);
            if (info == null)
            {
                return;
            }
            Type type = info.PropertyType;
            // Starts from the unwrapped current list; if there is none, an empty instance of the
            // property type takes its place.
            ModelItemCollection coll = this.Values as ModelItemCollection;
            IList value = null;
            if (coll != null)
            {
                value = coll.GetCurrentValue() as IList;
            }
            if (value == null)
            {
                value = Activator.CreateInstance(type) as IList;
            }
            if (value != null)
            {
                // Editing a copy keeps the dialog's changes off the live model until OK, and
                // cloning ICloneable items keeps per-item edits off the originals too; for
                // example, a list of two RuntimeError entries becomes a new list of two cloned
                // entries.
                IList newList = Activator.CreateInstance(type) as IList;
                if (newList != null)
                {
                    foreach (object item in value)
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
                    value = newList;
                }
            }
            if (readOnly)
            {
                // Rewrites a List`1 type name as ReadOnlyCollection`1 with the same element type,
                // so List<RuntimeError> becomes ReadOnlyCollection<RuntimeError>, whose
                // constructor wraps the copied list.
                type = Type.GetType(type.AssemblyQualifiedName.Replace("Generic.List`1", "ObjectModel.ReadOnlyCollection`1"));
                value = Activator.CreateInstance(type, new object[] { value }) as IList;
            }
            CollectionEditor colled = null;
            // A List<string> gets the string collection editor, created by reflection from the
            // loaded System.Design assembly; if it can't be created, colled stays null and the
            // click ends.
            if (type == typeof(List<string>))
            {
                foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
                {
                    if (asm.GetName().Name == "System.Design")
                    {
                        try
                        {
                            colled = asm.CreateInstance("System.Windows.Forms.Design.StringCollectionEditor", false, (BindingFlags.CreateInstance | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic), null, new object[] { type }, null, null) as CollectionEditor;
                        }
                        catch
                        {
                        }
                    }
                }
            }
            else
            {
                colled = new CollectionEditor(type);
            }
            if (colled == null)
            {
                return;
            }
            edited = false;
            // The Item indexer's return type is the element type, so List<T> yields T.
            PropertyInfo prop = type.GetProperty("Item");
            if (prop != null)
            {
                propertytype = prop.PropertyType;
            }
            // EditValue calls back into GetService and ShowDialog on this control, and ShowDialog
            // sets edited.
            value = colled.EditValue(this, this, value) as IList;
            if (readOnly || !edited)
            {
                return;
            }
            // An empty result clears Values to null instead of storing an empty list.
            if (value == null || value.Count == 0)
            {
                Values = null;
            }
            else
            {
                if (Unique)
                {
                    // A fresh instance of the same list type collects the first occurrence of each
                    // item in order, compared with Contains, so [a, b, a] becomes [a, b].
                    IList unique = Activator.CreateInstance(value.GetType()) as IList;
                    if (unique == null)
                    {
                        Values = null;
                        return;
                    }
                    foreach (object item in value)
                    {
                        if (!unique.Contains(item))
                            unique.Add(item);
                    }
                    value = unique;
                }
                Values = value;
            }
        }

        public object GetService(Type serviceType)
        {
            // Only the Windows Forms editor service is offered, and this control provides it, so
            // the editor's form is shown through ShowDialog below.
            if (serviceType != typeof(IWindowsFormsEditorService))
                return null;
            return this;
        }

        /// <summary>
        /// Drop-down requests are ignored; the collection editor is shown through ShowDialog.
        /// </summary>
        public void CloseDropDown()
        { }

        public void DropDownControl(System.Windows.Forms.Control control)
        { }

        public System.Windows.Forms.DialogResult ShowDialog(System.Windows.Forms.Form dialog)
        {
            DisplayNameAttribute att = null;
            AttributeCollection set = null;
            if (propertytype != null)
            {
                set = TypeDescriptor.GetAttributes(propertytype);
            }
            if (set != null)
            {
                att = set[typeof(DisplayNameAttribute)] as DisplayNameAttribute;
            }
            // Replaces the element type's name in the title with its DisplayName when one is
            // declared on the type.
            if (att != null && !string.IsNullOrEmpty(att.DisplayName))
            {
                dialog.Text = dialog.Text.Replace(propertytype.Name, att.DisplayName);
            }
            // Reaches the form's non-public property grid and label by field name; when a field
            // isn't found, that adjustment is skipped and the dialog still shows.
            FieldInfo info = dialog.GetType().GetField("propertyBrowser", BindingFlags.Instance | BindingFlags.NonPublic);
            System.Windows.Forms.PropertyGrid grid = null;
            if (info != null)
            {
                grid = info.GetValue(dialog) as System.Windows.Forms.PropertyGrid;
            }
            if (grid != null)
            {
                grid.ToolbarVisible = false;
                grid.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            }
            info = dialog.GetType().GetField("propertiesLabel", BindingFlags.Instance | BindingFlags.NonPublic);
            System.Windows.Forms.Label label = null;
            if (info != null)
            {
                label = info.GetValue(dialog) as System.Windows.Forms.Label;
            }
            if (label != null)
            {
                label.Visible = false;
            }
            dialog.HelpButton = false;
            System.Windows.Forms.DialogResult result = dialog.ShowDialog();
            // Only OK counts as an edit; Cancel or closing the dialog leaves edited false, so
            // OnButtonClick discards the result.
            edited = result == System.Windows.Forms.DialogResult.OK;
            return result;
        }

        /// <summary>
        /// As a type descriptor context, the control reports no container, instance or descriptor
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

        // Properties
        public object Values
        {
            get
            {
                return base.GetValue(ValuesProperty);
            }
            set
            {
                base.SetValue(ValuesProperty, value);
            }
        }

        public bool Unique
        {
            get
            {
                return (bool)base.GetValue(UniqueProperty);
            }
            set
            {
                base.SetValue(UniqueProperty, value);
            }
        }

        public bool ReadOnly
        {
            get
            {
                return (bool)base.GetValue(ReadOnlyProperty);
            }
            set
            {
                base.SetValue(ReadOnlyProperty, value);
            }
        }

    }
}
