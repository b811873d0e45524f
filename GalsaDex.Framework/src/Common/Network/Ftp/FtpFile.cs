using System;
using GalsaDex.Framework.Interfaces.Common;

namespace GalsaDex.Framework.Common.Network.Ftp
{
    /// <summary>
    /// A file on an FTP server, as a directory listing gives it.
    /// </summary>
    public class FtpFile : IFtpFile
    {
        public string Name { get; set; }
        public string FullPath { get; set; }
        public string Permissions { get; set; }
        public long Size { get; set; }
        public DateTime TimeStamp { get; set; }
    }
}
