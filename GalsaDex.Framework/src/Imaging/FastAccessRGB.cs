
namespace GalsaDex.Framework.Imaging
{
	/// <summary>
	/// Channel values are not range-checked, so values outside 0–255 are kept as given.
	/// </summary>
	internal struct FastAccessRGB
	{
		public int Red;
		public int Green;
		public int Blue;

		
	    ///<summary>
		///Constructor of the struct
	    ///</summary>
		public FastAccessRGB(int r, int g, int b) 
		{
			Red = r;
			Green = g;
			Blue = b;
		}
	}
}
