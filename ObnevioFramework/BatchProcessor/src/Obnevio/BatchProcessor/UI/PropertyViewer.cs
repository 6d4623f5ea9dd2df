/*
 * Shows the current item in a pane: setting Item tells the previous item's designer it lost the
 * selection and then calls SetItem. SetItem looks up the new item's designer, lets it veto the
 * change, and then shows either a checked process list or the properties control, never both.
 * Ticking a box writes Enabled on that ProcessProxy at once. The properties control's
 * RefreshRequired reassigns the same item to rebuild the pane.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.BatchProcessor.ComponentModel.Design;
using Obnevio.UI.Properties;

namespace Obnevio.BatchProcessor.UI
{
    /// <summary>
    /// The property pane: the current item's title and its properties by category, or, for a
    /// process list, the processes with a check box each for whether it runs.
    /// </summary>
    public class PropertyViewer : BackendItemControl, IPropertyViewer
    {
        private readonly Label title = new Label { Dock = DockStyle.Top, Height = 22, Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold) };
        private readonly PropertiesControl properties = new PropertiesControl { Dock = DockStyle.Fill };
        private readonly CheckedListBox processList = new CheckedListBox { Dock = DockStyle.Fill, Visible = false, CheckOnClick = true };
        private object item;
        private BPItemDesigner designer;

        public PropertyViewer()
        {
            Name = Properties.Resources.PropertyView;
            Controls.Add(this.properties);
            Controls.Add(this.processList);
            Controls.Add(this.title);
            // Because the value equals the current item, the designer is not told it lost the
            // selection, but SetItem runs again with its before- and after-selection
            // notifications.
            this.properties.RefreshRequired += (sender, e) => Item = this.item;
            // ItemCheck fires before the box changes, so the new state is read from NewValue
            // rather than from the list.
            this.processList.ItemCheck += (sender, e) =>
            {
                ((ProcessProxy)this.processList.Items[e.Index]).Enabled = e.NewValue == CheckState.Checked;
            };
        }

        /// <summary>
        /// Whether the pane fades while the item changes.
        /// </summary>
        public bool FadeOnTransition { get; set; }

        protected PropertiesControl PropertiesControl
        {
            get { return this.properties; }
        }

        protected Control ProcessList
        {
            get { return this.processList; }
        }

        /// <summary>
        /// True when the properties control has a row selected.
        /// </summary>
        protected bool IsPropertySelected
        {
            get { return this.properties.SelectedProperty != null; }
        }

        public object Item
        {
            get { return this.item; }
            set
            {
                // This compares by reference. At this point the designer is still the previous
                // item's, because SetItem replaces it afterwards.
                if (this.designer != null && value != this.item)
                    this.designer.NotifyLostSelection();
                this.item = value;
                SetItem(value);
            }
        }

        protected virtual void SetItem(object item)
        {
            // The designer is stored before the veto check. If NotifyBeforeSelected returns false,
            // the controls keep showing their old content while item and designer already refer to
            // the new item.
            this.designer = BPItemDesigner.GetDesigner(item);
            if (this.designer != null && !this.designer.NotifyBeforeSelected())
                return;
            ProcessList processes = item as ProcessList;
            this.processList.Visible = processes != null;
            this.properties.Visible = processes == null;
            // Without a designer the title is empty.
            this.title.Text = this.designer == null ? string.Empty : this.designer.PropertyViewerTitle;
            if (processes != null)
            {
                // The list is rebuilt on every selection, and each box starts from the process's
                // Enabled value.
                this.processList.Items.Clear();
                foreach (ProcessProxy process in processes)
                    this.processList.Items.Add(process, process.Enabled);
            }
            else
            {
                this.properties.SetItem(item, this.designer);
            }
            // Reached only when the designer did not veto, so every after-notification follows a
            // before-notification that returned true.
            if (this.designer != null)
                this.designer.NotifyAfterSelected();
        }

        public void SelectProperty(string propertyName)
        {
            this.properties.SelectProperty(propertyName);
        }

        public void Save()
        {
            // Only the properties control has pending edits, because process-list ticks are
            // applied as they happen.
            this.properties.Save();
        }
    }
}
