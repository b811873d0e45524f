/*
 * Creates an operation from a string or from a Type.
 */
using System;

namespace GalsaDex.Framework.Interfaces.WorkFlowManagement
{
    public interface IOperationFactory
    {
        IOperation Create(string operationType);
        IOperation Create(Type operationType);
    }
}
