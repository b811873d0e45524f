namespace GalsaDex.Framework.Interfaces.Common
{
    /// <summary>
    /// How serious a message posted by a step is.
    /// </summary>
    public enum InformationMessageType
    {
        Information,
        Warning,
        Error
    }
}
