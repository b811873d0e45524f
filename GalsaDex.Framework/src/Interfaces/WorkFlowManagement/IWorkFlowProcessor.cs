/*
 * A processor operation that runs through Apply, which takes no input.
 */
using System;

namespace GalsaDex.Framework.Interfaces.WorkFlowManagement
{
    public interface IWorkFlowProcessor : IProcessor, IOperation, IDisposable
    {
        void Apply();
    }
}
