using GalsaDex.Framework.Interfaces.WorkFlowManagement;

namespace GalsaDex.Framework.WorkFlowManagement.Events
{
    /// <summary>
    /// Parameters for the VariableChanged event.
    /// </summary>
    public class VariableChangedArgs : IVariableChangedArgs
    {
        #region Fields
        /// <summary>
        /// Null when the default constructor is used, until Variable is set.
        /// </summary>
        private IVariable _variable = null;
        #endregion

        #region IVariableChangedArgs Members
        /// <summary>
        /// Default Constructor.
        /// </summary>
        public VariableChangedArgs()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="variable">The variable that has changed.</param>
        public VariableChangedArgs(IVariable variable)
        {
            // The reference is stored as given; null is accepted.
            _variable = variable;
        }

        /// <summary>
        /// Gets or sets variable that has been changed.
        /// </summary>
        public IVariable Variable
        {
            get
            {
                return _variable;
            }
            set
            {
                // Settable after construction, so handlers sharing one args instance see any
                // change.
                _variable = value;
            }
        }
        #endregion
    } // VariableChangedArgs
} // GalsaDex.Framework.WorkFlowManagement.Events namespace
