/*
 * Reads one scanned page's file paths from its published XML into LfPage, and PageStore keeps such
 * pages as a list in page order. ReadXml expects the reader on the Page element and walks its
 * children. Each recognised child goes to ObnevioItemProperties.ReadText, which returns the
 * child's text and leaves the reader on that child's last node, so the loop's next Read moves on
 * to the following sibling.
 */
using System.Collections.Generic;
using System.Xml;

namespace Obnevio.BatchProcessor
{
    /// <summary>
    /// The files of one scanned page: image, text, word locations and annotations. The published
    /// form is &lt;Page&gt;&lt;ImageFile/&gt;&lt;TextFile/&gt;&lt;LocationFile/&gt;&lt;AnnotationFile/&gt;...&lt;/Page&gt;.
    /// </summary>
    public class LfPage
    {
        public string ImagePath { get; set; }
        public string TextPath { get; set; }
        public string LocationsPath { get; set; }
        public string AnnotationPath { get; set; }

        public void ReadXml(XmlReader reader)
        {
            // An empty Page element has no children, so every path keeps its earlier value, which
            // is null on a new page.
            if (reader.IsEmptyElement)
                return;
            int depth = reader.Depth;
            while (reader.Read() && reader.Depth > depth)
            {
                // Only direct child elements are matched; text, end tags and anything nested
                // deeper, such as the contents of unknown elements, fall through, and the loop
                // ends on the Page end tag.
                if (reader.NodeType != XmlNodeType.Element || reader.Depth != depth + 1)
                    continue;
                switch (reader.Name)
                {
                    case "ImageFile":
                        ImagePath = ObnevioItemProperties.ReadText(reader);
                        break;
                    case "TextFile":
                        TextPath = ObnevioItemProperties.ReadText(reader);
                        break;
                    case "LocationFile":
                        LocationsPath = ObnevioItemProperties.ReadText(reader);
                        break;
                    case "AnnotationFile":
                        AnnotationPath = ObnevioItemProperties.ReadText(reader);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// The pages of a document, in page order.
    /// </summary>
    public class PageStore : List<LfPage>
    {
    }
}
