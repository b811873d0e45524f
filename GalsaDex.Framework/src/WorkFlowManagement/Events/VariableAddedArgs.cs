using GalsaDex.Framework.Interfaces.WorkFlowManagement;

namespace GalsaDex.Framework.WorkFlowManagement.Events
{
    /// <summary>
    /// Parameters for a variable added to a collection.
    /// </summary>
    public class VariableAddedArgs : IVariableAddedArgs
    {
        private IVariable _variable = null;

        public IVariable Variable
        {
            get
            {
                return _variable;
            }
            set
            {
                _variable = value;
            }
        }
    }
}
