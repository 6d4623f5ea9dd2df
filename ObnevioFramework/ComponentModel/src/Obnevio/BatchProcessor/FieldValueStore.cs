using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace Obnevio.BatchProcessor
{
    /// <summary>
    /// Field values by field name, for one template. Each field holds an array of values (more
    /// than one for a multi-value field). The published form is
    /// &lt;Fields Template="t" TemplateId="n" Count="c"&gt;&lt;Field Name="f"&gt;&lt;Value&gt;v&lt;/Value&gt;...&lt;/Field&gt;...&lt;/Fields&gt;;
    /// a Value with a Bytes attribute holds Base64 data.
    /// </summary>
    public class FieldValueStore : IEnumerable<KeyValuePair<string, object[]>>
    {
        private readonly Dictionary<string, object[]> values = new Dictionary<string, object[]>(StringComparer.OrdinalIgnoreCase);
        private TemplateProperties template = new TemplateProperties();

        public TemplateProperties TemplateProperties
        {
            get { return this.template; }
            set { this.template = value ?? new TemplateProperties(); }
        }

        /// <summary>
        /// The values of a field, or null when the field has none.
        /// </summary>
        public object[] this[string fieldName]
        {
            get
            {
                object[] value;
                return this.values.TryGetValue(fieldName, out value) ? value : null;
            }
            set { this.values[fieldName] = value; }
        }

        public int FieldCount
        {
            get { return this.values.Count; }
        }

        public IEnumerable<string> FieldNames
        {
            get { return new List<string>(this.values.Keys); }
        }

        public bool ContainsField(string fieldName)
        {
            return this.values.ContainsKey(fieldName);
        }

        public void Remove(string fieldName)
        {
            this.values.Remove(fieldName);
        }

        public void Clear()
        {
            this.values.Clear();
        }

        /// <summary>
        /// Replaces these values with copies of the other store's values and template. A null
        /// store clears the values.
        /// </summary>
        public void Assign(FieldValueStore other)
        {
            this.values.Clear();
            if (other == null)
                return;
            this.template = other.template;
            foreach (KeyValuePair<string, object[]> pair in other.values)
                this.values[pair.Key] = pair.Value == null ? null : (object[])pair.Value.Clone();
        }

        public void ReadXml(XmlReader reader, Version version, IServiceProvider provider)
        {
            this.template = new TemplateProperties();
            this.template.Name = reader.GetAttribute("Template");
            int id;
            if (int.TryParse(reader.GetAttribute("TemplateId"), out id))
                this.template.Id = id;
            if (reader.IsEmptyElement)
                return;
            int depth = reader.Depth;
            string field = null;
            List<object> fieldValues = null;
            while (reader.Read() && reader.Depth > depth)
            {
                if (reader.NodeType != XmlNodeType.Element)
                    continue;
                if (reader.Name == "Field")
                {
                    field = reader.GetAttribute("Name");
                    fieldValues = new List<object>();
                    this.values[field] = new object[0];
                }
                else if (reader.Name == "Value" && field != null)
                {
                    bool binary = reader.GetAttribute("Bytes") != null;
                    string text = ObnevioItemProperties.ReadText(reader);
                    fieldValues.Add(binary ? (object)Convert.FromBase64String(text) : text);
                    this.values[field] = fieldValues.ToArray();
                }
            }
        }

        public IEnumerator<KeyValuePair<string, object[]>> GetEnumerator()
        {
            return this.values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
