/*
 * Describes a method entry, method exit or operation start and renders it as one log line, which
 * OperationLogger.HandleTraceEvent writes at Trace level.
 */
using System;

namespace Obnevio.BatchProcessor.Scanning.Logging
{
    public enum ScanningTraceEventCode
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 has no name and renders as an empty
        /// string.
        /// </summary>
        MethodEnter = 1,
        MethodExit,
        OperationStarted,
    }

    public class TraceEvent
    {
        public ScanningTraceEventCode EventCode { get; private set; }

        public string EventName { get { return Enum.GetName(typeof(ScanningTraceEventCode), this.EventCode); } }

        public string CallingMethod { get; set; }

        public string CallerType { get; set; }

        public string Message { get; set; }

        public TraceEvent(ScanningTraceEventCode eventCode, string callingMethod, string callerType, string message = null)
        {
            EventCode = eventCode;
            CallingMethod = callingMethod;
            CallerType = callerType;
            Message = message;
        }
        public string CreateLogMessage()
        {
            switch (EventCode)
            {
                case ScanningTraceEventCode.MethodEnter:
                    // For example, CallerType "Scanner", CallingMethod "Run" and Message "page 2"
                    // give "Entering Scanner::Run method, page 2"; a null or empty Message drops
                    // the comma part.
                    var traceMessage = string.IsNullOrEmpty(this.Message) ? "" : ", " + this.Message;
                    return "Entering " + this.CallerType + "::" + this.CallingMethod + " method" + traceMessage;
                case ScanningTraceEventCode.MethodExit:
                    return "Exiting " + this.CallerType + "::" + this.CallingMethod + " method";
                case ScanningTraceEventCode.OperationStarted:
                    return "[" + this.CallerType + "." + this.CallingMethod + "]: Operation started";
                default:
                    return string.Empty;
            }
        }

    }
}
