using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.BatchProcessor.ComponentModel.Design;
using Obnevio.UI.Properties;

namespace Obnevio.BatchProcessor.UI
{
    /// <summary>
    /// Edits the field values of an item's template: a labelled text box per field (several
    /// values of a multi-value field separated by ';'). Hidden and read-only fields follow the
    /// item's designer.
    /// </summary>
    public class FieldViewerEditPanel : TableLayoutPanel, IPropertyEditor
    {
        private readonly Dictionary<FieldProperties, TextBox> boxes = new Dictionary<FieldProperties, TextBox>();
        private BPFields fields;

        public event EventHandler ValueChanged;

        public FieldViewerEditPanel()
        {
            ColumnCount = 2;
            AutoSize = true;
        }

        public void SetItem(object item, PropertyInfo property, bool readOnly)
        {
            this.fields = (BPFields)property.GetValue(item, null);
            IFieldItemDesigner designer = BPItemDesigner.GetDesigner(item) as IFieldItemDesigner;
            IEnumerable<FieldProperties> shown = this.fields.Template.Fields;
            if (designer != null)
                shown = designer.SortFields(shown);
            foreach (FieldProperties field in shown)
            {
                if (designer != null && designer.IsFieldHidden(field))
                    continue;
                object[] values = this.fields.FieldValueStore[field.Name];
                TextBox box = new TextBox
                {
                    Width = 180,
                    Text = values == null ? string.Empty : string.Join(";", Array.ConvertAll(values, v => v == null ? string.Empty : v.ToString())),
                    ReadOnly = readOnly || this.fields.Template.IsReadOnly || (designer != null && designer.IsFieldReadOnly(field))
                };
                FieldProperties boxField = field;
                box.Leave += (sender, e) => Store(boxField, box);
                Controls.Add(new Label { Text = field.DisplayName ?? field.Name, AutoSize = true, Anchor = AnchorStyles.Left });
                Controls.Add(box);
                this.boxes[field] = box;
            }
            if (this.boxes.Count == 0)
                Controls.Add(new Label { Text = Properties.Resources.NoFields, AutoSize = true });
        }

        private void Store(FieldProperties field, TextBox box)
        {
            if (box.ReadOnly)
                return;
            object[] values = box.Text.Length == 0 ? new object[0] : Array.ConvertAll(box.Text.Split(';'), v => (object)v);
            object[] old = this.fields.FieldValueStore[field.Name];
            if (old != null && string.Join(";", Array.ConvertAll(old, v => v == null ? string.Empty : v.ToString())) == box.Text)
                return;
            this.fields.FieldValueStore[field.Name] = values;
            if (ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);
        }

        public void Save()
        {
            foreach (KeyValuePair<FieldProperties, TextBox> pair in this.boxes)
                Store(pair.Key, pair.Value);
        }
    }

    /// <summary>
    /// Edits an item's tags: a check box and comment for each of the repository's tags.
    /// </summary>
    public class TagsEditControl : FlowLayoutPanel, IPropertyEditor
    {
        private readonly List<TagEditControl> editors = new List<TagEditControl>();
        private Tags tags;

        public event EventHandler ValueChanged;

        public TagsEditControl()
        {
            FlowDirection = FlowDirection.TopDown;
            AutoSize = true;
        }

        public void SetItem(object item, PropertyInfo property, bool readOnly)
        {
            this.tags = (Tags)property.GetValue(item, null);
            foreach (TagProperties tag in this.tags.Definitions)
            {
                TagEditControl editor = new TagEditControl();
                editor.TagName = tag.Name;
                editor.TagInvariantName = tag.Name;
                editor.Description = tag.Description;
                editor.IsChecked = this.tags.TagValueStore.ContainsTag(tag.Name);
                editor.TagComment = this.tags.TagValueStore[tag.Name];
                editor.Enabled = !readOnly && !this.tags.IsReadOnly;
                editor.CheckChanged += (sender, e) => Store(editor);
                editor.TagCommentChanged += (sender, e) => Store(editor);
                this.editors.Add(editor);
                Controls.Add(editor);
            }
            if (this.editors.Count == 0)
                Controls.Add(new Label { Text = Properties.Resources.NoTags, AutoSize = true });
        }

        private void Store(TagEditControl editor)
        {
            if (editor.IsChecked)
                this.tags.TagValueStore[editor.TagInvariantName] = editor.TagComment ?? string.Empty;
            else
                this.tags.TagValueStore.Remove(editor.TagInvariantName);
            if (ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);
        }

        public void Save()
        {
        }
    }

    /// <summary>
    /// Edits a folder path: the path as text, and a button that opens the repository's folder
    /// browser through the document class.
    /// </summary>
    public class FolderPathEditControl : Panel, IPropertyEditor
    {
        private readonly TextBox path = new TextBox { Dock = DockStyle.Fill };
        private readonly Button browse = new Button { Text = "...", Dock = DockStyle.Right, Width = 28 };
        private object item;
        private PropertyInfo property;

        public event EventHandler ValueChanged;

        public FolderPathEditControl()
        {
            Height = this.path.Height + 2;
            Controls.Add(this.path);
            Controls.Add(this.browse);
            this.path.Leave += (sender, e) => Save();
            this.browse.Click += (sender, e) =>
            {
                IObnevioDocumentClass documentClass = BPManager.Instance.FindDocumentClass() as IObnevioDocumentClass;
                if (documentClass != null)
                {
                    documentClass.BrowseForFolder();
                    this.path.Text = (string)this.property.GetValue(this.item, null);
                }
            };
        }

        public void SetItem(object item, PropertyInfo property, bool readOnly)
        {
            this.item = item;
            this.property = property;
            this.path.Text = (string)property.GetValue(item, null);
            this.path.ReadOnly = readOnly;
            this.browse.Enabled = !readOnly;
        }

        public void Save()
        {
            if (this.path.ReadOnly || this.path.Text == (string)this.property.GetValue(this.item, null))
                return;
            this.property.SetValue(this.item, this.path.Text, null);
            if (ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);
        }
    }
}
