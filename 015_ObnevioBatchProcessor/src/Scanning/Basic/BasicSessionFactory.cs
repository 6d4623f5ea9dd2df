/*
 * Session factory for the basic scanning mode. It creates a ScanSession and an EngineManager over
 * the "Engines" section of the shared process file. It also creates a BasicDocumentClass whose
 * image process list is given a ScanProcessFactory over the "Processes" section of that same file.
 */
using System;
using System.Windows.Forms;

using Obnevio.Base;
using Obnevio.Base.Menu;
using Obnevio.BatchProcessor;
using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.BatchProcessor.Runtime;
using Obnevio.BatchProcessor.Scanning;
using Obnevio.BatchProcessor.UI;
using Obnevio.Collections;

using Obnevio.Project;

namespace Obnevio.BatchProcessor.Scanning.Basic
{
    internal class BasicSessionFactory : SessionFactory
    {
        public override ISession CreateSession()
        {
            return new ScanSession();
        }

        public override EngineManager CreateEngineManager()
        {
            return new EngineManager(ScanProcessFactory.ProcessFile, "Engines");
        }

        public override DocumentClass CreateDocumentClass(Type reserved)
        {
            // The reserved argument is ignored; a BasicDocumentClass is always requested, and the
            // result is cast to it.
            BasicDocumentClass documentClass = (BasicDocumentClass)base.CreateDocumentClass(typeof(BasicDocumentClass));
            ((ProcessList)documentClass.ImageProcesses).Factory = new ScanProcessFactory("Processes");
            return documentClass;
        }
    }
}
