/*
 * A WPF property editor that shows a text value and, on a button click, opens it in a dialog for
 * editing as XML or C# script. The Text dependency property is bound to a property of a workflow
 * designer ModelItem. Through that binding the code finds the bound CLR property and reads its
 * TextTypeAttribute to choose the kind of text. It then writes the dialog result back to Text, so
 * the change flows to the model.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Activities.Presentation.Model;
using System.Activities.Presentation.Hosting;
using System.Windows.Forms;

namespace DormeTra.RendaVan.JobDesign.BuiltIn {
    internal partial class TextPropertyEditor : System.Windows.Controls.UserControl
    {
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(TextPropertyEditor));

        public TextPropertyEditor() {
            InitializeComponent();
        }

        public string Text {
            get {
                return (string)GetValue(TextProperty);
            }
            set {
                SetValue(TextProperty, value);
            }
        }

        /// <summary>
        /// Resolves the binding on Text to its source ModelItem and property name, looks that
        /// property up on the item's type, and returns its attribute of the given type. It returns
        /// null when Text is unbound, the source is not a ModelItem, or there is no such property.
        /// </summary>
        System.Attribute GetAttribute(System.Type type) {
            System.Activities.Presentation.Model.ModelItem x = null;
            BindingExpression e = this.GetBindingExpression(TextProperty);
            if(null != e) {
                x = e.ResolvedSource as ModelItem;
            }
            if(null != x && null != x.ItemType.GetProperty(e.ResolvedSourcePropertyName)) {
                return System.Attribute.GetCustomAttribute(x.ItemType.GetProperty(e.ResolvedSourcePropertyName), type);
            }
            return null;
        }

        void OnButtonClick(object sender, RoutedEventArgs e) {
            System.Activities.Presentation.Model.ModelItem x = null;
            BindingExpression f = this.GetBindingExpression(TextProperty);
            if(null != f) {
                x = f.ResolvedSource as ModelItem;
            }
            if(null != x) {
                System.Activities.Presentation.EditingContext y = x.GetEditingContext();
                // No editing while the designer's editing context reports read-only.
                if(null != y && y.Items.GetValue<ReadOnlyState>().IsReadOnly) {
                    return;
                }
            }

            // Properties without a TextTypeAttribute get no dialog.
            TextTypeAttribute t = GetAttribute(typeof(TextTypeAttribute)) as TextTypeAttribute;
            if(null == t) {
                return;
            }

            string s = this.Text;
            if(!string.IsNullOrEmpty(s)) {
                s = (string)s.Clone();
            }
            PersistText v = null;
            string c = null;
            // The attribute's TextType picks the PersistText subclass, the external editor from
            // user settings, and the dialog caption.
            switch(t.TextType) {
            case TextType.XML:
                v = new XMLPersistText(s, true) {
                    Editor = Properties.Settings.Default.XMLEditor,
                };
                c = "XML Script";
                break;
            case TextType.CSharp:
                v = new CSharpPersistText(s, true) {
                    Editor = Properties.Settings.Default.CSEditor,
                };
                c = "C# Script";
                break;
            }

            TextView w = new TextView(v) {
                Text = c,
            };
            // Text changes only when the dialog closes with OK; assigning it updates the bound
            // model property through the binding.
            if(w.ShowDialog() != DialogResult.OK) {
                return;
            }

            this.Text = w.PersistText.Text;
        }
    }
}
