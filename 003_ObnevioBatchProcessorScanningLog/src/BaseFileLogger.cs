/*
 * Buffers log text in a TextWriter that subclasses supply, and on Dispatch decides once whether
 * that text should be sent on. Each write sets flushed back to false. Dispatch compares the level
 * from GetCurrentTraceLevel against minimumPolicy; if it passes, Dispatch adds a truncation
 * notice, flushes and calls DispatchAction, then marks the logger detached so later Dispatch calls
 * do nothing. Dispose dispatches first if that has not happened, then disposes the writer.
 */
using System;
using System.Text;

namespace Obnevio.BatchProcessor.Scanning.Logging
{
    public abstract class BaseFileLogger : IDisposable
    {
        /// <summary>
        /// Subclasses set this; the class never creates it, so every member that uses it assumes a
        /// subclass assigned it before the first call.
        /// </summary>
        protected System.IO.TextWriter innerLogger;

        protected bool disposed;
        protected bool flushed;
        /// <summary>
        /// Set once Dispatch has run, whether or not the log passed the level check, so a log is
        /// never dispatched twice.
        /// </summary>
        protected bool detached;

        /// <summary>
        /// LogPolicy values grow toward Trace, so this is the most verbose level that still gets
        /// dispatched.
        /// </summary>
        protected LogPolicy minimumPolicy = LogPolicy.Warning;

        public abstract string FailedToGenerateLogContentMessage
        {
            get;
        }

        public BaseFileLogger(LogPolicy minimumPolicy)
        {
            this.minimumPolicy = minimumPolicy;
        }

        [System.Diagnostics.DebuggerStepThrough]
        protected void WriteLine(string message)
        {
            if (disposed)
                return;

            if (!string.IsNullOrWhiteSpace(message))
            {
                innerLogger.WriteLine(message);
            }

            flushed = false;
        }

        [System.Diagnostics.DebuggerStepThrough]
        protected void Write(string message)
        {
            if (disposed)
                return;

            if (!string.IsNullOrWhiteSpace(message))
            {
                innerLogger.Write(message);
            }

            flushed = false;
        }

        public void Flush()
        {
            if (!flushed && !disposed)
            {
                flushed = true;
                innerLogger.Flush();
            }
        }

        public virtual void Dispose()
        {
            // Dispatch must run before the writer is disposed, because Dispatch returns at once
            // when disposed is true.
            if (!detached)
                this.Dispatch();

            if (!disposed)
            {
                innerLogger.Dispose();
            }

            disposed = true;
            GC.SuppressFinalize(this);
        }

        public string GenerateLogContent()
        {
            if (disposed)
                return FailedToGenerateLogContentMessage;
            try
            {
                // A StreamWriter keeps its content in its stream, so it is flushed and rewound to
                // position 0 before everything is read back; any other writer, such as a
                // StringWriter, gives its text through ToString.
                var writer = innerLogger as System.IO.StreamWriter;
                if (writer != null)
                {
                    writer.Flush();
                    writer.BaseStream.Position = 0;
                    return new System.IO.StreamReader(writer.BaseStream).ReadToEnd();
                }
                return innerLogger.ToString();
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        protected bool IsLogValidForDispatch(LogPolicy policy)
        {
            // Lower enum values are more severe: with minimumPolicy Warning, GeneralError (0) and
            // Warning (1) pass and Information (2) does not.
            return (policy <= minimumPolicy);
        }

        protected virtual LogPolicy GetCurrentTraceLevel()
        {
            return LogPolicy.Trace;
        }

        protected virtual void DispatchAction(LogPolicy logLevel)
        {
        }

        public virtual void Dispatch()
        {
            if (detached || disposed)
                return;

            var logLevel = GetCurrentTraceLevel();

            if (IsLogValidForDispatch(logLevel))
            {
                if (innerLogger is InternalStringWriter stringWriter)
                {
                    // Lifts the size cap so the notice below is not itself dropped for being over
                    // the limit.
                    stringWriter.EnforceLength = false;
                    var remainingLength = stringWriter.CharsTruncated;
                    if (remainingLength > 0)
                    {
                        var builder = new StringBuilder("Log limit reached.");
                        builder.Append($" Remaining Chars truncated: {remainingLength}.");
                        WriteLine(builder.ToString());
                    }
                }
                Flush();
                this.DispatchAction(logLevel);
            }
            // Set even when the level check fails, so an unsent log is not tried again.
            detached = true;
        }

        public virtual void Log(string message, LogPolicy policy)
        {

        }
    }
}
