namespace GalsaDex.Framework.Imaging.Processors
{
    /// <summary>
    /// Where a website gallery is published.
    /// </summary>
    public enum WebsiteGalleryLocation
    {
        LocalFolder,
        RemoteFTPFolder
    }
}
