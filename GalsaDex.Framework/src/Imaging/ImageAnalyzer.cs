#region Using Directives

using System;

using System.Drawing;

using GalsaDex.Framework.WorkFlowManagement;

#endregion

namespace GalsaDex.Framework.Imaging
{
	/// <summary>
	/// Represents an Image Analyzer class.
	/// </summary>
	[Serializable]
	public abstract class ImageAnalyzer : Analyzer
	{
		/// <summary>
		/// Indicates whether this analyzer supports null bitmaps.
		/// </summary>
		/// <remarks>
		/// If true, it'll call Analyze() with a NULL for the Bitmap.
		/// If false or not set, it'll thrown an exception.
		/// Default value is false.
		/// </remarks>
		protected bool _supportsNullBitmaps = false;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="ImageAnalyzer"/> class.
		/// </summary>
		public ImageAnalyzer()
		{
		}

		/// <summary>
		/// Analyze the image file using an image region.
		/// </summary>
		/// <param name="filename">The filename to analyze.</param>
		/// <param name="region">The image region to use.</param>
		/// <returns>The analysis answer.</returns>
		public Enum Analyze( string filename , Region region )
		{
			Enum answer = null;

			// A missing file throws FileNotFoundException up front, before any reader is created.
			if( System.IO.File.Exists( filename ) )
			{
				Imaging.IO.ImageReader reader = new Imaging.IO.ImageReader();
				Bitmap bitmap = reader.Read( filename );

				// The bitmap and reader are disposed only after the analysis returns; if Analyze
				// throws, neither is disposed here.
				answer = Analyze( bitmap , region );

				bitmap.Dispose();
				reader.Dispose();
			}
			else
			{
				throw new System.IO.FileNotFoundException( "Cannot Analyze the file because it does not exist." , filename );
			}

			return answer;
		}

		/// <summary>
		/// Analyze the bitmap.
		/// </summary>
		/// <param name="bitmap">The bitmap to analyze.</param>
		/// <returns>The analysis answer.</returns>
		public Enum Analyze( Bitmap bitmap )
		{
			// A null bitmap goes to the abstract Analyze only when the derived class opts in
			// through _supportsNullBitmaps.
			if( bitmap == null )
			{
				// Checks if this analyzer supports processing 'null' bitmaps.
				// If so, it calls Analyze with a NULL bitmap,
				// otherwise it throws an exception.

				if( _supportsNullBitmaps == true )
				{
					return Analyze( bitmap , null );
				}
				else
				{
					// Setup the ImageNotLoadedException.

					Execeptions.ImageNotLoadedException exception = new Execeptions.ImageNotLoadedException( "Unable to execute this analyzer because an image has not been loaded. Add an 'Open Image' processor before this analyzer to load an image." );

					// Throw it.

					ThrowException( exception );

					// Get out.

					return null;
				}
			}
			else
			{
				// Without a region the analysis always passes a null region to the derived class.
				return Analyze( bitmap , null );
			}
		}

		/// <summary>
		/// Analyze the image file.
		/// </summary>
		/// <param name="filename">The filename to analyze.</param>
		/// <returns>The analysis answer.</returns>
		public Enum Analyze( string filename )
		{
			// A file without a region is analysed with a null region.
			return Analyze( filename , null );
		}

		/// <summary>
		/// Analyze the bitmap using an image region.
		/// </summary>
		/// <param name="bitmap">The bitmap to analyze.</param>
		/// <param name="region">The image region to use.</param>
		/// <returns>The analysis answer.</returns>
		public abstract Enum Analyze( Bitmap bitmap , Region region );
	}
}
