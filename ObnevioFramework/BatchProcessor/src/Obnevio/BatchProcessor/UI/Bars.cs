using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Obnevio.Project;

namespace Obnevio.BatchProcessor.UI
{
    /// <summary>
    /// The upper toolbar of the image view: the page and zoom commands.
    /// </summary>
    public class DisplayUpperToolbar : BPToolbar
    {
        public DisplayUpperToolbar()
            : base("DisplayUpperToolbar")
        {
            Name = Properties.Resources.DisplayUpperToolbar;
            FollowAppToolbarSettings = false;
            foreach (string id in new[] { "Navigate.FirstPage", "Navigate.PreviousPage", "Navigate.NextPage", "Navigate.LastPage", null,
                "Image.ZoomIn", "Image.ZoomOut", "Image.Zoom", "Image.ZoomFitWidth", "Image.ZoomFitHeight", "Image.ZoomFitWindow" })
            {
                if (id == null)
                    Items.AddSeparator();
                else
                    Items.Add(id);
            }
        }
    }

    /// <summary>
    /// The lower toolbar of the image view: rotation and the image and text layouts.
    /// </summary>
    public class DisplayLowerToolbar : BPToolbar
    {
        public DisplayLowerToolbar()
            : base("DisplayLowerToolbar")
        {
            Name = Properties.Resources.DisplayLowerToolbar;
            FollowAppToolbarSettings = false;
            foreach (string id in new[] { "Image.Rotate270", "Image.Rotate90", "Image.Rotate180", null, "Image.PanTool", "View.Choice" })
            {
                if (id == null)
                    Items.AddSeparator();
                else
                    Items.Add(id);
            }
        }
    }

    /// <summary>
    /// The status bar: a state text and a details text.
    /// </summary>
    public class BPStatusBar
    {
        private readonly StatusStrip strip = new StatusStrip();
        private readonly ToolStripStatusLabel state = new ToolStripStatusLabel { Spring = true, TextAlign = ContentAlignment.MiddleLeft };
        private readonly ToolStripStatusLabel details = new ToolStripStatusLabel();

        public BPStatusBar()
        {
            this.strip.Items.Add(this.state);
            this.strip.Items.Add(this.details);
        }

        public StatusStrip StatusStrip
        {
            get { return this.strip; }
        }

        public string State
        {
            get { return this.state.Text; }
            set { this.state.Text = value; }
        }

        public string Details
        {
            get { return this.details.Text; }
            set { this.details.Text = value; }
        }

        public bool Visible
        {
            get { return this.strip.Visible; }
            set { this.strip.Visible = value; }
        }

        /// <summary>
        /// Ends the status of a running operation.
        /// </summary>
        public void StopStatusEvent()
        {
            State = string.Empty;
        }
    }

    /// <summary>
    /// Finds toolbars in a ToolStripContainer's panels and moves them.
    /// </summary>
    public static class ToolStripContainerHelper
    {
        private static IEnumerable<KeyValuePair<LfToolbarPosition, ToolStripPanel>> Panels(ToolStripContainer container)
        {
            yield return new KeyValuePair<LfToolbarPosition, ToolStripPanel>(LfToolbarPosition.Top, container.TopToolStripPanel);
            yield return new KeyValuePair<LfToolbarPosition, ToolStripPanel>(LfToolbarPosition.Bottom, container.BottomToolStripPanel);
            yield return new KeyValuePair<LfToolbarPosition, ToolStripPanel>(LfToolbarPosition.Left, container.LeftToolStripPanel);
            yield return new KeyValuePair<LfToolbarPosition, ToolStripPanel>(LfToolbarPosition.Right, container.RightToolStripPanel);
        }

        /// <summary>
        /// The toolbars (not menu or status bars) in the container's panels.
        /// </summary>
        public static List<ToolStrip> GetToolStrips(ToolStripContainer container)
        {
            List<ToolStrip> strips = new List<ToolStrip>();
            foreach (KeyValuePair<LfToolbarPosition, ToolStripPanel> panel in Panels(container))
            {
                foreach (Control control in panel.Value.Controls)
                {
                    ToolStrip strip = control as ToolStrip;
                    if (strip != null && !(strip is MenuStrip) && !(strip is StatusStrip))
                        strips.Add(strip);
                }
            }
            return strips;
        }

        public static ToolStrip GetToolStrip(ToolStripContainer container, string name)
        {
            return GetToolStrips(container).Find(s => s.Name == name);
        }

        /// <summary>
        /// Where the named toolbar is, or null when it is not in the container.
        /// </summary>
        public static LfToolbarLocation GetToolStripLocation(ToolStripContainer container, string name)
        {
            foreach (KeyValuePair<LfToolbarPosition, ToolStripPanel> panel in Panels(container))
            {
                foreach (Control control in panel.Value.Controls)
                {
                    if (control is ToolStrip && control.Name == name)
                        return new LfToolbarLocation(control.Location, panel.Key);
                }
            }
            return null;
        }

        public static void SetToolStripLocation(ToolStripContainer container, ToolStrip strip, LfToolbarLocation location)
        {
            foreach (KeyValuePair<LfToolbarPosition, ToolStripPanel> panel in Panels(container))
            {
                if (panel.Key == location.Position)
                {
                    panel.Value.Join(strip, location.Location);
                    return;
                }
            }
        }
    }
}
