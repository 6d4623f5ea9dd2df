using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using System.Globalization;

using Obnevio.RepositoryAccess;
using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.Project;
using Obnevio.BatchProcessor.UI;
using BP = Obnevio.BatchProcessor;
using System.Xml.Schema;
using Obnevio.BatchProcessor;
using System.Linq;

namespace Obnevio.BatchProcessor.Scanning
{
    /// <summary>
    /// A mutable struct: ParseCommand changes this instance, so it must be called on a variable,
    /// not on a copy returned by a property.
    /// </summary>
    public struct CommandLineArgs
    {
        /// <summary>
        /// Repository URL.
        /// </summary>
        public string Url;
        /// <summary>
        /// Repository name.
        /// </summary>
        public string Repository;
        /// <summary>
        /// Repository server
        /// </summary>
        public string Server;
        /// <summary>
        /// Repository user.
        /// </summary>
        public string User;
        /// <summary>
        /// Repository password.
        /// </summary>
        public SecureString Password;
        /// <summary>
        /// Indicates whether the application should connect to R10 Cloud.
        /// </summary>
        public bool UseCloud;
        /// <summary>
        /// Represents the customer ID string
        /// </summary>
        public string CustomerId;
        /// <summary>
        /// Indicates whether the application should connect to LFDS.
        /// </summary>
        public bool UseLfds;
        /// <summary>
        /// Indicates the connection mode.
        /// </summary>
        public ConnectionMode ConnectionMode;
        /// <summary>
        /// The ScanningApplicationType to show, client standard or client basic.
        /// </summary>
        public ScanningApplicationType ApplicationType;
        /// <summary>
        /// The entry ID of the folder to scan into by default.
        /// </summary>
        public int EntryId;
        /// <summary>
        /// Whether we should scan into an existing document by default.
        /// </summary>
        public bool ScanIntoDocument;
        /// <summary>
        /// Whether the application should close after storing a page.
        /// </summary>
        public bool CloseOnStore;
        /// <summary>
        /// Whether this client clones the metadata of an existing entry.
        /// </summary>
        public bool CloneMetadata;
        /// <summary>
        /// The entry ID of the entry to clone metadata from.
        /// </summary>
        public int CloneEntryId;
        /// <summary>
        /// The connection string specified by Launch Mode A.
        /// </summary>
        public string SerializedConnection;
        /// <summary>
        /// The disaster recovery key used to interact with the StandardOptionsDocument.
        /// </summary>
        public string Key;
        /// <summary>
        /// Whether the Scanning Dialog should operate in dialog mode (a special mode triggered by the dg=true launch parameter.
        /// Only possible when the Scanning Dialog is launched as a standalone application.
        /// </summary>
        public bool DialogMode;
        /// <summary>
        /// Whether this client will shut down the repository when the client closes.
        /// </summary>
        public bool Shutdown;
        /// <summary>
        /// Whether this client will connect to the server
        /// via HTTP ("False") or HTTPS ("True").
        /// </summary>
        public bool UseSSL;
        /// <summary>
        /// The page number to insert after in scanning into document
        /// </summary>
        public int InsertAfterPageNumber;
        /// <summary>
        /// Custom URL to link to in help dialogs.
        /// </summary>
        public string CustomHelpUrl;
        /// <summary>
        /// Gets the culture info (default and custom strings) for this client
        /// </summary>
        private string cultureInfo;
        /// <summary>
        /// Whether the scanning client has a customization string
        /// </summary>
        public bool HasCustomizationString;
        /// <summary>
        /// Gets the full customization string for this client
        /// </summary>
        public string FullCustomizationString;
        /// <summary>
        /// Gets the actual (not just key) result of parsing the customization string stored in the FullCustomizationString field above.
        /// </summary>
        public InitializationParserResult CustomizationParseResult;
        /// <summary>
        /// Gets whether culture info was specified via a bool instead of culture info string
        /// </summary>
        public bool? RTL;
        /// <summary>
        /// Determines whether the next command-line argument should be parsed as the entry id.
        /// </summary>
        private bool readEntryNext;
        /// <summary>
        /// Determines whether the next command-line argument should be parsed as a folder id.
        /// </summary>
        private bool readCloneNext;
        /// <summary>
        /// Determines whether the next command-line argument should be parsed as a page number.
        /// </summary>
        private bool readPageNext;
        /// <summary>
        /// Determines whether the next command-line argument should be parsed as a URL.
        /// </summary>
        private bool readUrlNext;
        /// <summary>
        /// Determines whether the next command-line argument should be parsed as a server.
        /// </summary>
        private bool readServerNext;
        /// <summary>
        /// Determines whether the next command-line argument should be parsed as a repository.
        /// </summary>
        private bool readRepositoryNext;
        /// <summary>
        /// Determines whether the next command-line argument should be parsed as a user.
        /// </summary>
        private bool readUserNext;
        /// <summary>
        /// Determines whether the next command-line argument should be parsed as a password.
        /// </summary>
        private bool readPasswordNext;
        /// <summary>
        /// Determines whether the next command-line argument should be parsed as a key.
        /// </summary>
        private bool readKeyNext;
        /// <summary>
        /// Determines whether the next command-line argument should be parsed as a culture info string (ie. en-US or CustomStrings::myCustomMessage)
        /// </summary>
        private bool readCultureNext;
        /// <summary>
        /// Determines whether the next command-line argument should be parsed as a customization string.
        /// </summary>
        private bool readCustomizationNext;
        /// <summary>
        /// Determines whether the next command-line argument should be parsed as a custom help URL.
        /// </summary>
        private bool readCustomHelpUrlNext;
        /// <summary>
        /// Determines whether the next command-line argument should be parsed as a customer ID string.
        /// </summary>
        private bool readCustomerIdNext;
        /// <summary>
        /// Determines whether the next command-line argument should be parsed as a connection string.
        /// </summary>
        private bool readConnString;

        /// <summary>
        /// Gets/sets the culture info (default and custom strings) for this client
        /// </summary>
        public string CultureInfo
        {
            get
            {
                return this.cultureInfo;
            }
            set
            {
                this.cultureInfo = value;
            }
        }

        /// <summary>
        /// Parses a command-line argument.
        /// </summary>
        /// <param name="arg">the command-line argument.</param>
        /// <param name="flag">
        /// Indicates whether the command-line argument was preceded by a "/" or "-".
        /// </param>
        public void ParseCommand(string arg, bool flag)
        {
            // After /c or /b, the next token must be an integer unless it is "d". So "/c /d 42"
            // keeps Standard, sets ScanIntoDocument and EntryId 42, while "/c /p" throws.
            if (this.readEntryNext && arg != "d")
            {
                int parseResult = 0;
                if (int.TryParse(arg, out parseResult))
                {
                    this.EntryId = parseResult;
                }
                else
                {
                    throw ER.NewArgumentException(ErrorMessages.INVALID_ARG, "EntryId");
                }
            }
            else if (this.readCloneNext)
            {
                // int.Parse throws on non-numeric or out-of-range text, so a bad /cl or /p value
                // aborts parsing.
                this.CloneEntryId = int.Parse(arg);
            }
            else if(this.readPageNext)
            {
                this.InsertAfterPageNumber = int.Parse(arg);
            }
            else if (this.readUrlNext)
            {
                this.Url = arg;
            }
            else if (this.readRepositoryNext)
            {
                this.Repository = arg;
            }
            else if (this.readServerNext)
            {
                this.Server = arg;
            }
            else if (this.readPasswordNext)
            {
                // The value is wrapped in a SecureString immediately when it is read.
                this.Password = new SecureString(arg);
            }
            else if (this.readUserNext)
            {
                this.User = arg;
            }
            else if (this.readKeyNext)
            {
                this.Key = arg;
            }
            else if (this.readCustomHelpUrlNext)
            {
                this.CustomHelpUrl = arg;
            }
            else if (this.readCustomerIdNext)
            {
                CustomerId = arg;
            }
            else if (this.readConnString)
            {
                SerializedConnection = GetSerializedConnectionString(arg);
            }
            else if (this.readCultureNext)
            {
                this.CultureInfo = arg;
                // Quote characters are removed anywhere in the value, not just at the ends.
                if (this.CultureInfo != null)
                    this.CultureInfo = this.CultureInfo.Replace("\"", null);
            }
            else if (this.readCustomizationNext)
            {
                this.FullCustomizationString = arg;
                this.HasCustomizationString = true;
                // Parsed at once; a later /custom replaces both the string and the result.
                Obnevio.BatchProcessor.Scanning.CommandLineArgs.ParseCustomizationString(this.FullCustomizationString, out this.CustomizationParseResult);
            }

            // Set all variables for the next read command to false
            this.readEntryNext = false;
            this.readCloneNext = false;
            this.readPageNext = false;
            this.readUrlNext = false;
            this.readServerNext = false;
            this.readRepositoryNext = false;
            this.readUserNext = false;
            this.readPasswordNext = false;
            this.readKeyNext = false;
            this.readCultureNext = false;
            this.readCustomizationNext = false;
            this.readCustomHelpUrlNext = false;
            this.readCustomerIdNext = false;
            this.readConnString = false;

            if (flag)
            {
                // Matching is case-sensitive and unknown flags are ignored. Options that set
                // ConnectionMode (w, login, cloud, lfds) follow last-one-wins.
                switch (arg)
                {
                    case "c":
                        /* Usage: /c */
                        this.ApplicationType = ScanningApplicationType.Standard;
                        this.readEntryNext = true;
                        break;
                    case "d":
                        /* Usage: /d */
                        this.ScanIntoDocument = true;
                        this.readEntryNext = true;
                        break;
                    case "p":
                        /* Usage: /p */
                        this.readPageNext = true;
                        break;
                    case "b":
                        /* Usage: /b */
                        this.ApplicationType = ScanningApplicationType.Basic;
                        this.readEntryNext = true;
                        break;
                    case "i":
                        /* Usage: /i */
                        this.ApplicationType = ScanningApplicationType.Intuition;
                        this.readEntryNext = true;
                        break;
                    case "w":
                        /* Usage: /w */
                        this.ConnectionMode = ConnectionMode.Web;
                        break;
                    case "login":
                        /* Usage: /login */
                        this.ConnectionMode = ConnectionMode.Login;
                        break;
                    case "cl":
                        /* Usage: /cl */
                        this.CloneMetadata = true;
                        this.readCloneNext = true;
                        break;
                    case "dg":
                        /* Usage: /dg */
                        this.DialogMode = true;
                        break;
                    case "url":
                        /* Usage: /url="{repository url}" */
                        this.readUrlNext = true;
                        break;
                    case "s":
                        /* Usage: /s="{repository server}" */
                        this.readServerNext = true;
                        break;
                    case "r":
                        /* Usage: /r="{repository name}" */
                        this.readRepositoryNext = true;
                        break;
                    case "u":
                        /* Usage: /u="{repository user}" */
                        this.readUserNext = true;
                        break;
                    case "pw":
                        /* Usage: /pw="{repository password}" */
                        this.readPasswordNext = true;
                        break;
                    case "cloud":
                        /* Usage: cloud="{customer ID string from Obnevio Content Cloud}" */
                        this.UseCloud = true;
                        this.readCustomerIdNext = true;
                        this.ConnectionMode = ConnectionMode.Login;
                        break;
                    case "lfds":
                        /* Usage: /lfds */
                        this.UseLfds = true;
                        this.ConnectionMode = ConnectionMode.Login;
                        break;
                    case "k":
                        /* Usage: /k="{key}" */
                        this.readKeyNext = true;
                        break;
                    case "shutdown":
                        /* Usage: /shutdown */
                        this.Shutdown = true;
                        break;
                    case "ssl":
                        /* Usage: /ssl */
                        this.UseSSL = true;
                        break;
                    case "connstring":
                        /* Usage: /connstring="{CBA CONN String}|{file path}" */
                        this.readConnString = true;
                        break;
                    case "ci":
                        /* Usage /ci="{culture name | CustomStrings::custom string}"" */
                        this.readCultureNext = true;
                        break;
                    case "rtl":
                        /* Usage: /rtl */
                        this.RTL = true;
                        break;
                    case "ch":
                        /* Usage: /ch */
                        this.readCustomHelpUrlNext = true;
                        break;
                    case "close":
                        /* Usage: /close */
                        this.CloseOnStore = true;
                        break;
                    default:
                        /* Usage: /custom="{[Part];[Field=Value];[Tag=Value];[Attribute=Value]}" */
                        if (arg == "custom")
                            this.readCustomizationNext = true;
                        break;
                }
            }            
        }

        /// <summary>
        /// Gets the expected connection string value given the read argument.
        /// </summary>
        /// <param name="arg">the command-line argument.</param>
        /// <returns>the serialized connection string.</returns>
        private string GetSerializedConnectionString(string arg)
        {
            try
            {
                // A path to an existing file is read and then deleted. If the delete fails the
                // content is still returned; if reading fails the argument itself is used as the
                // connection string.
                if (File.Exists(arg))
                {
                    string connString = File.ReadAllText(arg);
                    try
                    {
                        File.Delete(arg);
                    }
                    catch{}

                    return connString;
                }
            }
            catch{}

            return arg;
        }

        /// <summary>
        /// Parses the given customization string into a strongly typed result.
        /// </summary>
        /// <param name="customizationString">The customization string.</param>
        /// <param name="result">The result.</param>
        public static void ParseCustomizationString(string customizationString, out InitializationParserResult result)
        {
            // Null or empty input yields an empty result, not null, so callers can use the Has*
            // properties without a null check.
            if (string.IsNullOrEmpty(customizationString))
            {
                result = new InitializationParserResult();
                return;
            }

            InitializationParser initializationParser = new InitializationParser(customizationString);
            result = initializationParser.Parse();
        }
    }

    /// <summary>
    /// Serves as its own key comparer, so every section matches keys case-insensitively: "Name",
    /// "NAME" and "name" are one key.
    /// </summary>
    public class InitializationParserResult : IEqualityComparer<string>
    {
        #region Fields
        public Dictionary<string, string> Parts;
        public Dictionary<string, string> Fields;
        public Dictionary<string, string> Tags;
        public Dictionary<string, string> UserAttributes;
        public Dictionary<string, string> Attributes;

        #endregion
        #region Constructor


        /// <summary>
        /// Every dictionary shares this comparer; a dictionary added without it would be
        /// case-sensitive.
        /// </summary>
        public InitializationParserResult()
        {
            Parts = new Dictionary<string, string>(this);
            Tags = new Dictionary<string, string>(this);
            UserAttributes = new Dictionary<string, string>(this);
            Attributes = new Dictionary<string, string>(this);
            Fields = new Dictionary<string, string>(this);
        }

        #endregion
        #region Properties

        public bool HasParts
        {
            get { return Parts.Count > 0; }
        }

        public bool HasFields
        {
            get { return Fields.Count > 0;  }
        }

        public bool HasTags
        {
            get { return Tags.Count > 0; }
        }

        /// <summary>
        /// True if either attribute dictionary has an entry.
        /// </summary>
        public bool HasAttributes
        {
            get { return UserAttributes.Count > 0 || Attributes.Count > 0; }
        }

        /// <summary>
        /// Unlike the other getters, a missing "file" yields an empty string, not null.
        /// </summary>
        public string FileName
        {
            get
            {
                if (!Parts.ContainsKey("file"))
                {
                    return string.Empty;
                }
                return Parts["file"];
            }
        }

        public string DocumentName
        {
            get
            {
                if (!this.HasDocumentName)
                {
                    return null;
                }
                return Parts["name"];
            }
        }

        public bool HasDocumentName
        {
            get
            {
                return Parts.ContainsKey("name");
            }
        }

        public bool HasFolderPath
        {
            get
            {
                return Parts.ContainsKey("path");
            }
        }

        public string FolderPath
        {
            get
            {
                if (HasFolderPath)
                {
                    string path = Parts["path"];
                    // Ensures a leading backslash: "Docs\A" becomes "\Docs\A", "\Docs" is
                    // unchanged and an empty value becomes "\".
                    if (!path.StartsWith(@"\"))
                        return @"\" + path;
                    return path;
                }
                return null;
            }
        }

        public bool HasVolume
        {
            // Either a volume id or a volume name counts.
            get { return HasVolumeId || HasVolumeName; }
        }

        public bool HasVolumeName
        {
            get { return Parts.ContainsKey("volume"); }
        }

        public bool HasVolumeId
        {
            get { return Parts.ContainsKey("volId"); }
        }

        public string VolumeName
        {
            get
            {
                if (!HasVolumeName)
                {
                    return null;
                }
                return Parts["volume"];
            }
        }

        public string VolumeId
        {
            get
            {
                if (!HasVolumeId)
                {
                    return null;
                }
                return Parts["volId"];
            }
        }

        public bool HasTemplate
        {
            get {
                return Parts.ContainsKey("template");
            }
        }

        public string Template
        {
            get
            {
                if (!HasTemplate)
                {
                    return null;
                }
                return Parts["template"];
            }
        }
        #endregion

        #region IEqualityComparer<string> Members

        public bool Equals(string x, string y)
        {
            return String.Equals(x, y, StringComparison.InvariantCultureIgnoreCase);
        }

        public int GetHashCode(string obj)
        {
            // Null hashes to 0 so that this comparer accepts any string.
            if (obj == null)
            {
                return 0;
            }
            // Upper-casing with the invariant culture keeps strings that compare equal here on the
            // same hash.
            return obj.ToUpperInvariant().GetHashCode();
        }
        #endregion
    }
}
