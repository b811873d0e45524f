/*
 * Carries the progress of one image in a run: its file path, its number against the total, the
 * processing path it came from and an optional error message. Every value is fixed by a
 * constructor and read through get-only properties.
 */
using System;
using GalsaDex.Framework.Interfaces.Imaging.ImageProcessing;

namespace GalsaDex.Framework.Imaging.ImageProcessing.Events
{
	/// <summary>
	/// Progress data for one image of a run, with the error it failed with, if any.
	/// </summary>
	public class ImageFileEventArgs : EventArgs, IImageFileEventArgs
	{
		private string _filePath;
		private int _currentImageNumber;
		private int _totalImages;
		private IProcessingPath _processingPath;
		private string _errorMessage;

		/// <summary>
		/// Chains to the full constructor with a null error message, so args built this way have a
		/// null ErrorMessage.
		/// </summary>
		public ImageFileEventArgs(string filePath, int currentImageNumber, int totalImages, IProcessingPath processingPath)
			: this(filePath, currentImageNumber, totalImages, processingPath, null)
		{
		}

		public ImageFileEventArgs(string filePath, int currentImageNumber, int totalImages, IProcessingPath processingPath, string errorMessage)
		{
			_filePath = filePath;
			_currentImageNumber = currentImageNumber;
			_totalImages = totalImages;
			_processingPath = processingPath;
			_errorMessage = errorMessage;
		}

		public string FilePath { get { return _filePath; } }
		public int CurrentImageNumber { get { return _currentImageNumber; } }
		public int TotalImages { get { return _totalImages; } }
		public IProcessingPath ProcessingPath { get { return _processingPath; } }
		public string ErrorMessage { get { return _errorMessage; } }
	}
}
