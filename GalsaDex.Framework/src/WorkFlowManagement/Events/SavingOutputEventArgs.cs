/*
 * Carries the file path of an output that is about to be saved to the handlers of that event.
 * Every property is settable, so handlers can change the path, set an override flag, or cancel and
 * give a reason, all on the same instance they received.
 */
using GalsaDex.Framework.Interfaces.WorkFlowManagement;

namespace GalsaDex.Framework.WorkFlowManagement.Events
{
    public class SavingOutputEventArgs : ISavingOutputEventArgs
    {
        #region "Fields"
        private string _filePath;
        private string _cancelReason;
        /// <summary>
        /// Both flags start false and CancelReason starts null; the constructor sets only FilePath.
        /// </summary>
        private bool _overridePath = false;
        private bool _cancel = false;
        #endregion
        #region "Constructors"
        public SavingOutputEventArgs(string filePath)
        {
            _filePath = filePath;
        }
        #endregion
        #region "Methods"
        #endregion
        #region "Public properties"
        public bool Cancel
        {
            get { return _cancel; }
            set { _cancel = value; }
        }
        public string FilePath
        {
            get { return _filePath; }
            set { _filePath = value; }
        }
        public string CancelReason
        {
            get { return _cancelReason; }
            set { _cancelReason = value; }
        }
        public bool OverridePath
        {
            get { return _overridePath; }
            set { _overridePath = value; }
        }
        #endregion
        #region "Events"
        #endregion
        #region "Event handling"
        #endregion
        #region "Private implementation (methods)"
        #endregion
        #region "Private implementation (properties)"
        #endregion
        #region "Private implementation (fields)"
        #endregion
        #region "Private implementation (events)"
        #endregion
        #region "Private implementation (event handling)"
        #endregion
    }
}
