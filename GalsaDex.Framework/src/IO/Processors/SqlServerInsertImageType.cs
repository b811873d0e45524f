namespace GalsaDex.Framework.IO.Processors
{
    /// <summary>
    /// How a file is passed to the query's @Image parameter: as bytes or as base64 text.
    /// </summary>
    public enum SqlServerInsertImageType
    {
        Binary,
        Base64
    }
}
