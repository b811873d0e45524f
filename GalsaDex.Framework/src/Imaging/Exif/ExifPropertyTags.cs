namespace GalsaDex.Framework.Imaging.Exif
{
    /// <summary>
    /// An EXIF property, valued as its GDI+ property tag id.
    /// </summary>
    public enum ExifPropertyTags
    {
        Artist = 0x013B,
        Copyright = 0x8298,
        ExifDateTaken = 0x9003,
        ExifExposureTime = 0x829A,
        ExifIFD = 0x8769,
        ExifUserComment = 0x9286,
        ICCProfile = 0x8773,
        ImageDescription = 0x010E,
        ImageTitle = 0x0320,
        Orientation = 0x0112,
        SoftwareUsed = 0x0131
    }
}
