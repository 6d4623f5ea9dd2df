using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace Obnevio.Project
{
    public enum LfToolbarItemType
    {
        Button,
        Separator,
        TextLabel,
        TextBox,
        ComboBox
    }

    /// <summary>
    /// An item of a toolbar: a command's button, a separator, a label, a text box or a list.
    /// </summary>
    public class LfToolbarItem
    {
        public LfToolbarItem()
        {
            Visible = true;
            Enabled = true;
        }

        public LfToolbarItem(Command command)
            : this()
        {
            Command = command;
        }

        public Command Command { get; protected set; }
        public string Name { get; set; }
        public LfToolbarItemType ItemType { get; set; }
        /// <summary>
        /// The item a label belongs to.
        /// </summary>
        public LfToolbarItem LinkedItem { get; set; }
        public bool ShowText { get; set; }
        public bool ShowTextOnRight { get; set; }
        public bool Visible { get; set; }
        public bool Enabled { get; set; }
        /// <summary>
        /// The width of a text box or list item.
        /// </summary>
        public int Size { get; set; }
    }

    /// <summary>
    /// A toolbar text box, bound to a text command.
    /// </summary>
    public class LfToolbarTextBoxItem : LfToolbarItem
    {
        public event EventHandler TextChanged;

        public LfToolbarTextBoxItem()
            : this(new CommandText())
        {
        }

        public LfToolbarTextBoxItem(CommandText command)
            : base(command)
        {
            ItemType = LfToolbarItemType.TextBox;
            command.TextChanged += (sender, e) =>
            {
                if (TextChanged != null)
                    TextChanged(this, e);
            };
        }

        public string SelectedText
        {
            get { return ((CommandText)Command).SelectedText; }
            set { ((CommandText)Command).SelectedText = value; }
        }
    }

    /// <summary>
    /// A toolbar drop-down list, bound to a choice command.
    /// </summary>
    public class LfToolbarComboBoxItem : LfToolbarTextBoxItem
    {
        /// <summary>
        /// Raised when a choice is picked from the list.
        /// </summary>
        public event EventHandler SelectionChanged;

        public LfToolbarComboBoxItem(CommandChoice command)
            : base(command)
        {
            ItemType = LfToolbarItemType.ComboBox;
            command.SelectionChanged += (sender, e) =>
            {
                if (SelectionChanged != null)
                    SelectionChanged(this, e);
            };
        }

        public CommandChoice CommandChoice
        {
            get { return (CommandChoice)Command; }
        }

        /// <summary>
        /// Whether text that is not a choice may be typed.
        /// </summary>
        public bool AllowUserEdit
        {
            get { return CommandChoice.AllowCustomEdit; }
            set { CommandChoice.AllowCustomEdit = value; }
        }

        /// <summary>
        /// Whether the choices are filled only when the list is first opened (by the command's
        /// update).
        /// </summary>
        public bool DelayLoad { get; set; }
    }

    /// <summary>
    /// A caption shown before another toolbar item.
    /// </summary>
    public class LfToolbarLabel : LfToolbarItem
    {
        public LfToolbarLabel(string text, LfToolbarItem linkedItem)
            : base(new Command())
        {
            Name = text;
            Command.Name = text;
            ItemType = LfToolbarItemType.TextLabel;
            LinkedItem = linkedItem;
        }
    }

    /// <summary>
    /// The items of a toolbar, in order.
    /// </summary>
    public class LfToolbarItemCollection : List<LfToolbarItem>
    {
        /// <summary>
        /// Adds a button for the command with the ID; returns -1 when no such command is
        /// registered.
        /// </summary>
        public int Add(string commandId)
        {
            Command command = BaseProject.CommandManager[commandId];
            if (command == null)
                return -1;
            return AddItem(new LfToolbarItem(command));
        }

        public new int Add(LfToolbarItem item)
        {
            return AddItem(item);
        }

        /// <summary>
        /// Adds a button that starts disabled until its command's update enables it, and hidden
        /// when asked.
        /// </summary>
        public int AddDisabled(string commandId, bool hidden = false)
        {
            int index = Add(commandId);
            if (index != -1)
            {
                this[index].Enabled = false;
                this[index].Visible = !hidden;
            }
            return index;
        }

        public void AddSeparator()
        {
            AddItem(new LfToolbarItem { ItemType = LfToolbarItemType.Separator });
        }

        private int AddItem(LfToolbarItem item)
        {
            base.Add(item);
            return Count - 1;
        }
    }

    /// <summary>
    /// A toolbar: its items and look, built into a WinForms ToolStrip.
    /// </summary>
    public class LfToolbar
    {
        private readonly LfToolbarItemCollection items = new LfToolbarItemCollection();
        private ToolStrip strip;
        private bool visible = true;
        private bool largeIcon;
        private bool showText;

        public LfToolbar(string id)
        {
            Id = id;
            Name = id;
        }

        public string Id { get; private set; }
        public string Name { get; set; }

        public LfToolbarItemCollection Items
        {
            get { return this.items; }
        }

        public bool Visible
        {
            get { return this.visible; }
            set
            {
                this.visible = value;
                if (this.strip != null)
                    this.strip.Visible = value;
            }
        }

        public bool LargeIcon
        {
            get { return this.largeIcon; }
            set
            {
                this.largeIcon = value;
                if (this.strip != null)
                    this.strip.ImageScalingSize = value ? new Size(32, 32) : new Size(16, 16);
            }
        }

        public bool ShowText
        {
            get { return this.showText; }
            set
            {
                this.showText = value;
                if (this.strip != null)
                {
                    foreach (ToolStripItem item in this.strip.Items)
                    {
                        if (item is CommandToolStripButton)
                            item.DisplayStyle = value ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Image;
                    }
                }
            }
        }

        public ToolStrip ToolStrip
        {
            get { return this.strip; }
        }

        /// <summary>
        /// Writes which items are shown.
        /// </summary>
        public void Save(XmlWriter writer)
        {
            foreach (LfToolbarItem item in this.items)
            {
                if (item.Command == null || item.Command.ID == null)
                    continue;
                writer.WriteStartElement("Item");
                writer.WriteAttributeString("Id", item.Command.ID);
                writer.WriteAttributeString("Visible", item.Visible.ToString());
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Reads what Save wrote, up to the end tag of the enclosing element, which it leaves the
        /// reader on.
        /// </summary>
        public void LoadSettings(XmlReader reader)
        {
            while (reader.NodeType != XmlNodeType.EndElement && !reader.EOF)
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Item")
                {
                    string id = reader.GetAttribute("Id");
                    bool shown;
                    if (bool.TryParse(reader.GetAttribute("Visible"), out shown))
                    {
                        LfToolbarItem item = this.items.Find(i => i.Command != null && i.Command.ID == id);
                        if (item != null)
                            item.Visible = shown;
                    }
                }
                reader.Read();
            }
            if (this.strip != null)
                GenerateToolStrip(this, this.strip.AllowItemReorder);
        }

        /// <summary>
        /// Builds (or rebuilds) the toolbar's ToolStrip; its buttons run their commands and show
        /// the commands' state.
        /// </summary>
        public static ToolStrip GenerateToolStrip(LfToolbar toolbar, bool allowItemReorder)
        {
            ToolStrip strip = toolbar.strip ?? new ToolStrip();
            strip.SuspendLayout();
            strip.Items.Clear();
            strip.Name = toolbar.Name;
            strip.Text = toolbar.Name;
            strip.AllowItemReorder = allowItemReorder;
            // A strip takes its row's width: under Mono a panel sizes a strip once, as it joins, by
            // its buttons measured before they are laid out (without their images), and the last
            // ones did not fit.
            strip.Stretch = true;
            strip.Visible = toolbar.Visible;
            strip.ImageScalingSize = toolbar.LargeIcon ? new Size(32, 32) : new Size(16, 16);
            foreach (LfToolbarItem item in toolbar.items)
            {
                ToolStripItem stripItem = CreateItem(toolbar, item);
                if (stripItem != null)
                {
                    stripItem.Visible = item.Visible;
                    strip.Items.Add(stripItem);
                }
            }
            strip.ResumeLayout();
            toolbar.strip = strip;
            return strip;
        }

        private static ToolStripItem CreateItem(LfToolbar toolbar, LfToolbarItem item)
        {
            switch (item.ItemType)
            {
                case LfToolbarItemType.Separator:
                    return new ToolStripSeparator();
                case LfToolbarItemType.TextLabel:
                    return new ToolStripLabel(item.Name ?? (item.Command == null ? null : item.Command.Name));
                case LfToolbarItemType.TextBox:
                    return new CommandToolStripTextBox((CommandText)item.Command, item);
                case LfToolbarItemType.ComboBox:
                    return new CommandToolStripComboBox((CommandChoice)item.Command, item);
                default:
                    if (item.Command == null)
                        return null;
                    CommandToolStripButton button = new CommandToolStripButton(item.Command, item.Enabled);
                    button.DisplayStyle = toolbar.ShowText || item.ShowTextOnRight || item.ShowText
                        ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Image;
                    if (item.ShowTextOnRight)
                        button.TextImageRelation = TextImageRelation.ImageBeforeText;
                    return button;
            }
        }
    }

    /// <summary>
    /// A toolbar button that runs a command and shows its state.
    /// </summary>
    internal class CommandToolStripButton : ToolStripButton
    {
        private readonly Command command;

        public CommandToolStripButton(Command command, bool enabled)
        {
            this.command = command;
            Text = command.Text ?? command.Name;
            ToolTipText = command.Description ?? command.Name;
            Image = command.Icon;
            Enabled = enabled && command.Enabled;
            command.Changed += (sender, e) =>
            {
                Enabled = command.Enabled;
                Checked = command.Checked;
                if (!command.Visible)
                    Visible = false;
                Image = command.Icon;
            };
        }

        public override Image Image
        {
            get { return this.command != null && this.command.LargeIcon != null && Owner != null && Owner.ImageScalingSize.Height >= 32 ? this.command.LargeIcon : base.Image; }
            set { base.Image = value; }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            this.command.Click(this);
        }
    }

    /// <summary>
    /// A toolbar text box bound to a text command: the command's text is shown, and text the
    /// user enters is handed to the command when the box is left or Enter is pressed.
    /// </summary>
    internal class CommandToolStripTextBox : ToolStripTextBox
    {
        private readonly CommandText command;

        public CommandToolStripTextBox(CommandText command, LfToolbarItem item)
        {
            this.command = command;
            // The strip sizes the box by its preferred width, which under Mono is the box's minimum.
            if (item.Size > 0)
                TextBox.MinimumSize = Size = new Size(item.Size, Height);
            Text = command.SelectedText ?? string.Empty;
            ToolTipText = command.Description ?? command.Name;
            Enabled = item.Enabled;
            command.Changed += (sender, e) =>
            {
                Enabled = command.Enabled;
                if (!Focused && Text != (command.SelectedText ?? string.Empty))
                    Text = command.SelectedText ?? string.Empty;
            };
            Click += (sender, e) => command.Click(this);
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            Commit();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Enter)
                Commit();
        }

        private void Commit()
        {
            if (Text != (this.command.SelectedText ?? string.Empty))
                this.command.SetTextFromUser(Text);
        }
    }

    /// <summary>
    /// A toolbar drop-down list bound to a choice command.
    /// </summary>
    internal class CommandToolStripComboBox : ToolStripComboBox
    {
        private readonly CommandChoice command;

        public CommandToolStripComboBox(CommandChoice command, LfToolbarItem item)
        {
            this.command = command;
            if (item.Size > 0)
                Size = new Size(item.Size, Height);
            DropDownStyle = command.AllowCustomEdit ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
            Enabled = item.Enabled;
            ShowChoices();
            command.Changed += (sender, e) =>
            {
                Enabled = command.Enabled;
                ShowChoices();
            };
            DropDown += (sender, e) => this.command.RefreshState(this);
            SelectedIndexChanged += (sender, e) =>
            {
                this.command.SelectedObject = SelectedItem;
                this.command.OnSelectionChanged();
                if (Text != this.command.SelectedText)
                    this.command.SetTextFromUser(Text);
            };
        }

        private void ShowChoices()
        {
            if (Items.Count != this.command.Choices.Count)
            {
                Items.Clear();
                foreach (object choice in this.command.Choices)
                    Items.Add(choice);
            }
            if (this.command.SelectedText != null && Text != this.command.SelectedText)
                Text = this.command.SelectedText;
        }
    }

    /// <summary>
    /// Where a toolbar is docked in the main window's toolbar panels.
    /// </summary>
    public enum LfToolbarPosition
    {
        Top,
        Bottom,
        Left,
        Right
    }

    /// <summary>
    /// A toolbar's saved place: the panel and the position in it.
    /// </summary>
    public class LfToolbarLocation
    {
        public LfToolbarLocation(Point location, LfToolbarPosition position)
        {
            Location = location;
            Position = position;
        }

        public string Id { get; set; }
        public Point Location { get; set; }
        public LfToolbarPosition Position { get; set; }

        /// <summary>
        /// Orders locations by panel, then row, then column, so toolbars are placed in that order.
        /// </summary>
        public static int Compare(LfToolbarLocation x, LfToolbarLocation y)
        {
            int result = x.Position.CompareTo(y.Position);
            if (result == 0)
                result = x.Location.Y.CompareTo(y.Location.Y);
            return result != 0 ? result : x.Location.X.CompareTo(y.Location.X);
        }

        public static void WritePosition(XmlWriter writer, LfToolbarLocation location)
        {
            writer.WriteAttributeString("Position", location.Position.ToString());
            writer.WriteAttributeString("X", location.Location.X.ToString());
            writer.WriteAttributeString("Y", location.Location.Y.ToString());
        }

        /// <summary>
        /// Reads what WritePosition wrote on the current element; null when it is not there.
        /// </summary>
        public static LfToolbarLocation ReadPosition(XmlReader reader)
        {
            LfToolbarPosition position;
            int x, y;
            if (Enum.TryParse(reader.GetAttribute("Position"), out position)
                && int.TryParse(reader.GetAttribute("X"), out x) && int.TryParse(reader.GetAttribute("Y"), out y))
            {
                return new LfToolbarLocation(new Point(x, y), position);
            }
            return null;
        }
    }

    /// <summary>
    /// The IDs of the frame toolbars, also usable as an array.
    /// </summary>
    public class FrameToolbarIds : List<string>
    {
        public static implicit operator string[](FrameToolbarIds ids)
        {
            return ids.ToArray();
        }
    }

    /// <summary>
    /// The toolbars shown in the main window's frame, by ID.
    /// </summary>
    public class ToolbarSystem
    {
        private readonly Dictionary<string, LfToolbar> frameToolbars = new Dictionary<string, LfToolbar>();
        private readonly List<string> ids = new List<string>();

        public FrameToolbarIds GetFrameToolbarIDs()
        {
            FrameToolbarIds ids = new FrameToolbarIds();
            ids.AddRange(this.ids);
            return ids;
        }

        public void AddFrameToolbar(string id, LfToolbar toolbar)
        {
            if (!this.frameToolbars.ContainsKey(id))
                this.ids.Add(id);
            this.frameToolbars[id] = toolbar;
        }

        public LfToolbar GetFrameToolbar(string id)
        {
            LfToolbar toolbar;
            return this.frameToolbars.TryGetValue(id, out toolbar) ? toolbar : null;
        }
    }
}
