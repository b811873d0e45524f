namespace GalsaDex.Framework.Interfaces.Common
{
    /// <summary>
    /// Who opens the data connection of an FTP transfer.
    /// </summary>
    public enum FtpConnectionMode
    {
        Active,
        Passive
    }
}
