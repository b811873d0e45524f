using System;

namespace GalsaDex.Framework.Common.Network.Ftp
{
    /// <summary>
    /// An FTP command that failed.
    /// </summary>
    public class FtpException : Exception
    {
        public FtpException(string message) : base(message)
        {
        }

        public FtpException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// The FTP server could not be reached.
    /// </summary>
    public class FtpConnectionFailedException : FtpException
    {
        public FtpConnectionFailedException(string message) : base(message)
        {
        }

        public FtpConnectionFailedException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// The FTP server refused the user name or password.
    /// </summary>
    public class FtpLoginFailedException : FtpException
    {
        public FtpLoginFailedException(string message) : base(message)
        {
        }

        public FtpLoginFailedException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
