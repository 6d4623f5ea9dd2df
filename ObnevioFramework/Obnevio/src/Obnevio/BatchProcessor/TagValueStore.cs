/*
 * Holds tag comments keyed by tag name, ignoring case, and fills itself from the published Tags
 * element. Callers read and write values through the indexer, copy another store with Assign, and
 * walk the pairs through the enumerator. ReadXml adds the text of every Tag element under its Name
 * attribute.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace Obnevio.BatchProcessor
{
    /// <summary>
    /// Tag values (the tag's comment) by tag name. The published form is
    /// &lt;Tags Count="c"&gt;&lt;Tag Name="t"&gt;comment&lt;/Tag&gt;...&lt;/Tags&gt;.
    /// </summary>
    public class TagValueStore : IEnumerable<KeyValuePair<string, string>>
    {
        /// <summary>
        /// OrdinalIgnoreCase makes "Invoice" and "INVOICE" one entry, so setting the second
        /// overwrites the first one's comment.
        /// </summary>
        private readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public string this[string tagName]
        {
            get
            {
                string value;
                // A missing tag reads as null rather than throwing, so a null result can't tell a
                // missing tag from a stored null.
                return this.values.TryGetValue(tagName, out value) ? value : null;
            }
            set { this.values[tagName] = value; }
        }

        public int TagCount
        {
            get { return this.values.Count; }
        }

        public IEnumerable<string> TagNames
        {
            // A copy of the keys is returned, so callers can remove tags while looping over the
            // names.
            get { return new List<string>(this.values.Keys); }
        }

        public bool ContainsTag(string tagName)
        {
            return this.values.ContainsKey(tagName);
        }

        public void Remove(string tagName)
        {
            this.values.Remove(tagName);
        }

        public void Clear()
        {
            this.values.Clear();
        }

        /// <summary>
        /// Replaces these values with the other store's. A null store clears the values.
        /// </summary>
        public void Assign(TagValueStore other)
        {
            this.values.Clear();
            if (other != null)
            {
                foreach (KeyValuePair<string, string> pair in other.values)
                    this.values[pair.Key] = pair.Value;
            }
        }

        public void ReadXml(XmlReader reader, Version version, IServiceProvider provider)
        {
            if (reader.IsEmptyElement)
                return;
            int depth = reader.Depth;
            // The Count attribute is not read; the number of tags comes from the Tag elements
            // themselves.
            while (reader.Read() && reader.Depth > depth)
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Tag")
                {
                    // Name is read before ReadText moves the reader off the start tag. A later Tag
                    // with the same name, in any letter case, replaces the earlier value.
                    string name = reader.GetAttribute("Name");
                    this.values[name] = ObnevioItemProperties.ReadText(reader);
                }
            }
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            return this.values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
