/*
 * Holds per-call flags passed to IDocumentStore.CreateDocument when committing a new document.
 */
namespace Obnevio.BatchProcessor.ComponentModel
{
    public struct CreateDocumentOptions
    {
        public bool AutoRename;
        public bool IndexDocument;
    }
}
