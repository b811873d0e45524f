/*
 * Phases of a workflow item, from Init through Dispose, that the walk-through state tracks.
 */
namespace GalsaDex.Framework.Interfaces.WorkFlowManagement
{
    public enum WalkThroughMode
    {
        Init,
        Validation,
        PreProcessing,
        Processing,
        PostProcessing,
        Dispose
    }
}
