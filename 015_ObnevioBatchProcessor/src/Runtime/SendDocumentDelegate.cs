/*
 * Callback shape for sending one completed document's data, returning nothing.
 */
using Obnevio.BatchProcessor.Runtime;

namespace Obnevio.BatchProcessor.Runtime
{
    internal delegate void SendDocumentDelegate(CompleteDocumentData data);
}
