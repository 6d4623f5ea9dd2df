using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.BatchProcessor.Runtime;
using Obnevio.BatchProcessor.UI;
using Obnevio.Project;
using Obnevio.UI;

namespace Obnevio.BatchProcessor.Runtime
{
    /// <summary>
    /// What an application is called and where it keeps its settings, layout and documents.
    /// </summary>
    public abstract class BPApplicationInformation
    {
        public abstract string ApplicationName { get; }
        public abstract string SettingsPath { get; }
        public abstract string SettingsFilePath { get; }
        public abstract string LayoutPath { get; }
        public abstract string DocumentStorePath { get; }
        public abstract Icon ApplicationIcon { get; }

        /// <summary>
        /// The version of the program (its entry assembly).
        /// </summary>
        public virtual Version Version
        {
            get
            {
                Assembly entry = Assembly.GetEntryAssembly() ?? typeof(BPApplicationInformation).Assembly;
                return entry.GetName().Version;
            }
        }
    }

    public enum BPApplicationType
    {
        Scanning,
        Designer
    }

    /// <summary>
    /// A batch processor application. Run builds the main window (OnCreateMainForm), lays it out
    /// and runs it; closing the window saves the settings.
    /// </summary>
    public abstract class BPApplication
    {
        private static BPApplication instance;

        public static BPApplication Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Creates the application of the type, which must have a constructor without parameters,
        /// and makes it the running application.
        /// </summary>
        public static BPApplication CreateInstance(Type type, BPApplicationInformation info)
        {
            BPApplication application = (BPApplication)Activator.CreateInstance(type);
            application.AppInfo = info;
            instance = application;
            BaseProject.Name = info.ApplicationName;
            BaseProject.CommandManager.DefaultCommandFile = info.SettingsPath + "Commands.xml";
            return application;
        }

        public BPApplicationInformation AppInfo { get; private set; }

        public MainForm MainForm { get; protected set; }

        public virtual BPApplicationType Type
        {
            get { return BPApplicationType.Scanning; }
        }

        /// <summary>
        /// Builds the main window and runs the program until it is closed.
        /// </summary>
        public virtual void Run()
        {
            BaseProject.SetUIThread();
            OnCreateMainForm();
            if (MainForm == null)
                return;
            // The shortcut keys the settings keep, written to the command file when they were read.
            if (File.Exists(BaseProject.CommandManager.DefaultCommandFile))
            {
                using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(new StringReader(File.ReadAllText(BaseProject.CommandManager.DefaultCommandFile))))
                    BaseProject.CommandManager.ReadXml(reader);
            }
            MainForm.Load += (sender, e) => OnFormLoaded(MainForm);
            MainForm.FormClosed += (sender, e) => SaveSettings();
            // The documents left stay for the next start as they are now (name, template, fields, pages).
            MainForm.FormClosed += (sender, e) =>
            {
                // What is still being typed in the property pane goes with its document, as at Store.
                if (BPManager.Instance.PropertyViewer != null)
                    BPManager.Instance.PropertyViewer.Save();
                foreach (Document document in BPManager.Instance.CurrentSession.DocumentManager.GetDocuments())
                    ((IStorageItem)document).Save();
            };
            System.Windows.Forms.Application.Run(MainForm);
        }

        /// <summary>
        /// Called by an override once it has built the window and its parts: lays the window out.
        /// </summary>
        protected virtual void OnCreateMainForm()
        {
            if (MainForm != null)
            {
                if (AppInfo.ApplicationIcon != null)
                    MainForm.Icon = AppInfo.ApplicationIcon;
                ArrangeDefaultLayout(MainForm);
                BPManager manager = BPManager.Instance;
                MainForm.LoadLayout(MainForm.LayoutPath, MainForm.SettingsFilePath, new object[] { manager.SessionTreeViewer, manager.PropertyViewer,
                    manager.ThumbnailViewer, manager.OutputViewer, manager.ErrorLogView, manager.ImageViewer }.OfType<IBackendItemWithKey>());
            }
        }

        /// <summary>
        /// Places the panes; the base shows the main window in the middle of the screen.
        /// </summary>
        protected virtual void ArrangeDefaultLayout(AbstractUIForm form)
        {
            form.StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>
        /// Docks the views again as the default layout has them.
        /// </summary>
        public virtual void RestoreDefaultLayout()
        {
            MainForm.ClearLayout();
            ArrangeDefaultLayout(MainForm);
        }

        protected virtual void OnFormLoaded(AbstractUIForm form)
        {
        }

        /// <summary>
        /// Called when a session is about to be opened, once the window's parts exist.
        /// </summary>
        protected internal virtual void OnOpeningSession()
        {
        }

        /// <summary>
        /// Saves the window's layout.
        /// </summary>
        protected virtual void SaveSettings()
        {
            MainForm.SaveLayout(MainForm.LayoutPath, MainForm.SettingsFilePath);
        }

        /// <summary>
        /// Loads the image processes saved as XML into the current document class.
        /// </summary>
        protected virtual void OnLoadProcesses(string xml)
        {
            if (string.IsNullOrEmpty(xml) || BPManager.Instance.CurrentSession == null)
                return;
            DocumentClass documentClass = BPManager.Instance.FindDocumentClass();
            using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(new StringReader("<Processes>" + xml + "</Processes>")))
            {
                reader.MoveToContent();
                if (reader.IsEmptyElement)
                    return;
                reader.Read();
                documentClass.ImageProcesses.ReadXml(reader, AppInfo.Version, BPManager.Instance);
            }
        }
    }
}
