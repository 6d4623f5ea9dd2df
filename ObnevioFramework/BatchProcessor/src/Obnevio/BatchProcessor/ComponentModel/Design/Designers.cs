using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Obnevio.BatchProcessor.ComponentModel.Design
{
    /// <summary>
    /// Tells the property pane how to show an item: its title, theme, which property and
    /// category to start on and which properties are read-only; it checks new values and reacts
    /// to changed ones. Items name their designer with [Designer(type, typeof(BPItemDesigner))].
    /// </summary>
    public class BPItemDesigner : IDesigner, IServiceProvider
    {
        private static readonly Dictionary<object, BPItemDesigner> designers = new Dictionary<object, BPItemDesigner>();
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();
        private IComponent component;
        private string selectedProperty;
        private int selectedCategory;

        /// <summary>
        /// The designer of the item, made once; a plain BPItemDesigner when the item names none.
        /// </summary>
        public static BPItemDesigner GetDesigner(object item)
        {
            if (item == null)
                return null;
            BPItemDesigner designer;
            if (!designers.TryGetValue(item, out designer))
            {
                IComponent component = item as IComponent;
                designer = (component == null ? null : TypeDescriptor.CreateDesigner(component, typeof(BPItemDesigner)) as BPItemDesigner) ?? new BPItemDesigner();
                designer.Initialize(component);
                designer.ItemObject = item;
                designers[item] = designer;
            }
            return designer;
        }

        public IComponent Component
        {
            get { return this.component; }
        }

        protected object ItemObject { get; private set; }

        public DesignerVerbCollection Verbs
        {
            get { return new DesignerVerbCollection(); }
        }

        public virtual void Initialize(IComponent component)
        {
            this.component = component;
        }

        public void DoDefaultAction()
        {
        }

        public void Dispose()
        {
        }

        protected void AddService(Type type, object service)
        {
            this.services[type] = service;
        }

        public object GetService(Type serviceType)
        {
            object service;
            return this.services.TryGetValue(serviceType, out service) ? service : null;
        }

        public virtual bool SupportCustomTheme
        {
            get { return false; }
        }

        public virtual BPTheme CustomTheme
        {
            get { return null; }
        }

        public virtual string PropertyViewerTitle
        {
            get { return ItemObject == null ? string.Empty : ItemObject.ToString(); }
        }

        /// <summary>
        /// The property selected when the item is shown.
        /// </summary>
        public virtual string SelectedProperty
        {
            get { return this.selectedProperty; }
            set { this.selectedProperty = value; }
        }

        /// <summary>
        /// The category (tab) shown when the item is shown.
        /// </summary>
        public virtual int SelectedCategory
        {
            get { return this.selectedCategory; }
            set { this.selectedCategory = value; }
        }

        /// <summary>
        /// Whether the property may not be changed in the pane; a property without a setter whose
        /// value is edited in place (fields, tags) may still be.
        /// </summary>
        public virtual bool IsPropertyReadOnly(PropertyInfo property)
        {
            return false;
        }

        /// <summary>
        /// Checks a new value; problems are added to validationErrors.
        /// </summary>
        public bool ValidateProperty(string property, object newValue, List<string> validationErrors)
        {
            return OnValidateProperty(property, newValue, validationErrors);
        }

        protected virtual bool OnValidateProperty(string property, object newValue, List<string> validationErrors)
        {
            return validationErrors.Count == 0;
        }

        /// <summary>
        /// Called after a property of the item was changed through the pane.
        /// </summary>
        public void NotifyPropertyChanged(string propertyName, object oldValue, object newValue)
        {
            OnPropertyChanged(propertyName, oldValue, newValue);
        }

        protected virtual void OnPropertyChanged(string propertyName, object oldValue, object newValue)
        {
            SessionItem item = ItemObject as SessionItem;
            if (item != null)
                item.MarkModified();
            // The pane shows the value it applied: only the tree is updated (showing the item again
            // would rebuild the pane's boxes as the focus moves into one of them).
            ISessionItem sessionItem = ItemObject as ISessionItem;
            if (sessionItem != null && BPManager.Instance.SessionTreeViewer != null)
                BPManager.Instance.SessionTreeViewer.UpdateItem(sessionItem);
        }

        /// <summary>
        /// Called when the item is about to be shown; false keeps the current item.
        /// </summary>
        public bool NotifyBeforeSelected()
        {
            return OnBeforeSelected();
        }

        public void NotifyAfterSelected()
        {
            OnAfterSelected();
        }

        public void NotifyLostSelection()
        {
            OnLostSelection();
        }

        protected virtual bool OnBeforeSelected()
        {
            return true;
        }

        protected virtual void OnAfterSelected()
        {
        }

        protected virtual void OnLostSelection()
        {
        }

        /// <summary>
        /// Called when the views are resized while the item is shown.
        /// </summary>
        public virtual void onResize()
        {
        }
    }

    /// <summary>
    /// A designer of items of type T.
    /// </summary>
    public class BPTypedItemDesigner<T> : BPItemDesigner where T : class
    {
        public T Item
        {
            get { return ItemObject as T; }
        }
    }

    /// <summary>
    /// The designer of documents; the fields are on the first category.
    /// </summary>
    public class DocumentDesigner : BPTypedItemDesigner<Document>
    {
        protected const int FieldsTabIndex = 0;
    }

    /// <summary>
    /// The designer of folders.
    /// </summary>
    public class FolderDesigner : BPTypedItemDesigner<Folder>
    {
    }

    /// <summary>
    /// A designer that gives data the pane loads only when it is asked for (a template list).
    /// </summary>
    public interface IItemDelayLoadService
    {
        object GetDelayLoadedData(object requestData);
    }

    /// <summary>
    /// A designer that tells the field editor which fields to show and which may be changed.
    /// </summary>
    public interface IFieldItemDesigner
    {
        void NotifyFieldSelected(FieldProperties field, object[] fieldValue);
        bool IsFieldReadOnly(FieldProperties field);
        bool IsFieldHidden(FieldProperties field);
        IList<FieldProperties> SortFields(IEnumerable<FieldProperties> fields);
    }

    /// <summary>
    /// A designer that offers actions on fields.
    /// </summary>
    public interface IFieldVerbDesigner
    {
        FieldVerbCollection Verbs { get; }
        IDictionary<string, Image> VerbImages { get; }
    }

    /// <summary>
    /// Actions on a field, by name.
    /// </summary>
    public class FieldVerbCollection : Dictionary<string, Action<FieldProperties>>
    {
    }

    /// <summary>
    /// The field actions of an item: clearing a field's values.
    /// </summary>
    public class FieldVerbHelper
    {
        private readonly FieldVerbCollection verbs = new FieldVerbCollection();
        private readonly Dictionary<string, Image> images = new Dictionary<string, Image>();

        private FieldVerbHelper(object item)
        {
            FieldValueStore store = FieldStore(item);
            if (store != null)
                this.verbs[Properties.Resources.ClearField] = field => store.Remove(field.Name);
        }

        public static FieldVerbHelper Create(object item, IFieldItemDesigner designer)
        {
            return new FieldVerbHelper(item);
        }

        public FieldVerbCollection Verbs
        {
            get { return this.verbs; }
        }

        public IDictionary<string, Image> VerbImages
        {
            get { return this.images; }
        }

        private static FieldValueStore FieldStore(object item)
        {
            Document document = item as Document;
            if (document != null)
                return document.Fields.FieldValueStore;
            PropertyInfo fields = item == null ? null : item.GetType().GetProperty("Fields");
            BPFields value = fields == null ? null : fields.GetValue(item, null) as BPFields;
            return value == null ? null : value.FieldValueStore;
        }
    }

    /// <summary>
    /// The colours the property pane shows an item in.
    /// </summary>
    public class BPTheme
    {
        protected virtual Color PanelContainerBackColor { get { return SystemColors.Control; } }
        protected virtual Color PanelBackColor { get { return SystemColors.Window; } }
        protected virtual Color TitleBackColor { get { return SystemColors.ControlLight; } }
        protected virtual Color TitleGradientColor { get { return SystemColors.ControlLight; } }
        protected virtual Color TitleSelectedBackColor { get { return SystemColors.Highlight; } }
        protected virtual Color TitleSelectedGradientColor { get { return SystemColors.Highlight; } }
        protected virtual Color ButtonCheckedGradientMiddle { get { return SystemColors.ControlDark; } }
        protected virtual Color ButtonCheckedGradientEnd { get { return SystemColors.ControlDark; } }
        protected virtual Color ButtonCheckedHighlight { get { return SystemColors.ControlDark; } }
        protected virtual Color ButtonSelectedBorder { get { return SystemColors.Highlight; } }
        protected virtual Color TabBorderColor { get { return SystemColors.ControlDark; } }
        protected virtual Color TitleTextColor { get { return SystemColors.ControlText; } }
        protected virtual Color TitleSelectedTextColor { get { return SystemColors.HighlightText; } }

        public Color ContainerBackColor { get { return PanelContainerBackColor; } }
        public Color BackColor { get { return PanelBackColor; } }
        public Color TitleColor { get { return TitleBackColor; } }
        public Color SelectedTitleColor { get { return TitleSelectedBackColor; } }
        public Color TitleForeColor { get { return TitleTextColor; } }
    }
}
