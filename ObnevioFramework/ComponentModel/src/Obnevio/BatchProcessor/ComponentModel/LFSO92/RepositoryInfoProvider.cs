using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LFSO120Lib;

namespace Obnevio.BatchProcessor.ComponentModel.LFSO92
{
    /// <summary>
    /// Repository information read through the repository client library. Volumes, templates,
    /// fields and tags are looked up by name; entries by id.
    /// </summary>
    internal class RepositoryInfoProvider : IRepositoryInfoProvider
    {
        private Lfso92Connection connection;
        private IFieldFactory fieldFactory = new DefaultFieldFactory();

        public RepositoryInfoProvider(Lfso92Connection connection)
        {
            this.connection = connection;
        }

        public IFieldFactory FieldFactory
        {
            get { return this.fieldFactory; }
            set { this.fieldFactory = value; }
        }

        /// <summary>
        /// The client library lists no volumes, templates, fields or tags; each is found by name.
        /// </summary>
        public IEnumerable<VolumeProperties> Volumes
        {
            get { return new VolumeProperties[0]; }
        }

        public IEnumerable<TemplateProperties> Templates
        {
            get { return new TemplateProperties[0]; }
        }

        public IEnumerable<FieldProperties> Fields
        {
            get { return new FieldProperties[0]; }
        }

        public IEnumerable<TagProperties> Tags
        {
            get { return new TagProperties[0]; }
        }

        public string RepositoryName
        {
            get { return this.connection.DatabaseName; }
        }

        public LfCalendar Calendar
        {
            get { return LfCalendar.CurrentLfCalendar; }
        }

        private ILFDatabase Database
        {
            get { return this.connection.Database; }
        }

        public UpdateResult<VolumeProperties> UpdateVolume(VolumeProperties volume)
        {
            ILFVolume found = string.IsNullOrEmpty(volume.Name) ? null : Database.GetVolumeByName(volume.Name);
            return Update(volume, found == null ? -1 : found.ID, found == null ? null : found.Name);
        }

        public UpdateResult<TemplateProperties> UpdateTemplate(TemplateProperties template)
        {
            ILFTemplate found = string.IsNullOrEmpty(template.Name) ? null : Database.GetTemplateByName(template.Name);
            return Update(template, found == null ? -1 : found.ID, found == null ? null : found.Name);
        }

        public UpdateResult<FieldProperties> UpdateField(FieldProperties field)
        {
            // The library tells only whether the field exists; its id and type stay as they are.
            ILFTemplateField found = string.IsNullOrEmpty(field.Name) ? null : Database.GetTemplateFieldByName(field.Name);
            return Update(field, field.Id, found == null ? null : field.Name);
        }

        public UpdateResult<TagProperties> UpdateTag(TagProperties tag)
        {
            ILFTag found = string.IsNullOrEmpty(tag.Name) ? null : Database.GetTagByName(tag.Name);
            return Update(tag, found == null ? -1 : found.ID, found == null ? null : found.Name);
        }

        public TemplateProperties RetrieveFullTemplate(TemplateProperties template, bool getEditableFields, bool getCreatableFields, FieldValueStore fieldValues = null)
        {
            if (template == null || template.IsEmptyTemplate)
                return template;
            TemplateProperties full = template.Clone();
            UpdateTemplate(full);
            full.IsInitialized = true;
            return full;
        }

        public IList<int> UpdateFormFields(TemplateProperties template, FieldValueStore fieldStore, FieldProperties updatedField, object[] fieldValue, int index, bool updateParent)
        {
            if (fieldStore != null && updatedField != null)
                fieldStore[updatedField.Name] = fieldValue;
            return new List<int>();
        }

        /// <summary>
        /// Reads the entry by id: its name and path, and for a document its template, field
        /// values and tags.
        /// </summary>
        public UpdateResult<EntryProperties> UpdateEntry(EntryProperties entry, UpdateEntryFlags flags)
        {
            object found = entry.Id > 0 ? Database.GetEntryByID(entry.Id) : null;
            ILFFolder folder = found as ILFFolder;
            ILFDocument document = found as ILFDocument;
            if (folder != null)
            {
                entry.EntryType = EntryType.Folder;
                string fullPath = folder.FullPath ?? string.Empty;
                entry.Name = fullPath.Substring(fullPath.LastIndexOf('\\') + 1);
                entry.Path = fullPath.Substring(0, fullPath.Length - entry.Name.Length);
            }
            else if (document != null)
            {
                entry.EntryType = EntryType.Document;
                entry.Name = document.Name;
                ILFFieldData fields = document.FieldData;
                if (fields.Template != null)
                {
                    entry.Template = new TemplateProperties { Id = fields.Template.ID, Name = fields.Template.Name };
                    entry.FieldValues.TemplateProperties = entry.Template;
                }
                ILFTagData tags = document.TagData;
                for (int i = 1; i <= tags.Count; i++)
                {
                    entry.TagValues[tags.get_Item(i).Name] = string.Empty;
                }
            }
            return new UpdateResult<EntryProperties>(entry, found == null ? UpdateResults.DoesNotExist : UpdateResults.PropertyChanged, found != null);
        }

        public EntryLock LockEntry(EntryProperties entry)
        {
            // Documents are locked; a document's lock ends when the document is released.
            ILFDocument document = Database.GetEntryByID(entry.Id) as ILFDocument;
            if (document == null)
                return null;
            document.LockObject(Lock_Type.LOCK_TYPE_WRITE);
            return new LfsoEntryLock(entry, document.Dispose);
        }

        /// <summary>
        /// The client library offers no folder browser here; the caller keeps its folder.
        /// </summary>
        /// <summary>
        /// Opens the repository's folder browser on this connection; the chosen folder's path,
        /// starting with the repository name, or null when none is chosen.
        /// </summary>
        public string BrowseForFolder(IWin32Window parent)
        {
            LFSOFolderBrowser.LFFolderBrowserCtrl browser = new LFSOFolderBrowser.LFFolderBrowserCtrl();
            browser.DatabaseObject = Database;
            browser.InitialPath = string.Empty;
            browser.PrefixPathWithRepository = true;
            string path = browser.BrowseFolders();
            return string.IsNullOrEmpty(path) ? null : path;
        }

        public void Dispose()
        {
            this.connection = null;
        }

        private static UpdateResult<T> Update<T>(T item, int id, string name) where T : ObnevioItemProperties
        {
            if (name == null)
                return new UpdateResult<T>(item, UpdateResults.DoesNotExist, false);
            UpdateResults results = UpdateResults.NoChange;
            if (item.Id != id)
                results |= UpdateResults.IdChanged;
            if (item.Name != name)
                results |= UpdateResults.NameChanged;
            item.Id = id;
            item.Name = name;
            return new UpdateResult<T>(item, results, true);
        }

        private class LfsoEntryLock : EntryLock
        {
            private readonly Action unlock;

            public LfsoEntryLock(EntryProperties entry, Action unlock)
                : base(entry)
            {
                this.unlock = unlock;
            }

            protected override bool ReleaseLock()
            {
                this.unlock();
                return true;
            }
        }
    }
}
