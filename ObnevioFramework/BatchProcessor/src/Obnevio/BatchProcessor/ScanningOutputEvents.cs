/*
 * Declares the progress events an output process raises while storing, one delegate per event; a
 * derived output process calls the protected Fire methods, and the session processor's
 * StoreDocument subscribes to count pages, stored documents and errors.
 */
namespace Obnevio.BatchProcessor
{
    public delegate void DocumentStartedHandler(string documentName, int pageCount);
    public delegate void PageStoredHandler(string documentName, int pageNumber);
    public delegate void DocumentStoredHandler(string documentName);
    public delegate void StoreErrorHandler(string documentName, string message, int errorCode);

    /// <summary>
    /// The events an output process raises while it stores documents, which the session
    /// processor follows.
    /// </summary>
    public abstract class ScanningOutputEvents
    {
        public event DocumentStartedHandler OnDocumentStarted;
        public event PageStoredHandler OnPageStored;
        public event DocumentStoredHandler OnDocumentStored;
        public event StoreErrorHandler OnError;

        /// <summary>
        /// Each Fire method raises its event only when a handler is subscribed, so an output
        /// process can report progress with no listener attached.
        /// </summary>
        protected void Fire_OnDocumentStarted(string documentName, int pageCount)
        {
            if (OnDocumentStarted != null)
                OnDocumentStarted(documentName, pageCount);
        }

        protected void Fire_OnPageStored(string documentName, int pageNumber)
        {
            if (OnPageStored != null)
                OnPageStored(documentName, pageNumber);
        }

        protected void Fire_OnDocumentStored(string documentName)
        {
            if (OnDocumentStored != null)
                OnDocumentStored(documentName);
        }

        protected void Fire_OnError(string documentName, string message, int errorCode)
        {
            if (OnError != null)
                OnError(documentName, message, errorCode);
        }
    }
}
