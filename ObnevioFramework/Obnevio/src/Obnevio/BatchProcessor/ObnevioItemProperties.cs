using System;
using System.Xml;

namespace Obnevio.BatchProcessor
{
    /// <summary>
    /// A repository item known by id and name, with an XML round trip. WriteXml writes an element
    /// named after the type with Id and Name attributes around WriteXmlProperties; ReadXml reads
    /// the same back and leaves the reader on the element's last node.
    /// </summary>
    public abstract class ObnevioItemProperties
    {
        private int id = -1;
        private string name;

        public int Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public virtual void WriteXml(XmlWriter writer, IServiceProvider provider)
        {
            writer.WriteStartElement(GetType().Name);
            writer.WriteAttributeString("Id", this.id.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString("Name", this.name ?? string.Empty);
            WriteXmlProperties(writer, provider);
            writer.WriteEndElement();
        }

        public virtual void ReadXml(XmlReader reader, Version version, IServiceProvider provider)
        {
            int value;
            if (int.TryParse(reader.GetAttribute("Id"), out value))
                this.id = value;
            this.name = reader.GetAttribute("Name");
            if (reader.IsEmptyElement)
                return;
            int depth = reader.Depth;
            reader.Read();
            ReadXmlProperties(reader, version, provider);
            // Skip what the properties reader left, up to this element's end tag.
            while (!(reader.NodeType == XmlNodeType.EndElement && reader.Depth == depth) && reader.Read())
            {
            }
        }

        protected virtual void WriteXmlProperties(XmlWriter writer, IServiceProvider provider)
        {
        }

        protected virtual void ReadXmlProperties(XmlReader reader, Version version, IServiceProvider provider)
        {
        }

        public override string ToString()
        {
            return this.name ?? string.Empty;
        }

        /// <summary>
        /// Reads the text of the element the reader is on and leaves the reader on its last node.
        /// </summary>
        public static string ReadText(XmlReader reader)
        {
            if (reader.IsEmptyElement)
                return string.Empty;
            string text = string.Empty;
            int depth = reader.Depth;
            while (reader.Read() && reader.Depth > depth)
            {
                if (reader.NodeType == XmlNodeType.Text || reader.NodeType == XmlNodeType.CDATA)
                    text += reader.Value;
            }
            return text;
        }
    }
}
