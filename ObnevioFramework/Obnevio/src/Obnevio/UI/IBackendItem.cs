using System;
using System.Drawing;
using System.Windows.Forms;

namespace Obnevio.UI
{
    /// <summary>
    /// A view the main window can dock: its control, the name and description shown on its tab,
    /// and whether it is shown.
    /// </summary>
    public interface IBackendItem
    {
        event NameChangedEventHandler NameChanged;
        event DescriptionChangedEventHandler DescriptionChanged;
        event EventHandler VisibleChanged;
        string Name { get; set; }
        string Description { get; set; }
        bool Visible { get; set; }
        Image Image { get; }
        bool IsTabbedDocument { get; }
        Control Control { get; }
    }

    /// <summary>
    /// A dockable view known by a key, under which the window layout is saved.
    /// </summary>
    public interface IBackendItemWithKey : IBackendItem
    {
        string Key { get; }
    }

    public class NameChangedEventArgs : EventArgs
    {
        public NameChangedEventArgs(string oldName, string newName)
        {
            OldName = oldName;
            NewName = newName;
        }

        public string OldName { get; private set; }
        public string NewName { get; private set; }
    }

    public class DescriptionChangedEventArgs : EventArgs
    {
        public DescriptionChangedEventArgs(string oldDescription, string newDescription)
        {
            OldDescription = oldDescription;
            NewDescription = newDescription;
        }

        public string OldDescription { get; private set; }
        public string NewDescription { get; private set; }
    }

    public delegate void NameChangedEventHandler(object sender, NameChangedEventArgs e);
    public delegate void DescriptionChangedEventHandler(object sender, DescriptionChangedEventArgs e);
}
