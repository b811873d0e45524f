using System.Collections.Generic;

namespace GalsaDex.Framework.Interfaces.Common
{
    /// <summary>
    /// A folder on an FTP server, with its files and sub-folders.
    /// </summary>
    public interface IFtpFolder
    {
        string Name { get; set; }
        string FullPath { get; set; }
        string Permissions { get; set; }
        List<IFtpFolder> SubFolders { get; }
        List<IFtpFile> Files { get; }
    }
}
