/*
 * Writes a stored document's signature settings as one Signature element with four child elements,
 * and reads that element back. WriteXml writes every child even when its value is null, as empty
 * text. ReadXml puts each child's text back into the matching property, decoding Image from
 * Base64.
 */
using System;
using System.Xml;

namespace Obnevio.BatchProcessor
{
    /// <summary>
    /// The digital signature to apply to a stored document: the signing certificate's thumbprint,
    /// the signature image and the reason. The published form is
    /// &lt;Signature&gt;&lt;Thumbprint/&gt;&lt;Image/&gt;&lt;ImageMimeType/&gt;&lt;Reason/&gt;&lt;/Signature&gt;, the image in Base64.
    /// </summary>
    public class SignatureProperties
    {
        public string Thumbprint { get; set; }
        public byte[] Image { get; set; }
        public string ImageMimeType { get; set; }
        public string Reason { get; set; }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("Signature");
            writer.WriteElementString("Thumbprint", Thumbprint ?? string.Empty);
            // A null image is written as empty text, which ReadXml turns back into null.
            writer.WriteElementString("Image", Image == null ? string.Empty : Convert.ToBase64String(Image));
            writer.WriteElementString("ImageMimeType", ImageMimeType ?? string.Empty);
            writer.WriteElementString("Reason", Reason ?? string.Empty);
            writer.WriteEndElement();
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.IsEmptyElement)
                return;
            int depth = reader.Depth;
            while (reader.Read() && reader.Depth > depth)
            {
                // Elements below Signature are read at any depth; the text of an unknown element
                // is read and dropped.
                if (reader.NodeType != XmlNodeType.Element)
                    continue;
                string name = reader.Name;
                // The name is taken before ReadText because ReadText moves the reader past the
                // start tag. Null strings were written as empty text, so they come back as empty
                // strings, not null.
                string text = ObnevioItemProperties.ReadText(reader);
                if (name == "Thumbprint")
                    Thumbprint = text;
                else if (name == "Image")
                    Image = text.Length == 0 ? null : Convert.FromBase64String(text);
                else if (name == "ImageMimeType")
                    ImageMimeType = text;
                else if (name == "Reason")
                    Reason = text;
            }
        }
    }
}
