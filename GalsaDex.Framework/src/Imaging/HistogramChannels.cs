namespace GalsaDex.Framework.Imaging
{
	/// <summary>
	/// A channel whose levels a histogram counts.
	/// </summary>
	public enum HistogramChannels
	{
		Red,
		Green,
		Blue,
		Luminance
	}
}
