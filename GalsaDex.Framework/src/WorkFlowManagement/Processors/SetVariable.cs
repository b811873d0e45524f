/*
 * Runs as a workflow step whose only working stage is Apply. Apply looks up the named variable in
 * the inherited variable store and adds it with the chosen value type when the lookup finds
 * nothing. It then rewrites the expression for that variable's type and hands it to an Evaluator,
 * whose result is written back to the store. The pre-processing, post-processing, initialise and
 * custom-variable hooks do nothing here. Problems go to ThrowException as processing, analyzing or
 * settings exceptions.
 */
#region Using Directives

using System;
using System.ComponentModel;

using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Processors;
using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Common.Scripting;
using GalsaDex.Framework.WorkFlowManagement;

#endregion

namespace GalsaDex.Framework.WorkFlowManagement.Processors
{
    /// <summary>
    /// Workflow step that evaluates an expression and stores the result in a named variable,
    /// creating the variable if needed.
    /// </summary>
    [Serializable]
    public class SetVariable : WorkFlowProcessor, IWorkFlowProcessor
    {
        private string _variableName = "";
        private string _expression = "";
        /// <summary>
        /// Read only on the branch of Apply that creates a missing variable, and Text unless
        /// changed.
        /// </summary>
        private VariableValueType _valueType = VariableValueType.Text;

        public SetVariable()
        { }

        /// <summary>
        /// Leaves ValueType at Text, so a variable created by a step built this way is text-typed
        /// unless ValueType is set afterwards.
        /// </summary>
        public SetVariable(string variableName, string expression)
        {
            VariableName = variableName;
            Expression = expression;
        }

        #region Properties

        [Browsable(false)]
        [PropertyInfo("Name", "The name of this image procesing action.", "Standard", null)]
        public string Name
        {
            get { return "Set Variable"; }
        }

        [PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard", null)]
        [Browsable(false)]
        public string Description
        {
            get { return "Sets the value of a given variable."; }
        }

        [Browsable(false)]
        [PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard", null)]
        public string CategoryPath
        {
            get { return "Workflow"; }
        }

        [PropertyInfo("Variable Name", "The name of the variable to set.", "Basic Settings", null, 0)]
        [DefaultValue("")]
        public string VariableName
        {
            get { return _variableName; }
            set { _variableName = value; }
        }

        [PropertyInfo("Expression", "The expression to use to set the variable value.", "Basic Settings", null, 2)]
        [DefaultValue("")]
        public string Expression
        {
            get { return _expression; }
            set { _expression = value; }
        }

        /// <summary>
        /// When the variable already exists, it keeps its own type.
        /// </summary>
        [PropertyInfo("Value Type", "The type of the variable if it doesn't exist and needs to be created.", "Basic Settings", null, 3)]
        public VariableValueType ValueType
        {
            get { return _valueType; }
            set { _valueType = value; }
        }

        #endregion

        #region Public Methods

        public void PreProcessing()
        {
        }

        public override void Apply()
        {
            PercentageChanged(0);

            // The name is used exactly as entered, with no tag replacement, both for the lookup
            // and for the Set call below; IsValid makes the same empty check.
            if (_variableName.Length == 0)
            {
                ThrowException(new Exceptions.ProcessingException("Variable Name cannot be blank.",this));
            }

            if (_variables != null)
            {
                // does the variable exist?
                Interfaces.WorkFlowManagement.IVariable theVariable = _variables.FindByName(_variableName);

                if (theVariable == null)
                {
                    MessageChanged(string.Format("Creating the variable '{0}' value...", _variableName));
                    // The new variable starts with a null value and the User type, and the
                    // reference returned by Add is the one whose ValueType drives the formatting
                    // and compiling below.
                    theVariable = _variables.Add(new Variable(_variableName, null, VariableType.User, _valueType));
                }

                MessageChanged("Setting variable value...");

                // calculate & set variable value
                Type resType = VariableUtils.VariableValueTypeToSystemType(theVariable.ValueType);

                // Tags are replaced first, then the text is formatted for the target type before
                // it is compiled.
                string expr = VariableUtils.ReplaceVariableTags(_expression, _variables);
                // Both this formatting and resType come from theVariable.ValueType, so for a
                // variable that already exists the ValueType property has no effect at all.
                expr = VariableUtils.FormatExpression(expr, _variables, theVariable.ValueType);

                object res = null;
                try
                {
                    Evaluator eval = new Evaluator();
                    // Compiling against resType asks the evaluator for a result of the variable's
                    // system type, and any compile or run failure is caught below.
                    eval.Compile(expr, resType);
                    res = eval.Run();
                    
                    // The value is set only after the evaluation succeeds, so a bad expression
                    // leaves the previous value.
                    _variables.Set(_variableName, res);

                    MessageChanged("Variable updated successfully");
                }
                catch (Exception ex)
                {
                    // The message quotes the expression as entered, before its tags were replaced.
                    ThrowException(new Exceptions.ProcessingException("Unable to set the variable because the expression '" + _expression + "' is invalid.", this, ex));
                }
            }
            else
            {
                // With no variable store the step fails, even though the name check above has
                // already passed.
                ThrowException(new Exceptions.AnalyzingException("Unable to set the variable '" + _variableName + "' because there is no variable store.", this));
            }

            // Reported after the catch and after the no-store branch as well, as long as
            // ThrowException returns to this method.
            PercentageChanged(100);
        }

        public void Dispose()
        {
        }

        public void PostProcessing()
        {
        }

        public bool IsValid()
        {
            // Only the name is checked, so an empty expression passes here and is left to the
            // evaluator when the step runs.
            if (_variableName.Length == 0) { ThrowException(new Exceptions.InvalidOperationSettingsException("The variable name cannot be blank.", this)); }

            return true;
        }

        public void Initialise()
        {
        }

        /// <summary>
        /// Adds nothing to the store, so the variable this step sets exists only once Apply has
        /// run.
        /// </summary>
        public void AddCustomVariables()
        {
        }

        #endregion
    }
}
