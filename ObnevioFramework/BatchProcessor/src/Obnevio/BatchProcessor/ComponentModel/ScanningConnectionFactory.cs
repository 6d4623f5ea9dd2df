using System;
using Obnevio.BatchProcessor.ComponentModel.Design;
using Obnevio.BatchProcessor.ComponentModel.LFSO92;

namespace Obnevio.BatchProcessor.ComponentModel
{
    /// <summary>
    /// The scanning program's connection factory: its repository information, trustee, field
    /// validation and document store all work through the repository client library, on the
    /// connection the ConnectionManager registered for the program, or on a connection opened
    /// from the ConnectionInfo they are given.
    /// </summary>
    public class ScanningConnectionFactory : IConnectionFactory
    {
        public string ApplicationName
        {
            get { return "Obnevio Scanning"; }
        }

        public IRepositoryInfoProvider CreateRepositoryInformationProvider(ConnectionInfo connectionInfo)
        {
            return new RepositoryInfoProvider(GetConnection(connectionInfo));
        }

        public IFieldValidator CreateFieldValidator()
        {
            return new FieldValidator();
        }

        public ITrusteeInfoProvider CreateTrusteeInfoProvider(ConnectionInfo connectionInfo)
        {
            return new TrusteeInfoProvider(GetConnection(connectionInfo));
        }

        public IDocumentStore CreateDocumentStore(ConnectionInfo info)
        {
            return new DocumentStore(GetConnection(info), info == null ? null : info.Repository);
        }

        /// <summary>
        /// The program's connection when info is null or names it; otherwise a new connection.
        /// </summary>
        private static Lfso92Connection GetConnection(ConnectionInfo info)
        {
            Lfso92Connection connection = ConnectionManager.GetConnection(info == null ? Guid.Empty : info.InstanceId);
            return connection ?? new Lfso92Connection(info);
        }
    }
}
