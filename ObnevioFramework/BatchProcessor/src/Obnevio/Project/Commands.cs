using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace Obnevio.Project
{
    public delegate void CommandClickHandler(object sender, CommandClickedArgs args);

    public delegate void CommandEventHandler(object source, Command e);

    /// <summary>
    /// Event data of a command click: the command and what it was clicked for.
    /// </summary>
    public class CommandClickedArgs : EventArgs
    {
        public CommandClickedArgs(Command command, object parameter)
        {
            Command = command;
            Parameter = parameter;
        }

        public Command Command { get; private set; }
        public object Parameter { get; private set; }
    }

    /// <summary>
    /// A name or description that may be a resource key, looked up when LookupResourceString is
    /// set, or the text itself.
    /// </summary>
    public class ResourceString
    {
        public ResourceString()
        {
            LookupResourceString = true;
        }

        public bool LookupResourceString { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// Rank bands that order commands within menus and toolbars.
    /// </summary>
    public static class CommandAreaOrder
    {
        public const int File = 0;
        public const int Edit = 1000;
        public const int View = 2000;
        public const int Action = 3000;
        public const int Help = 4000;
        public const int Medium = 10;
    }

    /// <summary>
    /// An action of the program, known by ID and shown as menu items and toolbar buttons. Before
    /// its items are drawn, Update lets handlers set Enabled, Checked and Visible, and EndUpdate
    /// lets later handlers override them; Click raises Clicked.
    /// </summary>
    public class Command
    {
        private readonly List<string> metadata = new List<string>();
        private readonly ResourceString resourceName = new ResourceString();
        private readonly ResourceString resourceDescription = new ResourceString();
        private bool enabled = true;
        private bool isChecked;
        private bool visible = true;
        private Keys key;
        private bool keySet;

        public event CommandClickHandler Clicked;
        public event CommandEventHandler Update;
        public event CommandEventHandler EndUpdate;
        /// <summary>
        /// Raised when Enabled, Checked, Visible, Name or the icons change, so items redraw.
        /// </summary>
        public event EventHandler Changed;

        public string ID { get; set; }

        public string Name
        {
            get { return this.resourceName.Value; }
            set { this.resourceName.Value = value; OnChanged(); }
        }

        /// <summary>
        /// The short text shown on the command's toolbar button; the name when not set.
        /// </summary>
        public string Text { get; set; }

        public string Description
        {
            get { return this.resourceDescription.Value; }
            set { this.resourceDescription.Value = value; }
        }

        public ResourceString ResourceName
        {
            get { return this.resourceName; }
        }

        public ResourceString ResourceDescription
        {
            get { return this.resourceDescription; }
        }

        /// <summary>
        /// The command's icon, as an icon resource; Icon is set from it when none was given.
        /// </summary>
        public Icon IconFile
        {
            get { return null; }
            set
            {
                if (value != null)
                {
                    using (Icon small = new Icon(value, new Size(16, 16)))
                        Icon = small.ToBitmap();
                }
            }
        }

        public Image Icon { get; set; }

        /// <summary>
        /// The command's 32-pixel image, shown on large toolbar buttons in place of Icon.
        /// </summary>
        public Image LargeIcon { get; set; }

        public bool Enabled
        {
            get { return this.enabled; }
            set { if (this.enabled != value) { this.enabled = value; OnChanged(); } }
        }

        public bool Checked
        {
            get { return this.isChecked; }
            set { if (this.isChecked != value) { this.isChecked = value; OnChanged(); } }
        }

        public bool Visible
        {
            get { return this.visible; }
            set { if (this.visible != value) { this.visible = value; OnChanged(); } }
        }

        public Keys DefaultKey { get; set; }

        /// <summary>
        /// The shortcut key: the user's choice, else DefaultKey.
        /// </summary>
        public Keys Key
        {
            get { return this.keySet ? this.key : DefaultKey; }
            set { this.key = value; this.keySet = true; }
        }

        public int SuggestedRank { get; set; }

        public IList<string> Metadata
        {
            get { return this.metadata; }
        }

        public void AddMetadata(string value)
        {
            if (!this.metadata.Contains(value))
                this.metadata.Add(value);
        }

        public bool HasMetadata(string value)
        {
            return this.metadata.Contains(value);
        }

        /// <summary>
        /// Runs the Update handlers and then the EndUpdate handlers.
        /// </summary>
        public virtual void RefreshState(object source)
        {
            try
            {
                if (Update != null)
                    Update(source, this);
                if (EndUpdate != null)
                    EndUpdate(source, this);
            }
            catch (Exception ex)
            {
                BaseProject.ShowErrorMessage(ex, true);
            }
        }

        public void Click(object sender)
        {
            Click(sender, null);
        }

        public virtual void Click(object sender, object parameter)
        {
            if (Clicked != null)
                Clicked(sender, new CommandClickedArgs(this, parameter));
        }

        protected void OnChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }

        public override string ToString()
        {
            return ID;
        }
    }

    /// <summary>
    /// A command shown as an editable text box.
    /// </summary>
    public class CommandText : Command
    {
        private string selectedText;

        public event EventHandler TextChanged;

        public string SelectedText
        {
            get { return this.selectedText; }
            set
            {
                if (this.selectedText != value)
                {
                    this.selectedText = value;
                    OnChanged();
                }
            }
        }

        /// <summary>
        /// Called by the text box when the user has changed the text.
        /// </summary>
        public void SetTextFromUser(string text)
        {
            this.selectedText = text;
            if (TextChanged != null)
                TextChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// A command shown as a drop-down list of choices.
    /// </summary>
    public class CommandChoice : CommandText
    {
        private readonly List<object> choices = new List<object>();

        public List<object> Choices
        {
            get { return this.choices; }
        }

        public object SelectedObject { get; set; }

        /// <summary>
        /// Raised when the user picks a choice.
        /// </summary>
        public event EventHandler SelectionChanged;

        internal void OnSelectionChanged()
        {
            if (SelectionChanged != null)
                SelectionChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Whether text that is not one of the choices may be typed in.
        /// </summary>
        public bool AllowCustomEdit { get; set; }
    }

    /// <summary>
    /// A command that stands for a group of commands, shown as a drop-down of them.
    /// </summary>
    public class CommandGroup : Command
    {
        private readonly List<Command> items = new List<Command>();

        public IList<Command> Items
        {
            get { return this.items; }
        }
    }

    /// <summary>
    /// All commands of the program by ID.
    /// </summary>
    public class CommandManager
    {
        private readonly Dictionary<string, Command> commands = new Dictionary<string, Command>();
        private readonly List<Command> ordered = new List<Command>();

        public event CommandEventHandler CommandAdded;

        /// <summary>
        /// The command with the ID, or null when there is none.
        /// </summary>
        public Command this[string id]
        {
            get
            {
                Command command;
                return id != null && this.commands.TryGetValue(id, out command) ? command : null;
            }
        }

        public IList<Command> Commands
        {
            get { return this.ordered; }
        }

        /// <summary>
        /// Where the user's shortcut keys are kept between runs.
        /// </summary>
        public string DefaultCommandFile { get; set; }

        /// <summary>
        /// Adds the command and returns its index, or -1 when a command with its ID is already
        /// there.
        /// </summary>
        public int Add(Command command)
        {
            if (command.ID == null || this.commands.ContainsKey(command.ID))
                return -1;
            this.commands[command.ID] = command;
            this.ordered.Add(command);
            if (CommandAdded != null)
                CommandAdded(this, command);
            return this.ordered.Count - 1;
        }

        /// <summary>
        /// Runs the update of every command, so that their items show the current state.
        /// </summary>
        public void UpdateCommands(object source)
        {
            foreach (Command command in this.ordered.ToArray())
                command.RefreshState(source);
        }

        /// <summary>
        /// Finds the command a shortcut key runs.
        /// </summary>
        public Command FindByKey(Keys key)
        {
            if (key == Keys.None)
                return null;
            return this.ordered.Find(c => c.Key == key);
        }

        /// <summary>
        /// Writes each command's ID and shortcut key.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("Commands");
            foreach (Command command in this.ordered)
            {
                writer.WriteStartElement("Command");
                writer.WriteAttributeString("ID", command.ID);
                writer.WriteAttributeString("Key", command.Key.ToString());
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads shortcut keys written by WriteXml; IDs without a command are skipped.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Command")
                {
                    Command command = this[reader.GetAttribute("ID")];
                    Keys key;
                    if (command != null && Enum.TryParse(reader.GetAttribute("Key"), out key))
                        command.Key = key;
                }
            }
        }
    }
}
