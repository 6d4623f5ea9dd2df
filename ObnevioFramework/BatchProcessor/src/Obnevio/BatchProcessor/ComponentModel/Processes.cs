using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;
using Obnevio.BatchProcessor.Processes;

namespace Obnevio.BatchProcessor.ComponentModel
{
    /// <summary>
    /// An image process run on each scanned page. It publishes itself as a Process element naming
    /// its type, with one child element per setting, for the engine that runs it.
    /// </summary>
    public abstract class ProcessProxy : SessionItem, IBPPublisher
    {
        protected ProcessProxy()
        {
            Enabled = true;
            Name = NameOf(GetType());
        }

        /// <summary>
        /// The name a process of the type is shown by: its display name, or else its type's name.
        /// </summary>
        public static string NameOf(Type type)
        {
            DisplayNameAttribute name = (DisplayNameAttribute)Attribute.GetCustomAttribute(type, typeof(DisplayNameAttribute));
            return name == null ? type.Name : name.DisplayName;
        }

        [Browsable(false)]
        public bool Enabled { get; set; }

        /// <summary>
        /// Runs only for OCR, not on the stored image.
        /// </summary>
        [Browsable(false)]
        public bool IsTemporary { get; set; }

        /// <summary>
        /// The name the process is found by in its list.
        /// </summary>
        [Browsable(false)]
        public string Key { get; set; }

        [Browsable(false)]
        public virtual bool IsOcrProcess
        {
            get { return false; }
        }

        protected override SessionItemType ItemType
        {
            get { return SessionItemType.Process; }
        }

        void IBPPublisher.Publish(XmlWriter writer, IServiceProvider provider)
        {
            Publish(writer, provider);
        }

        public void Publish(XmlWriter writer, IServiceProvider provider)
        {
            writer.WriteStartElement("Process");
            writer.WriteAttributeString("Type", GetType().FullName);
            writer.WriteAttributeString("Name", Name ?? string.Empty);
            writer.WriteAttributeString("Temporary", IsTemporary.ToString());
            OnPublishProperties(writer, provider);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes each setting (a readable and writable property) declared by the process's own
        /// class and its bases below ProcessProxy: a plain value as text, any other as one element
        /// per setting of its own.
        /// </summary>
        protected internal virtual void OnPublishProperties(XmlWriter writer, IServiceProvider provider)
        {
            foreach (PropertyInfo property in Settings(GetType()))
                WriteSetting(writer, property.Name, property.GetValue(this, null));
        }

        private static IEnumerable<PropertyInfo> Settings(Type type)
        {
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if ((!typeof(ProcessProxy).IsAssignableFrom(type) || (typeof(ProcessProxy).IsAssignableFrom(property.DeclaringType) && property.DeclaringType != typeof(ProcessProxy)))
                    && property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
                    yield return property;
            }
        }

        private static bool IsPlain(Type type)
        {
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal);
        }

        private static void WriteSetting(XmlWriter writer, string name, object value)
        {
            writer.WriteStartElement(name);
            if (value != null && IsPlain(value.GetType()))
                writer.WriteString(Convert.ToString(value, CultureInfo.InvariantCulture));
            else if (value != null)
            {
                foreach (PropertyInfo property in Settings(value.GetType()))
                    WriteSetting(writer, property.Name, property.GetValue(value, null));
            }
            writer.WriteEndElement();
        }

        private static object ReadSetting(XmlElement element, Type type)
        {
            if (type == typeof(string))
                return element.InnerText;
            if (type.IsEnum)
                return Enum.Parse(type, element.InnerText);
            if (IsPlain(type))
                return Convert.ChangeType(element.InnerText, type, CultureInfo.InvariantCulture);
            if (!element.HasChildNodes)
                return null;
            object value = FormatterServices.GetUninitializedObject(type);
            ReadSettings(element, value);
            return value;
        }

        internal static void ReadSettings(XmlElement element, object target)
        {
            foreach (XmlElement child in element.SelectNodes("*"))
            {
                PropertyInfo property = target.GetType().GetProperty(child.Name, BindingFlags.Public | BindingFlags.Instance);
                if (property != null && property.CanWrite)
                    property.SetValue(target, ReadSetting(child, property.PropertyType), null);
            }
        }

        /// <summary>
        /// Makes the process a Process element published, with its settings; null when the type it
        /// names is not a process.
        /// </summary>
        public static ProcessProxy ReadPublished(XmlElement element)
        {
            Type type = TypeGetter.GetType(element.GetAttribute("Type"));
            if (type == null || !typeof(ProcessProxy).IsAssignableFrom(type) || type.IsAbstract)
                return null;
            ProcessProxy process = (ProcessProxy)Activator.CreateInstance(type);
            process.Name = element.GetAttribute("Name");
            process.IsTemporary = element.GetAttribute("Temporary") == bool.TrueString;
            ReadSettings(element, process);
            return process;
        }

        /// <summary>
        /// Does the process's work on the page's image and returns the image it leaves (the one
        /// given, changed in place, or a new one).
        /// </summary>
        internal virtual Bitmap Process(Bitmap image, ProcessedPage page)
        {
            return image;
        }
    }

    /// <summary>
    /// An ordered list of processes, found by key; new processes come from its factory.
    /// </summary>
    public class ProcessList : SessionItemCollection<ProcessProxy>
    {
        [Browsable(false)]
        public BPProcessFactoryBase Factory { get; set; }

        public ProcessProxy this[string key]
        {
            get
            {
                foreach (ProcessProxy process in this)
                {
                    if (process.Key == key)
                        return process;
                }
                return null;
            }
        }

        protected override SessionItemType ItemType
        {
            get { return SessionItemType.ProcessList; }
        }

        public bool ContainsOcrProcess()
        {
            foreach (ProcessProxy process in this)
            {
                if (process.IsOcrProcess)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Writes the processes: type, key, state and settings.
        /// </summary>
        public virtual void WriteXml(XmlWriter writer, IServiceProvider provider)
        {
            foreach (ProcessProxy process in this)
            {
                writer.WriteStartElement("Process");
                writer.WriteAttributeString("Type", process.GetType().AssemblyQualifiedName);
                writer.WriteAttributeString("Key", process.Key ?? string.Empty);
                writer.WriteAttributeString("Name", process.Name ?? string.Empty);
                writer.WriteAttributeString("Enabled", process.Enabled.ToString());
                writer.WriteAttributeString("Temporary", process.IsTemporary.ToString());
                process.OnPublishProperties(writer, provider);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Reads what WriteXml wrote: Process elements from the reader's position to the end of
        /// their parent, where it leaves the reader. A process already in the list under the key
        /// takes the saved state; others are created.
        /// </summary>
        public virtual void ReadXml(XmlReader reader, Version version, IServiceProvider provider)
        {
            while (reader.NodeType == XmlNodeType.Element && reader.Name == "Process")
            {
                XmlElement element = (XmlElement)new XmlDocument().ReadNode(reader);
                string key = element.GetAttribute("Key");
                ProcessProxy process = string.IsNullOrEmpty(key) ? null : this[key];
                if (process == null)
                {
                    Type type = TypeGetter.GetType(element.GetAttribute("Type"));
                    if (type != null && typeof(ProcessProxy).IsAssignableFrom(type))
                    {
                        process = Factory != null ? (ProcessProxy)Factory.CreateProcess(type) : (ProcessProxy)Activator.CreateInstance(type);
                        process.Key = key;
                        Add(process);
                    }
                }
                if (process != null)
                {
                    process.Name = element.GetAttribute("Name");
                    bool value;
                    if (bool.TryParse(element.GetAttribute("Enabled"), out value))
                        process.Enabled = value;
                    if (bool.TryParse(element.GetAttribute("Temporary"), out value))
                        process.IsTemporary = value;
                    ProcessProxy.ReadSettings(element, process);
                }
                while (reader.NodeType == XmlNodeType.Whitespace)
                    reader.Read();
            }
        }
    }

    /// <summary>
    /// The image processes of a document class.
    /// </summary>
    public class ImageProcesses : ProcessList
    {
    }

    /// <summary>
    /// What OCR favours: speed, a balance, or accuracy.
    /// </summary>
    public enum OcrOptimization
    {
        Speed,
        Balance,
        Accuracy
    }

    /// <summary>
    /// A process factory that also makes OCR processes.
    /// </summary>
    public interface IOcrProcessFactory
    {
        /// <summary>
        /// The OCR process added when OCR is switched on, or null when there is none.
        /// </summary>
        Type DefaultOcrProcess { get; }

        IEnumerable<Type> OcrProcesses { get; }

        object CreateProcess(Type type);
    }
}
