/*
 * Produces stack trace text for an exception.
 */
using System;

namespace Obnevio.BatchProcessor.Scanning.Logging
{
    public interface IStackTracingService
    {
        string GenerateTrace(Exception exception);
    }
}
