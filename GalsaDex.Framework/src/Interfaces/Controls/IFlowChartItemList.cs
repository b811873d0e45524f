/*
 * An ordered collection of flow chart items. It raises events when items are added or removed,
 * finds items by Uid, enumerates the whole list or a sub-range, and moves an item one step or to
 * either end.
 */
using System;
using GalsaDex.Framework.Interfaces.Controls.Delegates;
using System.Collections;

namespace GalsaDex.Framework.Interfaces.Controls
{
    public interface IFlowChartItemList
    {
        event FlowChartItemAddedEventHandler FlowChartItemAdded;
        event FlowChartItemRemovedEventHandler FlowChartItemRemoved;

        void Add(IFlowChartItem item);
        void Remove(IFlowChartItem item);
        /// <summary>
        /// The item comes before the index, which is the reverse of the argument order in
        /// List&lt;T&gt;.Insert.
        /// </summary>
        void Insert(IFlowChartItem item, int index);
        void Clear();
        IFlowChartItem FindByUid(Guid uid);
        bool Contains(IFlowChartItem item);
        IEnumerator GetEnumerator();
        /// <summary>
        /// Enumerates count items starting at index instead of the whole list.
        /// </summary>
        IEnumerator GetEnumerator(int index, int count);
        void MoveUp(IFlowChartItem item);
        void MoveDown(IFlowChartItem item);
        void MoveToTop(IFlowChartItem item);
        void MoveToBottom(IFlowChartItem item);


        int Count { get; }
        IFlowChartItem this[int index] { get; set; }
    }
}
