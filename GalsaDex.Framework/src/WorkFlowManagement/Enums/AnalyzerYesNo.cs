/*
 * A two-value analyzer answer, Yes or No.
 */
namespace GalsaDex.Framework.WorkFlowManagement.Enums
{
    public enum AnalyzerYesNo
    {
        Yes,
        No
    }
}
