/*
 * Wraps a List<T> and raises an event after each change made through the IList<T> members and the
 * range methods, so subscribers can mirror the list. Each kind of change has its own event and
 * argument type. Single-item events carry the item and its index, and range events carry a copied
 * list of items and a start index. Every event is raised after the inner list has changed, so
 * handlers see the new state; reads and lookups raise nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Obnevio.Collections
{
    /// <summary>
    /// A list that raises an event for every change made through it.
    /// </summary>
    public class NoisyList<T> : IList<T>
    {
        /// <summary>
        /// Index is the item's position at the time of the change: where it now sits after an add
        /// or insert, and where it sat before a removal.
        /// </summary>
        public class ItemEventArgs : EventArgs
        {
            public ItemEventArgs(T item, int index)
            {
                Item = item;
                Index = index;
            }

            public T Item { get; private set; }
            public int Index { get; private set; }
        }

        /// <summary>
        /// Collection is a list built by the changing method, not the caller's enumerable. Index is
        /// the range's first position; clears and RemoveAll pass 0, and RemoveAll's items may have
        /// been scattered, so that 0 says nothing about positions.
        /// </summary>
        public class RangeEventArgs : EventArgs
        {
            public RangeEventArgs(IEnumerable<T> collection, int index)
            {
                Collection = collection;
                Index = index;
            }

            public IEnumerable<T> Collection { get; private set; }
            public int Index { get; private set; }
        }

        public class ItemAddedEventArgs : ItemEventArgs { public ItemAddedEventArgs(T item, int index) : base(item, index) { } }
        public class ItemInsertedEventArgs : ItemEventArgs { public ItemInsertedEventArgs(T item, int index) : base(item, index) { } }
        public class ItemRemovedEventArgs : ItemEventArgs { public ItemRemovedEventArgs(T item, int index) : base(item, index) { } }
        public class ItemRemovedAtEventArgs : ItemEventArgs { public ItemRemovedAtEventArgs(T item, int index) : base(item, index) { } }
        public class ItemRangeAddedEventArgs : RangeEventArgs { public ItemRangeAddedEventArgs(IEnumerable<T> items, int index) : base(items, index) { } }
        public class ItemRangeInsertedEventArgs : RangeEventArgs { public ItemRangeInsertedEventArgs(IEnumerable<T> items, int index) : base(items, index) { } }
        public class ItemsClearedEventArgs : RangeEventArgs { public ItemsClearedEventArgs(IEnumerable<T> items) : base(items, 0) { } }
        public class RemoveAllItemsEventArgs : RangeEventArgs { public RemoveAllItemsEventArgs(IEnumerable<T> items) : base(items, 0) { } }

        public delegate void ItemAddedEventHandler(object sender, ItemAddedEventArgs e);
        public delegate void ItemInsertedEventHandler(object sender, ItemInsertedEventArgs e);
        public delegate void ItemRemovedEventHandler(object sender, ItemRemovedEventArgs e);
        public delegate void ItemRemovedAtEventHandler(object sender, ItemRemovedAtEventArgs e);
        public delegate void ItemRangeAddedEventHandler(object sender, ItemRangeAddedEventArgs e);
        public delegate void ItemRangeInsertedEventHandler(object sender, ItemRangeInsertedEventArgs e);
        public delegate void ItemsClearedEventHandler(object sender, ItemsClearedEventArgs e);
        public delegate void RemoveAllItemsEventHandler(object sender, RemoveAllItemsEventArgs e);

        public event ItemAddedEventHandler ItemAdded;
        public event ItemInsertedEventHandler ItemInserted;
        public event ItemRemovedEventHandler ItemRemoved;
        public event ItemRemovedAtEventHandler ItemRemovedAt;
        public event ItemRangeAddedEventHandler ItemRangeAdded;
        public event ItemRangeInsertedEventHandler ItemRangeInserted;
        public event ItemsClearedEventHandler ItemsCleared;
        /// <summary>
        /// Raised by RemoveAll with the items it removed.
        /// </summary>
        public event RemoveAllItemsEventHandler RemoveAllItems;

        private readonly List<T> items = new List<T>();

        public T this[int index]
        {
            get { return this.items[index]; }
            // A replacement is reported as two events at the same index: ItemRemovedAt with the
            // old value, then ItemInserted with the new one, and Count does not change between
            // them. An index out of range throws from the inner list before any event.
            set
            {
                T old = this.items[index];
                this.items[index] = value;
                if (ItemRemovedAt != null) ItemRemovedAt(this, new ItemRemovedAtEventArgs(old, index));
                if (ItemInserted != null) ItemInserted(this, new ItemInsertedEventArgs(value, index));
            }
        }

        public int Count
        {
            get { return this.items.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public void Add(T item)
        {
            this.items.Add(item);
            // After the add the item is last, so its index is Count - 1; for example, 3 when the
            // list grew from 3 to 4 items.
            if (ItemAdded != null) ItemAdded(this, new ItemAddedEventArgs(item, this.items.Count - 1));
        }

        public void AddRange(IEnumerable<T> collection)
        {
            // Copying first enumerates the caller's sequence once, so the list and the event get
            // the same items. The index is the old Count; for example, 3 when adding two items to
            // three.
            List<T> added = new List<T>(collection);
            int index = this.items.Count;
            this.items.AddRange(added);
            if (ItemRangeAdded != null) ItemRangeAdded(this, new ItemRangeAddedEventArgs(added, index));
        }

        public void Insert(int index, T item)
        {
            this.items.Insert(index, item);
            if (ItemInserted != null) ItemInserted(this, new ItemInsertedEventArgs(item, index));
        }

        public void InsertRange(int index, IEnumerable<T> collection)
        {
            List<T> inserted = new List<T>(collection);
            this.items.InsertRange(index, inserted);
            if (ItemRangeInserted != null) ItemRangeInserted(this, new ItemRangeInsertedEventArgs(inserted, index));
        }

        public bool Remove(T item)
        {
            // Only the first equal item is removed, found with the default equality, and a missing
            // item returns false and raises no event. This method raises ItemRemoved while
            // RemoveAt raises ItemRemovedAt, so a subscriber needs both events to see every single
            // removal.
            int index = this.items.IndexOf(item);
            if (index < 0)
                return false;
            this.items.RemoveAt(index);
            if (ItemRemoved != null) ItemRemoved(this, new ItemRemovedEventArgs(item, index));
            return true;
        }

        public void RemoveAt(int index)
        {
            T item = this.items[index];
            this.items.RemoveAt(index);
            if (ItemRemovedAt != null) ItemRemovedAt(this, new ItemRemovedAtEventArgs(item, index));
        }

        public int RemoveAll(Predicate<T> match)
        {
            // Matches are collected before removal because List.RemoveAll returns only a count, so
            // the predicate runs twice per item. The event is raised even when nothing matched,
            // with an empty list.
            List<T> removed = this.items.FindAll(match);
            this.items.RemoveAll(match);
            if (RemoveAllItems != null) RemoveAllItems(this, new RemoveAllItemsEventArgs(removed));
            return removed.Count;
        }

        public void Clear()
        {
            // The snapshot is taken before clearing so that handlers receive the items that were
            // removed.
            List<T> removed = new List<T>(this.items);
            this.items.Clear();
            if (ItemsCleared != null) ItemsCleared(this, new ItemsClearedEventArgs(removed));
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

        public IEnumerator<T> GetEnumerator()
        {
            return this.items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
