/*
 * Keys stored in Exception.Data; AlreadyLogged marks an exception that has already been logged.
 */
namespace Obnevio.BatchProcessor.Scanning.Logging
{
    public enum LogKey
    {
        User,
        IP,
        Browser,
        Date,
        ToLog,
        AlreadyLogged,
        Error,
        HttpStatusCode
    }
}
