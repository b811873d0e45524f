/*
 * Describes an image file format: its extensions, its description and whether it can be opened or
 * saved. It also names which of three loaders reads the format normally and which reads it when a
 * fast load is wanted.
 */
namespace GalsaDex.Framework.Interfaces.Imaging.IO
{
    public enum SupportedFormatLoader
    {
        UseDotNet,
        UseFreeImage,
        UseDCRaw
    }

    public interface ISupportedFormat
    {
        string[] Extensions { get; }
        string Description { get; }
        bool CanOpen { get; }
        bool CanSave { get; }
        SupportedFormatLoader Loader { get; }
        SupportedFormatLoader FastLoader { get; }
        bool ContainsExtension(string extension);
        string ToString();
        bool Equals(object obj);
        int GetHashCode();
    }
}
