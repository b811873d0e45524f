using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.ComponentModel;

using GalsaDex.Framework.Imaging.IO;
using GalsaDex.Framework.Imaging.Converters;
using GalsaDex.Framework.Imaging.PropertyDependencies;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Framework.Interfaces.Imaging;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.Imaging.Exif;


namespace GalsaDex.Framework.Imaging.Processors
{
	/// <summary>
	/// Draws a border of your choice around an image
	/// </summary>
	[Serializable()]
	public class Border : ImageProcessor, IImageProcessor
	{
        /// <summary>
        /// Constructor used for serialization deserialization
        /// </summary>
        public Border()
            : base()
        {
        }

        /// <summary>
        /// Values go through the property setters, so the same range checks apply here. An
        /// out-of-range thickness, rotation or opacity throws during construction.
        /// </summary>
        public Border(BorderMode mode, Color borderColour, string borderImageFilePath, float borderImageRotation, int imageBorderOpacity, int thickness, bool overlay)
            : base()
        {
            Mode = mode;
            BorderColour = borderColour;
            BorderImageFilePath = borderImageFilePath;
            BorderImageRotation = borderImageRotation;
            ImageBorderOpacity = imageBorderOpacity;
            Thickness = thickness;
            Overlay = overlay;
        }

        /// <summary>
        /// The supplied bitmap is owned by this instance from now on. It is disposed on Dispose or
        /// when BorderImage is replaced.
        /// </summary>
        public Border(BorderMode mode, Color borderColour, Bitmap borderImage, float borderImageRotation, int imageBorderOpacity, int thickness, bool overlay)
            : base()
        {
            Mode = mode;
            BorderColour = borderColour;
            BorderImage = borderImage;
            BorderImageRotation = borderImageRotation;
            ImageBorderOpacity = imageBorderOpacity;
            Thickness = thickness;
            Overlay = overlay;
        }

        #region IOperation Members

        /// <summary>
        /// The name of the operation
        /// </summary>
        [Common.PropertyInfo.PropertyInfo("Name", "The name of this image procesing action.", "Standard")]
		public string Name
		{
			get
			{
				// Display text is passed through the globalisation utility so it can be
				// translated.
				return _gu.GetText("Border");	
			}
		}

		/// <summary>
		/// The description of the operation
		/// </summary>
        [Common.PropertyInfo.PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard")]
		public string Description
		{
			get
			{
				return _gu.GetText("Adds a border of your choice around the image");
			}
		}

        /// <summary>
        /// A suggested category path of this operation
        /// </summary>
        [Common.PropertyInfo.PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard")]
        public string CategoryPath
        {
            get
            {
                return _gu.GetText("Effects");
            }
        }

        #endregion

        #region IImageProcessor Members


        /// <summary>
        /// This is hidden from the property grid and can only be set in code.
        /// </summary>
        [Browsable(false)]
        public Bitmap BorderImage
        {
            get
            {
                return _borderImage;
            }
            set
            {
                // The instance owns the bitmap it holds, so the previous one is disposed when it
                // is replaced.
                if (_borderImage != null)
                {
                    _borderImage.Dispose();
                    _borderImage = null;
                }

                _borderImage = value;
            }
        }


    
        #endregion



        #region Image Processing Implementation

        /// <summary>
		/// Performs any required pre-proccessing that is needed e.g. verifying parameters or 
		/// calculating ahead of time.
		/// </summary>
		public void PreProcessing()
		{
		}

		/// <summary>
		/// Processes the supplied image
		/// </summary>
		/// <param name="bitmap">The image to process</param>
		/// <param name="region">The region within the image to process</param>
		/// <returns>A processed image</returns>
		public override Bitmap Apply(Bitmap bitmap, Region region)
		{
			
            // The stop flag is reset at the start of each run, so a stop request from an earlier
            // image does not carry over.
            _stopping = false;
            
			PercentageChanged(0);

            SolidBrush squareBrush = null;
            
            TextureBrush textureBrush = null;
            
            if (_mode == BorderMode.Colour)
            {
                // prepare a colour brush
                squareBrush = new SolidBrush(_borderColour);
            }
            else
            {
                // prepare an image brush
                Bitmap imageBrush = null;
                // A bitmap supplied in code takes precedence over the file path.
                if (_borderImage == null)
                {
                    // Attempt to load in the image file
                    string borderImageFilePath = VariableUtils.ReplaceVariableTags(_borderImageFilePath, _variables);

                    if (borderImageFilePath.Length == 0)
                    {
                        ThrowException(new GalsaDex.Framework.WorkFlowManagement.Exceptions.ProcessingException(_gu.GetText("A border image was not supplied."), this));
                    }

                    // The file is only read when it exists; a missing file is reported instead of
                    // being loaded.
                    if (!File.Exists(borderImageFilePath))
                    {
                        ThrowException(new GalsaDex.Framework.WorkFlowManagement.Exceptions.ProcessingException(_gu.GetText("The border file does not exist."), this));
                    }
                    else
                    {
                        try
                        {
                            MessageChanged(_gu.GetText("Loading border image..."));

                            ImageReader irb = new ImageReader();
                            imageBrush = irb.Read(borderImageFilePath);

                            MessageChanged(_gu.GetText("Border image loaded"));
                        }
                        catch (Exception)
                        {
                            ThrowException(new GalsaDex.Framework.WorkFlowManagement.Exceptions.ProcessingException(string.Format(_gu.GetText("Unable to load the border image file '{0}'."), borderImageFilePath), this));
                        }
                    }
                }
                else
                {
                    // Use the image provided
                    imageBrush = _borderImage;
                }


                MessageChanged(_gu.GetText("Preparing border image..."));

                // Attempt to alter the transparency using a colour matrix
                float opacity = 0;
                if (_borderImageOpacity > 0)
                {
                    // With the setter's 1 to 100 range, 75 becomes 0.75 and 100 leaves the texture
                    // fully opaque.
                    opacity = (float)_borderImageOpacity / (float)100;
                }

                ImageAttributes ia = new ImageAttributes();
                // This is the identity matrix except for the alpha row, so each texture pixel
                // keeps its colour and has its alpha multiplied by the opacity. An opacity of 0.75
                // turns alpha 255 into about 191.
                float[][] flc2 ={
									new float[]{1, 0, 0, 0, 0},
									new float[]{0, 1, 0, 0, 0},
									new float[]{0, 0, 1, 0, 0},
									new float[]{0, 0, 0, opacity, 0},
									new float[]{0, 0, 0, 0, 1}
								};

                ColorMatrix cm2 = new ColorMatrix(flc2);
                ia.SetColorMatrix(cm2, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

                // prepare the brush
                textureBrush = new TextureBrush(imageBrush, new Rectangle(0, 0, imageBrush.Width, imageBrush.Height), ia);
                // Tiling repeats the image along all four strips, so the border image can be
                // smaller than the border.
                textureBrush.WrapMode = System.Drawing.Drawing2D.WrapMode.Tile;

                // rotate it
                textureBrush.RotateTransform(_borderImageRotation);

                // A bitmap loaded from file is only needed to build the brush.
                if (imageBrush != _borderImage)
                {
                    imageBrush.Dispose();
                }
            }

            // border and image loaded
            PercentageChanged(50);

            MessageChanged(_gu.GetText("Processing image..."));

            // Drawing is done from a formatted copy, and the new canvas takes that copy's pixel
            // format.
            Bitmap bitmapClone = base.CopyAndFormatBitmap(bitmap);
          
            int imageWidth = bitmapClone.Width;
            int imageHeight = bitmapClone.Height;

            Bitmap updatedImage = null;

            // translation variable for x and y values
            Point offset = new Point(0, 0);

            // if its an overlay
            if (_overlay)
            {
                // use the image width and height
                updatedImage = new Bitmap(imageWidth, imageHeight, bitmapClone.PixelFormat);
            }
            else
            {
                // use the image width and height plus the thickness of border twice
                updatedImage = new Bitmap(imageWidth + (_thickness * 2), imageHeight + (_thickness * 2), bitmapClone.PixelFormat);
                offset.X = _thickness;
                offset.Y = _thickness;
            }

            // copy the exif properties over to the updated image
            ExifProperties.CopyImageProperties(bitmap, updatedImage);

            // copy the image
            Graphics graphics = Graphics.FromImage(updatedImage);
            // The canvas starts transparent. Where a texture is drawn below 100% opacity, the
            // picture edges show through in overlay mode and transparency shows through otherwise.
            graphics.Clear(Color.Transparent);
            graphics.DrawImage(bitmapClone, offset.X, offset.Y, imageWidth, imageHeight);

            // Draw the border
            Region borderRegion = new Region();
            // A new Region starts out infinite, so it must be emptied before the strips are added.
            // Without this, the fill would cover the whole canvas, picture included.
            borderRegion.MakeEmpty();

            // Draw top
            borderRegion.Union(new Rectangle(0, 0, updatedImage.Width, _thickness));

            // Draw left
            borderRegion.Union(new Rectangle(0, 0, _thickness, updatedImage.Height));

            // Draw bottom
            borderRegion.Union(new Rectangle(0, updatedImage.Height - _thickness, updatedImage.Width, _thickness));

            // Draw right
            borderRegion.Union(new Rectangle(updatedImage.Width - _thickness, 0, _thickness, updatedImage.Height));

            if (_mode == BorderMode.Colour)
            {
                graphics.FillRegion(squareBrush, borderRegion);
            }
            else
            {
                graphics.FillRegion(textureBrush, borderRegion);
            }

            graphics.Dispose();

            bitmapClone.Dispose();

            if (textureBrush != null)
            {
                textureBrush.Dispose();
            }

			MessageChanged(_gu.GetText("Border complete"));

			PercentageChanged(100);

			return updatedImage;
		}

		/// <summary>
		/// Performs any required post-proccessing that is needed e.g. cleaning up memory
		/// used during the image processing.
		/// </summary>
		public void Dispose()
		{
            // dispose image border, if its set
            if (_borderImage != null)
            {
                // This releases a bitmap that was supplied through the constructor or the property
                // as well, so callers must not use it afterwards.
                _borderImage.Dispose();
                _borderImage = null;
            }
		}

		/// <summary>
		/// Performs any required post-proccessing that is needed e.g. cleaning up memory
		/// used during the image processing.
		/// </summary>
		public void PostProcessing()
		{
		}

		#endregion

		#region IOperation Members

		/// <summary>
		/// Determines whether all of the assigned properties for this operation have a valid value
		/// </summary>
		/// <returns>A bool confirming whether the properties have valid entries or not</returns>
		public bool IsValid()
		{
            if (_mode == BorderMode.Image)
            {
                // In image mode an empty path fails validation before any run, unless a bitmap is supplied.
                if (_borderImage == null && _borderImageFilePath.Length == 0)
                {
                    ThrowException(new InvalidOperationSettingsException(_gu.GetText("You have selected the border mode to be of type 'Image'. The border image path cannot be left blank."), this));
                }
            }

			return true;
		}

		#endregion

        #region Properties

        /// <summary>
        /// The style to draw the border
        /// </summary>
        [Common.PropertyInfo.PropertyInfo(typeof(Border), "Mode", "Determines the type of border to add to your images.", "Basic Settings", typeof(BorderModeConverter), typeof(BorderModeDependency), 0)]
        public BorderMode Mode
        {
            set
            {
                _mode = value;
            }

            get
            {
                return _mode;
            }
        }

        /// <summary>
        /// The thickness of the border
        /// </summary>
        [Common.PropertyInfo.PropertyInfo(typeof(Border), "Thickness", "The thickness of the border in pixels. Valid values are a whole number greater than zero.", "Basic Settings", null, 1, 1, Int32.MaxValue, 1, "pixels_lowercase")]
        public int Thickness
        {
            set
            {
                // A thickness of zero would leave no border to draw, so the smallest allowed value
                // is one pixel.
                if (value < 1)
                {
                    // eak! duff value, throw exception
                    throw new InvalidPropertyValueException(String.Format(_gu.GetText("The thickness value '{0}' is invalid, it must be a whole number greater than zero."), value.ToString()), this);
                }

                _thickness = value;
            }

            get
            {
                return _thickness;
            }
        }

        /// <summary>
        /// Determines whether the border should overlay the image or wrap around it
        /// </summary>
        [Common.PropertyInfo.PropertyInfo(typeof(Border), "Overlay Border", "Should the border overlay the image?", "Basic Settings", typeof(Common.Converters.BooleanConverter), 2)]
        public bool Overlay
        {
            set
            {
                _overlay = value;
            }

            get
            {
                return _overlay;
            }
        }

        /// <summary>
        /// The colour of the border
        /// </summary>
        [Common.PropertyInfo.PropertyInfo(typeof(Border), "Border Colour", "The colour of the border to add to the image", "Colour Border Settings", null, 3)]
        public Color BorderColour
        {
            set
            {
                _borderColour = value;
            }

            get
            {
                return _borderColour;
            }
        }

        /// <summary>
        /// The location of the image to use to fill the border
        /// </summary>
        [Common.PropertyInfo.PropertyInfo(typeof(Border), "Image Path", "The file path of the image to use to fill the border.", "Image Border Settings", null, 4, typeof(Common.UserInterfaceHints.ImageFilePathForOpeningHint))]
        public string BorderImageFilePath
        {
            set
            {
                _borderImageFilePath = value;
            }

            get
            {
                return _borderImageFilePath;
            }
        }

        /// <summary>
        /// The number of degrees to rotate the border image
        /// </summary>
        [Common.PropertyInfo.PropertyInfo(typeof(Border), "Image Rotation", "The number of degrees to rotate the border image by between 0 and 360", "Image Border Settings", null, 5, 0, 360, 1, "degrees")]
        public float BorderImageRotation
        {
            set
            {
                // Both ends of the range are accepted, and 0 and 360 give the same orientation.
                if ((value < 0) || (value > 360))
                {
                    throw new InvalidPropertyValueException(String.Format(_gu.GetText("The border image rotation value '{0}' is invalid, it must be a number between 0 and 360."), value.ToString()), this);
                }

                _borderImageRotation = value;
            }

            get
            {
                return _borderImageRotation;
            }
        }

        /// <summary>
        /// The percentage of opacity of the border image
        /// </summary>
        [Common.PropertyInfo.PropertyInfo(typeof(Border), "Image Opacity", "The percentage of opacity of the image border between 1 and 100", "Image Border Settings", null, 6, 1, 100, 1, "%")]
        public int ImageBorderOpacity
        {
            set
            {
                // Zero is rejected, so an image border is always at least faintly visible.
                if ((value < 1) || (value > 100))
                {
                    throw new InvalidPropertyValueException(String.Format(_gu.GetText("The border opacity value '{0}' is invalid, it must be a whole number between 1 and 100."), value.ToString()), this);
                }

                _borderImageOpacity = value;
            }

            get
            {
                return _borderImageOpacity;
            }
        }

        #endregion

        #region Variables and Properties

        /// <summary>
        /// The defaults give a one-pixel black colour border that enlarges the canvas, and a fully
        /// opaque texture if image mode is chosen.
        /// </summary>
        private BorderMode _mode = BorderMode.Colour;
        private Color _borderColour = Color.Black;
        private Bitmap _borderImage = null;    
        private string _borderImageFilePath = "";
        private float _borderImageRotation = 0;
        private int _borderImageOpacity = 100;
        private int _thickness = 1;
        private bool _overlay = false;
        private GalsaDex.Framework.Common.Globalization.GlobalizationUtils _gu = new Common.Globalization.GlobalizationUtils();

        #endregion

        #region IProcessor Members

        /// <summary>
        /// Performs any required initialisation
        /// </summary>
        public void Initialise()
        {
        }

        /// <summary>
        /// Adds any custom variables to the variable list for use by filenaming etc
        /// </summary>
        public void AddCustomVariables()
        {
            if (_variables != null)
            {
            }
        }

        #endregion

    }

}
