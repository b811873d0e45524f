/*
 * Keeps an ordered list of flow-chart items, writes each item's position into its InternalIndex,
 * and raises events when items are added or removed. Add appends only items not already present
 * and fires FlowChartItemAdded. Remove, Insert and the Move methods change the order and then call
 * ReindexList, which sets InternalIndex from position for every item. MoveUp, MoveDown and
 * MoveToTop take the item out and put it back through Insert, which clamps the target position to
 * the list bounds. Count, enumeration and the indexer read straight from the underlying ArrayList.
 */
using System.Collections;
using GalsaDex.Framework.Interfaces.Controls;

namespace GalsaDex.Framework.Controls.UserControls {
    public class FlowChartItemList : IFlowChartItemList {
        /// <summary>
        /// Backing store; ArrayList.Contains and Remove compare with Equals, so duplicate checks
        /// and removal follow the items' own equality.
        /// </summary>
        private System.Collections.ArrayList _items = new System.Collections.ArrayList();

        public FlowChartItemList() {
        }

        private GalsaDex.Framework.Interfaces.Controls.Delegates.FlowChartItemAddedEventHandler _flowChartItemAdded;
        public event GalsaDex.Framework.Interfaces.Controls.Delegates.FlowChartItemAddedEventHandler FlowChartItemAdded {
            // Synchronized locks on this instance for both accessors, so concurrent subscribe and
            // unsubscribe calls cannot overwrite each other's combined delegate.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { _flowChartItemAdded = (GalsaDex.Framework.Interfaces.Controls.Delegates.FlowChartItemAddedEventHandler) System.Delegate.Combine(_flowChartItemAdded, value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { _flowChartItemAdded = (GalsaDex.Framework.Interfaces.Controls.Delegates.FlowChartItemAddedEventHandler) System.Delegate.Remove(_flowChartItemAdded, value); }
        }

        private void OnFlowChartItemAdded(IFlowChartItem item) {
            // The field is null when nobody is subscribed, and invoking it without this check
            // would throw.
            if (_flowChartItemAdded != null) {
                _flowChartItemAdded(this, new GalsaDex.Framework.Controls.Events.FlowChartItemAddedEventArgs(item));
            } //if
        } //OnFlowChartItemAdded

        private GalsaDex.Framework.Interfaces.Controls.Delegates.FlowChartItemRemovedEventHandler _flowChartItemRemoved;
        public event GalsaDex.Framework.Interfaces.Controls.Delegates.FlowChartItemRemovedEventHandler FlowChartItemRemoved {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { _flowChartItemRemoved = (GalsaDex.Framework.Interfaces.Controls.Delegates.FlowChartItemRemovedEventHandler) System.Delegate.Combine(_flowChartItemRemoved, value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { _flowChartItemRemoved = (GalsaDex.Framework.Interfaces.Controls.Delegates.FlowChartItemRemovedEventHandler) System.Delegate.Remove(_flowChartItemRemoved, value); }
        }

        private void OnFlowChartItemRemoved(IFlowChartItem item) {
            if (_flowChartItemRemoved != null) {
                _flowChartItemRemoved(this, new GalsaDex.Framework.Controls.Events.FlowChartItemRemovedEventArgs(item));
            } //if
        } //OnFlowChartItemRemoved

        public void Add(IFlowChartItem item) {
            // An item that is already present is ignored and raises no event.
            if (!_items.Contains(item)) {
                // ArrayList.Add returns the slot it used, which is the old Count, e.g. 2 when the
                // list held two items, so an append needs no full reindex.
                int index = _items.Add(item);
                item.InternalIndex = index;

                OnFlowChartItemAdded(item);
            } //if
        } //Add

        public void Remove(IFlowChartItem item) {
            // Removing shifts later items down one slot, so ReindexList must run to keep
            // InternalIndex matching; e.g. removing slot 1 of four turns old slot 3 into 2.
            _items.Remove(item);
            ReindexList();

            // The event is raised after reindexing, whether or not the item was in the list.
            OnFlowChartItemRemoved(item);
        } //Remove

        public void Insert(IFlowChartItem item, int index) {
            // Out-of-range positions are clamped rather than rejected: -3 becomes 0, and 10 on a
            // five-item list becomes 5, which appends.
            if (index < 0) {
                index = 0;
            }
            if (index > _items.Count) {
                index = _items.Count;
            }
            // No duplicate check and no added event happen on this path.
            _items.Insert(index, item);
            ReindexList();
        } //Insert

        /// <summary>
        /// Clears without raising FlowChartItemRemoved for the dropped items.
        /// </summary>
        public void Clear() {
            _items.Clear();
        } //Clear

        /// <summary>
        /// Linear scan that returns the first item whose Uid matches, or null when none does.
        /// </summary>
        public IFlowChartItem FindByUid(System.Guid uid) {
            IFlowChartItem found = null;
            foreach (IFlowChartItem item in _items) {
                if (item.Uid.Equals(uid)) {
                    found = item;
                    break;
                } //if
            } //foreach

            return found;
        } //FindByUid

        public bool Contains(IFlowChartItem item) {
            return _items.Contains(item);
        } //Contains

        private void ReindexList() {
            for (int i = 0; i < _items.Count; i++) {
                IFlowChartItem item = (IFlowChartItem) _items[i];
                item.InternalIndex = i;
            } //for
        } //ReindexList

        public IEnumerator GetEnumerator() {
            return _items.GetEnumerator();
        } //GetEnumerator

        /// <summary>
        /// Enumerates count items starting at index; ArrayList throws if that range runs past the
        /// end.
        /// </summary>
        public IEnumerator GetEnumerator(int index, int count) {
            return _items.GetEnumerator(index, count);
        } //GetEnumerator

        public void MoveUp(IFlowChartItem item) {
            if (_items.Contains(item)) {
                // Insert clamps index - 1, so an item whose Index is 0 is reinserted at 0 and
                // stays first.
                int index = item.Index;
                _items.Remove(item);
                this.Insert(item, index - 1);
            } //if
        } //MoveUp

        public void MoveDown(IFlowChartItem item) {
            if (_items.Contains(item)) {
                // After removal the list is one shorter, so a target past the end is clamped back;
                // e.g. three items and Index 2: Count becomes 2, target 3 clamps to 2.
                int index = item.Index;
                _items.Remove(item);
                this.Insert(item, index + 1);
            } //if
        } //MoveDown

        public void MoveToTop(IFlowChartItem item) {
            if (_items.Contains(item)) {
                _items.Remove(item);
                this.Insert(item, 0);
            } //if
        } //MoveToTop

        public void MoveToBottom(IFlowChartItem item) {
            if (_items.Contains(item)) {
                _items.Remove(item);
                // Appending after removal puts the item last; ReindexList then corrects the slots
                // that the removal shifted.
                _items.Add(item);
                ReindexList();
            } //if
        } //MoveToBottom

        public int Count {
            get { return _items.Count; }
        } //Count

        public IFlowChartItem this[int index] {
            get { return (IFlowChartItem) _items[index]; }
            set {
                IFlowChartItem item = value;
                // Only the incoming item's InternalIndex is set; the item being replaced keeps its
                // old value.
                item.InternalIndex = index;
                _items[index] = item;
            } //set
        } //this
    } //FlowChartItemList
} //GalsaDex.Framework.Controls.UserControls
