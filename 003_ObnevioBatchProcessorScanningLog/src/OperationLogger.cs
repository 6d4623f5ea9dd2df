/*
 * Collects the log of one operation in a size-capped InternalStringWriter and, at Dispatch, sends
 * it as one NLog event through NLogTraceWriter. Messages and exceptions are buffered only when
 * their level is no more verbose than minimumPolicy, and each call also moves EventLevel toward
 * the most severe level seen. Dispatch stops the stopwatch, works out the final level from errors,
 * warnings, Success and EventLevel, appends truncation totals and a result line, then flushes and
 * passes itself to NLogTraceWriter, which reads the text and properties back.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;

namespace Obnevio.BatchProcessor.Scanning.Logging
{
    public class OperationLogger : BaseFileLogger
    {
        private readonly NLog.ILogger nlogger;
        private readonly Stopwatch stopwatch;
        /// <summary>
        /// Characters refused by DoIfNotLineLimited, summed per level name and reported at
        /// Dispatch.
        /// </summary>
        internal Dictionary<string, int> linesSkippedByType = new Dictionary<string, int>();
        private ILogMessageFormattingService logMessageFormattingService =
            new LogMessageFormattingService();

        private const string _failedToGenerateLogContentMessage = "OperationLogger is already disposed";

        public override string FailedToGenerateLogContentMessage
        {
            get { return _failedToGenerateLogContentMessage; }
        }

        public OperationLogger(NLog.ILogger nlogger, string name, LogPolicy minimumPolicy) : base(minimumPolicy)
        {
            this.nlogger = nlogger;
            this.innerLogger = new InternalStringWriter();
            this.stopwatch = Stopwatch.StartNew();
            // Only a named operation gets a result line at Dispatch; a null name is shown as
            // "Trace".
            IsInContext = !string.IsNullOrEmpty(name);
            Name = name ?? "Trace";
            OperationId = Guid.NewGuid().ToString();
            // Every buffer starts with a "---" marker, so the buffer is never empty.
            Write("---");
        }

        public int TracedWarningCount { get; set; }
        public int TracedErrorCount { get; set; }
        //used to promote the logging level that will be output to nlog
        public LogPolicy? EventLevel { get; set; }

        public string Name { get; set; }
        public string OperationId { get; set; }
        public bool? Success { get; set; }
        public Exception OperationError { get; set; }
        public string OperationMessage { get; set; }

        public bool IsInContext { get; private set; }
        public bool IsFlushed { get { return flushed; } }
        public bool IsDetached { get { return detached; } }


        public string GetDurationMessage()
        {
            return ConvertTimeSpanToShortString(stopwatch.Elapsed);
        }

        /// <summary>
        /// Shows at most precision (2) units, from days down to seconds; once one unit has been
        /// printed, a zero unit still uses up a slot. 1h 0m 5s gives "1h", because hours take slot
        /// 1 and zero minutes take slot 2. 2m 3s gives "2m3s", 5.12s gives "5s120ms", and 0.25s
        /// gives "250ms".
        /// </summary>
        private string ConvertTimeSpanToShortString(TimeSpan span, int precision = 2, bool alwaysIncludeMilliseconds = false)
        {
            StringBuilder st = new StringBuilder();

            int days = decimal.ToInt32(Math.Floor((decimal)span.TotalDays));

            int precisionSegments = 0;

            // Day
            if (days >= 1)
            {
                st.AppendFormat("{0}{1}", days, "d");
                precisionSegments++;
            }

            // Hours
            if (span.Hours > 0 && precisionSegments < precision)
            {
                st.AppendFormat("{0}{1}", span.Hours, "h");
                precisionSegments++;
            }
            else if (precisionSegments > 0)
            {
                precisionSegments++;
            }

            // Minutes
            if (span.Minutes > 0 && precisionSegments < precision)
            {
                st.AppendFormat("{0}{1}", span.Minutes, "m");
                precisionSegments++;
            }
            else if (precisionSegments > 0)
            {
                precisionSegments++;
            }

            // Seconds
            if (span.Seconds > 0 && precisionSegments < precision)
            {
                st.AppendFormat("{0}{1}", span.Seconds, "s");
                precisionSegments++;
            }
            else if (precisionSegments > 0)
            {
                precisionSegments++;
            }

            if (st.Length == 0 || alwaysIncludeMilliseconds || precisionSegments < precision)
            {
                // Milliseconds
                if (span.Milliseconds > 0)
                {
                    st.AppendFormat("{0}{1}", span.Milliseconds, "ms");
                }
                else
                {
                    st.AppendFormat("{0}{1}", 0, "ms");
                }
            }

            return st.ToString().Trim();
        }

        /// <summary>
        /// A non-null error is written straight away at GeneralError and counted, which makes the
        /// level chosen at Dispatch more severe.
        /// </summary>
        public void SetResult(bool success, Exception error, string resultMessage = null)
        {
            Success = success;
            if (resultMessage != null) OperationMessage = resultMessage;
            if (error != null)
            {
                OperationError = error;
                WriteError(error, LogPolicy.GeneralError);
            }
        }

        /// <summary>
        /// OperationMessage comes first. OperationError's message follows it when an error exists;
        /// otherwise a generic sentence is added, but only when no OperationMessage is set. A null
        /// Success counts as success. For example, Name "Import", Success false, no message and no
        /// error give "Import operation Failed.".
        /// </summary>
        private string GetResultMessage()
        {
            string result = string.Empty;
            if (OperationError != null)
            {
                result = OperationError.Message;
            }
            else if (string.IsNullOrEmpty(OperationMessage))
            {
                if (Success ?? true)
                    result = Name + " operation successful.";
                else
                    result = Name + " operation Failed.";
            }
            return (OperationMessage + " " + result).Trim();
        }

        private TValue DictionaryGet<TKey, TValue>(System.Collections.Generic.IDictionary<TKey, TValue> dictionary, TKey key)
        {
            if (dictionary.TryGetValue(key, out TValue returnValue))
                return returnValue;
            return default(TValue);
        }

        /// <summary>
        /// The buffer cap depends on the level. With 29,000 chars buffered, a 2,000-char
        /// Information entry (cap 30,000) is dropped and counted, while a GeneralError entry (cap
        /// 40,000) is written. The check applies only when the writer is an InternalStringWriter.
        /// </summary>
        void DoIfNotLineLimited(Action logAction, int numberOfNewCharacters, LogPolicy level)
        {
            InternalStringWriter stringWriter = innerLogger as InternalStringWriter;

            if (stringWriter != null)
            {
                if ((stringWriter.Builder.Length + numberOfNewCharacters) < getLogLimitByLogLevel(level))
                {
                    logAction();
                    return;
                }
                linesSkippedByType[level.ToString()] = DictionaryGet(linesSkippedByType, level.ToString()) + numberOfNewCharacters;
            }
            else
            {
                logAction();
            }
        }

        [DebuggerStepThrough]
        void WriteError(Exception error, LogPolicy logLevel)
        {
            if (disposed)
                return;

            var errorMessage =
                logMessageFormattingService.CreateLogMessage(error);

            // Where AppendLine writes CRLF, this collapses runs of two or more line breaks into
            // one, which removes the blank separator lines that CreateLogMessage adds.
            errorMessage = Regex.Replace(errorMessage, @"(\r\n){2,}", "\r\n");

            // Exceptions handled at both GeneralError and Warning increase TracedErrorCount.
            if (logLevel <= LogPolicy.Warning)
            {
                TracedErrorCount++;
            }
            DoIfNotLineLimited(() =>
            {
                WriteNotice(logLevel, errorMessage);
            }, errorMessage.Length, logLevel);
        }

        /// <summary>
        /// Lower caps for more verbose levels keep room in the 40,000-char buffer for more severe
        /// entries.
        /// </summary>
        internal int getLogLimitByLogLevel(LogPolicy level)
        {
            switch (level)
            {
                case LogPolicy.Trace:
                    return 10000;
                case LogPolicy.Debug:
                    return 20000;
                case LogPolicy.Information:
                    return 30000;
                case LogPolicy.Warning:
                    return 35000;
                case LogPolicy.GeneralError:
                default:
                    return 40000;
            }
        }

        /// <summary>
        /// The level starts at Warning if any error was recorded, and at Trace otherwise. A failed
        /// result with errors becomes GeneralError, warnings raise Trace to Information, and a
        /// failure without errors becomes Warning. Finally EventLevel wins if it is more severe.
        /// For example, Success false, no errors and EventLevel Debug give Warning.
        /// </summary>
        protected override LogPolicy GetCurrentTraceLevel()
        {

            LogPolicy defaultLevel = OperationError != null || TracedErrorCount > 0 ? (LogPolicy.Warning) : (LogPolicy.Trace);
            if (Success.HasValue && !Success.Value && defaultLevel == LogPolicy.Warning)
            {
                defaultLevel = LogPolicy.GeneralError;
                //operation failed with Warning level, so the trace level is error
            }
            else if (TracedWarningCount > 0 && defaultLevel > LogPolicy.Information)
            {
                defaultLevel = LogPolicy.Information;
                //operation had some warnings
            }
            else if (Success.HasValue && !Success.Value && defaultLevel > LogPolicy.Warning)
            {
                defaultLevel = LogPolicy.Warning;
                //operation failed
            }

            if (EventLevel != null && (defaultLevel > EventLevel))
            {
                defaultLevel = EventLevel.Value;
            }
            return defaultLevel;
        }

        protected override void DispatchAction(LogPolicy logLevel)
        {
            NLogTraceWriter traceWriter = new NLogTraceWriter();
            traceWriter.WriteOperationTrace(nlogger, logLevel, this);
        }

        /// <summary>
        /// Works like the base Dispatch, with three differences: it stops the timer first, so the
        /// duration covers creation to dispatch; it adds per-level skip totals to the notice; and
        /// it writes the result line before flushing.
        /// </summary>
        public override void Dispatch()
        {
            if (detached || disposed)
                return;

            stopwatch.Stop();
            var logLevel = GetCurrentTraceLevel();

            if (IsLogValidForDispatch(logLevel))
            {
                if (innerLogger is InternalStringWriter stringWriter)
                {
                    stringWriter.EnforceLength = false;
                    var remainingLength = stringWriter.CharsTruncated;
                    if (remainingLength > 0 || linesSkippedByType.Keys.Count > 0)
                    {
                        var builder = new System.Text.StringBuilder("Log limit reached.");
                        foreach (var kvp in linesSkippedByType)
                        {
                            // Per-level entries such as "LogPolicy.Debug Chars truncated: 1200."
                            // are appended straight after "Log limit reached." with no separator.
                            builder.Append($"LogPolicy.{kvp.Key} Chars truncated: {kvp.Value}.");
                        }
                        builder.Append($" Remaining Chars truncated: {remainingLength}.");
                        WriteLine(builder.ToString());
                    }
                }
                // WriteNotice applies the same level check that has just passed, so a named
                // operation ends with its result line.
                if (IsInContext)
                    WriteNotice(logLevel, GetResultMessage());
                Flush();
                this.DispatchAction(logLevel);
            }
            detached = true;
        }

        /// <summary>
        /// The one level filter for all buffered entries: text more verbose than minimumPolicy is
        /// not buffered, and a null message is written as "&lt;null&gt;".
        /// </summary>
        void WriteNotice(LogPolicy logPolicy, string message)
        {
            if (logPolicy <= this.minimumPolicy)
                Write(message ?? "<null>");
        }

        /// <summary>
        /// Keeps the most severe policy seen. If EventLevel is Information and a Warning call
        /// arrives, it becomes Warning; a later Trace call leaves it at Warning.
        /// </summary>
        private void SetLogLevel(LogPolicy policy)
        {
            EventLevel =
                EventLevel.HasValue == false ? policy :
                    (policy < EventLevel) ? policy : EventLevel;
        }

        /// <summary>
        /// Always returns true.
        /// </summary>
        public bool HandleEvent(Exception error, LogPolicy policy, bool isAdminError = false)
        {
            SetLogLevel(policy);
            WriteError(error, policy);
            return true;
        }

        /// <summary>
        /// Trace events set EventLevel to Trace only if no level has been recorded yet.
        /// </summary>
        public bool HandleTraceEvent(TraceEvent traceEvent)
        {
            SetLogLevel(LogPolicy.Trace);
            WriteNotice(LogPolicy.Trace, traceEvent.CreateLogMessage());
            return true;
        }

        public override void Log(string message, LogPolicy policy)
        {
            SetLogLevel(policy);
            this.WriteNotice(policy, message);
        }

    }
}
