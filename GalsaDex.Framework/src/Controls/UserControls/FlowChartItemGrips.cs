/*
 * Keeps the eight resize grip points of a flow-chart item in one array, ordered row by row from
 * left to right. It maps a point that exactly equals one of them to a resize cursor or to a grip
 * location. Each named property reads and writes one fixed slot of that array.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GalsaDex.Framework.Interfaces.Controls;

namespace GalsaDex.Framework.Controls.UserControls
{
	public class FlowChartItemGrips : IFlowChartItemGrips
	{
		#region Private Members
		private Point[] _points = new Point[8];
		#endregion Private Members

		#region Properties
		/// <summary>
		/// Returns the backing array itself, so changes made through it show up in the named
		/// properties.
		/// </summary>
		public Point[] Points
		{
			get	{ return _points; }
		}

		public Point TopLeft
		{
			get	{ return _points[0]; }
			set	{ _points[0] = value; }
		}

		public Point TopCentre
		{
			get	{ return _points[1]; }
			set	{ _points[1] = value; }
		}

		public Point TopRight
		{
			get	{ return _points[2]; }
			set	{ _points[2] = value; }
		}

		public Point MiddleLeft
		{
			get	{ return _points[3]; }
			set	{ _points[3] = value; }
		}

		public Point MiddleRight
		{
			get	{ return _points[4]; }
			set	{ _points[4] = value; }
		}

		public Point BottomLeft
		{
			get	{ return _points[5]; }
			set	{ _points[5] = value; }
		}

		public Point BottomCentre
		{
			get	{ return _points[6]; }
			set	{ _points[6] = value; }
		}

		public Point BottomRight
		{
			get	{ return _points[7]; }
			set	{ _points[7] = value; }
		}
		#endregion Properties

		#region Constructors
		/// <summary>
		/// The array is kept, not copied, so later edits by the caller reach this object; a null
		/// array throws on the Length check before the ArgumentException can be built.
		/// </summary>
		public FlowChartItemGrips(Point[] points)
		{
			// There must be 8 points included in the array of points.
			if (points.Length != 8)
				throw new ArgumentException("The array of points must contain 8 elements. The array passed contains " + points.Length.ToString() + " elements and is therefore invalid.", "points");

			_points = points;
		}

		/// <summary>
		/// Leaves all eight points at (0,0).
		/// </summary>
		public FlowChartItemGrips()
		{

		}
		#endregion Constructors

		#region Public Methods
		/// <summary>
		/// Matching is by exact coordinates. If two grips share a point, the first test wins, and a
		/// point that matches no grip gets the default cursor.
		/// </summary>
		public Cursor GetCursorForGripPoint(Point grip)
		{
			if (grip.Equals(TopLeft) || grip.Equals(BottomRight))
				return Cursors.SizeNWSE;
			else if (grip.Equals(TopCentre) || grip.Equals(BottomCentre))
				return Cursors.SizeNS;
			else if (grip.Equals(TopRight) || grip.Equals(BottomLeft))
				return Cursors.SizeNESW;
			else if (grip.Equals(MiddleLeft) || grip.Equals(MiddleRight))
				return Cursors.SizeWE;
			else
				return Cursors.Default;	
		}

		public GripLocation	GetLocationForGripPoint(Point grip)
		{
			if (grip.Equals(TopLeft))
				return GripLocation.TopLeft;
			else if (grip.Equals(TopCentre))
				return GripLocation.TopCentre;
			else if (grip.Equals(TopRight))
				return GripLocation.TopRight;
			else if (grip.Equals(MiddleLeft))
				return GripLocation.MiddleLeft;
			else if (grip.Equals(MiddleRight))
				return GripLocation.MiddleRight;
			else if (grip.Equals(BottomLeft))
				return GripLocation.BottomLeft;
			else if (grip.Equals(BottomCentre))
				return GripLocation.BottomCentre;
			else if (grip.Equals(BottomRight))
				return GripLocation.BottomRight;
			
			// A point that matches no grip also yields TopLeft, the same answer as a real top-left
			// match.
			return GripLocation.TopLeft;

		}
		#endregion Public Methods
	}
}
