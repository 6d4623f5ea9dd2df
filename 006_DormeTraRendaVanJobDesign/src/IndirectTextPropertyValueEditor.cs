/*
 * A dialog editor that displays, in a TextView window, text kept in a companion property of the
 * owning activity. For an edited property named Body, it reads the string property BodyText from
 * the activity's current runtime object. The work is posted to the current synchronization context
 * so it runs after ShowDialog returns instead of inside it. The viewer's load and edit buttons are
 * hidden, and nothing is written back to the property.
 */
using System.Activities;
using System.Activities.Presentation;
using System.Activities.Presentation.PropertyEditing;
using System.Windows;
using System.Activities.Validation;
using System.Activities.XamlIntegration;
using System.Reflection;
using System.Activities.Presentation.Model;
using System.Activities.Presentation.Converters;
using System.Threading;


namespace DormeTra.RendaVan.JobDesign
{
    public class IndirectTextPropertyValueEditor : DialogPropertyValueEditor
    {
        /// <summary>
        /// Holds the context captured on the most recent ShowDialog call.
        /// </summary>
        SynchronizationContext context;

        PropertyEditorResources propertyeditorresources = new PropertyEditorResources();
        public IndirectTextPropertyValueEditor()
            : base()
        {
            this.InlineEditorTemplate = propertyeditorresources["IndirectTextEditorTemplate"] as System.Windows.DataTemplate;
        }

        public override void ShowDialog(PropertyValue propertyValue, IInputElement commandSource)
        {
            // This code is a hack to avoid the PropertyGrid throwing an exception:
            // The PropertyGrid was unable to create an editor for this type, with this attribute.  The exception message was: System.InvalidOperationException: 
            // This collection was modified; enumeration operation may not execute.  

            context = SynchronizationContext.Current;
            // Post queues the delegate for later execution; SynchronizationContext.Current must be
            // non-null here or this call throws.
            context.Post(delegate(object obj)
            {
                object modelItemValue = null;
                string fieldValue = null;
                PropertyInfo iProp = null;
                PropertyValue pv = (PropertyValue)obj;

                ModelItem parent = (ModelItem)new ModelPropertyEntryToOwnerActivityConverter().Convert(propertyValue.ParentProperty, typeof(ModelItem), false, null);
                if (parent != null)
                {
                    // GetCurrentValue gives the live activity object, so the companion property is
                    // read from that instance and not from the model.
                    modelItemValue = parent.GetCurrentValue();
                }

                if (modelItemValue != null)
                {
                    // Example: editing Body looks up a public BodyText property; if it is missing,
                    // iProp stays null and nothing is shown.
                    iProp = modelItemValue.GetType().GetProperty(propertyValue.ParentProperty.PropertyName + "Text");
                }
                if (iProp != null)
                {
                    fieldValue = iProp.GetValue(modelItemValue) as string;
                }
                // A null, empty or non-string companion value shows no dialog.
                if (!string.IsNullOrEmpty(fieldValue))
                {
                    TextView dlg = new TextView(new XMLPersistText(fieldValue, false));
                    dlg.LoadButton.Visible = false;
                    dlg.EditButton.Visible = false;
                    dlg.ShowDialog();
                }

            }, propertyValue);
        }
    }
}
