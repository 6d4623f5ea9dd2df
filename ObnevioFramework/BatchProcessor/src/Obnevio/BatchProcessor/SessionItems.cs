using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Obnevio.BatchProcessor
{
    /// <summary>
    /// The kinds of items a session is made of, as they appear in the session tree.
    /// </summary>
    public enum SessionItemType
    {
        Session,
        Source,
        DocumentGroup,
        DocumentClass,
        Profile,
        DocumentRevision,
        Repository,
        Folder,
        Document,
        Page,
        DocumentProps,
        PageProps,
        SessionDocumentProps,
        Volume,
        StoreDocument,
        StoreSession,
        ProcessList,
        Process,
        SampleImage
    }

    /// <summary>
    /// An item of a session: its kind, name and the item it belongs to.
    /// </summary>
    public interface ISessionItem
    {
        SessionItemType ItemType { get; }
        string Name { get; set; }
        ISessionItem Parent { get; set; }
    }

    /// <summary>
    /// An item of the stored-documents part of a session (revision, repository, folder,
    /// document), the items a store runs on.
    /// </summary>
    public interface IRevisionItem : ISessionItem
    {
    }

    /// <summary>
    /// An item shown by an image file.
    /// </summary>
    public interface IImageItem
    {
        string FileName { get; }
    }

    /// <summary>
    /// An item that can tell whether the user may change it.
    /// </summary>
    public interface IReadOnlyService
    {
        bool ReadOnly { get; }
        event EventHandler ReadOnlyChanged;
    }

    /// <summary>
    /// An item that writes itself as XML for the processes and the output process.
    /// </summary>
    public interface IBPPublisher
    {
        void Publish(System.Xml.XmlWriter writer, IServiceProvider provider);
    }
}

namespace Obnevio.BatchProcessor.ComponentModel
{
    /// <summary>
    /// Describes a class of session items: whether it is an administrator's item, and whether
    /// it is shown in the session tree.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BPItemAttribute : Attribute
    {
        public BPItemAttribute()
        {
            ShowInTree = true;
        }

        public BPItemAttribute(bool adminItem, bool showInTree)
        {
            AdminItem = adminItem;
            ShowInTree = showInTree;
        }

        public bool AdminItem { get; set; }
        public bool ShowInTree { get; set; }
    }

    /// <summary>
    /// Marks an item class that takes the standard Cut, Copy, Paste, Delete and Rename commands.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class StandardCommandSupportAttribute : Attribute
    {
    }

    /// <summary>
    /// The base of session items: a component (so designers can be attached) with a name, a
    /// parent and a modified flag.
    /// </summary>
    public abstract class SessionItem : Component, ISessionItem
    {
        private string name;

        public event EventHandler Modified;

        [Browsable(false)]
        public virtual string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        [Browsable(false)]
        public ISessionItem Parent { get; set; }

        protected abstract SessionItemType ItemType { get; }

        SessionItemType ISessionItem.ItemType
        {
            get { return ItemType; }
        }

        [Browsable(false)]
        public virtual bool CanRename
        {
            get { return true; }
        }

        [Browsable(false)]
        public bool IsModified { get; private set; }

        public void MarkModified()
        {
            IsModified = true;
            if (Modified != null)
                Modified(this, EventArgs.Empty);
        }

        public void ClearModified()
        {
            IsModified = false;
        }

        public override string ToString()
        {
            return Name ?? string.Empty;
        }
    }

    /// <summary>
    /// A session item holding child items in order; adding a child makes this its parent.
    /// </summary>
    public abstract class SessionItemCollection<T> : SessionItem, IList<T>, IList, ISessionItemCollection where T : class, ISessionItem
    {
        private readonly List<T> items = new List<T>();

        public T this[int index]
        {
            get { return this.items[index]; }
            set { this.items[index] = value; value.Parent = this; }
        }

        [Browsable(false)]
        public int Count
        {
            get { return this.items.Count; }
        }

        [Browsable(false)]
        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Adds the item, once.
        /// </summary>
        public virtual void Add(T item)
        {
            if (!this.items.Contains(item))
                this.items.Add(item);
            item.Parent = this;
        }

        public virtual void Insert(int index, T item)
        {
            this.items.Insert(index, item);
            item.Parent = this;
        }

        public virtual bool Remove(T item)
        {
            return this.items.Remove(item);
        }

        public void RemoveAt(int index)
        {
            Remove(this.items[index]);
        }

        public virtual void Clear()
        {
            this.items.Clear();
        }

        public bool Contains(T item)
        {
            return this.items.Contains(item);
        }

        public int IndexOf(T item)
        {
            return this.items.IndexOf(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            this.items.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Counts the items of the type in this item and below it.
        /// </summary>
        public int GetTotalCount(SessionItemType type)
        {
            int count = 0;
            foreach (T item in this.items)
            {
                if (item.ItemType == type)
                    count++;
                ISessionItemCollection children = item as ISessionItemCollection;
                if (children != null)
                    count += children.GetTotalCount(type);
            }
            return count;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return this.items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #region IList
        object IList.this[int index]
        {
            get { return this.items[index]; }
            set { this[index] = (T)value; }
        }

        bool IList.IsFixedSize
        {
            get { return false; }
        }

        int IList.Add(object value)
        {
            Add((T)value);
            return Count - 1;
        }

        bool IList.Contains(object value)
        {
            return Contains(value as T);
        }

        int IList.IndexOf(object value)
        {
            return IndexOf(value as T);
        }

        void IList.Insert(int index, object value)
        {
            Insert(index, (T)value);
        }

        void IList.Remove(object value)
        {
            Remove(value as T);
        }

        object ICollection.SyncRoot
        {
            get { return this.items; }
        }

        bool ICollection.IsSynchronized
        {
            get { return false; }
        }

        void ICollection.CopyTo(Array array, int index)
        {
            ((ICollection)this.items).CopyTo(array, index);
        }
        #endregion
    }

    internal interface ISessionItemCollection
    {
        int GetTotalCount(SessionItemType type);
    }
}
