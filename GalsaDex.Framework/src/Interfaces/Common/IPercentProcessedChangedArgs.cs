namespace GalsaDex.Framework.Interfaces.Common
{
    /// <summary>
    /// Event data for progress, 0 to 100.
    /// </summary>
    public interface IPercentProcessedChangedArgs
    {
        int Percentage { get; }
    }
}
