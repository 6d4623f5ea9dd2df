/*
 * Marks a property to choose whether its file browser opens an Open or Save dialog and which
 * filter that dialog shows.
 */
using System;

namespace DormeTra.RendaVan.JobDesign
{
    public class FileBrowserEditorAttribute : Attribute
    {
        public FileBrowserEditorAttribute(FileBrowserEditorMode mode, string filter)
        {
            Filter = filter;
            Mode = mode;
        }
        public string Filter { get; set; }

        public FileBrowserEditorMode Mode { get; set; }
    }

}
