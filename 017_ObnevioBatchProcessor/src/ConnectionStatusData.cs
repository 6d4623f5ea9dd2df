using Obnevio.LoginWinFormsUserControl;
using System.Security;

namespace Obnevio.BatchProcessor
{
    /// <summary>
    /// Represents information regarding user authentication, as well as the repository queried
    /// </summary>
    public struct ConnectionStatusData
    {
        /// <summary>
        /// The user that is authenticated
        /// </summary>
        public string User;
        /// <summary>
        /// The repository that is queried
        /// </summary>
        public string Repository;
        /// <summary>
        /// Whether or not the operation was terminated
        /// </summary>
        public bool IsTerminated;
    }
}
