namespace GalsaDex.Framework.Imaging.Processors
{
    /// <summary>
    /// An EXIF property that can be set.
    /// </summary>
    public enum SetEXIFPropertyTag
    {
        Title,
        Comments,
        Copyright,
        Description,
        Artist
    }
}
