namespace GalsaDex.Framework.Imaging.Processors
{
    /// <summary>
    /// Where the tiles of a photo mosaic come from.
    /// </summary>
    public enum PhotoMosaicMode
    {
        UseLibraryImages
    }
}
