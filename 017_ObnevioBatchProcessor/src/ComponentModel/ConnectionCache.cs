/*
 * Maps a Guid to a list of ConnectionCacheItem entries, each pairing an IConnection with its
 * ConnectionInfo, open and deletion flags, a lock object and a reference count that starts at
 * zero.
 */
using Obnevio.RepositoryAccess;
using Obnevio.RepositoryAccess.ComponentModel;
using System;
using System.Collections.Generic;


namespace Obnevio.BatchProcessor.ComponentModel
{
    internal class ConnectionCache : Dictionary<Guid, List<ConnectionCacheItem>>
    {
        public ConnectionCache()
            : base()
        {
        }
    }

    internal class ConnectionCacheItem
    {
        public bool LeaveOpen;
        public ConnectionInfo Info;
        public IConnection Connection;
        public bool IsDeleted;
        public DateTime DeleteTime;
        internal Object itemLock;
        internal int refCount = 0;

        public override string ToString()
        {
            return base.ToString();
        }
    }
}
