/*
 * Extends EntryProperties with a signature, a page store and a page number, and fills them, along
 * with the inherited name, folder, volume, template, tags and fields, from a Document XML element.
 * ReadXml walks descendants by depth and stops once the reader leaves the Document subtree. It
 * hands DocumentProperties children to the inherited stores or to new sub-objects, and appends
 * every Page under Pages to the page store. PageNumber starts at -1, and ReadXml never sets it.
 */
using Obnevio.RepositoryAccess;
using Obnevio.RepositoryAccess.ComponentModel;
using System;
using System.Xml;

namespace Obnevio.BatchProcessor.ComponentModel
{
    public class DocumentProperties : EntryProperties
    {
        private PageStore pageStore = new PageStore();
        private SignatureProperties signature;
        private int pageNum = -1;

        /// <summary>
        /// Returns the signature of the scanned page
        /// </summary>
        public SignatureProperties Signature
        {
            get { return this.signature; }
            set { this.signature = value; }
        }

        public PageStore PageStore
        {
            get { return this.pageStore; }
            set { this.pageStore = value; }
        }

        public int PageNumber
        {
            get { return this.pageNum; }
            set { this.pageNum = value; }
        }

        public override void ReadXml(XmlReader reader, Version version, IServiceProvider provider)
        {
            // The reader must be positioned on the Document start element; on any other node the
            // method returns without reading, and every property stays unchanged.
            if(reader.Name != "Document")
            {
                return;
            }
            this.Name = reader.GetAttribute("Name");
            // Depth of the Document element; the loop ends at the first node that is not deeper,
            // the Document end tag, so sibling elements are left for the caller.
            int initialDepth = reader.Depth;
            while (reader.Read() && reader.Depth > initialDepth)
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.Name == "ElectronicFile")
                    {
                        // Skipping only moves to the next node, so elements nested inside
                        // ElectronicFile are still visited by this loop and handled if their names
                        // match a branch below.
                        continue;
                    }
                    else if (reader.Name == "DocumentProperties")
                    {
                        int propertiesInitialDepth = reader.Depth;
                        // ReadElementString moves the reader past the Template end tag onto the
                        // next node, so this flag makes the loop condition skip its own Read and
                        // not pass over that node.
                        bool alreadyAdvanced = false;
                        while ((alreadyAdvanced || reader.Read()) && reader.Depth > propertiesInitialDepth)
                        {
                            alreadyAdvanced = false;
                            if (reader.NodeType == XmlNodeType.Element)
                            {
                                if (reader.Name == "Folder")
                                {
                                    // A new FolderProperties is created for each Folder element,
                                    // so the last one read is kept.
                                    this.ParentFolder = new FolderProperties();
                                    this.ParentFolder.ReadXml(reader, version, provider);
                                }
                                else if (reader.Name == "Volume")
                                {
                                    this.Volume.ReadXml(reader, version, provider);
                                }
                                else if (reader.Name == "TemplateProperties")
                                {
                                    this.Template.ReadXml(reader, version, provider);
                                }
                                else if (reader.Name == "Template")
                                {
                                    TemplateProperties template = new TemplateProperties();
                                    string templateIdStr = reader.GetAttribute("Id");
                                    string templateName = reader.ReadElementString();
                                    alreadyAdvanced = true;
                                    int templateId = -1;
                                    // TryParse writes 0 into templateId when it fails, so a
                                    // missing or non-numeric Id yields 0.
                                    int.TryParse(templateIdStr, out templateId);
                                    template.Id = templateId;
                                    template.Name = templateName;
                                    base.Template = template;
                                }
                                else if (reader.Name == "Tags")
                                {
                                    this.TagValues.ReadXml(reader, version, provider);
                                }
                                else if (reader.Name == "Fields")
                                {
                                    this.FieldValues.ReadXml(reader, version, provider);
                                    // Template now follows the field store's template; a later
                                    // Template element replaces it again, while TemplateProperties
                                    // reads into whichever object Template holds at that moment.
                                    base.Template = this.FieldValues.TemplateProperties;
                                }
                                else if (reader.Name == "Signature")
                                {
                                    this.signature = new SignatureProperties();
                                    this.signature.ReadXml(reader);
                                }
                            }
                        }
                    }
                    else if (reader.Name == "TokenManager")
                    {
                        continue;
                    }
                    else if (reader.Name == "Pages")
                    {
                        int propertiesInitialDepth = reader.Depth;
                        while (reader.Read() && reader.Depth > propertiesInitialDepth)
                        {
                            if (reader.NodeType == XmlNodeType.Element)
                            {
                                if (reader.Name == "Page")
                                {
                                    LfPage page = new LfPage();
                                    page.ReadXml(reader);
                                    // Pages are appended in document order to the existing store,
                                    // which is not cleared first.
                                    this.pageStore.Add(page);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
