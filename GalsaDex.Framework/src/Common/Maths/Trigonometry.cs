using System;

namespace GalsaDex.Framework.Common.Maths
{
	public abstract class Trigonometry
	{
		/// <summary>
		/// convert degrees to radians
		/// </summary>
		/// <param name="degrees">degrees</param>
		/// <returns>radians</returns>
		public static double ToRadians(double degrees)
		{
			// 180 degrees gives Math.PI.
			return degrees * (Math.PI / 180);
		}

		/// <summary>
		/// calculate the 'opposite' side of a right-angled triangle given the angle, and the hypoteneuse (the longest side)
		/// </summary>
		/// <param name="theta">the angle in degrees</param>
		/// <param name="hypotenuse">the length of the line connecting the first two</param>
		/// <returns>The length of the 'opposite' edge</returns>
		public static double CalculateOpposite(double theta, double hypotenuse)
		{
			// Theta 30 with hypotenuse 10 gives 5.
			double ret = Math.Sin(ToRadians(theta));
			double ret2 = hypotenuse * ret;
			return ret2;
		}

		/// <summary>
		/// calculate the 'adjacent' side of a right-angled triangle given the angle, and the hypoteneuse (the longest side)
		/// </summary>
		/// <param name="theta">the angle in degrees</param>
		/// <param name="hypotenuse">the length of the line connecting the first two</param>
		/// <returns>The length of the 'adjacent' edge</returns>
		public static double CalculateAdjacent(double theta, double hypotenuse)
		{
			// Theta 60 with hypotenuse 10 gives 5.
			double ret = Math.Cos(ToRadians(theta));
			double ret2 = hypotenuse * ret;
			return ret2;
		}

		/// <summary>
		/// calculate the 'hypoteneuse' side of a right-angled triangle given the angle, and the 'adjacent' (the middle side)
		/// </summary>
		/// <param name="theta">the angle in degrees</param>
		/// <param name="adjacent">the length of the 'adjacent' edge</param>
		/// <returns>the length of the line connecting the first two</returns>
		public static double CalculateHypotenuse(double theta, double adjacent)
		{
			// Theta 60 with adjacent 5 gives 10. At 90 degrees Math.Cos returns about 6e-17 rather
			// than 0, so the result is huge instead of infinite.
			double ret = Math.Cos(ToRadians(theta));
			double ret2 = adjacent / ret;
			return ret2;
		}
	}
}
