using System;
using System.CodeDom.Compiler;
using System.Security;
using Obnevio.BatchProcessor.ComponentModel.Design;

namespace Obnevio.BatchProcessor.ComponentModel
{
    /// <summary>
    /// Describes a component responsible for connecting and communicating with a repository
    /// </summary>
    [System.CLSCompliant(false)]
    public interface IConnectionFactory
    {
        /// <summary>
        /// Provides repository information such as field, template, volume, etc.
        /// </summary>
        IRepositoryInfoProvider CreateRepositoryInformationProvider(ConnectionInfo connectionInfo);
        /// <summary>
        /// Validates field values
        /// </summary>
        [System.CLSCompliant(false)]
        IFieldValidator CreateFieldValidator();
        /// <summary>
        /// Provides information regarding the current user logged in
        /// </summary>
        ITrusteeInfoProvider CreateTrusteeInfoProvider(ConnectionInfo connectionInfo);
        /// <summary>
        /// Responsible for committing changes to the repository
        /// </summary>
        IDocumentStore CreateDocumentStore(ConnectionInfo info);
        /// <summary>
        /// The application name to distinguish between implementations, for example- Batch Processor Web
        /// </summary>
        string ApplicationName { get; }
    }

    /// <summary>
    /// Callback signature for progress reports. progress counts steps done out of totalProgress,
    /// and statusMessage is the text to show.
    /// </summary>
    public delegate void ProgressUpdateHandler(int progress, int totalProgress, string statusMessage);

    /// <summary>
    /// Progress events for a long connection operation: Started once, then any number of Update
    /// calls, then Ended.
    /// </summary>
    public interface IConnectionProgress
    {
        /// <summary>
        /// Carries the same arguments as Update, so a handler can size its progress display before
        /// the first step.
        /// </summary>
        event ProgressUpdateHandler Started;
        event ProgressUpdateHandler Update;
        event EventHandler Ended;
    }
}
