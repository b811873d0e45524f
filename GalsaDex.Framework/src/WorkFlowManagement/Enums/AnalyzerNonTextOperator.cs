/*
 * Comparison operators for non-text answers, matching the first six AnalyzerOperator members in
 * the same order.
 */
namespace GalsaDex.Framework.WorkFlowManagement.Enums
{
    public enum AnalyzerNonTextOperator
    {
        EqualTo,
        GreaterThan,
        LessThan,
        GreaterThanEqualTo,
        LessThanEqualTo,
        NotEqual
    }
}
