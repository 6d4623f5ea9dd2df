namespace Obnevio.BatchProcessor.Scanning
{
    /// <summary>
    /// Error codes of the scanning module's argument errors.
    /// </summary>
    internal static class ErrorMessages
    {
        /// <summary>
        /// An entry id argument that is not a number.
        /// </summary>
        internal const int INVALID_ARG = ER.InvalidEntryIdArgument;
    }
}
