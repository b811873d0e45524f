namespace GalsaDex.Framework.FileFormats.Excel
{
    /// <summary>
    /// A colour from the Excel palette, valued as its ColorIndex.
    /// </summary>
    public enum ExcelColour
    {
        Black = 1,
        White = 2
    }
}
