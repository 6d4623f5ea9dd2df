using System;
using System.Collections.Generic;
using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.BatchProcessor.ComponentModel.LFSO92;
using Obnevio.Project;

namespace Obnevio.BatchProcessor
{
    /// <summary>
    /// Opens the repository connections of the program and keeps them by id. The connection the
    /// program starts with is kept under Guid.Empty; document classes copy its values with Clone.
    /// </summary>
    public static class ConnectionManager
    {
        private static readonly ConnectionCache cache = new ConnectionCache();
        private static readonly object cacheLock = new object();

        /// <summary>
        /// Connects with the given values and registers the connection as the program's. Returns
        /// the factory, now bound to the connection, or null when no connection could be made (the
        /// error is then reported through BaseProject's error channel).
        /// </summary>
        public static IConnectionFactory CreateConnection(IConnectionFactory factory, string server, string repository, string user,
            SecureString password, bool useSSL, bool useCloud, string customerId, bool useLfds, bool leaveOpen)
        {
            ConnectionInfo info = new ConnectionInfo();
            info.Server = server;
            info.Repository = repository;
            info.User = user;
            info.Password = password;
            info.UseSSL = useSSL;
            info.UseCloud = useCloud;
            info.CustomerId = customerId;
            info.UseLfds = useLfds;
            return Register(factory, info, leaveOpen);
        }

        /// <summary>
        /// Connects by cloning a serialized connection.
        /// </summary>
        public static IConnectionFactory CreateConnection(IConnectionFactory factory, string serializedConnection)
        {
            ConnectionInfo info = new ConnectionInfo();
            info.SerializedConnection = serializedConnection;
            return Register(factory, info, true);
        }

        /// <summary>
        /// Connects through the session of the repository client that started the program: the
        /// serialized connection it handed over (-connstring).
        /// </summary>
        public static IConnectionFactory RegisterClientConnection(IConnectionFactory factory, string serializedConnection)
        {
            return CreateConnection(factory, serializedConnection);
        }

        /// <summary>
        /// Copies the values of the connection registered under id into info.
        /// </summary>
        public static void Clone(Guid id, ConnectionInfo info)
        {
            lock (cacheLock)
            {
                List<ConnectionCacheItem> items;
                if (cache.TryGetValue(id, out items) && items.Count > 0)
                    info.Assign(items[0].Info);
            }
        }

        /// <summary>
        /// The open connection registered under id, or null.
        /// </summary>
        internal static Lfso92Connection GetConnection(Guid id)
        {
            lock (cacheLock)
            {
                List<ConnectionCacheItem> items;
                if (cache.TryGetValue(id, out items))
                {
                    ConnectionCacheItem item = items.Find(i => !i.IsDeleted);
                    return item == null ? null : (Lfso92Connection)item.Connection;
                }
                return null;
            }
        }

        private static IConnectionFactory Register(IConnectionFactory factory, ConnectionInfo info, bool leaveOpen)
        {
            info.AppName = factory.ApplicationName;
            info.SetInstanceId(Guid.Empty);
            Lfso92Connection connection;
            try
            {
                connection = new Lfso92Connection(info);
            }
            catch (Exception ex)
            {
                BaseProject.ShowErrorMessage(ex);
                return null;
            }
            // The serialized form of the open connection lets other threads and processes clone it.
            info.SerializedConnection = connection.SerializedConnectionString;
            info.Repository = connection.DatabaseName;
            ConnectionCacheItem item = new ConnectionCacheItem();
            item.Info = info;
            item.Connection = connection;
            item.LeaveOpen = leaveOpen;
            item.itemLock = new object();
            item.refCount = 1;
            lock (cacheLock)
            {
                List<ConnectionCacheItem> items;
                if (!cache.TryGetValue(info.InstanceId, out items))
                {
                    items = new List<ConnectionCacheItem>();
                    cache[info.InstanceId] = items;
                }
                // The latest connection registered under an id is the one its users get.
                items.Insert(0, item);
            }
            return factory;
        }
    }
}
