/*
 * Holds the repository-side description of an entry: path, entry type, parent folder, volume,
 * template, field and tag value stores, and a read-only metadata flag, all as plain get/set
 * properties with no checks.
 */
using System.Collections.Generic;
using Obnevio.RepositoryAccess.ComponentModel;

namespace Obnevio.BatchProcessor.ComponentModel
{
    public class EntryProperties : ObnevioItemProperties
    {
        /// <summary>
        /// Template, volume and both value stores start as empty instances, so code such as
        /// DocumentProperties.ReadXml can read straight into them; they are null only if a caller
        /// assigns null.
        /// </summary>
        private TemplateProperties template = new TemplateProperties();
        private VolumeProperties volume = new VolumeProperties();
        private List<TagProperties> tags = new List<TagProperties>();
        private List<FieldProperties> addlFields = new List<FieldProperties>();
        private FieldValueStore fieldValues = new FieldValueStore();
        private TagValueStore tagValues = new TagValueStore();

        private string path;
        private EntryType entryType;
        /// <summary>
        /// Path, parentFolder and entryType keep their defaults (null, null and the enum's zero
        /// value) until assigned; DocumentProperties.ReadXml creates the folder only when a Folder
        /// element appears.
        /// </summary>
        private FolderProperties parentFolder;
        private bool isReadOnlyMetadata;

        public string Path
        {
            get { return this.path; }
            set { this.path = value; }
        }
        public FolderProperties ParentFolder
        {
            get { return this.parentFolder; }
            set { this.parentFolder = value; }
        }
        public FieldValueStore FieldValues
        {
            get { return this.fieldValues; }
            set { this.fieldValues = value; }
        }
        public TagValueStore TagValues
        {
            get { return this.tagValues; }
            set { this.tagValues = value; }
        }
        public EntryType EntryType
        {
            get { return this.entryType; }
            set { this.entryType = value; }
        }
        public VolumeProperties Volume
        {
            get { return this.volume; }
            set { this.volume = value; }
        }
        public TemplateProperties Template
        {
            get { return this.template; }
            set { this.template = value; }
        }

        public bool IsMetadataReadOnly
        {
            get { return this.isReadOnlyMetadata; }
            set { this.isReadOnlyMetadata = value; }
        }
    }
}
