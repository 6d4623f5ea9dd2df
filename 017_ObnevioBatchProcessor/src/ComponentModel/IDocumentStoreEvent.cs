/*
 * Reports a stored page by document name and page number; the delegate has the same signature as
 * FireOnPageStored.
 */
namespace Obnevio.BatchProcessor.ComponentModel
{
    public interface IDocumentStoreEvents
    {
        void FireOnPageStored(string documentName, int pageNumber);
    }

    public delegate void OnPageStoredEventHandler(string documentName, int pageNumber);
}
