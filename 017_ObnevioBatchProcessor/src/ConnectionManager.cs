using System.Security;

namespace Obnevio.BatchProcessor
{
    /// <summary>
    /// Identifies which kind of connection is in use. The enum has no explicit values, so members
    /// are numbered 0 to 4 in declaration order.
    /// </summary>
    internal enum ConnectionType
    {
        Gau,
        Baz,
        BazWeb,
        Tis,
        TisWeb
    }

    /// <summary>
    /// Represents a connection responsible for authentication, providing communicating between the repository
    /// and watch folder, etc.
    /// </summary>
    internal interface IConnection
    {
        /// <summary>
        /// Represents whether or not the initial authentication was terminated
        /// </summary>
        bool IsTerminated { get; }
        /// <summary>
        /// Terminates the connection
        /// </summary>
        void Terminate();
        /// <summary>
        /// The instance ID associated with this connection
        /// </summary>
        int ID { get; }

    }
}
