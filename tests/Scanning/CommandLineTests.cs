/*
 * Tests the program's command line. Argument lists go through StartTests.Parse, and web links go
 * through the non-public Program.ProcessUrl, reached by reflection. The customization-string
 * parser is tested directly. Main's exit codes are checked by starting the program under mono
 * against a repository made by TestRepository.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Obnevio.BatchProcessor.Scanning;
using Tests.Repository;
using Xunit;

namespace Tests.Scanning
{
    /// <summary>The program's command-line forms (J1, J2): ParseCommand, ProcessUrl, customization strings, Main's exits.</summary>
    public class CommandLineTests
    {
        private static CommandLineArgs Parse(params string[] args)
        {
            return StartTests.Parse(args);
        }

        /// <summary>Program.ProcessUrl (the -w link), run on a thread of its own since it sets the UI culture.</summary>
        private static CommandLineArgs ProcessUrl(string url)
        {
            // Reflection is needed because Program and ProcessUrl are not public; passing true
            // makes GetType throw if the type is missing.
            MethodInfo method = typeof(ZalriRaClientWindow).Assembly.GetType("Obnevio.BatchProcessor.Scanning.Program", true)
                .GetMethod("ProcessUrl", BindingFlags.NonPublic | BindingFlags.Static);
            CommandLineArgs result = default(CommandLineArgs);
            Exception error = null;
            var thread = new Thread(() =>
            {
                try
                {
                    // Invoke wraps anything ProcessUrl throws in a TargetInvocationException;
                    // unwrapping it lets the tests check the real type.
                    result = (CommandLineArgs)method.Invoke(null, new object[] { new Uri(url) });
                }
                catch (TargetInvocationException ex)
                {
                    error = ex.InnerException;
                }
            });
            thread.Start();
            thread.Join();
            // Rethrown on the test thread so Assert.Throws sees it; the inner exception's stack
            // trace is replaced here.
            if (error != null)
                throw error;
            return result;
        }

        [Fact]
        public void ValueOptions_TakeTheNextArgument()
        {
            // The quotes around "fr-FR" are stripped, and -ssl, -dg, -shutdown and -close are
            // flags that take no value.
            CommandLineArgs args = Parse("-s", "docs", "-r", "Records", "-u", "scanner", "-pw", "secret", "-k", "key1", "-ch", "http://localhost/help/",
                "-ci", "\"fr-FR\"", "-cloud", "customer", "-ssl", "-dg", "-shutdown", "-close");
            Assert.Equal(new[] { "docs", "Records", "scanner", "secret", "key1", "http://localhost/help/", "fr-FR", "customer" },
                new[] { args.Server, args.Repository, args.User, args.Password.ToUnsecureString(), args.Key, args.CustomHelpUrl, args.CultureInfo, args.CustomerId });
            Assert.True(args.UseCloud && args.UseSSL && args.DialogMode && args.Shutdown && args.CloseOnStore);
            // -cloud and -lfds log in; the last connection option wins.
            Assert.Equal(ConnectionMode.Login, args.ConnectionMode);
            // The order of the options decides the mode: -lfds then -w gives Web, while -w then
            // -lfds gives Login with UseLfds set.
            Assert.Equal(ConnectionMode.Web, Parse("-lfds", "-w").ConnectionMode);
            Assert.True(Parse("-w", "-lfds").UseLfds);
            Assert.Equal(ConnectionMode.Login, Parse("-w", "-lfds").ConnectionMode);
        }

        [Fact]
        public void ModeOptions_ReadAnEntryIdNext_AndDKeepsReadingIt()
        {
            CommandLineArgs args = Parse("-b", "7");
            Assert.Equal(ScanningApplicationType.Basic, args.ApplicationType);
            Assert.Equal(7, args.EntryId);
            args = Parse("-c", "-d", "42");
            Assert.Equal(ScanningApplicationType.Standard, args.ApplicationType);
            Assert.True(args.ScanIntoDocument);
            Assert.Equal(42, args.EntryId);
            // The usage text's -i selects the mode CreateApplication offers to replace.
            Assert.Equal(ScanningApplicationType.Intuition, Parse("-i").ApplicationType);
            // A -p with no value after it throws an ArgumentException.
            Assert.Throws<ArgumentException>(() => Parse("-c", "-p"));
        }

        [Fact]
        public void CloneAndPage_ReadIntegers()
        {
            CommandLineArgs args = Parse("-cl", "9", "-p", "3");
            Assert.True(args.CloneMetadata);
            Assert.Equal(9, args.CloneEntryId);
            Assert.Equal(3, args.InsertAfterPageNumber);
            // A value after -cl that is not a number throws a FormatException.
            Assert.Throws<FormatException>(() => Parse("-cl", "nine"));
        }

        [Fact]
        public void OnlyADashedArgument_InItsOwnCase_IsAnOption()
        {
            // Uppercase -B, slashed /b and bare b are all ignored, so the defaults stay: Standard,
            // with EntryId 0.
            CommandLineArgs args = Parse("-B", "/b", "b");
            Assert.Equal(ScanningApplicationType.Standard, args.ApplicationType);
            Assert.Equal(0, args.EntryId);
        }

        [Fact]
        public void ConnString_NamingAFile_ReadsAndDeletesIt()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "serialized connection");
            // A value that names a file is replaced by the file's text and the file is deleted;
            // any other value is kept as given.
            Assert.Equal("serialized connection", Parse("-connstring", file).SerializedConnection);
            Assert.False(File.Exists(file));
            Assert.Equal("server|repository", Parse("-connstring", "server|repository").SerializedConnection);
        }

        [Fact]
        public void Customization_FillsPartsFieldsTagsAndAttributes_UntilAnInvalidEscape()
        {
            // Keys are name, path, [field], {tag}, <attribute> and (user attribute); values are
            // single-quoted, and \' escapes a quote.
            CommandLineArgs args = Parse("-custom", @"name:'Q1 \'draft\'' path:'Scans' [Amount]:'12' {Confidential}:'secret' <Color>:'red' (Dept):'AP'");
            InitializationParserResult result = args.CustomizationParseResult;
            Assert.True(args.HasCustomizationString);
            Assert.Equal("Q1 'draft'", result.DocumentName);
            // The folder path is given a leading backslash.
            Assert.Equal(@"\Scans", result.FolderPath);
            // Fields and tags are looked up by a different case than written, so their lookups
            // ignore case.
            Assert.Equal("12", result.Fields["AMOUNT"]);
            Assert.Equal("secret", result.Tags["confidential"]);
            Assert.Equal("red", result.Attributes["Color"]);
            Assert.Equal("AP", result.UserAttributes["Dept"]);

            // \x is an invalid escape and stops parsing: the path before it is kept, while the
            // name and the field after it are dropped.
            CommandLineArgs.ParseCustomizationString(@"path:'Scans' name:'a\x' [Amount]:'12'", out result);
            Assert.True(result.HasFolderPath);
            Assert.False(result.HasDocumentName || result.HasFields);
            // \| keeps a bar inside a value, and the empty segment after the trailing bar is
            // dropped.
            Assert.Equal(new object[] { "a", "b|c" }, InitializationParser.ParseFieldValues(@"a|b\|c|"));
        }

        [Fact]
        public void WebLink_GivesTheQuerysArguments()
        {
            // ci is encoded twice: %252D decodes to %2D and then to '-', which gives fr-FR.
            CommandLineArgs args = ProcessUrl("http://localhost:8080/lf/scan?r=Records&u=scanner&c=5&b=7&d=1&k=key1&cl=9&lfds=0&cloud=customer&p=2&ci=fr%252DFR&rtl=1");
            Assert.Equal(ConnectionMode.Web, args.ConnectionMode);
            // The Url keeps the scheme, host and path, with the repository as its only query
            // value.
            Assert.Equal("http://localhost:8080/lf/scan?repo=Records", args.Url);
            Assert.Equal(new[] { "Records", "scanner", "key1", "customer", "fr-FR" }, new[] { args.Repository, args.User, args.Key, args.CustomerId, args.CultureInfo });
            // c wins over b; only d=1 scans into the document; lfds counts by its presence.
            Assert.Equal(ScanningApplicationType.Standard, args.ApplicationType);
            Assert.Equal(5, args.EntryId);
            Assert.True(args.ScanIntoDocument && args.CloneMetadata && args.UseLfds && args.UseCloud && args.RTL.Value);
            Assert.Equal(9, args.CloneEntryId);
            Assert.Equal(2, args.InsertAfterPageNumber);
            Assert.False(ProcessUrl("http://localhost:8080/lf/scan?r=Records&d=0&rtl=0").ScanIntoDocument);
            // A segment without a name (no '=') is passed over.
            args = ProcessUrl("http://localhost:8080/lf/scan?r=Records&x&u=scanner");
            Assert.Equal(new[] { "Records", "scanner" }, new[] { args.Repository, args.User });

            // A link with no query throws an exception whose IsQuiet is true; that property is
            // read by reflection.
            Exception quiet = Assert.ThrowsAny<Exception>(() => ProcessUrl("http://localhost:8080/lf/scan"));
            Assert.True((bool)quiet.GetType().GetProperty("IsQuiet").GetValue(quiet, null));
            // A query without r throws KeyNotFoundException.
            Assert.Throws<KeyNotFoundException>(() => ProcessUrl("http://localhost:8080/lf/scan?c=5"));
        }

        [Fact]
        public void Culture_IsTheUICultureOfTheApplicationCreated()
        {
            // Connect writes the repository and sets LFSO_SERVERS, so the login in
            // CreateApplication finds "docs".
            TestRepository.Connect();
            string culture = null;
            // Run on a thread of its own so the UI culture it sets stays off the test runner's
            // thread.
            var thread = new Thread(() =>
            {
                StartTests.CreateApplication(Parse("-login", "-s", "docs", "-r", "Records", "-u", "scanner", "-pw", "secret", "-ci", "fr-FR", "-c"));
                culture = Thread.CurrentThread.CurrentUICulture.Name;
            });
            thread.Start();
            thread.Join();
            Assert.Equal("fr-FR", culture);
        }

        /// <summary>Runs the program (Main) with the arguments; its exit code.</summary>
        private static int RunProgram(params string[] args)
        {
            TestRepository.Connect();
            string exe = typeof(ZalriRaClientWindow).Assembly.Location;
            // Main runs in a separate mono process so that its exit code can be read.
            var info = new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", args)) { UseShellExecute = false, WorkingDirectory = Path.GetDirectoryName(exe) };
            using (Process process = Process.Start(info))
            {
                Assert.True(process.WaitForExit(60000), "the program did not end");
                return process.ExitCode;
            }
        }

        [Fact]
        public void FailedLogin_EndsWithTheRepositorysErrorCode_UnlessFirefoxRegistrationEndsItFirst()
        {
            // 9003 (wrong user or password) as a process exit status (its low byte).
            Assert.Equal(9003 & 0xFF, RunProgram("-login", "-s", "docs", "-r", "Records", "-u", "scanner", "-pw", "wrong", "-c"));
            // Adding FireFoxReg makes the same failed login exit with 0.
            Assert.Equal(0, RunProgram("-login", "-s", "docs", "-r", "Records", "-u", "scanner", "-pw", "wrong", "-c", "FireFoxReg"));
        }
    }
}
