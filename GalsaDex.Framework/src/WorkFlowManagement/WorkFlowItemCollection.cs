using System;
using System.Collections;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.Interfaces.WorkFlowManagement.Delegates;
using GalsaDex.Framework.WorkFlowManagement.Events;

namespace GalsaDex.Framework.WorkFlowManagement
{
	/// <summary>
	/// Items in the order they were added, each at most once, with an optional link rule per
	/// item.
	/// </summary>
	public class WorkFlowItemCollection : IWorkFlowItemCollection
	{
		public event WorkFlowItemAddedHandler WorkFlowItemAdded;

		private ArrayList _items = new ArrayList();
		private Hashtable _linkRules = new Hashtable();

		public int Count
		{
			get { return _items.Count; }
		}

		public ILinkRule GetLinkRule(IWorkFlowItem item)
		{
			return (ILinkRule)_linkRules[item];
		}

		public void SetLinkRule(IWorkFlowItem item, ILinkRule linkRule)
		{
			_linkRules[item] = linkRule;
		}

		/// <summary>
		/// The items whose link rule holds data equal to the given rule's data.
		/// </summary>
		public IWorkFlowItem[] FindByLinkRule(ILinkRule linkRule)
		{
			ArrayList found = new ArrayList();
			foreach (IWorkFlowItem item in _items)
			{
				ILinkRule itemRule = GetLinkRule(item);
				if (itemRule != null && Equals(itemRule.Data, linkRule.Data))
				{
					found.Add(item);
				}
			}
			return (IWorkFlowItem[])found.ToArray(typeof(IWorkFlowItem));
		}

		/// <summary>
		/// Gives every item a new Uid.
		/// </summary>
		public void RefreshUids()
		{
			foreach (IWorkFlowItem item in _items)
			{
				item.Uid = Guid.NewGuid();
			}
		}

		/// <summary>
		/// An item already in the collection is not added again and raises no event.
		/// </summary>
		public void Add(IWorkFlowItem item)
		{
			if (!_items.Contains(item))
			{
				_items.Add(item);
				if (WorkFlowItemAdded != null)
				{
					WorkFlowItemAdded(this, new WorkFlowItemAddedArgs(item));
				}
			}
		}

		public void Remove(IWorkFlowItem item)
		{
			_items.Remove(item);
			_linkRules.Remove(item);
		}

		public IWorkFlowItem FindByUid(Guid itemUid)
		{
			foreach (IWorkFlowItem item in _items)
			{
				if (item.Uid == itemUid)
				{
					return item;
				}
			}
			return null;
		}

		public IWorkFlowItem FindByTag(object tag)
		{
			foreach (IWorkFlowItem item in _items)
			{
				if (Equals(item.Tag, tag))
				{
					return item;
				}
			}
			return null;
		}

		public bool Contains(IWorkFlowItem item)
		{
			return _items.Contains(item);
		}

		public void Clear()
		{
			_items.Clear();
			_linkRules.Clear();
		}

		public IEnumerator GetEnumerator()
		{
			return _items.GetEnumerator();
		}
	}
}
