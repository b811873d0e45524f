/*
 * A workflow node that wraps one operation and holds the collections of items it links to and
 * from, a hit count, a disabled flag and per-phase walk-through state. Its progress, message and
 * saving events use the same delegate types as IOperation.
 */
using System;
using System.Xml;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Interfaces.Common.Delegates;
using GalsaDex.Framework.Interfaces.WorkFlowManagement.Delegates;

namespace GalsaDex.Framework.Interfaces.WorkFlowManagement
{
    public interface IWorkFlowItem
    {
        event PercentProcessedChangedHandler PercentProcessedChanged;
        event InformationMessageChangedHandler InformationMessageChanged;
        event SavingOutputEventHandler SavingOutput;

        IOperation Operation { get; }
        IWorkFlowItemCollection ItemsLinkedTo { get; }
        IWorkFlowItemCollection ItemsLinkedFrom { get; }

        object Tag { get; set; }
        Guid Uid { get; set; }
        int HitCount { get; set; }
        bool Disabled { get; set; }
        IWorkFlowItemWalkThroughState WalkThroughState { get; }

        void Serialize(XmlTextWriter writer, bool firstItem);
    }
}
