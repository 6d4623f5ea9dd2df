/*
 * Holds the process-wide minimum log level. It is Information by default, and Init replaces it
 * with the appSettings "LoggingLevel" value when that value parses, case-insensitively, as a
 * LogPolicy. ScanningLogger.Current reads the level once, when it first creates its instance.
 */
using System;

namespace Obnevio.BatchProcessor.Scanning.Logging
{
    public class LoggingLevelProperty
    {
        private const string LOGGING_LEVEL = "LoggingLevel";

        private static LogPolicy _LogLevel = LogPolicy.Information;

        internal static LogPolicy LoggingLevel
        {
            get { return _LogLevel; }
        }

        public static void Init()
        {
            _LogLevel = LogPolicy.Information;

            if (Enum.TryParse(System.Configuration.ConfigurationManager.AppSettings[LOGGING_LEVEL], true, out LogPolicy controlValue))
                _LogLevel = controlValue;
        }

    }
}
