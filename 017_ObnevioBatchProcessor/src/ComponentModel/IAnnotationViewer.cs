using System;
using System.Collections.Generic;
using Obnevio.UI;
using Obnevio.BatchProcessor.ComponentModel.LFSO92;
namespace Obnevio.BatchProcessor.ComponentModel
{
    /// <summary>
    /// Describes a WinForm control responsible for editing annotations
    /// </summary>
    [System.CLSCompliant(false)]
    public interface IAnnotationViewer : IBackendItemWithKey
    {
        /// <summary>
        /// Deletes all annotations from the current image
        /// </summary>
        void ClearAnnotations();
        /// <summary>
        /// Loads the annotations from a file into the current image
        /// </summary>
        void LoadAnnotations(string annotationFile);
        /// <summary>
        /// Saves all annotations from the current image to a file
        /// </summary>
        void SaveAnnotations(string annotationFile);
        /// <summary>
        /// The active annotations for the current image
        /// </summary>
        IList<Annotation> Annotations { get; }

    }
}
