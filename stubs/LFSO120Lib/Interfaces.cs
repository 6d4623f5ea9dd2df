// Stand-in for the repository server's COM client library (LFSO120Lib type library): the
// interfaces, coclass interfaces and enums that the program calls, written from its callers.
// The working classes behind them are in the other files of this folder.
using System;
using System.Collections;
using System.Runtime.CompilerServices;

namespace LFSO120Lib
{
    public enum Field_Type
    {
        FIELD_TYPE_STRING = 1,
        FIELD_TYPE_NUMBER = 2,
        FIELD_TYPE_DATE = 6,
        FIELD_TYPE_TIME = 7,
        FIELD_TYPE_TIMESTAMP = 8
    }

    [Flags]
    public enum Access_Right
    {
        ACCESS_READ = 1,
        ACCESS_EDIT = 2,
        ACCESS_ADD = 4
    }

    public enum Lock_Type
    {
        LOCK_TYPE_WRITE = 1
    }

    [Flags]
    public enum Document_Signature_Property
    {
        DOCUMENT_SIGNATURE_PROPERTY_ALL = 8191
    }

    /// <summary>What a serialized connection string carries besides the server.</summary>
    [Flags]
    public enum LFSO_CONNECTION_STR_FLAGS
    {
        LFSO_CSTR_REPOSITORY = 4,
        LFSO_CSTR_USER = 8
    }

    public interface ILFConnection
    {
        string UserName { get; set; }
        string Password { set; }
        /// <summary>Logs in to the repository on the server.</summary>
        void Create(string server, string repository);
        ILFDatabase Database { get; }
        ILFSecurableTrustee Trustee { get; }
        object SerializedConnection { get; }
        string SerializedConnectionString { get; }
        string get_SerializedConnectionStringEx(double flags);
        void CloneFromSerializedConnection(object serialized);
        void CloneFromSerializedConnectionString(string serialized);
        void Terminate();
    }

    public interface ILFDatabase
    {
        string Name { get; }
        LFFolder RootFolder { get; }
        object GetEntryByID(int id);
        object GetEntryByPath(string path);
        object GetEntryByNameAndParent(string name, LFFolder parent);
        ILFVolume GetVolumeByName(string name);
        ILFTemplate GetTemplateByName(string name);
        ILFTemplateField GetTemplateFieldByName(string name);
        ILFTag GetTagByName(string name);
        /// <summary>The repository's volumes (ILFVolume), templates (ILFTemplate), fields (ILFTemplateField) and tags (ILFTag).</summary>
        IEnumerable Volumes { get; }
        IEnumerable Templates { get; }
        IEnumerable TemplateFields { get; }
        IEnumerable Tags { get; }
        object GetTrusteeByName(string name);
        object LookupDomainAccount(string sid);
    }

    public interface LFDatabase : ILFDatabase
    {
    }

    public interface ILFFolder
    {
        int ID { get; }
        string FullPath { get; }
        /// <summary>The volume new documents of the folder go on, or null.</summary>
        LFVolume Volume { get; }
        void Create(string name, LFFolder parent, bool inheritTemplate);
        void UnlockObject();
        LFEntryListing GetEntryListing(LFEntryListingParams listingParams, int preloadRows);
    }

    public interface LFFolder : ILFFolder
    {
    }

    public interface LFShortcut
    {
        object EntryReferenced { get; }
    }

    public interface LFEntryListingParams
    {
        void AddStandardColumn(Column_Type column);
        bool IncludeShortcuts { get; set; }
        Entry_Filter TocTypeFilter { get; set; }
    }

    public interface LFEntryListing : IDisposable
    {
        int RowCount { get; }
        void PreloadData(int startRow, int rows);
        [IndexerName("DatumByColType")]
        object this[int row, Column_Type column] { get; }
        string get_DatumByColTypeAsString(int row, Column_Type column);
    }

    public interface ILFDocument : IDisposable
    {
        int ID { get; }
        string Name { get; }
        string Comment { get; set; }
        LFVolume Volume { get; }
        void Create(string name, LFFolder parent, LFVolume volume, bool autoRename);
        void LockObject(Lock_Type lockType);
        ILFFieldData FieldData { get; }
        ILFTagData TagData { get; }
        ILFDocumentPages Pages { get; }
        object VersionControlInfo { get; }
        LFDocumentSignatureCollection GetSignatures(Document_Signature_Property properties);
        /// <summary>Adds a signature made with the certificate (its DER form) by the method named.</summary>
        void AddSignature(byte[] certificate, byte[] value, string method, byte[] image, string imageMimeType, string comments);
        void Update();
        void Delete();
    }

    public interface ILFVersionControlInfo
    {
        bool IsVersionControlled { get; }
    }

    public interface ILFFieldData
    {
        LFTemplate Template { get; set; }
        Field_Type get_FieldType(string fieldName);
        string get_FieldAsString(string fieldName);
        void set_Field(string fieldName, object value);
        IEnumerable BadFieldValues { get; }
        void Update();
    }

    public interface ILFErrorObject
    {
        string ObjectName { get; }
        int ErrorCode { get; }
    }

    public interface ILFVolume
    {
        int ID { get; }
        string Name { get; }
    }

    public interface LFVolume : ILFVolume
    {
    }

    public interface ILFTemplate
    {
        int ID { get; }
        string Name { get; }
        /// <summary>The template's fields (ILFTemplateField), in their order.</summary>
        IEnumerable Fields { get; }
    }

    public interface LFTemplate : ILFTemplate
    {
    }

    public interface ILFTemplateField
    {
        int ID { get; }
        string Name { get; }
        Field_Type FieldType { get; }
        ILFEffectiveRights EffectiveRights { get; }
    }

    public interface ILFEffectiveRights
    {
        bool get_HasRight(Access_Right right);
    }

    public interface ILFTag
    {
        int ID { get; }
        string Name { get; }
    }

    public interface LFTag : ILFTag
    {
    }

    public interface ILFTagData
    {
        int Count { get; }
        ILFTag get_Item(int index);
        void AddTag(LFTag tag, string notes);
        void RemoveTag(LFTag tag);
        string get_Notes(LFTag tag);
        void set_Notes(LFTag tag, string notes);
        void Update();
    }

    public interface ILFDocumentPages
    {
        int Count { get; }
        ILFPage this[int pageNumber] { get; }
        ILFPage CreateNewPage(int pageNumber);
    }

    public interface ILFPage
    {
        object Image { get; }
        object Text { get; }
        ILFWordLocations WordLocations { get; }
        /// <summary>Keeps the annotations of the page, as written in the file, with the page.</summary>
        void ImportAnnotations(string path);
    }

    public interface IWelveRix
    {
        object WriteStream { get; }
    }

    public interface IWelveRixWriteStream
    {
        void Import(string path);
    }

    public interface ILFText
    {
        ILFTextWriteStream WriteStream { get; }
    }

    public interface ILFTextWriteStream
    {
        void Import(string path);
    }

    public interface ILFWordLocations
    {
        void AppendLocation(LFRectangle rectangle);
        void Update();
    }

    public interface LFRectangle
    {
        int Left { get; set; }
        int Top { get; set; }
        int Right { get; set; }
        int Bottom { get; set; }
    }

    public interface LFDocumentSignatureCollection
    {
        int Count { get; }
        LFDocumentSignature this[int index] { get; }
    }

    public interface LFDocumentSignature
    {
        string SigningCertificateThumbprint { get; }
        void Delete(bool deleteHistory);
    }

    public interface LFSigningKeyPair
    {
        object X509Certificate { get; }
    }

    public interface ILFX509Certificate
    {
        string Thumbprint { get; }
    }

    public interface ILFSecurableTrustee
    {
        bool get_HasAttribute(string name);
        string get_Attribute(string name);
        void set_Attribute(string name, string value);
        int AttributeCount { get; }
        string get_AttributeName(int index);
        ILFGroupNameCollection GetGroupNames();
        void Update();
    }

    public interface ILFGroupNameCollection
    {
        int Count { get; }
        string this[int index] { get; }
    }
}
