/*
 * Logging surface for callers. HandleError records an exception together with extra details. The
 * five level methods log a message tagged with the calling member's name, which the compiler fills
 * in, plus optional format arguments. Dispatch sends on any buffered content.
 */
using System;
using System.Runtime.CompilerServices;

namespace Obnevio.BatchProcessor.Scanning.Logging
{
    public interface IScanningLogger
    {
        void HandleError(Exception error, params object[] exceptionData);

        void Error(string message, [CallerMemberName] string callingFunction = "", params object[] formatArgs);

        void Warning(string message, [CallerMemberName] string callingFunction = "", params object[] formatArgs);

        void Info(string message, [CallerMemberName] string callingFunction = "", params object[] formatArgs);

        void Debug(string message, [CallerMemberName] string callingFunction = "", params object[] formatArgs);

        void Trace(string message, [CallerMemberName] string callingFunction = "", params object[] formatArgs);

        void Dispatch();
    }
}
