using System;
using System.Collections.Generic;
using System.Security;
using System.Windows.Forms;

namespace Obnevio.BatchProcessor.ComponentModel
{
    /// <summary>
    /// Describes a component responsible for communicating repository information such as templates, fields 
    /// as well as configuration alerts
    /// </summary>
    [System.CLSCompliant(false)]
    public interface IRepositoryInfoProvider : IDisposable
    {
        /// <summary>
        /// Builds and checks fields for this provider. It is settable, so it may be replaced after
        /// the provider is created.
        /// </summary>
        [System.CLSCompliant(false)]
        IFieldFactory FieldFactory { get; set; }
        /// <summary>
        /// The collection of volumes in the current repository
        /// </summary>
        IEnumerable<VolumeProperties> Volumes { get; }
        /// <summary>
        /// Refreshes a volume with modified information
        /// </summary>
        UpdateResult<VolumeProperties> UpdateVolume(VolumeProperties volume);
        /// <summary>
        /// The collection of templates in the current repository
        /// </summary>
        IEnumerable<TemplateProperties> Templates { get; }
        /// <summary>
        /// Refreshes a template with modified information
        /// </summary>
        UpdateResult<TemplateProperties> UpdateTemplate(TemplateProperties template);
        /// <summary>
        /// The collection of fields in the current repository
        /// </summary>
        IEnumerable<FieldProperties> Fields { get; }
        /// <summary>
        /// Retrieves full template information that may not be initially presented
        /// </summary>
        /// <param name="template">The template to update</param>
        /// <param name="getEditableFields">Check if editable fields need to be retrieved</param>
        /// <param name="getCreatableFields">Check if creatable fields need to be retrieved</param>
        /// <param name="fieldValues">Field values to use when initializing multivalue and masked fields</param>
        TemplateProperties RetrieveFullTemplate(TemplateProperties template, bool getEditableFields, bool getCreatableFields, FieldValueStore fieldValues = null);
        /// <summary>
        /// Refreshes a field with modified information
        /// </summary>
        UpdateResult<FieldProperties> UpdateField(FieldProperties field);
        /// <summary>
        /// The collection of tags in the current repository
        /// </summary>
        IEnumerable<TagProperties> Tags { get; }
        /// <summary>
        /// Refreshes a tag with modified information
        /// </summary>
        UpdateResult<TagProperties> UpdateTag(TagProperties tag);
        /// <summary>
        /// Retrieves the current field values for a given template and fields values, as well
        /// as validating the modified field in addition to other fields.
        /// </summary>
        /// <remarks>
        /// Note: this does not validate any output, for validating use 
        /// IFieldValidator.ValidateField
        /// </remarks>
        /// <param name="template">The template that defines the current field values</param>
        /// <param name="fieldStore">The current field values</param>
        /// <param name="updatedField">The field that was modified and to validate</param>
        /// <param name="fieldValue">The value of the updated field</param>
        /// <param name="index">The index of the value that was modified in the output store to sync changes with</param>
        /// <param name="updateParent">True if the parent multivalue values need to be checked in
        /// addition to this one(for example, a minimum multi-value count might not be set for this
        /// item, but the parent is only allowed to have one value. Then when validating, we need to
        /// check that there is not more than one for the parent and not just this one)</param>
        /// <returns>Any index values that were updated in addition to the original one due to
        /// template derivation</returns>
        IList<int> UpdateFormFields(TemplateProperties template, FieldValueStore fieldStore, FieldProperties updatedField, object[] fieldValue, int index, bool updateParent);
        /// <summary>
        /// Refreshes an entry with modified information
        /// </summary>
        /// <remarks>
        /// Note that only the modified aspects of the entry will be refreshed
        /// </remarks>
        UpdateResult<EntryProperties> UpdateEntry(EntryProperties entry, UpdateEntryFlags flags);
        /// <summary>
        /// Locks an entry so no other users can change its information
        /// </summary>
        EntryLock LockEntry(EntryProperties entry);
        /// <summary>
        /// Opens the folder browser dialog to select from the current repository
        /// </summary>
        /// <param name="parent">The window that owns the dialog</param>
        string BrowseForFolder(IWin32Window parent);
        /// <summary>
        /// Name of the repository this provider reads from.
        /// </summary>
        string RepositoryName { get; }
        /// <summary>
        /// Calendar used by the repository when handling date values.
        /// </summary>
        LfCalendar Calendar { get; }
    }

    /// <summary>
    /// Selects which parts of an entry UpdateEntry refreshes. Values can be combined, for example
    /// Volume | Tags = 0x05.
    /// </summary>
    [Flags]
    public enum UpdateEntryFlags
    {
        /// <summary>
        /// Zero sets no bit. HasFlag(Default) is always true, so test for it with equality.
        /// </summary>
        Default = 0,
        Volume = 0x00000001,
        Template = 0x00000002,
        Tags = 0x00000004,
        PageCount = 0x00000008,
        Fields = 0x00000010,
        /// <summary>
        /// Sets the low 28 bits, so it includes every flag defined above and room for later ones.
        /// </summary>
        All = 0x0FFFFFFF
    }

    /// <summary>
    /// Bit flags describing what changed on an item, for example NameChanged | PropertyChanged =
    /// 0x0A. Check each bit on its own rather than comparing the whole value.
    /// </summary>
    [Flags]
    public enum UpdateResults
    {
        /// <summary>
        /// The item does not need to be updated(nothing changed)
        /// </summary>
        NoChange = 0,
        /// <summary>
        /// The item has been deleted and no longer exists
        /// </summary>
        DoesNotExist = 0x01,
        /// <summary>
        /// The item name has been changed
        /// </summary>
        NameChanged = 0x02,
        /// <summary>
        /// The ID has been changed(available for volumes and templates)
        /// </summary>
        IdChanged = 0x04,
        /// <summary>
        /// Extended properties of the item have been changed
        /// </summary>
        PropertyChanged = 0x08,
        /// <summary>
        /// Items contained have changed
        /// </summary>
        ItemsChanged = 0x10
    }

    /// <summary>
    /// Names the kind of object a reflection request targets. All is declared last, so it has the
    /// highest value, 5.
    /// </summary>
    public enum ReflectType
    {
        Engine,
        Process,
        Field,
        DocumentClass,
        Zone,
        All,
    }
}
