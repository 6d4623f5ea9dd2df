/*
 * Exposes a document class's repository connection and field list, plus three parameterless
 * actions for changing its volume, folder or template.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Obnevio.BatchProcessor.ComponentModel.Design;

namespace Obnevio.BatchProcessor.ComponentModel
{
    [System.CLSCompliant(false)]
    public interface IObnevioDocumentClass
    {
        [System.CLSCompliant(false)]
        IConnectionFactory ConnectionFactory { get; }
        /// <summary>
        /// This is the value to pass to ConnectionFactory's Create methods, which take a
        /// ConnectionInfo.
        /// </summary>
        ConnectionInfo ConnectionInfo { get; }
        IList<FieldProperties> Fields { get; }
        void ChangeVolume();
        void BrowseForFolder();
        void ChangeTemplate();
    }
}
