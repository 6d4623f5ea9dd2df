/*
 * Builds a tabbed editor for the public properties of one object. PropertiesControl.SetItem reads
 * each property's attributes to pick, order and categorize it. It wraps each property in a
 * PropertyEditPanel, which holds a title and an IPropertyEditor: either the attribute-named
 * control or a ValueEditor. An edit flows from the editor, which writes the property and raises
 * ValueChanged, through the panel, which records the value now shown. PropertiesControl then tells
 * the designer the old and new values and may ask for the item to be shown again. The panels last
 * as long as the item; only the selected category's panels sit in the scrolling body, while
 * title-located panels stay in the header.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Obnevio.BatchProcessor.ComponentModel.Design;
using Obnevio.ComponentModel;

namespace Obnevio.UI.Properties
{
    /// <summary>
    /// A control that edits one property of an item. The pane gives it the item and the property;
    /// the control raises ValueChanged once it has changed the item, and Save applies what is
    /// still being typed.
    /// </summary>
    public interface IPropertyEditor
    {
        event EventHandler ValueChanged;
        void SetItem(object item, PropertyInfo property, bool readOnly);
        void Save();
    }

    /// <summary>
    /// The panel of one property: its title and its edit control, either the control the
    /// property's EditControl attribute names or one for its type.
    /// </summary>
    public class PropertyEditPanel : Panel
    {
        private readonly Label title = new Label { Dock = DockStyle.Top, Height = 18 };
        private readonly object item;
        /// <summary>
        /// The property's value as last shown or written by this panel's editor; Save compares it
        /// with the current value to detect changes made elsewhere.
        /// </summary>
        private object shown;

        public event EventHandler ValueChanged;

        public PropertyEditPanel(object item, PropertyInfo property, bool readOnly)
        {
            this.item = item;
            PropertyInfo = property;
            Dock = DockStyle.Top;
            Padding = new Padding(4, 2, 4, 4);
            DisplayNameAttribute display = (DisplayNameAttribute)Attribute.GetCustomAttribute(property, typeof(DisplayNameAttribute));
            this.title.Text = display != null ? display.DisplayName : property.Name;
            // The title's height (0: none) and font, and the margins above and below, as the property asks.
            EditPanelDisplayOptionsAttribute look = (EditPanelDisplayOptionsAttribute)Attribute.GetCustomAttribute(property, typeof(EditPanelDisplayOptionsAttribute));
            if (look != null)
            {
                // A negative TitleBarHeight keeps the 18 px default.
                if (look.TitleBarHeight >= 0)
                    this.title.Height = look.TitleBarHeight;
                // The font is replaced whenever the attribute is present, using its size and style
                // on the current family.
                this.title.Font = new Font(this.title.Font.FontFamily, look.TitleFontSize, look.TitleFontStyle);
                // MarginTop and MarginBottom add to the default 2 px top and 4 px bottom padding.
                Padding = new Padding(Padding.Left, Padding.Top + look.MarginTop, Padding.Right, Padding.Bottom + look.MarginBottom);
            }
            EditControlAttribute edit = (EditControlAttribute)Attribute.GetCustomAttribute(property, typeof(EditControlAttribute));
            Type type = edit == null ? null : edit.EditControlType;
            // An EditControl type that is not an IPropertyEditor is ignored and a ValueEditor is
            // used instead. A type that is an IPropertyEditor but not a Control makes the cast
            // below throw; PropertiesControl then reports the error and skips the property.
            IPropertyEditor editor = type != null && typeof(IPropertyEditor).IsAssignableFrom(type)
                ? (IPropertyEditor)Activator.CreateInstance(type)
                : new ValueEditor();
            // SetItem runs before shown is read and before the handler is attached, so anything
            // the editor does while setting up is not forwarded as a change.
            editor.SetItem(item, property, readOnly);
            this.shown = property.GetValue(item, null);
            editor.ValueChanged += (sender, e) =>
            {
                // shown follows each edit so a later Save treats the value as the editor's own.
                // The event is forwarded with the panel as sender.
                this.shown = property.GetValue(item, null);
                if (ValueChanged != null)
                    ValueChanged(this, e);
            };
            Editor = editor;
            EditControl = (Control)editor;
            EditControl.Dock = DockStyle.Top;
            // Both are top-docked; the title, added last, is laid out first and so sits above the
            // edit control.
            Controls.Add(EditControl);
            Controls.Add(this.title);
            // The height is title plus editor plus vertical padding, recomputed on each editor
            // resize. For example, an 18 px title, a 22 px editor and 2+4 px padding give 46.
            Height = this.title.Height + EditControl.Height + Padding.Vertical;
            EditControl.SizeChanged += (sender, e) => Height = this.title.Height + EditControl.Height + Padding.Vertical;
            // Forwarding Enter lets PropertiesControl select this panel when its editor takes
            // focus.
            EditControl.Enter += (sender, e) => OnEnter(e);
        }

        public PropertyInfo PropertyInfo { get; private set; }
        public Control EditControl { get; private set; }
        public IPropertyEditor Editor { get; private set; }

        /// <summary>
        /// Applies what is still being typed, unless the value was set elsewhere since the editor
        /// showed it (its text is then older than the value).
        /// </summary>
        public void Save()
        {
            // For example, the editor shows 5, and code elsewhere then sets the property to 7.
            // shown is still 5, so the editor's text is not written over the 7.
            if (object.Equals(PropertyInfo.GetValue(this.item, null), this.shown))
                Editor.Save();
        }

        public void ShowSelected(bool selected, Color back, Color selectedBack)
        {
            // Only the title is recolored; the editor keeps its own colors.
            this.title.BackColor = selected ? selectedBack : back;
        }
    }

    /// <summary>
    /// The editor of a property of a plain type: a text box (numbers and text), a check box or a
    /// list of an enum's values; other values are shown as text.
    /// </summary>
    internal class ValueEditor : Panel, IPropertyEditor
    {
        private object item;
        private PropertyInfo property;
        private Control input;

        public event EventHandler ValueChanged;

        /// <summary>
        /// Each input gets its value before its handler is attached, so filling it in does not
        /// write the property back.
        /// </summary>
        public void SetItem(object item, PropertyInfo property, bool readOnly)
        {
            this.item = item;
            this.property = property;
            Type type = property.PropertyType;
            object value = property.GetValue(item, null);
            // readOnly, or a property without a setter, disables the input.
            bool editable = !readOnly && property.CanWrite;
            if (type == typeof(bool))
            {
                // Only exact bool reaches this branch; a bool? is not primitive and ends in a
                // read-only text box.
                CheckBox box = new CheckBox { Checked = (bool)value, Enabled = editable };
                box.CheckedChanged += (sender, e) => Apply(box.Checked);
                this.input = box;
            }
            else if (type.IsEnum)
            {
                ComboBox box = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Enabled = editable };
                box.Items.AddRange(Array.ConvertAll(Enum.GetNames(type), n => (object)n));
                // A value whose ToString is not one of the names, such as a combined flags value,
                // leaves nothing selected.
                box.SelectedItem = value == null ? null : value.ToString();
                box.SelectedIndexChanged += (sender, e) => Apply(Enum.Parse(type, (string)box.SelectedItem));
                this.input = box;
            }
            else
            {
                // Strings, primitive types such as int, double or char, and decimal are editable.
                // Any other type, such as DateTime or a nullable type, is shown by ToString and
                // read-only.
                bool text = type == typeof(string) || type.IsPrimitive || type == typeof(decimal);
                TextBox box = new TextBox { Text = value == null ? string.Empty : value.ToString(), ReadOnly = !(editable && text) };
                // Typed text is applied when the box loses focus or when Save is called, never per
                // keystroke.
                box.Leave += (sender, e) => Save();
                this.input = box;
            }
            this.input.Dock = DockStyle.Fill;
            Height = this.input.Height + 2;
            Controls.Add(this.input);
        }

        public void Save()
        {
            TextBox box = this.input as TextBox;
            // Check boxes and lists apply each change at once, so only an editable text box can
            // have anything pending.
            if (box == null || box.ReadOnly)
                return;
            object current = this.property.GetValue(this.item, null);
            // Comparing as text skips needless writes: a value of 5 with the text "5" writes
            // nothing and raises no ValueChanged.
            if ((current == null ? string.Empty : current.ToString()) == box.Text)
                return;
            try
            {
                // Convert.ChangeType parses with the current culture, so "12" becomes 12 for an
                // int property. "abc" or an empty text on an int throws FormatException, and the
                // box gets the old value back. Other exceptions, such as OverflowException for
                // "300" on a byte, are not caught here.
                Apply(Convert.ChangeType(box.Text, this.property.PropertyType));
            }
            catch (FormatException)
            {
                box.Text = current == null ? string.Empty : current.ToString();
            }
        }

        private void Apply(object value)
        {
            // The property is written before ValueChanged is raised, so listeners read the new
            // value.
            this.property.SetValue(this.item, value, null);
            if (ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Shows an item's properties in categories (tabs), each property in its own panel, in the
    /// order of their Sortable attribute. Properties marked not browsable or not designer-visible
    /// are left out; those whose edit control sits in the title are shown above the categories.
    /// A change to a property marked RefreshProperties asks for the item to be shown again.
    /// </summary>
    public class PropertiesControl : UserControl
    {
        private readonly Panel header = new Panel { Dock = DockStyle.Top, AutoSize = true };
        private readonly FlowLayoutPanel tabs = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
        private readonly Panel body = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
        /// <summary>
        /// Category names in tab order. EditPanelHeader's names come first, then new names as they
        /// are met in the sorted properties; names left without panels are removed.
        /// </summary>
        private readonly List<string> categories = new List<string>();
        private readonly List<PropertyEditPanel> panels = new List<PropertyEditPanel>();
        /// <summary>
        /// Maps each panel to its category; null marks a panel shown in header instead of under a
        /// tab.
        /// </summary>
        private readonly Dictionary<PropertyEditPanel, string> panelCategories = new Dictionary<PropertyEditPanel, string>();
        private object item;
        private BPItemDesigner designer;
        /// <summary>
        /// Changed only through the SelectedCategory setter, which needs a name from categories,
        /// apart from SetItem's reset to null.
        /// </summary>
        private string selectedCategory;
        private PropertyEditPanel selectedProperty;

        public event EventHandler CategoryChanged;

        /// <summary>
        /// Raised after a property marked RefreshProperties changed: the item is to be shown again.
        /// </summary>
        public event EventHandler RefreshRequired;
        public event EventHandler<Obnevio.ChangedEventArgs<PropertyEditPanel>> SelectedPropertyChanged;

        /// <summary>
        /// body is added first, so header, added last, is docked first at the top, with tabs under
        /// it and body filling the rest.
        /// </summary>
        public PropertiesControl()
        {
            NoShowCategories = new List<string>();
            Controls.Add(this.body);
            Controls.Add(this.tabs);
            Controls.Add(this.header);
        }

        /// <summary>
        /// Categories whose tabs are not shown (their panels still are, when selected); they
        /// apply to the item shown until another item is.
        /// </summary>
        public List<string> NoShowCategories { get; set; }

        /// <summary>
        /// The panels of the shown category.
        /// </summary>
        public IList<PropertyEditPanel> SettingPanels
        {
            // FindAll returns a new List, which ShowCategory casts back to. While selectedCategory
            // is null, the match picks the header panels' null key.
            get { return this.panels.FindAll(p => this.panelCategories[p] == this.selectedCategory); }
        }

        public PropertyEditPanel SelectedProperty
        {
            get { return this.selectedProperty; }
        }

        public string SelectedCategory
        {
            get { return this.selectedCategory; }
            set
            {
                // A name not among the categories is ignored, as is the current one. The equality
                // check also ends the loop when ShowCategory re-checks a tab whose CheckedChanged
                // sets this property again.
                if (value == this.selectedCategory || !this.categories.Contains(value))
                    return;
                this.selectedCategory = value;
                ShowCategory();
                if (CategoryChanged != null)
                    CategoryChanged(this, EventArgs.Empty);
            }
        }

        public int IndexOfCategory(string category)
        {
            return this.categories.IndexOf(category);
        }

        public string CategoryAtIndex(int index)
        {
            // An out-of-range index gives null instead of throwing.
            return index >= 0 && index < this.categories.Count ? this.categories[index] : null;
        }

        /// <summary>
        /// Shows the item's properties, with read-only state, theme and starting category from
        /// its designer.
        /// </summary>
        public void SetItem(object item, BPItemDesigner designer)
        {
            // NoShowCategories survives only when the same item is shown again, for example after
            // RefreshRequired.
            if (item != this.item)
                NoShowCategories = new List<string>();
            this.item = item;
            this.designer = designer;
            this.tabs.Controls.Clear();
            this.body.Controls.Clear();
            this.header.Controls.Clear();
            this.categories.Clear();
            this.panels.Clear();
            this.panelCategories.Clear();
            // All old panels are dropped from every list and container, and the selection starts
            // empty.
            this.selectedProperty = null;
            if (item == null)
                return;
            // Theme colors apply only when the designer supports a custom theme; otherwise system
            // colors are used.
            BPTheme theme = designer != null && designer.SupportCustomTheme ? designer.CustomTheme : null;
            this.body.BackColor = theme == null ? SystemColors.Control : theme.ContainerBackColor;
            EditPanelHeaderAttribute header = (EditPanelHeaderAttribute)Attribute.GetCustomAttribute(item.GetType(), typeof(EditPanelHeaderAttribute));
            // Categories named by the item's EditPanelHeader come first, in its order, before any
            // property is seen.
            if (header != null)
                this.categories.AddRange(header.Categories);
            List<PropertyInfo> properties = new List<PropertyInfo>();
            foreach (PropertyInfo property in item.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                BrowsableAttribute browsable = (BrowsableAttribute)Attribute.GetCustomAttribute(property, typeof(BrowsableAttribute));
                DesignerVisibleAttribute visible = (DesignerVisibleAttribute)Attribute.GetCustomAttribute(property, typeof(DesignerVisibleAttribute));
                bool edited = Attribute.IsDefined(property, typeof(EditControlAttribute));
                // Left out are: write-only and indexed properties, Browsable(false),
                // DesignerVisible(false) unless the property has an EditControl, and properties
                // declared directly on a Component class.
                if (!property.CanRead || property.GetIndexParameters().Length > 0 || (browsable != null && !browsable.Browsable)
                    || (visible != null && !visible.Visible && !edited) || property.DeclaringType == typeof(Component)
                    || property.DeclaringType == typeof(System.ComponentModel.Component))
                    continue;
                properties.Add(property);
            }
            // Properties without Sortable get int.MaxValue and go last. List.Sort is not stable,
            // so properties with equal order have no fixed order among themselves.
            properties.Sort((a, b) => Order(a).CompareTo(Order(b)));
            foreach (PropertyInfo property in properties)
            {
                CategoryAttribute category = (CategoryAttribute)Attribute.GetCustomAttribute(property, typeof(CategoryAttribute));
                EditControlAttribute edit = (EditControlAttribute)Attribute.GetCustomAttribute(property, typeof(EditControlAttribute));
                // Title-located properties get a null category and go to the header; the others
                // use their Category, or CategoryAttribute.Default's name.
                string name = edit != null && edit.Location == EditPanelLocation.Title ? null
                    : category == null ? CategoryAttribute.Default.Category : category.Category;
                if (name != null && !this.categories.Contains(name))
                    this.categories.Add(name);
                bool readOnly = designer != null && designer.IsPropertyReadOnly(property);
                PropertyEditPanel panel;
                try
                {
                    // A panel that fails to build is reported and its property skipped, while the
                    // rest still show.
                    panel = new PropertyEditPanel(item, property, readOnly);
                }
                catch (Exception ex)
                {
                    Obnevio.Project.BaseProject.ShowErrorMessage(ex, true);
                    continue;
                }
                panel.BackColor = theme == null ? SystemColors.Window : theme.BackColor;
                PropertyInfo changed = property;
                // before holds the value last reported to the designer for this property. Each
                // change passes (before, after) and then moves before forward, so edits 1→2→3
                // report (1,2), then (2,3).
                object before = property.GetValue(item, null);
                RefreshPropertiesAttribute refresh = (RefreshPropertiesAttribute)Attribute.GetCustomAttribute(property, typeof(RefreshPropertiesAttribute));
                panel.ValueChanged += (sender, e) =>
                {
                    object after = changed.GetValue(this.item, null);
                    if (this.designer != null)
                        this.designer.NotifyPropertyChanged(changed.Name, before, after);
                    before = after;
                    // BeginInvoke delays RefreshRequired until the current event has finished,
                    // because a handler that calls SetItem clears the panel raising it. It needs
                    // this control's window handle to exist.
                    if (refresh != null && refresh.RefreshProperties != RefreshProperties.None && RefreshRequired != null)
                        BeginInvoke(RefreshRequired, this, EventArgs.Empty);
                };
                // Focus entering any part of the panel selects it.
                panel.Enter += (sender, e) => Select(panel);
                this.panels.Add(panel);
                this.panelCategories[panel] = name;
                if (name == null)
                {
                    this.header.Controls.Add(panel);
                    // BringToFront puts each new header panel in front, so it is docked after the
                    // earlier ones and the header lists them top to bottom in sorted order.
                    panel.BringToFront();
                }
            }
            // Drops categories that got no panel, such as an EditPanelHeader name that no property
            // uses, or a category whose only panel failed to build.
            this.categories.RemoveAll(c => !this.panelCategories.ContainsValue(c));
            foreach (string category in this.categories)
            {
                // Hidden tabs stay in categories, so their category can still be selected in code.
                RadioButton tab = new RadioButton { Text = category, Appearance = Appearance.Button, AutoSize = true, Visible = !NoShowCategories.Contains(category) };
                string name = category;
                tab.CheckedChanged += (sender, e) =>
                {
                    // A tab becoming checked selects its category; a tab being unchecked does
                    // nothing.
                    if (tab.Checked)
                        SelectedCategory = name;
                };
                this.tabs.Controls.Add(tab);
            }
            // Reset so the setter below does not skip ShowCategory when the new item's category
            // has the same name as the last item's.
            this.selectedCategory = null;
            int start = designer == null ? 0 : designer.SelectedCategory;
            // The designer's saved index is used, or the first category when that index is out of
            // range. With no categories both give null, and body stays empty.
            SelectedCategory = CategoryAtIndex(start) ?? CategoryAtIndex(0);
            if (designer != null && designer.SelectedProperty != null)
                SelectProperty(designer.SelectedProperty);
        }

        private static int Order(PropertyInfo property)
        {
            SortableAttribute sortable = (SortableAttribute)Attribute.GetCustomAttribute(property, typeof(SortableAttribute));
            return sortable == null ? int.MaxValue : sortable.Order;
        }

        private void ShowCategory()
        {
            // Layout is suspended while panels are swapped, so body lays out once.
            this.body.SuspendLayout();
            this.body.Controls.Clear();
            List<PropertyEditPanel> shown = SettingPanels as List<PropertyEditPanel>;
            // Top-docked panels stack in reverse order of adding.
            for (int i = shown.Count - 1; i >= 0; i--)
                this.body.Controls.Add(shown[i]);
            foreach (RadioButton tab in this.tabs.Controls)
                tab.Checked = tab.Text == this.selectedCategory;
            this.body.ResumeLayout();
        }

        /// <summary>
        /// Selects the property's panel, showing its category.
        /// </summary>
        public void SelectProperty(string propertyName)
        {
            PropertyEditPanel panel = this.panels.Find(p => p.PropertyInfo.Name == propertyName);
            if (panel != null)
            {
                // Header panels have no category, so the current category stays shown.
                if (this.panelCategories[panel] != null)
                    SelectedCategory = this.panelCategories[panel];
                Select(panel);
            }
        }

        public void SelectFirstProperty()
        {
            IList<PropertyEditPanel> shown = SettingPanels;
            // Does nothing when the shown category has no panels.
            if (shown.Count > 0)
                Select(shown[0]);
        }

        private void Select(PropertyEditPanel panel)
        {
            // Selecting the same panel again raises no event.
            if (panel == this.selectedProperty)
                return;
            PropertyEditPanel old = this.selectedProperty;
            this.selectedProperty = panel;
            BPTheme theme = this.designer != null && this.designer.SupportCustomTheme ? this.designer.CustomTheme : null;
            foreach (PropertyEditPanel each in this.panels)
                each.ShowSelected(each == panel, theme == null ? SystemColors.Control : theme.TitleColor, theme == null ? SystemColors.ControlLight : theme.SelectedTitleColor);
            if (SelectedPropertyChanged != null)
                SelectedPropertyChanged(this, new Obnevio.ChangedEventArgs<PropertyEditPanel>(old, panel));
        }

        /// <summary>
        /// Applies what is still being typed in the shown panels (a value applied may have the
        /// item shown again, with new panels).
        /// </summary>
        public void Save()
        {
            // The loop runs over a copy, so it is not broken if this.panels is cleared while
            // saving.
            foreach (PropertyEditPanel panel in new List<PropertyEditPanel>(this.panels))
                panel.Save();
        }
    }
}
