using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Obnevio.BatchProcessor;
using Obnevio.BatchProcessor.UI;
using Obnevio.Project;
using Obnevio.UI;

namespace Obnevio.UI
{
    public enum DockLocation
    {
        Left,
        Right,
        Top,
        Bottom,
        Fill,
        FloatingLeft,
        FloatingCenter
    }

    public enum ToolWindowState
    {
        Docked,
        DocumentWindow,
        Floating,
        AutoHide,
        Hidden
    }

    public enum ToolWindowSetting
    {
        Floating,
        DockableOutsideControlZone
    }

    /// <summary>
    /// A window whose views (IBackendItem) are docked to its sides or fill its middle. Each docked
    /// view sits in a pane with its name as title; panes docked against another view share that
    /// view's side. Closed panes are hidden and come back with Activate. The layout (how each view
    /// was docked, in order) is saved to a file and docked again from it.
    /// </summary>
    public abstract class AbstractUIForm : Form
    {
        private readonly ToolStripContainer container = new ToolStripContainer();
        private readonly Dictionary<IBackendItem, DockPane> panes = new Dictionary<IBackendItem, DockPane>();
        private readonly List<Tuple<IBackendItem, IBackendItem, DockLocation>> dockings = new List<Tuple<IBackendItem, IBackendItem, DockLocation>>();
        private readonly HashSet<IBackendItem> closed = new HashSet<IBackendItem>();
        private readonly Dictionary<IBackendItem, Size> dockedSizes = new Dictionary<IBackendItem, Size>();
        private readonly Dictionary<ToolWindowSetting, bool> toolWindowSettings = new Dictionary<ToolWindowSetting, bool>();

        protected AbstractUIForm()
        {
            this.container.Dock = DockStyle.Fill;
            Controls.Add(this.container);
            ClientSize = new Size(1000, 700);
            // A side of stacked panes is laid out at most half the window's room deep: the other half is left to the filled view.
            Control content = this.container.ContentPanel;
            content.Layout += (sender, e) =>
            {
                foreach (DockSide side in content.Controls.OfType<DockSide>())
                    side.Fit(Math.Min(side.Depth(side.Own), side.Depth(content.ClientSize) / 2));
            };
        }

        /// <summary>
        /// The window's toolbar panels around its content panel.
        /// </summary>
        public ToolStripContainer ToolStripContainer
        {
            get { return this.container; }
        }

        public void SetDockedSize(object dockedItem, Size size)
        {
            IBackendItem item = dockedItem as IBackendItem;
            if (item == null)
                return;
            this.dockedSizes[item] = size;
            DockPane pane;
            if (this.panes.TryGetValue(item, out pane))
                pane.Size = size;
        }

        /// <summary>
        /// Docks the view at a side of the window, or, when relativeTo is docked, next to it on the
        /// same side.
        /// </summary>
        public void DockTo(object dockedItem, object relativeItem, DockLocation location)
        {
            IBackendItem item = dockedItem as IBackendItem;
            IBackendItem relativeTo = relativeItem as IBackendItem;
            if (item == null)
                return;
            // A floating pane stays docked here, at the side it floats nearest to.
            if (location == DockLocation.FloatingLeft)
                location = DockLocation.Left;
            else if (location == DockLocation.FloatingCenter)
                location = DockLocation.Right;
            this.dockings.RemoveAll(d => d.Item1 == item);
            this.dockings.Add(Tuple.Create(item, relativeTo, location));
            DockPane existing;
            if (this.panes.TryGetValue(item, out existing) && existing.Parent != null)
                existing.Parent.Controls.Remove(existing);
            DockPane pane;
            if (!this.panes.TryGetValue(item, out pane))
            {
                pane = new DockPane(item);
                pane.CloseClicked += (sender, e) => CloseWindow(item);
                this.panes[item] = pane;
            }
            Size size;
            pane.Size = this.dockedSizes.TryGetValue(item, out size) ? size : new Size(250, 200);
            DockPane target;
            if (relativeTo != null && location != DockLocation.Fill && this.panes.TryGetValue(relativeTo, out target) && target.Parent != null)
            {
                // Stacked in the pane's own place: both share the side the other was docked to.
                Control host = target.Parent;
                pane.Dock = location == DockLocation.Left || location == DockLocation.Right
                    ? (location == DockLocation.Left ? DockStyle.Left : DockStyle.Right)
                    : (location == DockLocation.Top ? DockStyle.Top : DockStyle.Bottom);
                if (!(host is DockSide))
                {
                    DockSide side = new DockSide();
                    side.Dock = target.Dock;
                    int index = host.Controls.GetChildIndex(target);
                    host.Controls.Add(side);
                    host.Controls.SetChildIndex(side, index);
                    target.Dock = DockStyle.Fill;
                    side.Controls.Add(target);
                    host = side;
                }
                else
                {
                    target.Dock = DockStyle.Fill;
                }
                // How far it moves is bounded by the two panes beside it (DockSide.Give), not by the side's other panes, closed ones too.
                Splitter divider = new Splitter { Dock = pane.Dock, MinSize = short.MinValue, MinExtra = short.MinValue };
                host.Controls.Add(pane);
                host.Controls.Add(divider);
                pane.SendToBack();
                Refit();
                return;
            }
            Control content = this.container.ContentPanel;
            if (location == DockLocation.Fill)
            {
                pane.Dock = DockStyle.Fill;
                content.Controls.Add(pane);
                pane.BringToFront();
                return;
            }
            pane.Dock = (DockStyle)Enum.Parse(typeof(DockStyle), location.ToString());
            Splitter splitter = new Splitter { Dock = pane.Dock };
            content.Controls.Add(splitter);
            content.Controls.Add(pane);
            // Later sides are laid out inside the earlier ones; the filled view stays innermost.
            splitter.SendToBack();
            pane.SendToBack();
            foreach (DockPane other in this.panes.Values)
            {
                if (other.Dock == DockStyle.Fill && other.Parent == content)
                    other.BringToFront();
            }
        }

        public void SetToolWindowState(object dockedItem, ToolWindowState state)
        {
            DockPane pane;
            IBackendItem item = dockedItem as IBackendItem;
            if (item == null || !this.panes.TryGetValue(item, out pane))
                return;
            pane.ShowTitle = state != ToolWindowState.DocumentWindow;
            pane.Visible = state != ToolWindowState.Hidden;
            if (state == ToolWindowState.Hidden && this.closed.Add(item))
                Refit();
        }

        public void SetToolWindowSetting(ToolWindowSetting setting, bool value)
        {
            this.toolWindowSettings[setting] = value;
        }

        public bool GetToolWindowSetting(ToolWindowSetting setting)
        {
            bool value;
            return this.toolWindowSettings.TryGetValue(setting, out value) && value;
        }

        /// <summary>
        /// Shows each splitter whose pane (or side of panes) is shown and, in a side of stacked panes,
        /// has a shown pane docked after it, and gives each side the depth of its shown panes and splitters.
        /// </summary>
        private void Refit()
        {
            Control content = this.container.ContentPanel;
            Func<Control, bool> shown = null;
            shown = c => c is DockSide ? c.Controls.Cast<Control>().Any(shown) : c is DockPane && !this.closed.Any(item => this.panes[item] == c);
            foreach (Control host in content.Controls.OfType<DockSide>().Concat(new[] { content }))
            {
                List<Control> controls = host.Controls.Cast<Control>().ToList();
                List<Control> showing = controls.Where((c, i) => c is Splitter ? i + 1 < controls.Count && shown(controls[i + 1]) && (host == content || controls.Take(i).Any(shown)) : shown(c)).ToList();
                foreach (Splitter splitter in controls.OfType<Splitter>())
                    splitter.Visible = showing.Contains(splitter);
                DockSide side = host as DockSide;
                if (side != null)
                {
                    int depth = showing.Sum(c => side.Depth(Own(c)));
                    side.Own = new Size(depth, depth);
                }
            }
            content.PerformLayout();
        }

        /// <summary>
        /// The size a pane or side was given (docked or dragged to; a side, the depth of its shown panes), which the layout may show smaller.
        /// </summary>
        private static Size Own(Control control)
        {
            DockPanel panel = control as DockPanel;
            return panel == null ? control.Size : panel.Own;
        }

        /// <summary>
        /// Hides the view's pane.
        /// </summary>
        public void CloseWindow(object item)
        {
            DockPane pane;
            IBackendItem view = item as IBackendItem;
            if (view != null && this.panes.TryGetValue(view, out pane))
            {
                pane.Visible = false;
                if (this.closed.Add(view))
                    Refit();
            }
        }

        /// <summary>
        /// Shows the view's pane and gives it the focus.
        /// </summary>
        public void Activate(object item)
        {
            DockPane pane;
            IBackendItem view = item as IBackendItem;
            if (view != null && this.panes.TryGetValue(view, out pane))
            {
                if (this.closed.Remove(view))
                    Refit();
                pane.Visible = true;
                view.Control.Focus();
            }
        }

        public bool IsActive(object item)
        {
            DockPane pane;
            IBackendItem view = item as IBackendItem;
            return view != null && this.panes.TryGetValue(view, out pane) && pane.Visible;
        }

        /// <summary>
        /// Takes every view out of its place, shown and with its title, and forgets the sizes they
        /// were given, so that the views can be docked anew.
        /// </summary>
        public void ClearLayout()
        {
            this.container.ContentPanel.Controls.Clear();
            this.dockings.Clear();
            this.closed.Clear();
            this.dockedSizes.Clear();
            foreach (DockPane pane in this.panes.Values)
            {
                pane.Visible = true;
                pane.ShowTitle = true;
            }
        }

        /// <summary>
        /// Writes to layoutPath how each view with a key was docked, in order (its side, the view
        /// it was docked against, its size, title and whether it is shown), and the window's place
        /// to windowPath.
        /// </summary>
        public void SaveLayout(string layoutPath, string windowPath)
        {
            XElement layout = new XElement("Layout");
            foreach (Tuple<IBackendItem, IBackendItem, DockLocation> docking in this.dockings)
            {
                IBackendItemWithKey item = docking.Item1 as IBackendItemWithKey;
                IBackendItemWithKey relativeTo = docking.Item2 as IBackendItemWithKey;
                DockPane pane = this.panes[docking.Item1];
                Size size = Own(pane);
                if (item != null)
                    layout.Add(new XElement("Pane", new XAttribute("Key", item.Key), new XAttribute("Text", item.Name ?? string.Empty),
                        new XAttribute("Dock", docking.Item3), new XAttribute("DockedTo", relativeTo == null ? string.Empty : relativeTo.Key),
                        new XAttribute("Width", size.Width), new XAttribute("Height", size.Height),
                        new XAttribute("Title", pane.ShowTitle), new XAttribute("Visible", !this.closed.Contains(item))));
            }
            File.WriteAllText(layoutPath, layout.ToString());
            Rectangle bounds = WindowState == FormWindowState.Normal ? Bounds : RestoreBounds;
            File.WriteAllText(windowPath, new XElement("Window", new XAttribute("Left", bounds.Left), new XAttribute("Top", bounds.Top),
                new XAttribute("Width", bounds.Width), new XAttribute("Height", bounds.Height), new XAttribute("State", WindowState)).ToString());
        }

        /// <summary>
        /// Docks the views as SaveLayout wrote them, when it did, and puts the window back in its place.
        /// </summary>
        public void LoadLayout(string layoutPath, string windowPath, IEnumerable<IBackendItemWithKey> views)
        {
            Dictionary<string, IBackendItemWithKey> byKey = new Dictionary<string, IBackendItemWithKey>();
            foreach (IBackendItemWithKey view in views)
                byKey[view.Key] = view;
            if (File.Exists(layoutPath))
            {
                ClearLayout();
                foreach (XElement pane in XElement.Parse(File.ReadAllText(layoutPath)).Elements("Pane"))
                {
                    IBackendItemWithKey item, relativeTo;
                    if (!byKey.TryGetValue((string)pane.Attribute("Key"), out item))
                        continue;
                    byKey.TryGetValue((string)pane.Attribute("DockedTo"), out relativeTo);
                    SetDockedSize(item, new Size(Math.Max(25, (int)pane.Attribute("Width")), Math.Max(25, (int)pane.Attribute("Height"))));
                    DockTo(item, relativeTo, (DockLocation)Enum.Parse(typeof(DockLocation), (string)pane.Attribute("Dock")));
                    if (!(bool)pane.Attribute("Title"))
                        SetToolWindowState(item, ToolWindowState.DocumentWindow);
                    if (!(bool)pane.Attribute("Visible"))
                        CloseWindow(item);
                }
            }
            if (File.Exists(windowPath))
            {
                XElement window = XElement.Parse(File.ReadAllText(windowPath));
                StartPosition = FormStartPosition.Manual;
                Bounds = new Rectangle((int)window.Attribute("Left"), (int)window.Attribute("Top"), (int)window.Attribute("Width"), (int)window.Attribute("Height"));
                WindowState = (FormWindowState)Enum.Parse(typeof(FormWindowState), (string)window.Attribute("State"));
            }
        }

        /// <summary>
        /// A docked view's pane: a title bar with a close button over the view's control.
        /// </summary>
        private class DockPane : DockPanel
        {
            private readonly Panel title = new Panel();

            public event EventHandler CloseClicked;

            public DockPane(IBackendItem item)
            {
                Label caption = new Label { Text = item.Name, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
                Button close = new Button { Text = "x", Dock = DockStyle.Right, Width = 20, FlatStyle = FlatStyle.Flat };
                close.Click += (sender, e) =>
                {
                    if (CloseClicked != null)
                        CloseClicked(this, EventArgs.Empty);
                };
                this.title.Height = 20;
                this.title.Dock = DockStyle.Top;
                this.title.BackColor = SystemColors.ActiveCaption;
                this.title.Controls.Add(caption);
                this.title.Controls.Add(close);
                item.NameChanged += (sender, e) => caption.Text = e.NewName;
                Control control = item.Control;
                control.Dock = DockStyle.Fill;
                Controls.Add(control);
                Controls.Add(this.title);
            }

            private bool showTitle = true;

            public bool ShowTitle
            {
                get { return this.showTitle; }
                set { this.title.Visible = this.showTitle = value; }
            }
        }

        /// <summary>
        /// A pane or a side of panes: it keeps the size it was given (Own) where the layout shows it smaller.
        /// </summary>
        private class DockPanel : Panel
        {
            public Size Own { get; set; }

            /// <summary>
            /// A size's depth along the side the panel is docked to.
            /// </summary>
            public int Depth(Size size)
            {
                return Dock == DockStyle.Top || Dock == DockStyle.Bottom ? size.Height : size.Width;
            }

            /// <summary>
            /// Shows the panel depth deep along the side it is docked to; its own size stays.
            /// </summary>
            public void Fit(int depth)
            {
                bool tall = Dock == DockStyle.Top || Dock == DockStyle.Bottom;
                base.SetBoundsCore(Left, Top, tall ? Width : depth, tall ? depth : Height, BoundsSpecified.None);
            }

            protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
            {
                if ((specified & BoundsSpecified.Size) != 0)
                {
                    Own = new Size(width, height);
                    // A side dragged (or a pane in it) gives its shown panes the depths they are laid out at.
                    DockSide side = this as DockSide ?? Parent as DockSide;
                    if (side != null)
                        side.Give(this, side.Depth(Own));
                }
                base.SetBoundsCore(x, y, width, height, specified);
            }
        }

        /// <summary>
        /// A side of the window holding several panes stacked. Its shown panes have their own depths and the
        /// innermost (docked last) what the others and the splitters leave it; where the side is less deep than
        /// its shown panes' own depths (the innermost's too) and splitters, the panes share its depth evenly, so
        /// that none is pushed out and a pane shown into a full side gets its share.
        /// </summary>
        private class DockSide : DockPanel
        {
            /// <summary>
            /// Hands each shown pane its depth in the side laid out room deep.
            /// </summary>
            private void Share(int room, Action<DockPanel, int> hand)
            {
                List<Control> shown = Controls.Cast<Control>().Where(c => c.Visible).ToList();
                List<DockPanel> panes = shown.OfType<DockPanel>().ToList();
                if (panes.Count == 0)
                    return;
                int share = room;
                if (shown.Sum(c => Depth(Own(c))) > room)
                    share = (room - shown.OfType<Splitter>().Sum(c => Depth(c.Size))) / panes.Count;
                Func<Control, int> depth = c => c is DockPanel ? Math.Min(Depth(Own(c)), share) : Depth(c.Size);
                foreach (DockPanel pane in panes.Skip(1))
                    hand(pane, depth(pane));
                hand(panes[0], room - shown.Where(c => c != panes[0]).Sum(depth));
            }

            /// <summary>
            /// Gives the shown panes, as their own, the depths they are laid out at after the side, or a pane in it,
            /// was dragged depth deep (a side at most half the window's room): the side shares what it gains or loses among
            /// its panes in proportion to their depths; a pane takes what it gains from the next shown pane inward (or gives
            /// it what it loses) as far as both keep 25, so the others stay. The innermost takes what the others leave of the
            /// side's shown depth. No pane is given less than 25.
            /// </summary>
            public void Give(DockPanel dragged, int depth)
            {
                List<Control> shown = Controls.Cast<Control>().Where(c => c.Visible).ToList();
                List<DockPanel> panes = shown.OfType<DockPanel>().ToList();
                if (panes.Count == 0)
                    return;
                int splitters = shown.OfType<Splitter>().Sum(c => Depth(c.Size)), room = dragged == this ? Math.Min(depth, Depth(Parent.ClientSize) / 2) : Depth(Size), index = panes.IndexOf(dragged);
                if (index > 0)
                    depth = Math.Max(25, Math.Min(depth, Depth(dragged.Size) + Depth(panes[index - 1].Size) - 25));
                Func<DockPanel, int> given = p => p == dragged ? depth
                    : index > 0 && p == panes[index - 1] ? Depth(p.Size) + Depth(dragged.Size) - depth
                    : dragged == this ? Depth(p.Size) * (room - splitters) / (Depth(Size) - splitters) : Depth(p.Size);
                Action<DockPanel, int> give = (pane, d) => pane.Own = Dock == DockStyle.Top || Dock == DockStyle.Bottom ? new Size(pane.Own.Width, Math.Max(25, d)) : new Size(Math.Max(25, d), pane.Own.Height);
                foreach (DockPanel pane in panes.Skip(1))
                    give(pane, given(pane));
                give(panes[0], room - splitters - panes.Skip(1).Sum(given));
            }

            protected override void OnLayout(LayoutEventArgs levent)
            {
                Share(Depth(Size), (pane, depth) => pane.Fit(depth));
                base.OnLayout(levent);
            }
        }
    }
}

namespace Obnevio.BatchProcessor.UI
{
    /// <summary>
    /// The program's main window: its menu bar and toolbars at the top, its status bar at the
    /// bottom, and the docked views between. It keeps the paths its layout and window settings
    /// are saved to.
    /// </summary>
    public class MainForm : AbstractUIForm
    {
        public MainForm(string layoutPath, string settingsFilePath)
        {
            LayoutPath = layoutPath;
            SettingsFilePath = settingsFilePath;
            KeyPreview = true;
        }

        public string LayoutPath { get; private set; }
        public string SettingsFilePath { get; private set; }

        /// <summary>
        /// Puts the menu bar and frame toolbars in the top panel and the status bar at the bottom.
        /// </summary>
        public void SetMenuAndToolbars(MenuStrip menu, IEnumerable<BPToolbar> toolbars, BPStatusBar statusBar)
        {
            ToolStripPanel top = ToolStripContainer.TopToolStripPanel;
            List<ToolStrip> strips = new List<ToolStrip>();
            foreach (BPToolbar toolbar in toolbars)
                strips.Add(LfToolbar.GenerateToolStrip(toolbar, true));
            // A panel puts the strip added last on the first row, so rows are added bottom up.
            for (int i = strips.Count - 1; i >= 0; i--)
                top.Join(strips[i]);
            // The menu bar sits above the toolbar panel, across the window.
            MainMenuStrip = menu;
            menu.Dock = DockStyle.Top;
            Controls.Add(menu);
            if (statusBar != null)
                ToolStripContainer.BottomToolStripPanel.Join(statusBar.StatusStrip);
        }

        /// <summary>
        /// Runs the command whose shortcut key was pressed.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            Command command = BaseProject.CommandManager.FindByKey(keyData);
            if (command != null)
            {
                command.RefreshState(this);
                if (command.Enabled)
                {
                    command.Click(this);
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
