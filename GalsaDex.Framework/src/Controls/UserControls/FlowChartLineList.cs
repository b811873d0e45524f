using System;
using System.Collections;

using GalsaDex.Framework.Controls.Events;
using GalsaDex.Framework.Interfaces.Controls;
using GalsaDex.Framework.Interfaces.Controls.Delegates;

/// <summary>
/// Define the GalsaDex.Framework.Controls Namespace
/// </summary>
namespace GalsaDex.Framework.Controls.UserControls
{
	/// <summary>
	/// Ordered list of FlowChartLines
	/// </summary>
	public class FlowChartLineList : IFlowChartLineList
	{
        #region Attributes
        /// <summary>The line collection</summary>
        private ArrayList _lines = new ArrayList();
        #endregion

        #region Events
        /// <summary>
        /// Event fired when a Line was added
        /// </summary>
        public event FlowChartLineAddedEventHandler FlowChartLineAdded;
        #endregion

        #region Constructors
        /// <summary>
        /// Default Constructor
        /// </summary>
        public FlowChartLineList()
		{ 
        }
        #endregion

        #region Event Methods
        /// <summary>
        /// Passes a Line back through the event handler
        /// </summary>
        private void OnFlowChartLineAdded(IFlowChartLine line)
        {
            // Checks for subscribers first, since raising an event with no handlers attached would
            // throw.
            if(this.FlowChartLineAdded != null)
                FlowChartLineAdded(this, new FlowChartLineAddedEventArgs(line));
        }
        #endregion

        #region IFlowChartLineList Methods
        /// <summary>
        /// Method to add a FlowChartLine
        /// </summary>
        /// <param name="line">The FlowChartLine to add</param>
        public void Add(IFlowChartLine line)
        {
            // Duplicate adds are ignored silently, so no second index is assigned and no event is
            // raised.
            if(!_lines.Contains(line))
            {
                // ArrayList.Add returns the position the line landed at, which is the end of the
                // list, so no full reindex is needed.
                int Index = _lines.Add(line);
                
                line.InternalIndex = Index;
                
                // Raised only after the index is assigned, so handlers see the final stacking
                // position.
                OnFlowChartLineAdded(line);
            }
        }

        /// <summary>
        /// Method to remove a FlowChartLine
        /// </summary>
        /// <param name="line">The FlowChartLine to remove</param>
        public void Remove(IFlowChartLine line)
        {
            _lines.Remove(line);
            // Every line after the removed one shifts down by one position, so all stored indexes
            // are rewritten.
            ReindexList();
        }

        /// <summary>
        /// Method to insert a FlowChartLine at the specified index
        /// </summary>
        /// <param name="line">The FlowChartLine to insert</param>
        /// <param name="index">The index to insert this line at</param>
        public void Insert(IFlowChartLine line, int index)
        {
            // Out-of-range indexes are clamped instead of throwing, so moving past either end just
            // pins the line at that end.
            if(index < 0)
                index = 0;

            if(index > _lines.Count)
                index = _lines.Count;

            // Insert does no duplicate check and raises no added event, unlike Add.
            _lines.Insert(index, line);
            
            ReindexList();
        }

        /// <summary>
        /// Method to remove all FlowChartLines
        /// </summary>
        public void Clear()
        {
            // Removed lines keep their last InternalIndex values.
            _lines.Clear();
        }

        /// <summary>
        /// Method to determine if the List contains a FlowChartLine
        /// </summary>
        /// <param name="line">The FlowChartLine to search for</param>
        /// <returns>true if the list contains the line; otherwise false</returns>
        public bool Contains(IFlowChartLine line)
        {
            return _lines.Contains(line);
        }

        /// <summary>
        /// Method to reset the indexes of all Lines
        /// </summary>
        private void ReindexList()
        {
            for(int i = 0; i < _lines.Count; i++)
            {
                IFlowChartLine line = (IFlowChartLine)_lines[i];
                
                line.InternalIndex = i;
            }
        }

        /// <summary>
        /// Method to get an IEnumerator for this list
        /// </summary>
        /// <returns></returns>
        public IEnumerator GetEnumerator()
        {
            return _lines.GetEnumerator();
        }

        /// <summary>
        /// Method to get an IEnumerator for a range of entries in this lst
        /// </summary>
        /// <param name="index">The starting index to begin at</param>
        /// <param name="count">The number of items to enumerate</param>
        /// <returns></returns>
        public IEnumerator GetEnumerator(int index, int count)
        {
            // Throws if index and count do not describe a range inside the list.
            return _lines.GetEnumerator(index, count);
        }

        /// <summary>
        /// Method to move a line up one in the z-index
        /// </summary>
        /// <param name="line">The Line to move</param>		
        public void MoveUp(IFlowChartLine line)
        {
            if(_lines.Contains(line))
            {
                // Reads Index rather than InternalIndex; the move is only correct while that
                // property reports the list position.
                int index = line.Index;
                
                _lines.Remove(line);
                // After the removal, index - 1 puts the line one slot earlier; at position 0 the
                // clamp keeps it at 0.
                Insert(line, index - 1);
            }
        }

        /// <summary>
        /// Method to move a line down one in the z-index
        /// </summary>
        /// <param name="line">The Line to move</param>
        public void MoveDown(IFlowChartLine line)
        {
            if(_lines.Contains(line))
            {
                int index = line.Index;
                
                _lines.Remove(line);
                // After the removal, index + 1 is one slot later in the shortened list; for the
                // last line the clamp keeps it last.
                Insert(line, index + 1);
            }
        }

        /// <summary>
        /// Method to move the Line to the top of the z-index
        /// </summary>
        /// <param name="line">The Line to move</param>
        public void MoveToTop(IFlowChartLine line)
        {
            if(_lines.Contains(line))
            {
                _lines.Remove(line);
                // Position 0 is the top of the z-order here, and the end of the list is the
                // bottom.
                Insert(line, 0);
            }
        }

        /// <summary>
        /// Method to move the Line to the bottom of the z-index
        /// </summary>
        /// <param name="line">The Line to move</param>
        public void MoveToBottom(IFlowChartLine line)
        {
            if(_lines.Contains(line))
            {
                _lines.Remove(line);
                // Appending puts the line last; the reindex is still needed because every line
                // after the old position moved up.
                _lines.Add(line);
                ReindexList();
            }
        }

        /// <summary>
        /// Retruns the number of Lines in the list
        /// </summary>
        public int Count
        {
            get { return _lines.Count; }
        }

        /// <summary>
        /// Retrievesthe Line at the specified location in the list
        /// </summary>
        /// <param name="index">Location to retrieve Line from</param>
        /// <returns>The Line at the specified index</returns>
        public IFlowChartLine this[int index]
        {
            get 
            {
                return (IFlowChartLine)_lines[index]; 
            }
            set 
            {
                IFlowChartLine line = value;
                // The setter neither reindexes the line it replaces nor checks for duplicates, and
                // the index must already exist or the assignment throws.
                line.InternalIndex = index;

                _lines[index] = line;
            }
        }
        #endregion
	}
}
