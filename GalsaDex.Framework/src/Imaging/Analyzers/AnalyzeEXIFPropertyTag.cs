namespace GalsaDex.Framework.Imaging.Analyzers
{
    /// <summary>
    /// An EXIF property that can be compared.
    /// </summary>
    public enum AnalyzeEXIFPropertyTag
    {
        Title,
        Comments,
        Copyright,
        Description,
        Artist
    }
}
