namespace GalsaDex.Framework.Imaging.Processors
{
    /// <summary>
    /// What a border is filled with.
    /// </summary>
    public enum BorderMode
    {
        Colour,
        Image
    }
}
