namespace GalsaDex.Framework.FileFormats.Excel
{
    /// <summary>
    /// The Excel version to open a workbook with.
    /// </summary>
    public enum ExcelVersion
    {
        AutoDetect,
        Excel2000,
        ExcelXP,
        Excel2003
    }
}
