/*
 * Creates a user variable in the shared _variables store, or resets an existing one with the same
 * name. Apply first expands variable tags in the configured name and description through
 * VariableUtils. It then picks a starting value for the chosen value type and either adds a new
 * Variable or overwrites the existing one's value, kind, value type and description. Progress and
 * status messages are reported through the base class's PercentageChanged and MessageChanged.
 */
using System;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;
using GalsaDex.Framework.Common.PropertyInfo;

namespace GalsaDex.Framework.WorkFlowManagement.Processors
{
    [Serializable]
    public class CreateVariable : WorkFlowProcessor, IWorkFlowProcessor
    {
        /// <summary>
        /// The name and description default to empty and the value type to Text. The name must be
        /// set before IsValid accepts the step.
        /// </summary>
        private string _variableName = "";
        private VariableValueType _valueType = VariableValueType.Text;
        private string _variableDescription = "";

        #region Constructors

        public CreateVariable()
        {
        }

        /// <summary>
        /// Sets the values through the properties, so they fill the same fields the defaults cover.
        /// </summary>
        public CreateVariable(string variableName, VariableValueType valueType, string variableDescription)
        {
            VariableName = variableName;
            ValueType = valueType;
            VariableDescription = variableDescription;
        }

        #endregion Constructors

        #region Properties

        [PropertyInfo("Name", "The name of this image procesing action.", "Standard", null)]
        [System.ComponentModel.Browsable(false)]
        public string Name
        {
            get
            {
                return "Create Variable";
            }
        }

        [PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard", null)]
        [System.ComponentModel.Browsable(false)]
        public string Description
        {
            get
            {
                return "Creates a new variable.";
            }
        }

        [PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard", null)]
        [System.ComponentModel.Browsable(false)]
        public string CategoryPath
        {
            get
            {
                return "Workflow";
            }
        }

        [PropertyInfo("Variable Name", "The name of the variable to create.", "Basic Settings", null, 0)]
        public string VariableName
        {
            get
            {
                return _variableName;
            }
            set
            {
                _variableName = value;
            }
        }

        [PropertyInfo("Value Type", "The type of the variable to create.", "Basic Settings", null, 1)]
        public VariableValueType ValueType
        {
            get
            {
                return _valueType;
            }
            set
            {
                _valueType = value;
            }
        }

        [PropertyInfo("Variable Description", "The description of the variable.", "Basic Settings", null, 2)]
        public string VariableDescription
        {
            get
            {
                return _variableDescription;
            }
            set
            {
                _variableDescription = value;
            }
        }

        #endregion Properties

        #region IProcessor Members

        public void PreProcessing()
        {
        }

        public override void Apply()
        {
            PercentageChanged(0);
            // Tags are expanded before the blank check. That check therefore tests the expanded
            // name, while IsValid tests the raw setting.
            string variableName = VariableUtils.ReplaceVariableTags(_variableName, _variables);
            string variableDescription = VariableUtils.ReplaceVariableTags(_variableDescription, _variables);

            if (variableName.Length == 0)
            {
                ThrowException(new ProcessingException("Variable Name cannot be blank.", this));
            }

            // If there is no store, nothing is created and no error is reported, but progress
            // still reaches 100.
            if (_variables != null)
            {
                MessageChanged("Creating variable...");
                // The value stays null for any value type not listed in the switch.
                object value = null;
                switch (_valueType)
                {
                    case VariableValueType.Text:
                        // A Text variable starts as an empty string.
                        value = "";
                        break;
                    case VariableValueType.Number:
                        // A Number is stored as a boxed long and a Decimal as a boxed double, so
                        // later code sees those exact runtime types.
                        value = (long)0;
                        break;
                    case VariableValueType.Decimal:
                        value = (double)0;
                        break;
                    case VariableValueType.DateTime:
                        // A DateTime variable starts at the local time when Apply runs, not at a
                        // fixed value.
                        value = System.DateTime.Now;
                        break;
                }
                // The lookup uses the expanded name, so running this step twice with the same
                // settings updates the variable instead of adding a duplicate.
                IVariable variable = _variables.FindByName(variableName);
                if (variable == null)
                {
                    _variables.Add(new Variable(variableName, value, VariableType.User, _valueType, variableDescription));
                    MessageChanged("Created variable successfully");
                }
                else
                {
                    // The earlier value is replaced by the starting value, and the variable's kind
                    // becomes User whatever it was before.
                    variable.Value = value;
                    variable.VariableType = VariableType.User;
                    variable.ValueType = _valueType;
                    variable.Description = variableDescription;
                    MessageChanged("Variable already exists, updated successfully");
                }
            }
            PercentageChanged(100);
        }

        #endregion IProcessor Members

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion IDisposable Members

        #region IOperation Members

        public void PostProcessing()
        {
        }

        #endregion IOperation Members

        #region IOperation Members

        /// <summary>
        /// Checks only the raw name; a name that becomes blank after tag expansion is caught later
        /// in Apply.
        /// </summary>
        public bool IsValid()
        {
            if (_variableName.Length == 0)
            {
                ThrowException(new InvalidOperationSettingsException("The variable name cannot be blank.", this));
            }
            return true;
        }

        #endregion IOperation Members

        #region IWorkFlowProcessor Members

        public void Initialise()
        {
        }

        #endregion IWorkFlowProcessor Members

        #region IOperation Members

        public void AddCustomVariables()
        {
            if (_variables != null)
            {
            }
        }

        #endregion IOperation Members
    }
}
