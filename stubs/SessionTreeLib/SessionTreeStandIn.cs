// Stands in for the session tree ActiveX control itself, which cannot be created under Mono: a
// TreeView behind SessionTree whose items are addressed by string key, and which fires the
// control's events (selection, context menu, label edit, drag and drop) as .NET events.
namespace SessionTreeLib
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    public class SessionTreeStandIn : TreeView, SessionTree
    {
        // ItemAction flags: collapse, expand, toggle.
        private const int ActionCollapse = 1, ActionExpand = 2, ActionToggle = 3;

        private readonly Dictionary<string, int> styles = new Dictionary<string, int>();

        public event _DSessionTreeEvents_ShowContextMenuEventHandler ShowContextMenu;
        public event _DSessionTreeEvents_SelectionChangedEventHandler SelectionChanged;
        public event _DSessionTreeEvents_BeforeEditEventHandler BeforeEdit;
        public event _DSessionTreeEvents_EditItemEventHandler EditItem;
        public event _DSessionTreeEvents_DragStartEventHandler DragStart;
        public event _DSessionTreeEvents_DragOverNodeEventHandler DragOverNode;
        public event _DSessionTreeEvents_DragDroppedEventHandler DragDropped;

        public SessionTreeStandIn()
        {
            HideSelection = false;
            AllowDrop = true;
            ImageList = new ImageList();
            StateImageList = new ImageList();
        }

        public string GetKeyAtPoint(int x, int y, bool screen)
        {
            Point at = screen ? PointToClient(new Point(x, y)) : new Point(x, y);
            TreeNode node = GetNodeAt(at);
            return node == null ? string.Empty : node.Name;
        }

        /// <summary>
        /// Adds an item under parentKey, or at the top for an empty or unknown parent key.
        /// </summary>
        public void AddItem(string name, string key, string parentKey, int iconId)
        {
            ChildrenOf(parentKey).Add(new TreeNode(name, iconId, iconId) { Name = key });
        }

        /// <summary>
        /// Inserts an item under parentKey just after siblingKey, or first when there is none.
        /// </summary>
        public void InsertItem(string name, string key, string parentKey, string siblingKey, int iconId)
        {
            Place(new TreeNode(name, iconId, iconId) { Name = key }, parentKey, siblingKey);
        }

        public void DeleteItem(string key)
        {
            TreeNode node = Find(key);
            if (node != null)
                node.Remove();
        }

        public void DeleteItemChildren(string key)
        {
            TreeNode node = Find(key);
            if (node != null)
                node.Nodes.Clear();
        }

        /// <summary>
        /// Selects the item, firing SelectionChanged; async lets the caller return first.
        /// </summary>
        public void SelectItem(string key, bool async)
        {
            TreeNode node = Find(key);
            if (async && IsHandleCreated)
                BeginInvoke(new Action(() => SelectedNode = node));
            else
                SelectedNode = node;
        }

        public void MoveItem(string key, string newParentKey, string siblingKey)
        {
            TreeNode node = Find(key);
            if (node == null)
                return;
            bool wasSelected = SelectedNode == node;
            node.Remove();
            Place(node, newParentKey, siblingKey);
            if (wasSelected)
                SelectedNode = node;
        }

        /// <summary>
        /// Sets the item's text and image keys; a null argument leaves that part as it is.
        /// </summary>
        public void UpdateItem(string itemKey, string text, string imageKey, string selectedImageKey, string stateKey)
        {
            TreeNode node = Find(itemKey);
            if (node == null)
                return;
            if (text != null)
                node.Text = text;
            if (imageKey != null)
                node.ImageKey = imageKey;
            if (selectedImageKey != null)
                node.SelectedImageKey = selectedImageKey;
            if (stateKey != null)
                node.StateImageKey = stateKey;
        }

        /// <summary>
        /// Starts editing the item's label (BeforeEdit, then EditItem when done).
        /// </summary>
        public void RenameItem(string itemKey)
        {
            TreeNode node = Find(itemKey);
            if (node == null)
                return;
            LabelEdit = true;
            node.BeginEdit();
        }

        public void ItemAction(string itemKey, int itemActionFlag)
        {
            TreeNode node = Find(itemKey);
            if (node == null)
                return;
            if (itemActionFlag == ActionCollapse || (itemActionFlag == ActionToggle && node.IsExpanded))
                node.Collapse();
            else if (itemActionFlag == ActionExpand || itemActionFlag == ActionToggle)
                node.Expand();
        }

        /// <summary>
        /// Adds an icon under key, to the state images when state is set.
        /// </summary>
        public void AddImage(string key, IntPtr iconHandle, bool state)
        {
            (state ? StateImageList : ImageList).Images.Add(key, Icon.FromHandle(iconHandle).ToBitmap());
        }

        public bool IsImage(string key, bool state)
        {
            return (state ? StateImageList : ImageList).Images.ContainsKey(key);
        }

        /// <summary>
        /// Greys the item out (or back), with its descendants down to maxDepth levels when recurse
        /// is set.
        /// </summary>
        public void GrayOutItem(string itemKey, bool gray, bool recurse, int maxDepth)
        {
            TreeNode node = Find(itemKey);
            if (node != null)
                GrayOut(node, gray, recurse ? maxDepth : 0);
        }

        public int GetItemStyle(string itemKey, int mask)
        {
            int style;
            return styles.TryGetValue(itemKey, out style) ? style & mask : 0;
        }

        public void SetItemStyle(string itemKey, int style, int mask)
        {
            styles[itemKey] = (GetItemStyle(itemKey, ~mask)) | (style & mask);
        }

        private TreeNode Find(string key)
        {
            TreeNode[] found = string.IsNullOrEmpty(key) ? new TreeNode[0] : Nodes.Find(key, true);
            return found.Length == 0 ? null : found[0];
        }

        private TreeNodeCollection ChildrenOf(string parentKey)
        {
            TreeNode parent = Find(parentKey);
            return parent == null ? Nodes : parent.Nodes;
        }

        private void Place(TreeNode node, string parentKey, string siblingKey)
        {
            TreeNodeCollection children = ChildrenOf(parentKey);
            TreeNode sibling = Find(siblingKey);
            children.Insert(sibling != null && children.Contains(sibling) ? sibling.Index + 1 : 0, node);
        }

        private static void GrayOut(TreeNode node, bool gray, int depth)
        {
            node.ForeColor = gray ? SystemColors.GrayText : Color.Empty;
            if (depth > 0)
            {
                foreach (TreeNode child in node.Nodes)
                    GrayOut(child, gray, depth - 1);
            }
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            if (SelectionChanged != null)
                SelectionChanged(e.Node == null ? string.Empty : e.Node.Name, (int)e.Action);
        }

        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseClick(e);
            if (e.Button != MouseButtons.Right || ShowContextMenu == null)
                return;
            Rectangle bounds = RectangleToScreen(e.Node.Bounds);
            ShowContextMenu(e.Node.Name, bounds.Left, bounds.Top, bounds.Width, bounds.Height);
        }

        protected override void OnBeforeLabelEdit(NodeLabelEditEventArgs e)
        {
            base.OnBeforeLabelEdit(e);
            bool allow = true;
            if (BeforeEdit != null)
                BeforeEdit(e.Node.Name, ref allow);
            e.CancelEdit = !allow;
        }

        protected override void OnAfterLabelEdit(NodeLabelEditEventArgs e)
        {
            base.OnAfterLabelEdit(e);
            LabelEdit = false;
            bool apply = e.Label != null;
            if (apply && EditItem != null)
                EditItem(e.Node.Name, e.Label, ref apply);
            e.CancelEdit = !apply;
        }

        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            base.OnItemDrag(e);
            TreeNode node = (TreeNode)e.Item;
            bool allow = true;
            if (DragStart != null)
                DragStart(node.Name, 0, ref allow);
            if (allow)
                DoDragDrop(node, DragDropEffects.Move);
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            TreeNode dragged = (TreeNode)e.Data.GetData(typeof(TreeNode));
            TreeNode target = GetNodeAt(PointToClient(new Point(e.X, e.Y)));
            bool allow = dragged != null && target != null && target != dragged;
            if (allow && DragOverNode != null)
                DragOverNode(dragged.Name, target.Name, 0, ref allow);
            e.Effect = allow ? DragDropEffects.Move : DragDropEffects.None;
        }

        /// <summary>
        /// Reports the drop; moving the item is left to the host (MoveItem).
        /// </summary>
        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            TreeNode dragged = (TreeNode)e.Data.GetData(typeof(TreeNode));
            TreeNode target = GetNodeAt(PointToClient(new Point(e.X, e.Y)));
            if (dragged != null && target != null && DragDropped != null)
                DragDropped(dragged.Name, target.Name, 0);
        }
    }
}
