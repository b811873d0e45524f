/*
 * Wraps one IOperation as a node of a workflow graph. The node records the items it links to and
 * from, an identifying Guid, a hit count, walk-through state, a disabled flag and a free Tag. Both
 * constructors subscribe to the operation's progress, message and saving-output events and raise
 * them again with this item as the sender, so listeners can follow the graph's nodes instead of
 * the individual operations. Serialize writes the node as XML, including its operation and its
 * outgoing links, where each target is given by its Uid only.
 */
using System;

using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Interfaces.Common.Delegates;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.Interfaces.WorkFlowManagement.Delegates;
using GalsaDex.Framework.Common.Events;
using System.Xml;

namespace GalsaDex.Framework.WorkFlowManagement
{
	public class WorkFlowItem : IWorkFlowItem
	{
		#region Events ...

		public event PercentProcessedChangedHandler PercentProcessedChanged;
		/// <summary>
		/// The delegate is null while nobody is subscribed, so the check stops a
		/// NullReferenceException from being thrown.
		/// </summary>
		protected void OnPercentProcessedChanged(int percent)
		{
			if (this.PercentProcessedChanged != null)
			{
				this.PercentProcessedChanged(this, new PercentProcessedChangedArgs(percent));
			}
		}

		public event InformationMessageChangedHandler InformationMessageChanged;
		protected void OnInformationMessageChanged(string message, InformationMessageType type)
		{
			if (this.InformationMessageChanged != null)
			{
				this.InformationMessageChanged(this, new InformationMessageChangedArgs(message, type));
			}
		}

		public event SavingOutputEventHandler SavingOutput;
		protected void OnSavingOutput(ISavingOutputEventArgs e)
		{
			if (this.SavingOutput != null)
			{
				this.SavingOutput(this, e);
			}
		}
		#endregion

		#region Member variables ...
		private IOperation _operation = null;

		private IWorkFlowItemCollection _itemsLinkedTo = new WorkFlowItemCollection();
		private IWorkFlowItemCollection _itemsLinkedFrom = new WorkFlowItemCollection();

		private object _tag = null;
		private Guid _uid = Guid.NewGuid();
		private int _hitCount = 0;

		private IWorkFlowItemWalkThroughState _walkThroughState = new WorkFlowItemWalkThroughState();

		private bool _disabled = false;
		#endregion

		#region Constructors ...
		/// <summary>
		/// Used when the Uid must match a stored value, for example when it is read back from XML.
		/// The operation is dereferenced at once, so a null operation throws.
		/// </summary>
		public WorkFlowItem(IOperation operation, Guid uid)
		{
			this._uid = uid;
			this._operation = operation;
			this._operation.InformationMessageChanged += new InformationMessageChangedHandler(_operation_InformationMessageChanged);
			this._operation.PercentProcessedChanged += new PercentProcessedChangedHandler(_operation_PercentProcessedChanged);
			this._operation.SavingOutput += new SavingOutputEventHandler(_operation_SavingOutput);
		}

		/// <summary>
		/// Keeps the new random Guid from the field initializer as the Uid.
		/// </summary>
		public WorkFlowItem(IOperation operation)
		{
			this._operation = operation;
			this._operation.InformationMessageChanged += new InformationMessageChangedHandler(_operation_InformationMessageChanged);
			this._operation.PercentProcessedChanged += new PercentProcessedChangedHandler(_operation_PercentProcessedChanged);
			this._operation.SavingOutput += new SavingOutputEventHandler(_operation_SavingOutput);
		}
		#endregion

		#region Properties ...
		public IOperation Operation
		{
			get { return this._operation; }
		}

		public IWorkFlowItemCollection ItemsLinkedTo
		{
			get { return this._itemsLinkedTo; }
		}

		public IWorkFlowItemCollection ItemsLinkedFrom
		{
			get { return this._itemsLinkedFrom; }
		}

		public object Tag
		{
			get { return this._tag; }
			set { this._tag = value; }
		}

		public Guid Uid
		{
			get { return this._uid; }
			set { this._uid = value; }
		}

		public int HitCount
		{
			get { return this._hitCount; }
			set { this._hitCount = value; }
		}

		public IWorkFlowItemWalkThroughState WalkThroughState
		{
			get { return this._walkThroughState; }
		}

		public bool Disabled
		{
			get { return this._disabled; }
			set { this._disabled = value; }
		}
		#endregion

		#region Events ...

		private void _operation_InformationMessageChanged(object sender, IInformationMessageChangedArgs e)
		{
			this.OnInformationMessageChanged(e.Message, e.Type);
		}

		private void _operation_PercentProcessedChanged(object sender, IPercentProcessedChangedArgs e)
		{
			this.OnPercentProcessedChanged(e.Percentage);
		}

		/// <summary>
		/// The same args object is passed on, so anything a handler of this item sets on it is seen
		/// by the operation that raised the event.
		/// </summary>
		private void _operation_SavingOutput(object sender, ISavingOutputEventArgs e)
		{
			this.OnSavingOutput(e);
		}
		#endregion

		#region Serialize ...

		/// <summary>
		/// Expects the writer to be placed where a child element may start, and leaves the
		/// WorkFlowItem element closed. Disabled is written as "True" or "False", and FirstItem is
		/// written only when it is true. ItemsLinkedFrom is not written.
		/// </summary>
		public void Serialize(XmlTextWriter writer, bool firstItem)
		{
			writer.WriteStartElement("WorkFlowItem");
			writer.WriteAttributeString("Uid", this.Uid.ToString());
			writer.WriteAttributeString("Disabled", this.Disabled.ToString());

			if (firstItem)
			{
				writer.WriteAttributeString("FirstItem", "True");
			}

			if (this.Operation != null)
			{
				this.Operation.Serialize(writer);
			}

			writer.WriteStartElement("WorkFlowItemsLinkedTo");
			// Each link stores only the target's Uid, so rebuilding the graph means matching these
			// against the Uid attributes of the other WorkFlowItem elements.
			foreach (IWorkFlowItem item in this.ItemsLinkedTo)
			{
				writer.WriteStartElement("WorkFlowItemLinkedTo");
				writer.WriteAttributeString("Uid", item.Uid.ToString());
				// The link rule, when present, is nested inside the WorkFlowItemLinkedTo element
				// of that link.
				ILinkRule linkRule = this.ItemsLinkedTo.GetLinkRule(item);
				if (linkRule != null)
				{
					linkRule.Serialize(writer);
				}
				writer.WriteEndElement();
			}
			// The first call closes WorkFlowItemsLinkedTo and the second closes WorkFlowItem.
			writer.WriteEndElement();
			writer.WriteEndElement();
		}
		#endregion
	}
}
