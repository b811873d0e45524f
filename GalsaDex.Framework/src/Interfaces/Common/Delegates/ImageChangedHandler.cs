namespace GalsaDex.Framework.Interfaces.Common.Delegates
{
    /// <summary>
    /// Handler for the image a run has just produced.
    /// </summary>
    public delegate void ImageChangedHandler(object sender, ImageChangedArgs e);
}
