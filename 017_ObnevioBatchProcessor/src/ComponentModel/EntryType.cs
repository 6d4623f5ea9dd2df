namespace Obnevio.BatchProcessor.ComponentModel
{
    /// <summary>
    /// Marks whether an entry is a document or a folder. Document is 0, so a default-initialised
    /// value reads as Document.
    /// </summary>
    public enum EntryType
    {
        /// <summary>
        /// The value represents a document
        /// </summary>
        Document,
        /// <summary>
        /// The value represents a folder
        /// </summary>
        Folder
    }
}
