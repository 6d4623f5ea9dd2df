using System;
using System.Reflection;
using Obnevio;
using Obnevio.BatchProcessor;
using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.BatchProcessor.Scanning;
using Obnevio.BatchProcessor.Scanning.StandardMode;
using Obnevio.Project;
using Tests.Repository;
using Xunit;

namespace Tests.Scanning
{
    /// <summary>The program's start path: its command line parsed, then CreateApplication.</summary>
    public class StartTests
    {
        /// <summary>Parses the arguments as Program.ProcessCommandLine does with a plain command line.</summary>
        private static CommandLineArgs Parse(params string[] args)
        {
            CommandLineArgs element = new CommandLineArgs();
            element.ConnectionMode = ConnectionMode.Client;
            element.ApplicationType = ScanningApplicationType.Standard;
            element.InsertAfterPageNumber = -1;
            foreach (string arg in args)
                element.ParseCommand(arg.StartsWith("-") ? arg.Substring(1) : arg, arg.StartsWith("-"));
            return element;
        }

        /// <summary>Calls the exe's Program.CreateApplication (a private method of an internal class).</summary>
        private static ScanningApplication CreateApplication(CommandLineArgs commandLine)
        {
            Type program = Assembly.Load("ZalriRa").GetType("Obnevio.BatchProcessor.Scanning.Program", true);
            MethodInfo create = program.GetMethod("CreateApplication", BindingFlags.NonPublic | BindingFlags.Static);
            return (ScanningApplication)create.Invoke(null, new object[] { commandLine });
        }

        [Fact]
        public void Login_ConnectsAndCreatesTheStandardApplication()
        {
            TestRepository.Connect();
            CommandLineArgs commandLine = Parse("ZalriRa.exe", "-login", "-s", "docs", "-r", "Records", "-u", "scanner", "-pw", "secret", "-c");
            Assert.Equal(ConnectionMode.Login, commandLine.ConnectionMode);

            ScanningApplication app = CreateApplication(commandLine);

            Assert.IsType<StandardApplication>(app);
            Assert.Same(app, BPManager.Application);
            Assert.IsType<ScanningConnectionFactory>(ScanningApplication.ConnectionFactory);
            Assert.Equal("Records", app.Settings.CommandLine.Repository);
            // Document classes copy the program's connection.
            ConnectionInfo info = new ConnectionInfo();
            ConnectionManager.Clone(Guid.Empty, info);
            Assert.Equal("Records", info.Repository);
            Assert.False(string.IsNullOrEmpty(info.SerializedConnection));
        }

        [Fact]
        public void Login_WithAWrongPassword_ReportsTheRepositoryErrorAndCreatesNothing()
        {
            TestRepository.Connect();
            Exception reported = null;
            EventHandler<ErrorEventArgs> handler = (sender, e) => reported = e.Exception;
            BaseProject.ShowError += handler;
            try
            {
                ScanningApplication app = CreateApplication(Parse("ZalriRa.exe", "-login", "-s", "docs", "-r", "Records", "-u", "scanner", "-pw", "wrong", "-c"));
                Assert.Null(app);
            }
            finally
            {
                BaseProject.ShowError -= handler;
            }
            Assert.NotNull(reported);
            Assert.True(LFSOException.IsLFSOException(reported as System.Runtime.InteropServices.COMException));
        }
    }
}
