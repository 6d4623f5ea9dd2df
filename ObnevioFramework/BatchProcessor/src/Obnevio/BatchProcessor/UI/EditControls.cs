/*
 * Supplies editors that each get an item and a property through SetItem and read the property's
 * value by reflection. When the user edits, the editor writes the value back, or into the object
 * the property holds, and raises ValueChanged. Most write only a value that differs from what is
 * stored, either when a control loses focus or its selection changes, or on Save; the tags editor
 * writes on every change. The choice lists share ChoiceEditControl, and its subclasses only supply
 * the values. Setting an editor up writes nothing back: its writing handlers are either attached
 * after the controls are filled or fire only on focus loss or a click.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.BatchProcessor.ComponentModel.Design;
using Obnevio.UI.Properties;

namespace Obnevio.BatchProcessor.UI
{
    /// <summary>
    /// Edits the field values of an item's template: a labelled text box per field (several
    /// values of a multi-value field separated by ';'). Hidden and read-only fields follow the
    /// item's designer. A value the fields' validator refuses is marked as it is typed (its box
    /// turns red, with the validator's message as its tip).
    /// </summary>
    public class FieldViewerEditPanel : TableLayoutPanel, IPropertyEditor
    {
        /// <summary>
        /// One box per shown field, kept so that Save can write every box, including one whose
        /// Leave never fired.
        /// </summary>
        private readonly Dictionary<FieldProperties, TextBox> boxes = new Dictionary<FieldProperties, TextBox>();
        /// <summary>
        /// One tooltip is shared by all boxes and carries the validator's message for a refused
        /// value.
        /// </summary>
        private readonly ToolTip refusals = new ToolTip();
        private BPFields fields;

        public event EventHandler ValueChanged;

        public FieldViewerEditPanel()
        {
            ColumnCount = 2;
            AutoSize = true;
        }

        public void SetItem(object item, PropertyInfo property, bool readOnly)
        {
            // The value is cast, not tested, so the property must hold a BPFields.
            this.fields = (BPFields)property.GetValue(item, null);
            IFieldItemDesigner designer = BPItemDesigner.GetDesigner(item) as IFieldItemDesigner;
            IEnumerable<FieldProperties> shown = this.fields.Template.Fields;
            // Without a field designer, every template field is shown in template order, editable
            // unless the panel or the template is read-only.
            if (designer != null)
                shown = designer.SortFields(shown);
            foreach (FieldProperties field in shown)
            {
                if (designer != null && designer.IsFieldHidden(field))
                    continue;
                // A field with no stored values shows an empty box. Otherwise the values are
                // joined with ';' and a null value becomes an empty part, so ["a", null, "c"]
                // shows as "a;;c".
                object[] values = this.fields.FieldValueStore[field.Name];
                TextBox box = new TextBox
                {
                    Width = 180,
                    Text = values == null ? string.Empty : string.Join(";", Array.ConvertAll(values, v => v == null ? string.Empty : v.ToString())),
                    ReadOnly = readOnly || this.fields.Template.IsReadOnly || (designer != null && designer.IsFieldReadOnly(field))
                };
                // A copy made in each iteration, so each box's handlers refer to their own field.
                FieldProperties boxField = field;
                box.Leave += (sender, e) => Store(boxField, box);
                // Validation runs on each keystroke, but the value is stored only on Leave or
                // Save.
                box.TextChanged += (sender, e) => Mark(boxField, box);
                // Checked at once, so a stored value the validator already refuses shows red
                // before any edit.
                Mark(field, box);
                Controls.Add(new Label { Text = field.DisplayName ?? field.Name, AutoSize = true, Anchor = AnchorStyles.Left });
                Controls.Add(box);
                this.boxes[field] = box;
            }
            // When no field is shown (the template has none, or all are hidden), a single note
            // takes the grid's place.
            if (this.boxes.Count == 0)
                Controls.Add(new Label { Text = Properties.Resources.NoFields, AutoSize = true });
        }

        private static object[] Values(string text)
        {
            // Splits the text back into values. An empty box gives no values rather than one empty
            // value, while "a;" gives "a" and an empty second value.
            return text.Length == 0 ? new object[0] : Array.ConvertAll(text.Split(';'), v => (object)v);
        }

        private void Mark(FieldProperties field, TextBox box)
        {
            List<Obnevio.ComponentModel.FieldValidationError> errors = new List<Obnevio.ComponentModel.FieldValidationError>();
            // With no validator, the error list stays empty and every value is accepted.
            if (this.fields.Validator != null)
                this.fields.Validator.ValidateField(field, Values(box.Text), errors);
            // Color.Empty returns the box to its default background. Only the first error's
            // message becomes the tip, and a null tip removes it.
            box.BackColor = errors.Count == 0 ? System.Drawing.Color.Empty : System.Drawing.Color.MistyRose;
            this.refusals.SetToolTip(box, errors.Count == 0 ? null : errors[0].Message);
        }

        private void Store(FieldProperties field, TextBox box)
        {
            // A read-only box is never written, not even by Save.
            if (box.ReadOnly)
                return;
            object[] old = this.fields.FieldValueStore[field.Name] ?? new object[0];
            // The text is compared with the stored values joined the way the box shows them. An
            // untouched box therefore writes nothing and raises nothing, even when Save walks
            // every box.
            if (string.Join(";", Array.ConvertAll(old, v => v == null ? string.Empty : v.ToString())) == box.Text)
                return;
            // The whole value list is replaced; editing "a;b" to "a;c" stores ["a", "c"].
            this.fields.FieldValueStore[field.Name] = Values(box.Text);
            if (ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);
        }

        public void Save()
        {
            // Writes any box that still holds an edit, such as one that has kept the focus so that
            // its Leave never fired.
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
            // Edits go straight into this Tags object's value store.
            this.tags = (Tags)property.GetValue(item, null);
            foreach (TagProperties tag in this.tags.Definitions)
            {
                TagEditControl editor = new TagEditControl();
                editor.TagName = tag.Name;
                // Both names come from the tag's Name; Store keys the value store by the invariant
                // one.
                editor.TagInvariantName = tag.Name;
                editor.Description = tag.Description;
                // A tag is checked when the store holds it, and its comment is the store's entry
                // for it.
                editor.IsChecked = this.tags.TagValueStore.ContainsTag(tag.Name);
                editor.TagComment = this.tags.TagValueStore[tag.Name];
                // The editor is disabled when either the page or the tags themselves are
                // read-only.
                editor.Enabled = !readOnly && !this.tags.IsReadOnly;
                // Check and comment changes both write at once through Store. The editor is
                // declared inside the loop, so each handler keeps its own editor.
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
            // A checked tag is stored with its comment, and a missing comment is stored as an
            // empty string. Unchecking removes the tag together with its comment.
            if (editor.IsChecked)
                this.tags.TagValueStore[editor.TagInvariantName] = editor.TagComment ?? string.Empty;
            else
                this.tags.TagValueStore.Remove(editor.TagInvariantName);
            // Raised on every change, even when the store ends up as it was.
            if (ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Nothing to do here: Store has already written every change.
        /// </summary>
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
            // Made as tall as a single text box.
            Height = this.path.Height + 2;
            Controls.Add(this.path);
            Controls.Add(this.browse);
            // A typed path is written when the box loses focus.
            this.path.Leave += (sender, e) => Save();
            this.browse.Click += (sender, e) =>
            {
                // Browsing needs the current document class; without one, the button does nothing.
                IObnevioDocumentClass documentClass = BPManager.Instance.FindDocumentClass() as IObnevioDocumentClass;
                if (documentClass != null)
                {
                    documentClass.BrowseForFolder();
                    // The box then shows the property's current value, so a later Save finds
                    // nothing to write.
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
            // Read-only or unchanged text writes nothing and raises no event.
            if (this.path.ReadOnly || this.path.Text == (string)this.property.GetValue(this.item, null))
                return;
            this.property.SetValue(this.item, this.path.Text, null);
            if (ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Edits a document name: a text box, with the session's tokens offered beside it.
    /// </summary>
    public class DocumentNameControl : Obnevio.UI.ControlWithTokens, IPropertyEditor
    {
        private readonly TextBox name = new TextBox();
        private object item;
        private PropertyInfo property;

        public event EventHandler ValueChanged;

        public DocumentNameControl()
        {
            Controls.Add(this.name);
            InputControl = this.name;
            Height = this.name.Height + 2;
            // The name is written when the box loses focus, in the same way as the folder path.
            this.name.Leave += (sender, e) => Save();
            // A chosen token is inserted wrapped in "%(" and ")", so token T becomes %(T).
            TokenSelected += (sender, e) => InsertTokenIntoTextBox(this.name, e.StringData, "%(", ")");
        }

        public void SetItem(object item, PropertyInfo property, bool readOnly)
        {
            this.item = item;
            this.property = property;
            this.name.Text = (string)property.GetValue(item, null);
            this.name.ReadOnly = readOnly;
            // Tokens are offered only when the name can be edited.
            ShowTokenList = !readOnly;
            Session session = BPManager.Instance.CurrentSession as Session;
            // Without a current Session object there is no token list.
            TokenList = session == null ? null : session.GetTokens();
        }

        public void Save()
        {
            if (this.name.ReadOnly || this.name.Text == (string)this.property.GetValue(this.item, null))
                return;
            this.property.SetValue(this.item, this.name.Text, null);
            if (ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// A drop-down list of values for a property; choosing one sets it. The base of the template,
    /// volume and page count editors.
    /// </summary>
    public abstract class ChoiceEditControl : ComboBox, IPropertyEditor
    {
        private object item;
        private PropertyInfo property;

        public event EventHandler ValueChanged;

        protected ChoiceEditControl()
        {
            // DropDownList lets the user pick only listed values, so Save only ever writes one of
            // the results of GetChoices.
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        public void SetItem(object item, PropertyInfo property, bool readOnly)
        {
            this.item = item;
            this.property = property;
            object value = property.GetValue(item, null);
            // The current value is selected when a choice equals it by object.Equals. If none
            // does, nothing is selected.
            foreach (object choice in GetChoices(item))
            {
                Items.Add(choice);
                if (object.Equals(choice, value))
                    SelectedItem = choice;
            }
            Enabled = !readOnly;
            // Hooked after the list is filled and the current value selected, so setting up does
            // not write back.
            SelectedIndexChanged += (sender, e) => Save();
        }

        /// <summary>
        /// The values the property may take.
        /// </summary>
        protected abstract IEnumerable<object> GetChoices(object item);

        public void Save()
        {
            // Nothing is written when there is no selection (the value was not among the choices
            // and nothing was picked) or when the selected value is already stored.
            if (SelectedItem == null || object.Equals(SelectedItem, this.property.GetValue(this.item, null)))
                return;
            this.property.SetValue(this.item, SelectedItem, null);
            if (ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Chooses a template: no template, or one of the repository's, which the item's designer
    /// loads when the list is made (IItemDelayLoadService).
    /// </summary>
    public class TemplateComboBox : ChoiceEditControl
    {
        protected override IEnumerable<object> GetChoices(object item)
        {
            // The first choice, an empty TemplateProperties, stands for no template.
            yield return new TemplateProperties();
            // The repository's templates come from the item designer's delay-load service, under
            // the key "Template".
            IItemDelayLoadService loader = BPItemDesigner.GetDesigner(item).GetService(typeof(IItemDelayLoadService)) as IItemDelayLoadService;
            IEnumerable<TemplateProperties> templates = loader == null ? null : loader.GetDelayLoadedData("Template") as IEnumerable<TemplateProperties>;
            // Without the service, or when its data is not a sequence of templates, only the
            // no-template choice is offered.
            foreach (TemplateProperties template in templates ?? new TemplateProperties[0])
                yield return template;
        }
    }

    /// <summary>
    /// Chooses one of the repository's volumes.
    /// </summary>
    public class VolumeItemEditControl : ChoiceEditControl
    {
        protected override IEnumerable<object> GetChoices(object item)
        {
            IObnevioDocumentClass documentClass = BPManager.Instance.FindDocumentClass() as IObnevioDocumentClass;
            // Without a document class there are no volumes, and the list stays empty.
            if (documentClass == null)
                yield break;
            // Volumes are read through the document class's connection factory and connection
            // info.
            foreach (VolumeProperties volume in ObnevioDocumentClassHelper.GetVolumes(documentClass.ConnectionFactory, documentClass.ConnectionInfo))
                yield return volume;
        }
    }

    /// <summary>
    /// The number of pages each scanned document gets (0: no limit).
    /// </summary>
    public class DocumentPageCountEditControl : NumericUpDown, IPropertyEditor
    {
        private object item;
        private PropertyInfo property;

        /// <summary>
        /// Hides NumericUpDown's own ValueChanged, so listeners hear only of counts written to the
        /// item.
        /// </summary>
        public new event EventHandler ValueChanged;

        public void SetItem(object item, PropertyInfo property, bool readOnly)
        {
            this.item = item;
            this.property = property;
            // Set before Value because NumericUpDown throws for a value above Maximum (100 by
            // default). The stored count must also be at least the default Minimum of 0.
            Maximum = int.MaxValue;
            Value = (int)property.GetValue(item, null);
            ReadOnly = readOnly;
            // ReadOnly only stops typing; an Increment of 0 also keeps the arrow buttons from
            // changing the value.
            Increment = readOnly ? 0 : 1;
            // Every change of the control's value writes through Save. The handler is hooked after
            // the initial value, so setting up writes nothing.
            base.ValueChanged += (sender, e) => Save();
        }

        public void Save()
        {
            // A read-only control or an unchanged count writes nothing; the decimal value is cast
            // to int both for comparing and for storing.
            if (ReadOnly || (int)Value == (int)this.property.GetValue(this.item, null))
                return;
            this.property.SetValue(this.item, (int)Value, null);
            if (ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Whether stored documents are signed, with the certificate (from the user's store) and the
    /// comment of the signature.
    /// </summary>
    public class DigitalSignatureEditControl2 : TableLayoutPanel, IPropertyEditor
    {
        private readonly CheckBox sign = new CheckBox { AutoSize = true, Text = Properties.Resources.SignDocument };
        private readonly ComboBox certificate = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 180 };
        private readonly TextBox comment = new TextBox { Width = 180 };
        private DigitalSignatureProperties signature;

        public event EventHandler ValueChanged;

        public DigitalSignatureEditControl2()
        {
            ColumnCount = 1;
            AutoSize = true;
            Controls.Add(this.sign);
            Controls.Add(this.certificate);
            Controls.Add(this.comment);
        }

        public void SetItem(object item, PropertyInfo property, bool readOnly)
        {
            this.signature = (DigitalSignatureProperties)property.GetValue(item, null);
            if (this.signature == null)
            {
                // An item that is not signed yet gets the signature it will be changed in.
                this.signature = new DigitalSignatureProperties();
                property.SetValue(item, this.signature, null);
            }
            // Only certificates in the current user's personal store are offered.
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            try
            {
                store.Open(OpenFlags.ReadOnly);
                foreach (X509Certificate2 each in store.Certificates)
                {
                    // Signing needs a private key, so only certificates that have one are listed,
                    // each by its thumbprint.
                    if (each.HasPrivateKey)
                        this.certificate.Items.Add(each.Thumbprint);
                }
            }
            catch (System.Security.Cryptography.CryptographicException)
            {
            }
            finally
            {
                // The store is closed whether or not opening or reading it failed. A
                // CryptographicException leaves the list holding whatever was added before it.
                store.Close();
            }
            this.sign.Checked = this.signature.SignDocument;
            // A key that is not among the listed thumbprints leaves no certificate selected.
            this.certificate.SelectedItem = this.signature.CertificateKey;
            this.comment.Text = this.signature.Comment;
            // The comment box's ReadOnly also serves as the read-only flag that Save checks for
            // the whole control.
            this.sign.Enabled = this.certificate.Enabled = !readOnly;
            this.comment.ReadOnly = readOnly;
            // Hooked after the initial values are set, so setting up does not save.
            this.sign.CheckedChanged += (sender, e) => Save();
            this.certificate.SelectedIndexChanged += (sender, e) => Save();
            this.comment.Leave += (sender, e) => Save();
        }

        public void Save()
        {
            // Null when no certificate is selected.
            string key = (string)this.certificate.SelectedItem;
            // A missing stored comment counts as empty text, since the box never holds null. When
            // nothing has changed, nothing is written or raised.
            if (this.comment.ReadOnly || (this.sign.Checked == this.signature.SignDocument && key == this.signature.CertificateKey && this.comment.Text == (this.signature.Comment ?? string.Empty)))
                return;
            this.signature.SignDocument = this.sign.Checked;
            this.signature.CertificateKey = key;
            this.signature.Comment = this.comment.Text;
            if (ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);
        }
    }
}
