using System;

namespace Obnevio.BatchProcessor.Scanning.Logging
{
    /// <summary>
    /// Extension helpers that attach troubleshooting details to an exception's Data dictionary and
    /// test whether it was already logged.
    /// </summary>
    public static class ApplicationLoggerExtensions
    {
        /// <summary>
        /// Adds hopefully helpful details to an exception
        /// </summary>
        /// <param name="error">The Exception to add details to</param>
        /// <param name="exceptionData">
        /// Either 1 object (message with details of the exception for troubleshooting i.e. - "{Exception} sent by {User:} to submit Document {DocumentName}")
        /// Or a key value pairs with some specific troubleshooting information for this error (i.e. {"User", "{UserName}"}, {"Exception", "{SpecificErrorName}"}, {"Dcument", "{DocumentName}"})
        /// </param>
        public static Exception AddDataToError(this Exception error, params object[] exceptionData)
        {
            return _AddDataToError(error, exceptionData);
        }

        /// <summary>
        /// Failures while writing to Data are swallowed so adding details can never replace the
        /// original exception being reported.
        /// </summary>
        private static Exception _AddDataToError(Exception error, object[] exceptionData)
        {
            if (exceptionData != null)
            {
                try
                {
                    // A single argument is treated as free text and appended to "MoreDetails",
                    // separated by a newline, so repeated calls accumulate rather than overwrite.
                    if (exceptionData.Length == 1)
                    {
                        if (error.Data.Contains("MoreDetails"))
                        {
                            var moreDetails = error.Data["MoreDetails"].ToString();
                            moreDetails = moreDetails + Environment.NewLine + exceptionData[0]?.ToString();
                            error.Data["MoreDetails"] = moreDetails;
                        }
                        else
                        {
                            error.Data["MoreDetails"] = exceptionData[0];
                        }
                    }
                    else
                    {
                        // Otherwise arguments are read as key/value pairs; an odd trailing
                        // argument is ignored, and existing keys keep their first value. Example:
                        // ("User", "a", "Doc") adds only User.
                        for (int index = 0; index + 1 < exceptionData.Length; index += 2)
                        {
                            var key = exceptionData[index];
                            var value = exceptionData[index + 1];
                            if (!error.Data.Contains(key))
                                error.Data[key] = value;
                        }
                    }
                }
                catch (Exception) { }
            }
            return error;
        }

        /// <summary>
        /// Check the Exception Data dictionary for the custom Already Logged key, if it is there then it has been logged and we dont need to log it again
        /// </summary>
        /// <returns>Exception Data dictionary contains the Already Logged key</returns>
        public static bool HasBeenLogged(this Exception error)
        {
            // Set by ScanningLogger.HandleError before logging, so the same exception reaching
            // HandleError twice is written once.
            return error.Data.Contains(LogKey.AlreadyLogged);
        }
    }
}
