using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using GalsaDex.Framework.Common.Maths;
using GalsaDex.Framework.Imaging.Exif;
using GalsaDex.Framework.Imaging.IO;

namespace GalsaDex.Framework.Imaging
{
	/// <summary>
	/// Provides a set of useful imaging orientated utilities.
	/// </summary>
	public abstract class ImagingUtils
	{
		#region Public Static Methods
		/// <summary>
		/// Copies and converts the bitmap to a format of Format32bppArgb.
		/// </summary>
		/// <param name="bitmap">The bitmap to format.</param>
		/// <returns>The new bitmap.</returns>
		public static Bitmap CopyAndFormatBitmap(Bitmap bitmap)
		{
			return CopyAndFormatBitmap(bitmap, PixelFormat.Format32bppArgb, Color.Transparent);
		}
		
		/// <summary>
		/// Copies and converts the bitmap specified in to the format
		/// specified, setting any non drawn pixels (such as those where
		/// alpha is less than 255 or rotate etc.) to the given background
		/// colour.
		/// </summary>
		/// <param name="bitmap"></param>
		/// <param name="format"></param>
		/// <param name="background"></param>
		/// <returns></returns>
		public static Bitmap CopyAndFormatBitmap(Bitmap bitmap, PixelFormat format, Color background)
		{
			// When the format already matches, a clone is returned and the background colour is
			// not applied.
			if (bitmap.PixelFormat == format)
			{
				return (Bitmap)bitmap.Clone();
			}
			
			Bitmap temp = new Bitmap(bitmap.Width, bitmap.Height, format);
			
			Graphics graphics = Graphics.FromImage(temp);
			graphics.PageUnit= GraphicsUnit.Pixel;
			// Clearing first means pixels that are transparent or undrawn in the source take the
			// background colour.
			graphics.Clear(background);
			graphics.DrawImage(bitmap, 0, 0, bitmap.Width, bitmap.Height);
			graphics.Dispose();
			
			ExifProperties.CopyImageProperties(bitmap, temp);
			
			return temp;
		}
		
		/// <summary>
		/// This is the maximum distance that can be between two colours, it's
		/// based on the black and white colours, i.e. the distance of these two
		/// colours represents the maximum distance two colours can be from each
		/// other.
		/// </summary>
		public static float MaxDistanceBetweenTwoColours
		{
			get { 
				// Roughly the straight-line distance from black to white: sqrt(3 * 255 * 255) is
				// about 441.67. It matches only the accurate (square-rooted) distance, not the
				// squared one.
				return 441f; 
			}
		}
		
		/// <summary>
		/// Gets the 'distance' between two RGB colours, this is
		/// used for comparison. This is the 'fast' method that does
		/// not apply a square distance, but instead just treats
		/// the distance between the pixels as three vectors.
		/// </summary>
		/// <param name="r1">Red 1</param>
		/// <param name="g1">Green 1</param>
		/// <param name="b1">Blue 1</param>
		/// <param name="r2">Red 2</param>
		/// <param name="g2">Green 2</param>
		/// <param name="b2">Blue 2</param>
		/// <returns>The distance between the two given colours</returns>
		public static int GetDistanceBetween2RGBColours(int r1, int g1, int b1, int r2, int g2, int b2)
		{
			return GetDistanceBetween2RGBColours(r1, g1, b1, r2, g2, b2, false);
		}
		
		/// <summary>
		/// Gets the 'distance' between two RGB colours, this is
		/// used for comparison. The accurate parameters allows you to
		/// decide whether an accurate (but slower) distance calculation is
		/// made, by looking at the square distance between the colours.
		/// </summary>
		/// <param name="r1">Red 1</param>
		/// <param name="g1">Green 1</param>
		/// <param name="b1">Blue 1</param>
		/// <param name="r2">Red 2</param>
		/// <param name="g2">Green 2</param>
		/// <param name="b2">Blue 2</param>
		/// <param name="accurate">Whether to get an accurate, square, distance
		/// between the colours</param>
		/// <returns>The distance between the two given colours</returns>
		public static int GetDistanceBetween2RGBColours(int r1, int g1, int b1, int r2, int g2, int b2, bool accurate)
		{
			// Truncated to an integer, so accurate distances lose their fraction.
			return (int)GetDistanceBetween2Colours(r1,g1,b1,r2,g2,b2,accurate);
		}
		
		
		/// <summary>
		/// Gets the 'distance' between two colours, the values given are
		/// the x,y,z co-ordinates of the values. This is
		/// used for comparison. The accurate parameters allows you to
		/// decide whether an accurate (but slower) distance calculation is
		/// made, by looking at the square distance between the colours.
		/// </summary>
		/// <param name="x1">Red 1</param>
		/// <param name="y1">Green 1</param>
		/// <param name="z1">Blue 1</param>
		/// <param name="x2">Red 2</param>
		/// <param name="y2">Green 2</param>
		/// <param name="z2">Blue 2</param>
		/// <param name="accurate">Whether to get an accurate, square, distance
		/// between the colours</param>
		/// <returns>The distance between the two given colours</returns>
		public static float GetDistanceBetween2Colours(float x1, float y1, float z1, float x2, float y2, float z2, bool accurate)
		{
			float xd = x1 - x2;
			float yd = y1 - y2; 
			float zd = z1 - z2;
			// Without the accurate flag this is the squared distance, for example black to white
			// gives 195075, so the two modes must not be compared with each other.
			float distance = (xd * xd) + (yd * yd) + (zd * zd);	
			
			// The slower method
			if (accurate)
			{
				distance = (float)Math.Sqrt(distance);	
			}
			
			return distance;
		}


		/// <summary>
		/// Caps the number at the minimum and maximum value if the 
		/// number passed is outsite this range.
		/// </summary>
		/// <param name="number">The number to check.</param>
		/// <param name="min">The minimum value allowed.</param>
		/// <param name="max">The maxmimim allowed.</param>
		/// <returns>The number within the range.</returns>
		public static float CapNumber(float number, float min, float max) 
		{
			if (number > max) 
			{
				return max;
			} 
			else if (number < min) 
			{
				return min;
			} 
			else 
			{
				return number;
			}
		}

		/// <summary>
		/// Caps the number at the minimum and maximum value if the 
		/// number passed is outsite this range.
		/// </summary>
		/// <param name="number">The number to check.</param>
		/// <param name="min">The minimum value allowed.</param>
		/// <param name="max">The maxmimim allowed.</param>
		/// <returns>The number within the range.</returns>
		public static int CapNumber(int number, int min, int max) 
		{
			if (number > max) 
			{
				return max;
			} 
			else if (number < min) 
			{
				return min;
			} 
			else 
			{
				return number;
			}
		}
		
		/// <summary>
		/// This converts the colour from its HSB value into a .NET Color value.
		/// </summary>
		/// <param name="h">The hue.</param>
		/// <param name="s">The saturation.</param>
		/// <param name="b">The bightness.</param>
		/// <returns>A RGB color representing the hue, saturation and brightness.</returns>
		public static Color ConvertHSBToRGB(float h, float s, float b)
		{
			int r = 0;
			int g = 0;
			int bl = 0;
		
			// Zero saturation is grey: b = 0.5 gives 128 for each channel after rounding.
			if (s == 0)
			{
				// Low saturation = grayscale
				r = (int)Math.Round(b * 255);
				g = (int)Math.Round(b * 255);
				bl = (int)Math.Round(b * 255);
			}
			else
			{	
				float v1 = 0;
				float v2 = 0;

                // Standard HSL step. Hue, saturation and brightness are expected in the range 0 to
                // 1, since hue is shifted by one third per channel.
                if (b < 0.5)
				{
					v2 = b * ( 1 + s );
				}
				else
				{
					v2 = ( b + s ) - ( s * b );
				}
				
				v1 = 2 * b - v2;
	
				// Red is sampled one third ahead in hue and blue one third behind; HueToRGB wraps
				// the shifted value back into the 0 to 1 range.
				r = (int)Math.Round(255 * HueToRGB( v1, v2, h + (0.33333334f)));
				g = (int)Math.Round(255 * HueToRGB( v1, v2, h ));
				bl = (int)Math.Round(255 * HueToRGB( v1, v2, h - (0.33333334f)));
			}			
		
			return Color.FromArgb(r, g, bl);
		}	
		#endregion
		
		#region Private Methods
		private static float HueToRGB(float v1, float v2, float vH)
		{
			// Wraps the hue by a single step only, so input is assumed to be at most one unit
			// outside 0 to 1.
			if (vH < 0)
			{
				vH ++;
			}
	
			if (vH > 1)
			{
				vH --;
			}
			
			if ((6 * vH) < 1)
			{
				return (v1 + (v2 - v1)  * 6 * vH);
			}
			
			if ((2 * vH) < 1)
			{
				return (v2);
			}
			
			if ((3 * vH) < 2)
			{
				return (v1 + (v2 - v1) * ((0.6666667f) - vH) * 6);
			}
			
			return v1;
		}
		#endregion

		#region Public Static Rotation Methods
		/// <summary>
		/// Gets the size required for the specified object rotated at the specified value. 
		/// Will also return the location of the top most corner, i.e. it's most top-left point.
		/// </summary>
		/// <param name="degrees">The angle to be rotated, in degrees.</param>
		/// <param name="width">The width of the object being rotated.</param>
		/// <param name="height">The height of the object being rotated.</param>
		/// <param name="point">The top most point, when the object is rotated.</param>
		/// <returns>The suggested size should the object be rotated.</returns>
		public static Size GetBoundsAndPositionOfRotatedObject(float degrees, int width, int height, ref Point point)
		{
			// Point is always reset, so any value the caller passes in is ignored.
			Size newSize = new Size(0, 0);
			point = new Point(0,0);
			
			// Only exact values from 0 to 360 are handled as special cases; an angle outside that
			// range falls into the last branch.
			if (degrees == 0 || degrees == 360)
			{
				newSize.Width = width;
				newSize.Height = height;
				
				return newSize;
			}
			
			// Handle 90 degree angle.
			if (degrees == 90)
			{
				newSize.Width = height;
				newSize.Height = width;
				
				// The point is the rotated position of the original top-left corner. At 90 degrees
				// it moves to the right edge, at (height, 0).
				point.X = newSize.Width;
				
				return newSize;
			}
			
			// Handle 180 degree angle.
			if (degrees == 180)
			{
				newSize.Width = width;
				newSize.Height = height;

				point.X = newSize.Width;				
				point.Y = newSize.Height;
				
				return newSize;
			}

			// Handle 270 degree angle.
			if (degrees == 270)
			{
				newSize.Width = height;
				newSize.Height = width;

				point.Y = newSize.Height;
				
				return newSize;
			}
			
			// Not a special case.
			int rotatedWidth = 0;
			int rotatedHeight = 0;
			
			// Calculate the size when the image is rotated...
			double tempOpposite = 0;
			double tempAdjacent = 0;

			double tempYOpposite = 0;
			double tempYAdjacent = 0;


			// 0--90 degrees
			if (degrees > 0 && degrees < 90)
			{
				rotatedWidth = (int)Trigonometry.CalculateAdjacent(degrees, width);
				// The +1 makes up for truncating each side length down to a whole pixel.
				rotatedWidth += (int)Trigonometry.CalculateAdjacent(90-degrees, height) + 1;

				tempOpposite = Trigonometry.CalculateOpposite(degrees, width);
				tempAdjacent = Trigonometry.CalculateAdjacent(degrees, height);

				rotatedHeight = (int)(tempOpposite + tempAdjacent) + 1;
				
				point.X = (int)Trigonometry.CalculateAdjacent(90-degrees, height);
			}

			// 90--180 degrees		
			else if (degrees > 90 && degrees < 180)
			{
				rotatedHeight = (int)Trigonometry.CalculateAdjacent(degrees - 90, width);
				rotatedHeight += (int)Trigonometry.CalculateAdjacent(180 - degrees, height) + 1;
			
				tempYOpposite = Trigonometry.CalculateOpposite(degrees - 90, width);
				tempYAdjacent = Trigonometry.CalculateAdjacent(degrees - 90, height);

				rotatedWidth = (int)(tempYOpposite + tempYAdjacent) + 1;

				point.X = rotatedWidth;
				point.Y = (int)Trigonometry.CalculateAdjacent(180 - degrees, height);
			}

			// 180--270 degrees		
			else if (degrees > 180 && degrees < 270)
			{
				rotatedWidth = (int)Trigonometry.CalculateAdjacent(270 - degrees, height);
				rotatedWidth += (int)Trigonometry.CalculateAdjacent(degrees - 180, width) + 1;

				tempOpposite = Trigonometry.CalculateOpposite(270 - degrees, height);
				tempAdjacent = Trigonometry.CalculateAdjacent(270 - degrees, width);
				 
				rotatedHeight = (int)(tempOpposite + tempAdjacent) + 1;

				point.X = (int)Trigonometry.CalculateAdjacent(degrees - 180, width);
				point.Y = rotatedHeight;
			}
						
			// 270--360 (0) degrees		
			else
			{
				rotatedHeight = (int)Trigonometry.CalculateAdjacent(360 - degrees, height);
				rotatedHeight += (int)Trigonometry.CalculateAdjacent(degrees - 270, width) + 1;

				tempYOpposite = Trigonometry.CalculateOpposite(360 - degrees, height);
				tempYAdjacent = Trigonometry.CalculateAdjacent(360 - degrees, width);
				 
				rotatedWidth = (int)(tempYOpposite + tempYAdjacent) + 1;
				
				point.Y = (int)Trigonometry.CalculateAdjacent(degrees - 270, width);
			}

			newSize.Width = rotatedWidth;
			newSize.Height = rotatedHeight;
			
			return newSize;
		}
		
		/// <summary>
		/// Autodetects the rotation required for Exif enabled images.
		/// </summary>
		/// <param name="bitmap">The bitmap to be rotated.</param>
		/// <returns>The rotation required to rotate this image correctly.</returns>
		public static RotateFlipType DetectRotation(Bitmap bitmap)
		{
			RotateFlipType orientation = RotateFlipType.RotateNoneFlipNone;
			
			// Exif based rotation?
			switch(ExifProperties.GetImageProperty(bitmap, ExifPropertyTags.Orientation))
			{
				// Exif orientation values 1 to 8 are mapped to the rotate or flip that shows the
				// image upright; a missing or unknown value means no rotation.
				case "1":
					orientation = RotateFlipType.RotateNoneFlipNone;
					break;
				case "2":
					orientation = RotateFlipType.RotateNoneFlipX;
					break;
				case "3":
					orientation = RotateFlipType.Rotate180FlipNone;
					break;
				case "4":
					orientation = RotateFlipType.Rotate180FlipX;
					break;
				case "5":
					orientation = RotateFlipType.Rotate90FlipX;
					break;
				case "6":
					orientation = RotateFlipType.Rotate90FlipNone;		
					break;
				case "7":
					orientation = RotateFlipType.Rotate270FlipX;
					break;
				case "8":
					orientation = RotateFlipType.Rotate270FlipNone;
					break;
				default:
					orientation = RotateFlipType.RotateNoneFlipNone;
					break;
			}
		
			return orientation;
		}
	
        /// <summary>
        /// Performs a lossless jpeg rotation on the specified file.
        /// </summary>
        /// <param name="openFilePath">Open file path.</param>
        /// <param name="saveFilePath">Save file path.</param>
        /// <param name="rotateType">Rotation to perform.</param>
        /// <param name="autoDetect">True to use the image EXIF data to decide on the rotation, otherwise the rotation specified will be performed.</param>
        /// <param name="updateOrientationExif">True to reset the EXIF orientation of the saved image.</param>
        public static void LosslessJpegRotation(string openFilePath, string saveFilePath, RotateFlipType rotateType, bool autoDetect, bool updateOrientationExif)
        {
            Image orig = Image.FromFile(openFilePath);

            // If required, decide what rotation is required.
            if (autoDetect)
            {
                rotateType = DetectRotation((Bitmap)orig);
            }

            // Check this isn't a 'no rotate' and the 'autodetect' hasn't come back with a rotation type.
            if (rotateType != RotateFlipType.RotateNoneFlipNone)
            {
                // Prepare
                long value = (long)EncoderValue.TransformRotate90;
                bool rotateInMemory = false;

                // Plain rotations and single flips map to one jpeg transform; a rotate combined
                // with a flip is applied to the image in memory instead.
                switch (rotateType)
                {
                    case RotateFlipType.Rotate90FlipNone:
                        value = (long)EncoderValue.TransformRotate90;
                        break;

                    case RotateFlipType.Rotate180FlipNone:
                        value = (long)EncoderValue.TransformRotate180;
                        break;

                    case RotateFlipType.Rotate270FlipNone:
                        value = (long)EncoderValue.TransformRotate270;
                        break;

                    case RotateFlipType.RotateNoneFlipX:
                        value = (long)EncoderValue.TransformFlipHorizontal;
                        break;

                    case RotateFlipType.Rotate180FlipX:
                        value = (long)EncoderValue.TransformFlipVertical;
                        break;

                    case RotateFlipType.Rotate90FlipX:
                    case RotateFlipType.Rotate270FlipX:
                        rotateInMemory = true;
                        break;
                }

                Encoder encoder = Encoder.Transformation;
                EncoderParameters encoderParameters = new EncoderParameters(1);
                encoderParameters.Param[0] = new EncoderParameter(encoder, value);
                ImageCodecInfo encoderInfo = ImageWriter.GetCodecInfo("image/jpeg");
                if (rotateInMemory)
                {
                    orig.RotateFlip(rotateType);
                    encoderParameters = null;
                }
                if (updateOrientationExif)
                {
                    ExifProperties.SetImageProperty((Bitmap)orig, ExifPropertyTags.Orientation, "1");
                }
                
                // Check we are overwriting and so need to save to a temp file.
                if (openFilePath.ToLower() == saveFilePath.ToLower())
                {
                    string tempFilePath = openFilePath + ".temp";

                    orig.Save(tempFilePath, encoderInfo, encoderParameters);

                    // Release
                    orig.Dispose();
                    orig = null;

                    // Forces any remaining file handles to be finalised before the file is
                    // deleted.
                    GC.Collect();

                    // Remove the current file.
                    File.Delete(openFilePath);

                    // Rename the new file.
                    File.Move(tempFilePath, openFilePath);

                }
                else
                {
                    orig.Save(saveFilePath, encoderInfo, encoderParameters);
                    // Release
                    orig.Dispose();
                    orig = null;

                    GC.Collect();

                }

            }
            else
            {
                // Release
                orig.Dispose();
                orig = null;

                GC.Collect();

                // There is no rotation specified, what do we do?
                
                // Check we are overwriting...
                if (openFilePath.ToLower() == saveFilePath.ToLower())
                {
                    // Overwrite, so no need to do anything!    
                }
                else
                {
                    // Copy the extra file over so we have an image that needs no rotation.
                    File.Copy(openFilePath, saveFilePath, true);
                }
            }

        }
		#endregion
	}
}
