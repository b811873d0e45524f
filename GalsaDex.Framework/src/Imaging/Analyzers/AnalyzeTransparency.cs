using System;
using System.Reflection;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml.Serialization;

using GalsaDex.Framework.Common;

namespace GalsaDex.Framework.Imaging.Analyzers
{
	/// <summary>
	/// Determines if the image has any transparent pixels.
	/// </summary>
	[ System.Serializable(), XmlRoot("AnalyzeTransparency"), DefaultProperty("Name") ]
	public class AnalyzeTransparency : ImageAnalyzer, GalsaDex.Framework.Interfaces.Imaging.IImageAnalyzer
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="AnalyzeTransparency"/> class.
		/// </summary>
		public AnalyzeTransparency()
		{
		}
		#endregion

		#region IImageAnalyzer Implementation
		/// <summary>
		/// Gets the name of this analyzer.
		/// </summary>
		/// <value></value>
		[ GalsaDex.Framework.Common.PropertyInfo.PropertyInfo( "Name", "The name of this image analyzer.", "Standard" ) ]
		public string Name
		{
			get
			{
				return "Has Transparency?";
			}
		}

		/// <summary>
		/// Gets a description of this analyzer.
		/// </summary>
		/// <value></value>
		[ GalsaDex.Framework.Common.PropertyInfo.PropertyInfo( "Description", "A description of what this image analyzer action will do.", "Standard" ) ]
		public string Description
		{
			get
			{
				return "Determines if the image has any transparent or semi-transparent pixels.";
			}
		}

		/// <summary>
		/// Gets the category path of this action. The value is localized into the current user culture.
		/// </summary>
		/// <value></value>
		[ GalsaDex.Framework.Common.PropertyInfo.PropertyInfo( "Category Path", "A suggested category of this image analyzer.", "Standard" ) ]
		public string CategoryPath
		{
			get
			{
				return "General";
			}
		}

		/// <summary>
		/// Gets the type of the the answer.
		/// </summary>
		/// <value></value>
		[ Browsable( false ) ]
		public override Type AnswerType
		{
			get
			{
				return typeof( TransparencyAnswer );
			}
		}

		/// <summary>
		/// Gets the answer converter.
		/// </summary>
		/// <value></value>
		[ Browsable( false ), XmlIgnore ]
		public override EnumConverter AnswerConverter
		{
			get
			{
				return new GalsaDex.Framework.Imaging.Converters.TransparencyAnswerConverter();
			}
		}

		/// <summary>
		/// Any code that will be executed before Analyze method.
		/// </summary>
		public void PreProcessing()
		{
		}

		/// <summary>
		/// Analyzes the specified bitmap, where optional regions of the bitmap can also be defined (but may be ignored).
		/// </summary>
		/// <param name="bitmap">The bitmap.</param>
		/// <param name="region">The regions.</param>
		/// <returns></returns>
		public override Enum Analyze( System.Drawing.Bitmap bitmap, System.Drawing.Region region )
		{
			// Boxes the TransparencyAnswer result as an Enum, matching the type that AnswerType
			// reports.
			return ( Enum )Analyse( bitmap, region );
		}

		/// <summary>
		/// Analyzes the specified bitmap, where optional regions of the bitmap can also be defined (but may be ignored).
		/// </summary>
		/// <param name="bitmap">The bitmap.</param>
		/// <param name="region">The regions.</param>
		/// <returns></returns>
		public TransparencyAnswer Analyse( System.Drawing.Bitmap bitmap, System.Drawing.Region region )
		{
			// The result stays NoTransparentPixels unless an alpha below 255 is read, so a stop
			// request or a region that hides every pixel also gives this answer.
			TransparencyAnswer analysisResult = TransparencyAnswer.NoTransparentPixels;
			MessageChanged( "Analyzing..." );
			// This is cleared here so that a stop request left over from an earlier run does not
			// end this scan at its first pixel.
			_stopping = false;

			//just in case we've already performed an interation (i.e. the user is trying to make us perform 2 scans)
			PercentageChanged( 0 );

			//get pixel count for % processing done.
			int bitmapWidth = bitmap.Width;
			int bitmapHeight = bitmap.Height;
			int bitmapNumberOfPixels = bitmapWidth * bitmapHeight;
			// Counting starts at 1 so that the last pixel reports 100. For a 4x4 image, the first
			// pixel gives 1/16*100 = 6.25, which is shown as 6.
			int numberOfPixelsProcessed = 1;

			int percentageComplete = 0;
			int lastPercentageComplete = 0;

			bool transparencyFound = false;

			//enumerate over every pixel in the bitmap
			FastBitmap fb = new FastBitmap( bitmap );
			fb.ReadOnly = true;
			fb.LockBitmap();

			for ( int bitmapY = 0; bitmapY < bitmapHeight; bitmapY++ )
			{
				if ( transparencyFound  )
				{
					break;
				}

				for ( int bitmapX = 0; bitmapX < bitmapWidth; bitmapX++ )
				{
					// Pixels outside the region are skipped but still counted below, so progress
					// runs over the whole bitmap rather than only the region.
					bool canProcessPixel = true;
					//Only do this bit if region has been defined.
					if ( region != null )
					{
						if ( !region.IsVisible( bitmapX, bitmapY ) )
						{
							canProcessPixel = false;
						}
					}

					if ( canProcessPixel )
					{
						unsafe
						{
							PixelDataARGB* pixelPtr = fb.ReadPixelAtARGB( bitmapX, bitmapY );
							byte pixelAlpha = pixelPtr->Alpha;

							// Any alpha below fully opaque counts, so semi-transparent pixels
							// match as well as fully transparent ones.
							if ( pixelAlpha < 255 )
							{
								analysisResult = TransparencyAnswer.HasTransparentPixels;
								transparencyFound = true;
								// This leaves only the inner loop; the transparencyFound check at
								// the top of the outer loop ends the scan.
								break;
							}
						}
					}

					//calculate % complete..
					percentageComplete = ( int )( ( ( float )numberOfPixelsProcessed / ( float )bitmapNumberOfPixels ) * 100.0f ); //normal %ge rounding
					// The event is raised only when the whole-number percentage changes, which
					// keeps it to about 100 calls rather than one per pixel.
					if ( percentageComplete != lastPercentageComplete )
					{
						PercentageChanged( percentageComplete );
						lastPercentageComplete = percentageComplete;
					}
					numberOfPixelsProcessed++;

					if ( _stopping )
					{
						break;
					}
				}

				if ( _stopping )
				{
					break;
				}
			}
			// An early find and a stop request both break out to here, so the lock is released on
			// each of those exits.
			fb.UnlockBitmap();

			MessageChanged( string.Format( "Result is: {0}", GetAnswerText( analysisResult ) ) );
			// This is sent unconditionally, so listeners see 100 even after an early find or a
			// stop.
			PercentageChanged( 100 ); //in case rounding stopped it before.

			return analysisResult;
		}

		/// <summary>
		/// Performs any cleanup that needs to occur after an analysis.  This is to clean up any unmanaged resources
		/// that may have been setup (such as temporary files etc.).
		/// </summary>
		public void Dispose()
		{
		}

		/// <summary>
		/// Any code that will be executed after the Analyze method.
		/// </summary>
		public void PostProcessing()
		{
		}

		/// <summary>
		/// Determines whether this instance is valid.
		/// </summary>
		/// <returns>
		/// 	<c>true</c> if this instance is valid; otherwise, <c>false</c>.
		/// </returns>
		public bool IsValid()
		{
			return true;
		}

		/// <summary>
		/// Initialises this instance.
		/// </summary>
		public void Initialise()
		{
		}

		/// <summary>
		/// Allows specific analyzers the opportunity to add any variables they want to the context node (via the Variables[] collection.
		/// </summary>
		public void AddCustomVariables()
		{
			if ( _variables != null )
			{
			}
		}
		#endregion
	}
}
