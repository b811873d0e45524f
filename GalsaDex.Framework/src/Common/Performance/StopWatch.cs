using System;
using System.Diagnostics;

namespace GalsaDex.Framework.Common.Performance
{
	/// <summary>
	/// Times a run: Start, read the time so far while it runs, and Stop for the total.
	/// </summary>
	public class StopWatch
	{
		private Stopwatch _stopwatch = new Stopwatch();

		public void Start()
		{
			_stopwatch.Reset();
			_stopwatch.Start();
		}

		/// <summary>
		/// Stops timing and returns the whole duration.
		/// </summary>
		public TimeSpan Stop()
		{
			_stopwatch.Stop();
			return _stopwatch.Elapsed;
		}

		public TimeSpan GetTotalDurationSoFar()
		{
			return _stopwatch.Elapsed;
		}

		/// <summary>
		/// Hours, minutes and seconds, as 01:02:03.
		/// </summary>
		public static string ConvertTimeToString(TimeSpan time)
		{
			return String.Format("{0:00}:{1:00}:{2:00}", (int)time.TotalHours, time.Minutes, time.Seconds);
		}
	}
}
