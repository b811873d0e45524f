/*
 * Lets handlers replace the output path, or cancel the save and give a reason.
 */
namespace GalsaDex.Framework.Interfaces.WorkFlowManagement
{
    public interface ISavingOutputEventArgs
    {
        bool OverridePath { get; set; }
        bool Cancel { get; set; }
        string FilePath { get; set; }
        string CancelReason { get; set; }
    }
}
