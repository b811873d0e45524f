using System;

namespace GalsaDex.Framework.Imaging.ImageProcessing.Events
{
	/// <summary>
	/// The outcome of a run: how long it took, how many images there were, how many failed and
	/// the number of the last image reached.
	/// </summary>
	public class FinishedProcessingEventArgs : EventArgs
	{
		private TimeSpan _duration;
		private int _totalImages;
		private int _totalErrors;
		private int _lastImageNumber;

		public FinishedProcessingEventArgs(TimeSpan duration, int totalImages, int totalErrors, int lastImageNumber)
		{
			_duration = duration;
			_totalImages = totalImages;
			_totalErrors = totalErrors;
			_lastImageNumber = lastImageNumber;
		}

		public TimeSpan Duration { get { return _duration; } }
		public int TotalImages { get { return _totalImages; } }
		public int TotalErrors { get { return _totalErrors; } }
		public int LastImageNumber { get { return _lastImageNumber; } }
	}
}
