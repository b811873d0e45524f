/*
 * A set of workflow items, used for a workflow's items and for an item's links, in which each item
 * can carry a link rule. Items can be found by Uid, Tag or link rule, and adding an item raises an
 * event.
 */
using System;
using System.Collections;
using GalsaDex.Framework.Interfaces.WorkFlowManagement.Delegates;

namespace GalsaDex.Framework.Interfaces.WorkFlowManagement
{
    public interface IWorkFlowItemCollection
    {
        event WorkFlowItemAddedHandler WorkFlowItemAdded;

        int Count { get; }
        ILinkRule GetLinkRule(IWorkFlowItem item);
        void SetLinkRule(IWorkFlowItem item, ILinkRule linkRule);
        /// <summary>
        /// Returns an array because several items can share one link rule.
        /// </summary>
        IWorkFlowItem[] FindByLinkRule(ILinkRule linkRule);
        void RefreshUids();
        void Add(IWorkFlowItem item);
        void Remove(IWorkFlowItem item);
        IWorkFlowItem FindByUid(Guid itemUid);
        IWorkFlowItem FindByTag(object tag);
        bool Contains(IWorkFlowItem item);
        void Clear();
        IEnumerator GetEnumerator();
    }
}
