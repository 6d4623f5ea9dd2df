using System;

namespace Obnevio.BatchProcessor
{
    /// <summary>
    /// Builds the exceptions of the repository access layer, with its error text and code.
    /// </summary>
    internal static class ER
    {
        internal static Exception NewArgumentNullException(string param)
        {
            return new ArgumentNullException(param);
        }

        internal static Exception NewInvalidOperationException(int errorCode)
        {
            return new InvalidOperationException(string.Format(Properties.Resources.ErrorFormat, Properties.Resources.InvalidOperation, errorCode.ToString("D4")));
        }
    }
}
