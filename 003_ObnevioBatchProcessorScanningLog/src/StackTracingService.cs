/*
 * Builds trace text for an exception and then each inner exception in turn, giving the type,
 * message and stack trace of each. It stops once the text reaches 16 × 1024 characters and cuts
 * the result to that length.
 */
using System;
using System.Text;

namespace Obnevio.BatchProcessor.Scanning.Logging
{
    internal class StackTracingService : IStackTracingService
    {
        public string GenerateTrace(Exception exception)
        {
            var errorBuilder = new StringBuilder();
            errorBuilder.AppendLine("Caught exception: " + exception.GetType().ToString());
            // The length is checked before each exception, so the last exception added can push
            // the text past the limit; the final substring removes the excess.
            while (exception != null && errorBuilder.Length < 16 * 1024)
            {
                errorBuilder.AppendLine("Message: " + exception.Message);
                errorBuilder.AppendLine(exception.StackTrace);
                exception = exception.InnerException;
                if (exception != null)
                {
                    errorBuilder.AppendLine();
                    errorBuilder.AppendLine("Inner exception: " + exception.GetType().ToString());
                }
            }
            var outputLength = Math.Min(errorBuilder.Length, 16 * 1024);
            return errorBuilder.ToString(0, outputLength);
        }
    }
}
