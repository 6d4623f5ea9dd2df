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
            ILFTemplateField found = string.IsNullOrEmpty(field.Name) ? null : Database.GetTemplateFieldByName(field.Name);
            if (found != null)
                field.Type = ToFieldType(found.FieldType);
            return Update(field, found == null ? -1 : found.ID, found == null ? null : found.Name);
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
                entry.Name = folder.Name;
                entry.Path = ParentPath(folder.FullPath, folder.Name);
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
                    ILFTag tag = tags.get_Item(i);
                    entry.TagValues[tag.Name] = tags.get_Notes((LFTag)tag);
                }
            }
            return new UpdateResult<EntryProperties>(entry, found == null ? UpdateResults.DoesNotExist : UpdateResults.PropertyChanged, found != null);
        }

        public EntryLock LockEntry(EntryProperties entry)
        {
            object found = Database.GetEntryByID(entry.Id);
            ILFDocument document = found as ILFDocument;
            ILFFolder folder = found as ILFFolder;
            if (document != null)
                document.LockObject(Lock_Type.LOCK_TYPE_WRITE);
            else if (folder != null)
                folder.LockObject(Lock_Type.LOCK_TYPE_WRITE);
            else
                return null;
            return new LfsoEntryLock(entry, document != null ? (Action)document.UnlockObject : folder.UnlockObject);
        }

        /// <summary>
        /// The client library offers no folder browser here; the caller keeps its folder.
        /// </summary>
        public string BrowseForFolder(IWin32Window parent)
        {
            return null;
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

        private static string ParentPath(string fullPath, string name)
        {
            if (string.IsNullOrEmpty(fullPath) || string.IsNullOrEmpty(name) || !fullPath.EndsWith(name))
                return fullPath;
            return fullPath.Substring(0, fullPath.Length - name.Length);
        }

        private static Obnevio.ComponentModel.FieldType ToFieldType(Field_Type type)
        {
            switch (type)
            {
                case Field_Type.FIELD_TYPE_NUMBER:
                    return Obnevio.ComponentModel.FieldType.Numeric;
                case Field_Type.FIELD_TYPE_DATE:
                    return Obnevio.ComponentModel.FieldType.Date;
                case Field_Type.FIELD_TYPE_TIME:
                    return Obnevio.ComponentModel.FieldType.Time;
                case Field_Type.FIELD_TYPE_TIMESTAMP:
                    return Obnevio.ComponentModel.FieldType.DateTime;
                default:
                    return Obnevio.ComponentModel.FieldType.String;
            }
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
