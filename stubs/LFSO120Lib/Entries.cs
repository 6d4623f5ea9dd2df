// Stand-in for the repository server's COM client library: folders, shortcuts and entry
// listings of the file-kept repository (Repository.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace LFSO120Lib
{
    /// <summary>An entry of the repository: a folder, document or shortcut, bound once it is created or fetched.</summary>
    public abstract class EntryObject : ILFEntry
    {
        internal Session session;
        internal XElement element;

        internal static object Wrap(Session session, XElement element)
        {
            EntryObject entry;
            switch ((string)element.Attribute("Type"))
            {
                case "Document":
                    entry = new LFDocumentClass();
                    break;
                case "Shortcut":
                    entry = new LFShortcutClass();
                    break;
                default:
                    entry = new LFFolderClass();
                    break;
            }
            entry.session = session;
            entry.element = element;
            return entry;
        }

        public int ID
        {
            get { return (int)this.Bound.Attribute("Id"); }
        }

        public string Name
        {
            get { return (string)this.Bound.Attribute("Name"); }
        }

        public abstract Entry_Type EntryType { get; }

        /// <summary>The volume named by the entry, when the repository has it.</summary>
        public LFVolume Volume
        {
            get
            {
                XElement volume = this.session.Store.Root.Elements("Volume").FirstOrDefault(v => string.Equals((string)v.Attribute("Name"), (string)this.Bound.Attribute("Volume"), StringComparison.OrdinalIgnoreCase));
                return volume == null ? null : new LFVolumeClass(volume);
            }
        }

        public string FullPath
        {
            get
            {
                lock (this.session.Store)
                {
                    return this.session.Store.FullPath(this.Bound);
                }
            }
        }

        public void LockObject(Lock_Type lockType)
        {
            this.session.Lock(this.ID);
        }

        public void UnlockObject()
        {
            this.session.Unlock(this.ID);
        }

        private XElement Bound
        {
            get
            {
                if (this.element == null)
                {
                    throw Errors.Error(Errors.EntryNotFound, "The entry has not been created.");
                }
                return this.element;
            }
        }

        /// <summary>Adds a new entry to the folder, locked by the session; a name in use is refused unless autoRename.</summary>
        internal void CreateEntry(string type, string name, LFFolder parent, bool autoRename, params object[] content)
        {
            var folder = (EntryObject)parent;
            if (string.IsNullOrEmpty(name) || name.IndexOfAny(new[] { '\\', '/', '*', '?', '"', '<', '>', '|', ':' }) >= 0)
            {
                throw Errors.Error(Errors.BadArgument, string.Format("'{0}' is not a valid entry name.", name));
            }
            Session session = folder.session;
            Store store = session.Store;
            lock (store)
            {
                session.CheckLock(folder.ID);
                string unique = name;
                for (int n = 2; store.Child(folder.ID, unique) != null; n++)
                {
                    if (!autoRename)
                    {
                        throw Errors.Error(Errors.NameInUse, string.Format("An entry named '{0}' already exists in the folder.", name));
                    }
                    unique = string.Format("{0} ({1})", name, n);
                }
                this.element = new XElement("Entry", new XAttribute("Id", store.NextId()), new XAttribute("Parent", folder.ID), new XAttribute("Name", unique), new XAttribute("Type", type), content);
                this.session = session;
                store.Root.Add(this.element);
                session.Lock(this.ID);
                store.Save();
            }
        }
    }

    public class LFFolderClass : EntryObject, LFFolder
    {
        public override Entry_Type EntryType
        {
            get { return Entry_Type.ENTRY_TYPE_FOLDER; }
        }

        /// <summary>The new folder takes the volume of its parent, and its template when inheritTemplate.</summary>
        public void Create(string name, LFFolder parent, bool inheritTemplate)
        {
            XElement folder = ((EntryObject)parent).element;
            this.CreateEntry("Folder", name, parent, false, folder.Attribute("Volume"), inheritTemplate ? folder.Attribute("Template") : null);
        }

        public LFEntryListing GetEntryListing(LFEntryListingParams listingParams, int preloadRows)
        {
            this.session.Check();
            lock (this.session.Store)
            {
                return new LFEntryListingClass(this.session.Store, this.ID, (LFEntryListingParamsClass)listingParams);
            }
        }
    }

    public class LFShortcutClass : EntryObject, LFShortcut
    {
        public override Entry_Type EntryType
        {
            get { return Entry_Type.ENTRY_TYPE_SHORTCUT; }
        }

        public object EntryReferenced
        {
            get { return new LFDatabaseClass(this.session).GetEntryByID((int)this.element.Attribute("LinkTo")); }
        }
    }

    [Guid("1FD52A10-0E62-4C70-ACE8-7F06920F8393")]
    public class LFEntryListingParamsClass : LFEntryListingParams
    {
        internal readonly List<Column_Type> Columns = new List<Column_Type> { Column_Type.COLUMN_TYPE_ID };

        public void AddStandardColumn(Column_Type column)
        {
            this.Columns.Add(column);
        }

        public bool IncludeShortcuts { get; set; }

        public Entry_Filter TocTypeFilter { get; set; }
    }

    /// <summary>The entries of a folder that pass the filter, with the columns asked for; rows count from 1.</summary>
    public class LFEntryListingClass : LFEntryListing
    {
        private readonly List<Dictionary<Column_Type, object>> rows = new List<Dictionary<Column_Type, object>>();

        internal LFEntryListingClass(Store store, int folder, LFEntryListingParamsClass listingParams)
        {
            foreach (XElement entry in store.Children(folder))
            {
                XElement target = entry.Attribute("LinkTo") == null ? entry : store.Entry((int)entry.Attribute("LinkTo"));
                if (!Passes(listingParams, (string)target.Attribute("Type") == "Folder", entry != target))
                {
                    continue;
                }
                var row = new Dictionary<Column_Type, object>();
                foreach (Column_Type column in listingParams.Columns)
                {
                    row[column] = Datum(store, entry, column);
                }
                this.rows.Add(row);
            }
        }

        private static bool Passes(LFEntryListingParamsClass listingParams, bool folder, bool shortcut)
        {
            if (shortcut && !listingParams.IncludeShortcuts)
            {
                return false;
            }
            switch (listingParams.TocTypeFilter)
            {
                case Entry_Filter.ENTRY_FILTER_DOCUMENTS: return !folder;
                case Entry_Filter.ENTRY_FILTER_FOLDERS: return folder;
                case Entry_Filter.ENTRY_FILTER_DOCUMENT_SHORTCUTS: return !folder && shortcut;
                case Entry_Filter.ENTRY_FILTER_FOLDER_SHORTCUTS: return folder && shortcut;
                case Entry_Filter.ENTRY_FILTER_NOT_DOCUMENTS: return folder || shortcut;
                case Entry_Filter.ENTRY_FILTER_NOT_FOLDERS: return !folder || shortcut;
                case Entry_Filter.ENTRY_FILTER_ALL_SHORTCUTS: return shortcut;
                default: return true;
            }
        }

        private static object Datum(Store store, XElement entry, Column_Type column)
        {
            switch (column)
            {
                case Column_Type.COLUMN_TYPE_ID:
                    return (int)entry.Attribute("Id");
                case Column_Type.COLUMN_TYPE_NAME:
                case Column_Type.COLUMN_TYPE_DISPLAYNAME:
                    return (string)entry.Attribute("Name");
                case Column_Type.COLUMN_TYPE_FLAGS:
                    return (int?)entry.Attribute("Flags") ?? 0;
                case Column_Type.COLUMN_TYPE_LINKTO:
                    return (object)(int?)entry.Attribute("LinkTo") ?? DBNull.Value;
                case Column_Type.COLUMN_TYPE_HASCHILDFOLDERS:
                    return store.Children((int)entry.Attribute("Id")).Any(c => (string)c.Attribute("Type") == "Folder");
                case Column_Type.COLUMN_TYPE_TEMPLATE_COLOR:
                    XElement template = entry.Attribute("Template") == null ? null : store.Named("Template", (string)entry.Attribute("Template"));
                    return (object)(int?)template?.Attribute("Color") ?? DBNull.Value;
                default:
                    throw Errors.Error(Errors.BadArgument, string.Format("The column {0} is not supported.", column));
            }
        }

        public int RowCount
        {
            get { return this.rows.Count; }
        }

        /// <summary>The rows were read when the listing was made, so there is nothing more to fetch.</summary>
        public void PreloadData(int startRow, int rows)
        {
        }

        public object this[int row, Column_Type column]
        {
            get
            {
                object value;
                if (row < 1 || row > this.rows.Count || !this.rows[row - 1].TryGetValue(column, out value))
                {
                    throw Errors.Error(Errors.BadArgument, string.Format("The listing has no row {0} with column {1}.", row, column));
                }
                return value;
            }
        }

        public string get_DatumByColTypeAsString(int row, Column_Type column)
        {
            return Convert.ToString(this[row, column]);
        }

        public void Dispose()
        {
            this.rows.Clear();
        }
    }
}
