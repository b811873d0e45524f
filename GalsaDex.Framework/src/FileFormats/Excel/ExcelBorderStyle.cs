namespace GalsaDex.Framework.FileFormats.Excel
{
    /// <summary>
    /// A cell border line style, valued as Excel's XlLineStyle.
    /// </summary>
    public enum ExcelBorderStyle
    {
        None = -4142
    }
}
