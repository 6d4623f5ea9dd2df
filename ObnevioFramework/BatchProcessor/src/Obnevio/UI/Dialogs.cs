/*
 * Builds the program's modal dialogs in code: an options dialog hosting one OptionsPageBase per
 * given type, an About box, a page-number prompt and a shortcut-key editor. The options dialog
 * creates all its pages when it is built. It swaps the selected page into its host panel as the
 * list selection changes. On OK it calls ApplyChanges on only those pages that called SetDirty.
 * The shortcut dialog writes each key straight to the command objects of
 * BaseProject.CommandManager as it is pressed. Forms with a filling control add it before their
 * edge-docked controls so the edges are laid out first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Obnevio.Project;

namespace Obnevio.UI
{
    /// <summary>
    /// A page of the options dialog. SetDirty marks it changed; OnApplyChanges stores its values
    /// when the dialog's OK or Apply is pressed.
    /// </summary>
    public class OptionsPageBase : UserControl
    {
        /// <summary>
        /// Where the page is listed among the pages.
        /// </summary>
        public OptionPriorityAttribute.OptionPriority Priority { get; set; }

        /// <summary>
        /// Drawn at 16x16 beside the page's title in the list; with null, only the title is drawn.
        /// </summary>
        public Image Image { get; set; }

        /// <summary>
        /// Set by the page through SetDirty and cleared only by ApplyChanges. The dialog applies
        /// only pages where it is true, so a page that changes values without calling SetDirty has
        /// them dropped on OK.
        /// </summary>
        public bool IsDirty { get; private set; }

        protected void SetDirty()
        {
            IsDirty = true;
        }

        public void ApplyChanges()
        {
            // OnApplyChanges runs first, so if it throws, IsDirty stays true.
            OnApplyChanges();
            IsDirty = false;
        }

        /// <summary>
        /// Empty here; derived pages override it to store their values.
        /// </summary>
        protected virtual void OnApplyChanges()
        {
        }
    }

    /// <summary>
    /// The place of an options page among the pages.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class OptionPriorityAttribute : Attribute
    {
        /// <summary>
        /// With no explicit values, Display is 0 and Lowest is 3.
        /// </summary>
        public enum OptionPriority
        {
            Display,
            Normal,
            Low,
            Lowest
        }
    }

    /// <summary>
    /// The options dialog: one page per type, listed on the left by its text or its name, with its image.
    /// </summary>
    public class OptionsDialog : Form
    {
        /// <summary>
        /// Kept in the same order as pageTypes and the list's items, so a list index is also an
        /// index into this list.
        /// </summary>
        private readonly List<OptionsPageBase> pages = new List<OptionsPageBase>();

        private OptionsDialog(Type[] pageTypes, Type initial)
        {
            Text = Obnevio.BatchProcessor.Properties.Resources.OptionsTitle;
            ClientSize = new Size(640, 460);
            StartPosition = FormStartPosition.CenterParent;
            ListBox list = new ListBox { Dock = DockStyle.Left, Width = 150, DrawMode = DrawMode.OwnerDrawFixed, ItemHeight = 20 };
            Panel host = new Panel { Dock = DockStyle.Fill };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            ok.Click += (sender, e) => Apply();
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            foreach (Type type in pageTypes)
            {
                // Each type needs a public parameterless constructor and must derive from
                // OptionsPageBase; otherwise creating or casting it throws and no dialog is built.
                OptionsPageBase page = (OptionsPageBase)Activator.CreateInstance(type);
                page.Dock = DockStyle.Fill;
                this.pages.Add(page);
                // The list shows Text, falling back to Name when Text is null or empty.
                list.Items.Add(string.IsNullOrEmpty(page.Text) ? page.Name : page.Text);
            }
            // Each page is listed with its 16x16 image beside its title.
            list.DrawItem += (sender, e) =>
            {
                e.DrawBackground();
                // DrawItem can be raised with index -1, so only the background is drawn then.
                if (e.Index < 0)
                    return;
                if (this.pages[e.Index].Image != null)
                    e.Graphics.DrawImage(this.pages[e.Index].Image, e.Bounds.Left + 2, e.Bounds.Top + 2, 16, 16);
                // The text starts 22 px in: a 2 px margin, the 16 px image and a 4 px gap.
                TextRenderer.DrawText(e.Graphics, list.Items[e.Index].ToString(), e.Font, new Point(e.Bounds.Left + 22, e.Bounds.Top + 3), e.ForeColor);
                e.DrawFocusRectangle();
            };
            list.SelectedIndexChanged += (sender, e) =>
            {
                // Only the selected page is a child of host at a time; the others stay in pages
                // without a parent.
                host.Controls.Clear();
                if (list.SelectedIndex >= 0)
                    host.Controls.Add(this.pages[list.SelectedIndex]);
            };
            // host is added first, so buttons, added last, is docked first at the bottom. The list
            // then takes the left edge over the remaining height, and host fills what is left.
            Controls.Add(host);
            Controls.Add(list);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            // IndexOf gives -1 when initial is null or not among pageTypes, and the first page is
            // shown then. Setting SelectedIndex raises SelectedIndexChanged, which hosts the page;
            // with no page types nothing is selected and host stays empty.
            int start = Array.IndexOf(pageTypes, initial);
            if (this.pages.Count > 0)
                list.SelectedIndex = start < 0 ? 0 : start;
        }

        /// <summary>
        /// Runs from OK's Click handler only; Cancel or closing the window stores nothing from any
        /// page.
        /// </summary>
        private void Apply()
        {
            foreach (OptionsPageBase page in this.pages)
            {
                if (page.IsDirty)
                    page.ApplyChanges();
            }
        }

        public static DialogResult ShowOptionsDialogWithPages(IWin32Window owner, IServiceProvider services, Type[] pageTypes, Type initial)
        {
            using (OptionsDialog dialog = new OptionsDialog(pageTypes, initial))
            {
                // The owner's RightToLeft is copied only when the owner is a Control; any other
                // window leaves the dialog's default. The using block disposes the dialog once
                // ShowDialog returns.
                Control control = owner as Control;
                if (control != null)
                    dialog.RightToLeft = control.RightToLeft;
                return dialog.ShowDialog(owner);
            }
        }
    }

    /// <summary>
    /// The About box: the program's name, version and copyright, with its image.
    /// </summary>
    public class About : Form
    {
        public About(Assembly assembly, Image image)
        {
            // A null assembly falls back to the one that holds About.
            Assembly shown = assembly ?? typeof(About).Assembly;
            AssemblyName name = shown.GetName();
            object[] copyright = shown.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
            Text = Obnevio.BatchProcessor.Properties.Resources.AboutTitle;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(360, 200);
            PictureBox picture = new PictureBox { Image = image, Dock = DockStyle.Top, Height = 80, SizeMode = PictureBoxSizeMode.Zoom };
            Label text = new Label
            {
                Dock = DockStyle.Fill,
                Padding = new Padding(8),
                Text = string.Format("{0}\n{1} {2}\n{3}", BaseProject.Name ?? name.Name, Obnevio.BatchProcessor.Properties.Resources.Version, name.Version,
                    copyright.Length > 0 ? ((AssemblyCopyrightAttribute)copyright[0]).Copyright : string.Empty)
            };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            // text fills, so it is added before picture (top) and ok (bottom), which are docked
            // first.
            Controls.Add(text);
            Controls.Add(picture);
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }

    /// <summary>
    /// Asks for a page number between 1 and the page count.
    /// </summary>
    public class GotoPageDialog : Form
    {
        /// <summary>
        /// Setting Minimum to 1 also raises the box's starting value to 1.
        /// </summary>
        private readonly NumericUpDown number = new NumericUpDown { Minimum = 1, Dock = DockStyle.Top };

        public GotoPageDialog(int totalPages)
        {
            Text = Obnevio.BatchProcessor.Properties.Resources.GotoPageTitle;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(220, 60);
            // Math.Max keeps Maximum at 1 or more, so a total of 0 or less still allows page 1.
            this.number.Maximum = Math.Max(1, totalPages);
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(this.number);
            Controls.Add(ok);
            AcceptButton = ok;
        }

        public int PageNumber
        {
            get { return (int)this.number.Value; }
            // NumericUpDown.Value throws outside Minimum to Maximum, so the value is clamped
            // first: with 10 pages, 15 becomes 10 and 0 becomes 1.
            set { this.number.Value = Math.Max(this.number.Minimum, Math.Min(this.number.Maximum, value)); }
        }
    }

    /// <summary>
    /// Lets the user choose the shortcut key of each command. Commands marked with HideIndicator
    /// are not listed.
    /// </summary>
    public class ShortcutKeyDialog : Form
    {
        /// <summary>
        /// Command metadata that keeps a command out of the list.
        /// </summary>
        public const string HideIndicator = "HideFromShortcutKeys";

        public ShortcutKeyDialog()
        {
            Text = Obnevio.BatchProcessor.Properties.Resources.ShortcutKeysTitle;
            ClientSize = new Size(420, 360);
            StartPosition = FormStartPosition.CenterParent;
            ListView list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            list.Columns.Add(Obnevio.BatchProcessor.Properties.Resources.CommandColumn, 240);
            list.Columns.Add(Obnevio.BatchProcessor.Properties.Resources.KeyColumn, 150);
            foreach (Command command in BaseProject.CommandManager.Commands)
            {
                // Commands without a name are skipped as well as those with HideIndicator
                // metadata.
                if (command.HasMetadata(HideIndicator) || string.IsNullOrEmpty(command.Name))
                    continue;
                // Every & is removed from the shown name, and Keys.None shows as an empty cell.
                // Tag keeps the command for the key handler.
                ListViewItem item = new ListViewItem(new[] { command.Name.Replace("&", string.Empty), command.Key == Keys.None ? string.Empty : command.Key.ToString() }) { Tag = command };
                list.Items.Add(item);
            }
            // The key pressed while a command is selected becomes its shortcut.
            list.KeyDown += (sender, e) =>
            {
                // Pressing Ctrl, Shift or Alt alone is ignored so that a combination can be built.
                // Any other key is assigned with the modifiers held, as KeyData; for Ctrl+S,
                // KeyData.ToString() gives "S, Control".
                if (list.SelectedItems.Count == 1 && e.KeyCode != Keys.ControlKey && e.KeyCode != Keys.ShiftKey && e.KeyCode != Keys.Menu)
                {
                    Command command = (Command)list.SelectedItems[0].Tag;
                    // The command changes at once, not when OK is pressed.
                    command.Key = e.KeyData;
                    list.SelectedItems[0].SubItems[1].Text = e.KeyData.ToString();
                    e.Handled = true;
                }
            };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(list);
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
