using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;

namespace Obnevio.BatchProcessor.ComponentModel
{
    /// <summary>
    /// A scan engine: it acquires page images from its device into the scan directory.
    /// </summary>
    public abstract class EngineProxy
    {
        public virtual string Name
        {
            get
            {
                object[] names = GetType().GetCustomAttributes(typeof(DisplayNameAttribute), true);
                return names.Length > 0 ? ((DisplayNameAttribute)names[0]).DisplayName : GetType().Name;
            }
        }

        /// <summary>
        /// Where acquired images are written.
        /// </summary>
        public string ScanDirectory { get; set; }

        public bool UseJPEGCompression { get; set; }

        /// <summary>
        /// Acquires the next page from the device and returns its image file, or null when the
        /// device has no more pages.
        /// </summary>
        public abstract string AcquirePage();

        public virtual void ShowSetupDialog(IntPtr owner)
        {
        }

        public virtual void ShowOptionsDialog(IntPtr owner)
        {
        }

        public virtual void ShowAdvancedDialog(IntPtr owner)
        {
        }

        /// <summary>
        /// A file name in the scan directory for a new page.
        /// </summary>
        protected string NewPageFile(string extension)
        {
            string directory = string.IsNullOrEmpty(ScanDirectory) ? Path.GetTempPath() : ScanDirectory;
            Directory.CreateDirectory(directory);
            return Path.Combine(directory, Guid.NewGuid().ToString("N") + extension);
        }
    }

    /// <summary>
    /// The scan engines named in the process file's engine section (Engine elements with an
    /// assembly-qualified Type the TypeValidator allows), and the one in use.
    /// </summary>
    public class EngineManager
    {
        private readonly List<Type> engines = new List<Type>();
        private EngineProxy currentEngine;

        public EngineManager(string processFile, string section)
        {
            XmlDocument document = new XmlDocument();
            document.Load(processFile);
            XmlNode node = document.DocumentElement.SelectSingleNode(section);
            if (node == null)
                return;
            foreach (XmlElement element in node.SelectNodes("Engine"))
            {
                Type type = TypeValidator.Instance.ReturnAllowedTypeOrNull(element.GetAttribute("Type"), ReflectType.Engine);
                if (type != null)
                    this.engines.Add(type);
            }
        }

        public bool IsEngineRunning { get; set; }

        public EngineProxy CurrentEngine
        {
            get { return this.currentEngine; }
            set { this.currentEngine = value; }
        }

        public string CurrentEngineName
        {
            get { return this.currentEngine == null ? null : this.currentEngine.Name; }
        }

        public IEnumerable<string> AvailableEngineNames
        {
            get
            {
                foreach (Type type in this.engines)
                    yield return ((EngineProxy)Activator.CreateInstance(type)).Name;
            }
        }

        public bool HasEngine(Type type)
        {
            return this.engines.Contains(type);
        }

        public void AddEngine(Type type)
        {
            if (!this.engines.Contains(type))
                this.engines.Add(type);
        }

        public Type GetEngineTypeFromName(string name)
        {
            foreach (Type type in this.engines)
            {
                if (string.Equals(((EngineProxy)Activator.CreateInstance(type)).Name, name, StringComparison.OrdinalIgnoreCase))
                    return type;
            }
            return null;
        }

        /// <summary>
        /// Writes the current engine: &lt;Engine Type="..." ScanDirectory="..."/&gt;.
        /// </summary>
        public void WriteXml(XmlWriter writer, IServiceProvider provider)
        {
            writer.WriteStartElement("Engine");
            if (this.currentEngine != null)
            {
                writer.WriteAttributeString("Type", this.currentEngine.GetType().AssemblyQualifiedName);
                writer.WriteAttributeString("UseJPEGCompression", this.currentEngine.UseJPEGCompression.ToString());
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads what WriteXml wrote and makes that engine the current one, when it is available.
        /// </summary>
        public void ReadXml(XmlReader reader, Version version, IServiceProvider provider)
        {
            reader.MoveToContent();
            Type type = TypeGetter.GetType(reader.GetAttribute("Type"));
            if (type != null && this.engines.Contains(type))
            {
                SelectEngine(type);
                bool compression;
                if (bool.TryParse(reader.GetAttribute("UseJPEGCompression"), out compression))
                    this.currentEngine.UseJPEGCompression = compression;
            }
        }

        /// <summary>
        /// Makes the engine of the type the current one.
        /// </summary>
        public EngineProxy SelectEngine(Type type)
        {
            this.currentEngine = type == null ? null : (EngineProxy)Activator.CreateInstance(type);
            return this.currentEngine;
        }
    }
}
