namespace DormeTra.RendaVan.JobDesign
{
    /// <summary>
    /// Which file dialog FileBrowserEditorAttribute asks for: Open picks an existing file, Save
    /// names a file to write. The other names are the same two modes as the job items write them:
    /// an input file (OpenFile, and FileNameCheckMode_Off, the engine's input-file parameters) is
    /// opened, an output file is saved.
    /// </summary>
    public enum FileBrowserEditorMode
    {
        Open,
        Save,
        OpenFile = Open,
        FileNameCheckMode_Off = Open,
        Output = Save
    }
}
