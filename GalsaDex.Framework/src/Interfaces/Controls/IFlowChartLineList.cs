/*
 * An ordered collection of flow chart lines that mirrors the item list. It raises an event when a
 * line is added, enumerates the whole list or a sub-range, and moves a line one step or to either
 * end.
 */
using GalsaDex.Framework.Interfaces.Controls.Delegates;
using System.Collections;

namespace GalsaDex.Framework.Interfaces.Controls
{
    public interface IFlowChartLineList
    {
        event FlowChartLineAddedEventHandler FlowChartLineAdded;

        void Add(IFlowChartLine line);
        void Remove(IFlowChartLine line);
        /// <summary>
        /// The line comes before the index, which is the reverse of List&lt;T&gt;.Insert.
        /// </summary>
        void Insert(IFlowChartLine line, int index);
        void Clear();
        bool Contains(IFlowChartLine line);
        IEnumerator GetEnumerator();
        IEnumerator GetEnumerator(int index, int count);
        void MoveUp(IFlowChartLine line);
        void MoveDown(IFlowChartLine line);
        void MoveToTop(IFlowChartLine line);
        void MoveToBottom(IFlowChartLine line);

        int Count { get; }
        IFlowChartLine this[int index] { get; set; }
    }
}
