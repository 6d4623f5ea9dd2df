/*
 * Formats coded error messages and builds log text from an exception and its Data entries.
 */
using System;

namespace Obnevio.BatchProcessor.Scanning.Logging
{
    public interface ILogMessageFormattingService
    {
        string FormatErrorMessage(string errorMessage, int errorCode, string errorName, params object[] formatArgs);
        string CreateLogMessage(Exception error);
    }
}
