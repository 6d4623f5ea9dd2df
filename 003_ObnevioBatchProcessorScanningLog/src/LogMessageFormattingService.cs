/*
 * Builds the text logged for an exception: its message, then a Details section for LogKey entries
 * in Exception.Data shown under display names, an Other section for the remaining entries, and a
 * stack trace from StackTracingService. It also formats coded error messages by filling in
 * placeholders and appending a bracketed code. The display-name table for LogKey is created on the
 * first CreateLogMessage call and reused after that.
 */
using System;

using System.Linq;
using System.Text;

namespace Obnevio.BatchProcessor.Scanning.Logging
{
    internal class LogMessageFormattingService : ILogMessageFormattingService
    {
        private const string _AssemblyCode = "LFSC";
        /// <summary>
        /// With message "Disk full", code 12 and name "IO", the result is "Disk full [LFSC12-IO]".
        /// </summary>
        private const string _ErrorFormatString = "{0} [{1}{2}-{3}]";
        private System.Collections.Hashtable hashtable;

        public string FormatErrorMessage(string errorMessage, int errorCode, string errorName, params object[] formatArgs)
        {
            string result = errorMessage;
            if (formatArgs != null && formatArgs.Count() > 0)
            {
                try
                {
                    // If the format string and arguments don't match, String.Format throws; the
                    // exception is swallowed and the unformatted message is used.
                    result = String.Format(result, formatArgs);
                }
                catch { }
            }

            return _AppendErrorCode(result, errorCode, errorName);
        }

        private void initialHashtable()
        {
            if (hashtable == null)
            {
                hashtable = new System.Collections.Hashtable
                {
                    { LogKey.User, "User" },
                    { LogKey.IP, "IP" },
                    { LogKey.Browser, "Browser" },
                    { LogKey.Date, "Date" },
                    { LogKey.ToLog, "To Log" },
                    { LogKey.Error, "Error" },
                    { LogKey.HttpStatusCode, "HTTP Status Code" }
                };
            }
        }

        /// <summary>
        /// Returns an empty string for a key that has no entry, or when the table does not exist
        /// yet.
        /// </summary>
        private string keyDisplayNameDictionary(object key)
        {
            if (hashtable != null && hashtable.Contains(key))
                return hashtable[key].ToString();
            return "";
        }

        public string CreateLogMessage(Exception error)
        {
            // TimeZoneInfo.Local.StandardName gives a suffix such as " (Eastern Standard Time)",
            // which is kept to follow a Date value.
            var timeZone = TimeZoneInfo.Local;
            var timeZoneMessageBuilder = new StringBuilder();
            var content = new StringBuilder();
            var errorDetail = new StringBuilder();
            var otherKeyValuePairs = new StringBuilder();
            timeZoneMessageBuilder.Append(" (");
            timeZoneMessageBuilder.Append(timeZone.StandardName);
            timeZoneMessageBuilder.Append(")");
            initialHashtable();

            string timeZoneMessage = timeZoneMessageBuilder.ToString();

            errorDetail.AppendLine(error.Message);

            var moreInfo = error.Data;

            // The Details header and its URL line appear only if at least one key passes
            // _IncludeKeyInMessage, so an exception whose only Data entry is AlreadyLogged gets no
            // Details section.
            if ((moreInfo != null) && (moreInfo.Count > 0))
            {
                var addedKeys = new System.Collections.Generic.List<object>();
                foreach (var key in moreInfo.Keys)
                {
                    if (this._IncludeKeyInMessage(key))
                    {
                        addedKeys.Add(key);
                    }
                }

                if (addedKeys.Count > 0)
                {
                    errorDetail.AppendLine();
                    errorDetail.AppendLine("Details:");
                    errorDetail.AppendLine("URL: " + _GetUrl());
                    foreach (var key in addedKeys)
                    {
                        var value = moreInfo[key];
                        if (value != null)
                        {
                            // Keys in the display-name table go under Details with their display
                            // name. "MoreDetails" text, as stored by AddDataToError, goes under
                            // Other unchanged. Any other key goes under Other as "key: value".
                            // Entries whose value is null are left out entirely.
                            if (hashtable.Contains(key))
                            {
                                if (key.Equals(LogKey.Date))
                                {
                                    // A Date value is followed by the local zone name, so value X
                                    // is written as "Date: X (zone name)".
                                    timeZoneMessageBuilder.Clear();
                                    timeZoneMessageBuilder.Append(value);
                                    timeZoneMessageBuilder.Append(timeZoneMessage);
                                    errorDetail.AppendLine(string.Format("{0}: {1}", keyDisplayNameDictionary(key), timeZoneMessageBuilder.ToString()));
                                }
                                else
                                {
                                    errorDetail.AppendLine(string.Format("{0}: {1}", keyDisplayNameDictionary(key), value));
                                }
                            }
                            else if (key.Equals("MoreDetails"))
                            {
                                otherKeyValuePairs.AppendLine(value.ToString());
                            }
                            else
                            {
                                otherKeyValuePairs.AppendLine(string.Format("{0}: {1}", key, value));
                            }
                        }
                    }
                    if (content.Length > 0) errorDetail.Append(content);
                }
            }

            if (otherKeyValuePairs.Length > 0)
            {
                errorDetail.AppendLine();
                errorDetail.AppendLine("Other:");
                errorDetail.Append(otherKeyValuePairs.ToString());
            }

            // The stack trace section is added every time, even when Data holds no entries.
            IStackTracingService stackTracingService = new StackTracingService();
            errorDetail.AppendLine();
            errorDetail.AppendLine("Stack Trace:");
            errorDetail.AppendLine(stackTracingService.GenerateTrace(error));

            return errorDetail.ToString();
        }

        private string _AppendErrorCode(string message, int errorCode, string errorName)
        {
            return String.Format(_ErrorFormatString, message, _AssemblyCode, errorCode, errorName);
        }

        private bool _IncludeKeyInMessage(object key)
        {
            // Boxed LogKey values go to the enum overload; string keys and any other keys are
            // always included.
            if (key is LogKey)
                return _IncludeKeyInMessage((LogKey)key);

            return true;
        }

        private bool _IncludeKeyInMessage(LogKey key)
        {
            switch (key)
            {
                // These two keys are left out of the message; every other LogKey value is
                // included.
                case LogKey.AlreadyLogged:
                case LogKey.ToLog:
                    return false;
            }

            return true;
        }

        private string _GetUrl()
        {
            // Outside an ASP.NET request, or before a handler has been assigned, the URL line is
            // empty.
            var request = System.Web.HttpContext.Current == null ? null :
                System.Web.HttpContext.Current.Handler == null ? null :
                System.Web.HttpContext.Current.Request;
            var url = request != null ? request.RawUrl : "";
            if (url != null) return url;
            return "";
        }

    }
}
