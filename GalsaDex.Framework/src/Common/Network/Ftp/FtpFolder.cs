/*
 * Describes one folder on an FTP server: its name, full path, permission text, and the folders and
 * files listed under it. Name, FullPath and Permissions are set freely, while SubFolders and Files
 * have no setter, so callers fill them through the returned lists, which can nest folders into a
 * tree.
 */
using System.Collections.Generic;
using GalsaDex.Framework.Interfaces.Common;

namespace GalsaDex.Framework.Common.Network.Ftp
{
    public class FtpFolder : IFtpFolder
    {
        private string _name;
        private string _fullPath;
        private string _permissions;
        /// <summary>
        /// Created empty with the object and never reassigned, so every SubFolders call returns
        /// this same list instance.
        /// </summary>
        private List<IFtpFolder> _subFolders = new List<IFtpFolder>();
        private List<IFtpFile> _files = new List<IFtpFile>();

        public FtpFolder()
        {
        }

        #region IFtpFolder Members

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string FullPath
        {
            get { return _fullPath; }
            set { _fullPath = value; }
        }

        public string Permissions
        {
            get { return _permissions; }
            set { _permissions = value; }
        }

        public List<IFtpFolder> SubFolders
        {
            get { return _subFolders; }
        }

        public List<IFtpFile> Files
        {
            get { return _files; }
        }

        #endregion
    }
}
