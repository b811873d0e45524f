namespace GalsaDex.Framework.FileFormats.Excel
{
    /// <summary>
    /// A cell border weight, valued as Excel's XlBorderWeight.
    /// </summary>
    public enum ExcelBorderWeight
    {
        Thin = 2
    }
}
