namespace GalsaDex.Framework.Interfaces.Common
{
    /// <summary>
    /// A step that connects to an FTP server, so an editor can browse the server with its
    /// settings.
    /// </summary>
    public interface IFtpConnector
    {
        string RemoteServer { get; set; }
        string UserName { get; set; }
        string Password { get; set; }
        int Port { get; set; }
        FtpConnectionMode ConnectionMode { get; set; }
    }

    /// <summary>
    /// An FTP step whose remote path is a file.
    /// </summary>
    public interface IFtpFileConnector : IFtpConnector
    {
        string RemoteFilePath { get; set; }
    }

    /// <summary>
    /// An FTP step whose remote path is a folder.
    /// </summary>
    public interface IFtpFolderConnector : IFtpConnector
    {
        string RemoteFolderPath { get; set; }
    }
}
