/*
 * A graph of workflow items with a first item, a variable store, and events for item and variable
 * changes. Items are added, removed, linked, unlinked or inserted between a before item and an
 * after item. Loading from XML takes an operation factory and a link-rule factory.
 * DeserializeWorkFlowItem receives the operation factory for each item, and
 * DeserializeWorkFlowItemLinks receives the link-rule factory for its links.
 */
using System.Xml;
using GalsaDex.Framework.Interfaces.WorkFlowManagement.Delegates;

namespace GalsaDex.Framework.Interfaces.WorkFlowManagement
{
    public interface IWorkFlow
    {
        event WorkFlowItemAddedHandler WorkFlowItemAdded;
        event WorkFlowItemRemovedHandler WorkFlowItemRemoved;
        event VariableChangedHandler VariableChanged;
        event VariableAddedHandler VariableAdded;
        event VariableDeletedHandler VariableDeleted;

        IVariableCollection VariableStore { get; }
        IWorkFlowItemCollection Items { get; }
        IWorkFlowItem FirstItem { get; set; }
        int InfinateLoopProtectionHitCountLimit { get; set; }

        string Serialize();
        void Serialize(XmlTextWriter writer);
        void Deserialize(string xml, IOperationFactory operationFactory, ILinkRuleFactory linkRuleFactory);
        /// <summary>
        /// The out flag reports whether the element marks the first item; IWorkFlowItem.Serialize
        /// takes the same flag when writing.
        /// </summary>
        IWorkFlowItem DeserializeWorkFlowItem(XmlElement workFlowItem, IOperationFactory operationFactory, out bool firstItem);
        /// <summary>
        /// Takes the item collection as well as the element, so links can be matched to items built
        /// earlier.
        /// </summary>
        void DeserializeWorkFlowItemLinks(XmlElement workFlowItem, IWorkFlowItemCollection workFlowItems, ILinkRuleFactory linkRuleFactory);
        void LoadXml(string filepath, IOperationFactory operationFactory, ILinkRuleFactory linkRuleFactory);
        void SaveXml(string filepath);
        void Add(IWorkFlowItem item);
        void Link(IWorkFlowItem itemLinkedFrom, IWorkFlowItem itemLinkedTo);
        void UnLink(IWorkFlowItem itemLinkedFrom, IWorkFlowItem itemLinkedTo);
        bool IsLinked(IWorkFlowItem itemLinkedFrom, IWorkFlowItem itemLinkedTo);
        void Insert(IWorkFlowItem itemToInsert, IWorkFlowItem beforeitem, IWorkFlowItem afteritem);
        void Remove(IWorkFlowItem item);
    }
}
