using System;
using System.Drawing;

using GalsaDex.Framework.Interfaces.Controls;
using GalsaDex.Framework.Interfaces.Controls.Delegates;

namespace GalsaDex.Framework.Controls.UserControls
{
	/// <summary>
	/// A FlowChartItem connector is a connection point which other controls connect with lines
	/// </summary>
	public class FlowChartItemConnector : IFlowChartItemConnector
	{
		/// <summary>
		/// Event fired when the FlowChartItemConnector is moved
		/// </summary>
		public event LocationChangedEventHandler FlowChartItemConnectorLocationChanged;

		/// <summary>
		/// A unique ID for this type of ConnectorItem
		/// </summary>
		private Guid _uid = Guid.NewGuid();

		/// <summary>
		/// The connector item's location on a user control
		/// </summary>
		private Point _location = Point.Empty;

		/// <summary>
		/// Constructor
		/// </summary>
		public FlowChartItemConnector()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="location">The location of the ConnectorItem</param>
		public FlowChartItemConnector(Point location)
		{
			// The location is set directly, so no change event is raised during construction.
			_location = location;
		}

		/// <summary>
		/// The location of the connector item's location
		/// </summary>
		public Point Location
		{
			get { return _location; }
			set 
			{
				Point oldPoint = _location;
				Point newPoint = value;

				// Assigning the same point does nothing, so listeners are only told about real
				// moves.
				if (!oldPoint.Equals(newPoint))
				{
					_location = newPoint;
					// The field is updated before the event is raised, so handlers read the new
					// Location and get the old one from the event arguments.
					OnFlowChartItemConnectorLocationChanged(oldPoint);
				}
			}
		}

		/// <summary>
		/// Fires the FlowChartItemConnectorLocationChanged event
		/// </summary>
		private void OnFlowChartItemConnectorLocationChanged(Point oldLocation)
		{
			if (FlowChartItemConnectorLocationChanged!=null)
			{
				// Listeners are checked for null first, so raising the event with none attached
				// does nothing.
				FlowChartItemConnectorLocationChanged(this, new GalsaDex.Framework.Controls.Events.LocationChangedEventArgs(oldLocation));
			}
		}
	}
}
