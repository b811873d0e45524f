/*
 * The kind of value a variable holds: text, number, decimal or date-time.
 */
namespace GalsaDex.Framework.Interfaces.WorkFlowManagement
{
    public enum VariableValueType
    {
        Text,
        Number,
        Decimal,
        DateTime
    }
}
