using System;
using System.Text;
using System.Xml.Linq;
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
        /// What a signature of the document covers, as the signing code reads it: a
        /// DocumentManifest element holding the electronic document (ElecDoc) with its id, name
        /// and page count, in UTF-8.
        /// </summary>
        public byte[] GetManifest()
        {
            XElement manifest = new XElement("DocumentManifest", new XElement("ElecDoc",
                new XAttribute("Id", this.document.ID), new XAttribute("Name", this.document.Name), new XAttribute("Pages", this.document.Pages.Count)));
            return Encoding.UTF8.GetBytes(manifest.ToString(SaveOptions.DisableFormatting));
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
        /// Adds the signature to the document.
        /// </summary>
        public void Save()
        {
            ILFDocument document = (ILFDocument)this.session.Database.GetEntryByID(this.documentId);
            document.AddSignature(Certificate.RawData, Value, Method, Image, ImageMimeType, Comments);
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
