/*
 * Base for image processors that place an object inside a bitmap using four margins and one of
 * nine alignments. Each margin is a ScreenMeasurement in pixels or percent.
 * ConvertMarginsToCoordinates turns the margins into a box whose Left and Top are offsets and
 * whose Right and Bottom are coordinates measured from the left and top edges.
 * GetObjectsTopLeftPosition treats Right and Bottom as such coordinates, so it must be given that
 * converted box, not raw margin sizes.
 */
using System;
using System.Drawing;
using System.Web.UI.WebControls;
using GalsaDex.Framework.Common;
using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Common.Converters;
using GalsaDex.Framework.Common.Globalization;
using GalsaDex.Framework.Common.Types;
using Size = System.Drawing.Size;

namespace GalsaDex.Framework.Imaging
{ 
    [Serializable]
    public abstract class ProcessorUsingMarginsAndAlignment : ImageProcessor
    {
        /// <summary>
        /// With 0 percent on all four sides, the converted box covers the whole image: Left 0,
        /// Right equal to the width, Top 0, Bottom equal to the height.
        /// </summary>
        protected ScreenMeasurement _leftMargin = new ScreenMeasurement(0, GalsaDex.Framework.Common.Types.ScreenUnits.Percent);
        [PropertyInfo(typeof(ProcessorUsingMarginsAndAlignment), "Left Margin", "The left margin size in either pixels or as a percentage.", "Margins and Position", null, 1001, int.MinValue, int.MaxValue, 1)]
        public ScreenMeasurement LeftMargin
        {
            get { return _leftMargin; }
            set { _leftMargin = value; }
        }

        protected ScreenMeasurement _rightMargin = new ScreenMeasurement(0, GalsaDex.Framework.Common.Types.ScreenUnits.Percent);
        [PropertyInfo(typeof(ProcessorUsingMarginsAndAlignment), "Right Margin", "The right margin size in either pixels or as a percentage.", "Margins and Position", null, 1002, int.MinValue, int.MaxValue, 1)]
        public ScreenMeasurement RightMargin
        {
            get { return _rightMargin; }
            set { _rightMargin = value; }
        }

        protected ScreenMeasurement _topMargin = new ScreenMeasurement(0, GalsaDex.Framework.Common.Types.ScreenUnits.Percent);
        [PropertyInfo(typeof(ProcessorUsingMarginsAndAlignment), "Top Margin", "The top margin size in either pixels or as a percentage.", "Margins and Position", null, 1003, int.MinValue, int.MaxValue, 1)]
        public ScreenMeasurement TopMargin
        {
            get { return _topMargin; }
            set { _topMargin = value; }
        }

        protected ScreenMeasurement _bottomMargin = new ScreenMeasurement(0, GalsaDex.Framework.Common.Types.ScreenUnits.Percent);
        [PropertyInfo(typeof(ProcessorUsingMarginsAndAlignment), "Bottom Margin", "The bottom margin size in either pixels or as a percentage.", "Margins and Position", null, 1004, int.MinValue, int.MaxValue, 1)]
        public ScreenMeasurement BottomMargin
        {
            get { return _bottomMargin; }
            set { _bottomMargin = value; }
        }

        /// <summary>
        /// Selects the branch taken in GetObjectsTopLeftPosition; TopLeft is the default.
        /// </summary>
        protected ContentAlignment _alignment = ContentAlignment.TopLeft;
        [PropertyInfo(typeof(ProcessorUsingMarginsAndAlignment), "Position", "The position of the object relative to the margins.", "Margins and Position", typeof(ContentAlignmentConverter), 1000)]
        public ContentAlignment Position
        {
            get { return _alignment; }
            set { _alignment = value; }
        }

        protected GlobalizationUtils _gu = new GlobalizationUtils();
    
        /// <summary>
        /// Re-declared abstract so every concrete subclass must supply its own Apply.
        /// </summary>
        public override abstract Bitmap Apply(Bitmap bitmap, Region region);
        
        /// <summary>
        /// Percent margins are scaled by the matching image dimension and rounded, while pixel
        /// margins pass through unchanged. Right and bottom are then turned from distances into
        /// coordinates from the left and top edges.
        /// </summary>
        public Margins ConvertMarginsToCoordinates(int imageWidth, int imageHeight)
        {
            int left = _leftMargin.Value;
            int right = _rightMargin.Value;
            int top = _topMargin.Value;
            int bottom = _bottomMargin.Value;


            if (_leftMargin.Unit == ScreenUnits.Percent)
            {
                // Example: width 200 with left 10 percent gives 200 / 100 * 10 = 20. Math.Round
                // sends halves to the even number, so width 50 with 5 percent gives 2.5 and then
                // 2.
                left = (int)Math.Round((float)imageWidth / 100 * (float)_leftMargin.Value);
            }
            if (_rightMargin.Unit == ScreenUnits.Percent)
            {
                right = (int)Math.Round((float)imageWidth / 100 * (float)_rightMargin.Value);
            }
            if (_topMargin.Unit == ScreenUnits.Percent)
            {
                top = (int)Math.Round((float)imageHeight / 100 * (float)_topMargin.Value);
            }
            if (_bottomMargin.Unit == ScreenUnits.Percent)
            {
                bottom = (int)Math.Round((float)imageHeight / 100 * (float)_bottomMargin.Value);
            }

            // Example: width 200 with a right margin of 5 percent (10 pixels) stores 190, the
            // right edge of the usable area, not the margin size.
            right = imageWidth - right;
            bottom = imageHeight - bottom;

            Margins returnValue = new Margins(left, right, top, bottom);
            
            return returnValue;
        }

        /// <summary>
        /// point is an extra offset added to the result. A centred axis takes half the gap between
        /// the two margin coordinates minus half the object size, truncated toward zero by the int
        /// cast. Right and bottom alignment end the object one pixel short of the Right or Bottom
        /// coordinate.
        /// </summary>
        public Point GetObjectsTopLeftPosition(Rectangle objectBounds, Margins margins, Point point)
        {
            int x = point.X;
            int y = point.Y;
            switch (_alignment)
            {
                case ContentAlignment.TopLeft:
                {
                    x += margins.Left;
                    y += margins.Top;
                    break;
                }
                case ContentAlignment.TopCenter:
                {
                    // Example: Left 20, Right 190 and width 50 give x = 20 + (170 / 2 - 25) = 80.
                    x += margins.Left + (int)(((float)margins.Right - (float)margins.Left) / 2 - (float)objectBounds.Width / 2);
                    y += margins.Top;
                    break;
                }
                case ContentAlignment.TopRight:
                {
                    // Example: Right 190 and width 50 give x = 139, so the object covers columns
                    // 139 through 188.
                    x += margins.Right - objectBounds.Width - 1;
                    y += margins.Top;
                    break;
                }
                case ContentAlignment.MiddleLeft:
                {
                    x += margins.Left;
                    y += margins.Top + (int)(((float)margins.Bottom - (float)margins.Top) / 2 - (float)objectBounds.Height / 2);
                    break;
                }
                case ContentAlignment.MiddleCenter:
                {
                    // If the object is larger than the box, the centring term goes negative and
                    // the object starts before Left or Top, overhanging both sides about equally.
                    x += margins.Left + (int)(((float)margins.Right - (float)margins.Left) / 2 - (float)objectBounds.Width / 2);
                    y += margins.Top + (int)(((float)margins.Bottom - (float)margins.Top) / 2 - (float)objectBounds.Height / 2);
                    break;
                }
                case ContentAlignment.MiddleRight:
                {
                    x += margins.Right - objectBounds.Width - 1;
                    y += margins.Top + (int)(((float)margins.Bottom - (float)margins.Top) / 2 - (float)objectBounds.Height / 2);
                    break;
                }
                case ContentAlignment.BottomLeft:
                {
                    x += margins.Left;
                    y += margins.Bottom - objectBounds.Height - 1;
                    break;
                }
                case ContentAlignment.BottomCenter:
                {
                    x += margins.Left + (int)(((float)margins.Right - (float)margins.Left) / 2 - (float)objectBounds.Width / 2);
                    y += margins.Bottom - objectBounds.Height - 1;
                    break;
                }
                case ContentAlignment.BottomRight:
                {
                    x += margins.Right - objectBounds.Width - 1;
                    y += margins.Bottom - objectBounds.Height - 1;
                    break;
                }
            }
            // An alignment value outside the nine cases matches no branch, so point is returned
            // unchanged.
            return new Point(x, y);
        }
    }
}
