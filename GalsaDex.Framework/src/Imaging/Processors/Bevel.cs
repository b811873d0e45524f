using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using GalsaDex.Framework.Common.Globalization;
using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Imaging.Exif;
using GalsaDex.Framework.Interfaces.Imaging;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;

namespace GalsaDex.Framework.Imaging.Processors
{
	/// <summary>
	/// Adds a bevelled edge around the outside of the image to make it look like a button.
	/// <para>Requires Windows 98, Windows 2000 or later, or Windows NT 4.0 or later.</para>
	/// </summary>
	/// <example>
	/// C#
	/// <code>
	/// using System;
	/// using System.Drawing;
	/// 
	/// namespace MyApplication
	/// {
	///		public class MyClass
	///		{
	///			public Image BevelImage(Bitmap originalBitmap)
	///			{
	///				GalsaDex.Framework.Imaging.Processors.Bevel bevel  = new GalsaDex.Framework.Imaging.Processors.Bevel();
	///				bevel.BevelWidth = 20;
	///				return bevel.Apply(originalBitmap);
	///			}
	///		}
	/// }
	/// </code>
	/// </example>
	[Serializable()]
	public class Bevel : ImageProcessor, IImageProcessor, IDisposable
	{
		private Color _highlight = Color.White;
		private Color _lowlight = Color.Black;
		private int _bevelWidth = 20;
		private int _insideAlpha = 10;
		private int _outsideAlpha = 70;
		private int _insetWidth = 0;

		/// <summary>
		/// Default constructor for a bevel which defines a default properties as follows:
		/// <list type="">
		/// <item><term><see cref="BevelWidth"/></term><description>The default width of a bevel is 20 pixels</description></item>
		/// <item><term><see cref="InsideAlpha"/></term><description>The default inside alpha is 10</description></item>
		/// <item><term><see cref="OutsideAlpha"/></term><description>The default outside alpha is 70</description></item>
		/// <item><term><see cref="InsetWidth"/></term><description>The default inset width is 0</description></item>
		/// <item><term><see cref="Highlight"/></term><description>The default highlight colour is White</description></item>
		/// <item><term><see cref="Lowlight"/></term><description>The default lowlight colour is Black</description></item>
		/// </list>
		/// </summary>
		public Bevel()
		{
		}

		/// <summary>
		/// Constructor for a bevel which specifies the properties of the bevel image processing action.
		/// </summary>
		/// <param name="bevelWidth">The width of the bevel from edge to edge in pixels, must be a minimum of 1.</param>
		/// <param name="insetWidth">The width in pixels that the bevel is from the edge of the image ie a value of zero would mean that the bevel appears at the very edge of the image, non-zero values mean that the bevel is inset away from the edge of the image. This value must be greater than or equal to zero.</param>
		/// <param name="insideAlpha">The amount of alpha (opacity) on the inside of the bevel. A value of zero would mean complete transparency (invisible) and a value of 100 would mean that there is no transparency (completely opaque). Intermediate values are allowed for this property.</param>
		/// <param name="outsideAlpha">The amount of alpha (opacity) on the outside of the bevel. A value of zero would mean complete transparency (invisible) and a value of 100 would mean that there is no transparency (completely opaque). Intermediate values are allowed for this property.</param>
		/// <param name="highlight">The colour of the highlight area of the bevel.</param>
		/// <param name="lowlight">The colour of the lowlight area of the bevel.</param>
		public Bevel(int bevelWidth, int insetWidth, int insideAlpha, int outsideAlpha, Color highlight, Color lowlight)
		{
			// The values go through the property setters, so out-of-range arguments throw
			// InvalidPropertyValueException here, just as they would when set later.
			BevelWidth = bevelWidth;
			InsetWidth = insetWidth;
			InsideAlpha = insideAlpha;
			OutsideAlpha = outsideAlpha;
			Highlight = highlight;
			Lowlight = lowlight;
		}

		/// <summary>
		/// The name of this image procesing action.
		/// </summary>
		/// <returns><b>Bevel</b> - Always returns <b>Bevel</b></returns>
		[PropertyInfo("Name", "The name of this image procesing action.", "Standard", null)]
		public string Name
		{
			get{ return "Bevel";}
		}

		/// <summary>
		/// A description of what this image procesing action will do.
		/// </summary>
		/// <returns><b>Adds a bevelled edge around the image to make it look similar to a button.</b> - Always returns <b>Adds a bevelled edge around the image to make it look similar to a button.</b></returns>
		[PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard", null)]
		public string Description
		{
			get{ return "Adds a bevelled edge around the image to make it look similar to a button.";}
		}

		/// <summary>
		/// A suggested category of this image processing action.
		/// </summary>
		/// <returns><b>Effects</b> - Always returns <b>Effects</b></returns>
		[PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard", null)]
		public string CategoryPath
		{
			get{ return "Effects";}
		}

		/// <summary>
		/// The width of the bevel in pixels from edge to edge.
		/// <para>Valid values of the bevel width are whole numbers greater than zero.</para>
		/// </summary>
		[PropertyInfo("Bevel Width", "The width of the bevel in pixels from edge to edge.", "Basic Settings", null, 0, 1, 2147483647, 1, "pixels_lowercase")]
		public int BevelWidth
		{
			get{ return _bevelWidth;}
			set
			{
				// Zero is rejected because the bevel faces need at least one pixel of width.
				if(value < 1)
				{
					throw new InvalidPropertyValueException("The bevel width value '" + value.ToString() + "' is invalid, it must be a whole number greater than zero.", this);
				}

				_bevelWidth = value;
			}
		}

		/// <summary>
		/// The colour of the highlight area of the bevel.
		/// <para>Valid values of the highlight colour are all valid values for a <see cref="Color"/></para>
		/// </summary>
		[PropertyInfo("Highlight", "The colour of the highlight area of the bevel.", "Basic Settings", null, 1)]
		public Color Highlight
		{
			get{ return _highlight;}
			set{ _highlight = value;}
		}

		/// <summary>
		/// The colour of the lowlight area of the bevel.
		/// <para>Valid values of the lowlight colour are all valid values for a <see cref="Color"/></para>
		/// </summary>
		[PropertyInfo("Lowlight", "The colour of the lowlight area of the bevel.", "Basic Settings", null, 2)]
		public Color Lowlight
		{
			get{ return _lowlight;}
			set{ _lowlight = value;}
		}
		
		/// <summary>
		/// The percentage of alpha (transparency) on the inside of the bevel.
		/// <para>Valid values of the inside alpha are whole numbers between 0 (invisible) and 100 (completely opaque).</para>
		/// </summary>
		[PropertyInfo("Inside Alpha", "The percentage of alpha (transparency) on the inside of the bevel.", "Advanced Settings", null, 3, 0, 100, 1, "%")]
		public int InsideAlpha
		{
			get{ return _insideAlpha;}
			set
			{
				// Alpha is held as a percentage; it is scaled to 0 to 255 only in Apply.
				if(value < 0 || value > 100)
				{
					throw new InvalidPropertyValueException("The inside alpha value '" + value.ToString() + "' is invalid, it must be a whole number between 0 and 100.", this);
				}

				_insideAlpha = value;
			}
		}
		
		/// <summary>
		/// The percentage of alpha (transparency) on the outside of the bevel.
		/// <para>Valid values of the outside alpha are whole numbers between 0 (invisible) and 100 (completely opaque).</para>
		/// </summary>
		[PropertyInfo("Outside Alpha", "The percentage of alpha (transparency) on the outside of the bevel.", "Advanced Settings", null, 4, 0, 100, 1, "%")]
		public int OutsideAlpha
		{
			get{ return _outsideAlpha;}
			set
			{
				if(value < 0 || value > 100)
				{
					throw new InvalidPropertyValueException("The outside alpha value '" + value.ToString() + "' is invalid, it must be a whole number between 0 and 100.", this);
				}

				_outsideAlpha = value;
			}
		}

		/// <summary>
		/// The width in pixels that the bevel is from the edge of the image.
		/// <para>Valid values of the inset width are whole numbers greater than or equal to zero.</para>
		/// </summary>
		[PropertyInfo("Inset Width", "The width in pixels that the bevel is from the edge of the image.", "Advanced Settings", null, 5, 0, 2147483647, 1, "pixels_lowercase")]
		public int InsetWidth
		{
			get{ return _insetWidth;}
			set
			{
				// Zero puts the bevel at the very edge of the image; there is no upper bound, so
				// an inset larger than half the image puts the polygons outside it.
				if(value < 0)
				{
					throw new InvalidPropertyValueException("The inset width value '" + value.ToString() + "' is invalid, it must be a whole number greater than or equal to zero.", this);
				}

				_insetWidth = value;
			}
		}

		/// <summary>
		/// The pre-processing method which is called before the <see cref="Apply"/> chain of methods.
		/// </summary>
		public void PreProcessing()
		{
		}

		/// <summary>
		/// The method used to process the specified <see cref="Bitmap"/>.
		/// </summary>
		/// <param name="bitmap">The <see cref="Bitmap"/> to process.</param>
		/// <param name="region">The <see cref="Region"/> within the <see cref="Bitmap"/> to process.</param>
		public override Bitmap Apply(Bitmap bitmap, Region region)
		{
			// Clears any earlier stop request so a reused processor starts fresh.
			_stopping = false;

			// update the progress value
			PercentageChanged(0);

			MessageChanged("Preparing image...");

			// convert Bitmap to the correct pixel format
			Bitmap formattedBitmap = CopyAndFormatBitmap(bitmap);

			int width = formattedBitmap.Width;
			int height = formattedBitmap.Height;

			// perform bevel
			int insideAlpha = (int)Math.Round(2.55f*_insideAlpha);
			// The setters keep both alphas in 0 to 100, so the scaled value never goes above 255,
			// which FromArgb needs to avoid throwing.
			int outsideAlpha = (int)Math.Round(2.55f*_outsideAlpha);
	
			// Alpha settings are percentages but Color.FromArgb takes 0 to 255, so 2.55 scales
			// them: the default inside 10 gives 26 and outside 70 gives 179 (178.5 rounded to even
			// would be 178, but 2.55f is slightly above 2.55, so it rounds up).
			Color light = Color.FromArgb(insideAlpha, _highlight.R, _highlight.G, _highlight.B);
			Color lighter = Color.FromArgb(outsideAlpha, _highlight.R, _highlight.G, _highlight.B);
			Color dark = Color.FromArgb(insideAlpha, _lowlight.R, _lowlight.G, _lowlight.B);
			Color darker = Color.FromArgb(outsideAlpha, _lowlight.R, _lowlight.G, _lowlight.B);
			
			// Drawing goes onto the formatted copy, never onto the caller's bitmap, which stays
			// unchanged and is read again later for its EXIF data.
			Graphics g = Graphics.FromImage(formattedBitmap);

			Size horizontalSize = new Size(width,_bevelWidth);
			Size verticalSize = new Size(_bevelWidth,height);

			MessageChanged("Applying bevel...");
	
			// The bottom and right gradient bounds are grown by two pixels so the gradient covers
			// the polygons' edge rows; they shrink back before the top and left faces are drawn.
			horizontalSize += new Size(0,2);
			verticalSize += new Size(2,0);

			// The bottom band starts at height minus bevel minus inset; for example, height 100,
			// bevel 20 and inset 0 put it at y 80.
			Rectangle bottomBounds = new Rectangle(new Point(0,height-_bevelWidth-_insetWidth),horizontalSize);
			// The bottom and right faces shade from the lowlight colour, blending from the inside
			// alpha toward the outside alpha, so they read as the shadowed edges.
			LinearGradientBrush bottomBrush = new LinearGradientBrush(bottomBounds,dark,darker,LinearGradientMode.Vertical);
			Point[] bottomPolygon = new Point[4];
			bottomPolygon[0] = new Point(_insetWidth,height-_insetWidth);
			bottomPolygon[1] = new Point(width-_insetWidth,height-_insetWidth);
			// The inner edge sits one pixel lower than the band's top so the bottom face does not
			// overlap the row the top face ends on.
			bottomPolygon[2] = new Point(width-_bevelWidth-_insetWidth,height-_bevelWidth-_insetWidth+1);
			bottomPolygon[3] = new Point(_bevelWidth+_insetWidth,height-_bevelWidth-_insetWidth+1);
			g.FillPolygon(bottomBrush,bottomPolygon);
				

			Rectangle rightBounds = new Rectangle(new Point(width-_bevelWidth-_insetWidth,0),verticalSize);
			// Each new LinearGradientBrush replaces the reference without disposing the previous
			// brush; only the last one, for the left face, is disposed below.
			bottomBrush = new LinearGradientBrush(rightBounds,dark,darker,LinearGradientMode.Horizontal);
			Point[] rightPolygon = new Point[4];
			rightPolygon[0] = new Point(width-_insetWidth,_insetWidth);
			rightPolygon[1] = new Point(width-_insetWidth,height-_insetWidth);
			// The inner edge is moved in by one pixel, matching the bottom face, so the shaded
			// faces meet without a doubled row.
			rightPolygon[2] = new Point(width-_bevelWidth-_insetWidth+1,height-_bevelWidth-_insetWidth);
			rightPolygon[3] = new Point(width-_bevelWidth-_insetWidth+1,_bevelWidth+_insetWidth);
			g.FillPolygon(bottomBrush,rightPolygon);

			PercentageChanged(50);

			horizontalSize -= new Size(0,2);
			verticalSize -= new Size(2,0);

			// The top and left bounds start at the inset, but their size is still the full width
			// or height.
			Rectangle topBounds = new Rectangle(new Point(_insetWidth,_insetWidth),horizontalSize);
			// The top and left faces use the highlight colour in the reverse order, from the
			// outside alpha to the inside alpha, so the lit edges mirror the shadowed ones.
			bottomBrush = new LinearGradientBrush(topBounds,lighter,light,LinearGradientMode.Vertical);
			Point[] topPolygon = new Point[4];
			topPolygon[0] = new Point(_insetWidth,_insetWidth);
			topPolygon[1] = new Point(width-_insetWidth,_insetWidth);
			// The inner corners stop at bevel plus inset minus one, the counterpart of the +1 on
			// the bottom face.
			topPolygon[2] = new Point(width-_bevelWidth-_insetWidth,_bevelWidth+_insetWidth-1);
			topPolygon[3] = new Point(_bevelWidth+_insetWidth,_bevelWidth+_insetWidth-1);
			g.FillPolygon(bottomBrush,topPolygon);

			Rectangle leftBounds = new Rectangle(new Point(_insetWidth,_insetWidth),verticalSize);
			bottomBrush = new LinearGradientBrush(leftBounds,lighter,light,LinearGradientMode.Horizontal);
			Point[] leftPolygon = new Point[4];
			leftPolygon[0] = new Point(_insetWidth,_insetWidth);
			leftPolygon[1] = new Point(_insetWidth,height-_insetWidth);
			leftPolygon[2] = new Point(_bevelWidth+_insetWidth-1,height-_bevelWidth-_insetWidth);
			leftPolygon[3] = new Point(_bevelWidth+_insetWidth-1,_bevelWidth+_insetWidth);
			g.FillPolygon(bottomBrush,leftPolygon);

			// clean up
			bottomBrush.Dispose();

			// clean up g
			g.Dispose();

			// update exif info
			ExifProperties.CopyImageProperties(bitmap,formattedBitmap);

			MessageChanged("Bevel complete");
			PercentageChanged(100);

			return formattedBitmap;
		}

		/// <summary>
		/// The method which finishes the image processing sequence and disposes of any resources used in an image processing action. 
		/// </summary>
		public void Dispose()
		{}

		/// <summary>
		/// The post-processing method which is called after the <see cref="Apply"/> chain of methods.
		/// </summary>
		public void PostProcessing()
		{
		}

		/// <summary>
		/// Check to see if the bevel action is valid.
		/// <para>A valid bevel will return true.</para>
		/// </summary>
		/// <returns>A boolean indicating whether the bevel instance is valid and can be used safely. (This will always be true for a bevel)</returns>
		public bool IsValid()
		{
			// Check for any required conditions
			return true;
		}

		/// <summary>
		/// Not Implemented.
		/// </summary>
		public void Initialise()
		{}

		/// <summary>
		/// Not Implemented.
		/// </summary>
		public void AddCustomVariables()
		{
			// Add any custom variables
			if(_variables != null)
			{
			}
		}
	}
}
