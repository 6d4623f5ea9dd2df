/*
 * Front-end logger exposed through Current, a singleton created on first use from
 * LoggingLevelProperty.LoggingLevel. Each message is prefixed with the caller's member name and
 * formatted. It is then either added to a shared OperationLogger or, when none was supplied, sent
 * through a short-lived OperationLogger that is dispatched and disposed at once, giving one NLog
 * event per call. HandleError marks an exception with AlreadyLogged before logging it, so the same
 * exception object is logged once.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Obnevio.BatchProcessor.Scanning.Logging
{
    public class ScanningLogger : IScanningLogger
    {
        private readonly OperationLogger operationLogger;

        private readonly LogPolicy minLogPolicy;

        private static IScanningLogger _Logger;

        public static IScanningLogger Current
        {
            get
            {
                // Double-checked locking: the outer check skips the lock once the instance exists,
                // and the inner check stops two threads that both saw null from creating two
                // loggers. A level read by Init after first access does not change the existing
                // instance.
                if (_Logger == null)
                {
                    lock (locker)
                    {
                        if (_Logger == null)
                        {
                            _Logger = new ScanningLogger(LoggingLevelProperty.LoggingLevel);
                        }
                    }
                }
                return _Logger;
            }
        }

        static readonly object locker = new object();

        /// <summary>
        /// Private, so only Current creates instances here, and it passes no OperationLogger.
        /// </summary>
        private ScanningLogger(LogPolicy logLevel = LogPolicy.Information, OperationLogger _operationLogger = null)
        {
            operationLogger = _operationLogger;
            minLogPolicy = logLevel;
        }

        private void _LogMessageWithFileLogger(string message, string callingFunction, LogPolicy policy, object[] formatArgs)
        {
            // For example, message "Read {0}" with argument 3, called from member Load, becomes
            // "[Load]: Read 3".
            var newMessage = "[" + callingFunction + "]: " + FormatMessage(message, formatArgs);

            if (operationLogger != null)
            {
                operationLogger.Log(newMessage, policy);
            }
            else
            {
                // The short-lived logger has no name, so no result line is added. Dispatch sends
                // it only if the message level passes minLogPolicy, and Dispose then finds it
                // detached and only disposes the writer.
                using (var scanLog = new OperationLogger(null, null, minLogPolicy))
                {
                    scanLog.Log(newMessage, policy);
                    scanLog.Dispatch();
                }
            }
        }

        public void HandleError(Exception error, params object[] exceptionData)
        {
            var internalLogException = error;
            // Returns before adding any data if the exception already carries the marker, for
            // example when a rethrown exception is handled twice.
            if (error.HasBeenLogged())
            {
                return;
            }

            // Details passed as key/value pairs never overwrite keys already in Data; a single
            // detail is appended to any existing MoreDetails text.
            internalLogException.Data[LogKey.AlreadyLogged] = true;
            error.AddDataToError(exceptionData);

            // GeneralError is the most severe level, so it passes every defined minimum level.
            _HandleExceptionWithFileLogger(error, LogPolicy.GeneralError);
        }

        private void _HandleExceptionWithFileLogger(Exception error, LogPolicy policy)
        {
            if (operationLogger != null)
            {
                operationLogger.HandleEvent(error, policy);
            }
            else
            {
                using (var scanLog = new OperationLogger(null, null, minLogPolicy))
                {
                    scanLog.HandleEvent(error, policy);
                    scanLog.Dispatch();
                }

            }
        }

        private string FormatMessage(string message, params object[] formatArgs)
        {
            if (formatArgs != null && formatArgs.Count() > 0)
            {
                try
                {
                    message = String.Format(message, formatArgs);
                }
                catch { }
            }

            return message;
        }

        public void Error(string message, [CallerMemberName] string callingFunction = "", params object[] formatArgs)
        {
            _LogMessageWithFileLogger(message, callingFunction, LogPolicy.GeneralError, formatArgs);
        }

        public void Warning(string message, [CallerMemberName] string callingFunction = "", params object[] formatArgs)
        {
            _LogMessageWithFileLogger(message, callingFunction, LogPolicy.Warning, formatArgs);
        }

        public void Info(string message, [CallerMemberName] string callingFunction = "", params object[] formatArgs)
        {
            _LogMessageWithFileLogger(message, callingFunction, LogPolicy.Information, formatArgs);
        }

        public void Debug(string message, [CallerMemberName] string callingFunction = "", params object[] formatArgs)
        {
            _LogMessageWithFileLogger(message, callingFunction, LogPolicy.Debug, formatArgs);
        }

        public void Trace(string message, [CallerMemberName] string callingFunction = "", params object[] formatArgs)
        {
            _LogMessageWithFileLogger(message, callingFunction, LogPolicy.Trace, formatArgs);
        }

        /// <summary>
        /// Does nothing when no OperationLogger was supplied, as with Current, because each
        /// per-call logger has already been dispatched.
        /// </summary>
        public void Dispatch()
        {
            if (operationLogger != null)
            {
                operationLogger?.Dispatch();
                operationLogger?.Dispose();
            }
        }
    }
}
