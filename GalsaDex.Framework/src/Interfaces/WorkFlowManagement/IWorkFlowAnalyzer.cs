/*
 * An analyzer that takes no input and returns an Enum answer.
 */
using System;

namespace GalsaDex.Framework.Interfaces.WorkFlowManagement
{
    public interface IWorkFlowAnalyzer : IAnalyzer, IOperation, IDisposable
    {
        Enum Analyze();
    }
}
