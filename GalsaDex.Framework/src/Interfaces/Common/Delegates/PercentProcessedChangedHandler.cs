namespace GalsaDex.Framework.Interfaces.Common.Delegates
{
    /// <summary>
    /// Handler for progress.
    /// </summary>
    public delegate void PercentProcessedChangedHandler(object sender, IPercentProcessedChangedArgs e);
}
