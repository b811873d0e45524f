/*
 * Licensing state of a plug-in operation: in trial, trial expired or unlocked.
 */
namespace GalsaDex.Framework.Interfaces.WorkFlowManagement
{
    public enum PluginState
    {
        InTrialMode,
        TrialExpired,
        Unlocked
    }
}
