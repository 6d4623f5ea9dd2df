using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Obnevio.BatchProcessor;
using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.BatchProcessor.Scanning;
using Obnevio.BatchProcessor.UI;
using Obnevio.UI.Properties;
using Tests.Display;
using Xunit;

namespace Tests.UI
{
    /// <summary>The property pane (J9): the item's properties with the edit controls and designer they name.</summary>
    [Collection("Main window")]
    public class PropertyPaneTests
    {
        /// <summary>The pane's panels: the title's, then each category's (selecting each in turn).</summary>
        private static List<PropertyEditPanel> Panels(List<string> categories)
        {
            PropertiesControl pane = MainWindow.All(BPManager.Instance.PropertyViewer.Control).OfType<PropertiesControl>().Single();
            List<PropertyEditPanel> panels = MainWindow.All(pane).OfType<PropertyEditPanel>().Where(p => !pane.SettingPanels.Contains(p)).ToList();
            for (int i = 0; pane.CategoryAtIndex(i) != null; i++)
            {
                categories.Add(pane.CategoryAtIndex(i));
                pane.SelectedCategory = pane.CategoryAtIndex(i);
                panels.AddRange(pane.SettingPanels);
            }
            return panels;
        }

        private static IEnumerable<string> TreeTexts(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
                foreach (string text in new[] { node.Text }.Concat(TreeTexts(node.Nodes)))
                    yield return text;
        }

        [Fact]
        public void DefaultDocumentProperties_ShowWithTheirEditControls_AndTheNameTypedRenamesTheItem()
        {
            using (var program = new RunningProgram())
            program.OnUI(() =>
            {
                var item = (ScanningDocumentProperties)((PropertyViewer)BPManager.Instance.PropertyViewer).Item;
                var categories = new List<string>();
                List<PropertyEditPanel> panels = Panels(categories);
                Dictionary<string, Control> editors = panels.ToDictionary(p => p.PropertyInfo.Name, p => p.EditControl);

                // The controls named by type name ("…, Obnevio.BatchProcessor.UI") are created.
                Assert.IsType<DocumentNameControl>(editors["DocumentName"]);
                Assert.IsType<FolderPathEditControl>(editors["FolderPath"]);
                Assert.IsType<TemplateComboBox>(editors["Template"]);
                Assert.IsType<FieldViewerEditPanel>(editors["Fields"]);
                Assert.IsType<TagsEditControl>(editors["Tags"]);
                Assert.IsType<VolumeItemEditControl>(editors["Volume"]);
                Assert.IsType<DigitalSignatureEditControl2>(editors["Signature"]);
                Assert.IsType<DocumentPageCountEditControl>(editors["DocumentLength"]);
                // The header's categories come first; the name sits in the title, above them;
                // within a category the Sortable order holds.
                Assert.Equal(new[] { "Fields", "Tags", "Settings" }, categories.Take(3));
                Assert.Same(editors["DocumentName"], panels[0].EditControl);
                Assert.True(panels.FindIndex(p => p.PropertyInfo.Name == "Template") < panels.FindIndex(p => p.PropertyInfo.Name == "Fields"));
                // Their display options: the fields have no title, the template's is bold.
                Label Title(string property) => panels.Single(p => p.PropertyInfo.Name == property).Controls.OfType<Label>().Single();
                Assert.True(Title("Fields").Height <= 1);
                Assert.True(Title("Template").Font.Bold);

                var name = (DocumentNameControl)editors["DocumentName"];
                name.InputControl.Text = "Invoices";
                name.Save();
                Assert.Equal("Invoices", item.DocumentName);
                TreeView tree = MainWindow.All(BPManager.Instance.SessionTreeViewer.Control).OfType<TreeView>().Single();
                Assert.Contains("Invoices", TreeTexts(tree.Nodes));
            });
        }

        /// <summary>A name set elsewhere (as Basic mode's name box sets it) while the pane shows the older one is kept when the pane saves as another item is selected.</summary>
        [Fact]
        public void ANameSetElsewhere_IsKeptWhenThePaneSaves()
        {
            using (var program = new RunningProgram())
            program.OnUI(() =>
            {
                var item = (ScanningDocumentProperties)((PropertyViewer)BPManager.Instance.PropertyViewer).Item;
                item.DocumentName = "Invoices";
                BPManager.Instance.ItemProcessor.SelectItem(BPManager.Instance.CurrentSession.DocumentManager);
                Assert.Equal("Invoices", item.DocumentName);
            });
        }

        /// <summary>With properties selected on select (as the Navigation options start), the document class chosen in the session tree is shown without an error.</summary>
        [Fact]
        public void TheDocumentClassSelected_IsShownWithoutAnError()
        {
            using (var program = new RunningProgram())
            {
                program.OnUI(() => BPManager.Instance.ItemProcessor.SelectItem(ScanSession.CurrentDocumentClass));
                Assert.Same(ScanSession.CurrentDocumentClass, ((PropertyViewer)BPManager.Instance.PropertyViewer).Item);
                Assert.Empty(program.Errors);
            }
        }

        [Fact]
        public void ATemplateChosen_ShowsItsFields_AndAValueTypedThereIsTheFields()
        {
            using (var program = new RunningProgram())
            program.OnUI(() =>
            {
                var item = (ScanningDocumentProperties)((PropertyViewer)BPManager.Instance.PropertyViewer).Item;
                FieldViewerEditPanel fields = ChooseInvoice();
                Control amount = fields.Controls.OfType<Label>().Single(l => l.Text == "Amount");
                fields.Controls[fields.Controls.GetChildIndex(amount) + 1].Text = "12";
                fields.Save();
                Assert.Equal("Invoice", item.Template.Name);
                Assert.Equal(new object[] { "12" }, item.Fields.FieldValueStore["Amount"]);
            });
        }

        /// <summary>The designer's rule: scanning into a document (-d) keeps its name, template, volume and folder.</summary>
        [Fact]
        public void ScanningIntoADocument_LeavesItsNameTemplateVolumeAndFolderReadOnly()
        {
            using (var program = RunningProgram.Start("-d", "13", "-c"))
            program.OnUI(() =>
            {
                Dictionary<string, Control> editors = Panels(new List<string>()).ToDictionary(p => p.PropertyInfo.Name, p => p.EditControl);
                Assert.True(((TextBox)((DocumentNameControl)editors["DocumentName"]).InputControl).ReadOnly);
                Assert.False(editors["Template"].Enabled || editors["Volume"].Enabled);
                Assert.True(MainWindow.All(editors["FolderPath"]).OfType<TextBox>().Single().ReadOnly);
            });
        }

        /// <summary>Chooses template Invoice in the pane, which shows the item again with its fields: their editor.</summary>
        private static FieldViewerEditPanel ChooseInvoice()
        {
            var template = (TemplateComboBox)Panels(new List<string>()).Single(p => p.PropertyInfo.Name == "Template").EditControl;
            template.SelectedItem = template.Items.Cast<TemplateProperties>().Single(t => t.Name == "Invoice");
            Application.DoEvents();
            return (FieldViewerEditPanel)Panels(new List<string>()).Single(p => p.PropertyInfo.Name == "Fields").EditControl;
        }

        /// <summary>The text box of the field in the pane's fields editor.</summary>
        private static TextBox FieldBox(FieldViewerEditPanel fields, string field)
        {
            return (TextBox)fields.Controls[fields.Controls.GetChildIndex(fields.Controls.OfType<Label>().Single(l => l.Text == field)) + 1];
        }

        /// <summary>The names of the category buttons the pane shows.</summary>
        private static string[] Tabs()
        {
            PropertiesControl pane = MainWindow.All(BPManager.Instance.PropertyViewer.Control).OfType<PropertiesControl>().Single();
            return MainWindow.All(pane).OfType<RadioButton>().Where(t => t.Visible).Select(t => t.Text).ToArray();
        }

        /// <summary>
        /// With the Navigation options as they start (the document name selected, no tree item), a
        /// document shows its fields once a template is chosen; the pane's Save (as a scan starts)
        /// applies what is typed, an untouched empty field staying unset; the default properties
        /// shown next have their own categories.
        /// </summary>
        [Fact]
        public void AScannedDocument_ShowsItsNameTemplateAndFields_AndWhatIsTypedThereIsItsOwn()
        {
            using (var program = new RunningProgram())
            {
                Document document = program.Scan(new[] { program.Image(100, 100) });
                string[] defaultsTabs = null;
                program.OnUI(() =>
                {
                    BPManager.Instance.ItemProcessor.SelectItem(document);
                    ChooseInvoice();
                    Dictionary<string, Control> editors = Panels(new List<string>()).ToDictionary(p => p.PropertyInfo.Name, p => p.EditControl);
                    FieldBox((FieldViewerEditPanel)editors["Fields"], "Amount").Text = "12";
                    ((DocumentNameControl)editors["Name"]).InputControl.Text = "Invoice 12";
                    BPManager.Instance.PropertyViewer.Save();
                    BPManager.Instance.ItemProcessor.SelectItem(ScanSession.CurrentDocumentClass.DocumentProperties);
                    defaultsTabs = Tabs();
                });
                Assert.Equal("Invoice", document.Template.Name);
                Assert.Equal(new object[] { "12" }, document.Fields.FieldValueStore["Amount"]);
                Assert.False(document.Fields.FieldValueStore.ContainsField("Vendor"));
                Assert.Equal("Invoice 12", document.Name);
                Assert.Equal(new[] { "Fields", "Tags", "Settings", "Misc" }, defaultsTabs);
            }
        }

        /// <summary>
        /// Amount typed, then the Vendor box clicked: the value applied as Amount is left does not
        /// take that box away; what is typed in it, not left, is stored by Store All.
        /// </summary>
        [Fact]
        public void TheBoxClickedAfterAValueIsApplied_KeepsTheTyping_AndStoreAllStoresWhatIsStillTyped()
        {
            using (var program = new RunningProgram())
            {
                Document document = program.Scan(new[] { program.Image(100, 100) });
                program.OnUI(() =>
                {
                    BPManager.Instance.ItemProcessor.SelectItem(document);
                    FieldViewerEditPanel fields = ChooseInvoice();
                    TextBox amount = FieldBox(fields, "Amount"), vendor = FieldBox(fields, "Vendor");
                    ((PropertyViewer)BPManager.Instance.PropertyViewer).SelectProperty("Fields");
                    amount.Focus();
                    amount.Text = "7";
                    vendor.Focus();
                    Application.DoEvents();
                    Assert.True(vendor.Focused);
                    vendor.Text = "ACME";
                    MainWindow.Click("Action.StoreAll");
                });
                var repository = new LFSO120Lib.LFConnectionClass { UserName = "scanner", Password = "secret" };
                repository.Create("docs", "Records");
                var stored = (LFSO120Lib.ILFDocument)repository.Database.GetEntryByPath(@"\Records\Scans\" + document.Name);
                Assert.Equal("7", stored.FieldData.get_FieldAsString("Amount"));
                Assert.Equal("ACME", stored.FieldData.get_FieldAsString("Vendor"));
            }
        }

        /// <summary>Letters in a Number field are refused as they are typed, and Navigate → Next Error goes to their document.</summary>
        [Fact]
        public void ANumberFieldsLetters_AreMarkedAsTyped_AndNextErrorFindsTheirDocument()
        {
            using (var program = new RunningProgram())
            {
                Document first = program.Scan(new[] { program.Image(100, 100) });
                Document second = program.Scan(new[] { program.Image(100, 100) });
                program.OnUI(() =>
                {
                    BPManager.Instance.ItemProcessor.SelectItem(second);
                    FieldViewerEditPanel fields = ChooseInvoice();
                    TextBox amount = FieldBox(fields, "Amount");
                    amount.Text = "12";
                    Assert.NotEqual(System.Drawing.Color.MistyRose, amount.BackColor);
                    amount.Text = "12a";
                    Assert.Equal(System.Drawing.Color.MistyRose, amount.BackColor);
                    fields.Save();
                    BPManager.Instance.ItemProcessor.SelectItem(first);
                    MainWindow.Click("Navigate.NextError");
                });
                Assert.Same(second, BPManager.Instance.CurrentItem);
            }
        }
    }
}
