namespace GalsaDex.Framework.Interfaces.Common
{
    /// <summary>
    /// How a program, and the steps it runs, are licensed.
    /// </summary>
    public enum RunningMode
    {
        Full,
        Trial,
        Registered,
        LicenceExpired
    }
}
