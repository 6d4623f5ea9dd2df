/*
 * Holds the image processes of a basic document class together with a list of enhancements that
 * apply only for OCR, and saves and loads both as XML. WriteXml nests the base output and the
 * OCR-only list inside one Enhancements element. ReadXml reads them back and then marks the
 * matching processes temporary by key through SetTemporaryProcesses.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Obnevio.BatchProcessor.Scanning;
using Obnevio.BatchProcessor.Scanning.Basic;

namespace Obnevio.BatchProcessor.ComponentModel
{
    [BPItem(AdminItem = true)]
    public class BasicImageProcesses : ImageProcesses
    {
        /// <summary>
        /// Holds enhancement values in the order read; duplicates are kept, but later code only
        /// checks membership.
        /// </summary>
        private readonly List<Enhancements> ocrOnlyEnhancements = new List<Enhancements>();

        [System.ComponentModel.Browsable(false)]
        internal System.Collections.Generic.List<Obnevio.BatchProcessor.Scanning.Basic.Enhancements> OcrOnlyEnhancements
        {
            get
            {
                return this.ocrOnlyEnhancements;
            }
        }

        /// <summary>
        /// Each enhancement is written by its enum name. For example, an Enhancements.Deskew entry
        /// becomes an Enhancement element with text "Deskew", which ReadXml turns back into the
        /// value with Enum.Parse.
        /// </summary>
        public override void WriteXml(XmlWriter writer, IServiceProvider provider)
        {
            writer.WriteStartElement("Enhancements");

            base.WriteXml(writer, provider);

            writer.WriteStartElement("OcrOnlyEnhancements");
            foreach (Enhancements enhancement in ocrOnlyEnhancements)
            {
                writer.WriteElementString("Enhancement", enhancement.ToString());
            }
            writer.WriteEndElement();

            writer.WriteEndElement();
        }

        public override void ReadXml(XmlReader reader, Version version, IServiceProvider provider)
        {
            // After moving into Enhancements, the collection is cleared and refilled by the base
            // reader only when its first child is not an empty element; otherwise that child is
            // skipped and the existing processes are kept.
            if (reader.Name == "Enhancements")
            {
                reader.Read();
                if (!reader.IsEmptyElement)
                {
                    Clear();

                    base.ReadXml(reader, version, provider);

                    if (reader.NodeType == XmlNodeType.EndElement)
                    {
                        reader.ReadEndElement();
                    }
                }
                else
                {
                    reader.Read();
                }
            }

            // A name that Enum.Parse does not recognise throws ArgumentException and stops
            // reading. Temporary flags are updated only when this element is present.
            if (reader.Name == "OcrOnlyEnhancements")
            {
                if (!reader.IsEmptyElement)
                {
                    ocrOnlyEnhancements.Clear();
                    reader.Read();
                    while (reader.Name == "Enhancement")
                    {
                        ocrOnlyEnhancements.Add((Enhancements)Enum.Parse(typeof(Enhancements), reader.ReadElementContentAsString()));
                    }

                    reader.ReadEndElement();
                }
                else
                {
                    reader.Read();
                }

                SetTemporaryProcesses();
            }
        }

        /// <summary>
        /// Only turns IsTemporary on, never off, so a process that is already temporary stays so.
        /// AutoRotate and FixedRotate both map to the single "Rotate" process. Each lookup relies
        /// on the keys created by the BasicDocumentClass factories.
        /// </summary>
        void SetTemporaryProcesses()
        {
            if (ocrOnlyEnhancements.Contains(Enhancements.AutoRotate) || ocrOnlyEnhancements.Contains(Enhancements.FixedRotate))
            {
                this["Rotate"].IsTemporary = true;
            }
            if (ocrOnlyEnhancements.Contains(Enhancements.Deskew))
            {
                this["Deskew"].IsTemporary = true;
            }
            if (ocrOnlyEnhancements.Contains(Enhancements.Despeckle))
            {
                this["Despeckle"].IsTemporary = true;
            }
            if (ocrOnlyEnhancements.Contains(Enhancements.HLineRemoval))
            {
                this["HLineRemove"].IsTemporary = true;
            }
            if (ocrOnlyEnhancements.Contains(Enhancements.VLineRemoval))
            {
                this["VLineRemove"].IsTemporary = true;
            }
            if (ocrOnlyEnhancements.Contains(Enhancements.Invert))
            {
                this["Invert"].IsTemporary = true;
            }
        }
    }
}
