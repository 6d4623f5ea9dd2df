/*
 * Holds the settings for one scanning session. It resolves the repository name, then reads
 * per-user or per-group attributes and customization-string values from a trustee provider into
 * one dictionary. A chain of Read methods takes that dictionary and fills fields, UI flags,
 * toolbar data, command id lists and the registered setting providers. Entry-facing properties
 * choose between the entry loaded from the repository (when scanning into a document or cloning
 * metadata) and the providers' defaults. SaveSettings writes the attributes back. The static
 * Current instance owns the command update hooks, and Current must be set before Default,
 * SetClonedMetadata or IsCloudRepository are used.
 */
namespace Obnevio.BatchProcessor.Scanning
{
    using Obnevio.BatchProcessor.ComponentModel;
    using Obnevio.BatchProcessor.Processes;
    using Obnevio.BatchProcessor.Runtime;
    using Obnevio.BatchProcessor.Scanning.Logging;
    using Obnevio.BatchProcessor.Scanning.Settings;
    using Obnevio.BatchProcessor.UI;
    using Obnevio.ComponentModel;
    using Obnevio.Project;
    using Obnevio.RepositoryAccess;
    using LFSO120Lib;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Net;
    using System.Reflection;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using System.Xml;

    /// <summary>
    /// The IBPOptions and IBPOptionsEx members near the end are explicit, so they are reached only
    /// through those interfaces and mostly map onto flags of the UI flag set.
    /// </summary>
    public class ScanSettings : IDisposable, IBPOptions, IBPOptionsEx
    {
        /// <summary>
        /// Each provider added here gets LoadValues in ReadSettings and SaveValues in SaveSettings,
        /// in the order AddDefaultProviders lists them; a provider field not in this list is
        /// neither loaded nor saved.
        /// </summary>
        private readonly List<IScanSettingProvider> providers = new List<IScanSettingProvider>();
        private readonly ScanSettingsVolume volumeProvider = new ScanSettingsVolume();
        private readonly DocumentNameSetting documentNameProvider = new DocumentNameSetting();
        private readonly TemplateSetting templateProvider = new TemplateSetting();
        private readonly DisplaySettings displaySettings = new DisplaySettings();
        private readonly TextFontSetting textFontProvider = new TextFontSetting();
        private readonly AutoSignatureSetting autoSignature = new AutoSignatureSetting();

        /// <summary>
        /// Filled only by ReadSettings through ReadSignatureSettings, from either the import keys
        /// or the last-session keys; SaveLastSessionSignatureSettings writes the live session's
        /// signature, not these fields.
        /// </summary>
        private byte[] signatureImage;
        private string signatureReason;
        private string signatureCertificate;
        private string signatureImageMimeType;

        // command line options
        private CommandLineArgs commandLine;

        /// <summary>
        /// Tag list copied from the repository provider by ReadTags.
        /// </summary>
        private List<TagProperties> repositoryTags;
        /// <summary>
        /// Entry loaded in ReadSettings; Volume, Template, FieldValues, Tags, DocumentName and
        /// IsMetadataReadOnly read from it in scan-into-document or clone mode, so it has to be
        /// loaded before those properties are used in those modes.
        /// </summary>
        private EntryProperties scanEntry;
        /// <summary>
        /// Lock on the target entry, taken only on the scan-into-document path; SaveSettings
        /// unlocks it and Dispose disposes it.
        /// </summary>
        private EntryLock entryLock;
        private string folderPath = Resources.DefaultFolderPath;
        /// <summary>
        /// Raw XML copied out of the attributes by ReadEngine and ReadProcess and exposed unparsed;
        /// each stays null when no matching attribute exists.
        /// </summary>
        private string engineXml;
        private string processXml;
        /// <summary>
        /// Temporary override that makes ConfirmDelete report false without touching the stored
        /// PromptDeletion flag.
        /// </summary>
        private bool suspendConfirmDelete;
        private bool loadDefaultLayout = true;
        /// <summary>
        /// Set from the DocumentLength attribute, zero when the attribute is missing or not a
        /// number; SaveDocumentLength refreshes it from the current document class.
        /// </summary>
        private int documentLength;
        private int maxDropDownLength;
        /// <summary>
        /// Kept as the string stored in the AutonameCounter attribute; ReadDocumentCount defaults
        /// it to "1".
        /// </summary>
        private string documentCount;
        private bool useJPEGCompression;
        private string scanEngineDirectory;
        private ITrusteeInfoProvider trusteeInfo;
        private IRepositoryInfoProvider repositoryInfo;
        /// <summary>
        /// Keyed by toolbar id; each value is the outer XML of that toolbar's element from
        /// ReadToolbars, returned by GetToolbarSettings.
        /// </summary>
        private readonly Dictionary<string, string> toolbarSettings = new Dictionary<string, string>();
        /// <summary>
        /// Keyed by toolbar id; a value can be null, and SetToolbarsToLocations and SaveToolbars
        /// skip null entries.
        /// </summary>
        private readonly Dictionary<string, LfToolbarLocation> toolbarLocations = new Dictionary<string, LfToolbarLocation>();
        private HelpProviderMethod helpMethod;
        /// <summary>
        /// One flag set holds the boolean UI options; GetUISetting and SetUISetting work on its
        /// State, and SaveUISettings writes its Key and State to the AppSettings attribute.
        /// </summary>
        private readonly UISetting<ScanningUISettings> uiSettings = new UISetting<ScanningUISettings>("Settings", ScanningUISettings.Default);
        /// <summary>
        /// Id prefixes read from the DisabledCommands and HiddenCommands attributes; IsIdInList
        /// matches command ids against them by prefix.
        /// </summary>
        private readonly List<string> disabledCommandIds = new List<string>();
        private readonly List<string> hiddenCommandIds = new List<string>();
        private readonly List<string> protectedFields = new List<string>();
        private ProtectedItems protectedItems;

        /// <summary>
        /// Current is the instance whose command hooks are attached; Default is built on first
        /// access from Current's command line.
        /// </summary>
        private static ScanSettings currentInstance;
        private static ScanSettings defaultInstance;
        /// <summary>
        /// Used by FieldValues and Tags only for a plain new document; each stays null unless the
        /// customization result supplies fields or tags.
        /// </summary>
        private FieldValueStore defaultFieldValues;
        private TagValueStore defaultTagValues;
        /// <summary>
        /// Starts as a new, unparsed result; ReadSettings replaces it with the parsed customization
        /// file or with the command line's own parse result.
        /// </summary>
        private InitializationParserResult initializationValues = new InitializationParserResult();
        /// <summary>
        /// Initializes a new instance of the <see cref="ScanSettings"/> class.
        /// </summary>
        public ScanSettings(CommandLineArgs args)
        {
            // Without a repository name on the command line, a connection is rebuilt from the
            // serialized connection string only to learn that name.
            this.commandLine = args;

            // if the repository was not provided in the command line, find it from serialized connection string
            if (this.commandLine.Repository is null)
            {
                // Creates the connection COM object through its CLSID with
                // Activator.CreateInstance, then clones the serialized connection into it.
                Guid.TryParse("2d75c0f5-52fa-49b6-9171-e30b9cdff584", out Guid connectionClsId);
                var connectionType = Type.GetTypeFromCLSID(connectionClsId);
                var connection = Activator.CreateInstance(connectionType) as ILFConnection;
                connection.CloneFromSerializedConnectionString(this.commandLine.SerializedConnection);

                // Asks for a serialized string restricted by the repository flag, opens a session
                // from it, and disposes the session as soon as the name is copied into the command
                // line.
                using (var session = Session.CreateFromSerializedLFConnectionString(connection.get_SerializedConnectionStringEx((double)LFSO_CONNECTION_STR_FLAGS.LFSO_CSTR_REPOSITORY)))
                {
                    this.commandLine.Repository = session.Repository.Name;
                }
            }

            // Providers are registered in every constructor call, after the repository name is
            // known.
            this.AddDefaultProviders();
        }

        /// <summary>
        /// Adds default providers.
        /// </summary>
        private void AddDefaultProviders()
        {
            // This order is the order of LoadValues and SaveValues calls.
            this.providers.Add(this.volumeProvider);
            this.providers.Add(this.documentNameProvider);
            this.providers.Add(this.templateProvider);
            this.providers.Add(this.displaySettings);
            this.providers.Add(this.textFontProvider);
            this.providers.Add(this.autoSignature);
        }

        /// <summary>
        /// Gets a value indicating whether settings that are in effect is the default.
        /// </summary>
        public bool IsDefault => this == Default;

        /// <summary>
        /// Gets or sets the settings that are in effect.
        /// </summary>
        public static ScanSettings Current
        {
            get
            {
                return currentInstance;
            }

            // Detaching the old instance's handlers before attaching the new one's keeps a single
            // instance's cmd_EndUpdate on the commands; assigning null only detaches.
            set
            {
                // unsubscribe previous commands
                if (currentInstance != null)
                {
                    currentInstance.UnsubscribeCommands();
                }

                // update the current settings
                currentInstance = value;

                // subscribe new commands
                if (currentInstance != null)
                {
                    currentInstance.SubscribeCommands();
                }
            }
        }

        /// <summary>
        /// Gets the default settings.
        /// </summary>
        public static ScanSettings Default
        {
            get
            {
                // Built lazily from Current's command line, so Current has to be set before
                // Default or IsDefault is first read; this getter does not call ReadSettings on
                // it.
                if (defaultInstance == null)
                {
                    defaultInstance = new ScanSettings(Current.CommandLine);
                }

                return defaultInstance;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether layout should be loaded.
        /// </summary>
        public bool LoadDefaultLayout
        {
            get
            {
                return this.loadDefaultLayout;
            }

            set
            {
                this.loadDefaultLayout = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether setup should be displayed
        /// after switching engines
        /// </summary>
        public bool SetupAfterEngineChange
        {
            get
            {
                // Stored as the PromptShowScannerSetup flag in the shared UI flag set, so
                // SaveUISettings persists it with the other flags.
                return this.GetUISetting(ScanningUISettings.PromptShowScannerSetup);
            }

            set
            {
                this.SetUISetting(ScanningUISettings.PromptShowScannerSetup, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the user should be prompted to confirm deletions.
        /// </summary>
        public bool ConfirmDelete
        {
            get
            {
                // Example: PromptDeletion set and SuspendConfirmDelete true gives false; clearing
                // the suspension brings back the stored flag without rewriting it.
                return this.GetUISetting(ScanningUISettings.PromptDeletion) && !this.suspendConfirmDelete;
            }

            set
            {
                this.SetUISetting(ScanningUISettings.PromptDeletion, value);
            }
        }

        /// <summary>
        /// Gets the lock to the scanning process.
        /// </summary>
        public EntryLock LockedEntry
        {
            get { return this.entryLock; }
        }

        /// <summary>
        /// Gets the process information for the current session
        /// </summary>
        public string ProcessXml
        {
            get { return this.processXml; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to confirm delete.
        /// </summary>
        public bool SuspendConfirmDelete
        {
            get { return this.suspendConfirmDelete; }
            set { this.suspendConfirmDelete = value; }
        }

        /// <summary>
        /// Gets the engine information for the current session.
        /// </summary>
        public string EngineXml
        {
            get { return this.engineXml; }
        }

        /// <summary>
        /// Gets or sets the maximum length of a document before automatically creating a new one.
        /// </summary>
        public int DocumentLength
        {
            get
            {
                return this.documentLength;
            }

            set
            {
                this.documentLength = value;
            }
        }

        /// <summary>
        /// Gets or sets the maximum length of a metadata dropdown item.
        /// </summary>
        public int MaxDropDownLength
        {
            get
            {
                return this.maxDropDownLength;
            }

            set
            {
                this.maxDropDownLength = value;
            }
        }

        /// <summary>
        /// Gets or sets the count name for auto generating document names.
        /// </summary>
        public string DocumentCount
        {
            get
            {
                return this.documentCount;
            }

            set
            {
                this.documentCount = value;
            }
        }

        /// <summary>
        /// Gets the settings to display startup dialogs
        /// </summary>
        internal DisplaySettings DisplaySettings
        {
            get { return this.displaySettings; }
        }

        /// <summary>
        /// Gets or sets the font to display text view.
        /// </summary>
        public Font TextFont
        {
            get
            {
                // The font lives in the text font provider, so it is loaded and saved with the
                // other providers.
                return this.textFontProvider.TextViewFont;
            }

            set
            {
                this.textFontProvider.TextViewFont = value;
            }
        }

        internal TextFontSetting StartupTextFontSettings
        {
            get
            {
                return this.textFontProvider;
            }
        }

        /// <summary>
        /// Gets or sets the volume for this scanning session.  This have no effect
        /// in scan into document.
        /// </summary>
        public VolumeProperties Volume
        {
            get
            {
                // When scanning into a document the volume comes from the target entry, and the
                // setter below ignores assignments, so the entry's volume cannot be changed
                // through this property.
                if (this.ScanningIntoDocument)
                {
                    return this.scanEntry.Volume;
                }

                return this.volumeProvider.Volume;
            }

            set
            {
                if (!this.ScanningIntoDocument)
                {
                    this.volumeProvider.Volume = value;
                }
            }
        }

        internal ScanSettingsVolume StartupVolumeSettings
        {
            get
            {
                return this.volumeProvider;
            }
        }

        /// <summary>
        /// Gets a value indicating whether clone metadata is applied into scanning current entry.
        /// </summary>
        public virtual bool UseClonedEntry
        {
            get
            {
                return this.commandLine.CloneMetadata;
            }
        }

        /// <summary>
        /// Gets or sets the template for this scanning session.
        /// </summary>
        public TemplateProperties Template
        {
            get
            {
                // Clone mode also routes to the loaded entry, whose template SetClonedMetadata
                // took from the clone source for a new document; assignments are ignored in both
                // modes.
                if (this.ScanningIntoDocument || this.UseClonedEntry)
                {
                    return this.scanEntry.Template;
                }

                return this.templateProvider.Template;
            }

            set
            {
                if (!this.ScanningIntoDocument && !this.UseClonedEntry)
                {
                    this.templateProvider.Template = value;
                }
            }
        }

        /// <summary>
        /// Gets the value that indicates entry properties are read-only for this scanning session.
        /// </summary>
        public bool IsMetadataReadOnly
        {
            get
            {
                // False outside both modes, whatever the entry's own flag says.
                return (this.ScanningIntoDocument || this.UseClonedEntry) && this.scanEntry.IsMetadataReadOnly;
            }
        }

        /// <summary>
        /// Gets the field values for this scanning session.
        /// </summary>
        public FieldValueStore FieldValues
        {
            get
            {
                // Example: with CloneMetadata on and ScanIntoDocument off, this returns the
                // entry's values that SetClonedMetadata copied from the clone source, not
                // defaultFieldValues.
                if (this.ScanningIntoDocument || this.UseClonedEntry)
                {
                    return this.scanEntry.FieldValues;
                }

                return this.defaultFieldValues;
            }
        }

        /// <summary>
        /// Gets the the tags to be applied to this scanning session.
        /// </summary>
        public TagValueStore Tags
        {
            get
            {
                if (this.ScanningIntoDocument || this.UseClonedEntry)
                {
                    return this.scanEntry.TagValues;
                }

                return this.defaultTagValues;
            }
        }

        internal TemplateSetting StartupTemplateSettings
        {
            get
            {
                return this.templateProvider;
            }
        }

        /// <summary>
        /// Gets or sets the name of the document.
        /// </summary>
        public string DocumentName
        {
            get
            {
                // The name provider is used only for a plain new document; in the other modes the
                // entry's name wins and the setter does nothing.
                if (this.ScanningIntoDocument || this.UseClonedEntry)
                {
                    return this.scanEntry.Name;
                }

                return this.documentNameProvider.DocumentName;
            }

            set
            {
                if (!this.ScanningIntoDocument && !this.UseClonedEntry)
                {
                    this.documentNameProvider.DocumentName = value;
                }
            }
        }

        internal AutoSignatureSetting AutoSignSetting
        {
            get
            {
                return this.autoSignature;
            }
        }

        /// <summary>
        /// Gets the signature instructions for the current session
        /// </summary>
        public string SignatureReason
        {
            get { return this.signatureReason; }
        }

        /// <summary>
        /// Gets the signature image for the current session
        /// </summary>
        public byte[] SignatureImage
        {
            get { return this.signatureImage; }
        }

        /// <summary>
        /// Gets the MIME type of the signature image for the current session
        /// </summary>
        public string SigntureImageMimeType
        {
            get { return this.signatureImageMimeType; }
        }

        /// <summary>
        /// Gets the signature certificate thumbprint for the current session
        /// </summary>
        public string CertificateThumbprint
        {
            get { return this.signatureCertificate; }
        }

        internal DocumentNameSetting StartupDocumentNameSettings
        {
            get
            {
                return this.documentNameProvider;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the current settings are being set to scan into document.
        /// </summary>
        public bool ScanningIntoDocument
        {
            get
            {
                // Read live from the command line, which ReadSettings switches off when no entry
                // id was given.
                return this.commandLine.ScanIntoDocument;
            }
        }

        /// <summary>
        /// Gets or sets the path to the folder of the document.
        /// </summary>
        public string FolderPath
        {
            get
            {
                return this.folderPath;
            }

            set
            {
                this.folderPath = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether toolbars should display large style icons.
        /// </summary>
        public bool LargeIcons
        {
            get
            {
                return GetUISetting(ScanningUISettings.LargeIcons);
            }

            set
            {
                SetUISetting(ScanningUISettings.LargeIcons, value);

                // update all existing toolbars
                foreach (string key in BPManager.Instance.Toolbars.Keys)
                {
                    // Toolbars that are not BPToolbar always follow the application setting; a
                    // BPToolbar follows it only when FollowAppToolbarSettings is set.
                    BPToolbar bpToolbar = BPManager.Instance.Toolbars[key] as BPToolbar;
                    if ((bpToolbar == null) || bpToolbar.FollowAppToolbarSettings)
                    {
                        BPManager.Instance.Toolbars[key].LargeIcon = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether toolbars should display text.
        /// </summary>
        public bool ShowText
        {
            get
            {
                return GetUISetting(ScanningUISettings.ShowToolbarText);
            }

            set
            {
                SetUISetting(ScanningUISettings.ShowToolbarText, value);

                // update all existing toolbars
                foreach (string key in BPManager.Instance.Toolbars.Keys)
                {
                    // Same rule as LargeIcons: only toolbars that follow the application settings
                    // change.
                    BPToolbar bpToolbar = BPManager.Instance.Toolbars[key] as BPToolbar;
                    if ((bpToolbar == null) || bpToolbar.FollowAppToolbarSettings)
                    {
                        BPManager.Instance.Toolbars[key].ShowText = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the protected items.
        /// </summary>
        public ProtectedItems ProtectedItems
        {
            get { return this.protectedItems; }
            set { this.protectedItems = value; }
        }

        /// <summary>
        /// Gets whether the item is protected or not.
        /// </summary>
        public bool IsItemProtected(ProtectedItems item)
        {
            // Every bit of item must be set, so one missing bit of a combined value gives false,
            // and an item with no bits gives true.
            return (this.protectedItems & item) == item;
        }

        /// <summary>
        /// Gets the command line arguments passed to this application.
        /// </summary>
        public CommandLineArgs CommandLine
        {
            get
            {
                return this.commandLine;
            }
        }

        /// <summary>
        /// Gets or sets the path location for to save temporary files for the Session when pulling images
        /// from the scanner and storing them in Scanning.
        /// </summary>
        public string ScanEngineDirectory
        {
            get
            {
                // The stored value is validated on every read, so the first read after an empty
                // value fills in the temp folder default and, on a non-default instance, creates
                // the folder.
                this.scanEngineDirectory = this.ValidateDirectory(this.scanEngineDirectory);
                return this.scanEngineDirectory;
            }

            set
            {
                // The default instance ignores assignments, so it never pushes a directory into
                // the engine, storage manager or sample images.
                if (!this.IsDefault)
                {
                    this.scanEngineDirectory = this.ValidateDirectory(value);
                    // The engine is updated only when a session and a current engine already
                    // exist.
                    if ((BPManager.Instance.CurrentSession != null) && (BPManager.Instance.CurrentSession.EngineManager.CurrentEngine != null))
                    {
                        BPManager.Instance.CurrentSession.EngineManager.CurrentEngine.ScanDirectory = this.scanEngineDirectory;
                    }
                    if (BPManager.Instance.SessionProcessor != null)
                    {
                        BPManager.Instance.SessionProcessor.StorageManager.StorageDirectory = this.scanEngineDirectory;
                    }

                    SampleImages.SampleImageDirectory = this.scanEngineDirectory;
                }
            }
        }

        public HelpProviderMethod HelpMethod
        {
            get
            {
                return this.helpMethod;
            }

            set
            {
                // Kept for SaveHelpProvider and passed to LfHelpProvider at once, so later help
                // lookups use the new method.
                this.helpMethod = value;
                LfHelpProvider.ProviderMethod = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the application can ping the internet to validate
        /// whether the help file is available on the internet.  This is necessary
        /// to determine whether to look up the help from local or web based files.
        /// </summary>
        public bool CanCheckForInternetHelpPing
        {
            get
            {
                return this.GetUISetting(ScanningUISettings.PingWebHelp);
            }

            set
            {
                // The flag is saved with the UI settings; the help provider gets the value right
                // away.
                this.SetUISetting(ScanningUISettings.PingWebHelp, value);
                LfHelpProvider.CanCheckForInternet = value;
            }
        }

        /// <summary>
        /// Validates the directory, setting it to a default if it wasn't previously defined.
        /// </summary>
        /// <param name="directory">the directory to validate.</param>
        /// <returns>the validated directory.</returns>
        private string ValidateDirectory(string directory)
        {
            // in rare cases the getter was accessed before a value was set
            if (string.IsNullOrEmpty(directory))
            {
                // Example: a null or empty value becomes the Obnevio Scanning folder under the
                // user's temp path.
                directory = Path.Combine(Path.GetTempPath(), "Obnevio Scanning");
            }

            // check to make sure the directory passed in exists since we will be writing to it
            if (!Directory.Exists(directory) && !this.IsDefault)
            {
                // Creation is skipped for the default instance, so only the active settings write
                // to disk.
                Directory.CreateDirectory(directory);
            }

            return directory;
        }

        /// <summary>
        /// Gets the toolbar settings, such as position, visibility, etc.
        /// </summary>
        /// <param name="key">key value.</param>
        /// <returns>toolbar settings, or string.empty if not found.</returns>
        public string GetToolbarSettings(string key)
        {
            // An unknown id returns an empty string, not null.
            if (this.toolbarSettings.ContainsKey(key))
            {
                return this.toolbarSettings[key];
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets the toolbar position settings, in screen coordinates.
        /// </summary>
        /// <param name="key">key value.</param>
        /// <returns>toolbar location, or null if not found.</returns>
        public LfToolbarLocation GetToolbarLocation(string key)
        {
            // Returns null both for an unknown id and for an id stored with a null location.
            if (this.toolbarLocations.ContainsKey(key))
            {
                return this.toolbarLocations[key];
            }

            return null;
        }

        /// <summary>
        /// Update the toolbar locations settings from the toolbar
        /// </summary>
        public void UpdateToolbarLocations()
        {
            // Snapshots the current position of each registered toolbar from the main form's
            // container; SaveToolbars writes only these snapshots, so this has to run before
            // saving for the saved positions to be current.
            ToolStripContainer toolstripContainer = BPManager.Instance.MainForm.ToolStripContainer;
            foreach (string key in BPManager.Instance.Toolbars.Keys)
            {
                LfToolbarLocation loc = ToolStripContainerHelper.GetToolStripLocation(toolstripContainer, BPManager.Instance.Toolbars[key].Name);
                // Overwrites any location read from the saved layout, storing whatever the helper
                // returns for the toolbar's name.
                this.toolbarLocations[key] = loc;
            }
        }

        /// <summary>
        /// Sets the toolbar locations and ordering.
        /// </summary>
        public void SetToolbarsToLocations()
        {
            // Copies each key into the location's Id, so after sorting each location still names
            // its toolbar.
            List<LfToolbarLocation> toolbarLocations = new List<LfToolbarLocation>();
            foreach (KeyValuePair<string, LfToolbarLocation> kvp in this.toolbarLocations)
            {
                if (kvp.Value != null)
                {
                    kvp.Value.Id = kvp.Key;
                    toolbarLocations.Add(kvp.Value);
                }
            }

            // Locations are applied in the order LfToolbarLocation.Compare gives.
            toolbarLocations.Sort(LfToolbarLocation.Compare);

            var toolstripContainer = BPManager.Instance.MainForm.ToolStripContainer;
            // Starts with all strips in the container; each strip placed from a saved location is
            // removed, leaving only strips with no saved position.
            var toolStrips = ToolStripContainerHelper.GetToolStrips(toolstripContainer);

            foreach (LfToolbarLocation loc in toolbarLocations)
            {
                // Saved ids whose toolbar is no longer registered are skipped.
                if (!BPManager.Instance.Toolbars.ContainsKey(loc.Id))
                {
                    continue;
                }

                var strip = ToolStripContainerHelper.GetToolStrip(toolstripContainer, BPManager.Instance.Toolbars[loc.Id].Name);
                if (strip != null)
                {
                    ToolStripContainerHelper.SetToolStripLocation(toolstripContainer, strip, loc);
                    toolStrips.Remove(strip);
                }
            }

            foreach (var strip in toolStrips)
            {
                // Strips without a saved position move only in right-to-left layouts, to the top
                // row at the right edge. Example: a 900-wide container and a 150-wide strip give x
                // = 750, y = 0; in left-to-right layouts they stay where they are.
                if (BPManager.Instance.MainForm.RightToLeft == RightToLeft.Yes)
                {
                    var newLoc = new LfToolbarLocation(new System.Drawing.Point(toolstripContainer.Width - strip.Width, 0), LfToolbarPosition.Top);
                    ToolStripContainerHelper.SetToolStripLocation(toolstripContainer, strip, newLoc);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether to fade the properties view during page changes.
        /// </summary>
        public bool FadePropertiesView
        {
            get
            {
                return this.GetUISetting(ScanningUISettings.FadeProperties);
            }

            set
            {
                // Writes the flag first, then reads it back through the getter to update the
                // property viewer, when that viewer is a PropertyViewer.
                this.SetUISetting(ScanningUISettings.FadeProperties, value);
                PropertyViewer propViewer = BPManager.Instance.PropertyViewer as PropertyViewer;
                if (propViewer != null)
                {
                    propViewer.FadeOnTransition = FadePropertiesView;
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the thumbnail view uses fast navigation.
        /// </summary>
        public bool FastNavigation
        {
            get
            {
                return this.GetUISetting(ScanningUISettings.FastNavigation);
            }

            set
            {
                // Same pattern as FadePropertiesView: store the flag, then push it to the
                // thumbnail display if one of that type is present.
                this.SetUISetting(ScanningUISettings.FastNavigation, value);
                ThumbnailsDisplay thumbDisplay = BPManager.Instance.ThumbnailViewer as ThumbnailsDisplay;
                if (thumbDisplay != null)
                {
                    thumbDisplay.FastNavigation = FastNavigation;
                }
            }
        }

        /// <summary>
        /// Gets or sets whether to use compression for client-server TCP/IP scanning connections.
        /// </summary>
        public bool UseJPEGCompression
        {
            get
            {
                // Set by ReadCompression from the color format attribute; SaveSettings does not
                // write it back.
                return this.useJPEGCompression;
            }

            set
            {
                this.useJPEGCompression = value;
            }
        }

        /// <summary>
        /// Gets or sets whether to Fields tab should be shown in the PropertiesViewer. This
        /// is only used when the repository account has Document Properties permissions denied.
        /// </summary>
        public bool ShowFieldsTab
        {
            get
            {
                // A stored flag only; this class does not check repository permissions itself.
                return this.GetUISetting(ScanningUISettings.ShowFieldsTab);
            }

            set
            {
                this.SetUISetting(ScanningUISettings.ShowFieldsTab, value);
            }
        }

        /// <summary>
        /// Together with SelectDocumentName, this flag feeds the SelectCurrentField option, which
        /// is true only when both are off.
        /// </summary>
        public bool SelectDocumentTreeItem
        {
            get
            {
                return this.GetUISetting(ScanningUISettings.SelectDocumentTreeItem);
            }

            set
            {
                this.SetUISetting(ScanningUISettings.SelectDocumentTreeItem, value);
            }
        }

        public bool SelectDocumentName
        {
            get
            {
                return this.GetUISetting(ScanningUISettings.SelectDocumentName);
            }

            set
            {
                this.SetUISetting(ScanningUISettings.SelectDocumentName, value);
            }
        }

        /// <summary>
        /// Gets or sets whether to automatically switch focus from document views to
        /// properties view when a document is selected.  This is only used
        /// when the repository account has Document Properties permissions denied.
        /// </summary>
        public bool SelectPropertiesOnSelect
        {
            get
            {
                return this.GetUISetting(ScanningUISettings.AutoSelectProperties);
            }

            set
            {
                this.SetUISetting(ScanningUISettings.AutoSelectProperties, value);
            }
        }

        /// <summary>
        /// Gets the settings using the specified trustee and repository providers.
        /// </summary>
        /// <param name="trusteeInfo">trustee info provider.</param>
        /// <param name="repositoryInfo">repository info provider.</param>
        public void ReadSettings(ITrusteeInfoProvider trusteeInfo, IRepositoryInfoProvider repositoryInfo)
        {
            // Both providers are kept for later reads and disposed by Dispose; the attribute
            // readers use trusteeInfo and ReadTags uses repositoryInfo.
            this.trusteeInfo = trusteeInfo;
            this.repositoryInfo = repositoryInfo;

            EntryProperties entry = new EntryProperties();

            // A customization string naming a file is read from that file or URL; otherwise the
            // command line's parse result is used as is. This runs first because
            // SetCustomAttributes and the PATH override in ReadDefaultDocumentSettings both read
            // the result.
            if (this.commandLine.HasCustomizationString && !string.IsNullOrEmpty(this.commandLine.CustomizationParseResult.FileName))
            {
                this.ReadInitializationFile();
            }
            else if (commandLine.HasCustomizationString)
            {
                initializationValues = commandLine.CustomizationParseResult;
            }
            // No entry id means no document to scan into: the id becomes 1 and scan-into-document
            // is turned off, so the branch below takes the new-document path.
            if (this.commandLine.EntryId == 0)
            {
                this.commandLine.EntryId = 1;
                this.commandLine.ScanIntoDocument = false;
            }

            entry.Id = this.commandLine.EntryId;

            // Collects the per-user attributes, or the group ones when the user has none, into the
            // one dictionary that every later Read step looks up.
            IDictionary<string, string> attributeValues = this.ReadAttributes();

            // after attributes are loaded, include customization string into attributes
            SetCustomAttributes(attributeValues, initializationValues.Attributes, initializationValues.UserAttributes);

            // Loads scanEntry; every later step that reads Template, FieldValues or Tags depends
            // on it.
            if (this.ScanningIntoDocument)
            {
                this.ReadDefaultScanIntoDocumentSettings(repositoryInfo, entry);
            }
            else
            {
                this.ReadDefaultDocumentSettings(repositoryInfo, entry);
            }

            this.ReadTags();

            // Each reader below takes only its own keys from the merged dictionary; a missing key
            // leaves its field at a fixed default or, for engine and process XML, unchanged.
            this.ReadEngine(attributeValues);

            this.ReadProcess(attributeValues);

            this.ReadWindowSettings(attributeValues);

            this.ReadToolbars(attributeValues);

            this.ReadDocumentLength(attributeValues);

            this.ReadMaxDropDownLength(attributeValues);

            this.ReadDocumentCount(attributeValues);

            // May overwrite the command definition file on disk and refreshes the command hooks
            // for the new id lists.
            this.LoadCommands(attributeValues);

            this.LoadUISettings(attributeValues);

            // Runs before ReadTempDirectory, so the storage manager first gets the current or
            // default folder and is updated again if a TempDirectory attribute exists.
            this.ReadStorageDirectory();

            // Providers load here, before ReadSignatureSettings, which branches on the
            // auto-signature provider's SignatureSetting.
            this.ReadScanSettingProviderSettings(trusteeInfo, attributeValues);

            this.ReadSignatureSettings(attributeValues);

            this.ReadProtectedItems(trusteeInfo, attributeValues);

            this.ReadCompression(attributeValues);

            this.ReadHelpProvider(attributeValues);
            this.ReadTempDirectory(attributeValues);

            // read custom fields and temporarily store in provider
            this.SetCustomFields();

            // read custom tags - temporarily store in provider
            this.SetCustomTags();
        }

        public void SetCalendar(bool useOtherCalendar)
        {
            // Off always selects None; on selects OtherCalendar or the Internal fallback.
            if (useOtherCalendar)
            {
                // Falls back to the internal calendar when the DateConverter COM type is not
                // registered, as off Windows, where the lookup itself is not supported.
                if (Environment.OSVersion.Platform != PlatformID.Win32NT || Type.GetTypeFromProgID("BPObjects.DateConverter") == null)
                {
                    ComponentModel.LfCalendar.CurrentLfCalendar.SetCurrentCalendarType(ComponentModel.LfCalendar.SupportedCalendars.Internal);
                }
                else
                {
                    ComponentModel.LfCalendar.CurrentLfCalendar.SetCurrentCalendarType(ComponentModel.LfCalendar.SupportedCalendars.OtherCalendar);
                }
            }
            else
            {
                ComponentModel.LfCalendar.CurrentLfCalendar.SetCurrentCalendarType(ComponentModel.LfCalendar.SupportedCalendars.None);
            }
        }

        public bool IsCloudRepository()
        {
            // Checks Current's repository name, not this instance's: "r-" then 8 to 12 lowercase
            // hex digits, optionally followed by text containing "obnevio". Example: "r-0a1b2c3d"
            // matches; "R-0A1B2C3D" and "r-0a1b2c3" do not.
            return Regex.IsMatch(Current.CommandLine.Repository, @"^r-[0-9a-f]{8,12}(.*obnevio.*)?$");
        }

        public bool UseOtherCalendar
        {
            get
            {
                // True for both Internal and OtherCalendar, so turning the other calendar on reads
                // back true even when SetCalendar fell back to the internal one.
                return ComponentModel.LfCalendar.CurrentLfCalendar.GetCurrentCalendarType() != ComponentModel.LfCalendar.SupportedCalendars.None;
            }

            set
            {
                this.SetCalendar(value);
            }
        }

        protected virtual void ReadCalendarSettings(ITrusteeInfoProvider trusteeInfo, IDictionary<string, string> trusteeAttrValues)
        {
        }

        protected virtual void ReadStorageDirectory()
        {
            // Reading ScanEngineDirectory validates it first, so on a non-default instance the
            // storage manager gets a folder that exists.
            BPManager.Instance.SessionProcessor.StorageManager.StorageDirectory = this.ScanEngineDirectory;
        }

        /// <summary>
        /// Reads the settings for the ScanSettingProvider instances.
        /// </summary>
        /// <param name="trusteeAttrValues">pre-retrieved trustee attributes.</param>
        protected virtual void ReadScanSettingProviderSettings(ITrusteeInfoProvider trusteeInfo, IDictionary<string, string> trusteeAttrValues)
        {
            // Each provider gets the same merged dictionary and trustee provider.
            foreach (IScanSettingProvider provider in this.providers)
            {
                provider.LoadValues(trusteeAttrValues, trusteeInfo);
            }
        }

        protected virtual UpdateResult<EntryProperties> ReadDefaultDocumentSettings(IRepositoryInfoProvider repositoryInfo, EntryProperties properties)
        {
            UpdateResult<EntryProperties> result;
            // Reads the entry with the default flags and keeps the returned item as scanEntry.
            result = repositoryInfo.UpdateEntry(properties, UpdateEntryFlags.Default);

            this.scanEntry = result.Item;

            // For a new document, cloning copies fields, tags, template and name from the clone
            // source into scanEntry.
            SetClonedMetadata(this.scanEntry, repositoryInfo, true);

            if (this.UseClonedEntry)
            {
                // In clone mode the template is replaced by the result of RetrieveFullTemplate.
                this.scanEntry.Template = repositoryInfo.RetrieveFullTemplate(this.scanEntry.Template, true, true, null);
            }

            // A PATH part in the customization result overrides the entry's location. Example:
            // Path "\Scans\" and Name "Inbox" give "\Scans\Inbox", since the two are joined with
            // no separator added.
            if (this.initializationValues.Parts.ContainsKey("PATH"))
            {
                this.folderPath = this.initializationValues.Parts["PATH"];
            }
            else
            {
                this.folderPath = $"{result.Item.Path}{result.Item.Name}";
            }

            return result;
        }

        protected virtual UpdateResult<EntryProperties> ReadDefaultScanIntoDocumentSettings(IRepositoryInfoProvider repositoryInfo, EntryProperties properties)
        {
            UpdateResult<EntryProperties> result;
            try
            {
                // In clone mode only template and volume are requested here, because fields and
                // tags come from the clone source in SetClonedMetadata.
                if (this.commandLine.CloneMetadata)
                {
                    result = repositoryInfo.UpdateEntry(properties, UpdateEntryFlags.Template | UpdateEntryFlags.Volume);
                }
                else
                {
                    result = repositoryInfo.UpdateEntry(properties, UpdateEntryFlags.All);
                }

                // A failed read is thrown as its own error, then tagged for shutdown by the outer
                // catch.
                if (!result.Success)
                {
                    throw result.Error;
                }

                this.scanEntry = result.Item;
                // Read-only is captured before RetrieveFullTemplate replaces the template and is
                // copied onto the new one, so the loaded entry's read-only state survives the
                // swap.
                bool isReadOnly = this.scanEntry.Template.IsReadOnly;

                // For an existing document, cloning copies only fields and tags; the entry keeps
                // its own template and name.
                SetClonedMetadata(this.scanEntry, repositoryInfo, false);

                // The entry's current field values are passed along when the full template is
                // retrieved.
                this.scanEntry.Template = repositoryInfo.RetrieveFullTemplate(this.scanEntry.Template, true, false, this.scanEntry.FieldValues);
                this.scanEntry.Template.IsReadOnly = isReadOnly;
                // Scanning into a document uses the entry's path alone and ignores any PATH part
                // from the customization result.
                this.folderPath = result.Item.Path;

                // The lock is retried as long as the user picks Retry for the one error code
                // handled here; any other exception, or Cancel, leaves the loop by rethrowing.
                bool retry = false;
                do
                {
                    try
                    {
                        retry = false;
                        this.entryLock = repositoryInfo.LockEntry(this.scanEntry);
                    }
                    catch (LFSOException exception)
                    {
                        // do a retry if the error code is returned when lock fails and the user
                        // chose to retry
                        if (exception.ErrorCode == 9014
                            && BPManager.ShowMessageBox(exception.Message, MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning) == DialogResult.Retry)
                        {
                            retry = true;
                        }

                        // if we shouldn't retry, then escalate the error
                        if (!retry)
                        {
                            throw;
                        }
                    }
                }
                while (retry);
            }
            catch (Exception exception)
            {
                // Every failure in this method, a refused lock included, gets a shutdown flag in
                // Exception.Data before it propagates.
                exception.Data["shutdown"] = true;
                throw;
            }

            return result;
        }

        public static void SetClonedMetadata(EntryProperties entry, IRepositoryInfoProvider repositoryInfo, bool newDocument)
        {
            // Checks Current's command line, not the instance being read, so Current has to be set
            // first.
            if (ScanSettings.Current.CommandLine.CloneMetadata)
            {
                UpdateResult<EntryProperties> cloneEntry;
                var cloneEntryProperties = new EntryProperties();
                cloneEntryProperties.Id = ScanSettings.Current.CommandLine.CloneEntryId;
                // Reads the clone source with the field and tag flags.
                UpdateEntryFlags attributeValueFlags = UpdateEntryFlags.Fields | UpdateEntryFlags.Tags;
                cloneEntry = repositoryInfo.UpdateEntry(cloneEntryProperties, attributeValueFlags);
                // Fields and tags are copied in both modes; only a new document also takes the
                // clone's template and name.
                entry.FieldValues.Assign(cloneEntry.Item.FieldValues);
                entry.TagValues.Assign(cloneEntry.Item.TagValues);
                if (newDocument)
                {
                    entry.Template = cloneEntry.Item.Template;
                    entry.Name = cloneEntry.Item.Name;
                }
            }
        }

        /// <summary>
        /// Gets the InitializationValues for the current settings
        /// </summary>
        public InitializationParserResult InitializationValues
        {
            get
            {
                return this.initializationValues;
            }
        }

        /// <summary>
        /// Virtual, so a subclass can return a different parser for the same text.
        /// </summary>
        protected internal virtual InitializationParser CreateParser(string value)
        {
            return new InitializationParser(value);
        }

        /// <summary>
        /// Reads the initialization file  settings using the specified trustee and repository providers.
        /// </summary>
        protected virtual void ReadInitializationFile()
        {
            try
            {
                // The file name is parsed as a URI: a local path or file URI is read from disk,
                // anything else is fetched by a web request with the process's default
                // credentials; a relative path fails here and ends in the catch.
                var fileUrl = new Uri(this.commandLine.CustomizationParseResult.FileName);
                string value = string.Empty;
                if (fileUrl.IsFile)
                {
                    value = File.ReadAllText(fileUrl.LocalPath);
                }
                else
                {
                    WebRequest request = WebRequest.Create(fileUrl);
                    request.Credentials = CredentialCache.DefaultCredentials;
                    using (WebResponse response = request.GetResponse())
                    {
                        using (Stream dataStream = response.GetResponseStream())
                        {
                            using (StreamReader reader = new StreamReader(dataStream))
                            {
                                value = reader.ReadToEnd();
                            }
                        }
                    }
                }

                InitializationParser parser = this.CreateParser(value);
                // initializationValues is replaced only on success; on any error the message is
                // shown and the previous values stay.
                this.initializationValues = parser.Parse();
            }
            catch (Exception ex)
            {
                BaseProject.ShowErrorMessage(ex, true);
            }
        }

        protected virtual void SetCustomTags()
        {
            // Without tags nothing happens, so defaultTagValues can stay null.
            if (this.initializationValues.Tags.Count <= 0)
            {
                return;
            }

            TagValueStore tagValues = null;
            if (this.ScanningIntoDocument)
            {
                // Scanning into a document adds the tags to the entry's own store; otherwise a
                // fresh default store replaces any earlier one.
                tagValues = this.scanEntry.TagValues;
            }
            else
            {
                this.defaultTagValues = new TagValueStore();
                tagValues = this.defaultTagValues;
            }

            foreach (var tag in this.initializationValues.Tags)
            {
                // A tag name already in the entry's store is overwritten.
                tagValues[tag.Key] = this.initializationValues.Tags[tag.Key];
            }
        }

        protected virtual void SetCustomFields()
        {
            if (this.initializationValues.Fields.Count <= 0)
            {
                return;
            }

            FieldValueStore fieldValues = null;
            if (this.ScanningIntoDocument)
            {
                fieldValues = this.scanEntry.FieldValues;
            }
            else
            {
                this.defaultFieldValues = new FieldValueStore();
                fieldValues = this.defaultFieldValues;
            }

            // Only fields defined on the current template are filled. Example: template fields A
            // and B with customization fields B and C set only B.
            if (this.Template != null && this.Template.Fields != null)
            {
                foreach (FieldProperties field in this.Template.Fields)
                {
                    if (this.initializationValues.Fields.ContainsKey(field.Name))
                    {
                        // Each value goes through ParseFieldValues before it is stored.
                        fieldValues[field.Name] = InitializationParser.ParseFieldValues(this.initializationValues.Fields[field.Name]);
                    }
                }
            }
        }

        protected virtual void SetCustomAttributes(IDictionary<string, string> trusteeAttrValues, Dictionary<string, string> attributes, Dictionary<string, string> userAttributes)
        {
            // Plain attributes keep their names and overwrite what ReadAttributes found.
            foreach (string attrName in attributes.Keys)
            {
                trusteeAttrValues[attrName] = attributes[attrName];
            }

            foreach (string attrName in userAttributes.Keys)
            {
                // User attributes are renamed with GetAttributeName and written after the plain
                // ones, so they win when both end up with the same name.
                string formattedAttrName = GetAttributeName(attrName);
                trusteeAttrValues[formattedAttrName] = userAttributes[attrName];
            }
        }

        public void SaveSettings(ITrusteeInfoProvider trusteeProvider, IRepositoryInfoProvider repoInfo)
        {
            // save engine and processes
            try
            {
                // Unlocking failures are logged, not thrown, so the remaining settings are still
                // saved.
                if (this.entryLock != null)
                {
                    this.entryLock.UnlockObject();
                }
            }
            catch (Exception ex)
            {
                ScanningLogger.Current.HandleError(ex);
            }

            // Each step writes one or more attributes through the trustee provider; the registered
            // providers save last.
            SaveEngine(trusteeProvider);
            SaveProcesses(trusteeProvider);
            SaveLayout(trusteeProvider);
            this.SaveToolbars(trusteeProvider);
            this.SaveUISettings(trusteeProvider);
            this.SaveDocumentLength(trusteeProvider);
            this.SaveDocumentCount(trusteeProvider);
            this.SaveLastSessionSignatureSettings(trusteeProvider);
            this.SaveCommands(trusteeProvider);
            this.SaveHelpProvider(trusteeProvider);
            this.SaveTempDirectory(trusteeProvider);

            foreach (IScanSettingProvider provider in this.providers)
            {
                provider.SaveValues(trusteeProvider);
            }
        }

        /// <summary>
        /// Gets all attributes from the repository that scanning specifically refers to.
        /// </summary>
        /// <returns>IDictionary of user and group attributes.</returns>
        protected virtual IDictionary<string, string> ReadAttributes()
        {
            Dictionary<string, string> results = new Dictionary<string, string>();
            // overwrite is false, but the dictionary is new, so every value read is stored.
            this.ReadUserAttributes(false, results);
            return results;
        }

        /// <summary>
        /// Reads the compression related values.
        /// </summary>
        /// <param name="group">group name.</param>
        /// <param name="attributeValues">attribute values dictionary.</param>
        /// <returns>always true.</returns>
        private bool ReadCompressionGroupAttribute(string group, IDictionary<string, string> attributeValues)
        {
            // Asks only for the color format option from the named group; the one caller passes an
            // empty group name.
            string[] attrNames = { string.Empty };
            attrNames[0] = string.Format(CultureInfo.InvariantCulture, @"[OPTIONS]{0}", "DefaultColorFormatSNBD");

            // get the compression profile attribute values from the trustee provider
            var providerAttributeValues = this.trusteeInfo.GetGroupAttributes(group, attrNames);

            // transfer the attribute values from the provider to the attributes
            // ----> existing values in the attributeValues will be lost <---
            foreach (string attrName in providerAttributeValues.Keys)
            {
                attributeValues[attrName] = providerAttributeValues[attrName];
            }

            // Returns true whatever the provider returned.
            return true;
        }

        private bool ReadHelpProvider(IDictionary<string, string> attributeValues)
        {
            try
            {
                string attrName = SettingsHelper.FormatScanSettingAttr("HelpProviderMethod");
                if (attributeValues.ContainsKey(attrName))
                {
                    string permissionStr = attributeValues[attrName];
                    // Enum.Parse accepts enum names and numeric strings; a missing attribute or a
                    // value it rejects falls back to Merged.
                    this.HelpMethod = (HelpProviderMethod)Enum.Parse(typeof(HelpProviderMethod), permissionStr);
                }
                else
                {
                    this.HelpMethod = HelpProviderMethod.Merged;
                }
            }
            catch
            {
                this.HelpMethod = HelpProviderMethod.Merged;
            }

            return true;
        }

        private void ReadTempDirectory(IDictionary<string, string> attributeValues)
        {
            try
            {
                string attrName = SettingsHelper.FormatScanSettingAttr("TempDirectory");
                if (attributeValues.ContainsKey(attrName))
                {
                    // Goes through the ScanEngineDirectory setter, which on a non-default instance
                    // creates the folder and updates the engine, storage and sample image
                    // directories; any failure is ignored and the earlier directory stays.
                    this.ScanEngineDirectory = attributeValues[attrName];
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Read the group attribute.
        /// </summary>
        /// <param name="group">group name.</param>
        /// <param name="attributeValues">attribute values dictionary.</param>
        /// <returns>true if group attribute was found, otherwise false.</returns>
        private bool ReadGroupAttributes(string group, IDictionary<string, string> attributeValues)
        {
            // Without a ScanModified value on the group, nothing is read and false is returned.
            if (string.IsNullOrEmpty(this.trusteeInfo.GetGroupAttribute(group, "ScanModified")))
            {
                return false;
            }

            string[] attrNames = { string.Empty, string.Empty };
            // Basic and Intuition both read the BasicScanning section; Standard reads the Scanning
            // section.
            switch (this.commandLine.ApplicationType)
            {
                case ScanningApplicationType.Standard:
                    attrNames[0] = @"[Scanning]";
                    break;
                case ScanningApplicationType.Basic:
                    attrNames[0] = @"[BasicScanning]";
                    break;
                case ScanningApplicationType.Intuition:
                    attrNames[0] = @"[BasicScanning]";
                    break;
            }

            attrNames[1] = string.Format(CultureInfo.InvariantCulture, @"[OPTIONS]{0}", "DefaultColorFormatSNBD");

            // get the attribute values from the trustee provider
            var providerAttributeValues = this.trusteeInfo.GetGroupAttributes(group, attrNames);

            // transfer the attribute values from the provider to the attributes
            // ----> existing values in the attributeValues will be lost <---
            foreach (string attrName in providerAttributeValues.Keys)
            {
                attributeValues[attrName] = providerAttributeValues[attrName];
            }

            return true;
        }

        /// <summary>
        /// Reads the user attributes related to scanning settings.
        /// </summary>
        /// <param name="overwrite">true to overwrite existing attribute values in the dictionary; otherwise, false.</param>
        /// <param name="attributeValues">dictionary to write attribute values to.</param>
        private void ReadUserAttributes(bool overwrite, IDictionary<string, string> attributeValues)
        {
            // Nine names: a per-application section keyed by the upper-cased user name, five
            // SETTINGS values, the color format option, the Signing attribute and
            // MaxDropDownLength. Example: user name scanuser under Standard asks for
            // [Scanning-SCANUSER].
            string[] attrNames = { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
            switch (this.commandLine.ApplicationType)
            {
                case ScanningApplicationType.Standard:
                    attrNames[0] = string.Format(CultureInfo.InvariantCulture, @"[Scanning-{0}]", Environment.UserName.ToUpper());
                    break;
                case ScanningApplicationType.Basic:
                    attrNames[0] = string.Format(CultureInfo.InvariantCulture, @"[BasicScanning-{0}]", Environment.UserName.ToUpper());
                    break;
                case ScanningApplicationType.Intuition:
                    attrNames[0] = string.Format(CultureInfo.InvariantCulture, @"[BasicScanning-{0}]", Environment.UserName.ToUpper());
                    break;
            }

            attrNames[1] = string.Format(CultureInfo.InvariantCulture, @"[SETTINGS]{0}", "AutonameCounter");
            attrNames[2] = string.Format(CultureInfo.InvariantCulture, @"[SETTINGS]{0}", "AutonameDefDocName");
            attrNames[3] = string.Format(CultureInfo.InvariantCulture, @"[SETTINGS]{0}", "ImportTemplateName");
            attrNames[4] = string.Format(CultureInfo.InvariantCulture, @"[SETTINGS]{0}", "ImportVolume");
            attrNames[5] = string.Format(CultureInfo.InvariantCulture, @"[SETTINGS]{0}", "Calendar");
            string colorCompressionToken = string.Format(CultureInfo.InvariantCulture, @"[OPTIONS]{0}", "DefaultColorFormatSNBD");
            attrNames[6] = colorCompressionToken;
            attrNames[7] = "[Signing]"; // this is the name of the trustee attribute, so don't do any formatting to it.
            attrNames[8] = string.Format(CultureInfo.InvariantCulture, @"[SETTINGS]{0}", "MaxDropDownLength");

            // get the attribute values from the trustee provider
            var providerAttributeValues = this.trusteeInfo.GetAttributes(attrNames);

            // if no user-level attributes are found, group-level attributes are read instead
            if (providerAttributeValues.Count > 0)
            {
                // transfer the attribute values from the provider to the attributes
                // ----> existing values in the attributeValues will be lost <---
                foreach (string attrName in providerAttributeValues.Keys)
                {
                    // With overwrite false, a key already in the dictionary keeps its value.
                    if (overwrite)
                    {
                        attributeValues[attrName] = providerAttributeValues[attrName];
                    }
                    else if (!attributeValues.ContainsKey(attrName))
                    {
                        attributeValues[attrName] = providerAttributeValues[attrName];
                    }
                }

                // if the color format is not found, see if there is a profile color
                if (!providerAttributeValues.ContainsKey(colorCompressionToken))
                {
                    // The profile is read into a separate dictionary so that only its color format
                    // entry is taken.
                    var profileSettings = new Dictionary<string, string>();

                    // add the user level profile first - since we aren't looking for user-level
                    // attribute values at this point (we would have them already)
                    this.ReadCompressionGroupAttribute(string.Empty, profileSettings);

                    // must check ContainsKey or the dictionary will throw...
                    if (profileSettings.ContainsKey(colorCompressionToken))
                    {
                        attributeValues[colorCompressionToken] = profileSettings[colorCompressionToken];
                    }
                }
            }
            else
            {
                // With no user-level values at all, group-level values are read instead and
                // replace same-named entries.
                this.ReadGroupAttributes(string.Empty, attributeValues);
            }
        }

        /// <summary>
        /// Gets the attribute name for this product.
        /// </summary>
        /// <param name="attr">attr name.</param>
        /// <returns>an attribute name for this product.</returns>
        protected static string GetAttributeName(string attr)
        {
            // Formats the name without a culture suffix; the overloads below add culture and
            // machine name on request.
            var settingsValue = SettingsHelper.FormatScanSettingAttr(attr, false);
            return settingsValue;
        }

        /// <summary>
        /// Gets the attribute name for this product.
        /// </summary>
        /// <param name="attr">attr name.</param>
        /// <param name="appendCulture">true to append culture to the attr; otherwise false.</param>
        /// <returns>an attribute name for this product.</returns>
        protected static string GetAttributeName(string attr, bool appendCulture)
        {
            var settingsValue = SettingsHelper.FormatScanSettingAttr(attr, appendCulture);
            return settingsValue;
        }

        /// <summary>
        /// Gets the attribute name for this product.
        /// </summary>
        /// <param name="attr">attr name.</param>
        /// <param name="appendCulture">true to append culture to the attr; otherwise false.</param>
        /// <param name="appendMachineName">append machine name to attr.</param>
        /// <returns>an attribute name for this product.</returns>
        protected static string GetAttributeName(string attr, bool appendCulture, bool appendMachineName)
        {
            var settingsValue = SettingsHelper.FormatScanSettingAttr(attr, appendCulture, appendMachineName);
            return settingsValue;
        }

        /// <summary>
        /// Sets a flag to a value.
        /// </summary>
        /// <param name="setting">flag to set.</param>
        /// <param name="value">value of the flag.</param>
        internal void SetUISetting(ScanningUISettings setting, bool value)
        {
            if (value)
            {
                // The whole mask is added or removed, so a combined value sets or clears all its
                // bits together.
                this.uiSettings.State |= setting;
            }
            else
            {
                this.uiSettings.State &= ~setting;
            }
        }

        /// <summary>
        /// Gets a value of the specified UI setting.
        /// </summary>
        /// <param name="setting">UI setting to query.</param>
        /// <returns>true if the settng is true, otherwise false.</returns>
        internal bool GetUISetting(ScanningUISettings setting)
        {
            // True only when every bit of setting is on; a combined value needs all of them.
            return (this.uiSettings.State & setting) == setting;
        }

        /// <summary>
        /// Gets or sets the value of the UISetting flags.
        /// </summary>
        internal ScanningUISettings UISettings
        {
            get
            {
                return this.uiSettings.State;
            }

            set
            {
                this.uiSettings.State = value;
            }
        }

        /// <summary>
        /// Saves the command definitions in the specified trustee provider.
        /// </summary>
        /// <param name="trusteeProvider">trustee provider.</param>
        protected virtual void SaveCommands(ITrusteeInfoProvider trusteeProvider)
        {
            string attr = GetAttributeName("Commands");
            using (StringWriter writer = new StringWriter())
            {
                using (XmlTextWriter xml = new XmlTextWriter(writer))
                {
                    xml.Formatting = Formatting.Indented;
                    BaseProject.CommandManager.WriteXml(xml);
                    // The whole command definition is stored as indented XML in the Commands
                    // attribute; LoadCommands writes it back to the default command file.
                    trusteeProvider.SetAttribute(attr, writer.ToString());
                }
            }
        }

        protected virtual void SaveHelpProvider(ITrusteeInfoProvider trusteeProvider)
        {
            string attr = SettingsHelper.FormatScanSettingAttr("HelpProviderMethod");
            // Stored by enum name, which ReadHelpProvider parses back.
            trusteeProvider.SetAttribute(attr, this.helpMethod.ToString());
        }

        protected virtual void SaveTempDirectory(ITrusteeInfoProvider trusteeProvider)
        {
            string attr = SettingsHelper.FormatScanSettingAttr("TempDirectory");
            // Reads through the property, so saving also validates and, on a non-default instance,
            // creates the folder.
            trusteeProvider.SetAttribute(attr, this.ScanEngineDirectory);
        }

        /// <summary>
        /// Saves UI settings in the specified trustee provider.
        /// </summary>
        /// <param name="trusteeProvider">trustee provider.</param>
        protected virtual void SaveUISettings(ITrusteeInfoProvider trusteeProvider)
        {
            string attr = GetAttributeName("AppSettings");

            StringBuilder sb = new StringBuilder();

            // Writes "Key:State; " with a trailing separator, which LoadUISettings skips because
            // the space-only remainder has no colon.
            sb.AppendFormat(CultureInfo.CurrentCulture, "{0}:{1}; ", this.uiSettings.Key, this.uiSettings.State);
            trusteeProvider.SetAttribute(attr, sb.ToString());
        }

        /// <summary>
        /// Saves calendar settings in the specified trustee provider.
        /// </summary>
        /// <param name="trusteeProvider">trustee provider.</param>
        protected virtual void SaveCalendarSettings(ITrusteeInfoProvider trusteeProvider, IRepositoryInfoProvider repoInfo)
        {
        }

        /// <summary>
        /// Loads UI settings from the pre-retrieved trustee attributes.
        /// </summary>
        /// <param name="trusteeAttributes">pre-retrieved trustee attributes.</param>
        protected virtual void LoadUISettings(IDictionary<string, string> trusteeAttributes)
        {
            string attr = GetAttributeName("AppSettings");
            if (trusteeAttributes.ContainsKey(attr))
            {
                // Example: "Settings:X; " splits into "Settings:X" and " "; the first yields name
                // "Settings" and data "X", and the second has no colon and is skipped.
                foreach (string element in trusteeAttributes[attr].Split(';'))
                {
                    if (!string.IsNullOrEmpty(element))
                    {
                        int colonIndex = element.IndexOf(':');

                        if (colonIndex > -1)
                        {
                            string name = element.Substring(0, colonIndex);
                            if (!string.IsNullOrEmpty(name))
                            {
                                name = name.Trim();
                            }

                            string data = element.Substring(colonIndex + 1);
                            this.LoadUISettings(name, data);
                        }
                    }
                }
            }
            else
            {
                // With no saved settings, fading starts on only when the machine has more than two
                // processors.
                this.SetUISetting(ScanningUISettings.FadeProperties, Environment.ProcessorCount > 2);
            }

            // Pushes the resulting flag to the property viewer through the property setter.
            this.FadePropertiesView = this.GetUISetting(ScanningUISettings.FadeProperties);
        }

        /// <summary>
        /// Loads commands related to toolbar buttons.
        /// </summary>
        /// <param name="trusteeAttrValues">pre-retrieved trustee attributes.</param>
        protected virtual void LoadCommands(IDictionary<string, string> trusteeAttrValues)
        {
            string attr = GetAttributeName("Commands");
            if (trusteeAttrValues.ContainsKey(attr))
            {
                // A saved Commands attribute replaces the default command file on disk before the
                // id lists are read.
                var xml = trusteeAttrValues[attr];

                // overwrite the default command definition with the one loaded
                File.WriteAllText(BaseProject.CommandManager.DefaultCommandFile, xml);
            }

            try
            {
                // Hooks are removed before the id lists grow and attached again afterwards, so
                // newly listed commands get the handler too.
                this.UnsubscribeCommands();

                attr = GetAttributeName("DisabledCommands");
                if (trusteeAttrValues.ContainsKey(attr))
                {
                    var value = trusteeAttrValues[attr];
                    // Ids are appended, so another read adds to the list rather than replacing it;
                    // empty entries between separators are dropped.
                    this.disabledCommandIds.AddRange(value.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
                }

                attr = GetAttributeName("HiddenCommands");
                if (trusteeAttrValues.ContainsKey(attr))
                {
                    var value = trusteeAttrValues[attr];
                    this.hiddenCommandIds.AddRange(value.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
                }

                this.SubscribeCommands();
            }
            catch (Exception ex)
            {
                BaseProject.ShowErrorMessage(ex, true);
            }
        }

        /// <summary>
        /// Load values given a name.
        /// </summary>
        /// <param name="name">name of the loaded setting.</param>
        /// <param name="data">stored settings data.</param>
        protected virtual void LoadUISettings(string name, string data)
        {
            // Only the entry whose name matches the flag set's key is applied; a value Enum.Parse
            // rejects with ArgumentException leaves the current flags.
            if (name == this.uiSettings.Key)
            {
                try
                {
                    this.uiSettings.State = (ScanningUISettings)Enum.Parse(typeof(ScanningUISettings), data);
                }
                catch (ArgumentException)
                {
                }
            }
        }

        protected virtual void ReadWindowSettings(IDictionary<string, string> trusteeAttributes)
        {
            // Both names include the culture, so each culture keeps its own window settings and
            // layout.
            string windowSettingsAttrName = GetAttributeName("WindowSettings", true);
            string windowLayoutAttrName = GetAttributeName("WindowLayout", true);

            if (trusteeAttributes.ContainsKey(windowSettingsAttrName))
            {
                File.WriteAllText(BPApplication.Instance.AppInfo.SettingsFilePath, trusteeAttributes[windowSettingsAttrName]);
            }

            if (trusteeAttributes.ContainsKey(windowLayoutAttrName))
            {
                // A stored layout turns the default layout off.
                this.LoadDefaultLayout = false;
                string layout = trusteeAttributes[windowLayoutAttrName];
                // Fills an empty Text attribute on the Thumbnails element with the localized
                // viewer name minus its ampersands. Example: Key="Thumbnails" A="1" Text="" B="2">
                // gets the resource text between the quotes; a non-empty Text stays as it is.
                Regex lowerToLeft = new Regex(@"(Key=""Thumbnails"" .*? Text="")("" .*?>)");
                layout = lowerToLeft.Replace(layout, @"$1" + Resources.ThumbnailViewer.Replace("&", string.Empty) + "$2");
                File.WriteAllText(BPApplication.Instance.AppInfo.LayoutPath, layout);
            }
            else
            {
                // With no stored layout, any layout file left on disk is removed; an IOException
                // while deleting is ignored.
                try
                {
                    if (File.Exists(BPApplication.Instance.AppInfo.LayoutPath))
                    {
                        File.Delete(BPApplication.Instance.AppInfo.LayoutPath);
                    }
                }
                catch (IOException)
                {
                }
            }
        }

        protected virtual void ReadTags()
        {
            // Copies the repository's tag list into a new list.
            this.repositoryTags = new List<TagProperties>(this.repositoryInfo.Tags);
        }

        public void Dispose()
        {
            // Each resource is disposed and cleared, so a second Dispose call does nothing.
            if (this.entryLock != null)
            {
                this.entryLock.Dispose();
                this.entryLock = null;
            }

            if (this.trusteeInfo != null)
            {
                this.trusteeInfo.Dispose();
                this.trusteeInfo = null;
            }

            if (this.repositoryInfo != null)
            {
                this.repositoryInfo.Dispose();
                this.repositoryInfo = null;
            }
        }

        private static void SaveLayout(ITrusteeInfoProvider trusteeProvider)
        {
            // Mirror of ReadWindowSettings: whichever file exists is stored under the same
            // culture-specific name.
            if (File.Exists(BPApplication.Instance.AppInfo.SettingsFilePath))
            {
                trusteeProvider.SetAttribute(GetAttributeName("WindowSettings", true), File.ReadAllText(BPApplication.Instance.AppInfo.SettingsFilePath));
            }

            if (File.Exists(BPApplication.Instance.AppInfo.LayoutPath))
            {
                trusteeProvider.SetAttribute(GetAttributeName("WindowLayout", true), File.ReadAllText(BPApplication.Instance.AppInfo.LayoutPath));
            }
        }

        protected virtual void ReadSignatureSettings(IDictionary<string, string> trusteeAttrValues)
        {
            // ImportSetting reads fixed [Signing] keys; LastScanValue reads keys prefixed with the
            // per-user section that SaveLastSessionSignatureSettings writes; any other setting
            // clears certificate, reason and image.
            if (this.AutoSignSetting.SignatureSetting == StartingDocumentSignatureSetting.ImportSetting)
            {
                // TryGetValue sets the field to null when the key is absent.
                trusteeAttrValues.TryGetValue("[Signing]ImportCertificateThumbprint", out this.signatureCertificate);
                trusteeAttrValues.TryGetValue("[Signing]ImportComment", out this.signatureReason);

                string base64ImageData;
                if (trusteeAttrValues.TryGetValue("[Signing]ImportImageData", out base64ImageData))
                {
                    try
                    {
                        // An empty value leaves the image unchanged; invalid Base64 is reported
                        // and the image stays as it was.
                        if (!string.IsNullOrEmpty(base64ImageData))
                        {
                            this.signatureImage = Convert.FromBase64String(base64ImageData);
                        }
                    }
                    catch (Exception ex)
                    {
                        BaseProject.ShowErrorMessage("Could not load saved signature image.", ex, false);
                    }
                }
            }
            else if (this.AutoSignSetting.SignatureSetting == StartingDocumentSignatureSetting.LastScanValue)
            {
                // Standard uses the Scanning prefix; Basic and Intuition both use BasicScanning.
                string prefix = this.commandLine.ApplicationType == ScanningApplicationType.Standard
                                    ? string.Format(CultureInfo.InvariantCulture, @"[Scanning-{0}]", Environment.UserName.ToUpper())
                                    : string.Format(CultureInfo.InvariantCulture, @"[BasicScanning-{0}]", Environment.UserName.ToUpper());

                trusteeAttrValues.TryGetValue(prefix + "LastScanningCertificateThumbprint", out this.signatureCertificate);
                trusteeAttrValues.TryGetValue(prefix + "LastScanningComment", out this.signatureReason);
                trusteeAttrValues.TryGetValue(prefix + "LastScanningImageMimeType", out this.signatureImageMimeType);

                string base64ImageData;
                if (trusteeAttrValues.TryGetValue(prefix + "LastScanningImageData", out base64ImageData))
                {
                    try
                    {
                        if (!string.IsNullOrEmpty(base64ImageData))
                        {
                            this.signatureImage = Convert.FromBase64String(base64ImageData);
                        }
                    }
                    catch (Exception ex)
                    {
                        BaseProject.ShowErrorMessage("Could not load saved signature image.", ex, false);
                    }
                }
            }
            else
            {
                this.signatureCertificate = string.Empty;
                this.signatureReason = string.Empty;
                this.signatureImage = Convert.FromBase64String(string.Empty);
            }
        }

        protected virtual void SaveLastSessionSignatureSettings(ITrusteeInfoProvider trusteeProvider)
        {
            // Nothing is saved when the repository name matches the cloud pattern.
            if (!this.IsCloudRepository())
            {
                string prefix = this.commandLine.ApplicationType == ScanningApplicationType.Standard
                            ? string.Format(CultureInfo.InvariantCulture, @"[Scanning-{0}]", Environment.UserName.ToUpper())
                            : string.Format(CultureInfo.InvariantCulture, @"[BasicScanning-{0}]", Environment.UserName.ToUpper());

                // With no signature, the null-conditional passes null as the stored value.
                trusteeProvider.SetAttribute(prefix + "LastScanningCertificateThumbprint", ScanSession.CurrentSession.DocumentProperties.Signature?.CertificateKey);
                trusteeProvider.SetAttribute(prefix + "LastScanningComment", ScanSession.CurrentSession.DocumentProperties.Signature?.Comment);

                // With no image, the data is cleared and the MIME type is set to
                // application/unknown.
                if (ScanSession.CurrentSession.DocumentProperties.Signature?.Image != null)
                {
                    trusteeProvider.SetAttribute(prefix + "LastScanningImageData", Convert.ToBase64String(ScanSession.CurrentSession.DocumentProperties.Signature?.Image));
                    trusteeProvider.SetAttribute(prefix + "LastScanningImageMimeType", ScanSession.CurrentSession.DocumentProperties.Signature?.ImageMimeType);
                }
                else
                {
                    trusteeProvider.SetAttribute(prefix + "LastScanningImageData", string.Empty);
                    trusteeProvider.SetAttribute(prefix + "LastScanningImageMimeType", "application/unknown");
                }
            }
        }

        protected virtual void SaveDocumentLength(ITrusteeInfoProvider trusteeProvider)
        {
            // Takes the live document class's length first, so both the field and the saved value
            // reflect the current session.
            this.documentLength = ScanSession.CurrentDocumentClass.DocumentLength;
            trusteeProvider.SetAttribute(GetAttributeName("DocumentLength"), this.documentLength.ToString());
        }

        protected virtual void ReadDocumentLength(IDictionary<string, string> trusteeAttrValues)
        {
            string attr = GetAttributeName("DocumentLength");

            // A missing or non-numeric value gives zero.
            if (!trusteeAttrValues.ContainsKey(attr) ||
                !int.TryParse(trusteeAttrValues[attr], out this.documentLength))
            {
                this.documentLength = 0;
            }
        }

        protected virtual void ReadMaxDropDownLength(IDictionary<string, string> trusteeAttrValues)
        {
            var attr = string.Format(CultureInfo.InvariantCulture, @"[SETTINGS]{0}", "MaxDropDownLength");
            foreach (var keyValue in trusteeAttrValues)
            {
                // Unlike the other readers, the key is matched case-insensitively by scanning
                // every entry; the first match decides, and a bad number gives zero.
                if (string.Equals(keyValue.Key, attr, StringComparison.CurrentCultureIgnoreCase))
                {
                    if (!int.TryParse(trusteeAttrValues[keyValue.Key], out this.maxDropDownLength))
                    {
                        this.maxDropDownLength = 0;
                    }

                    return;
                }
            }

            this.maxDropDownLength = 0;
        }

        protected virtual void SaveDocumentCount(ITrusteeInfoProvider trusteeProvider)
        {
            // The counter is saved only when PersistCountToken is set; otherwise the stored
            // counter is left alone.
            if ((this.UISettings & ScanningUISettings.PersistCountToken) == ScanningUISettings.PersistCountToken)
            {
                this.documentCount = ScanSession.CurrentDocumentClass.Count;
                trusteeProvider.SetAttribute(string.Format(CultureInfo.InvariantCulture, @"[SETTINGS]{0}", "AutonameCounter"), this.documentCount);
            }
        }

        protected virtual void ReadDocumentCount(IDictionary<string, string> trusteeAttrValues)
        {
            string attr = string.Format(CultureInfo.InvariantCulture, @"[SETTINGS]{0}", "AutonameCounter");
            if (!trusteeAttrValues.ContainsKey(attr))
            {
                // With no saved counter, counting starts at "1".
                this.documentCount = 1.ToString();
            }
            else
            {
                this.documentCount = trusteeAttrValues[attr];
            }
        }

        protected virtual void ReadCompression(IDictionary<string, string> trusteeAttrValues)
        {
            string attr = string.Format(CultureInfo.InvariantCulture, @"[OPTIONS]{0}", "DefaultColorFormatSNBD");
            if (trusteeAttrValues.ContainsKey(attr))
            {
                string specifier = trusteeAttrValues[attr];
                // Only the value "13" turns compression on; any other value or a missing attribute
                // turns it off.
                this.useJPEGCompression = string.Compare(specifier, "13", true) == 0;
            }
            else
            {
                this.useJPEGCompression = false;
            }
        }

        private static void SaveEngine(ITrusteeInfoProvider trusteeProvider)
        {
            StringBuilder xml = new StringBuilder();
            using (StringWriter writer = new StringWriter(xml))
            {
                using (XmlTextWriter xmlWriter = new XmlTextWriter(writer))
                {
                    // The engine manager writes its own XML, which is stored under a
                    // machine-specific name so each machine keeps its own engine.
                    BPManager.Instance.CurrentSession.EngineManager.WriteXml(xmlWriter, BPManager.Instance);
                }
            }

            trusteeProvider.SetAttribute(GetAttributeName("ScanEngine", false, true), xml.ToString());
        }

        private static void SaveProcesses(ITrusteeInfoProvider trusteeProvider)
        {
            // save the processes
            string attr = GetAttributeName("Processes");
            StringBuilder xml = new StringBuilder();
            using (StringWriter writer = new StringWriter(xml))
            {
                using (XmlTextWriter xmlWriter = new XmlTextWriter(writer))
                {
                    // Process XML comes from the current document class.
                    ScanSession.CurrentDocumentClass.ImageProcesses.WriteXml(xmlWriter, BPManager.Instance);
                }
            }

            trusteeProvider.SetAttribute(attr, xml.ToString());
        }

        private void ReadProcess(IDictionary<string, string> trusteeAttrValues)
        {
            string attr = GetAttributeName("Processes");
            if (trusteeAttrValues.ContainsKey(attr))
            {
                // Stored unparsed; with no attribute, processXml keeps its earlier value.
                this.processXml = trusteeAttrValues[attr];
            }
        }

        private void ReadEngine(IDictionary<string, string> trusteeAttrValues)
        {
            string machineSpecificAttrName = GetAttributeName("ScanEngine", false, true);

            // The machine-specific engine is tried first, then the shared one; with neither,
            // engineXml is unchanged.
            if (trusteeAttrValues.ContainsKey(machineSpecificAttrName))
            {
                this.engineXml = trusteeAttrValues[machineSpecificAttrName];
            }
            else
            {
                string nonMachineSpecificAttrName = GetAttributeName("ScanEngine", false, false);
                if (trusteeAttrValues.ContainsKey(nonMachineSpecificAttrName))
                {
                    this.engineXml = trusteeAttrValues[nonMachineSpecificAttrName];
                }
            }
        }

        protected virtual void SaveToolbars(ITrusteeInfoProvider trusteeProvider)
        {
            StringBuilder xml = new StringBuilder();
            using (StringWriter writer = new StringWriter(xml))
            {
                using (XmlTextWriter xmlWriter = new XmlTextWriter(writer))
                {
                    // First attribute: one Toolbar element per registered toolbar, with Id,
                    // Visible and whatever the toolbar saves itself; ReadToolbars stores each
                    // element's outer XML by Id.
                    xmlWriter.WriteStartElement(@"Toolbars");
                    foreach (string key in BPManager.Instance.Toolbars.Keys)
                    {
                        xmlWriter.WriteStartElement(@"Toolbar");
                        xmlWriter.WriteAttributeString(@"Id", key);
                        xmlWriter.WriteAttributeString(@"Visible", BPManager.Instance.Toolbars[key].Visible.ToString());
                        BPManager.Instance.Toolbars[key].Save(xmlWriter);
                        xmlWriter.WriteEndElement();
                    }

                    xmlWriter.WriteEndElement();
                }
            }

            trusteeProvider.SetAttribute(GetAttributeName("Toolbars", true), xml.ToString());

            // Second attribute: positions from toolbarLocations, so UpdateToolbarLocations has to
            // run first for current positions; null entries are skipped.
            StringBuilder layout = new StringBuilder();
            using (StringWriter writer = new StringWriter(layout))
            {
                using (XmlTextWriter xmlWriter = new XmlTextWriter(writer))
                {
                    xmlWriter.WriteStartElement("Toolbars");
                    foreach (string key in this.toolbarLocations.Keys)
                    {
                        if (this.toolbarLocations[key] != null)
                        {
                            xmlWriter.WriteStartElement("Toolbar");
                            xmlWriter.WriteAttributeString("Id", key);
                            LfToolbarLocation.WritePosition(xmlWriter, this.toolbarLocations[key]);
                            xmlWriter.WriteEndElement();
                        }
                    }

                    xmlWriter.WriteEndElement();
                }
            }

            trusteeProvider.SetAttribute(GetAttributeName("ToolbarsLayout", true), layout.ToString());
        }

        protected virtual void ReadToolbars(IDictionary<string, string> trusteeAttrValues)
        {
            string setting = GetAttributeName("Toolbars", true);
            if (trusteeAttrValues.ContainsKey(setting))
            {
                using (StringReader reader = new StringReader(trusteeAttrValues[setting]))
                {
                    using (XmlTextReader xmlReader = new XmlTextReader(reader))
                    {
                        // A null resolver stops the reader from loading external resources, and
                        // ignoring whitespace lets the Name checks land directly on elements.
                        xmlReader.XmlResolver = null;
                        xmlReader.WhitespaceHandling = WhitespaceHandling.None;
                        // Skips the declaration and any other leading nodes up to the first
                        // element.
                        while (xmlReader.NodeType != XmlNodeType.Element)
                        {
                            xmlReader.Read();
                        }

                        // A root other than Toolbars is ignored.
                        if (xmlReader.Name == @"Toolbars")
                        {
                            xmlReader.Read();
                            // ReadOuterXml moves the reader to the next sibling, so the loop ends
                            // at the closing Toolbars tag. A repeated Id replaces the earlier
                            // entry.
                            while (xmlReader.Name == @"Toolbar")
                            {
                                string toolbarId = xmlReader.GetAttribute(@"Id");
                                string outerXml = xmlReader.ReadOuterXml();
                                this.toolbarSettings[toolbarId] = outerXml;
                            }
                        }
                    }
                }
            }

            string layoutSetting = GetAttributeName("ToolbarsLayout", true);
            if (trusteeAttrValues.ContainsKey(layoutSetting))
            {
                using (StringReader layoutReader = new StringReader(trusteeAttrValues[layoutSetting]))
                {
                    using (XmlTextReader layoutXmlReader = new XmlTextReader(layoutReader))
                    {
                        layoutXmlReader.XmlResolver = null;
                        layoutXmlReader.WhitespaceHandling = WhitespaceHandling.None;
                        // Moves to the Toolbars element wherever it sits; if none is found, the
                        // Name check below fails and nothing is read.
                        layoutXmlReader.ReadToFollowing("Toolbars");
                        if (layoutXmlReader.Name == @"Toolbars")
                        {
                            // LfToolbarLocation.ReadPosition has to move the reader past each
                            // Toolbar element, or this loop does not move forward. A repeated Id
                            // replaces the earlier entry.
                            layoutXmlReader.ReadStartElement("Toolbars");
                            while (layoutXmlReader.Name == @"Toolbar" && layoutXmlReader.NodeType == XmlNodeType.Element)
                            {
                                string toolbarId = layoutXmlReader.GetAttribute(@"Id");
                                this.toolbarLocations[toolbarId] = LfToolbarLocation.ReadPosition(layoutXmlReader);
                            }
                        }
                    }
                }
            }
        }

        protected virtual void ReadProtectedItems(ITrusteeInfoProvider trusteeInfo, IDictionary<string, string> trusteeAttrValues)
        {
            try
            {
                string attrName = GetAttributeName("ProtectedItems");
                if (trusteeAttrValues.ContainsKey(attrName))
                {
                    string permissionStr = trusteeAttrValues[attrName];
                    int protectedItemValue = 0;
                    // A non-numeric value leaves protectedItems unchanged; other errors are shown.
                    if (int.TryParse(permissionStr, out protectedItemValue))
                    {
                        this.protectedItems = (ProtectedItems)protectedItemValue;
                    }
                }
            }
            catch (Exception ex)
            {
                BaseProject.ShowErrorMessage(ex, true);
            }
        }

        /// <summary>
        /// Each IBPOptions member maps onto one flag of the UI flag set, except the zone option,
        /// which is fixed.
        /// </summary>
        bool IBPOptions.AutoTestProcess
        {
            get
            {
                return this.GetUISetting(ScanningUISettings.AutoTestProcesses);
            }
        }

        bool IBPOptions.AutoTestProcessZone
        {
            get
            {
                // Always false.
                return false;
            }
        }

        bool IBPOptions.ShowProcessWizardInitial
        {
            get
            {
                return this.GetUISetting(ScanningUISettings.ShowInitialWizard);
            }
        }

        bool IBPOptions.ShowProcessWizardAlways
        {
            get
            {
                return this.GetUISetting(ScanningUISettings.ShowWizardAlways);
            }
        }

        bool IBPOptions.ShowOutputPaneOnError
        {
            get
            {
                return this.GetUISetting(ScanningUISettings.AutoShowOutput);
            }
        }

        bool IBPOptionsEx.ShowOutputPaneOnWarning
        {
            get
            {
                return this.GetUISetting(ScanningUISettings.AutoShowOutputWarning);
            }
        }

        bool IBPOptions.ShowRevisionPaneOnNew
        {
            get
            {
                return this.GetUISetting(ScanningUISettings.AutoShowRevision);
            }
        }

        bool IBPOptions.SelectPropertiesOnSelect
        {
            get
            {
                return this.GetUISetting(ScanningUISettings.AutoSelectProperties);
            }
        }

        bool IBPOptionsEx.InitializeEngineToolbar
        {
            get
            {
                // Comes from the display settings provider rather than the flag set.
                return this.displaySettings.LoadEngineToolbar;
            }
        }

        T IBPOptionsEx.GetOption<T>(string name)
        {
            // Example: SelectDocumentName off and SelectDocumentTreeItem off give true; either one
            // on gives false.
            if (name == "SelectCurrentField" && typeof(T) == typeof(bool))
            {
                return (T)(object)(!this.GetUISetting(ScanningUISettings.SelectDocumentName) && !this.GetUISetting(ScanningUISettings.SelectDocumentTreeItem));
            }
            else if (name == "UseJPEGCompression" && typeof(T) == typeof(bool))
            {
                return (T)(object)this.UseJPEGCompression;
            }
            else if (name == "MaxDropDownLength")
            {
                // No type check here: T has to be int for the unboxing cast to succeed.
                return (T)(object)this.maxDropDownLength;
            }

            // Unknown names, and bool options asked for with another type, return default(T).
            return default(T);
        }

        public virtual List<string> DisabledCommandIds
        {
            // The live lists are returned, so changes made through them affect IsIdInList at once
            // but not which commands already have the handler.
            get { return this.disabledCommandIds; }
        }

        public virtual List<string> HiddenCommandIds
        {
            get { return this.hiddenCommandIds; }
        }

        protected virtual void SubscribeCommands()
        {
            // The dictionary removes duplicates, so a command in both lists gets one handler, not
            // two.
            Dictionary<string, object> modifiedIds = new Dictionary<string, object>();
            foreach (string id in this.disabledCommandIds)
            {
                modifiedIds[id] = null;
            }

            foreach (string id in this.hiddenCommandIds)
            {
                modifiedIds[id] = null;
            }

            foreach (string id in modifiedIds.Keys)
            {
                // Lookup is by the exact listed id; commands registered later are handled through
                // CommandAdded.
                Command command = BaseProject.CommandManager[id];
                if (command != null)
                {
                    command.EndUpdate += this.cmd_EndUpdate;
                }
            }

            BaseProject.CommandManager.CommandAdded += this.CommandManager_CommandAdded;
        }

        private void CommandManager_CommandAdded(object source, Command e)
        {
            // A new command gets the handler only if its id matches a listed prefix.
            if (this.IsIdInList(e.ID, this.hiddenCommandIds) || this.IsIdInList(e.ID, this.disabledCommandIds))
            {
                e.EndUpdate += this.cmd_EndUpdate;
            }
        }

        private void cmd_EndUpdate(object source, Command e)
        {
            // Runs at the end of each update of a hooked command and forces Enabled or Visible off
            // again.
            if (this.IsIdInList(e.ID, this.disabledCommandIds))
            {
                e.Enabled = false;
            }

            if (this.IsIdInList(e.ID, this.hiddenCommandIds))
            {
                e.Visible = false;
            }
        }

        protected virtual bool IsIdInList(string id, IList<string> list)
        {
            foreach (string x in list)
            {
                // Prefix match: an entry "File" also matches "FileOpen" and "FileSave".
                if (id.StartsWith(x))
                {
                    return true;
                }
            }

            return false;
        }

        protected virtual void UnsubscribeCommands()
        {
            // Removes handlers from the same commands SubscribeCommands hooked, found from the
            // lists as they are now, and detaches CommandAdded.
            Dictionary<string, object> modifiedIds = new Dictionary<string, object>();
            foreach (string id in this.disabledCommandIds)
            {
                modifiedIds[id] = null;
            }

            foreach (string id in this.hiddenCommandIds)
            {
                modifiedIds[id] = null;
            }

            foreach (string id in modifiedIds.Keys)
            {
                Command command = BaseProject.CommandManager[id];
                if (command != null)
                {
                    command.EndUpdate -= this.cmd_EndUpdate;
                }
            }

            BaseProject.CommandManager.CommandAdded -= this.CommandManager_CommandAdded;
        }
    }
}
