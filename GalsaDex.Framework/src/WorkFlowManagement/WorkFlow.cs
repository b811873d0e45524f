/*
 * Holds a graph of workflow items linked in both directions, a chosen first item and a shared
 * variable store. Every item added to the collection is wired to the store before
 * WorkFlowItemAdded is raised, and the store's variable events are re-raised with the workflow as
 * sender. Serialization writes the items as XML and marks the first item. Deserialization runs in
 * two passes: it creates every item, then resolves links by Uid. Link, UnLink, Insert and Remove
 * keep both directions of each link (ItemsLinkedTo and ItemsLinkedFrom) in step.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;

using GalsaDex.Framework.WorkFlowManagement.Events;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.Interfaces.WorkFlowManagement.Delegates;

namespace GalsaDex.Framework.WorkFlowManagement
{
	/// <summary>
	/// Defines a collection of WorkFlowItems that can be studied to determine the order in which they should be executed.
	/// </summary>
	public class WorkFlow : IWorkFlow
	{
		#region Events

		/// <summary>
		/// Occurs when a new item is added to the pipeline.
		/// </summary>
		public event WorkFlowItemAddedHandler WorkFlowItemAdded;

		/// <summary>
		/// This is raised from the collection handler, so it fires for Items.Add called directly as
		/// well as for Add.
		/// </summary>
		protected void OnWorkFlowItemAdded(IWorkFlowItem item)
		{
			if(WorkFlowItemAdded != null)
				WorkFlowItemAdded(this, new WorkFlowItemAddedArgs(item));
		}

		/// <summary>
		/// Occurs when a item is removed from the pipeline.
		/// </summary>
		public event WorkFlowItemRemovedHandler WorkFlowItemRemoved;

		protected void OnWorkFlowItemRemoved(IWorkFlowItem item)
		{
			if(WorkFlowItemRemoved != null)
				WorkFlowItemRemoved(this, new WorkFlowItemRemovedArgs(item));
		}
		#endregion

		#region Shared Variables

		/// <summary>
		/// Occurs when a variable is changed.
		/// </summary>
		public event VariableChangedHandler VariableChanged;

		/// <summary>
		/// Each variable event here only forwards the store's event, with this workflow as the
		/// sender.
		/// </summary>
		protected void OnVariableChanged(IVariable variable)
		{
			if(VariableChanged != null)
			{
				VariableChangedArgs varChangedArgs = new VariableChangedArgs();
				varChangedArgs.Variable = variable;
				VariableChanged(this, varChangedArgs);
			}
		}

		/// <summary>
		/// Occurs when a new variable is added.
		/// </summary>
		public event VariableAddedHandler VariableAdded;

		protected void OnVariableAdded(IVariable variable)
		{
			if(VariableAdded != null)
			{
				VariableAddedArgs varAddedArgs = new VariableAddedArgs();
				varAddedArgs.Variable = variable;
				VariableAdded(this, varAddedArgs);
			}
		}

		/// <summary>
		/// Occurs when a new variable is deleted.
		/// </summary>
		public event VariableDeletedHandler VariableDeleted;

		protected void OnVariableDeleted(IVariable variable)
		{
			if(VariableDeleted != null)
			{
				VariableDeletedArgs varDeletedArgs = new VariableDeletedArgs();
				varDeletedArgs.Variable = variable;
				VariableDeleted(this, varDeletedArgs);
			}
		}
		#endregion

		private IWorkFlowItemCollection _items = new WorkFlowItemCollection();
		private IWorkFlowItem _firstItem = null;
		/// <summary>
		/// This can be null. The constructor then subscribes to nothing, and added operations are
		/// given a null store.
		/// </summary>
		private IVariableCollection _variableStore = null;
		private int _infinateLoopProtectionHitCountLimit = 100;


		public WorkFlow(IVariableCollection variableStore)
		{
			_variableStore = variableStore;
			if(_variableStore != null)
			{
				_variableStore.VariableAdded += new VariableAddedHandler(_variableStore_VariableAdded);
				_variableStore.VariableChanged += new VariableChangedHandler(_variableStore_VariableChanged);
				_variableStore.VariableDeleted += new VariableDeletedHandler(_variableStore_VariableDeleted);
			}

			// Subscribing to the collection rather than hooking Add means every path that adds an
			// item goes through the wiring below.
			_items.WorkFlowItemAdded += new WorkFlowItemAddedHandler(_items_WorkFlowItemAdded);

		}

		#region Event Handlers

		private void _variableStore_VariableChanged(object sender, IVariableChangedArgs e)
		{
			OnVariableChanged(e.Variable);
		}

		private void _variableStore_VariableAdded(object sender, IVariableAddedArgs e)
		{
			OnVariableAdded(e.Variable);
		}

		private void _variableStore_VariableDeleted(object sender, IVariableDeletedArgs e)
		{
			OnVariableDeleted(e.Variable);
		}

		private void _items_WorkFlowItemAdded(object sender, IWorkFlowItemAddedArgs e)
		{
			// The store is assigned before AddCustomVariables and the event is raised after it, so
			// listeners receive an operation that is already wired.
			e.Item.Operation.VariableStore = _variableStore;
			e.Item.Operation.AddCustomVariables();
			OnWorkFlowItemAdded(e.Item);
		}
		#endregion

		#region Public Properties

		public IVariableCollection VariableStore
		{
			get{return _variableStore;}
		}

		public IWorkFlowItemCollection Items
		{
			get{return _items;}
		}

		public IWorkFlowItem FirstItem
		{
			get{return _firstItem;}
			set{_firstItem = value;}
		}

		public int InfinateLoopProtectionHitCountLimit
		{
			get{return _infinateLoopProtectionHitCountLimit;}
			set{_infinateLoopProtectionHitCountLimit = value;}
		}
		#endregion

		#region Serialization

		/// <summary>
		/// Writes into a UTF-16 in-memory stream and reads it back as a string. No
		/// WriteStartDocument call is made, so the output has no XML declaration.
		/// </summary>
		public string Serialize()
		{
			MemoryStream ms = new MemoryStream();

			XmlTextWriter writer = new XmlTextWriter(ms, Encoding.Unicode);

			Serialize(writer);

			// The writer must be flushed before the stream is rewound and read, or buffered XML
			// would be missing from the result.
			writer.Flush();
			ms.Flush();
			ms.Position = 0;

			StreamReader sr = new StreamReader(ms);
			string xml = sr.ReadToEnd();

			writer.Close();
			ms.Close();
			sr.Close();

			return xml;
		}

		/// <summary>
		/// Produces WorkFlow Version="1.0" wrapping WorkFlowItems, with the items in collection
		/// order. Only the item equal to FirstItem is passed true, so it alone is flagged.
		/// </summary>
		public void Serialize(XmlTextWriter writer)
		{
			writer.WriteStartElement("WorkFlow");
			writer.WriteAttributeString("Version", "1.0");

			writer.WriteStartElement("WorkFlowItems");

			foreach(IWorkFlowItem item in _items)
			{
				item.Serialize(writer, item.Equals(FirstItem));
			}

			writer.WriteEndElement();
			writer.WriteEndElement();
		}

		/// <summary>
		/// Replaces the current contents entirely. Existing items and FirstItem are cleared first,
		/// and any failure part-way leaves a partly loaded workflow.
		/// </summary>
		public void Deserialize(string xml, IOperationFactory operationFactory, ILinkRuleFactory linkRuleFactory)
		{
			Items.Clear();
			FirstItem = null;

			XmlDocument doc = new XmlDocument();
			// With no resolver set, external DTDs and entities referenced by the XML are not
			// fetched.
			doc.XmlResolver = null;
			doc.LoadXml(xml);

			XmlNodeList workFlowItemsList = doc.DocumentElement.SelectNodes("WorkFlowItems/WorkFlowItem");

			XmlElement workFlowItem;

			bool firstItem;
			IWorkFlowItem newWorkFlowItem;

			foreach(object workFlowItemObj in workFlowItemsList)
			{
				workFlowItem = (XmlElement)workFlowItemObj;

				firstItem = false;
				newWorkFlowItem = DeserializeWorkFlowItem(workFlowItem, operationFactory, out firstItem);

				// Items.Add fires the collection handler, so each loaded operation receives the
				// variable store here. If several elements are flagged FirstItem, the last one
				// wins.
				Items.Add(newWorkFlowItem);

				if(firstItem == true)
				{
					FirstItem = newWorkFlowItem;
				}
			}

			// Links need both ends to exist, so they are resolved only after every item has been
			// created.
			foreach(object workFlowItemObj in workFlowItemsList)
			{
				workFlowItem = (XmlElement)workFlowItemObj;
				DeserializeWorkFlowItemLinks(workFlowItem, _items, linkRuleFactory);
			}
		}

		/// <summary>
		/// Uid must parse as a Guid or the constructor throws FormatException. FirstItem and
		/// Disabled are optional and default to false. The whole Operation element's OuterXml is
		/// handed to the new operation to read its own settings. If the factory returns null for
		/// the type, a plain Exception is thrown.
		/// </summary>
		public IWorkFlowItem DeserializeWorkFlowItem(XmlElement workFlowItem, IOperationFactory operationFactory, out bool firstItem)
		{
			Guid uid = new Guid(workFlowItem.GetAttribute("Uid"));

			firstItem = false;

			if(workFlowItem.HasAttribute("FirstItem"))
			{
				firstItem = bool.Parse(workFlowItem.GetAttribute("FirstItem"));
			}

			XmlElement operation = (XmlElement)workFlowItem.SelectSingleNode("Operation");
			string operationType = operation.GetAttribute("Type");
			string operationSettings = operation.OuterXml;

			IOperation newOperation = operationFactory.Create(operationType);

			if(newOperation != null)
			{
				newOperation.Deserialize(operationSettings);

				IWorkFlowItem newWorkFlowItem = new WorkFlowItem(newOperation, uid);
				
				if(workFlowItem.HasAttribute("Disabled"))
					newWorkFlowItem.Disabled = bool.Parse(workFlowItem.GetAttribute("Disabled"));

				return newWorkFlowItem;
			}
			else
			{
				throw new Exception("Unable to load an operation in this pipeline.");
			}
		}

		/// <summary>
		/// Both ends are looked up by Uid in the given collection, and a link whose from or to Uid
		/// is not found is skipped without error. An optional LinkRule child is built by the
		/// factory from its Type attribute and attached to the from item's link to that target.
		/// </summary>
		public void DeserializeWorkFlowItemLinks(XmlElement workFlowItem, IWorkFlowItemCollection workFlowItems, ILinkRuleFactory linkRuleFactory)
		{
			Guid workFowItemToLinkFromUid = new Guid(workFlowItem.GetAttribute("Uid"));
			XmlNodeList workFlowItemsLinkedList = workFlowItem.SelectNodes("WorkFlowItemsLinkedTo/WorkFlowItemLinkedTo");

			foreach(XmlElement workFlowItemToLinkTo in workFlowItemsLinkedList)
			{
				Guid workFlowItemToLinkToUid = new Guid(workFlowItemToLinkTo.GetAttribute("Uid"));

				IWorkFlowItem workFlowItemToLinkFrom = workFlowItems.FindByUid(workFowItemToLinkFromUid);
				IWorkFlowItem linkedItem = workFlowItems.FindByUid(workFlowItemToLinkToUid);

				if(workFlowItemToLinkFrom != null && linkedItem != null)
				{
					workFlowItemToLinkFrom.ItemsLinkedTo.Add(linkedItem);
					linkedItem.ItemsLinkedFrom.Add(workFlowItemToLinkFrom);

					XmlElement linkRule = (XmlElement)workFlowItemToLinkTo.SelectSingleNode("LinkRule");
					if(linkRule != null)
					{
						string linkRuleType = linkRule.GetAttribute("Type");
						string linkRuleSettings = linkRule.OuterXml;

						ILinkRule newLinkRule = linkRuleFactory.Create(linkRuleType);
						newLinkRule.Deserialize(linkRuleSettings);
						
						workFlowItemToLinkFrom.ItemsLinkedTo.SetLinkRule(linkedItem, newLinkRule);
					}
				}
			}
		}

		/// <summary>
		/// Reads the file as UTF-16 to match SaveXml, then replaces the current workflow with its
		/// contents.
		/// </summary>
		public void LoadXml(string filepath, IOperationFactory operationFactory, ILinkRuleFactory linkRuleFactory)
		{
			StreamReader sr = new StreamReader(filepath, Encoding.Unicode);
			string settings = sr.ReadToEnd();
			sr.Close();

			Deserialize(settings, operationFactory, linkRuleFactory);
		}

		public void SaveXml(string filepath)
		{
			string settings = Serialize();
			
			// Passing false overwrites any existing file rather than appending to it.
			StreamWriter sw = new StreamWriter(filepath, false, Encoding.Unicode);
			sw.Write(settings);
			sw.Close();
		}
		#endregion

		#region Pipeline Management

		public void Add(IWorkFlowItem item)
		{
			_items.Add(item);
		}

		/// <summary>
		/// Both ends are added before being wired, so linking an item that is not yet in the
		/// workflow also adds it.
		/// </summary>
		public void Link(IWorkFlowItem itemLinkedFrom, IWorkFlowItem itemLinkedTo)
		{
			Add(itemLinkedFrom);
			Add(itemLinkedTo);
			
			itemLinkedFrom.ItemsLinkedTo.Add(itemLinkedTo);
			itemLinkedTo.ItemsLinkedFrom.Add(itemLinkedFrom);
		}

		public void UnLink(IWorkFlowItem itemLinkedFrom, IWorkFlowItem itemLinkedTo)
		{
			itemLinkedFrom.ItemsLinkedTo.Remove(itemLinkedTo);
			itemLinkedTo.ItemsLinkedFrom.Remove(itemLinkedFrom);
		}

		/// <summary>
		/// Returns true only when both directions are recorded; a one-sided link counts as not
		/// linked.
		/// </summary>
		public bool IsLinked(IWorkFlowItem itemLinkedFrom, IWorkFlowItem itemLinkedTo)
		{
			bool linked = false;

			if(itemLinkedFrom == null || itemLinkedTo == null)
			{
				throw(new NullReferenceException("Can't check if two items are linked if one or both are null."));
			}

			if(itemLinkedFrom.ItemsLinkedTo.Contains(itemLinkedTo) && itemLinkedTo.ItemsLinkedFrom.Contains(itemLinkedFrom))
			{
				linked = true;
			}

			return(linked);
		}

		/// <summary>
		/// With only afteritem given, the result is itemToInsert→afteritem. With only beforeitem
		/// given, it is beforeitem→itemToInsert. With both given, the existing link is split: for
		/// A→B, Insert(X, A, B) gives A→X→B. In the single-neighbour cases that neighbour must
		/// already be in the workflow, and no existing link is removed.
		/// </summary>
		public void Insert(IWorkFlowItem itemToInsert, IWorkFlowItem beforeitem, IWorkFlowItem afteritem)
		{
			if(beforeitem == null && afteritem == null)
			{
				throw(new NullReferenceException("To insert a WorkFlowItem into a list, at least one other item is required (before/after item)."));
			}

			if(beforeitem == null)
			{
				if(_items.Contains(afteritem))
				{
					Link(itemToInsert, afteritem);
				}
				else
				{
					throw(new Exceptions.WorkFlowException("Can't insert a item before a item that is not currently in the list."));
				}
			}
			else if(afteritem == null)
			{
				if(_items.Contains(beforeitem))
				{
					Link(beforeitem, itemToInsert);
				}
				else
				{
					throw(new Exceptions.WorkFlowException("Can't insert a item after a item that is not currently in the list."));
				}
			}
			else
			{
				if(IsLinked(beforeitem, afteritem))
				{	
					UnLink(beforeitem, afteritem);
					
					Add(itemToInsert);
					Link(beforeitem, itemToInsert);
					Link(itemToInsert, afteritem);
				}
				else
				{
					throw(new Exceptions.WorkFlowException("Can't insert a item between two items that are not linked."));
				}
			}
		}

		/// <summary>
		/// Clears FirstItem if it was this item and breaks every link to and from it, but does not
		/// reconnect its neighbours. Removing B from A→B→C leaves A and C in the workflow with no
		/// link between them.
		/// </summary>
		public void Remove(IWorkFlowItem item)
		{
			_items.Remove(item);

			if(_firstItem != null && _firstItem.Equals(item))
			{
				_firstItem = null;
			}

			// save the current linked items in to a temporary collection
			// to enable enum.movenext to work correctly
			IWorkFlowItemCollection linkedItems = new WorkFlowItemCollection();

			IWorkFlowItem itemLinkedFrom;
			IWorkFlowItem itemLinkedTo;
			
			//Get linked items from
			foreach(object objLinkedFrom in item.ItemsLinkedFrom)
			{
				itemLinkedFrom = (IWorkFlowItem)objLinkedFrom;
				linkedItems.Add(itemLinkedFrom);
			}

			//Break links between items
			foreach(object objLinkedFrom in linkedItems)
			{
				itemLinkedFrom = (IWorkFlowItem)objLinkedFrom;
				UnLink(itemLinkedFrom, item);
			}

			//Empty collection
			linkedItems.Clear();

			//Get linked items to
			foreach(object objLinkedTo in item.ItemsLinkedTo)
			{
				itemLinkedTo = (IWorkFlowItem)objLinkedTo;
				linkedItems.Add(itemLinkedTo);
			}

			//Break any links between items
			foreach(object objLinkedTo in linkedItems)
			{
				itemLinkedTo = (IWorkFlowItem)objLinkedTo;
				UnLink(item, itemLinkedTo);
			}
			
			// empty tmp collection
			linkedItems.Clear();

			// This is raised last, so handlers see the item already detached from the collection
			// and from all links.
			OnWorkFlowItemRemoved(item);
		}
		#endregion
	}
}
