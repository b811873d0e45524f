/*
 * Distorts an image with two sine waves: each column is shifted vertically by a wave that varies
 * along x, and each row horizontally by a wave that varies along y. CreateWaveDisplacementMap
 * measures the highest and lowest value of each wave, enlarges the canvas by those spreads and
 * stores an offset pair for every output pixel. Apply walks the enlarged grid, subtracts each
 * pixel's offsets to find a source position, samples there with the chosen smoothing and writes
 * the colour. Reads outside the source use the Background colour, and _stopping ends the walk
 * early.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using GalsaDex.Framework.Imaging;
using GalsaDex.Framework.Common.Maths;
using GalsaDex.Framework.Interfaces.Imaging;
using GalsaDex.Framework.Imaging.Exif;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;

namespace GalsaDex.Framework.Imaging.Processors
{
    [Serializable]
	public class Wave : ImageProcessor, IImageProcessor
	{
		/// <summary>
		/// Bicubic and Bilinear average neighbouring pixels; any other value reads the single
		/// nearest pixel.
		/// </summary>
		private WaveSmoothing _smoothing = WaveSmoothing.Bilinear;
		/// <summary>
		/// A zero wave length disables that wave whatever its amplitude, so with these defaults the
		/// map is all zeros and the canvas keeps its size.
		/// </summary>
		private int _horizontalWaveLength = 0;
		private int _verticalWaveLength = 0;
		/// <summary>
		/// Peak offset in pixels; the canvas grows on that axis by the wave's rounded spread, up to
		/// twice this value.
		/// </summary>
		private int _horizontalAmplitude = 0;
		private int _verticalAmplitude = 0;
		/// <summary>
		/// Handed to the FastBitmap for reads that fall outside the source.
		/// </summary>
		private Color _background = Color.White;

		#region Constructors
		public Wave()
		{
		}

		/// <summary>
		/// Assigns through the properties so the negative-value checks also apply here.
		/// </summary>
		public Wave(WaveSmoothing smoothing,
			int horizontalWaveLength,
			int verticalWaveLength,
			int horizontalAmplitude,
			int verticalAmplitude,
			Color background)
		{
			Smoothing = smoothing;
			HorizontalWaveLength = horizontalWaveLength;
			VerticalWaveLength = verticalWaveLength;
			HorizontalAmplitude = horizontalAmplitude;
			VerticalAmplitude = verticalAmplitude;
			Background = background;
		}
		#endregion		
	
		#region Properties
		[GalsaDex.Framework.Common.PropertyInfo.PropertyInfo(
				 "Name", 
				 "The name of this image procesing action.", 
				 "Standard", 
				 null)] 
		public string Name
		{
			get
			{
				return "Wave";
			}
		}

		[GalsaDex.Framework.Common.PropertyInfo.PropertyInfo(
				 "Description", 
				 "A description of what this image procesing action will do.", 
				 "Standard", 
				 null)] 
		public string Description
		{
			get
			{
				return "Distorts the image by sending a vertical and horizontal wave through it.";
			}
		}

		[GalsaDex.Framework.Common.PropertyInfo.PropertyInfo(
				 "Category Path",
				 "A suggested category of this image processing action.", 
				 "Standard", 
				 null)] 
		public string CategoryPath
		{
			get
			{
				return "Distortion";	
			}		
		}

		[GalsaDex.Framework.Common.PropertyInfo.PropertyInfo(
				 "Smoothing", 
				 "The smoothing method to apply to the distortion while processing", 
				 "Basic Settings", 
				 null,
				 0)] 
		public WaveSmoothing Smoothing
		{
			get
			{
				return _smoothing;
			}
			set
			{
				_smoothing = value;
			}
		}

		[GalsaDex.Framework.Common.PropertyInfo.PropertyInfo(
				 "Horizontal Wave Length", 
				 "The distance in pixel of the horizontal wave length. Valid values are whole numbers greater than or equal to zero.", 
				 "Basic Settings", 
				 null,
				 1,
				 0d,
				 int.MaxValue,
				 1,
				 "pixels_lowercase")] 
		public int HorizontalWaveLength
		{
			get
			{
				return _horizontalWaveLength;
			}
			set
			{
				if (value < 0)
				{
					throw new GalsaDex.Framework.WorkFlowManagement.Exceptions.InvalidPropertyValueException("The horizontal wave length value '" + value.ToString() + "' is invalid, it must be a whole number greater than or equal to zero.", this);
				}
				_horizontalWaveLength = value;
			}
		}

		[GalsaDex.Framework.Common.PropertyInfo.PropertyInfo(
				 "Vertical Wave Length", 
				 "The distance in pixel of the vertical wave length. Valid values are whole numbers greater than or equal to zero.", 
				 "Basic Settings", 
				 null,
				 2,
				 0d,
				 int.MaxValue,
				 1,
				 "pixels_lowercase")] 
		public int VerticalWaveLength
		{
			get
			{
				return _verticalWaveLength;
			}
			set
			{
				if (value < 0)
				{
					throw new GalsaDex.Framework.WorkFlowManagement.Exceptions.InvalidPropertyValueException("The vertical wave length value '" + value.ToString() + "' is invalid, it must be a whole number greater than or equal to zero.", this);
				}
				_verticalWaveLength = value;
			}
		}

		[GalsaDex.Framework.Common.PropertyInfo.PropertyInfo(
				 "Horizontal Amplitude", 
				 "The distance in pixel of the horizontal amplitude. Valid values are whole numbers greater than or equal to zero.", 
				 "Basic Settings", 
				 null,
				 3,
				 0d,
				 int.MaxValue,
				 1,
				 "pixels_lowercase")] 
		public int HorizontalAmplitude
		{
			get
			{
				return _horizontalAmplitude;
			}
			set
			{
				if (value < 0)
				{
					throw new GalsaDex.Framework.WorkFlowManagement.Exceptions.InvalidPropertyValueException("The horizontal amplitude value '" + value.ToString() + "' is invalid, it must be a whole number greater than or equal to zero.", this);
				}
				_horizontalAmplitude = value;
			}
		}

		[GalsaDex.Framework.Common.PropertyInfo.PropertyInfo(
				 "Vertical Amplitude", 
				 "The distance in pixel of the vertical amplitude. Valid values are whole numbers greater than or equal to zero.", 
				 "Basic Settings", 
				 null,
				 4,
				 0d,
				 int.MaxValue,
				 1,
				 "pixels_lowercase")] 
		public int VerticalAmplitude
		{
			get
			{
				return _verticalAmplitude;
			}
			set
			{
				if (value < 0)
				{
					throw new GalsaDex.Framework.WorkFlowManagement.Exceptions.InvalidPropertyValueException("The vertical amplitude value '" + value.ToString() + "' is invalid, it must be a whole number greater than or equal to zero.", this);
				}
				_verticalAmplitude = value;
			}
		}

		[GalsaDex.Framework.Common.PropertyInfo.PropertyInfo(
				 "Background", 
				 "The background colour of the newly exposed canvas due to the distortion of the image.", 
				 "Basic Settings", 
				 null,
				 5)] 
		public Color Background
		{
			get
			{
				return _background;
			}
			set
			{
				_background = value;
			}
		}
		#endregion

		#region Methods
		public void PreProcessing()
		{
		}

		public override Bitmap Apply(Bitmap bitmap, Region region)
		{
			_stopping = false;
			PercentageChanged(0);
			MessageChanged("Preparing image...");

			/* Copy and get properties of bitmap to be processed */
			Bitmap localBitmap = CopyAndFormatBitmap(bitmap);
			int localBitmapWidth = localBitmap.Width;
			int localBitmapHeight = localBitmap.Height;
			int localBitmapTotalPixels = localBitmapWidth * localBitmapHeight;

			/* Percentage counter */
			int i = 1;
			int percent = 0;
			int originalPercent = 0;

			/* fast bitmaps */
			MessageChanged("Creating displacement map...");
			// Indexed [column, row] over the enlarged canvas; each entry holds the offsets to
			// subtract from that output position.
			PointF[,] displacementMap = CreateWaveDisplacementMap(localBitmapWidth, localBitmapHeight);
			
			FastBitmap localFastBitmap = new FastBitmap(localBitmap);
			// newWidth takes the map's second dimension, the enlarged row count, and newHeight its
			// first, the enlarged column count; the loops below use them that way, y over rows and
			// x over columns.
			int newWidth = displacementMap.GetLength(1);
			int newHeight = displacementMap.GetLength(0);
			localFastBitmap.Background = _background;
			// Set before locking, so reads that the displacement pushes past an edge, including
			// negative coordinates, fall under ReturnBackground with _background.
			localFastBitmap.OutsideBoundsReadMode = OutsideBoundsReadMode.ReturnBackground;
			// Locked at the enlarged column count, then the enlarged row count.
			localFastBitmap.LockBitmap(newHeight, newWidth, localBitmap.PixelFormat);

			MessageChanged("Processing image...");
			for (int y = 0; y < newWidth; y++)
			{
				for (int x = 0; x < newHeight; x++)
				{	
					/* Get X and Y movements of the pixel at newX, newY */
					float originalX = displacementMap[x, y].X;
					float originalY = displacementMap[x, y].Y;

					/* apply smoothing */
					byte red = 0;
					byte green = 0;
					byte blue = 0;
					byte alpha = 0;
					if (_smoothing == WaveSmoothing.Bicubic)
					{
						double tX = x - originalX;
						double tY = y - originalY;

						int correctionX = 0;
						int correctionY = 0;
						// A fraction below one half moves the sampled pair back by one: tX 10.3
						// gives columns 9 and 10, tX 10.7 gives 10 and 11, and a whole tX of 10
						// gives 9 and 9, which the check below widens to 9 and 10.
						if (tX - Math.Floor(tX) < 0.5)
						{
							correctionX = 1;
						}
						if (tY - Math.Floor(tY) < 0.5)
						{
							correctionY = 1;
						}

						int rectX1 = (int)Math.Floor(tX) - correctionX;
						int rectY1 = (int)Math.Floor(tY) - correctionY;
						int rectX2 = (int)Math.Ceiling(tX) - correctionX;
						int rectY2 = (int)Math.Ceiling(tY) - correctionY;

						// Ensures the pair is two adjacent columns and two adjacent rows, a 2 by 2
						// box.
						if (rectX1 == rectX2)
						{
							rectX2++;
						}
						if (rectY1 == rectY2)
						{
							rectY2++;
						}

						int totalRed = 0;
						int totalGreen = 0;
						int totalBlue = 0;
						int totalAlpha = 0;
						int totalPixels = 0;
						// The 2 by 2 box grows by one on every side, so 16 pixels are summed and
						// totalPixels always ends at 16.
						for (int i2 = rectX1 - 1; i2 <= rectX2 + 1; i2++)
						{
							for (int j = rectY1 - 1; j <= rectY2 + 1; j++)
							{
								unsafe
								{
									PixelDataARGB* pixel = localFastBitmap.ReadPixelAtARGB(i2, j);
									totalRed += pixel->Red;
									totalGreen += pixel->Green;
									totalBlue += pixel->Blue;
									totalAlpha += pixel->Alpha;
									totalPixels++;
								}
							}
						}
						
						// Unweighted mean, rounded; a pixel's distance from tX, tY does not affect
						// its weight.
						red = (byte)Math.Round((float)totalRed / (float)totalPixels);
						green = (byte)Math.Round((float)totalGreen / (float)totalPixels);
						blue = (byte)Math.Round((float)totalBlue / (float)totalPixels);
						alpha = (byte)Math.Round((float)totalAlpha / (float)totalPixels);
					}
					else if (_smoothing == WaveSmoothing.Bilinear)
					{
						// Same pair selection as the Bicubic branch.
						double tX = x - originalX;
						double tY = y - originalY;

						int correctionX = 0;
						int correctionY = 0;
						if (tX - Math.Floor(tX) < 0.5)
						{
							correctionX = 1;
						}
						if (tY - Math.Floor(tY) < 0.5)
						{
							correctionY = 1;
						}

						int rectX1 = (int)Math.Floor(tX) - correctionX;
						int rectY1 = (int)Math.Floor(tY) - correctionY;
						int rectX2 = (int)Math.Ceiling(tX) - correctionX;
						int rectY2 = (int)Math.Ceiling(tY) - correctionY;

						if (rectX1 == rectX2)
						{
							rectX2++;
						}
						if (rectY1 == rectY2)
						{
							rectY2++;
						}
						
						unsafe
						{
							PixelDataARGB* a = localFastBitmap.ReadPixelAtARGB(rectX1, rectY1);
							PixelDataARGB* b = localFastBitmap.ReadPixelAtARGB(rectX1, rectY2);
							PixelDataARGB* c = localFastBitmap.ReadPixelAtARGB(rectX2, rectY1);
							PixelDataARGB* d = localFastBitmap.ReadPixelAtARGB(rectX2, rectY2);

							// Equal-weight mean of the four corners: reds 10, 20, 30 and 41 sum to
							// 101, and 101 / 4 = 25.25 rounds to 25.
							red = (byte)Math.Round((float)(a->Red + b->Red + c->Red + d->Red) / 4f);
							green = (byte)Math.Round((float)(a->Green + b->Green + c->Green + d->Green) / 4f);
							blue = (byte)Math.Round((float)(a->Blue + b->Blue + c->Blue + d->Blue) / 4f);
							alpha = (byte)Math.Round((float)(a->Alpha + b->Alpha + c->Alpha + d->Alpha) / 4f);
						}
					}
					else
					{
						unsafe
						{
							// Math.Round defaults to round-half-to-even, so 10.5 goes to 10 and
							// 11.5 to 12.
							PixelDataARGB* originalPixel = localFastBitmap.ReadPixelAtARGB((int)Math.Round(x - originalX), (int)Math.Round(y - originalY));
							red = originalPixel->Red;
							green = originalPixel->Green;
							blue = originalPixel->Blue;
							alpha = originalPixel->Alpha;
						}
						
					}

					/* write pixel to output */
					unsafe
					{
						// The colour is written at the grid position itself; the offsets only
						// change where it is read from.
						PixelDataARGB* newPixel = localFastBitmap.WritePixelAtARGB(x, y);
						newPixel->Red = red;
						newPixel->Green = green;
						newPixel->Blue = blue;
						newPixel->Alpha = alpha;
					}

					// Measured against the source pixel count, not the enlarged grid, and raised
					// only when the integer value changes.
					percent = (int)((float)i / (float)localBitmapTotalPixels * 100);
					if (!(percent == originalPercent))
					{
						PercentageChanged(percent);
						originalPercent = percent;
					}

					i++;
					// On stop, both loops exit and the partly distorted bitmap is still unlocked
					// and returned.
					if (_stopping)
					{
						break;
					}
				}
				if (_stopping)
				{
					break;
				}
			}			
			localFastBitmap.UnlockBitmap();
			Bitmap newLocalBitmap = localFastBitmap.Bitmap;
			
			ExifProperties.CopyImageProperties(bitmap, newLocalBitmap);

			/* clean up and dispose */
			localBitmap.Dispose();
			MessageChanged("Wave complete");
			PercentageChanged(100);

			return newLocalBitmap;
		}

		/// <summary>
		/// Works in two passes: the first samples each wave over the original size to find its
		/// highest and lowest value, and the second fills a map enlarged by those spreads with
		/// offsets raised by the trough depth.
		/// </summary>
		public PointF[,] CreateWaveDisplacementMap(int width, int height)
		{
			// minimumYDisplacement ends holding the vertical wave's highest value and
			// minimumYOffset its lowest; maximumYDisplacement and maximumYOffset hold the
			// horizontal wave's highest and lowest. Each starts at the opposite float extreme so
			// the first sample replaces it.
			float minimumYDisplacement = float.MinValue, minimumYOffset = float.MaxValue, maximumYDisplacement = float.MinValue, maximumYOffset = float.MaxValue;
			float localRadiansY, localRadiansX;
			// The sine factor 90 / (L / 4) equals 360 / L, so a wave length of 40 multiplies
			// ToRadians of the position by 9.
			float tempWaveLengthX = _horizontalWaveLength / 4f;
			float tempWaveLengthY = _verticalWaveLength / 4f;
			float tempAmplitudeX = _horizontalAmplitude;
			float tempAmplitudeY = _verticalAmplitude;
			
			for (int x = 0; x < width; x++)
			{
				/* first we calculate the maximum and minimum Y offsets due to the sinewave */
				if (tempWaveLengthY > 0)
				{
					// Vertical wave as a function of column x, sampled over the original width.
					localRadiansY = tempAmplitudeY * (float)Math.Sin((90d / tempWaveLengthY) * (Trigonometry.ToRadians(x)));
				}
				else
				{
					localRadiansY = 0;
				}

				if (localRadiansY > minimumYDisplacement)
				{
					minimumYDisplacement = localRadiansY;
				}
				if (localRadiansY < minimumYOffset)
				{
					minimumYOffset = localRadiansY;
				}
			}
			for (int y = 0; y < height; y++)
			{
				/* then we calculate the maximum and minimum X offsets due to the sinewave */
				if (tempWaveLengthX > 0)
				{
					// Horizontal wave as a function of row y, sampled over the original height.
					localRadiansX = tempAmplitudeX * (float)Math.Sin((90d / tempWaveLengthX) * (Trigonometry.ToRadians(y)));
				}
				else
				{
					localRadiansX = 0;
				}

				if (localRadiansX > maximumYDisplacement)
				{
					maximumYDisplacement = localRadiansX;
				}
				if (localRadiansX < maximumYOffset)
				{
					maximumYOffset = localRadiansX;
				}
			}

			/* new number of columns is equal to... */
			width = width + (int)Math.Round(Math.Abs(maximumYDisplacement) + Math.Abs(maximumYOffset));
			/* new number of rows is equal to... */
			height = height + (int)Math.Round(Math.Abs(minimumYDisplacement) + Math.Abs(minimumYOffset));

			// The width and height above grew by each wave's rounded spread: amplitude 10 swinging
			// from 10 to -10 adds 20 columns for the horizontal wave or 20 rows for the vertical
			// one.
			PointF[,] newArray = new PointF[width, height];

			/* do actual work */
			for(int x = 0; x < width; x++)
			{
				for(int y = 0; y < height; y++)
				{
					/* calculate sinewave's Y offsets from original coordinates */
					if (tempWaveLengthY > 0)
					{
						// Adding the trough depth makes the lowest measured value 0; with
						// amplitude 10 and trough -10, Y runs from 0 to 20.
						localRadiansY = Math.Abs(minimumYOffset) + tempAmplitudeY * (float)Math.Sin((90d / tempWaveLengthY) * (Trigonometry.ToRadians(x)));
					}
					else
					{
						// Zero wave length gives zero offset, matching the zero spread found in
						// the first pass.
						localRadiansY = 0;
					}
					if (tempWaveLengthX > 0)
					{
						localRadiansX = Math.Abs(maximumYOffset) + tempAmplitudeX * (float)Math.Sin((90d / tempWaveLengthX) * (Trigonometry.ToRadians(y)));
					}
					else
					{
						localRadiansX = 0;
					}

					// X holds the row-driven horizontal offset and Y the column-driven vertical
					// one.
					newArray[x, y].X = localRadiansX;
					newArray[x, y].Y = localRadiansY;
				}
			}

			return newArray;
		}

		public void Dispose()
		{
		}

		public void PostProcessing()
		{
		}

		/// <summary>
		/// No extra checks; the setters already reject negative values.
		/// </summary>
		public bool IsValid()
		{
			return true;
		}

		public void Initialise()
		{
		}

		public void AddCustomVariables()
		{
            if (_variables != null)
            {
                /* none needed here... */
            }
		}
		#endregion
	}
}
