/*
 * Serves repository metadata through one Lfso92Connection: volume, template, field and tag lists
 * are lazy iterators that re-read the database on each enumeration. The Update methods look up a
 * caller's item in those lists by name (by id when it has no name), copy the repository's id and
 * name onto it and report what changed as flags. RetrieveFullTemplate builds on UpdateTemplate,
 * and UpdateEntry on RetrieveFullTemplate, to read a document's template, field values and tags.
 * LockEntry takes a write lock whose release disposes the locked document. Dispose only drops the
 * connection reference.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LFSO120Lib;
using Obnevio.ComponentModel;

namespace Obnevio.BatchProcessor.ComponentModel.LFSO92
{
    /// <summary>
    /// Repository information read through the repository client library: its volumes,
    /// templates, fields and tags, and entries by id.
    /// </summary>
    internal class RepositoryInfoProvider : IRepositoryInfoProvider
    {
        /// <summary>
        /// Not owned here: Dispose drops the reference without terminating the connection.
        /// </summary>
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

        public IEnumerable<VolumeProperties> Volumes
        {
            get
            {
                // Runs on each enumeration, so every UpdateVolume call reads all volumes again.
                foreach (ILFVolume volume in Database.Volumes)
                    yield return new VolumeProperties { Id = volume.ID, Name = volume.Name };
            }
        }

        public IEnumerable<TemplateProperties> Templates
        {
            get
            {
                foreach (ILFTemplate template in Database.Templates)
                    yield return new TemplateProperties { Id = template.ID, Name = template.Name };
            }
        }

        public IEnumerable<FieldProperties> Fields
        {
            get
            {
                // Yields the fields of the repository's template field list as a whole, not of one
                // template.
                foreach (ILFTemplateField templateField in Database.TemplateFields)
                    yield return ToField(templateField);
            }
        }

        public IEnumerable<TagProperties> Tags
        {
            get
            {
                foreach (ILFTag tag in Database.Tags)
                    yield return new TagProperties { Id = tag.ID, Name = tag.Name };
            }
        }

        public string RepositoryName
        {
            get { return this.connection.DatabaseName; }
        }

        public LfCalendar Calendar
        {
            // The process-wide current calendar, not one read through this connection.
            get { return LfCalendar.CurrentLfCalendar; }
        }

        private ILFDatabase Database
        {
            get { return this.connection.Database; }
        }

        public UpdateResult<VolumeProperties> UpdateVolume(VolumeProperties volume)
        {
            return Update(volume, FindItem(volume, Volumes));
        }

        public UpdateResult<TemplateProperties> UpdateTemplate(TemplateProperties template)
        {
            return Update(template, FindItem(template, Templates));
        }

        public UpdateResult<FieldProperties> UpdateField(FieldProperties field)
        {
            // The repository's field type is copied before Update, so it applies even when id and
            // name report NoChange.
            FieldProperties found = FindItem(field, Fields);
            if (found != null)
                field.Type = found.Type;
            return Update(field, found);
        }

        public UpdateResult<TagProperties> UpdateTag(TagProperties tag)
        {
            return Update(tag, FindItem(tag, Tags));
        }

        /// <summary>
        /// The template with its fields, in the template's order.
        /// </summary>
        public TemplateProperties RetrieveFullTemplate(TemplateProperties template, bool getEditableFields, bool getCreatableFields, FieldValueStore fieldValues = null)
        {
            // A null or nameless template comes back as the same instance, not a clone.
            if (template == null || template.IsEmptyTemplate)
                return template;
            // Working on a clone leaves the caller's template untouched; UpdateTemplate then
            // corrects the clone's id and name.
            TemplateProperties full = template.Clone();
            // When the template is not found, the clone keeps the caller's fields and its
            // IsInitialized flag.
            if (!UpdateTemplate(full).Success)
                return full;
            full.Fields.Clear();
            // Looked up by the name UpdateTemplate just resolved, so the fields come in the
            // template's own order.
            foreach (ILFTemplateField field in Database.GetTemplateByName(full.Name).Fields)
                full.Fields.Add(ToField(field));
            full.IsInitialized = true;
            return full;
        }

        public IList<int> UpdateFormFields(TemplateProperties template, FieldValueStore fieldStore, FieldProperties updatedField, object[] fieldValue, int index, bool updateParent)
        {
            // Only the updated field's values are stored; the returned list is always empty.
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
            // An id of zero or below is not looked up, so found stays null and the result is
            // DoesNotExist.
            object found = entry.Id > 0 ? Database.GetEntryByID(entry.Id) : null;
            ILFFolder folder = found as ILFFolder;
            ILFDocument document = found as ILFDocument;
            LFVolume volume = folder != null ? folder.Volume : document != null ? document.Volume : null;
            if (volume != null)
                entry.Volume = new VolumeProperties { Id = volume.ID, Name = volume.Name };
            if (folder != null)
            {
                entry.EntryType = EntryType.Folder;
                string fullPath = folder.FullPath ?? string.Empty;
                // Splits at the last backslash: "\Inbox\Scans" gives Name "Scans" and Path
                // "\Inbox\", keeping the trailing backslash; a path without one gives the whole
                // text as Name and an empty Path.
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
                    // Values are read as strings and each stored as a one-element array; empty
                    // values leave the field absent from the store.
                    entry.Template = RetrieveFullTemplate(new TemplateProperties { Id = fields.Template.ID, Name = fields.Template.Name }, true, true);
                    entry.FieldValues.TemplateProperties = entry.Template;
                    foreach (FieldProperties field in entry.Template.Fields)
                    {
                        string value = fields.get_FieldAsString(field.Name);
                        if (!string.IsNullOrEmpty(value))
                            entry.FieldValues[field.Name] = new object[] { value };
                    }
                }
                ILFTagData tags = document.TagData;
                // The tag collection is indexed from 1; a repeated tag name overwrites the earlier
                // notes.
                for (int i = 1; i <= tags.Count; i++)
                {
                    LFTag tag = (LFTag)tags.get_Item(i);
                    entry.TagValues[tag.Name] = tags.get_Notes(tag);
                }
            }
            // A found entry always reports PropertyChanged and success, even when it is neither
            // folder nor document and nothing was set.
            return new UpdateResult<EntryProperties>(entry, found == null ? UpdateResults.DoesNotExist : UpdateResults.PropertyChanged, found != null);
        }

        public EntryLock LockEntry(EntryProperties entry)
        {
            // Documents are locked; a document's lock ends when the document is released.
            ILFDocument document = Database.GetEntryByID(entry.Id) as ILFDocument;
            if (document == null)
                return null;
            try
            {
                // A write lock; other users' locks make the COM call fail.
                document.LockObject(Lock_Type.LOCK_TYPE_WRITE);
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                // The repository's refusal (a lock held by another user is 9014) as callers catch it.
                if (LFSOException.IsLFSOException(ex))
                    throw new LFSOException(ex);
                // Rethrown unchanged, keeping the stack, when it is not a repository error.
                throw;
            }
            // Releasing the lock disposes the document object fetched here, which ends the lock.
            return new LfsoEntryLock(entry, document.Dispose);
        }

        /// <summary>
        /// Opens the repository's folder browser on this connection; the chosen folder's path in
        /// the repository (as the document store finds it), or null when none is chosen.
        /// </summary>
        public string BrowseForFolder(IWin32Window parent)
        {
            LFSOFolderBrowser.LFFolderBrowserCtrl browser = new LFSOFolderBrowser.LFFolderBrowserCtrl();
            browser.DatabaseObject = Database;
            browser.InitialPath = string.Empty;
            browser.PrefixPathWithRepository = false;
            string path = browser.BrowseFolders();
            // An empty path from the browser, such as a cancelled dialog, becomes null.
            return string.IsNullOrEmpty(path) ? null : path;
        }

        public void Dispose()
        {
            this.connection = null;
        }

        /// <summary>
        /// The repository's item of the item's name, or of its id when it has no name.
        /// </summary>
        private static T FindItem<T>(T item, IEnumerable<T> all) where T : ObnevioItemProperties
        {
            foreach (T found in all)
            {
                // The first match wins; names compare case-insensitively, and the id counts only
                // when the item has no name.
                if (string.IsNullOrEmpty(item.Name) ? found.Id == item.Id : string.Equals(found.Name, item.Name, StringComparison.OrdinalIgnoreCase))
                    return found;
            }
            return null;
        }

        /// <summary>
        /// Takes the id and name of the repository's item found for the item, telling what changed.
        /// </summary>
        private static UpdateResult<T> Update<T>(T item, T found) where T : ObnevioItemProperties
        {
            if (found == null)
                return new UpdateResult<T>(item, UpdateResults.DoesNotExist, false);
            UpdateResults results = UpdateResults.NoChange;
            // Names compare case-sensitively here though lookup did not: item {0, "invoice"} found
            // as {12, "Invoice"} reports IdChanged and NameChanged and becomes {12, "Invoice"}.
            if (item.Id != found.Id)
                results |= UpdateResults.IdChanged;
            if (item.Name != found.Name)
                results |= UpdateResults.NameChanged;
            item.Id = found.Id;
            item.Name = found.Name;
            return new UpdateResult<T>(item, results, true);
        }

        private static FieldProperties ToField(ILFTemplateField field)
        {
            FieldProperties properties = new FieldProperties { Id = field.ID, Name = field.Name };
            // Field types without a case here keep the Type that FieldProperties starts with.
            switch (field.FieldType)
            {
                case Field_Type.FIELD_TYPE_NUMBER:
                    properties.Type = FieldType.Numeric;
                    break;
                case Field_Type.FIELD_TYPE_DATE:
                    properties.Type = FieldType.Date;
                    break;
                case Field_Type.FIELD_TYPE_TIME:
                    properties.Type = FieldType.Time;
                    break;
                case Field_Type.FIELD_TYPE_TIMESTAMP:
                    properties.Type = FieldType.DateTime;
                    break;
            }
            return properties;
        }

        /// <summary>
        /// Ties an entry lock to the action that releases it.
        /// </summary>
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
                // Always reports success; an exception thrown by the release action propagates to
                // the caller.
                this.unlock();
                return true;
            }
        }
    }
}
