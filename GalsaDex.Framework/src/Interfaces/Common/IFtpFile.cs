using System;

namespace GalsaDex.Framework.Interfaces.Common
{
    /// <summary>
    /// A file on an FTP server.
    /// </summary>
    public interface IFtpFile
    {
        string Name { get; set; }
        string FullPath { get; set; }
        string Permissions { get; set; }
        long Size { get; set; }
        DateTime TimeStamp { get; set; }
    }
}
