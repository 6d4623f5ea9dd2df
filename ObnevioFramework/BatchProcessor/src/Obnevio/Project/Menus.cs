using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Obnevio.Base.Menu;

namespace Obnevio.Project
{
    /// <summary>
    /// An entry of a menu: a command (by ID), a submenu, or a separator.
    /// </summary>
    public class LfMenuItem
    {
        public string Name { get; set; }
        public string CommandId { get; set; }
        public LfMenu Menu { get; set; }
        public bool IsSeparator { get; set; }
    }

    /// <summary>
    /// The entries of a menu, in display order.
    /// </summary>
    public class LfMenuItemCollection : List<LfMenuItem>
    {
        public void Add(string commandId)
        {
            Add(new LfMenuItem { CommandId = commandId });
        }

        public void AddSeparator()
        {
            Add(new LfMenuItem { IsSeparator = true });
        }
    }

    /// <summary>
    /// A menu of the main menu bar, or a submenu.
    /// </summary>
    public class LfMenu
    {
        private readonly LfMenuItemCollection items = new LfMenuItemCollection();

        public string Name { get; set; }
        /// <summary>
        /// A name other code can find the menu by.
        /// </summary>
        public string Key { get; set; }
        public MenuItemCategory MenuCategory { get; set; }

        public LfMenuItemCollection Items
        {
            get { return this.items; }
        }

        /// <summary>
        /// Builds the menu's entries into a drop-down; commands that are not registered are
        /// skipped, and each command item shows the command's current state when it opens.
        /// </summary>
        internal void Fill(ToolStripItemCollection target)
        {
            target.Clear();
            foreach (LfMenuItem item in this.items)
            {
                if (item.IsSeparator)
                {
                    target.Add(new ToolStripSeparator());
                }
                else if (item.Menu != null)
                {
                    ToolStripMenuItem sub = new ToolStripMenuItem(item.Name);
                    LfMenu submenu = item.Menu;
                    submenu.Fill(sub.DropDownItems);
                    // A submenu's items may change after the bar is built (the toolbars list).
                    sub.DropDownOpening += (sender, e) => submenu.Fill(sub.DropDownItems);
                    target.Add(sub);
                }
                else
                {
                    Command command = BaseProject.CommandManager[item.CommandId];
                    if (command != null)
                        target.Add(new CommandMenuItem(command));
                }
            }
        }
    }

    /// <summary>
    /// A menu item that runs a command and shows its name, icon, key and state.
    /// </summary>
    internal class CommandMenuItem : ToolStripMenuItem
    {
        private readonly Command command;

        public CommandMenuItem(Command command)
        {
            this.command = command;
            ToolTipText = command.Description;
            command.Changed += (sender, e) => ShowState();
            ShowState();
        }

        private void ShowState()
        {
            Text = this.command.Name;
            Image = this.command.Icon;
            Enabled = this.command.Enabled;
            Checked = this.command.Checked;
            Visible = this.command.Visible;
            try
            {
                ShortcutKeys = this.command.Key;
            }
            catch (System.ComponentModel.InvalidEnumArgumentException)
            {
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            this.command.Click(this);
        }
    }

    /// <summary>
    /// The main menu bar: its menus, in order.
    /// </summary>
    public class LfMainMenu
    {
        private readonly List<LfMenu> menus = new List<LfMenu>();

        public LfMainMenu(string key)
        {
            Key = key;
        }

        public string Key { get; private set; }

        public List<LfMenu> Menus
        {
            get { return this.menus; }
        }

        /// <summary>
        /// Builds the menu bar; each menu refreshes its commands' state when it opens.
        /// </summary>
        public MenuStrip GenerateMenuStrip()
        {
            MenuStrip strip = new MenuStrip();
            foreach (LfMenu menu in this.menus)
            {
                ToolStripMenuItem top = new ToolStripMenuItem(menu.Name);
                LfMenu source = menu;
                source.Fill(top.DropDownItems);
                top.DropDownOpening += (sender, e) =>
                {
                    BaseProject.CommandManager.UpdateCommands(sender);
                    source.Fill(top.DropDownItems);
                };
                strip.Items.Add(top);
            }
            return strip;
        }
    }

    /// <summary>
    /// The main menus of the program, by key.
    /// </summary>
    public class MenuSystem
    {
        private readonly Dictionary<string, LfMainMenu> mainMenus = new Dictionary<string, LfMainMenu>();

        public LfMainMenu GetMainMenu(string key)
        {
            LfMainMenu menu;
            if (!this.mainMenus.TryGetValue(key, out menu))
            {
                menu = new LfMainMenu(key);
                this.mainMenus[key] = menu;
            }
            return menu;
        }
    }
}
