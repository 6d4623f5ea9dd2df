/*
 * Wraps one client-library connection opened from a ConnectionInfo and forwards every
 * ILFConnection member to it, also serving as an IConnection. Open either clones a serialized
 * connection or logs in with server, repository, user and password, and stores the connection and
 * info only after that succeeds. Dispose, Terminate and IConnection.Terminate all end in Dispose,
 * which terminates the inner connection and nulls it; IsTerminated reads that null. A static list
 * gathers the servers of successful logins across all instances.
 */
using System;
using System.Collections.Generic;
using LFSO120Lib;

namespace Obnevio.BatchProcessor.ComponentModel.LFSO92
{
    /// <summary>
    /// A connection to a repository through the repository client library, opened from a
    /// ConnectionInfo: either by cloning its serialized connection or by logging in with its
    /// server, repository, user and password.
    /// </summary>
    internal class Lfso92Connection : ILFConnection, IDisposable, IConnection
    {
        /// <summary>
        /// Static and shared by every instance; only the login path adds to it, each server at most
        /// once by exact string match.
        /// </summary>
        private static readonly List<string> servers = new List<string>();
        /// <summary>
        /// Null after Dispose; the forwarding members dereference it, so they throw
        /// NullReferenceException once disposed.
        /// </summary>
        private ILFConnection connection;
        private ConnectionInfo connectionInfo;

        public Lfso92Connection(ConnectionInfo info)
        {
            // The connection is opened at once, so login or clone failures surface from the
            // constructor.
            Open(info);
        }

        /// <summary>
        /// The servers connected to in this run, offered when a server is chosen.
        /// </summary>
        public static List<string> Servers
        {
            get { return servers; }
        }

        public ConnectionInfo ConnectionInfo
        {
            get { return this.connectionInfo; }
        }

        /// <summary>
        /// The repository the connection is open on.
        /// </summary>
        public ILFDatabase Repository
        {
            get { return this.connection.Database; }
        }

        public string DatabaseName
        {
            get { return this.connection.Database.Name; }
        }

        public void Open(ConnectionInfo info)
        {
            ILFConnection opened = (ILFConnection)new LFConnectionClass();
            // Cloning wins whenever a serialized string is present, even if a repository is named;
            // with neither, the clone path still runs with the empty string. Example:
            // SerializedConnection "" and Repository "Repo" logs in, while a non-empty
            // SerializedConnection ignores "Repo".
            if (!string.IsNullOrEmpty(info.SerializedConnection) || string.IsNullOrEmpty(info.Repository))
            {
                opened.CloneFromSerializedConnectionString(info.SerializedConnection);
            }
            else
            {
                opened.UserName = info.User;
                // A null password is sent as an empty string; a given one is turned into plain
                // text for the library.
                opened.Password = info.Password == null ? string.Empty : info.Password.ToUnsecureString();
                opened.Create(info.Server, info.Repository);
                // Reached only when Create has not thrown, so failed logins never list their
                // server.
                if (!string.IsNullOrEmpty(info.Server) && !servers.Contains(info.Server))
                    servers.Add(info.Server);
            }
            // Assigned only after success, so a failed Open on an open instance keeps the earlier
            // connection and info.
            this.connection = opened;
            this.connectionInfo = info;
        }

        public void Dispose()
        {
            // Makes Dispose repeatable: a second call finds null and does nothing.
            if (this.connection != null)
            {
                this.connection.Terminate();
                this.connection = null;
            }
        }

        #region ILFConnection: the opened connection's
        public string UserName
        {
            get { return this.connection.UserName; }
            set { this.connection.UserName = value; }
        }

        public string Password
        {
            // Write-only: the library's password is set through it but never read back.
            set { this.connection.Password = value; }
        }

        public void Create(string server, string repository)
        {
            this.connection.Create(server, repository);
        }

        public ILFDatabase Database
        {
            get { return this.connection.Database; }
        }

        public ILFSecurableTrustee Trustee
        {
            get { return this.connection.Trustee; }
        }

        public object SerializedConnection
        {
            get { return this.connection.SerializedConnection; }
        }

        public string SerializedConnectionString
        {
            get { return this.connection.SerializedConnectionString; }
        }

        public string get_SerializedConnectionStringEx(double flags)
        {
            return this.connection.get_SerializedConnectionStringEx(flags);
        }

        public void CloneFromSerializedConnection(object serialized)
        {
            this.connection.CloneFromSerializedConnection(serialized);
        }

        public void CloneFromSerializedConnectionString(string serialized)
        {
            this.connection.CloneFromSerializedConnectionString(serialized);
        }

        public void Terminate()
        {
            // Going through Dispose keeps IsTerminated true after any of the three terminate
            // paths.
            Dispose();
        }
        #endregion

        #region IConnection
        bool IConnection.IsTerminated
        {
            get { return this.connection == null; }
        }

        void IConnection.Terminate()
        {
            Dispose();
        }

        int IConnection.ID
        {
            // Derived from the info's instance id, so wrappers opened from infos with equal
            // instance ids report the same ID.
            get { return this.connectionInfo.InstanceId.GetHashCode(); }
        }
        #endregion
    }
}
