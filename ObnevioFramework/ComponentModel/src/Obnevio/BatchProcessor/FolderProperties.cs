/*
 * Reads a folder from its published XML, taking the folder path from Path elements inside it and
 * marking the entry as a folder.
 */
using System;
using System.Xml;
using Obnevio.BatchProcessor.ComponentModel;

namespace Obnevio.BatchProcessor
{
    /// <summary>
    /// A repository folder; its Name is the folder path. The published form is
    /// &lt;Folder&gt;&lt;Path&gt;path&lt;/Path&gt;...&lt;/Folder&gt;.
    /// </summary>
    public class FolderProperties : EntryProperties
    {
        public FolderProperties()
        {
            EntryType = EntryType.Folder;
        }

        public override void ReadXml(XmlReader reader, Version version, IServiceProvider provider)
        {
            // An empty element has no end tag, so reading on would consume the nodes that follow
            // it.
            if (reader.IsEmptyElement)
                return;
            int depth = reader.Depth;
            // Ends at the element's end tag, where the depth falls back to the start depth; with
            // several Path elements, the last one read sets Name.
            while (reader.Read() && reader.Depth > depth)
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Path")
                    Name = ReadText(reader);
            }
        }
    }
}
