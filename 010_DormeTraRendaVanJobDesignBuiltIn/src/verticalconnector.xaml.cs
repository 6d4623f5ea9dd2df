/*
 * Drop zone shown between the steps of a vertically stacked activity list in the workflow
 * designer. On drag enter and drag leave it asks DropAllowed whether the dragged data may be
 * inserted at its slot, plays the Expand or Collapse storyboard from its resources, and shows or
 * hides dropTarget. On drag over it keeps the cursor effect in line with the same test. The slot
 * is its position in ControlItems halved. The rules keep any Parallel, whether dragged alone or at
 * the end of nested Sequences, as the last step at every enclosing sequence level.
 */
using System;
using System.Activities.Presentation;
using System.Activities.Presentation.Hosting;
using System.Activities.Presentation.Model;
using System.Activities.Presentation.View;
using System.Activities.Statements;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    /// <summary>
    /// Interaction logic for VerticalConnector.xaml
    /// </summary>
    internal partial class VerticalConnector : UserControl
    {
        /// <summary>
        /// AllowedItemType defaults to typeof(object). The other properties start unset, so
        /// Context, ModelItems, ControlItems and ModelItem must be bound before a drag reaches the
        /// control.
        /// </summary>
        public static readonly DependencyProperty AllowedItemTypeProperty = DependencyProperty.Register("AllowedItemType", typeof(Type), typeof(VerticalConnector), new UIPropertyMetadata(typeof(object)));
        public static readonly DependencyProperty ContextProperty = DependencyProperty.Register("Context", typeof(EditingContext), typeof(VerticalConnector));
        public static readonly DependencyProperty ModelItemsProperty = DependencyProperty.Register("ModelItems", typeof(ModelItemCollection), typeof(VerticalConnector));
        public static readonly DependencyProperty ControlItemsProperty = DependencyProperty.Register("ControlItems", typeof(ItemCollection), typeof(VerticalConnector));
        public static readonly DependencyProperty ModelItemProperty = DependencyProperty.Register("ModelItem", typeof(ModelItem), typeof(VerticalConnector));

        public VerticalConnector()
            : base()
        {
            this.InitializeComponent();
        }

        private void CheckAnimate(DragEventArgs e, String storyboardResourceName)
        {
            // Skips events another handler already took; marking e.Handled below keeps enclosing
            // elements from reacting to the same drag.
            if (!e.Handled)
            {
                // Position 4 in ControlItems, for example, maps to insertion index 2 in
                // ModelItems. A connector missing from ControlItems, or a refused drop, sets the
                // effect to None instead of animating.
                if (!Context.Items.GetValue<ReadOnlyState>().IsReadOnly &&
                    ControlItems != null &&
                    ControlItems.IndexOf(this) != -1 &&
                    DropAllowed(e.Data, Context, new Type[] { AllowedItemType }, ModelItems, ControlItems.IndexOf(this) / 2))
                {
                    BeginStoryboard((Storyboard)Resources[storyboardResourceName]);
                }
                else
                {
                    e.Effects = DragDropEffects.None;
                }

                e.Handled = true;
            }
        }


        protected override void OnDragEnter(DragEventArgs e)
        {
            this.CheckAnimate(e, "Expand");
            this.dropTarget.Visibility = Visibility.Visible;
        }

        protected override void OnDragLeave(DragEventArgs e)
        {
            // The Collapse storyboard plays only when the drop would be allowed, mirroring Expand
            // on entry.
            this.CheckAnimate(e, "Collapse");
            this.dropTarget.Visibility = Visibility.Collapsed;
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            // Re-evaluated on every move because the dragged data and the index decide the effect;
            // read-only state and a null Context are caught inside DropAllowed.
            if (ControlItems == null ||
                ControlItems.IndexOf(this) == -1 ||
                !DropAllowed(e.Data, Context, new Type[] { AllowedItemType }, ModelItems, ControlItems.IndexOf(this) / 2))
            {
                e.Effects = DragDropEffects.None;
            }
            e.Handled = true;
            base.OnDragOver(e);
        }

        protected override void OnDrop(DragEventArgs e)
        {
            // Hides the highlight before the base class handles the drop.
            this.dropTarget.Visibility = Visibility.Collapsed;
            base.OnDrop(e);
        }

        public Type AllowedItemType
        {
            get
            {
                return this.GetValue(AllowedItemTypeProperty) as Type;
            }
            set
            {
                this.SetValue(AllowedItemTypeProperty, value);
            }
        }

        public EditingContext Context { get { return GetValue(ContextProperty) as EditingContext; } set { SetValue(ContextProperty, value); } }
        public ModelItemCollection ModelItems { get { return GetValue(ModelItemsProperty) as ModelItemCollection; } set { SetValue(ModelItemsProperty, value); } }
        public ModelItem ModelItem { get { return GetValue(ModelItemProperty) as ModelItem; } set { SetValue(ModelItemProperty, value); } }
        public ItemCollection ControlItems { get { return GetValue(ControlItemsProperty) as ItemCollection; } set { SetValue(ControlItemsProperty, value); } }

        /// <summary>
        /// Collects the dragged item types from two sources, the multi-item model format and the
        /// workflow item type name format; both can add entries to the same list.
        /// </summary>
        private List<Type> GetDraggedTypes(IDataObject draggedDataObject)
        {
            List<Type> ret = new List<Type>();
            if (draggedDataObject != null)
            {
                //Get all dragged modelitems
                string modelItemFormat = DragDropHelper.ModelItemDataFormat;
                // The multi-item format name is derived from the single-item one by swapping
                // ModelItemFormat for ModelItemsFormat.
                modelItemFormat = modelItemFormat.Replace("ModelItemFormat", "ModelItemsFormat");
                if (draggedDataObject.GetDataPresent(modelItemFormat))
                {
                    List<ModelItem> modelItems = draggedDataObject.GetData(modelItemFormat) as List<ModelItem>;
                    if (modelItems != null)
                    {
                        foreach (ModelItem modelItem in modelItems)
                        {
                            ret.Add(modelItem.ItemType);
                        }
                    }
                }

                //Get the dragged type name
                if (draggedDataObject.GetDataPresent(DragDropHelper.WorkflowItemTypeNameFormat))
                {
                    string workflowItemTypeName = draggedDataObject.GetData(DragDropHelper.WorkflowItemTypeNameFormat) as string;
                    if (!string.IsNullOrEmpty(workflowItemTypeName))
                    {
                        // A name that Type.GetType cannot resolve adds a null entry, which still
                        // counts toward the list's size.
                        ret.Add(Type.GetType(workflowItemTypeName));
                    }
                }
            }
            return ret;
        }

        private bool DropAllowed(System.Windows.IDataObject draggedDataObject, EditingContext context, Type[] allowedItemTypes, ModelItemCollection modelItems, int index)
        {
            // Index may equal Count, which means appending after the last item; anything larger is
            // refused.
            if (modelItems == null ||
                draggedDataObject == null ||
                context == null ||
                context.Items.GetValue<ReadOnlyState>().IsReadOnly ||
                index > modelItems.Count ||
                !DragDropHelper.AllowDrop(draggedDataObject, context, allowedItemTypes))
            {
                return false;
            }

            // Nothing may follow a Parallel step.
            if (index > 0 && modelItems[index - 1].ItemType == typeof(System.Activities.Statements.Parallel))
            {
                return false;
            }

            // The same applies when the previous step is a Sequence that ends in a Parallel,
            // directly or through the last activities of nested Sequences.
            if (index > 0 && modelItems[index - 1].ItemType == typeof(Sequence))
            {
                Sequence sequence = (Sequence)(modelItems[index - 1]).GetCurrentValue();
                // Follows the last activity down through nested Sequences. The loop ends at an
                // empty Sequence or at a last activity that is neither a Sequence nor a Parallel.
                while (sequence != null && sequence.Activities.Count > 0)
                {
                    if (sequence.Activities.Last().GetType() == typeof(System.Activities.Statements.Parallel))
                    {
                        return false;
                    }
                    sequence = sequence.Activities.Last() as Sequence;
                }
            }

            List<Type> draggedTypes = GetDraggedTypes(draggedDataObject);

            // A dragged Parallel may only be appended, only on its own, and only when the host
            // Sequence is the last activity of every enclosing Sequence, so it ends up as the
            // final step at each level.
            if (draggedTypes.Contains(typeof(System.Activities.Statements.Parallel)))
            {
                if (index < modelItems.Count)
                {
                    return false;
                }
                else
                {
                    if (draggedTypes.Count != 1)
                    {
                        return false;
                    }
                    ModelItem hostmodelitem = ModelItem;
                    Sequence currentsequence = hostmodelitem.GetCurrentValue() as Sequence;
                    // Non-Sequence ancestors are skipped. Each Sequence ancestor must end with the
                    // Sequence met one level below, starting with the host's own value.
                    for (ModelItem mi = hostmodelitem.Parent; mi != null; mi = mi.Parent)
                    {
                        Sequence seq = mi.GetCurrentValue() as Sequence;
                        if (seq != null)
                        {
                            if (seq.Activities.Last() != currentsequence)
                            {
                                return false;
                            }
                            currentsequence = seq;
                        }
                    }
                }
            }

            // A dragged Sequence must be the only dragged type; its own last-activity chain is
            // then checked for a trailing Parallel.
            if (draggedTypes.Contains(typeof(Sequence)))
            {
                if (draggedTypes.Count != 1)
                {
                    return false;
                }
                // Only a single existing model item carries a Sequence value to inspect; a
                // Sequence dragged by type name alone skips this walk.
                if (draggedDataObject.GetDataPresent(DragDropHelper.ModelItemDataFormat))
                {
                    Sequence sequence = (draggedDataObject.GetData(DragDropHelper.ModelItemDataFormat) as ModelItem).GetCurrentValue() as Sequence;
                    while (sequence != null)
                    {
                        if (sequence.Activities.Count == 0)
                        {
                            break;
                        }
                        else if (sequence.Activities.Last() is System.Activities.Statements.Parallel)
                        {
                            // A trailing Parallel inside the dragged Sequence brings the same
                            // append-only and last-at-every-level rules as a directly dragged
                            // Parallel.
                            if (index < modelItems.Count)
                            {
                                return false;
                            }
                            else
                            {
                                ModelItem hostmodelitem = ModelItem;
                                Sequence currentsequence = hostmodelitem.GetCurrentValue() as Sequence;
                                for (ModelItem mi = hostmodelitem.Parent; mi != null; mi = mi.Parent)
                                {
                                    Sequence seq = mi.GetCurrentValue() as Sequence;
                                    if (seq != null)
                                    {
                                        if (seq.Activities.Last() != currentsequence)
                                        {
                                            return false;
                                        }
                                        currentsequence = seq;
                                    }
                                }
                            }
                        }
                        // Descends into the last activity; a last activity that is not a Sequence
                        // ends the walk.
                        sequence = sequence.Activities.Last() as Sequence;
                    }
                }
            }

            return true;
        }
    }
}
