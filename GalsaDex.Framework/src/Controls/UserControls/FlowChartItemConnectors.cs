using System;
using System.Drawing;
using System.Collections;
using GalsaDex.Framework.Interfaces.Controls;
using GalsaDex.Framework.Interfaces.Controls.Delegates;

namespace GalsaDex.Framework.Controls.UserControls
{
	/// <summary>
	/// This class wraps the top centre, middle left, middle right, and bottom centre connector locations for a FlowChartItem.
	/// </summary>
	public class FlowChartItemConnectors : IFlowChartItemConnectors
	{
		#region Private Variables
		/// <summary>
		/// Slot order is fixed: 0 top centre, 1 middle left, 2 middle right, 3 bottom centre. The
		/// named properties and the array constructor rely on it. The array constructor replaces
		/// this array with the caller's own reference.
		/// </summary>
		private IFlowChartItemConnector[] _connectors = new IFlowChartItemConnector[4];
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets the top centre connector location.
		/// </summary>
		public IFlowChartItemConnector TopCentre
		{
			get
			{
				// Slot 0 holds the top centre connector by the ordering rule on the array.
				return (IFlowChartItemConnector)_connectors[0];
			}
		}

		/// <summary>
		/// Gets the middle left connector location.
		/// </summary>
		public IFlowChartItemConnector MiddleLeft
		{
			get
			{
				return (IFlowChartItemConnector)_connectors[1];
			}
		}

		/// <summary>
		/// Gets the middle right connector location.
		/// </summary>
		public IFlowChartItemConnector MiddleRight
		{
			get
			{
				return (IFlowChartItemConnector)_connectors[2];
			}
		}

		/// <summary>
		/// Gets the bottom centre connector location.
		/// </summary>
		public IFlowChartItemConnector BottomCentre
		{
			get
			{
				return (IFlowChartItemConnector)_connectors[3];
			}
		}

		/// <summary>
		/// Indexer for the internal connectors.
		/// </summary>
		public IFlowChartItemConnector this[int index]
		{
			get
			{
				// An index outside 0 to 3 throws IndexOutOfRangeException, because the array
				// always has four slots.
				return (IFlowChartItemConnector)this._connectors[index];
			}
			set
			{
				// Replaces the slot without subscribing to the new connector's location event,
				// unlike the constructors, which subscribe every connector they hold.
				_connectors[index] = value;
			}
		}
		#endregion
		
		#region Constructors
		/// <summary>
		/// Creates a new FlowChartItemConnectors instance.
		/// </summary>
		/// <param name="connectors">An array of connectors. This array must contain exactly 4 connectors.</param>
		public FlowChartItemConnectors(FlowChartItemConnector[] connectors)
		{
			// Check length of array.
			if(connectors.Length != 4)
				throw new System.ArgumentException("The array of connectors must contain 4 elements. The array passed contains " + connectors.Length.ToString() + " elements and is therefore invalid.", "connectors");

			// Assign connectors.
			_connectors = connectors;

			// Subscribe to events.
			SubscribeToEvents();
		}

		/// <summary>
		/// Creats a new FlowChartItemConnectors instance.
		/// </summary>
		public FlowChartItemConnectors()
		{
			// Assign.
			_connectors[0] = new FlowChartItemConnector(new Point(0, 0));
			// Each slot gets its own instance, so moving one connector never moves another. All
			// four start at the origin.
			_connectors[1] = new FlowChartItemConnector(new Point(0, 0));
			_connectors[2] = new FlowChartItemConnector(new Point(0, 0));
			_connectors[3] = new FlowChartItemConnector(new Point(0, 0));

			// Subscribe to events.
			SubscribeToEvents();
		}
		#endregion

		#region GetEnumerator Method
		/// <summary>
		/// Allows for iteration over the collection of connectors.
		/// </summary>
		/// <returns></returns>
		public IEnumerator GetEnumerator()
		{
			// Yields the connectors in slot order, top centre first and bottom centre last.
			return this._connectors.GetEnumerator();
		}
		#endregion

		#region Utility Methods
		/// <summary>
		/// Subscribe to events on the lines inside this flow chart item.
		/// </summary>
		private void SubscribeToEvents()
		{
			// Declare variables.
			FlowChartItemConnector connector;
			
			// Iterate through internal collections.
			foreach(FlowChartItemConnector connectorItem in _connectors)
			{
				// Get the connector object.
				connector = (FlowChartItemConnector)connectorItem;

				// Subscribe to events.
				connector.FlowChartItemConnectorLocationChanged += new LocationChangedEventHandler(connector_FlowChartItemConnectorLocationChanged);
			}
		}
		#endregion

		#region Event Handlers	
		/// <summary>
		/// Called when the connector location is changed.
		/// </summary>
		/// <param name="sender">The object that fired the event.</param>
		/// <param name="e">The arguments accompanying the event.</param>
		private void connector_FlowChartItemConnectorLocationChanged(object sender, ILocationChangedEventArgs e)
		{
		}
		#endregion

	}
}
