namespace GalsaDex.Framework.Interfaces.Common
{
    /// <summary>
    /// How FTP transfers file data.
    /// </summary>
    public enum FtpTransferMode
    {
        Ascii,
        Binary
    }
}
