/*
 * Describes one metadata field: its type, default, size, validation regex and message, required
 * and multi-value flags, list values, form-field flags, group and a FieldSecurity flag set.
 * WriteXmlProperties and ReadXmlProperties serialize these as a fixed sequence of child elements
 * followed by the base-class properties. The reader consumes them strictly in that order, so any
 * change to one method must be mirrored in the other. Clone builds a copy with its own lists, and
 * ContainsValue and HasRight answer list-membership and rights checks.
 */
using System;
using System.Collections.Generic;

using Obnevio.ComponentModel;
using System.Xml;
using System.Globalization;
using Obnevio.RepositoryAccess;
using Obnevio.RepositoryAccess.ComponentModel;

namespace Obnevio.BatchProcessor.ComponentModel
{
    public class FieldProperties : ObnevioItemProperties
    {
        private object defaultValue;
        private List<String> validationErrors = new List<string>();
        private bool multiValued;
        private string regex;
        private string regexError;
        private bool required;
        private int size;
        private List<string> listValues;
        private FieldType type;
        private string mask;
        private bool isFormField = false;
        private Obnevio.ComponentModel.FieldSecurity security = Obnevio.ComponentModel.FieldSecurity.All;
        private bool isParentFormField = false;
        private bool isRestricted = false;

        public FieldProperties()
        {
            // Set here so ParentFormFieldIds is never null on a new instance; the setter is
            // private, and outside the constructor only Clone assigns it.
            this.ParentFormFieldIds = new HashSet<int>();
        }

        protected override void WriteXmlProperties(System.Xml.XmlWriter writer, System.IServiceProvider provider)
        {
            // A null default is written as an empty element, so after a round trip DefaultValue
            // reads as an empty string, not null.
            writer.WriteElementString("Default", this.defaultValue == null ? String.Empty : this.defaultValue.ToString());
            // Booleans are lowercased because ReadElementContentAsBoolean uses XML Schema
            // booleans, which accept true and false but not the True and False that bool.ToString
            // produces.
            writer.WriteElementString("MultiValued", this.multiValued.ToString().ToLowerInvariant());
            writer.WriteElementString("FormField", this.isFormField.ToString().ToLowerInvariant());
            writer.WriteElementString("ParentFormField", this.isParentFormField.ToString().ToLowerInvariant());
            writer.WriteElementString("Restricted", this.isRestricted.ToString().ToLowerInvariant());
            writer.WriteElementString("Regex", this.regex);
            writer.WriteElementString("RegexError", this.regexError);
            writer.WriteElementString("Required", this.required.ToString().ToLowerInvariant());
            writer.WriteElementString("Size", this.size.ToString());
            writer.WriteElementString("FieldType", this.type.ToString());
            writer.WriteElementString("Security", this.security.ToString());
            writer.WriteElementString("GroupId", this.GroupId.ToString(CultureInfo.InvariantCulture));
            // ListValues is always written, even when listValues is null; with no entries it
            // becomes an empty element, which ReadXmlProperties handles separately.
            writer.WriteStartElement("ListValues");
            if (this.listValues != null)
            {
                foreach (String listValue in this.listValues)
                {
                    writer.WriteElementString("ListValue", listValue);
                }
            }
            writer.WriteEndElement();
            base.WriteXmlProperties(writer, provider);
        }
        protected override void ReadXmlProperties(System.Xml.XmlReader reader, Version version, IServiceProvider provider)
        {
            // Each call reads the current element's content and moves to the next element, so the
            // order here must match WriteXmlProperties exactly; a missing or misnamed element
            // shifts every later read.
            this.defaultValue = reader.ReadElementContentAsObject();
            this.multiValued = reader.ReadElementContentAsBoolean();
            this.isFormField = reader.ReadElementContentAsBoolean();
            this.isParentFormField = reader.ReadElementContentAsBoolean();
            this.isRestricted = reader.ReadElementContentAsBoolean();
            this.regex = reader.ReadElementContentAsString();
            this.regexError = reader.ReadElementContentAsString();
            this.required = reader.ReadElementContentAsBoolean();
            this.size = reader.ReadElementContentAsInt();
            string fieldType = reader.ReadElementContentAsString();
            // Enum.Parse throws if the text is not a FieldType name, so an unknown type aborts the
            // whole read.
            this.type = (FieldType)Enum.Parse(typeof(FieldType), fieldType);
            // Security and GroupId are optional: each is read only if the reader sits on an
            // element with that name, so data written without them still loads, with Security
            // falling back to All.
            if (reader.Name == "Security")
            {
                string fieldSecurity = reader.ReadElementContentAsString();
                this.security = (Obnevio.ComponentModel.FieldSecurity)Enum.Parse(typeof(Obnevio.ComponentModel.FieldSecurity), fieldSecurity);
            }
            else
            {
                this.security = Obnevio.ComponentModel.FieldSecurity.All; 
            }
            if (reader.Name == "GroupId")
            {
                this.GroupId = reader.ReadElementContentAsInt();
            }
            // Steps from the ListValues start tag to its first child; for an empty ListValues
            // element it lands on the node after it, so the loop and the end-tag check below are
            // both skipped.
            reader.Read();
            listValues = new List<string>();
            while (reader.Name == "ListValue")
            {
                listValues.Add(reader.ReadElementContentAsString());
            }
            // Only a non-empty ListValues has an end tag; consuming it here leaves the reader on
            // the first base-class element.
            if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "ListValues")
            {
                reader.ReadEndElement();
            }
            base.ReadXmlProperties(reader, version, provider);
        }

        public Object DefaultValue
        {
            get
            {
                if(this.defaultValue == null)
                {
                    return null;
                }
                // Returns the stored value's string form, so a number set through the setter comes
                // back as text, e.g. 42 is returned as "42".
                return this.defaultValue.ToString();
            }
            set { this.defaultValue = value; }
        }

        public Boolean IsMultiValued
        {
            get { return this.multiValued; }
            set { this.multiValued = value; }
        }

        public Boolean IsFormField
        {
            get { return this.isFormField; }
            set { this.isFormField = value; }
        }

        public Boolean IsParentFormField
        {
            get { return isParentFormField; }
            set { isParentFormField = value; }
        }

        public HashSet<int> ParentFormFieldIds
        {
            get;
            private set;
        }

        public Int32 GroupId
        {
            get;
            set;
        }

        public String GroupName
        {
            get;
            set;
        }

        public String DisplayName
        {
            get;
            set;
        }

        public Boolean IsRestricted
        {
            get { return this.isRestricted; }
            set { this.isRestricted = value; }
        }

        public String RegexError
        {
            get { return this.regexError; }
            set { this.regexError = value; }
        }

        public String Regex
        {
            get { return this.regex; }
            set { this.regex = value; }
        }

        public Obnevio.ComponentModel.FieldSecurity FieldSecurity
        {
            get
            {
                return this.security;
            }
            set
            {
                this.security = value;
            }
        }

        /// <summary>
        /// Flag test that is true only when every bit of security is also set in FieldSecurity:
        /// with FieldSecurity 0b011, asking for 0b001 gives 011 &amp; 001 = 001, true, while asking
        /// for 0b101 gives 001, false. Asking for no bits always returns true.
        /// </summary>
        public bool HasRight(FieldSecurity security)
        {
            return (this.FieldSecurity & security) == security;
        }

        public Boolean IsRequired
        {
            get { return this.required; }
            set { this.required = value; }
        }

        public Int32 Size
        {
            get { return this.size; }
            set { this.size = value; }
        }

        public IEnumerable<String> ListValues
        {
            get
            {
                // When listValues is null, a new empty list is returned each time and is not
                // stored, so adding to it changes nothing; the setter copies the sequence and
                // throws on null.
                if(this.listValues == null)
                {
                    return new List<String>();
                }
                else
                {
                    return this.listValues;
                }
            }
            set { this.listValues = new List<String>(value); }
        }

        [CLSCompliant(false)]
        public FieldType Type
        {
            get { return this.type; }
            set { this.type = value; }
        }

        internal String Mask
        {
            get { return this.mask; }
            set { this.mask = value; }
        }

        public List<String> ValidationErrors
        {
            get { return this.validationErrors; }
            set { this.validationErrors = new List<string>(value); }
        }

        /// <summary>
        /// Copies every backing field plus Id, Name, DisplayName and GroupId, but not GroupName.
        /// List values and validation errors get new lists, but ParentFormFieldIds is the same
        /// HashSet, so changes made through the clone show in the original.
        /// </summary>
        public FieldProperties Clone()
        {
            FieldProperties field = new FieldProperties();
            field.Id = this.Id;
            field.Name = this.Name;
            field.DisplayName = this.DisplayName;
            field.defaultValue = this.defaultValue;
            field.multiValued = this.multiValued;
            field.regex = this.regex;
            field.regexError = this.regexError;
            field.required = this.required;
            field.size = this.size;
            field.type = this.type;
            field.mask = this.mask;
            field.isFormField = this.isFormField;
            field.security = this.security;
            field.isParentFormField = this.isParentFormField;
            field.isRestricted = this.isRestricted;
            field.GroupId = this.GroupId;
            field.ParentFormFieldIds = this.ParentFormFieldIds;

            if (this.listValues != null)
            {
                field.listValues = new List<String>();
                field.listValues.AddRange(this.listValues);
            }

            if (this.validationErrors != null)
            {
                field.validationErrors = new List<String>();
                field.validationErrors.AddRange(this.validationErrors);
            }
            return field;
        }

        /// <summary>
        /// Returns whether the value is one of the valid list values
        /// </summary>
        /// <param name="stringValue"></param>
        /// <returns></returns>
        public Boolean ContainsValue(String stringValue)
        {
            if (this.listValues != null)
            {
                foreach (string listValue in this.listValues)
                {
                    // Matching ignores case using ordinal comparison, so "yes" matches "YES"; a
                    // null list never matches.
                    if (String.Equals(listValue, stringValue, StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
