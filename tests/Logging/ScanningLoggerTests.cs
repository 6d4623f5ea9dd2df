/*
 * Checks that an error given to the scanning logger reaches its log file.
 */
using System;
using System.IO;
using Obnevio.BatchProcessor.Scanning.Logging;
using Xunit;

namespace Tests.Logging
{
    public class ScanningLoggerTests
    {
        [Fact]
        public void HandleError_WritesTheErrorToTheLogFile()
        {
            LoggingLevelProperty.Init();
            // The GUID makes the message unique, so lines from earlier runs cannot pass the check.
            var error = new InvalidOperationException("scanner jammed " + Guid.NewGuid());

            ScanningLogger.Current.HandleError(error, "page", 3);
            // Flushed so the entry is written before the file is read.
            NLog.LogManager.Flush();

            string log = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs", "ScanningLogs.log"));
            Assert.Contains(error.Message, log);
        }
    }
}
