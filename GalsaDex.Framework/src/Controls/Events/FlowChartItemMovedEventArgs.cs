using System.Drawing;

using GalsaDex.Framework.Interfaces.Controls;

namespace GalsaDex.Framework.Controls.Events
{
    /// <summary>
    /// Event args for an item moved event.
    /// </summary>
    public class FlowChartItemMovedEventArgs : IFlowChartItemMovedEventArgs
    {
        #region private member variables

        /// <summary>
        /// Both values are fixed at construction and exposed read-only. OldLocation holds the
        /// position from before the move; the constructor always replaces the Point.Empty default.
        /// </summary>
        private IFlowChartItem _item = null;
        private Point _oldLocation = Point.Empty;

        #endregion

        #region constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="item">The item that was moved</param>
        /// <param name="oldLocation">The old location of the item</param>
        public FlowChartItemMovedEventArgs(IFlowChartItem item, Point oldLocation)
            : base()
        {
            _item = item;
            _oldLocation = oldLocation;
        }

        #endregion

        #region public properties

        /// <summary>
        /// Gets the item that was moved
        /// </summary>
        public IFlowChartItem Item
        {
            get { return _item; }
        }

        /// <summary>
        /// Gets the old location of the item
        /// </summary>
        public Point OldLocation
        {
            get { return _oldLocation; }
        }

        #endregion
    }
}
