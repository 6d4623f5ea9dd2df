/*
 * Sends a finished OperationLogger to NLog as one event. The event's message is the buffered text,
 * and its properties carry the operation's id, name, result, duration, counts and error. The
 * policy is mapped to an NLog level, and the event is written only if the "ScanningLogs" logger
 * has that level enabled. The event goes to the given logger when it is an NLog Logger and to
 * "ScanningLogs" otherwise. WriteToNLog and IsLoggerEnabled are virtual, so a subclass can replace
 * the calls into NLog.
 */
using System;
using NLog;

namespace Obnevio.BatchProcessor.Scanning.Logging
{
    internal class NLogTraceWriter
    {
        internal const string DefaultOperationLogger = "ScanningLogs";
        /// <summary>
        /// Static, so it is resolved once when the type is first used; its enabled levels gate
        /// every write, even when a different logger receives the event.
        /// </summary>
        static Logger opLoggerFull = NLog.LogManager.GetLogger(DefaultOperationLogger);

        protected virtual void WriteToNLog(Logger logger, LogEventInfo eventInfo)
        {
            logger.Log(eventInfo);
        }

        protected virtual bool IsLoggerEnabled(Logger logger, LogLevel level)
        {
            return logger.IsEnabled(level);
        }

        protected LogLevel GetNLogLevel(LogPolicy eventLevel)
        {
            // Any value without a case falls through to Trace, the most verbose NLog level.
            switch (eventLevel)
            {
                case LogPolicy.Debug:
                    return LogLevel.Debug;
                case LogPolicy.Information:
                    return LogLevel.Info;
                case LogPolicy.Trace:
                default:
                    return LogLevel.Trace;
                case LogPolicy.Warning:
                    return LogLevel.Warn;
                case LogPolicy.GeneralError:
                    return LogLevel.Error;
            }
        }

        public void WriteOperationTrace(ILogger logger, LogPolicy logPolicy, OperationLogger operationTrace)
        {
            LogLevel logLevel = GetNLogLevel(logPolicy);
            if (IsLoggerEnabled(opLoggerFull, logLevel))
            {
                LogEventInfo generalLogEventInfo = GenerateOperationLogEventInfo(operationTrace, logLevel);
                // When the logger is null, as with the per-call loggers made by ScanningLogger,
                // the event is named and routed as "ScanningLogs".
                generalLogEventInfo.LoggerName = logger?.Name ?? opLoggerFull.Name;
                WriteToNLog(logger as NLog.Logger ?? opLoggerFull, generalLogEventInfo);
            }
        }

        private LogEventInfo GenerateOperationLogEventInfo(OperationLogger operationTrace, LogLevel level)
        {
            // OpError holds the innermost exception's message through GetBaseException, while
            // Exception holds the outer exception. Message is the full buffered text, read back
            // through GenerateLogContent.
            return new LogEventInfo
            {
                Level = level,
                Properties =
                    {
                        {
                            "OpId",
                            operationTrace.OperationId
                        },
                        {
                            "OpName",
                            operationTrace.Name
                        },
                        {
                            "OpResult",
                            operationTrace.Success
                        },
                        {
                            "OpDuration",
                            operationTrace.GetDurationMessage()
                        },
                        {
                            "OpWarnings",
                            operationTrace.TracedWarningCount
                        },
                        {
                            "OpErrors",
                            operationTrace.TracedErrorCount
                        },
                        {
                            "OpError",
                            operationTrace.OperationError?.GetBaseException().Message
                        }
                    },
                        Exception = operationTrace.OperationError,
                Message = (operationTrace.GenerateLogContent())
            };
        }

        private LogEventInfo GenerateGeneralLogEventInfo(BaseFileLogger operationTrace, NLog.LogLevel level)
        {
            return new LogEventInfo
            {
                Level = level,
                Message = (operationTrace.GenerateLogContent())
            };
        }

    }
}
