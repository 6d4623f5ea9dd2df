// Stand-in for the repository server's COM client library: documents of the file-kept repository
// (Repository.cs) with their fields, tags, pages (image, text and annotation files kept in the
// folder of the document's volume), word locations, versions and signatures (each with its
// certificate).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace LFSO120Lib
{
    [Guid("e895ddd7-eb61-458e-a934-88dc59a30692")]
    public class LFDocumentClass : EntryObject, ILFDocument
    {
        private string comment;

        public override Entry_Type EntryType
        {
            get { return Entry_Type.ENTRY_TYPE_DOCUMENT; }
        }

        /// <summary>The document goes on the given volume, or else on the volume of its folder.</summary>
        public void Create(string name, LFFolder parent, LFVolume volume, bool autoRename)
        {
            this.CreateEntry("Document", name, parent, autoRename, new XAttribute("Volume", volume?.Name ?? (string)((EntryObject)parent).element.Attribute("Volume") ?? "Default"));
        }

        public string Comment
        {
            get { return this.comment ?? (string)this.element.Attribute("Comment"); }
            set { this.comment = value; }
        }

        public ILFFieldData FieldData
        {
            get { return new LFFieldDataClass(this); }
        }

        public ILFTagData TagData
        {
            get { return new LFTagDataClass(this); }
        }

        public ILFDocumentPages Pages
        {
            get { return new LFDocumentPagesClass(this); }
        }

        public object VersionControlInfo
        {
            get { return new LFVersionControlInfoClass((string)this.element.Attribute("Versioned") == "true"); }
        }

        public LFDocumentSignatureCollection GetSignatures(Document_Signature_Property properties)
        {
            return new LFDocumentSignatureCollectionClass(this);
        }

        /// <summary>The signature is kept with the signer, the time and the certificate's thumbprint.</summary>
        public void AddSignature(byte[] certificate, byte[] value, string method, byte[] image, string imageMimeType, string comments)
        {
            string thumbprint = new System.Security.Cryptography.X509Certificates.X509Certificate2(certificate).Thumbprint;
            this.Change(() => this.element.Add(new XElement("Signature", new XAttribute("Thumbprint", thumbprint), new XAttribute("Method", method ?? ""),
                new XAttribute("User", this.session.User.Attribute("Name").Value), new XAttribute("Date", DateTime.Now.ToString("s")), new XAttribute("Comments", comments ?? ""),
                new XAttribute("ImageMimeType", imageMimeType ?? ""), new XElement("Certificate", Convert.ToBase64String(certificate)),
                new XElement("Value", Convert.ToBase64String(value ?? new byte[0])), new XElement("Image", Convert.ToBase64String(image ?? new byte[0])))));
        }

        /// <summary>Keeps the comment; a document under version control gets a new version with it.</summary>
        public void Update()
        {
            this.Change(() =>
            {
                this.element.SetAttributeValue("Comment", this.comment);
                if ((string)this.element.Attribute("Versioned") == "true")
                {
                    this.element.Add(new XElement("Version", new XAttribute("Number", this.element.Elements("Version").Count() + 1), new XAttribute("Comment", this.comment ?? ""), new XAttribute("User", this.session.User.Attribute("Name").Value), new XAttribute("Date", DateTime.Now.ToString("s"))));
                }
            });
        }

        public void Delete()
        {
            this.Change(() =>
            {
                foreach (XElement page in this.element.Elements("Page"))
                {
                    this.DeletePageFile(page, "Image");
                    this.DeletePageFile(page, "Text");
                    this.DeletePageFile(page, "Annotations");
                }
                this.element.Remove();
            });
            this.session.Unlock(this.ID);
        }

        /// <summary>Releases the locks this handle holds on the document.</summary>
        public void Dispose()
        {
            if (this.element != null)
            {
                this.session.Unlock(this.ID);
            }
        }

        /// <summary>Makes a change to the document unless another session has it locked, and saves it.</summary>
        internal void Change(Action change)
        {
            lock (this.session.Store)
            {
                this.session.CheckLock(this.ID);
                change();
                this.session.Store.Save();
            }
        }

        internal string PageFile(XElement page, string kind)
        {
            string file = (string)page.Attribute(kind);
            return file == null ? null : Path.Combine(this.session.Store.Directory, (string)this.element.Attribute("Volume"), file);
        }

        internal void DeletePageFile(XElement page, string kind)
        {
            if (page.Attribute(kind) != null)
            {
                File.Delete(this.PageFile(page, kind));
            }
        }
    }

    /// <summary>The template and field values of a document; values are checked and kept on Update.</summary>
    public class LFFieldDataClass : ILFFieldData
    {
        private readonly LFDocumentClass document;
        private readonly Dictionary<string, object[]> changes = new Dictionary<string, object[]>(StringComparer.OrdinalIgnoreCase);
        private readonly List<LFErrorObjectClass> badFieldValues = new List<LFErrorObjectClass>();
        private XAttribute template;

        internal LFFieldDataClass(LFDocumentClass document)
        {
            this.document = document;
        }

        private XElement Element
        {
            get { return this.document.element; }
        }

        public LFTemplate Template
        {
            get
            {
                string name = (string)(this.template ?? this.Element.Attribute("Template"));
                return name == null ? null : new LFTemplateClass(this.document.session, this.document.session.Store.Named("Template", name));
            }
            set
            {
                this.template = new XAttribute("Template", value.Name);
            }
        }

        public Field_Type get_FieldType(string fieldName)
        {
            return FieldType(this.document.session.Store.Named("Field", fieldName));
        }

        internal static Field_Type FieldType(XElement field)
        {
            return (Field_Type)Enum.Parse(typeof(Field_Type), "FIELD_TYPE_" + ((string)field.Attribute("Type") ?? "String"), true);
        }

        public string get_FieldAsString(string fieldName)
        {
            object[] values;
            if (!this.changes.TryGetValue(fieldName, out values))
            {
                XElement field = this.Element.Elements("Field").FirstOrDefault(f => string.Equals((string)f.Attribute("Name"), fieldName, StringComparison.OrdinalIgnoreCase));
                values = field == null ? new object[0] : field.Elements("Value").Select(v => (object)v.Value).ToArray();
            }
            return string.Join(", ", values);
        }

        public void set_Field(string fieldName, object value)
        {
            this.changes[fieldName] = value as object[] ?? new[] { value };
        }

        public IEnumerable BadFieldValues
        {
            get { return this.badFieldValues; }
        }

        /// <summary>
        /// Keeps the template and every value that fits its field's type; a field that does not
        /// exist or a value that does not fit is listed in BadFieldValues and the update fails.
        /// </summary>
        public void Update()
        {
            this.badFieldValues.Clear();
            this.document.Change(() =>
            {
                Store store = this.document.session.Store;
                if (this.template != null)
                {
                    this.Element.SetAttributeValue("Template", this.template.Value);
                }
                foreach (KeyValuePair<string, object[]> change in this.changes)
                {
                    XElement definition = store.Root.Elements("Field").FirstOrDefault(f => string.Equals((string)f.Attribute("Name"), change.Key, StringComparison.OrdinalIgnoreCase));
                    var given = change.Value.Where(v => v != null && v as string != "").ToList();
                    List<string> values = definition == null ? null : given.Select(v => Format(FieldType(definition), v)).ToList();
                    if (values == null || values.Contains(null))
                    {
                        this.badFieldValues.Add(new LFErrorObjectClass(change.Key, Errors.BadFieldValue));
                        continue;
                    }
                    this.Element.Elements("Field").Where(f => string.Equals((string)f.Attribute("Name"), change.Key, StringComparison.OrdinalIgnoreCase)).Remove();
                    if (values.Count > 0)
                    {
                        this.Element.Add(new XElement("Field", new XAttribute("Name", definition.Attribute("Name").Value), values.Select(v => new XElement("Value", v))));
                    }
                }
                this.changes.Clear();
            });
            if (this.badFieldValues.Count > 0)
            {
                throw Errors.Error(Errors.BadFieldValue, "One or more field values are not valid.");
            }
        }

        /// <summary>The value as kept for the field type, or null when it does not fit.</summary>
        private static string Format(Field_Type type, object value)
        {
            switch (type)
            {
                case Field_Type.FIELD_TYPE_NUMBER:
                    double number;
                    IFormatProvider culture = value is string ? CultureInfo.CurrentCulture : CultureInfo.InvariantCulture;
                    return !(value is DateTime) && double.TryParse(Convert.ToString(value, culture), NumberStyles.Float, culture, out number) ? number.ToString(CultureInfo.InvariantCulture) : null;
                case Field_Type.FIELD_TYPE_DATE:
                case Field_Type.FIELD_TYPE_TIME:
                case Field_Type.FIELD_TYPE_TIMESTAMP:
                    DateTime date;
                    if (value is DateTime)
                    {
                        date = (DateTime)value;
                    }
                    else if (!DateTime.TryParse(value as string, CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
                    {
                        return null;
                    }
                    return date.ToString(type == Field_Type.FIELD_TYPE_DATE ? "yyyy-MM-dd" : type == Field_Type.FIELD_TYPE_TIME ? "HH:mm:ss" : "s", CultureInfo.InvariantCulture);
                default:
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }
    }

    public class LFErrorObjectClass : ILFErrorObject
    {
        internal LFErrorObjectClass(string objectName, int errorCode)
        {
            this.ObjectName = objectName;
            this.ErrorCode = errorCode;
        }

        public string ObjectName { get; private set; }

        public int ErrorCode { get; private set; }
    }

    /// <summary>The tags of a document with their notes, counted from 1; changes are kept on Update.</summary>
    public class LFTagDataClass : ILFTagData
    {
        private readonly LFDocumentClass document;
        private readonly List<KeyValuePair<int, string>> tags;

        internal LFTagDataClass(LFDocumentClass document)
        {
            this.document = document;
            this.tags = document.element.Elements("Tag").Select(t => new KeyValuePair<int, string>((int)t.Attribute("Id"), (string)t.Attribute("Notes"))).ToList();
        }

        public int Count
        {
            get { return this.tags.Count; }
        }

        public ILFTag get_Item(int index)
        {
            return new LFTagClass(this.document.session.Store.ById("Tag", this.tags[index - 1].Key));
        }

        public void AddTag(LFTag tag, string notes)
        {
            this.tags.Add(new KeyValuePair<int, string>(tag.ID, notes));
        }

        public void RemoveTag(LFTag tag)
        {
            this.tags.RemoveAll(t => t.Key == tag.ID);
        }

        public string get_Notes(LFTag tag)
        {
            return this.tags.FirstOrDefault(t => t.Key == tag.ID).Value;
        }

        public void set_Notes(LFTag tag, string notes)
        {
            int index = this.tags.FindIndex(t => t.Key == tag.ID);
            if (index < 0)
            {
                throw Errors.Error(Errors.EntryNotFound, "The document does not have this tag.");
            }
            this.tags[index] = new KeyValuePair<int, string>(tag.ID, notes);
        }

        public void Update()
        {
            this.document.Change(() =>
            {
                this.document.element.Elements("Tag").Remove();
                this.document.element.Add(this.tags.Select(t => new XElement("Tag", new XAttribute("Id", t.Key), new XAttribute("Notes", t.Value ?? ""))));
            });
        }
    }

    /// <summary>The pages of a document, numbered from 1 in their order.</summary>
    public class LFDocumentPagesClass : ILFDocumentPages
    {
        private readonly LFDocumentClass document;

        internal LFDocumentPagesClass(LFDocumentClass document)
        {
            this.document = document;
        }

        public int Count
        {
            get { return this.document.element.Elements("Page").Count(); }
        }

        public ILFPage this[int pageNumber]
        {
            get
            {
                XElement page = this.document.element.Elements("Page").ElementAtOrDefault(pageNumber - 1);
                if (page == null)
                {
                    throw Errors.Error(Errors.EntryNotFound, string.Format("The document has no page {0}.", pageNumber));
                }
                return new LFPageClass(this.document, page);
            }
        }

        /// <summary>Inserts a page so that it becomes page pageNumber; later pages move up by one.</summary>
        public ILFPage CreateNewPage(int pageNumber)
        {
            if (pageNumber < 1 || pageNumber > this.Count + 1)
            {
                throw Errors.Error(Errors.BadArgument, string.Format("A page cannot be inserted at {0}.", pageNumber));
            }
            var page = new XElement("Page");
            this.document.Change(() =>
            {
                page.SetAttributeValue("Id", this.document.session.Store.NextId());
                if (pageNumber == 1)
                {
                    this.document.element.AddFirst(page);
                }
                else
                {
                    this.document.element.Elements("Page").ElementAt(pageNumber - 2).AddAfterSelf(page);
                }
            });
            return new LFPageClass(this.document, page);
        }
    }

    public class LFPageClass : ILFPage
    {
        private readonly LFDocumentClass document;
        private readonly XElement page;

        internal LFPageClass(LFDocumentClass document, XElement page)
        {
            this.document = document;
            this.page = page;
        }

        public object Image
        {
            get { return new LFPageStreamClass(this.document, this.page, "Image"); }
        }

        public object Text
        {
            get { return new LFPageStreamClass(this.document, this.page, "Text"); }
        }

        public ILFWordLocations WordLocations
        {
            get { return new LFWordLocationsClass(this.document, this.page); }
        }

        public void ImportAnnotations(string path)
        {
            new LFPageStreamClass(this.document, this.page, "Annotations").Import(path);
        }
    }

    /// <summary>The image, the text or the annotations of a page, kept as a file in the folder of the document's volume.</summary>
    public class LFPageStreamClass : IWelveRix, IWelveRixWriteStream, ILFText, ILFTextWriteStream
    {
        private readonly LFDocumentClass document;
        private readonly XElement page;
        private readonly string kind;

        internal LFPageStreamClass(LFDocumentClass document, XElement page, string kind)
        {
            this.document = document;
            this.page = page;
            this.kind = kind;
        }

        object IWelveRix.WriteStream
        {
            get { return this; }
        }

        ILFTextWriteStream ILFText.WriteStream
        {
            get { return this; }
        }

        public void Import(string path)
        {
            if (!File.Exists(path))
            {
                throw Errors.Error(Errors.BadArgument, string.Format("The file '{0}' does not exist.", path));
            }
            this.document.Change(() =>
            {
                this.document.DeletePageFile(this.page, this.kind);
                this.page.SetAttributeValue(this.kind, (string)this.page.Attribute("Id") + (this.kind == "Image" ? Path.GetExtension(path) : this.kind == "Text" ? ".txt" : ".xml"));
                string file = this.document.PageFile(this.page, this.kind);
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.Copy(path, file, true);
            });
        }
    }

    /// <summary>The rectangles of the words of a page's text; appended locations are kept on Update.</summary>
    public class LFWordLocationsClass : ILFWordLocations
    {
        private readonly LFDocumentClass document;
        private readonly XElement page;
        private readonly List<LFRectangle> locations = new List<LFRectangle>();

        internal LFWordLocationsClass(LFDocumentClass document, XElement page)
        {
            this.document = document;
            this.page = page;
        }

        public void AppendLocation(LFRectangle rectangle)
        {
            this.locations.Add(rectangle);
        }

        public void Update()
        {
            this.document.Change(() => this.page.Add(this.locations.Select(r => new XElement("Word", string.Join(",", r.Left, r.Top, r.Right, r.Bottom)))));
            this.locations.Clear();
        }
    }

    public class LFVersionControlInfoClass : ILFVersionControlInfo
    {
        internal LFVersionControlInfoClass(bool isVersionControlled)
        {
            this.IsVersionControlled = isVersionControlled;
        }

        public bool IsVersionControlled { get; private set; }
    }

    /// <summary>The signatures of a document, counted from 1.</summary>
    public class LFDocumentSignatureCollectionClass : LFDocumentSignatureCollection
    {
        private readonly LFDocumentClass document;
        private readonly List<XElement> signatures;

        internal LFDocumentSignatureCollectionClass(LFDocumentClass document)
        {
            this.document = document;
            this.signatures = document.element.Elements("Signature").ToList();
        }

        public int Count
        {
            get { return this.signatures.Count; }
        }

        public LFDocumentSignature this[int index]
        {
            get { return new LFDocumentSignatureClass(this.document, this.signatures[index - 1]); }
        }
    }

    public class LFDocumentSignatureClass : LFDocumentSignature
    {
        private readonly LFDocumentClass document;
        private readonly XElement signature;

        internal LFDocumentSignatureClass(LFDocumentClass document, XElement signature)
        {
            this.document = document;
            this.signature = signature;
        }

        public string SigningCertificateThumbprint
        {
            get { return (string)this.signature.Attribute("Thumbprint"); }
        }

        public void Delete(bool deleteHistory)
        {
            this.document.Change(() => this.signature.Remove());
        }
    }
}
