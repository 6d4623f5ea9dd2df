using System;

using Obnevio.RepositoryAccess.ComponentModel;
using Obnevio.Collections;
using Obnevio.RepositoryAccess;

namespace Obnevio.BatchProcessor.ComponentModel
{
    /// <summary>
    /// Represents a repository entry that is locked.
    /// </summary>
    public abstract class EntryLock : IDisposable
    {
        private EntryProperties lockedEntry;
        private bool isLocked;

        /// <summary>
        /// Releases an entry lock
        /// </summary>
        /// <returns></returns>
        abstract protected bool ReleaseLock();

        /// <summary>
        /// Constructor for the <see cref="EntryLock"/> object
        /// </summary>
        /// <param name="entry">Entry that is being locked.</param>
        protected EntryLock(EntryProperties entry)
        {
            this.isLocked = true;
            this.lockedEntry = entry;
        }

        /// <summary>
        /// Return whether the item is locked.
        /// </summary>
        virtual public bool IsLocked
        {
            get { return this.isLocked; }
        }

        /// <summary>
        /// Returns the item that this lock is for.
        /// </summary>
        public virtual EntryProperties LockedEntry
        {
            get { return this.lockedEntry; }
        }

        /// <summary>
        /// Makes this item available for other users.
        /// </summary>
        public bool UnlockObject()
        {
            // IsLocked clears only when ReleaseLock reports success. After a failure the lock
            // still reads as locked, and UnlockObject can be called again.
            bool success = ReleaseLock();
            if (success)
            {
                this.isLocked = false;
            }
            return success;
        }

        /// <summary>
        /// ReleaseLock runs on every Dispose call, even after UnlockObject has already succeeded.
        /// </summary>
        public void Dispose()
        {
            //implement using pattern to release lock when this goes out of scope            
            this.UnlockObject();
            Dispose(true);
        }

        /// <summary>
        /// Hook for derived cleanup. It runs after the release attempt.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {

        }
    }
}
