using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

using GalsaDex.Framework.Common;
using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Common.Converters;
using BooleanConverter = GalsaDex.Framework.Common.Converters.BooleanConverter;
using GalsaDex.Framework.Common.Types;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.Interfaces.Imaging;
using GalsaDex.Framework.Imaging.PropertyDependencies;
using GalsaDex.Framework.Imaging.Converters;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;

namespace GalsaDex.Framework.Imaging.Processors
{
	/// <summary>
	/// A processor that applies a text overlay to an image.
	/// </summary>
	[Serializable]
	public class TextOverlay : ProcessorUsingMarginsAndAlignment, IImageProcessor
	{
		private string				_text = "";

		private Font				_font = new Font("Arial",12F);

		private Color				_textColour = Color.Black;

		private Boolean				_antialias = true;

		private Single				_rotation = 0.0F;

		private TextAlignment		_textAlignment = TextAlignment.Left;

		private Boolean				_stretchOverlay = false;

		private ScreenMeasurement	_stretchWidth = new ScreenMeasurement(100,ScreenUnits.Percent);

		private ScreenMeasurement	_stretchHeight = new ScreenMeasurement(100,ScreenUnits.Percent);

		private ResizeMethod		_stretchMethod = ResizeMethod.HighQualityBicubic;

		private Boolean				_textShadow = false;

		private Int32				_shadowBlurLevel = 0;

		private Int32				_shadowOffSet = 0;

		private Color				_shadowColour = Color.White;

		private ContentAlignment	_shadowPosition = ContentAlignment.BottomRight;

		/// <summary>
		/// Initialises a new instance of the <see cref="TextOverlay"/> class.
		/// </summary>
		public TextOverlay()
		{
			// The default text is non-empty, so a new instance passes IsValid.
			_text = _gu.GetText("Type your text here");
		}

		/// <summary>
		/// Initialises a new instance of the <see cref="TextOverlay"/> class.
		/// </summary>
		/// <param name="text">The text that should be displayed.</param>
		/// <param name="font">The font to use.</param>
		/// <param name="antialias">If true the overlay text will have smooth edges.</param>
		/// <param name="textColour">The text colour.</param>
		/// <param name="rotation">The angle of rotation.</param>
		/// <param name="textAlignment">The alignment of the overlay text.</param>
		/// <param name="position">The position that the overlay should appear on the image.</param>
		/// <param name="leftMargin">The left margin.</param>
		/// <param name="rightMargin">The right margin.</param>
		/// <param name="topMargin">The top margin.</param>
		/// <param name="bottomMargin">The bottom margin.</param>
		public TextOverlay(System.String text, Font font, Color textColour, Boolean antialias, Single rotation, TextAlignment textAlignment, ContentAlignment position, ScreenMeasurement leftMargin, ScreenMeasurement rightMargin, ScreenMeasurement topMargin, ScreenMeasurement bottomMargin)
		{
			// The checked setters, such as Rotation, throw here for out-of-range arguments, so
			// construction fails instead of storing them.
			this.Text = text;
			this.Font = font;
			this.TextColour = textColour;
			this.Antialias = antialias;
			this.Rotation = rotation;
			this.TextAlignment = textAlignment;
			this.Position = position;
			this.LeftMargin = leftMargin;
			this.RightMargin = rightMargin;
			this.TopMargin = topMargin;
			this.BottomMargin = bottomMargin;
		}

		[PropertyInfo("Name",
			 "The name of this image procesing action.",
			 "Standard")]
		public System.String Name
		{
			get { return "Text Watermark"; }
		}

		[PropertyInfo("Description",
			 "A description of what this image procesing action will do.",
			 "Standard")]
		public System.String Description
		{
			get { return "Overlays some text on top of your image as a watermark."; }
		}

		[PropertyInfo("Category Path",
			 "A suggested category of this image processing action.",
			 "Standard")]
		public System.String CategoryPath
		{
			get { return "Watermark"; }
		}

		/// <summary>
		/// The text that should overlay the image.
		/// </summary>
		[PropertyInfo(typeof(TextOverlay), 
			 "Text",
			 "The text that should overlay the image",
			 "Basic Settings", 0, false, true)]
		public System.String Text
		{
			get
			{
				return _text;
			}
			set
			{
				_text = value;
			}
		}

		/// <summary>
		/// The font of the text overlay.
		/// </summary>
		[PropertyInfo(typeof(TextOverlay), 
			 "Font",
			 "The font of the text overlay",
			 "Basic Settings", 1)]
		public Font Font
		{
			get
			{
				return _font;
			}
			set
			{
				_font = value;
			}
        }

        /// <summary>
        /// The text colour.
        /// </summary>
        [PropertyInfo(typeof(TextOverlay), 
             "Text Colour",
             "The colour of the text overlay.",
             "Basic Settings", 2)]
        public Color TextColour
		{
			get
			{
				return _textColour;
			}
			set
			{
				_textColour = value;
			}
		}

		/// <summary>
		/// The alignment of the overlay text.
		/// </summary>
		[PropertyInfo(typeof(TextOverlay), 
			 "Text Alignment",
			 "The alignment of the overlay text.",
			 "Basic Settings", 3)]
		public TextAlignment TextAlignment
		{
			get
			{
				return _textAlignment;
			}
			set
			{
				_textAlignment = value;
			}
		}

		/// <summary>
		/// The number of degrees to rotate the text by between 0 and 360.
		/// </summary>
		[PropertyInfo(typeof(TextOverlay), 
			 "Rotation",
			 "The number of degrees to rotate the text by between 0 and 360",
			 "Advanced Settings", 4, 0, 360, 1, "degrees")]
		public Single Rotation
		{
			get
			{
				return _rotation;
			}
			set
			{
				// The range 0 to 360 matches the editor limits in the attribute. Values outside it
				// throw, and the stored rotation stays unchanged.
				if(value < 0 || value > 360)
				{
					throw new InvalidPropertyValueException(String.Format("The rotation value '{0}' is invalid, it must be a number between 0 and 360.",value.ToString()),this);
				}
				else
				{
					_rotation = value;
				}
			}
		}

        /// <summary>
        /// Should the overlay text be drawn with smooth antialiased edges?
        /// </summary>
        [PropertyInfo(typeof(TextOverlay), 
             "Antialias",
             "Should the overlay text be drawn with smooth antialiased edges?",
             "Advanced Settings", typeof(BooleanConverter), 5)]
        public Boolean Antialias
		{
			get
			{
				return _antialias;
			}
			set
			{
				_antialias = value;
			}
		}

		/// <summary>
		/// Should the overlay text be stretched relative to the image?
		/// </summary>
		[PropertyInfo(typeof(TextOverlay), 
			 "Stretch",
			 "Should the overlay text be stretched relative to the image?",
			 "Advanced Settings", typeof(BooleanConverter), typeof(TextOverlayStretchDependency), 6)]
		public Boolean Stretch
		{
			get
			{
				return _stretchOverlay;
			}
			set
			{
				_stretchOverlay = value;
            }
        }

        /// <summary>
        /// Should the overlay text have a shadow?
        /// </summary>
        [PropertyInfo(typeof(TextOverlay), 
             "Shadow",
             "Should the overlay text have a shadow?",
             "Advanced Settings", typeof(BooleanConverter), typeof(TextOverlayShadowDependency), 7)]
        public Boolean Shadow
		{
			get
			{
				return _textShadow;
			}
			set
			{
				_textShadow = value;
			}
		}

		/// <summary>
		/// Defines the stretch width of the overlay text.
		/// </summary>
		[PropertyInfo(typeof(TextOverlay), 
			 "Stretch Width",
			 "Defines the stretch width of the overlay text.",
			 "Stretch Settings", 8, (Double)1, Int32.MaxValue, 1.0)]
		public ScreenMeasurement StretchWidth
		{
			get
			{
				return _stretchWidth;
			}
			set
			{
				_stretchWidth = value;
			}
		}

		/// <summary>
		/// Defines the stretch height of the overlay text.
		/// </summary>
		[PropertyInfo(typeof(TextOverlay), 
			 "Stretch Height",
			 "Defines the stretch height of the overlay text.",
			 "Stretch Settings", 9, (Double)1, Int32.MaxValue, 1.0)]
		public ScreenMeasurement StretchHeight
		{
			get
			{
				return _stretchHeight;
			}
			set
			{
				_stretchHeight = value;
			}
		}

		/// <summary>
		/// Determines the method that is used to stretch the text.
		/// </summary>
		[PropertyInfo(typeof(TextOverlay), 
			 "Stretch Method",
			 "Determines the method that is used to stretch the text.",
			 "Stretch Settings", typeof(ResizeMethodConverter), 10)]
		public ResizeMethod StretchMethod
		{
			get
			{
				return _stretchMethod;
			}
			set
			{
				_stretchMethod = value;
			}
		}		

        /// <summary>
        /// The amount of blur the shadow should have between 0 and 5.
        /// </summary>
        [PropertyInfo(typeof(TextOverlay), 
             "Shadow Blur",
             "The amount of blur the shadow should have between 0 and 5",
             "Shadow Settings", 11, 0, 5, 1)]
        public Int32 ShadowBlurLevel
		{
			get
			{
				return _shadowBlurLevel;
			}
			set
			{
				// Matches the 0 to 5 range given in the attribute. The same value is passed
				// straight to DropShadow.BlurLevel.
				if(value < 0 || value > 5)
				{
					throw new InvalidPropertyValueException(String.Format("The shadow blur value '{0}' is invalid, it must be a number between 0 and 5.",value.ToString()),this);
				}
				else
				{
					_shadowBlurLevel = value;
				}
			}
		}

        /// <summary>
        /// The amount the shadow is offset from the text between 0 and 100.
        /// </summary>
        [PropertyInfo(typeof(TextOverlay), 
             "Shadow Offset",
             "The amount the shadow is offset from the text between 0 and 100",
             "Shadow Settings", 12, 0, 100, 1, "pixels_lowercase")]
        public Int32 ShadowOffset
		{
			get
			{
				return _shadowOffSet;
			}
			set
			{
				// One offset value is used for both the horizontal and vertical shadow offset in
				// Apply.
				if(value < 0 || value > 100)
				{
					throw new InvalidPropertyValueException(String.Format("The shadow offset value '{0}' is invalid, it must be a number between 0 and 100.",value.ToString()),this);
				}
				else
				{
					_shadowOffSet = value;
				}
			}
		}

		/// <summary>
		/// The colour of the text shadow.
		/// </summary>
		[PropertyInfo(typeof(TextOverlay), 
			 "Shadow Colour",
			 "The colour of the text shadow.",
			 "Shadow Settings", 13)]
		public Color ShadowColour
		{
			get
			{
				return _shadowColour;
			}
			set
			{
				_shadowColour = value;
			}
		}

		/// <summary>
		/// The position of the shadow relative to the text.
		/// </summary>
		[PropertyInfo(typeof(TextOverlay), 
			 "Shadow Position",
			 "The position of the shadow relative to the text.", 
			 "Shadow Settings", typeof(ContentAlignmentConverter), 14)]
		public ContentAlignment ShadowPosition
		{
			get
			{
				return _shadowPosition;
			}
			set
			{
				_shadowPosition = value;
			}
		}		

		#region IProcessor Members

		/// <summary>
		/// Performs any processing before the first applied operation.
		/// </summary>
		public void PreProcessing()
		{
		}

		#endregion

		#region IOperation Members

		/// <summary>
		/// Applies the operation to the bitmap passed in.
		/// </summary>
		/// <param name="bitmap">The bitmap to operate on.</param>
		/// <param name="region">The region of the bitmap to operate on. Set to null for whole image.</param>
		/// <returns>The operated on bitmap.</returns>
		public override Bitmap Apply(Bitmap bitmap, Region region)
		{
			// Clear the aborted flag
			_stopping = false;

			// Report 0% progress
			this.PercentageChanged(0);

			this.MessageChanged("Preparing image...");

			// Variable tags are expanded before the emptiness test, so text made only of tags that
			// expand to nothing takes the copy-only branch.
			String use_text = VariableUtils.ReplaceVariableTags(_text, _variables);

			// Empty text must not reach MakeTextBitmap, which throws on an empty string.
			if(use_text.Length > 0)
			{
				// Get the image dimensions

				Int32 image_width = bitmap.Width;

				Int32 image_height = bitmap.Height;

				// Make a new bitmap for the finished results, do it this way rather than use the Copy function
				// to preserve pixel formats like 16 bit depth.

				Bitmap final = CopyAndFormatBitmap(bitmap);

				// This graphics object is owned here and disposed after both draws. It is also
				// passed into MakeTextBitmap, but only as the surface used for measuring.
				Graphics final_graphics = Graphics.FromImage(final);

				// Clearing to transparent first means the final pixels come only from the two
				// DrawImage calls below.
				final_graphics.Clear(Color.Transparent);

				// Make a new bitmap to do the text on

				this.MessageChanged("Preparing text...");

				// Takes the source pixel format so the text bitmap matches the image depth.
				Bitmap text_bitmap = MakeTextBitmap(use_text,_font,final_graphics,_textAlignment,_antialias, _textColour, bitmap.PixelFormat);

				Int32 text_bitmap_width = text_bitmap.Width;

				Int32 text_bitmap_height = text_bitmap.Height;
				
				//== If we want a shadow, add it now

				if(_textShadow == true)
				{
					DropShadow drop_shadow = new DropShadow();
					drop_shadow.Shadow = _shadowColour;
					drop_shadow.VerticalOffSet = _shadowOffSet;
					drop_shadow.HorizontalOffSet = _shadowOffSet;
					drop_shadow.BlurLevel = _shadowBlurLevel;
					drop_shadow.Position = _shadowPosition;
					drop_shadow.Mode = DropShadowMode.UseTransparencyMask;

					// The shadow bitmap can be larger than the text by the offset, so the width
					// and height are read back from it and not kept from the text.
					Bitmap shadow = drop_shadow.Apply(text_bitmap);

					// Each step below disposes its input and then takes over the result, so only
					// one intermediate bitmap is alive at a time.
					text_bitmap.Dispose();

					text_bitmap_width = shadow.Width;

					text_bitmap_height = shadow.Height;

					text_bitmap = shadow;
				}

				//== Rotate the text?

				if(_rotation > 0.0F)
				{
					// Rotating usually enlarges the bounding box. The corners are filled
					// transparent so they do not cover the image.
					Rotate rotate_op = new Rotate(_rotation, RotateMode.Manual, RotateDirection.Clockwise, Color.Transparent);

					Bitmap rotated_text_bitmap = rotate_op.Apply(text_bitmap);

					text_bitmap.Dispose();

					// We need the text bitmap size so that it can be aligned

					text_bitmap_width = rotated_text_bitmap.Width;

					text_bitmap_height = rotated_text_bitmap.Height;

					text_bitmap = rotated_text_bitmap;
				}

				//== Stretch The Text if need be

				if(_stretchOverlay == true)
				{
					this.MessageChanged("Stretching the text...");

					// When the unit is not Percent, the value is used directly as pixels.
					Int32 stretch_width = _stretchWidth.Value;

					if(_stretchWidth.Unit == ScreenUnits.Percent)
					{
						// With a width of 50% on an 800-pixel image, this gives Math.Round(0.5 *
						// 800), which is 400 pixels.
						stretch_width = (Int32)System.Math.Round((_stretchWidth.Value / 100.0F) * image_width);
					}

					Int32 stretch_height = _stretchHeight.Value;

					if(_stretchHeight.Unit == ScreenUnits.Percent)
					{
						stretch_height = (Int32)System.Math.Round((_stretchHeight.Value / 100.0F) * image_height);
					}

					Resize op = new Resize();

					op.Method = _stretchMethod;

					// BestFit fits the text inside the stretch box while keeping its aspect ratio,
					// so the result may be smaller than the box in one dimension.
					op.Mode = ResizeMode.BestFit;			

					op.ScreenWidth = new ScreenMeasurement(stretch_width, ScreenUnits.Pixels);

					op.ScreenHeight = new ScreenMeasurement(stretch_height, ScreenUnits.Pixels);

					Bitmap stretched_text = op.Apply(text_bitmap);

					text_bitmap.Dispose();

					text_bitmap = stretched_text;

					// We need the processed text bitmap size so that it can be aligned

					text_bitmap_width = text_bitmap.Width;

					text_bitmap_height = text_bitmap.Height;					
				}

				// Progress is only reported at 0, 50 and 100; the halfway mark comes after all the
				// text preparation.
				this.PercentageChanged(50);

				this.MessageChanged("Overlaying text...");

				// Convert margins to actual coordinates

				Margins converted_margins = this.ConvertMarginsToCoordinates(image_width,image_height);

				// Get the boundary rectangle that the text will occupy

				Rectangle source_boundary = new Rectangle(0,0,text_bitmap_width,text_bitmap_height);

				// Determine position for the text image, overlay it

				Point destination_top_left = new Point(0,0);

				// Placement is based on the final text size after shadow, rotation and stretching,
				// so this must run after all three.
				destination_top_left = this.GetObjectsTopLeftPosition(source_boundary,converted_margins,destination_top_left); 
				
				// Painted onto a surface that was cleared to transparent, so the source pixels
				// show through unchanged before the text is laid over them.
				final_graphics.DrawImage(bitmap,0,0,image_width,image_height);
				// Drawn at its own pixel size with no scaling, so the overlay keeps the dimensions
				// left after the shadow, rotation and stretch steps.
				final_graphics.DrawImage(text_bitmap ,new Rectangle(destination_top_left.X, destination_top_left.Y , text_bitmap.Width,text_bitmap.Height),0,0,text_bitmap.Width,text_bitmap.Height,GraphicsUnit.Pixel);
				
				text_bitmap.Dispose();

				final_graphics.Dispose();

				this.MessageChanged("Text overlay complete");

				// Display 100% progress

				this.PercentageChanged(100);

				// Return the finished bitmap

				return final;
			}
			else
			{
				// No text to overlay so just return copy of bitmap

				this.PercentageChanged(100);

				// The copy-only branch still returns a new bitmap in the same format, so callers
				// can always dispose the input.
				return this.CopyAndFormatBitmap(bitmap);
			}
		}

		/// <summary>
		/// Measure the width and height of a string when it is overlaid on an image in pixels. The pixel format defines
        /// depth etc. 
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="font">The font.</param>
        /// <param name="textAlignment">The text alignment.</param>
        /// <param name="antialias">If true, antialias the edges of the text.</param>
        /// <param name="pixelFormat">The pixel format.</param>
        /// <returns></returns>
		public static Size MeasureString(String text, Font font, TextAlignment textAlignment, Boolean antialias, PixelFormat pixelFormat)
		{
			// Empty text measures 0 by 0 without rendering anything, which avoids the exception in
			// MakeTextBitmap.
			if(text.Length == 0)
			{
				return new Size(0,0);
			}
			else
			{
				// Make a dummy 1x1 bitmap to reference for the Graphics for measuring in

				Bitmap dummy_bitmap = new Bitmap(1,1,pixelFormat);

				Graphics graphics = Graphics.FromImage(dummy_bitmap);

				// The colour does not matter here, because only the cropped size is returned.
				Bitmap text_bitmap = MakeTextBitmap(text,font,graphics,textAlignment, antialias, Color.Black, pixelFormat);

				Size result = new Size(text_bitmap.Width,text_bitmap.Height);

				text_bitmap.Dispose();

				graphics.Dispose();

				dummy_bitmap.Dispose();

				return result;
			}
		}

		/// <summary>
		/// Renders the specified text to a bitmap and crops it to the drawn text.
		/// </summary>
		/// <param name="textToMeasure">The text to measure.</param>
		/// <param name="font">The font to use.</param>
		/// <param name="graphics">The graphics object to use as a reference.</param>
		/// <param name="textAlignment">The alignment of the text.</param>
		/// <param name="antialias">If true, anti-alias the text.</param>
        /// <param name="textColour">The text colour</param>
		/// <returns>A bitmap of the text.</returns>
		private static Bitmap MakeTextBitmap(String textToMeasure, Font font, Graphics graphics, TextAlignment textAlignment, Boolean antialias, Color textColour, PixelFormat pixelFormat)
		{
			// Empty text is rejected before measuring, because a zero size would make the Bitmap
			// constructor fail. Both callers check the length first.
			if(textToMeasure.Length == 0)
			{
				throw new System.Exception("Unable to generate text bitmap because the text string is empty.");
			}

			// Get the width and height

			SizeF text_size = graphics.MeasureString(textToMeasure, font);

			// Measured with the default format, while drawing below uses GenericTypographic, so
			// the two widths can differ. The drawing bitmap therefore only needs to be large
			// enough, not exact.
			Int32 width = (Int32)(text_size.Width);

			Int32 height = (Int32)(text_size.Height);

			// Caculate the position to draw the text for the bitmap

			PointF final_text_position = new PointF(0.0F,0.0F);

			// Process the alignment

			// For the alignment we have to do one trick. We need the text bitmap to be exactly the width of the text,
			// BUT the DrawString command always draws the text inside a box. If we are going to right align the text,
			// we need to draw it at the full bitmap width, so that it is drawn right aligned in the bitmap. If the
			// DrawTexts position was at 0,0 then drawing right align in the text bitmap would draw the text where
			// it wouldn't normally be right aligned (If the width of the string was within the font height and width 
			// itself). Similarly for centre align, we need to draw it at the center of the bitmap using half its
			// width (ignoring any empty space at the edges) which is done by working this out from the fonts actual
			// width (a single character) divided by 2.

			//== Set the default, and change later if need be

			StringFormat string_format = new StringFormat(StringFormat.GenericTypographic);

			// Keeps the text against the top edge, so vertical placement does not depend on the
			// measured height.
			string_format.LineAlignment = StringAlignment.Near;

			if(textAlignment == TextAlignment.Centre)
			{
				string_format.Alignment = StringAlignment.Center;

				// Centre alignment draws around X, so X is put at half the measured width to keep
				// the centred text inside the bitmap. With a width of 151, X is Math.Round(75.5),
				// which is 76.
				final_text_position.X = (Single)System.Math.Round(width / 2f);
			}
			else if(textAlignment == TextAlignment.Right)
			{
				string_format.Alignment = StringAlignment.Far;

				// Right alignment ends the text at X, so X is set to the full measured width to
				// keep the text from running off the left edge.
				final_text_position.X = (Single)width;
			}
			else // left
			{
				string_format.Alignment = StringAlignment.Near;
			}

			//== Make the new bitmap

			Bitmap text_bitmap = new Bitmap(width, height, pixelFormat);

			Graphics text_graphics = Graphics.FromImage(text_bitmap);

			//== Set the background to transparent, this will allow the autocrop
			//== step to find the edges

			text_graphics.Clear(Color.Transparent);

			//== Set whether the text should be anti-aliased

			if(antialias == true)
			{
				// When antialias is false the hint is left at its default and not forced off.
				text_graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
			}

			// The brush is created inline and is never disposed.
			text_graphics.DrawString(textToMeasure, font,new SolidBrush(textColour), final_text_position, string_format);

			text_graphics.Dispose();

			//== Autocrop the text bitmap

			AutoCrop autocrop = new AutoCrop(Color.Transparent,0,false);

			// Trims the bitmap to the drawn glyphs, so callers get the tight size of the text, not
			// the box that MeasureString reports.
			Bitmap cropped_text = autocrop.Apply(text_bitmap);

			text_bitmap.Dispose();

			//== Return the bitmap

			return cropped_text;
		}


		/// <summary>
		/// Disposes of any resources.
		/// </summary>
		public void Dispose()
		{
		}		

		/// <summary>
		/// Performs any processing after the last applied operation e.g. statistics reporting.
		/// </summary>
		public void PostProcessing()
		{
		}

		/// <summary>
		/// Check that the settings are valid. THIS SHOULD NEVER BECOME INVALID ON ITS OWN!! DON'T RELY ON THIS!!
		/// </summary>
		/// <returns>This method raises an exception if the values are invalid but always returns true.</returns>
		public Boolean IsValid()
		{
			// When validation fails, this relies on ThrowException to stop execution. If it
			// returns, the method still returns true.
			if(_text.Length == 0)
			{
				this.ThrowException(new InvalidOperationSettingsException(_gu.GetText("The text field cannot be left blank."), this));
			}

			return true;
		}


		/// <summary>
		/// Perform any processing that must be performed before first use after constructing.
		/// </summary>
		public void Initialise()
		{
		}

		/// <summary>
		/// Adds any variables for this operation. This should be called once only. Add all the variables you provide
		/// to the Variables feild. Always call the base method first.
		/// </summary>
		public void AddCustomVariables()
		{
			if(this._variables != null)
			{
			}
		}

		#endregion
	}
}
