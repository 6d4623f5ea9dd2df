using System;
using System.Collections.Generic;
using System.Xml;
using Obnevio.BatchProcessor.ComponentModel;

namespace Obnevio.BatchProcessor.Processes
{
    /// <summary>
    /// Makes the processes named in a section of the process file. The file lists each process
    /// type as &lt;Process Type="assembly-qualified name"/&gt; (OCR processes with Ocr="true", the one
    /// used by default with Default="true"); only types the TypeValidator allows are made.
    /// </summary>
    public class BPProcessFactoryBase : IOcrProcessFactory
    {
        private readonly List<Type> processes = new List<Type>();
        private readonly List<Type> ocrProcesses = new List<Type>();
        private Type defaultOcrProcess;

        public BPProcessFactoryBase(string processFile, string processingSection)
        {
            XmlDocument document = new XmlDocument();
            document.Load(processFile);
            XmlNode section = document.DocumentElement.SelectSingleNode(processingSection);
            if (section == null)
                return;
            foreach (XmlElement element in section.SelectNodes("Process"))
            {
                Type type = TypeValidator.Instance.ReturnAllowedTypeOrNull(element.GetAttribute("Type"), ReflectType.Process);
                if (type == null)
                    continue;
                this.processes.Add(type);
                if (element.GetAttribute("Ocr") == "true")
                {
                    this.ocrProcesses.Add(type);
                    if (element.GetAttribute("Default") == "true")
                        this.defaultOcrProcess = type;
                }
            }
        }

        public IList<Type> Processes
        {
            get { return this.processes; }
        }

        public Type DefaultOcrProcess
        {
            get { return this.defaultOcrProcess; }
        }

        public IEnumerable<Type> OcrProcesses
        {
            get { return this.ocrProcesses; }
        }

        public object CreateProcess(Type type)
        {
            return Activator.CreateInstance(type);
        }
    }
}
