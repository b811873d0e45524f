namespace GalsaDex.Framework.Imaging.Analyzers
{
    /// <summary>
    /// Which date of an image is compared.
    /// </summary>
    public enum AnalyzeDateType
    {
        DateTaken,
        DateCreated,
        DateModified,
        DateAccessed
    }
}
