/*
 * Reads a volume from an element whose text is its name, and compares volumes by id and name.
 */
using System;
using System.Xml;

namespace Obnevio.BatchProcessor
{
    /// <summary>
    /// A repository volume. The published form is &lt;Volume Id="n"&gt;name&lt;/Volume&gt;.
    /// </summary>
    public class VolumeProperties : ObnevioItemProperties
    {
        public override void ReadXml(XmlReader reader, Version version, IServiceProvider provider)
        {
            int value;
            // The Id attribute is read before ReadText moves the reader off the start tag; a
            // missing or non-numeric Id gives -1.
            Id = int.TryParse(reader.GetAttribute("Id"), out value) ? value : -1;
            Name = ReadText(reader);
        }

        public override bool Equals(object obj)
        {
            VolumeProperties other = obj as VolumeProperties;
            return other != null && other.Id == Id && other.Name == Name;
        }

        public override int GetHashCode()
        {
            // Using only Id keeps equal volumes on equal hash codes, since Equals also requires
            // equal Ids.
            return Id;
        }
    }

    /// <summary>
    /// A repository tag definition.
    /// </summary>
    public class TagProperties : ObnevioItemProperties
    {
        public string Description { get; set; }
        public bool IsSecure { get; set; }
    }
}
