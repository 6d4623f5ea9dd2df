/*
 * Loads a page's annotations from an XML file when the object is built and writes the whole list
 * back to the same path on Close. Reading maps each element's Class attribute to a type in the
 * Obnevio.UI namespace of Annotation's assembly, builds an instance and fills its properties from
 * invariant strings through type converters. Writing reflects over every public property with a
 * non-null value. AddAnnotationsToPage hands only the file path to the page, so annotations added
 * in memory reach the page only after Close has written them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Xml;
using BPIClientLib;
using LFSO120Lib;
using Obnevio.UI;

namespace Obnevio.BatchProcessor.ComponentModel.LFSO92
{
    /// <summary>
    /// Reads and writes a page's annotation file: an Annotations element holding one Annotation
    /// element per annotation, with its class, kind and each property as a child element (lists of
    /// points or rectangles are written ';'-separated).
    /// </summary>
    public class AnnotationUtility
    {
        /// <summary>
        /// Read once in the constructor and overwritten by Close; when it is null or empty, nothing
        /// is read.
        /// </summary>
        private readonly string file;
        private readonly List<Annotation> annotations = new List<Annotation>();

        public AnnotationUtility(string annotationFile)
        {
            this.file = annotationFile;
            // A missing or zero-length file leaves the list empty instead of letting
            // XmlDocument.Load throw on a document with no root.
            if (!string.IsNullOrEmpty(annotationFile) && File.Exists(annotationFile) && new FileInfo(annotationFile).Length > 0)
                Read();
        }

        public List<Annotation> Annotations
        {
            get { return this.annotations; }
        }

        public void AddAnnotations(IEnumerable<Annotation> items)
        {
            this.annotations.AddRange(items);
        }

        /// <summary>
        /// Writes the annotations to the file.
        /// </summary>
        public void Close()
        {
            // XmlWriter.Create replaces any existing file, so the file afterwards holds exactly
            // the current list.
            using (XmlWriter writer = XmlWriter.Create(this.file, new XmlWriterSettings { Indent = true }))
            {
                writer.WriteStartElement("Annotations");
                foreach (Annotation annotation in this.annotations)
                {
                    writer.WriteStartElement("Annotation");
                    // Only the short type name is stored; Read prepends "Obnevio.UI.", so only
                    // types in that namespace can be read back.
                    writer.WriteAttributeString("Class", annotation.GetType().Name);
                    writer.WriteAttributeString("Type", annotation.Type.ToString());
                    foreach (PropertyInfo property in annotation.GetType().GetProperties())
                    {
                        object value = property.GetValue(annotation, null);
                        // Type is skipped because it already went out as an attribute; a null
                        // property gets no element and keeps its constructor default when read
                        // back.
                        if (value == null || property.Name == "Type")
                            continue;
                        writer.WriteElementString(property.Name, ToText(value));
                    }
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Stores the annotations of the file with the page.
        /// </summary>
        internal void AddAnnotationsToPage(ILFPage page)
        {
            // If Close has not yet run, the file may not exist and the page gets nothing.
            if (File.Exists(this.file))
                page.ImportAnnotations(this.file);
        }

        private void Read()
        {
            XmlDocument document = new XmlDocument();
            document.Load(this.file);
            foreach (XmlElement element in document.DocumentElement.SelectNodes("Annotation"))
            {
                // With throwOnError set, an unknown Class throws TypeLoadException, and Enum.Parse
                // throws on an unknown Type, so one bad element stops the whole read.
                Type type = typeof(Annotation).Assembly.GetType("Obnevio.UI." + element.GetAttribute("Class"), true);
                BPAnnotationTypeEx kind = (BPAnnotationTypeEx)Enum.Parse(typeof(BPAnnotationTypeEx), element.GetAttribute("Type"));
                // Types without a parameterless constructor are built with the kind as their only
                // argument.
                Annotation annotation = type.GetConstructor(Type.EmptyTypes) != null
                    ? (Annotation)Activator.CreateInstance(type)
                    : (Annotation)Activator.CreateInstance(type, kind);
                foreach (XmlElement child in element.ChildNodes)
                {
                    PropertyInfo property = type.GetProperty(child.Name);
                    if (property == null)
                        continue;
                    // List properties are never replaced: parsed items are appended to the list
                    // the new instance already holds. Empty entries are dropped, so "a;b;" yields
                    // two items and an empty text none.
                    if (typeof(IList).IsAssignableFrom(property.PropertyType))
                    {
                        IList list = (IList)property.GetValue(annotation, null);
                        // The item type is the first generic argument, so this expects a generic
                        // list property.
                        TypeConverter itemConverter = TypeDescriptor.GetConverter(property.PropertyType.GetGenericArguments()[0]);
                        foreach (string part in child.InnerText.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                            list.Add(itemConverter.ConvertFromInvariantString(part));
                    }
                    else if (property.CanWrite)
                    {
                        // Non-list properties that cannot be written are skipped.
                        property.SetValue(annotation, TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(child.InnerText), null);
                    }
                }
                this.annotations.Add(annotation);
            }
        }

        private static string ToText(object value)
        {
            IList list = value as IList;
            // byte[] also implements IList, so it is excluded here and written as Base64 instead
            // of a ';'-joined list of numbers.
            if (list != null && !(value is byte[]))
            {
                List<string> parts = new List<string>();
                foreach (object item in list)
                    parts.Add(TypeDescriptor.GetConverter(item).ConvertToInvariantString(item));
                return string.Join(";", parts.ToArray());
            }
            if (value is byte[])
                return Convert.ToBase64String((byte[])value);
            return TypeDescriptor.GetConverter(value).ConvertToInvariantString(value);
        }
    }
}
