using GalsaDex.Framework.Interfaces.WorkFlowManagement;

namespace GalsaDex.Framework.WorkFlowManagement.Events
{
    /// <summary>
    /// Parameters for a variable deleted from a collection.
    /// </summary>
    public class VariableDeletedArgs : IVariableDeletedArgs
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
