using System;
using System.Collections.Generic;
using Obnevio.BatchProcessor.ComponentModel;

namespace Obnevio.BatchProcessor
{
    /// <summary>
    /// A repository template with its fields. A template without a name is the empty template
    /// (no template assigned).
    /// </summary>
    public class TemplateProperties : ObnevioItemProperties
    {
        private List<FieldProperties> fields = new List<FieldProperties>();

        public IList<FieldProperties> Fields
        {
            get { return this.fields; }
        }

        /// <summary>
        /// The number of fields.
        /// </summary>
        public int Count
        {
            get { return this.fields.Count; }
        }

        public bool IsEmptyTemplate
        {
            get { return string.IsNullOrEmpty(Name); }
        }

        /// <summary>
        /// True once the fields have been read from the repository.
        /// </summary>
        public bool IsInitialized { get; set; }

        /// <summary>
        /// Field values of this template may not be edited.
        /// </summary>
        public bool IsReadOnly { get; set; }

        public bool ContainsField(string fieldName)
        {
            return this.fields.Exists(f => string.Equals(f.Name, fieldName, StringComparison.OrdinalIgnoreCase));
        }

        public FieldProperties GetField(string fieldName)
        {
            return this.fields.Find(f => string.Equals(f.Name, fieldName, StringComparison.OrdinalIgnoreCase));
        }

        public TemplateProperties Clone()
        {
            TemplateProperties clone = (TemplateProperties)MemberwiseClone();
            clone.fields = this.fields.ConvertAll(f => f.Clone());
            return clone;
        }

        public override bool Equals(object obj)
        {
            TemplateProperties other = obj as TemplateProperties;
            return other != null && other.Id == Id && other.Name == Name;
        }

        public override int GetHashCode()
        {
            return Id;
        }
    }

    /// <summary>
    /// The outcome of refreshing an item from the repository: the refreshed item, what changed,
    /// and whether the refresh succeeded.
    /// </summary>
    public class UpdateResult<T>
    {
        public UpdateResult(T item, UpdateResults results, bool success)
        {
            this.Item = item;
            this.Results = results;
            this.Success = success;
        }

        public T Item { get; private set; }
        public UpdateResults Results { get; private set; }
        public bool Success { get; private set; }

        /// <summary>
        /// Why the refresh failed, when it did.
        /// </summary>
        public Exception Error { get; set; }
    }
}
