using System;
using System.Collections.Generic;

namespace Obnevio.BatchProcessor.ComponentModel
{
    /// <summary>
    /// Represents a component that describes information regarding the current user 
    /// </summary>
    public interface ITrusteeInfoProvider : IDisposable
    {
        /// <summary>
        /// The groups of the user logged in
        /// </summary>
        IEnumerable<string> Groups { get; }
        /// <summary>
        /// The name of the user logged in
        /// </summary>
        string UserName { get; }
        /// <summary>
        /// The name of the repository querying
        /// </summary>
        string RepositoryName { get; }
        /// <summary>
        /// Gets the value of an individual user attribute
        /// </summary>
        string GetAttribute(string name);
        /// <summary>
        /// Sets the value of an individual user attribute
        /// </summary>
        void SetAttribute(string name, string value);
        /// <summary>
        /// Retrieves a collection of user attributes, given optional search 
        /// filters
        /// </summary>
        IDictionary<string, string> GetAttributes(string[] filters);
        /// <summary>
        /// Retrieves the value of an individual group attribute
        /// </summary>
        string GetGroupAttribute(string group, string attribute);
        /// <summary>
        /// Sets the value of an individual group attribute
        /// </summary>
        void SetGroupAttribute(string group, string attribute, string value);
        /// <summary>
        /// Retrieves a collection of group attributes, given optional search 
        /// filters
        /// </summary>
        IDictionary<string, string> GetGroupAttributes(string group, string[] filters);
        /// <summary>
        /// Flushes the changes in attribute updates
        /// </summary>
        void Update();
    }
}
