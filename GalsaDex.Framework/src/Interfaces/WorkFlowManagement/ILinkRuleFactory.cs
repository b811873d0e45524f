/*
 * Creates a link rule from a string or from a Type.
 */
using System;

namespace GalsaDex.Framework.Interfaces.WorkFlowManagement
{
    public interface ILinkRuleFactory
    {
        ILinkRule Create(string linkRuleType);
        ILinkRule Create(Type linkRuleType);
    }
}
