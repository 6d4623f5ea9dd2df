/*
 * Provides a WPF text control for the workflow designer that keeps two string properties in step:
 * Text, bound to the model, and TextValue, a working copy. While the inner Edit control has focus,
 * each change to TextValue is copied to Text. When the bound item is the model root, the edit also
 * validates the whole activity tree. The results are passed to the designer's ValidationService
 * through a non-public method reached by reflection. On load, the control reads HintTextAttribute
 * and ToolTipTextAttribute from the bound property, whether the binding source is a property-grid
 * PropertyValue or a ModelItem.
 */
namespace DormeTra.RendaVan.JobDesign
{
    using System;
    using System.Activities;
    using System.Activities.Presentation;
    using System.Activities.Presentation.Converters;
    using System.Activities.Presentation.Hosting;
    using System.Activities.Presentation.Model;
    using System.Activities.Presentation.PropertyEditing;
    using System.Activities.Presentation.Validation;
    using System.Activities.Validation;
    using System.Diagnostics;
    using System.Linq;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    /// <summary>
    /// Interaction logic for EditBox.xaml
    /// </summary>
    public partial class EditBox : UserControl
    {
        /// <summary>
        /// Bound to the model value; a change is copied into TextValue.
        /// </summary>
        public static readonly DependencyProperty TextProperty;
        /// <summary>
        /// Working copy of Text; changes made while the Edit control has focus flow back to Text
        /// and trigger validation.
        /// </summary>
        public static readonly DependencyProperty TextValueProperty;
        public static readonly DependencyProperty HintTextProperty;
        public static readonly DependencyProperty ToolTipTextProperty;
        /// <summary>
        /// The Unknown member of the designer's non-public ValidationReason enum, found by
        /// reflection in the static constructor; it stays null if the lookup fails.
        /// </summary>
        internal static object validatereasonunknown;
        /// <summary>
        /// Parameter type of ValidationService's non-public OnValidationWorkCompleted; it stays
        /// null when not found, which turns off the validation step.
        /// </summary>
        internal static Type tupletype;

        static EditBox()
        {
            TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(EditBox), new FrameworkPropertyMetadata(string.Empty, new PropertyChangedCallback(EditBox.OnTextPropertyChanged)));
            TextValueProperty = DependencyProperty.Register("TextValue", typeof(string), typeof(EditBox), new FrameworkPropertyMetadata(string.Empty, new PropertyChangedCallback(EditBox.OnTextValuePropertyChanged)));
            HintTextProperty = DependencyProperty.Register("HintText", typeof(string), typeof(EditBox));
            ToolTipTextProperty = DependencyProperty.Register("ToolTipText", typeof(string), typeof(EditBox));
            // Any reflection failure is swallowed and leaves one or both fields null;
            // OnTextValuePropertyChanged then skips validation instead of failing.
            try
            {
                validatereasonunknown = Enum.Parse(typeof(ValidationService).Assembly.GetType("System.Activities.Presentation.Validation.ValidationReason"), "Unknown", true);
                MethodInfo info = typeof(ValidationService).GetMethod("OnValidationWorkCompleted", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase);
                ParameterInfo[] infoArray = null;
                if (info != null)
                {
                    infoArray = info.GetParameters();
                }
                if (infoArray != null && infoArray.Length != 0)
                    tupletype = infoArray[0].ParameterType;
            }
            catch
            {
            }
        }

        public EditBox()
        {
            this.InitializeComponent();
        }

        private static void OnTextPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            EditBox box = sender as EditBox;
            // Copies model changes into TextValue; the callback that this fires writes Text back
            // only while the box is focused, and setting an equal value raises no further change.
            box.TextValue = box.Text;
        }

        private static void OnTextValuePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            EditBox box = sender as EditBox;
            // Only typing in the focused box counts as a user edit; values arriving from Text
            // while the box is unfocused stop here.
            if (box.Edit.IsFocused)
            {
                box.Text = box.TextValue;
                ModelItem model = null;
                BindingExpression bindingE = box.GetBindingExpression(TextProperty);
                if (bindingE != null)
                {
                    model = bindingE.ResolvedSource as ModelItem;
                }
                // Validation runs only when the bound item is the tree root and both reflected
                // values were found.
                if (model != null && model.Root == model && EditBox.tupletype != null && EditBox.validatereasonunknown != null)
                {
                    // Validates the whole root activity; the results are handed to the designer as
                    // if its own validation had completed.
                    ValidationResults result = ActivityValidationServices.Validate(model.Root.GetCurrentValue() as Activity);
                    WorkflowViewElement view = model.View as WorkflowViewElement;
                    ValidationService service = null;
                    if (view != null)
                    {
                        service = view.Context.Services.GetService<ValidationService>();
                    }
                    if (service != null)
                    {
                        try
                        {
                            // Builds the argument from the reason, the results and a null third
                            // value; if the constructor doesn't match, the exception is ignored by
                            // the catch.
                            object args = Activator.CreateInstance(EditBox.tupletype, new object[] { EditBox.validatereasonunknown, result, null });
                            if (args != null)
                            {
                                service.GetType().InvokeMember("OnValidationWorkCompleted", (BindingFlags.InvokeMethod | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase), null, service, new object[] { args });
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the hint and tooltip texts from the bound property's attributes; a property
        /// without them keeps the current values.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            HintTextAttribute attribute = null;
            ToolTipTextAttribute attribute2 = null;
            BindingExpression bindingE = this.GetBindingExpression(TextProperty);
            PropertyValue value = null;
            if (bindingE != null)
            {
                // In the property grid, the binding's data item is a PropertyValue, and the
                // converter finds the activity that owns it.
                value = bindingE.DataItem as PropertyValue;
            }
            if (value != null)
            {
                ModelItem item = null;
                PropertyInfo info = null;
                item = new ModelPropertyEntryToOwnerActivityConverter().Convert(value.ParentProperty, typeof(ModelItem), false, null) as ModelItem;
                if (item != null)
                {
                    info = item.ItemType.GetProperty(value.ParentProperty.PropertyName);
                }
                // The CLR property's attribute is tried first; the matching ModelProperty's
                // attribute collection is the fallback when the CLR property lacks it or isn't
                // found.
                if (info != null)
                    attribute = Attribute.GetCustomAttribute(info, typeof(HintTextAttribute)) as HintTextAttribute;
                if (attribute == null && item != null)
                {
                    ModelProperty property2 = item.Properties.Where<ModelProperty>(delegate(ModelProperty f)
                    {
                        return f.Name == value.ParentProperty.PropertyName;
                    }).FirstOrDefault<ModelProperty>();
                    if (property2 != null)
                    {
                        attribute = property2.Attributes[typeof(HintTextAttribute)] as HintTextAttribute;
                    }
                }
                if (attribute != null)
                {
                    this.HintText = attribute.HintText;
                }
                if (info != null)
                    attribute2 = Attribute.GetCustomAttribute(info, typeof(ToolTipTextAttribute)) as ToolTipTextAttribute;
                if (attribute2 == null && item != null)
                {
                    ModelProperty property3 = item.Properties.Where<ModelProperty>(delegate(ModelProperty f)
                    {
                        return f.Name == value.ParentProperty.PropertyName;
                    }).FirstOrDefault<ModelProperty>();
                    if (property3 != null)
                    {
                        attribute2 = property3.Attributes[typeof(ToolTipTextAttribute)] as ToolTipTextAttribute;
                    }
                }
                if (attribute2 != null)
                {
                    this.ToolTipText = attribute2.ToolTipText;
                }
            }
            else
            {
                // Outside the property grid, the source is the ModelItem itself and
                // ResolvedSourcePropertyName names its property; only CLR attributes are read
                // here.
                ModelItem item2 = null;
                if (bindingE != null)
                {
                    item2 = bindingE.ResolvedSource as ModelItem;
                }
                if (item2 != null && item2.ItemType.GetProperty(bindingE.ResolvedSourcePropertyName) != null)
                {
                    // If ResolvedSourcePropertyName names no property on the item type,
                    // no attribute is read from the CLR property.
                    attribute = Attribute.GetCustomAttribute(item2.ItemType.GetProperty(bindingE.ResolvedSourcePropertyName), typeof(HintTextAttribute)) as HintTextAttribute;
                }
                if (attribute != null)
                {
                    this.HintText = attribute.HintText;
                }
                if (item2 != null && item2.ItemType.GetProperty(bindingE.ResolvedSourcePropertyName) != null)
                    attribute2 = Attribute.GetCustomAttribute(item2.ItemType.GetProperty(bindingE.ResolvedSourcePropertyName), typeof(ToolTipTextAttribute)) as ToolTipTextAttribute;
                if (attribute2 != null)
                {
                    this.ToolTipText = attribute2.ToolTipText;
                }
            }
        }

        public string HintText
        {
            get
            {
                return (string)base.GetValue(HintTextProperty);
            }
            set
            {
                base.SetValue(HintTextProperty, value);
            }
        }

        public string ToolTipText
        {
            get
            {
                return (string)base.GetValue(ToolTipTextProperty);
            }
            set
            {
                base.SetValue(ToolTipTextProperty, value);
            }
        }

        public string Text
        {
            get
            {
                return (string)base.GetValue(TextProperty);
            }
            set
            {
                base.SetValue(TextProperty, value);
            }
        }

        public string TextValue
        {
            get
            {
                return (string)base.GetValue(TextValueProperty);
            }
            set
            {
                base.SetValue(TextValueProperty, value);
            }
        }
    }
}
