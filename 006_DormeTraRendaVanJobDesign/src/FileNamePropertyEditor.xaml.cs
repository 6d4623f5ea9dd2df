/*
 * A WPF control that edits a file path held in its FileName dependency property, which is expected
 * to be bound to a designer ModelItem. GetAttribute is the shared lookup: it follows that binding
 * to the ModelItem and reflects over the matching CLR property of its item type. On load, optional
 * hint and tooltip attributes from that property are copied into EditBox. On button click,
 * FileBrowserEditorAttribute from the same property picks an Open or Save dialog and its filter,
 * and the chosen path is written to FileName. No dialog opens while the designer is read-only.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Activities.Presentation;
using System.Activities.Presentation.Model;
using System.Windows.Data;
using System.Reflection;
using System.Activities.Presentation.PropertyEditing;
using System.Activities.Presentation.Converters;
using Microsoft.Win32;
using System.Activities.Presentation.Hosting;

namespace DormeTra.RendaVan.JobDesign
{
    /// <summary>
    /// Interaction logic for FileNamePropertyEditor.xaml
    /// </summary>
    public partial class FileNamePropertyEditor : UserControl
    {
        /// <summary>
        /// Registered without metadata, so FileName starts as null until a binding or caller sets
        /// it.
        /// </summary>
        public static readonly DependencyProperty FileNameProperty = DependencyProperty.Register("FileName", typeof(string), typeof(FileNamePropertyEditor));
        public FileNamePropertyEditor()
            : base()
        {
            InitializeComponent();
        }
        public string FileName
        {
            get
            {
                return (string)GetValue(FileNameProperty);
            }
            set
            {
                SetValue(FileNameProperty, value);
            }
        }

        /// <summary>
        /// Returns null when FileName is unbound, when the binding source is not a ModelItem, when
        /// the bound property is missing, or when the attribute is absent.
        /// </summary>
        internal Attribute GetAttribute(Type type)
        {
            ModelItem targetModelItem = null;
            // A binding expression exists only when FileName is bound; its resolved source and
            // property name identify which model property this editor serves.
            BindingExpression selectedItembindingexpression = GetBindingExpression(FileNameProperty);
            if (selectedItembindingexpression != null)
            {
                targetModelItem = selectedItembindingexpression.ResolvedSource as ModelItem;
            }

            if (targetModelItem != null)
            {
                // Looks the attribute up on the CLR property named by the binding path; if the
                // item type has no such property, no attribute is returned.
                PropertyInfo propertyInfo = targetModelItem.ItemType.GetProperty(selectedItembindingexpression.ResolvedSourcePropertyName);
                return propertyInfo == null ? null : Attribute.GetCustomAttribute(propertyInfo, type);
            }
            return null;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Each attribute is optional, and a missing one leaves the matching EditBox text as it
            // was.
            HintTextAttribute attribute1 = GetAttribute(typeof(HintTextAttribute)) as HintTextAttribute;
            ToolTipTextAttribute attribute2 = GetAttribute(typeof(ToolTipTextAttribute)) as ToolTipTextAttribute;

            if (attribute1 != null)
            {
                EditBox.HintText = attribute1.HintText;
            }
            if (attribute2 != null)
            {
                EditBox.ToolTipText = attribute2.ToolTipText;
            }

        }

        private void OnButtonClick(object sender, RoutedEventArgs e)
        {
            ModelItem targetModelItem = null;
            BindingExpression titlebindingexpression = GetBindingExpression(FileNameProperty);
            if (titlebindingexpression != null)
            {
                targetModelItem = titlebindingexpression.ResolvedSource as ModelItem;
            }

            // if target is readonly, do not show the dialog
            if (targetModelItem != null)
            {
                EditingContext currentContext = System.Activities.Presentation.Model.ModelItemExtensions.GetEditingContext(targetModelItem);
                // Skipped when there is no editing context; otherwise a read-only designer returns
                // before any dialog is created.
                if (currentContext != null && currentContext.Items.GetValue<ReadOnlyState>().IsReadOnly)
                {
                    return;
                }
            }

            // check attribute on the prop
            FileBrowserEditorAttribute fileBrowserAttribute = GetAttribute(typeof(FileBrowserEditorAttribute)) as FileBrowserEditorAttribute;

            string filter = null;
            // With no attribute the defaults are an Open dialog with no filter.
            FileBrowserEditorMode mode = FileBrowserEditorMode.Open;
            if (fileBrowserAttribute != null)
            {
                filter = fileBrowserAttribute.Filter;
                mode = fileBrowserAttribute.Mode;
            }

            FileDialog dialog = null;
            // Any mode other than Open produces a Save dialog.
            if (mode == FileBrowserEditorMode.Open)
            {
                dialog = new OpenFileDialog();
            }
            else
            {
                dialog = new SaveFileDialog();
            }

            // A null filter leaves the dialog's own default filter in place.
            if (filter != null)
            {
                dialog.Filter = filter;
            }

            // ShowDialog returns a nullable bool, so only an explicit true from OK updates
            // FileName; cancel leaves it unchanged.
            if (dialog.ShowDialog() == true)
            {
                FileName = dialog.FileName;
            }
        }
    }


}
