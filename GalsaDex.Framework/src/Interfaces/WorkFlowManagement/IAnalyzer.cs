/*
 * An operation whose result is one of a set of Enum answers, with their type and converter.
 */
using System;
using System.ComponentModel;

namespace GalsaDex.Framework.Interfaces.WorkFlowManagement
{
    public interface IAnalyzer : IOperation, IDisposable
    {
        Type AnswerType { get; }
        EnumConverter AnswerConverter { get; }
        Enum[] PossibleAnswers { get; }
    }
}
