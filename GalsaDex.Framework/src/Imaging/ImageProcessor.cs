/*
 * Base for image operations that take a bitmap and an optional region and return a processed
 * bitmap. Derived classes implement the abstract Apply(Bitmap, Region); the other overloads load a
 * file, check for a missing bitmap and log the elapsed time, then route to it.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using GalsaDex.Framework.Common.Types;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.Imaging.IO;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Framework.Common.Events;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Imaging.Execeptions;


namespace GalsaDex.Framework.Imaging
{
	[Serializable()]
	public abstract class ImageProcessor : Processor
	{
		/// <summary>
		/// Derived classes set this to true to receive a null bitmap instead of having the
		/// single-argument bitmap overload report an error.
		/// </summary>
		protected bool _supportsNullBitmaps = false;
		public ImageProcessor() : base()
		{}

		/// <summary>
		/// Copies the bitmap given to an internal 32bit ARGB memory bitmap.
		/// This affords a standard memory format for image manipulation
		/// </summary>
		protected Bitmap CopyAndFormatBitmap(Bitmap bitmap)
		{
			return ImagingUtils.CopyAndFormatBitmap(bitmap); 
		}

		public abstract Bitmap Apply(Bitmap bitmap, Region region);

		public Bitmap Apply(string filename, Region region)
		{
			Bitmap processedBitmap = null;
			if (System.IO.File.Exists(filename) == true)
			{
				ImageReader reader = new ImageReader();
				Bitmap inputBitmap = reader.Read(filename);
				processedBitmap = Apply(inputBitmap,region);
				// The input bitmap and reader are disposed right after processing, so the abstract
				// Apply must not return or keep the input bitmap itself.
				inputBitmap.Dispose();
				reader.Dispose();
			}
			else
			{
				throw new System.IO.FileNotFoundException("Cannot process the file because it does not exist.",filename);
			}
			return processedBitmap;
		}


		public Bitmap Apply(Bitmap bitmap)
		{
			DateTime start = DateTime.Now;
			Bitmap processedBitmap = null;
			if( bitmap == null )
			{
				if( _supportsNullBitmaps )
				{
					processedBitmap = Apply(bitmap,null);
				}
				else
				{
					// ThrowException reports the message as an error and then throws, so the
					// timing lines below run only when processing completes.
					ThrowException(new ImageNotLoadedException("Unable to execute this processor because an image has not been loaded. Add an 'Open Image' processor before this processor to load an image.") );
				}
				
			}
			else
			{
				processedBitmap = Apply(bitmap,null);
			}

			TimeSpan ts = new TimeSpan(DateTime.Now.Ticks-start.Ticks); 
			Console.WriteLine(string.Format("{0} took {1}ms",this.GetType().Name,ts.TotalMilliseconds));
			return processedBitmap;
		}

		public Bitmap Apply(string filename)
		{
			// Goes straight to the file overload, so the null check and timing output of
			// Apply(Bitmap) are not involved.
			return Apply(filename,null);
		}

	}
}
