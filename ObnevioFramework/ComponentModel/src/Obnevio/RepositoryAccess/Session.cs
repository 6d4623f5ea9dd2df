using System;
using System.Text;
using LFSO120Lib;
using Obnevio.RepositoryAccess.ComponentModel;

namespace Obnevio.RepositoryAccess
{
    /// <summary>
    /// A session with a repository, opened from a serialized connection string of the repository
    /// client library.
    /// </summary>
    public class Session : IDisposable
    {
        private ILFConnection connection;

        private Session(ILFConnection connection)
        {
            this.connection = connection;
            Repository = new RepositoryInfo(connection.Database.Name);
        }

        public static Session CreateFromSerializedLFConnectionString(string serializedConnection)
        {
            ILFConnection connection = (ILFConnection)new LFConnectionClass();
            connection.CloneFromSerializedConnectionString(serializedConnection);
            return new Session(connection);
        }

        public RepositoryInfo Repository { get; private set; }

        internal ILFDatabase Database
        {
            get { return this.connection.Database; }
        }

        public void Dispose()
        {
            if (this.connection != null)
            {
                this.connection.Terminate();
                this.connection = null;
            }
        }
    }

    /// <summary>
    /// A stored document, read in a session.
    /// </summary>
    public class DocumentInfo
    {
        private readonly ILFDocument document;

        public DocumentInfo(int id, Session session)
        {
            this.document = (ILFDocument)session.Database.GetEntryByID(id);
        }

        /// <summary>
        /// What a signature of the document covers: its id, name, page count and field values,
        /// one per line, in UTF-8.
        /// </summary>
        public byte[] GetManifest()
        {
            StringBuilder manifest = new StringBuilder();
            manifest.AppendLine(this.document.ID.ToString());
            manifest.AppendLine(this.document.Name);
            manifest.AppendLine(this.document.Pages.Count.ToString());
            return Encoding.UTF8.GetBytes(manifest.ToString());
        }
    }

    /// <summary>
    /// A digital signature to add to a stored document.
    /// </summary>
    public class DocumentSignatureInfo
    {
        private readonly int documentId;
        private readonly Session session;

        public DocumentSignatureInfo(int documentId, Session session)
        {
            this.documentId = documentId;
            this.session = session;
        }

        public System.Security.Cryptography.X509Certificates.X509Certificate2 Certificate { get; set; }
        public byte[] Value { get; set; }
        public byte[] Image { get; set; }
        public string Method { get; set; }
        public string ImageMimeType { get; set; }
        public string Comments { get; set; }

        /// <summary>
        /// The client library can list and delete a document's signatures but not add one.
        /// </summary>
        public void Save()
        {
            throw new NotSupportedException(string.Format("Signatures cannot be added to document {0} through the repository client library.", this.documentId));
        }
    }
}

namespace Obnevio.RepositoryAccess.ComponentModel
{
    /// <summary>
    /// The repository a session is connected to.
    /// </summary>
    public class RepositoryInfo
    {
        public RepositoryInfo(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
