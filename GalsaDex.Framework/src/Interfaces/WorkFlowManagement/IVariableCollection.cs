/*
 * A collection of workflow variables that raises events when a variable is added, changed or
 * deleted. Variables can be found by name or by value, and Add takes either a name and value or a
 * ready-made variable.
 */
using System.Collections;
using GalsaDex.Framework.Interfaces.WorkFlowManagement.Delegates;

namespace GalsaDex.Framework.Interfaces.WorkFlowManagement
{
    public interface IVariableCollection
    {
        int Count { get; }
        event VariableChangedHandler VariableChanged;
        event VariableAddedHandler VariableAdded;
        event VariableDeletedHandler VariableDeleted;

        IVariable Add(string variableName, object variableValue);
        IVariable Add(IVariable variable);
        /// <summary>
        /// Set takes the same name and value as Add, and one overload also takes a description.
        /// </summary>
        void Set(string variableName, object variableValue);
        void Set(string variableName, object variableValue, string description);
        void Remove(IVariable variable);
        IVariable FindByName(string name);
        IVariable FindByValue(object variableValue);
        bool Contains(IVariable variable);
        void Clear();
        IEnumerator GetEnumerator();
    }
}
