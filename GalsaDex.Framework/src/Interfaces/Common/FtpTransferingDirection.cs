namespace GalsaDex.Framework.Interfaces.Common
{
    /// <summary>
    /// What an FTP client is sending or fetching, for its progress.
    /// </summary>
    public enum FtpTransferingDirection
    {
        UploadingFile,
        DownloadingFile,
        UploadingFolder
    }
}
