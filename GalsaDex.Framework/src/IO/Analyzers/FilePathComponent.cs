namespace GalsaDex.Framework.IO.Analyzers
{
    /// <summary>
    /// A part of a file path.
    /// </summary>
    public enum FilePathComponent
    {
        FullFilePath,
        FileNameOnly,
        FolderNameOnly,
        FileExtension,
        FileNameWithoutExtension,
        Drive
    }
}
