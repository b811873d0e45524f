namespace GalsaDex.Framework.Interfaces.IO
{
    /// <summary>
    /// How hard a zip archive is compressed, valued as the deflater level (0 to 9).
    /// </summary>
    public enum ZipCompressionLevel
    {
        Medium = 5
    }
}
