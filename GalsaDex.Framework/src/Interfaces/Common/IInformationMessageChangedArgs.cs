namespace GalsaDex.Framework.Interfaces.Common
{
    /// <summary>
    /// Event data for a message posted by a step.
    /// </summary>
    public interface IInformationMessageChangedArgs
    {
        string Message { get; }
        InformationMessageType Type { get; }
    }
}
