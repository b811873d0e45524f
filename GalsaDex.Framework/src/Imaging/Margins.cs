/*
 * Holds four integer edge offsets in a mutable value type whose public fields callers can set
 * directly.
 */
namespace GalsaDex.Framework.Imaging
{
	public struct Margins
	{

		public int Left;
		public int Right;
		public int Top;
		public int Bottom;

		//Constructor
		public Margins(int left, int right, int top, int bottom)
		{
			// The constructor takes left, right, top and then bottom, so swapping top and right
			// arguments compiles silently.
			this.Left = left;
			this.Right = right;
			this.Top = top;
			this.Bottom = bottom;

		}
	}
}
