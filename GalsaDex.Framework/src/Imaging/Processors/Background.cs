/*
 * Draws a source image on top of a background, either a solid colour or a tiled, rotated, partly
 * transparent image, so the background shows through any transparent pixels. Apply first prepares
 * a brush, then creates a new 32-bit ARGB bitmap that takes the source's image properties, fills
 * it with the brush and draws the source over it. The background image comes either from the
 * BackgroundImage property, which this instance owns and keeps between calls, or from a file path
 * that is loaded afresh on each call and disposed at its end. When the image is not set to fill
 * everything, its size and placement come from the margin and alignment helpers of the base class.
 */
using System;
using System.Xml.Serialization;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Common.UserInterfaceHints;
using GalsaDex.Framework.Imaging.Converters;
using GalsaDex.Framework.Imaging.PropertyDependencies;
using GalsaDex.Framework.Interfaces.Imaging;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;

namespace GalsaDex.Framework.Imaging.Processors
{
	[Serializable]
	public class Background : ProcessorUsingMarginsAndAlignment, IImageProcessor
	{
		/// <summary>
		/// Apply treats any mode other than Colour as an image background.
		/// </summary>
		private BackgroundMode _mode = BackgroundMode.Colour;
		private Color _backgroundColour = Color.White;
		/// <summary>
		/// Owned by this instance: the setter disposes the previous bitmap and Dispose releases the
		/// current one, so callers must not dispose a bitmap after handing it over.
		/// </summary>
		private Bitmap _backgroundImage = null;
		private string _backgroundImageFilePath = "";
		private float _backgroundImageRotation = 0;
		/// <summary>
		/// A percentage from 1 to 100 that the BackgroundImageOpacity setter keeps in range; 100
		/// leaves the image's own alpha unchanged.
		/// </summary>
		private int _backgroundOpacity = 100;
		/// <summary>
		/// True tiles the image over the whole output; false draws a single area the size of the
		/// image, placed by the margins and alignment.
		/// </summary>
		private bool _backgroundImageFillAll = true;

		public Background()
		{
		}

		/// <summary>
		/// Assigns through the property setters, so an out-of-range rotation or opacity throws here
		/// just as it would if set later.
		/// </summary>
		public Background(BackgroundMode mode, Color backgroundColour, string backgroundImageFilePath, float backgroundImageRotation, int backgroundOpacity)
		{
			Mode = mode;
			BackgroundColour = backgroundColour;
			BackgroundImageFilePath = backgroundImageFilePath;
			BackgroundImageRotation = backgroundImageRotation;
			BackgroundImageOpacity = backgroundOpacity;
		}

		public Background(BackgroundMode mode, Color backgroundColour, Bitmap backgroundImage, float backgroundImageRotation, int backgroundOpacity)
		{
			Mode = mode;
			BackgroundColour = backgroundColour;
			BackgroundImage = backgroundImage;
			BackgroundImageRotation = backgroundImageRotation;
			BackgroundImageOpacity = backgroundOpacity;
		}

		#region Properties

		/// <summary>
		/// Gets the name for this image process (task).
		/// </summary>
		/// <returns>The name of this image process.</returns>
		[PropertyInfo("Name", "The name of this image procesing action.", "Standard")]
		public string Name
		{
			get { return _gu.GetText ("Background"); }
		}

		/// <summary>
		/// Gets the description for this image process (task).
		/// </summary>
		/// <returns>The description of this image process.</returns>
		[PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard")]
		public string Description
		{
			get { return _gu.GetText ("Draws the background then the image on top, the background will be seen through any pixel that is at least slightly transparent."); }
		}

		/// <summary>
		/// Gets a suggested category path for providing a category tree menu system
		/// </summary>
		[PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard")]
		public string CategoryPath
		{
			get { return _gu.GetText ("Effects"); }
		}

		/// <summary>
		/// Hidden from property grids because a Bitmap cannot be edited there; the file path
		/// property is the editable route.
		/// </summary>
		[Browsable(false)]
		public Bitmap BackgroundImage
		{
			get { return _backgroundImage; }
			set
			{
				// Replacing the bitmap releases the old one's resources at once; assigning null
				// just clears it.
				if (_backgroundImage != null)
				{
					_backgroundImage.Dispose();
					_backgroundImage = null;
				}

				_backgroundImage = value;
			}
		}

		[PropertyInfo(typeof(Background), "Mode", "Determines the type of background to add to your images.", "Basic Settings", typeof(BackgroundModeConverter), typeof(BackgroundModeDependency), 0)]
		public BackgroundMode Mode
		{
			get { return _mode; }
			set { _mode = value; }
		}

		[PropertyInfo(typeof(Background), "Background Colour", "The colour of the background to add to the image.", "Colour Background Settings", null, 1)]
		public Color BackgroundColour
		{
			get { return _backgroundColour; }
			set { _backgroundColour = value; }
		}

		[PropertyInfo(typeof(Background), "Image Path", "The file path of the image to use as the background.", "Image Background Settings", null, 2, typeof(ImageFilePathForOpeningHint))]
		public string BackgroundImageFilePath
		{
			get { return _backgroundImageFilePath; }
			set { _backgroundImageFilePath = value; }
		}

		[PropertyInfo(typeof(Background), "Image Rotation", "The number of degrees to rotate the background image by between 0 and 360", "Image Background Settings", null, 3, 0d, 360d, 1d, "degrees")]
		public float BackgroundImageRotation
		{
			get { return _backgroundImageRotation; }
			set
			{
				// Both ends are accepted, so 0 and 360 are valid and give the same orientation.
				if (value < 0 || value > 360)
				{
					throw new InvalidPropertyValueException( string.Format (_gu.GetText ("The background image rotation value '{0}' is invalid, it must be a number between 0 and 360."), value.ToString()), this);
				}
				_backgroundImageRotation = value;
			}
		}

		[PropertyInfo(typeof(Background), "Image Opacity", "The percentage of opacity of the background image between 1 and 100", "Image Background Settings", null, 4, 1d, 100d, 1d, "%")]
		public int BackgroundImageOpacity
		{
			get { return _backgroundOpacity; }
			set
			{
				if (value < 1 || value > 100)
				{
					throw new InvalidPropertyValueException( string.Format (_gu.GetText ("The background opacity value '{0}' is invalid, it must be a whole number between 1 and 100."), value.ToString()), this);
				}
				_backgroundOpacity = value;
			}
		}

		[PropertyInfo("Fill Background", "Should the background be totally filled with the image. If so, it will be repeated if too small. If not, the background will be limited to the size of the background image.", "Image Background Settings", null, 5)]
		public bool BackgroundImageFillAll
		{
			get { return _backgroundImageFillAll; }
			set { _backgroundImageFillAll = value; }
		}
		#endregion

		#region IImageProcessor Members

		public void PreProcessing()
		{

		}

		public override Bitmap Apply(Bitmap bitmap, Region region)
		{
			_stopping = false;
			PercentageChanged ( 0 );

			SolidBrush solidBrush = null;
			TextureBrush textureBrush = null;
			Bitmap backgroundImage = null;

			#region prepare background
			if (_mode == BackgroundMode.Colour)
			{
				solidBrush = new SolidBrush(_backgroundColour);
			}
			else
			{
				// A preset bitmap takes precedence, and the path is read only when no bitmap was
				// supplied.
				if (_backgroundImage == null)
				{
					// Variable tags are resolved on every call, so the file can differ for each
					// processed image.
					string backgroundImageFilePath = VariableUtils.ReplaceVariableTags(_backgroundImageFilePath, _variables);

					if (backgroundImageFilePath.Length == 0)
					{
						ThrowException(new ProcessingException(_gu.GetText ("A background image was not supplied."), this));
					}

					// A missing file and an unreadable file give different messages, and the
					// second one names the resolved path.
					if ( ! System.IO.File.Exists ( backgroundImageFilePath ) )
					{
						ThrowException(new ProcessingException(_gu.GetText ("The background file does not exist."), this));
					}
					else
					{
						try
						{
							MessageChanged ( _gu.GetText ("Loading background image...") );
							IO.ImageReader imageReader = new IO.ImageReader();
							backgroundImage = imageReader.Read(backgroundImageFilePath);
							MessageChanged ( _gu.GetText ("Background image loaded") );
						}
						catch (Exception)
						{
							ThrowException(new ProcessingException ( string.Format ( _gu.GetText ("Unable to load the background image file '{0}'."), backgroundImageFilePath), this));
						}
					}
				}
				else
				{
					backgroundImage = _backgroundImage;
				}

				MessageChanged ( _gu.GetText ("Preparing background image...") );

				// Converts the percentage to an alpha factor; for example, 40 becomes 0.4.
				float opacity = 0.0F;
				if (_backgroundOpacity > 0)
				{
					opacity = (float)_backgroundOpacity/100;
				}

				ImageAttributes attributes = new ImageAttributes();
				// An identity colour matrix except for the alpha row, which multiplies each
				// pixel's alpha by the opacity factor; at 40%, a fully opaque pixel (alpha 255) is
				// drawn with alpha about 102.
				float[][] values =
				{
					new float[] { 1.0F, 0.0F, 0.0F, 0.0F, 0.0F },
					new float[] { 0.0F, 1.0F, 0.0F, 0.0F, 0.0F },
					new float[] { 0.0F, 0.0F, 1.0F, 0.0F, 0.0F },
					new float[] { 0.0F, 0.0F, 0.0F, opacity, 0.0F },
					new float[] { 0.0F, 0.0F, 0.0F, 0.0F, 1.0F }
				};

				ColorMatrix matrix = new ColorMatrix(values);
				attributes.SetColorMatrix(matrix, ColorMatrixFlag.Default, System.Drawing.Imaging.ColorAdjustType.Bitmap);

				// The brush covers the whole background image and applies the opacity matrix when
				// it is created.
				textureBrush = new TextureBrush(backgroundImage, new Rectangle ( 0,0, backgroundImage.Width, backgroundImage.Height), attributes);
				// Tile wrapping repeats the image when the filled area is larger than it, and
				// RotateTransform turns the pattern around the origin by the set degrees, not the
				// fill rectangle.
				textureBrush.WrapMode = WrapMode.Tile;
				textureBrush.RotateTransform(_backgroundImageRotation);
			}
			#endregion

			PercentageChanged ( 50 );
			MessageChanged ( _gu.GetText ("Processing image...") );

			int width = bitmap.Width;
			int height = bitmap.Height;

			// A 32-bit ARGB target keeps transparency whatever the source pixel format is.
			Bitmap newBitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
			Exif.ExifProperties.CopyImageProperties(bitmap, newBitmap);

			Graphics graphics = Graphics.FromImage(newBitmap);
			// Starting from transparent means that any area the background does not cover stays
			// transparent wherever the source is transparent too.
			graphics.Clear(Color.Transparent);

			if (_mode == BackgroundMode.Colour)
			{
				graphics.FillRectangle(solidBrush, 0, 0, width, height);
			}
			else
			{
				// By default the fill covers the whole output starting at (0,0).
				Point _adjustEdgePoint = new Point(0,0);
				int backgroundWidth = width;
				int backgroundHeight = height;

				// With fill off, the filled area shrinks to the size of one background image, for
				// example 200x100 on an 800x600 output, and its top-left corner comes from the
				// margins and alignment; the texture stays anchored at the bitmap origin rather
				// than at that corner.
				if (_backgroundImageFillAll == false && backgroundImage != null)
				{
					backgroundWidth = backgroundImage.Width;
					backgroundHeight = backgroundImage.Height;
					Rectangle itemRectangle = new Rectangle(0,0,backgroundWidth, backgroundHeight);
					Margins margins = ConvertMarginsToCoordinates(width, height);
					_adjustEdgePoint = GetObjectsTopLeftPosition(itemRectangle, margins, _adjustEdgePoint);
				}

				graphics.FillRectangle(textureBrush, _adjustEdgePoint.X, _adjustEdgePoint.Y, backgroundWidth, backgroundHeight);
			}

			// Drawn last and at full size so that the source lies over the background; its
			// transparent and semi-transparent pixels let the background show through.
			graphics.DrawImage(bitmap, 0, 0, width, height);
			graphics.Dispose();

			if (textureBrush != null)
			{
				textureBrush.Dispose();
			}

			// Only a bitmap loaded from a file during this call is disposed; the bitmap this
			// instance owns is kept for later calls.
			if (backgroundImage != null && backgroundImage != _backgroundImage)
			{
				backgroundImage.Dispose();
			}

			MessageChanged ( _gu.GetText ("Background complete") );
			PercentageChanged ( 100 );
			return newBitmap;
		}

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			if (_backgroundImage != null)
			{
				_backgroundImage.Dispose();
				_backgroundImage = null;
			}
		}

		#endregion

		#region IProcessor Members

		public void PostProcessing()
		{

		}

		public bool IsValid()
		{
			// Image mode needs either a path or a preset bitmap; whether the path exists is
			// checked only in Apply, after variable substitution.
			if (_mode == BackgroundMode.Image && _backgroundImageFilePath.Length == 0 && _backgroundImage == null)
			{
				ThrowException(new InvalidOperationSettingsException(_gu.GetText ("You have selected the background mode to be of type 'Image'. The background image path cannot be left blank."), this));
			}

			return true;
		}

		#endregion

		#region IWorkFlowProcessor Members

		public void Initialise()
		{
		}

		#endregion

		/// <summary>
		/// Adds no variables for later steps to use.
		/// </summary>
		public void AddCustomVariables()
		{
			if (_variables != null)
			{
			}
		}
	}
}
