/*
 * Comparison operators for analyzer answers: six equality and ordering tests, then text tests for
 * contains, starts-with and ends-with and their negations.
 */
namespace GalsaDex.Framework.WorkFlowManagement.Enums
{
    public enum AnalyzerOperator
    {
        EqualTo,
        GreaterThan,
        LessThan,
        GreaterThanEqualTo,
        LessThanEqualTo,
        NotEqual,
        Contains,
        StartsWith,
        EndsWith,
        NotStartsWith,
        NotEndsWith,
        NotContains
    }
}
