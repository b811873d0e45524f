/*
 * A named, described value stored as object. It is marked as system or user and as text, number,
 * decimal or date-time, and it raises an event when it changes.
 */
using GalsaDex.Framework.Interfaces.WorkFlowManagement.Delegates;

namespace GalsaDex.Framework.Interfaces.WorkFlowManagement
{
    public interface IVariable
    {
        event VariableChangedHandler VariableChanged;

        string Name { get; set; }
        string Description { get; set; }
        object Value { get; set; }
        VariableType VariableType { get; set; }
        VariableValueType ValueType { get; set; }
    }
}
