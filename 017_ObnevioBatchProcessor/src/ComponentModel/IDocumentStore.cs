using System;

namespace Obnevio.BatchProcessor.ComponentModel
{
    /// <summary>
    /// The component responsible for committing changes to the repository, including creation
    /// of new documents and folders
    /// </summary>
    public interface IDocumentStore: IDisposable
    {
        /// <summary>
        /// For efficiency we can cache some repository information with the document store and this clears the cache
        /// </summary>
        void ClearCache();

        /// <summary>
        /// Creates a new folder in the repository with the specified information
        /// </summary>
        DocumentStoreResult<FolderProperties> CreateFolder(FolderProperties folder, CreateFolderOptions options);

        /// <summary>
        /// Commits a new document to the repository with all its specified pages
        /// </summary>
        DocumentStoreResult<DocumentProperties> CreateDocument(DocumentProperties document, FolderProperties parentFolder, CreateDocumentOptions options, bool silent, IDocumentStoreEvents storeEvents);

        /// <summary>
        /// Suggests a new name for the folder in case of duplicate entry names
        /// </summary>
        /// <returns>The available folder name</returns>
        string SuggestName(FolderProperties folder, string documentName);
    }
}
