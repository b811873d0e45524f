namespace GalsaDex.Framework.Imaging.Processors
{
    /// <summary>
    /// What is done with a gallery that already exists.
    /// </summary>
    public enum WebsiteGalleryIfExistingMode
    {
        Overwrite,
        AddImagesToEnd,
        AddImagesToStart
    }
}
