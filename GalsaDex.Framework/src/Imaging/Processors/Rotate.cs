using System;
using System.Drawing;
using GalsaDex.Framework;
using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Imaging;
using GalsaDex.Framework.Imaging.PropertyDependencies;
using GalsaDex.Framework.Imaging.Converters;
using GalsaDex.Framework.Imaging.Exif;
using GalsaDex.Framework.Interfaces.Imaging;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;
using GalsaDex.Framework.Common.Globalization;

namespace GalsaDex.Framework.Imaging.Processors
{
	//# Rotate
	//! <img src="Rotate_Manual.png"/>
	//!
	//! Rotates the current image by the specified number of degrees.<br/>
	//!
	//! ## Modes
	//! * Manual - Rotates the image by the specified number of degrees.
	//! * Auto - Auto detects the rotation of the image based on EXIF data if it exists.
	[Serializable]
	public class Rotate : ImageProcessor, IImageProcessor
	{
		private float _degrees = 90;
		private RotateMode _mode = RotateMode.Manual;
		private RotateDirection _direction = RotateDirection.Clockwise;
		private Color _background = Color.White;
		private bool _updateOrientationExif = true;
	
		private GlobalizationUtils _gu = new GlobalizationUtils();

		/// <summary>
		/// Constructor.
		/// </summary>
		public Rotate()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public Rotate(float degrees, RotateMode mode, RotateDirection direction, System.Drawing.Color background)
		{
			// Going through the property setters means the degrees range check also applies here.
			this.Degrees = degrees;
			this.Mode = mode;
			this.Direction = direction;
			this.Background = background;
		}
		
		/// <summary>
		/// The name of this image procesing action.
		/// </summary>
		[PropertyInfo("Name", "The name of this image procesing action.", "Standard", null)]
		public string Name
		{ 
			get 
			{
				return _gu.GetText("Rotate");
			}
		}

		/// <summary>
		/// A description of what this image procesing action will do.
		/// </summary>
		[PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard", null)]
		public string Description
		{
			get 
			{
				return _gu.GetText("Rotates the image by a specified number of degrees.");
			}	
		}

		/// <summary>
		/// A suggested category of this image processing action.
		/// </summary>
		[PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard", null)]
		public string CategoryPath
		{	
			get
			{
				return _gu.GetText("Orientation");
			}
		}

		/// <summary>
		/// How the image should be rotated. Auto mode tries to detect the rotation based on the EXIF metadata saved by your camera.
		/// </summary>
		[PropertyInfo(typeof(Rotate), "Mode", "How the image should be rotated. Auto mode tries to detect the rotation based on the EXIF metadata saved by your camera.", "Basic Settings", typeof(RotateModeConverter), typeof(RotateModeDependency), 0)]
		public RotateMode Mode
		{
			get 
			{
				return _mode;
			}
			set 
			{
				_mode = value;
			}
		}

		/// <summary>
		/// Updates the orientation EXIF meta data of the image so it is marked as correctly rotated.
		/// </summary>
		[PropertyInfo(typeof(Rotate), "Update EXIF", "Updates the orientation EXIF meta data of the image so it is marked as correctly rotated.", "Basic Settings", null, 1)]
		public bool UpdateOrientationExif
		{
			get 
			{
				return _updateOrientationExif;
			}
			set 
			{
				_updateOrientationExif = value;
			}
		}

		/// <summary>
		/// The number of degrees to rotate the image by.
		/// </summary>
		[PropertyInfo(typeof(Rotate), "Rotate By", "The number of degrees to rotate the image by.", "Manual Settings", null, 2, 0.1, 359.9, 1d, "degrees")]
		public float Degrees
		{
			get 
			{
				return _degrees;
			}
			set 
			{
				// The limits match the 0.1 to 359.9 range in the property attribute above.
				if(value < 0.1f || value > 359.9f)
				{
					throw new InvalidPropertyValueException(string.Format(_gu.GetText("The degrees value '{0}' is invalid, it must be a number between 0.1 and 359.9."), value.ToString()), this);
				}
				
				_degrees = value;
			}
		}

		/// <summary>
		/// The direction the image should be rotated in.
		/// </summary>
		[PropertyInfo(typeof(Rotate), "Direction", "The direction the image should be rotated in.", "Manual Settings", typeof(RotateDirectionConverter), 3)]
		public RotateDirection Direction
		{
			get 
			{
				return _direction;
			}
			set 
			{
				_direction = value;
			}
		}

		/// <summary>
		/// The colour of the background if it is exposed due to the rotation of the image.
		/// </summary>
		[PropertyInfo(typeof(Rotate), "Background", "The colour of the background if it is exposed due to the rotation of the image.", "Manual Settings", null, 4)]
		public System.Drawing.Color Background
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

		/// <summary>
		/// Called before the image has been loaded.
		/// </summary>
		public void PreProcessing()
		{
		}

		/// <summary>
		/// Applies the processor to the specified bitmap.
		/// </summary>
		/// <param name="bitmap"></param>
		/// <param name="region"></param>
		/// <returns></returns>
		public override Bitmap Apply(Bitmap bitmap, Region region)
		{
			// The stop flag is reset at the start of each run.
			_stopping = false;
			PercentageChanged(0);
			
			Bitmap workingBitmap = null;

			// set default rotation
			RotateFlipType rft = RotateFlipType.RotateNoneFlipNone;
						
			if(_mode == RotateMode.Auto)
			{
				MessageChanged(_gu.GetText("Analyzing image orientation for auto rotation..."));
				
				// auto detect rotation
				rft = ImagingUtils.DetectRotation(bitmap);
			}
			else if(_mode == RotateMode.Manual)
			{
				if(_degrees == 0 || _degrees == 360)
				{
					rft = RotateFlipType.RotateNoneFlipNone;
				}
				else if(_degrees == 90)
				{
					// A quarter turn clockwise is Rotate90. Anticlockwise it equals three quarter
					// turns clockwise, hence Rotate270.
					if(_direction == RotateDirection.Clockwise)
					{
						rft = RotateFlipType.Rotate90FlipNone;
					}
					else
					{
						rft = RotateFlipType.Rotate270FlipNone;
					}
				}
				else if(_degrees == 180)
				{
					// Half a turn gives the same result in either direction.
					rft = RotateFlipType.Rotate180FlipNone;
				}
				else if(_degrees == 270)
				{
					if(_direction == RotateDirection.Clockwise)
					{
						rft = RotateFlipType.Rotate270FlipNone;
					}
					else
					{
						rft = RotateFlipType.Rotate90FlipNone;
					}
				}
				else
				{
					// have to do a custom rotation
					MessageChanged(_gu.GetText("Rotating image..."));

					// no default flipping.
					rft = RotateFlipType.RotateNoneFlipNone;

					// cacluate degrees to rotate by
					float degrees = _degrees;
					// Anticlockwise is turned into the clockwise angle GDI+ uses for positive
					// values, e.g. 30 anticlockwise becomes 330.
					if(_direction == RotateDirection.AntiClockwise)
					{
						degrees = 360-_degrees;
					}

					// first copy bitmap
					Bitmap workingCopy = CopyAndFormatBitmap(bitmap);

					// This path leaves rft as RotateNoneFlipNone, so the block below is skipped
					// and the orientation tag keeps the value CustomRotation copied from the
					// source.
					workingBitmap = CustomRotation(workingCopy, degrees, _background);

					// clean up copy
					workingCopy.Dispose();
				}
			}

			// was the rotation able to be autodetected or did the user specify manual degrees to rotate it by.
			if(rft != RotateFlipType.RotateNoneFlipNone)
			{
				// Reached for an Auto result that needs turning, or a manual 90, 180 or 270.
				MessageChanged(_gu.GetText("Rotating image..."));
			
				// copy bitmap and rotate it
				workingBitmap = CopyAndFormatBitmap(bitmap);
				workingBitmap.RotateFlip(rft);
				// Properties are copied from the source after the copy and rotation.
				ExifProperties.CopyImageProperties(bitmap, workingBitmap);

				// update the orientation tag in everything is set to normal.
				if(_updateOrientationExif)
				{
					// This must follow the property copy, or the copied orientation would replace
					// this value.
					ExifProperties.SetImageProperty(workingBitmap, ExifPropertyTags.Orientation, "1");
				}
			}

			// Covers the cases where nothing turns, such as Auto finding nothing or a manual 0 or
			// 360. The caller always gets a new bitmap, never the one passed in.
			if(workingBitmap == null)
			{
				workingBitmap = CopyAndFormatBitmap(bitmap);
			}

			MessageChanged(_gu.GetText("Rotate complete"));
			PercentageChanged(100);

			return workingBitmap;
		}

		private Bitmap CustomRotation(Bitmap bitmap, float degrees, Color background)
		{
			Point positionOfRotatedObject = new Point(0,0);
			// Returns the canvas size that holds the whole rotated image, and sets the offset used
			// to shift it into view.
			Size newSize = ImagingUtils.GetBoundsAndPositionOfRotatedObject(degrees, bitmap.Width, bitmap.Height, ref positionOfRotatedObject);

			Bitmap workingCopy = new Bitmap(newSize.Width, newSize.Height, bitmap.PixelFormat);
			ExifProperties.CopyImageProperties(bitmap, workingCopy);

			Graphics graphics = Graphics.FromImage(workingCopy);
			// Clearing before drawing gives the background colour to the corners the rotated image
			// leaves uncovered.
			graphics.Clear(background);

			// Because of Append order, the image turns about its top-left corner first and is then
			// shifted by the offset in canvas pixels. At 45° clockwise a 100x100 image spans x
			// from about -70.7 to 70.7, so the shift must bring it inside the canvas.
			graphics.RotateTransform(degrees, System.Drawing.Drawing2D.MatrixOrder.Append);
			graphics.TranslateTransform(positionOfRotatedObject.X, positionOfRotatedObject.Y, System.Drawing.Drawing2D.MatrixOrder.Append);
			graphics.DrawImage(bitmap, 0, 0, bitmap.Width, bitmap.Height);
			graphics.Dispose();

			return workingCopy;
		}

		/// <summary>
		/// Called when the queue has finished.
		/// </summary>
		public void Dispose()
		{
		}

		/// <summary>
		/// Called when the image has been processed.
		/// </summary>
		public void PostProcessing()
		{
		}

		/// <summary>
		/// Returns true if this image procesing action is valid.
		/// </summary>
		/// <returns></returns>
		public bool IsValid()
		{
			return true;
		}

		/// <summary>
		/// Called by the queue when it is starting up.
		/// </summary>
		public void Initialise()
		{
		}

		/// <summary>
		/// Called before the image is loaded
		/// </summary>
		public void AddCustomVariables()
		{
		}
	}
}
