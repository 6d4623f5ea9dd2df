using System;

namespace Obnevio.BatchProcessor
{
    /// <summary>
    /// What a repository connection is made from: server, repository, credentials and options.
    /// InstanceId tells apart connections made from the same values.
    /// </summary>
    public class ConnectionInfo : ICloneable
    {
        public Guid InstanceId { get; private set; }
        public string Server { get; set; }
        public string Repository { get; set; }
        public string User { get; set; }
        public SecureString Password { get; set; }
        public bool UseSSL { get; set; }
        public bool UseCloud { get; set; }
        public string CustomerId { get; set; }
        public bool UseLfds { get; set; }
        /// <summary>
        /// The name the connection is opened under, shown in the repository's session list.
        /// </summary>
        public string AppName { get; set; }
        /// <summary>
        /// A serialized connection this one was, or can be, cloned from.
        /// </summary>
        public string SerializedConnection { get; set; }

        public void SetInstanceId(Guid id)
        {
            InstanceId = id;
        }

        public object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// Copies every value of the other connection into this one.
        /// </summary>
        public void Assign(ConnectionInfo other)
        {
            InstanceId = other.InstanceId;
            Server = other.Server;
            Repository = other.Repository;
            User = other.User;
            Password = other.Password;
            UseSSL = other.UseSSL;
            UseCloud = other.UseCloud;
            CustomerId = other.CustomerId;
            UseLfds = other.UseLfds;
            AppName = other.AppName;
            SerializedConnection = other.SerializedConnection;
        }
    }
}
