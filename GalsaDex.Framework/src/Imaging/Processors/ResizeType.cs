namespace GalsaDex.Framework.Imaging.Processors
{
    /// <summary>
    /// Whether a new size is given for the screen or for print.
    /// </summary>
    public enum ResizeType
    {
        Screen,
        Print
    }
}
