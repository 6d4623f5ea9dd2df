using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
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
            Name = GetType().Name;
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
        /// Writes each readable setting declared by the process's own class and its bases below
        /// ProcessProxy.
        /// </summary>
        protected virtual void OnPublishProperties(XmlWriter writer, IServiceProvider provider)
        {
            foreach (PropertyInfo property in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (typeof(ProcessProxy).IsAssignableFrom(property.DeclaringType) && property.DeclaringType != typeof(ProcessProxy)
                    && property.CanRead && property.GetIndexParameters().Length == 0)
                {
                    object value = property.GetValue(this, null);
                    writer.WriteElementString(property.Name, value == null ? string.Empty : value.ToString());
                }
            }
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
                string key = reader.GetAttribute("Key");
                ProcessProxy process = string.IsNullOrEmpty(key) ? null : this[key];
                if (process == null)
                {
                    Type type = TypeGetter.GetType(reader.GetAttribute("Type"));
                    if (type != null && typeof(ProcessProxy).IsAssignableFrom(type))
                    {
                        process = Factory != null ? (ProcessProxy)Factory.CreateProcess(type) : (ProcessProxy)Activator.CreateInstance(type);
                        process.Key = key;
                        Add(process);
                    }
                }
                if (process != null)
                {
                    process.Name = reader.GetAttribute("Name");
                    bool value;
                    if (bool.TryParse(reader.GetAttribute("Enabled"), out value))
                        process.Enabled = value;
                    if (bool.TryParse(reader.GetAttribute("Temporary"), out value))
                        process.IsTemporary = value;
                }
                reader.Skip();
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
