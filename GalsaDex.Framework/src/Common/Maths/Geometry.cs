using System;
using System.Drawing;

namespace GalsaDex.Framework.Common.Maths
{
    /// <summary>
    /// Geometry helper methods.
    /// </summary>
    public abstract class Geometry
    {
        /// <summary>
        /// Gives back the intersection point of two line segments, or Point.Empty if they don't intersect.
        /// </summary>
        /// <param name="line1Point1">Line 1 start</param>
        /// <param name="line1Point2">Line 1 end</param>
        /// <param name="line2Point1">Line 2 start</param>
        /// <param name="line2Point2">Line 2 end</param>
        public static Point GetIntersectionOfTwoLines(Point line1Point1, Point line1Point2, Point line2Point1, Point line2Point2)
        {
            // theta_b is the cross product of the two direction vectors; r and s locate the
            // crossing as fractions along line 1 and line 2.
            float theta_a, theta_b, theta_c, r, s;

            theta_a = (line1Point1.Y - line2Point1.Y) * (line2Point2.X - line2Point1.X) -
                (line1Point1.X - line2Point1.X) * (line2Point2.Y - line2Point1.Y);

            theta_b = (line1Point2.X - line1Point1.X) * (line2Point2.Y - line2Point1.Y) -
              (line1Point2.Y - line1Point1.Y) * (line2Point2.X - line2Point1.X);

            // A zero denominator means parallel or collinear segments, and both give Point.Empty.
            if (theta_b != 0)
            {

                r = theta_a / theta_b;

                theta_c = (line1Point1.Y - line2Point1.Y) * (line1Point2.X - line1Point1.X) -
                (line1Point1.X - line2Point1.X) * (line1Point2.Y - line1Point1.Y);

                s = theta_c / theta_b;

                // A crossing counts only when it lies within both segments, so r and s must each
                // be between 0 and 1 inclusive.
                if (r < 0.0 || r > 1.0 || s < 0.0 || s > 1.0)
                {
                    // Point.Empty is (0,0), so a genuine intersection at the origin cannot be told
                    // apart from no intersection.
                    return Point.Empty;
                }

                Point intersection = Point.Empty;

                // Example: from (0,0) to (10,10) with r = 0.45, X is 0 + round(4.5); Math.Round
                // rounds to even by default, so X is 4.
                intersection.X = (int)(line1Point1.X + System.Math.Round((double) (r * (line1Point2.X - line1Point1.X))));
                intersection.Y = (int)(line1Point1.Y + System.Math.Round((double) (r * (line1Point2.Y - line1Point1.Y))));

                return intersection;
            }
            else
            {
                return Point.Empty;
            }
        }

        /// <summary>
        /// Calculate distance between two points (x, y).
        /// </summary>
        /// <param name="point1">Point 1</param>
        /// <param name="point2">Point 2</param>
        /// <returns>float</returns>
        public static float GetDistanceBetweenTwoPoints(Point point1, Point point2)
        {
            // Example: (0,0) to (3,4) gives sqrt(9 + 16) = 5.
            float result = 0f;

            result = (float)System.Math.Sqrt(System.Math.Pow(point1.X - point2.X, 2) + System.Math.Pow(point1.Y - point2.Y, 2));

            return result;
        }

        /// <summary>
        /// Given a start and an end point of a line, this method calculates the coordinates of the mid-point of the line.
        /// </summary>
        /// <param name="start">Start point of the line whose mid-point is to be calculated</param>
        /// <param name="end">End point of the line whose mid-point is to be calculated</param>
        /// <returns>Point</returns>
        public static Point GetLineMidPoint(Point start, Point end)
        {
            // The float cast makes the division fractional before rounding; Math.Round rounds
            // halves to even, so (1 + 2) / 2 = 1.5 becomes 2 and (2 + 3) / 2 = 2.5 becomes 2.
            int x = (int)System.Math.Round((float)(start.X + end.X) / 2);
            int y = (int)System.Math.Round((float)(start.Y + end.Y) / 2);

            return new Point(x, y);
        }

        /// <summary>
        /// Determines if one point is near to a second point within a given threshold (if the threshold is 0 its just a normal
        /// equality on the X and Y axis.
        /// </summary>
        /// <param name="point1">Point 1</param>
        /// <param name="point2">Point 2</param>
        /// <param name="threshold">The allowed distance on each axis</param>
        /// <returns>bool</returns>
        public static bool IsPointNearPoint(Point point1, Point point2, int threshold)
        {
            // This is a square test on each axis, not a radius: with threshold 2, (0,0) and (2,2)
            // count as near although they are about 2.83 apart.
            if (System.Math.Abs(point1.X - point2.X) <= threshold && System.Math.Abs(point1.Y - point2.Y) <= threshold)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Checks if the given point is on the given line, within the given threshold.
        /// </summary>
        /// <param name="point">The point to test if its on the line.</param>
        /// <param name="threshold">The allowable distance from the line that the point can be to be classified as being on the line.</param>
        /// <param name="lineStart">The start of the line that is to be tested with.</param>
        /// <param name="lineEnd">The end of the line that is to be tested with.</param>
        /// <returns></returns>
        public static bool IsPointOnLine(Point point, int threshold, Point lineStart, Point lineEnd)
        {
            bool pointOnLine = false;

            // Vertical lines have no finite slope, so axis-aligned lines are tested against their
            // bounding box alone.
            if (lineStart.X == lineEnd.X || lineStart.Y == lineEnd.Y)
            {
                pointOnLine = IsPointInsideLineBounds(point, threshold, lineStart, lineEnd);
            }
            else
            {
                // Line as y = m*x + b; the perpendicular distance is |m*x - y + b| / sqrt(m^2 +
                // 1).
                float m = ((float)lineEnd.Y - (float)lineStart.Y) / ((float)lineEnd.X - (float)lineStart.X);
                float b = lineStart.Y - (m * lineStart.X);

                // Example: from (0,0) to (10,10), m = 1 and b = 0, so the point (5,7) lies |5 - 7|
                // / sqrt(2), about 1.41, from the line.
                float dist = System.Math.Abs(m * (float)point.X - (float)point.Y + b) / (float)System.Math.Sqrt(System.Math.Pow((double)m, (double)2) + 1);

                // Distance is measured to the infinite line, so the bounds check that follows
                // limits the result to the segment's box.
                if (dist <= threshold)
                {
                    pointOnLine = IsPointInsideLineBounds(point, threshold, lineStart, lineEnd);
                }
            }

            return pointOnLine;
        }

        /// <summary>
        /// Checks if a point is inside the given rectangle.
        /// </summary>
        /// <param name="point">Point</param>
        /// <param name="rectangle">Rectangle</param>
        /// <returns>bool</returns>
        public static bool IsPointInsideRectangle(Point point, Rectangle rectangle)
        {
            return IsPointInsideRectangle(point.X, point.Y, rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
        }

        /// <summary>
        /// Checks if a point is inside a rectangle
        /// </summary>
        /// <param name="pointX">Point x coord</param>
        /// <param name="pointY">Point y coord</param>
        /// <param name="rectangleX">Rectangle x coord</param>
        /// <param name="rectangleY">Rectangle y coord</param>
        /// <param name="rectangleWidth">Rectangle width</param>
        /// <param name="rectangleHeight">Rectangle height</param>
        /// <returns>bool</returns>
        public static bool IsPointInsideRectangle(int pointX, int pointY, int rectangleX, int rectangleY, int rectangleWidth, int rectangleHeight)
        {
            // A zero threshold makes the near test an exact inside test.
            return IsPointNearRectangle(pointX, pointY, rectangleX, rectangleY, rectangleWidth, rectangleHeight, 0);
        }

        /// <summary>
        /// Checks if a point is near a rectangle
        /// </summary>
        /// <param name="pointX">Point x coord</param>
        /// <param name="pointY">Point y coord</param>
        /// <param name="rectangleX">Rectangle x coord</param>
        /// <param name="rectangleY">Rectangle y coord</param>
        /// <param name="rectangleWidth">Rectangle width</param>
        /// <param name="rectangleHeight">Rectangle height</param>
        /// <param name="threshold"></param>
        /// <returns>bool</returns>
        public static bool IsPointNearRectangle(int pointX, int pointY, int rectangleX, int rectangleY, int rectangleWidth, int rectangleHeight, int threshold)
        {
            bool result = false;

            // Edges count as inside: x from rectangleX to rectangleX + width inclusive, so the
            // area checked is one pixel wider and taller than the Rectangle itself.
            if (pointX >= rectangleX - threshold && pointX <= rectangleX + rectangleWidth + threshold)
            {
                if (pointY >= rectangleY - threshold && pointY <= rectangleY + rectangleHeight + threshold)
                {
                    result = true;
                }
            }

            return result;
        }


        /// <summary>
        /// Given a start and end point of a line, this method returns true if a given point is within the bounds of the
        /// line, give or take a threshold. It does this by calculating the rectangle defined by the start and end of the
        /// line, and checking if the point is within that rectangle +/- the threshold.
        /// </summary>
        /// <param name="point">The point to test if its on the line.</param>
        /// <param name="threshold">The allowable distance from the line that the point can be to be classified as being on the line.</param>
        /// <param name="lineStart">The start of the line that is to be tested with.</param>
        /// <param name="lineEnd">The end of the line that is to be tested with.</param>
        /// <returns></returns>
        private static bool IsPointInsideLineBounds(Point point, int threshold, Point lineStart, Point lineEnd)
        {
            bool pointWithinBounds = false;
            int smallestX = 0;
            int largestX = 0;
            int smallestY = 0;
            int largestY = 0;

            // The box is built from the smaller and larger ends, so the order of the line's end
            // points does not matter.
            if (lineStart.X > lineEnd.X)
            {
                largestX = lineStart.X + threshold;
                smallestX = lineEnd.X - threshold;
            }
            else
            {
                largestX = lineEnd.X + threshold;
                smallestX = lineStart.X - threshold;
            }

            if (lineStart.Y > lineEnd.Y)
            {
                largestY = lineStart.Y + threshold;
                smallestY = lineEnd.Y - threshold;
            }
            else
            {
                largestY = lineEnd.Y + threshold;
                smallestY = lineStart.Y - threshold;
            }


            if (point.X >= smallestX && point.X <= largestX)
            {
                if (point.Y >= smallestY && point.Y <= largestY)
                {
                    pointWithinBounds = true;
                }
            }

            return pointWithinBounds;
        }
    }
}
