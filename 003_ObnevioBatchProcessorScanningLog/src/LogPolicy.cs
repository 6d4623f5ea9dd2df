/*
 * Severity levels ordered from most severe (GeneralError = 0) to most verbose (Trace = 4).
 */
namespace Obnevio.BatchProcessor.Scanning.Logging
{
    public enum LogPolicy
    {
        GeneralError,
        Warning,
        Information,
        Debug,
        Trace
    }
}
