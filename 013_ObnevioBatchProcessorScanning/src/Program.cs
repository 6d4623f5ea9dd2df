/*
 * Starts the desktop scanning program and makes sure only one instance does the work. A hidden
 * client window finds any instance already running by its caption; a second instance only wakes
 * that one, or closes it when the arguments ask for a shutdown. The first instance turns the
 * arguments into CommandLineArgs, either from a web scanning URL given after -w or from the plain
 * command line. It then builds a Standard or Basic application with a Login, Web or Client
 * connection and runs it. A static ShowError handler logs reported errors and sets the process
 * exit code.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Web;
using System.Threading;
using System.Globalization;

using Obnevio;
using Obnevio.BatchProcessor;
using Obnevio.BatchProcessor.Scanning.Properties;
using Obnevio.BatchProcessor.Scanning.Logging;
using RC = Obnevio.BatchProcessor.Scanning.Logging.ScanningLogger;
using LOGGER = Obnevio.BatchProcessor.Scanning.Logging.ScanningLogger;

using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.Collections;

using Obnevio.UI;

namespace Obnevio.BatchProcessor.Scanning
{
    /// <summary>
    /// Entry point for scanning. Accepts connecting parameters as URL or attributes.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // This must run first: when the raw command line contains "firefoxreg" in any case, it
            // registers the browser host and ends the process with code 0, so nothing below runs.
            FireFoxRegistractionCheck();
            // Left unassigned here; either ProcessCommandLine or the fallback in the catch sets it
            // before the ShowError closure below reads it.
            CommandLineArgs commandLine;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Called before the first logger use below.
            LoggingLevelProperty.Init();
            LOGGER.Current.Info(string.Format("Starting Desktop Scanning. Process id: {0}",Process.GetCurrentProcess()?.Id));
            // Captured by the ShowError closure and written to Environment.ExitCode at the end of
            // Main.
            int exitCode = 0;

            try
            {
                // The hidden window's caption is the key used to find another running instance, so
                // it must exist before the test below; the using block disposes it when the
                // application run returns.
                using (ZalriRaClientWindow form = new ZalriRaClientWindow())
                {
                    // Passing true makes the test send WM_ACTIVATE to an instance it finds, so
                    // this instance only parses arguments and never creates an application of its
                    // own.
                    if (form.TestForOtherWindow(true))
                    {
                        // A parse failure here is not caught locally and goes to the outer
                        // catches, where a quiet usage exception ends Main without logging.
                        CommandLineArgs cl = ProcessCommandLine();

                        if (cl.Shutdown)
                        {
                            // Sends WM_CLOSE to the other instance's hidden window, whose close
                            // handler closes that instance's main form.
                            form.CloseOtherWindow();
                        }
                    }
                    else
                    {
                        // The call to show needs to happen before the call CommandLine because if an exception is thrown
                        // the program will hang if it this has happened before the form.Show method
                        // see bug 10625 for more background issues
                        form.Show();
                        try
                        {
                            // HACK: To solve natural library loading chicken-and-egg problem
                            String CPF_Path = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFilesX86);
                            // Builds the three version folders as full paths under the 32-bit
                            // common program files folder.
                            String OldCPath = Path.Combine(CPF_Path, "Obnevio\\9.1");
                            String NewCPath = Path.Combine(CPF_Path, "Obnevio\\9.2");
                            string NewCPath2 = Path.Combine(CPF_Path, "Obnevio\\11");
                            String PATH = Environment.GetEnvironmentVariable("PATH");
                            // Appends the shared Obnevio folders under Common Program Files (x86)
                            // to this process's PATH so native libraries loaded later can be
                            // found. Existing entries are still searched first.
                            Environment.SetEnvironmentVariable("PATH", PATH + ";" + OldCPath + ";" + NewCPath + ";" + NewCPath2);

                            // Throws for invalid web URLs and for missing or unparsable URL
                            // parameters; those cases fall to the catch below.
                            commandLine = ProcessCommandLine();
                        }
                        catch (Exception ex)
                        {
                            // The user sees the full raw command line. Cancel ends Main with exit
                            // code 0. OK goes on with the same defaults that plain command-line
                            // parsing starts from: Client connection, Standard mode and
                            // insert-after page -1.
                            LOGGER.Current.HandleError(ex);
                            if (RtlMessageBox.Show(null, String.Format(Resources.InvalidCommandLine, String.Join(" ", Environment.GetCommandLineArgs())), null, MessageBoxButtons.OKCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
                                return;
                            commandLine = new CommandLineArgs();
                            commandLine.ConnectionMode = ConnectionMode.Client;
                            commandLine.ApplicationType = ScanningApplicationType.Standard;
                            commandLine.InsertAfterPageNumber = -1;
                        }

                        ScanningApplication app = null;

                        // Subscribed before CreateApplication and Run so that it is in place for
                        // errors reported while they execute. The handler runs each time the
                        // static event is raised.
                        Obnevio.Project.BaseProject.ShowError += delegate (object source, Obnevio.ErrorEventArgs errorArgs)
                        {
                            LOGGER.Current.HandleError(errorArgs.Exception);
                            // Exit codes are only recorded for Login connections. An LFSO error
                            // gives its own code and a COM error carrying an LFSO code gives that
                            // code. Other COM errors leave the code as it was, and anything else,
                            // a null exception included, gives -1.
                            if (commandLine.ConnectionMode == ConnectionMode.Login)
                            {
                                if (errorArgs.Exception is LFSOException)
                                {
                                    exitCode = ((LFSOException)errorArgs.Exception).ErrorCode;
                                }
                                else if (errorArgs.Exception is System.Runtime.InteropServices.COMException)
                                {
                                    // Only COM errors that IsLFSOException recognizes are
                                    // converted so their code can be read; the rest leave exitCode
                                    // untouched.
                                    if (LFSOException.IsLFSOException(errorArgs.Exception as COMException))
                                    {
                                        LFSOException loe = new LFSOException(errorArgs.Exception as COMException);
                                        exitCode = loe.ErrorCode;
                                    }
                                }
                                else
                                    exitCode = -1;
                            }


                            // FIX for bug 6256
                            if (commandLine.ApplicationType == ScanningApplicationType.Basic &&
                                errorArgs.ReportedInUI == false)
                            {
                                // Basic mode has no other place that shows errors the UI did not
                                // report itself, so a modal details dialog is built for them here.
                                // A message alone is wrapped in a new Exception.
                                Exception ex;

                                // Show error if not already UI
                                if (errorArgs.Exception != null)
                                    ex = errorArgs.Exception;
                                else
                                    ex = new Exception(errorArgs.Message);

                                // RightToLeftLayout only mirrors the dialog when RightToLeft is
                                // set to Yes below.
                                var dlgError = new ErrorDetailsDialog(ex) { RightToLeftLayout = true };

                                // An explicit rtl value from the URL wins; otherwise the direction
                                // follows the current UI culture, e.g. a right-to-left culture
                                // gives Yes.
                                if (commandLine.RTL.HasValue)
                                    dlgError.RightToLeft = commandLine.RTL.Value ? RightToLeft.Yes : RightToLeft.No;
                                else
                                    dlgError.RightToLeft = Thread.CurrentThread.CurrentUICulture.TextInfo.IsRightToLeft ? RightToLeft.Yes : RightToLeft.No;

                                // close the dialog along with application exit
                                Application.ApplicationExit += (e, f) => dlgError.Close();

                                // Topmost with a taskbar button keeps the dialog reachable even
                                // when no main window is open.
                                dlgError.TopMost = true;
                                dlgError.ShowInTaskbar = true;
                                dlgError.ShowIcon = false;

                                // Modal: whatever raised ShowError waits here until the user
                                // closes the dialog or the application exits.
                                dlgError.ShowDialog();
                            }
                        };
                        // Null when Intuition mode is declined, the application type or connection
                        // mode is unknown, or no connection factory was obtained; in those cases
                        // Main just falls through to set the exit code.
                        app = CreateApplication(commandLine);

                        if (app != null)
                            app.Run();
                    }
                }
            }
            catch (WebScanningUsageException ex)
            {
                // Only the parameterless constructor makes the exception quiet, as thrown for a
                // URL without usable query parameters; that ends Main without a log entry.
                if (ex.IsQuiet)
                    return;
                LOGGER.Current.HandleError(ex);
            }
            catch (Exception e)
            {
                // Any other failure, including URL parse errors rethrown by ProcessCommandLine, is
                // logged and Main still sets the exit code.
                LOGGER.Current.HandleError(e);
            }

            // Only the ShowError handler changes exitCode, and only in Login mode; every other path
            // leaves 0. The early returns above skip this line and also end with 0.
            Environment.ExitCode = exitCode;
        }

        /// <summary>
        /// Sets the culture of scanning application
        /// </summary>
        /// <param name="cultureName"></param>
        static void SetCulture(string cultureName)
        {
            try
            {
                // A null or empty name leaves the current UI culture in place. An unknown name
                // makes the CultureInfo constructor throw, which is logged and ignored.
                if (!String.IsNullOrEmpty(cultureName))
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(cultureName);
            }
            catch (Exception e)
            {
                LOGGER.Current.HandleError(e);
            }
        }

        /// <summary>
        /// Picks the application by type, then the connection by mode, and wires the factory and
        /// settings into the application. It returns null when either step fails, so the caller
        /// never runs a half-set-up application.
        /// </summary>
        private static ScanningApplication CreateApplication(CommandLineArgs commandLine)
        {
            IConnectionFactory factory = null;
            ScanningApplication app = null;

            // Runs before the application is created, so the culture from the arguments is already
            // set while it is created.
            SetCulture(commandLine.CultureInfo);

            switch (commandLine.ApplicationType)
            {
                case (ScanningApplicationType.Standard):
                    app = Obnevio.BatchProcessor.Scanning.StandardMode.StandardApplication.Create();
                    break;
                case (ScanningApplicationType.Basic):
                    app = Obnevio.BatchProcessor.Scanning.Basic.BasicApplication.Create();
                    break;
                // Declining leaves app null, so no connection is attempted and nothing runs.
                case ScanningApplicationType.Intuition:
                    // Intuition mode falls back to Standard only if the user agrees; Cancel leaves
                    // app null.
                    if (MessageBox.Show("Intuition mode is not ready yet. Would you like to use Standard Mode?",
                                    "", MessageBoxButtons.OKCancel) == DialogResult.OK)
                    {
                        app = Obnevio.BatchProcessor.Scanning.StandardMode.StandardApplication.Create();
                    }
                    break;
                default:
                    // Unknown application types only show the usage text; app stays null.
                    MessageBox.Show("Usage: ZalriRa.exe -c|-b|-i [-d] [-w|-l]");
                    break;
            }

            if (app != null)
            {
                switch (commandLine.ConnectionMode)
                {
                    case (ConnectionMode.Login):
                        // Individual server, repository, user and password fields are used only
                        // when no serialized connection was passed; otherwise the serialized form
                        // alone builds the connection.
                        if (String.IsNullOrEmpty(commandLine.SerializedConnection))
                            factory = ConnectionManager.CreateConnection(
                                new ScanningConnectionFactory(),
                                commandLine.Server,
                                commandLine.Repository,
                                commandLine.User,
                                commandLine.Password,
                                commandLine.UseSSL,
                                commandLine.UseCloud,
                                commandLine.CustomerId,
                                commandLine.UseLfds,
                                true);
                        else
                            factory = ConnectionManager.CreateConnection(
                                new ScanningConnectionFactory(),
                                commandLine.SerializedConnection);
                        break;
                    case ConnectionMode.Web:
                        // A returned exception means a reported failure; a silent failure returns
                        // null. In both cases factory stays null, so the method returns null
                        // below.
                        Exception ex = LoadWebScanningModule(commandLine, out factory);
                        if (ex != null)
                        {
                            Obnevio.Project.BaseProject.ShowErrorMessage(ex);

                            // write error in EventLog
                            try
                            {
                                // Any failure while writing the event log entry is swallowed, so
                                // logging problems never stop the method.
                                EventLog.WriteEntry("Web Scanning", ex.ToString(), EventLogEntryType.Error);
                            }
                            catch { }
                        }
                        break;
                    case (ConnectionMode.Client):
                        // Registers against the serialized connection from the command line.
                        factory = ConnectionManager.RegisterClientConnection(new ScanningConnectionFactory(), commandLine.SerializedConnection);
                        break;
                    default:
                        // An unknown connection mode leaves factory null, so the null check below
                        // returns null.
                        MessageBox.Show("Usage: ZalriRa.exe -c|-b|-i [-d] [-w|-l]");
                        break;
                }

                if (factory == null) // could not connect, don't fire up scanning
                    return null;

                // The factory is stored in a static member of ScanningApplication, so it is shared
                // by every scanning application in the process.
                ScanningApplication.ConnectionFactory = factory;
                app.Settings = new ScanSettings(commandLine);
            }
            return app;
        }

        /// <summary>
        /// Loads the web connection assembly by name at run time and calls its static
        /// RegisterWebConnection method through reflection with the parsed URL values. It returns
        /// null on success and on silent failures; otherwise it shows an error box and returns the
        /// exception. factory is null unless the call succeeds.
        /// </summary>
        private static Exception LoadWebScanningModule(CommandLineArgs cl, out IConnectionFactory factory)
        {
            factory = null;
            try
            {
                // Just in case the installation was not complete, check if web scanning dll exists.
                Assembly WebScanningAssembly = Assembly.Load("Obnevio.Connection.Web");
                // Assembly.Load throws when the assembly cannot be found, so a missing install
                // normally reaches the catch blocks.
                if (WebScanningAssembly == null)
                {
                    return new Exception(Resources.WebScanningNotInstalled);
                }

                // true, true: throw when the type is missing, and match its name without regard to
                // case.
                Type WebManagerType = WebScanningAssembly.GetType("Obnevio.Connection.Web.WebManager", true, true);
                PropertyBag parameters = new PropertyBag();
                parameters["Repository"] = cl.Repository;
                parameters["Url"] = cl.Url;
                parameters["EntryId"] = cl.EntryId;
                parameters["ScanningIntoDocument"] = cl.ScanIntoDocument;
                parameters["SessionId"] = cl.Key;
                parameters["StandardMode"] = cl.ApplicationType == ScanningApplicationType.Standard;

                // Exceptions thrown inside the invoked method come back wrapped in
                // TargetInvocationException, which is why the first catch unwraps InnerException.
                factory = (IConnectionFactory)WebManagerType.InvokeMember("RegisterWebConnection",
                    BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Static, null, null,
                    new object[] { new ScanningConnectionFactory(), parameters });

            }
            catch (TargetInvocationException ex)
            {
                // A silent inner exception ends the start without any message; the caller sees a
                // null factory and simply does not run.
                if (IsSilentException(ex.InnerException))
                    return null;
                BPManager.ShowErrorBox(String.Format(Resources.ErrorStartingWebScanning, ex.InnerException.Message));
                return ex;
            }
            catch (Exception xx)
            {
                if (IsSilentException(xx))
                    return null;
                BPManager.ShowErrorBox(String.Format(Resources.ErrorStartingWebScanning, xx.Message));
                return xx;
            }
            return null;
        }

        /// <summary>
        /// True only when the exception carries a "silent" Data entry. The entry must hold a bool,
        /// or the cast throws.
        /// </summary>
        private static bool IsSilentException(Exception ex)
        {
            return ex != null &&
                ex.Data.Contains("silent") &&
                ((bool)ex.Data["silent"]);
        }

        /// <summary>
        /// Builds the arguments from a web scanning URL if one was passed with -w, otherwise from the
        /// regular command line.
        /// </summary>
        /// <returns></returns>
        public static CommandLineArgs ProcessCommandLine()
        {
            string[] args = null;

            // Index 0 holds the program path, so both loops below also see it.
            args = Environment.GetCommandLineArgs();

            // Check to see if ZalriRa was invoked from IE.
            bool webScan = false;
            string url = string.Empty;

            // Only the first -w or -W that has a following argument counts, and that argument is
            // taken as the URL; a trailing -w with nothing after it is ignored.
            for (int i = 0; i < args.Length; i++)
            {
                string arg = args[i];

                if (arg.StartsWith("-"))
                {
                    arg = arg.Remove(0, 1);
                    if (arg.Equals("w", StringComparison.InvariantCultureIgnoreCase)
                        && i + 1 < args.Length)
                    {
                        webScan = true;
                        url = args[i + 1];
                        break;
                    }
                }
            }

            if (webScan)
            {
                string sUri = url;

                if (!sUri.Contains("://"))
                {
                    int pos = sUri.IndexOf(":/");
                    if (pos != -1)
                    {
                        sUri = sUri.Remove(pos, 2);
                        sUri = sUri.Insert(pos, "://");
                    }
                }

                int prevLength = 0;
                int firstPos = sUri.IndexOf("//");
                int secondPos = sUri.LastIndexOf("//");

                while (firstPos != secondPos && firstPos != -1 && secondPos != -1)
                {
                    sUri = sUri.Remove(secondPos, 1);
                    secondPos = sUri.LastIndexOf("//");
                    if (prevLength++ > 10) break;
                }

                Uri uri = null;

                // Parsing errors in ProcessUrl are logged and thrown again, so Main's catches
                // decide between quiet exit and logged error.
                if (Uri.TryCreate(sUri, UriKind.RelativeOrAbsolute, out uri))
                {
                    try
                    {
                        return ProcessUrl(uri);
                    }
                    catch (Exception ex)
                    {
                        LOGGER.Current.HandleError(ex);
                        throw ex;
                    }
                }
                else
                {
                    try
                    {
                        // A string TryCreate rejected is tried once more so the failure can be
                        // shown to the user with the invalid URI text. The error is then thrown to
                        // Main.
                        uri = new Uri(sUri);
                    }
                    catch (Exception ex)
                    {
                        Exception error = new Exception(string.Format(Resources.InvalidWebScanningURI, sUri), ex);
                        Obnevio.Project.BaseProject.ShowErrorMessage(error, true);
                        throw error;
                    }
                }
            }

            // Plain command-line parsing starts from these defaults, and ParseCommand may
            // overwrite each of them.
            CommandLineArgs element = new CommandLineArgs();

            // Create from regular command line
            element.ConnectionMode = ConnectionMode.Client;
            element.ApplicationType = ScanningApplicationType.Standard;
            element.InsertAfterPageNumber = -1;

            // Each argument, the program path included, goes to ParseCommand once. A leading dash
            // is stripped and reported through isCommand, e.g. "-b" arrives as ("b", true).
            for (int i = 0; i < args.Length; i++)
            {
                string arg = args[i];
                bool isCommand = arg.StartsWith("-");
                if (isCommand)
                    arg = arg.Remove(0, 1);
                element.ParseCommand(arg, isCommand);
            }

            return element;
        }

        /// <summary>
        /// Builds web-mode arguments from the URL query. The repository parameter is required, and
        /// the numeric parameters must parse as integers, or this method throws.
        /// </summary>
        private static CommandLineArgs ProcessUrl(Uri uri)
        {

            CommandLineArgs element = new CommandLineArgs();
            element.ConnectionMode = ConnectionMode.Web;

            if (String.IsNullOrEmpty(uri.Query))
            {
                throw new WebScanningUsageException();
            }

            Dictionary<string, string> UriParameters = new Dictionary<string, string>();
            // Substring(1) drops the leading "?" before splitting into lowercased keys and decoded
            // values.
            ParseQuery(UriParameters, uri.Query.Substring(1), true, Encoding.UTF8);

            // A query with no name=value pair at all counts as a usage error, just like an empty
            // query.
            if (UriParameters.Count == 0)
            {
                throw new WebScanningUsageException();
            }

            var uriBuilder = new UriBuilder(uri);
            uriBuilder.Query = string.Empty;
            uriBuilder.Path = uri.AbsolutePath;

            element.Url = uriBuilder.ToString();
            // The "r" key is required: the indexer throws KeyNotFoundException when it is missing.
            element.Repository = UriParameters["r"];

            element.Url = string.Format("{0}?repo={1}", element.Url, element.Repository);
            string value = string.Empty;

            // dbg=mbox shows a blocking "Debug" box.
            if (UriParameters.TryGetValue("dbg", out value) && value == "mbox")
                MessageBox.Show("Debug");

            // Include user name if provided and not token.
            UriParameters.TryGetValue("u", out element.User);

            // Scan Document or Name Folder, Cabinet, or Volume.
            value = string.Empty;
            // When both are present, "c" selects Standard mode and "b" is ignored. Each value must
            // be an integer or int.Parse throws.
            if (UriParameters.TryGetValue("c", out value))
            {
                element.ApplicationType = ScanningApplicationType.Standard;
                element.EntryId = int.Parse(value);
            }
            else if (UriParameters.TryGetValue("b", out value))
            {
                element.ApplicationType = ScanningApplicationType.Basic;
                element.EntryId = int.Parse(value);
            }

            // Scan to first page of document or insert at end of document.
            element.ScanIntoDocument = (UriParameters.TryGetValue("d", out value) && value == "1");

            // Seesion Key/Token
            UriParameters.TryGetValue("k", out element.Key);

            // Clone document
            value = string.Empty;
            if (UriParameters.TryGetValue("cl", out value))
            {
                // Cloning sets both the source entry and the metadata flag.
                element.CloneEntryId = int.Parse(value);
                element.CloneMetadata = true;
            }

            if (UriParameters.TryGetValue("lfds", out value))
            {
                // Only the presence of "lfds" matters; its value is ignored.
                element.UseLfds = true;
            }

            if (UriParameters.TryGetValue("cloud", out value))
            {
                // The "cloud" value doubles as the customer id used for the connection.
                element.UseCloud = true;
                element.CustomerId = value;
            }

            // Insert After Page
            value = string.Empty;
            if (UriParameters.TryGetValue("p", out value))
            {
                // A missing "p" leaves the insert position as the CommandLineArgs object holds it
                // by default.
                element.InsertAfterPageNumber = int.Parse(value);
            }

            value = string.Empty;
            if (UriParameters.TryGetValue("ci", out value))
            {
                // Values are already decoded by ParseQuery; this decodes the value once more.
                element.CultureInfo = HttpUtility.UrlDecode(value);
            }

            value = string.Empty;

            if (UriParameters.TryGetValue("rtl", out value))
            {
                // parse query to get the rtl value.
                bool isRtl = int.Parse(value) == 1 ? true : false;
                element.RTL = isRtl;
            }

            // Parse custom query strings and produce a parse result enum that represents the errors found
            if (UriParameters.TryGetValue("custom", out value))
            {
                // Mark that user is sending a customization string
                element.HasCustomizationString = true;

                // Parse the string, extract out the values and info
                CommandLineArgs.ParseCustomizationString(value, out element.CustomizationParseResult);
            }

            element.ConnectionMode = ConnectionMode.Web;
            // Only an explicit ci value switches the UI culture here. An invalid name is logged,
            // and the current culture stays as it was.
            if (!String.IsNullOrEmpty(element.CultureInfo) || String.Compare(Thread.CurrentThread.CurrentUICulture.Name, "en-us", true) != 0)
            {
                string cultureName = Thread.CurrentThread.CurrentUICulture.Name.ToLower();
                if (!String.IsNullOrEmpty(element.CultureInfo))
                {
                    cultureName = element.CultureInfo.ToLower();
                    try
                    {
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo(cultureName);
                    }
                    catch (Exception ex)
                    {
                        LOGGER.Current.HandleError(ex);
                    }
                }
            }

            return element;
        }

        /// <summary>
        /// From System.Web.HttpValueCollection
        /// </summary>
        private static void ParseQuery(Dictionary<string, string> items, string s, bool urlencoded, Encoding encoding)
        {
            // A null string is treated as empty and adds nothing.
            int length = (s != null) ? s.Length : 0;
            for (int i = 0; i < length; i++)
            {
                int startIndex = i;
                int equalsIndex = -1;
                while (i < length)
                {
                    char ch = s[i];
                    if (ch == '=')
                    {
                        if (equalsIndex < 0)
                        {
                            equalsIndex = i;
                        }
                    }
                    else if (ch == '&')
                    {
                        break;
                    }
                    i++;
                }

                string key = null;
                string value = null;
                if (equalsIndex >= 0)
                {
                    key = s.Substring(startIndex, equalsIndex - startIndex);
                    // For "r=Main&…" the scan stops at i=6 on "&" with equalsIndex 1, so the key
                    // is Substring(0,1)="r" and the value Substring(2, 6-1-1)="Main". The for
                    // loop's i++ then steps past the "&".
                    value = s.Substring(equalsIndex + 1, (i - equalsIndex) - 1);
                }
                else
                {
                    // A segment without an equals sign has no name and is skipped.
                    continue;
                }

                if (urlencoded)
                {
                    // Key and value are decoded with the given encoding before the key is
                    // lowercased.
                    items.Add(HttpUtility.UrlDecode(key, encoding).ToLower(), HttpUtility.UrlDecode(value, encoding));
                }
                else
                {
                    items.Add(key.ToLower(), value);
                }
            }

        }

        /// <summary>
        /// Registers the browser native-messaging manifest when asked to on the command line. It
        /// writes the manifest path as the default value of the key in the 64-bit view of HKLM.
        /// </summary>
        private static void FireFoxRegistractionCheck()
        {

            // The match is on the lowercased full command line, so "firefoxreg" anywhere, in any
            // case and with or without a dash, triggers it.
            if (!Environment.CommandLine.ToLower().Contains("firefoxreg")) return;
            // On a 32-bit OS nothing is written, but the process still exits below.
            if (Environment.Is64BitOperatingSystem)
            {

                try
                {
                    string regKey = "SOFTWARE\\Mozilla\\NativeMessagingHosts\\com.obnevio.plugin.nativeclient";
                    Microsoft.Win32.RegistryKey HKLM =
                    Microsoft.Win32.RegistryKey.OpenBaseKey(
                    Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64);
                    if (HKLM != null)
                    {
                        Microsoft.Win32.RegistryKey key = HKLM.OpenSubKey(regKey);
                        if (key == null)
                        {
                            // A missing key is created so the default value can be set on it.
                            key = HKLM.CreateSubKey(regKey);
                        }
                        if (key != null)
                        {
                            string CPF_Path = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFilesX86);
                            string manifestPath = Path.Combine(CPF_Path, "Obnevio\\System\\manifest_firefox.json");
                            // An empty value name sets the key's default value.
                            key.SetValue(string.Empty, manifestPath, Microsoft.Win32.RegistryValueKind.String);
                            key.Close();
                        }
                        HKLM.Close();
                    }
                }
                catch { }
            }
            // Always ends the process with code 0, whether or not the registry write succeeded,
            // since errors above are swallowed.
            Environment.Exit(0);
        }
    }

    /// <summary>
    /// A usage error whose "quiet" flag lives in the exception's Data, so Main can tell a silent
    /// exit apart from one that should be logged.
    /// </summary>
    class WebScanningUsageException : Exception
    {

        public WebScanningUsageException()
        {
            // Only this constructor marks the exception quiet; both message constructors set the
            // flag to false.
            this.Data["quiet"] = true;
        }

        public WebScanningUsageException(string message)
            : base(message)
        {
            this.Data["quiet"] = false;
        }

        public WebScanningUsageException(string message, Exception innerException)
            : base(message, innerException)
        {
            this.Data["quiet"] = false;
        }

        public bool IsQuiet
        {
            get
            {
                // Missing the key counts as not quiet; a value that is not a bool would make the
                // cast throw.
                return this.Data.Contains("quiet") && (bool)this.Data["quiet"];
            }
        }

    }
}
