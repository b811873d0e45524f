using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;

using ICSharpCode.SharpZipLib.Zip;

using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Interfaces.Imaging;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.Imaging.Exif;
using GalsaDex.Framework.Imaging.Processors;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;

namespace GalsaDex.Framework.Imaging.Processors
{
	[Serializable()]
	public class Scramble : ImageProcessor, IImageProcessor, IProcessor
	{
		#region Private Instance Variables
		private int			_tileWidth = 50;
		private int			_tileHeight = 50;
		private Color		_background = Color.Transparent;
		#endregion

		#region Public Constructors
		public Scramble()
		{
		}

		public Scramble(int tileWidth,int tileHeight,Color background)
		{
			// Both tile sizes go through their properties, so the 1 to 1000 checks also apply to
			// the constructor.
			TileWidth = tileWidth;
			TileHeight = tileHeight;
			Background = background;
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// The name of this process.
		/// </summary>
		/// <value>
		/// The name.
		/// </value>
		[PropertyInfo("Name", "The name of this image procesing action.", @"Standard")]
		public string Name
		{
			get
			{
				return "Scramble";
			}
		}

		/// <summary>
		/// The description of this process.
		/// </summary>
		/// <value>
		/// The description.
		/// </value>
		[PropertyInfo("Description", "A description of what this image procesing action will do.", @"Standard")]
		public string Description
		{
			get
			{
				return "Divides the images into tiles and then randomly scrambles these tiles around the image.";
			}
		}

		[PropertyInfo("Category Path", "A suggested category of this image processing action.", @"Standard")]
		public string CategoryPath
		{
			get
			{
				return (@"Effects");
			}
		}

		/// <summary>
		/// Sets the width of each tile.
		/// </summary>
		/// <value>
		/// The tile width.
		/// </value>
		/// <exception cref="InvalidPropertyValueException"></exception>
		[PropertyInfo("Tile Width", "The width of each of the tiles in pixels. Valid values are between 1 and 1000.", "Basic Settings", null, 0, 1, 1000, 1, "pixels_lowercase")]
		public int TileWidth
		{
			get
			{
				return _tileWidth;
			}
			set
			{
				// Tile sizes below 1 would make the grid loops never advance.
				if (value < 1 || value > 1000)
				{
					throw new InvalidPropertyValueException("The tile width value '" + value.ToString() + "' is invalid, it must be a whole number between 1 and 1000.", this);
				}
				_tileWidth = value;
			}
		}

		[PropertyInfo("Tile Height", "The height of each of the tiles in pixels. Valid values are between 1 and 1000.", "Basic Settings", null, 1, 1, 1000, 1, "pixels_lowercase")]
		public int TileHeight
		{
			get
			{
				return _tileHeight;
			}
			set
			{
				if (value < 1 || value > 1000)
				{
					throw new InvalidPropertyValueException("The tile height value '" + value.ToString() + "' is invalid, it must be a whole number between 1 and 1000.", this);
				}
				_tileHeight = value;
			}
		}

		/// <summary>
		/// The background colour of the image. If you form does not use any transparancy then this can be ignored.
		/// </summary>
		/// <value></value>
		[PropertyInfo("Background", "The colour of the background if it is exposed due to the tiles not dividing the image exactly.", "Basic Settings", null, 3)]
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

		#region Public Methods
		public void PreProcessing()
		{
		}

		public override Bitmap Apply(Bitmap bitmap,Region region)
		{
			_stopping = false;

			PercentageChanged(0);
			MessageChanged("Preparing image...");
			
			// Prepare the bitmap.
			Bitmap workingBitmap = CopyAndFormatBitmap(bitmap);
			int width = workingBitmap.Width;
			int height = workingBitmap.Height;			

			MessageChanged("Creating tiles...");
			ArrayList sourcePoints = new ArrayList();
			ArrayList destinationPoints = new ArrayList();
			// Tiles start at multiples of the tile size. Edge tiles can extend past the image: for
			// example, a width of 120 with 50-pixel tiles gives x = 0, 50, 100, and the last tile
			// covers only 20 real pixels.
			for (int x=0;x<width;x+=_tileWidth)
			{
				for (int y=0;y<height;y+=_tileHeight)
				{
					Point point = new Point(x,y);
					sourcePoints.Add(point);
					// Both lists hold the same grid points, so every source tile is drawn exactly
					// once into a distinct destination slot.
					destinationPoints.Add(point);
				}
			}

			Bitmap newBitmap = new Bitmap(width, height, workingBitmap.PixelFormat);

			// copy the image properties.
			ExifProperties.CopyImageProperties(bitmap, newBitmap);

			Graphics			graphic = Graphics.FromImage(newBitmap);

			// The background is painted first. When a partial edge tile lands in a full slot, the
			// part it does not cover shows this colour.
			graphic.Clear(_background);

			int count = sourcePoints.Count;
			int startingCount = count;
			int percent = 0, lastPercent = 0;

			MessageChanged("Drawing tiles...");
			// A new Random is seeded from the clock, so two runs created within the same tick can
			// produce the same shuffle.
			Random random = new Random();
			// The loop runs once per tile. An image with zero width or height creates no tiles and
			// returns a cleared canvas.
			while (count > 0)
			{
				// Each tile picks its source and its destination independently at random, and then
				// both are removed. This gives a random pairing with no repeats.
				int sourceIndex = random.Next(0,sourcePoints.Count);
				int destinationIndex = random.Next(0,destinationPoints.Count);

				Point sp = (Point)sourcePoints[sourceIndex];
				Point dp = (Point)destinationPoints[destinationIndex];
				sourcePoints.RemoveAt(sourceIndex);
				destinationPoints.RemoveAt(destinationIndex);				

				graphic.DrawImage(workingBitmap, new System.Drawing.Rectangle(dp, new System.Drawing.Size(_tileWidth, _tileHeight)),
					new System.Drawing.Rectangle(sp, new System.Drawing.Size(_tileWidth, _tileHeight)), GraphicsUnit.Pixel);

				count = sourcePoints.Count;
				// Progress is reported as the integer percentage of tiles drawn. For example, 37
				// of 120 tiles gives 30. It is sent only when the value changes, to limit
				// callbacks.
				percent = (int)((float)((startingCount-count)/(float)startingCount)*100.0f);
				if (percent != lastPercent)
				{
					PercentageChanged(percent);
					lastPercent = percent;
				}
			}
			// The working copy is released here. The returned bitmap belongs to the caller.
			workingBitmap.Dispose();

			MessageChanged("Scramble complete");
			PercentageChanged(100);

			return (newBitmap);
		}

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources
		/// </summary>
		public void Dispose()
		{
		}

		public void PostProcessing()
		{
		}

		/// <summary>
		/// Check it all the settings are valid. Call this method before applying on a 
		/// Process Controller.
		/// </summary>
		public bool IsValid()
		{
			return (true);
		}

		/// <summary>
		/// Get called at the end of loading the workflow item and all its sub items.
		/// </summary>
		public void Initialise()
		{
		}
		#endregion

		#region IWorkFlowItem Members
		/// <summary>
		/// Adds all custom variables to the global variables list.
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
