/*
 * Carries the outcome of storing or reading an entry of type T: the item, a success flag, and
 * caller-filled lists of exceptions and invalid field names, plus a property bag.
 */
using Obnevio.Collections;
using Obnevio.RepositoryAccess;
using System;
using System.Collections.Generic;

namespace Obnevio.BatchProcessor.ComponentModel
{
    public class DocumentStoreResult<T> where T : EntryProperties
    {
        private T item;
        private bool success;
        /// <summary>
        /// Errors, InvalidFields and Data are created once and exposed without setters, so callers
        /// add to them rather than replace them; Success starts false and Item starts null.
        /// </summary>
        private List<Exception> errors = new List<Exception>();
        private List<string> invalidFields = new List<string>();
        private PropertyBag data = new PropertyBag();

        /// <summary>
        /// Item read  from the database.
        /// </summary>
        public T Item
        {
            get { return this.item; }
            set { this.item = value; }
        }

        /// <summary>
        /// Returns whether the method succeeded.
        /// </summary>
        public bool Success
        {
            get { return this.success; }
            set { this.success = value; }
        }

        public PropertyBag Data
        {
            get { return this.data; }
        }

        public IList<Exception> Errors
        {
            get { return this.errors; }
        }

        public IList<string> InvalidFields
        {
            get { return this.invalidFields; }
        }
    }
}
