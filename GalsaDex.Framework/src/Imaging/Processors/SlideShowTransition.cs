namespace GalsaDex.Framework.Imaging.Processors
{
    /// <summary>
    /// How one slide gives way to the next.
    /// </summary>
    public enum SlideShowTransition
    {
        Cut,
        CrossFade,
        FadeToBlack
    }
}
