namespace Obnevio.BatchProcessor.ComponentModel
{
    /// <summary>
    /// The folder-specific options set when creating a folder at a specific entry path
    /// </summary>
    public struct CreateFolderOptions
    {
        /// <summary>
        /// If the specified folder already exists and autorename is enabled, the new folder's name will 
        /// be changed until it is unique
        /// </summary>
        public bool AutoRename;
    }
}
