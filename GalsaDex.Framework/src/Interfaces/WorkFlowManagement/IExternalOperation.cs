/*
 * An operation from a plug-in with licensing state: in trial, trial expired or unlocked. It adds
 * the trial days remaining, optional unlock and buy screens, a state-change event and edition
 * codes.
 */
using System;

namespace GalsaDex.Framework.Interfaces.WorkFlowManagement
{
    public interface IExternalOperation : IOperation, IDisposable
    {
        PluginState PluginState { get; }

        bool HasUnlockUI { get; }
        void ShowUnlockUI();

        bool HasBuyNowUI { get; }
        void ShowBuyNowUI();

        int TrialDaysRemaining { get; }

        event EventHandler PluginStateChanged;

        string[] ValidEditionCodes { get; }
        string RunningEditionCode { set; }
    }
}
