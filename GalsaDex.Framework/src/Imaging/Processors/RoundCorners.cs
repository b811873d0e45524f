/*
 * Produces a rounded-corner version of a bitmap. Apply draws onto a new bitmap of the same size,
 * first painting four corner squares in the background colour, then filling a path of four quarter
 * arcs with the source image. Outside the arcs the background stays visible. Radius and Background
 * hold the only state and must be set before Apply; progress and messages are reported only at the
 * start and end.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Imaging.Exif;
using GalsaDex.Framework.Interfaces.Imaging;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;

namespace GalsaDex.Framework.Imaging.Processors
{
    [Serializable]
    public class RoundCorners : ImageProcessor, IImageProcessor
    {

        #region Main Constructors

		public RoundCorners()
		{
			
		}
		
        /// <summary>
        /// Both values go through the property setters, so a radius below 1 throws here as well;
        /// the parameterless constructor keeps the defaults of 20 and white.
        /// </summary>
        public RoundCorners(int radius, System.Drawing.Color background)
        {
            Radius = radius;
            Background = background;
        }

		#endregion

		#region Public Properties
		
		[PropertyInfo("Name", "The name of this image procesing action.", "Standard")]
		public string Name
		{
			get 
			{ 
				return "Round Corners"; 
			}	
		}
		
		[PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard")]
		public string Description
		{
			get 
			{ 
				return "Rounds the corners of the image by a given radius."; 
			}	
		}

		[PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard")]
		public string CategoryPath
		{
			get 
			{ 
				return "Effects"; 
			}	
		}



		private int _radius = 20;
        [PropertyInfo("Radius", "The radius in pixels of the circle used to cut away the image corners.", "Basic Settings", null, 0, 1.0, Int32.MaxValue, 1.0, "pixels_lowercase")]
        public int Radius
        {
            get { return _radius; }
            set
            {
                // Zero and negative radii are rejected, so each corner square is at least 2 by 2
                // pixels.
                if (value < 1)
                {
                    throw new InvalidPropertyValueException("The radius value '"+value+"' is invalid, it must be a whole number greater than zero.", this);
                }
                _radius = value;
            }
        }

        private Color _background = Color.White;
        [PropertyInfo("Background", "The colour of the newly exposed background once the corners have been removed.", "Basic Settings", null, 1)]
        public Color Background
        {
            get { return _background; }
            set { _background = value; }
        }

		#endregion

		#region Public Methods
		

   		#region IImageProcessor Methods

		public void PreProcessing()
		{
			
		}
		
        /// <summary>
        /// Works on a formatted copy and disposes it, leaving the caller's bitmap in place; the
        /// returned bitmap belongs to the caller.
        /// </summary>
        public override Bitmap Apply(Bitmap bitmap, Region region)
        {
            
			_stopping = false;
			PercentageChanged(0);
			MessageChanged("Preparing image...");
			Bitmap bitmapCopy = CopyAndFormatBitmap(bitmap);
            int width = bitmapCopy.Width;
            int height = bitmapCopy.Height;
            Bitmap newBitmap = new Bitmap(width, height, bitmapCopy.PixelFormat);
            // The metadata source is the caller's bitmap, not the formatted copy.
            ExifProperties.CopyImageProperties(bitmap, newBitmap);

            Graphics g = Graphics.FromImage(newBitmap);
            g.Clear(Color.Transparent);

            
            // Hard-edged fills keep each background square's edges crisp; anti-aliasing is
            // switched on only for the arc path.
            g.SmoothingMode = SmoothingMode.None;

            // Each arc is cut from a square twice the radius wide, so radius 20 gives 40 by 40
            // squares, the top-left one covering pixels 0 to 38.
            Size size = new Size(_radius * 2, _radius * 2);

            int rightEdge = width;
            int bottomEdge = height;

            // Places each right or bottom square so it overhangs the far edge by one pixel, matching
            // the -1 origin used on the left and top. With width 200 and radius 20, the right square
            // starts at x = 161 and spans 161..200.
            int rightNudge = rightEdge - size.Width + 1;
            int bottomNudge = bottomEdge - size.Height + 1;

            float fDegrees = 90;

            // Create the rounding rectangles as 2radii x 2radii and position at each corner
            Rectangle r1 = new Rectangle(-1, -1, size.Width, size.Height);
            Rectangle r2 = new Rectangle(rightNudge, -1, size.Width, size.Height);
            Rectangle r3 = new Rectangle(-1, bottomNudge, size.Width, size.Height);
            Rectangle r4 = new Rectangle(rightNudge, bottomNudge, size.Width, size.Height);



            // Create a brush and fill the background so that there are no transparent spots
            SolidBrush brush = new SolidBrush(_background);
            // Painting these squares first means anti-aliased arc edges blend into the background
            // colour rather than into the transparent clear.
            g.FillRectangle(brush, r1);
            g.FillRectangle(brush, r2);
            g.FillRectangle(brush, r3);
            g.FillRectangle(brush, r4);
            brush.Dispose();

            // Create a drawing path and add in the arcs
            GraphicsPath path = new GraphicsPath();
            // Angles run clockwise from the positive x axis, so 180 to 270 is the top-left
            // quarter. Going on through top-right, bottom-right and bottom-left keeps the path in
            // one winding order.
            path.AddArc(r1, 180, fDegrees);
            path.AddArc(r2, 270, fDegrees);
            path.AddArc(r4, 0, fDegrees);
            path.AddArc(r3, 90, fDegrees);
            // Consecutive arcs are joined by straight edges, and closing the figure adds the left
            // edge from the bottom-left arc back to the first one.
            path.CloseAllFigures();

            // Create a texture brush using the source image and overlay the rounded corners
            TextureBrush texBrush = new TextureBrush(bitmapCopy, new Rectangle(0, 0, width, height));
            // The brush origin matches the drawing origin, so each source pixel lands at the same
            // position in the result.
            texBrush.WrapMode = WrapMode.Tile;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.FillPath(texBrush, path);
            texBrush.Dispose();
            path.Dispose();

            g.Dispose();

            bitmapCopy.Dispose();

			MessageChanged("Round corners complete");
			PercentageChanged(100);

            return newBitmap;

        }

		public void Dispose()
		{
		}
		
		public void PostProcessing()
		{
			
		}
		
		#endregion

		#region IOperation Methods
		
		/// <summary>
		/// Any radius reaching this point has already passed the setter check.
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

			}
		}
		
		#endregion
		
		#endregion

    }
}
