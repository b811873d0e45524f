/*
 * Answers yes or no by comparing a named variable's current value with an expression. Analyse
 * finds the variable in the inherited _variables store and formats the expression for the
 * variable's value type. It then compiles and runs the expression with an Evaluator typed to
 * match, and passes the variable's value, the evaluated result and the chosen operator to the base
 * EvaluateExpression. Progress and status messages go out through PercentageChanged and
 * MessageChanged before and after the work. IsValid rejects a blank variable name.
 */
using System;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;
using GalsaDex.Framework.WorkFlowManagement.Enums;
using GalsaDex.Framework.Common.Scripting;
using GalsaDex.Framework.Common.PropertyInfo;

namespace GalsaDex.Framework.WorkFlowManagement.Analyzers
{
    /// <summary>
    /// The settings live in three fields that default to an empty name, an empty expression and
    /// EqualTo. A new default-constructed instance therefore fails IsValid until VariableName is
    /// set.
    /// </summary>
    [Serializable]
    public class AnalyzeVariable : WorkFlowAnalyzer, IWorkFlowAnalyzer
    {
        private string _variableName = "";
        private string _expression = "";
        private GalsaDex.Framework.WorkFlowManagement.Enums.AnalyzerOperator _operator = AnalyzerOperator.EqualTo;

        #region Constructors

        public AnalyzeVariable()
        {
        }

        /// <summary>
        /// Sets the values through the properties, so they end up in the same fields the default
        /// constructor leaves empty.
        /// </summary>
        public AnalyzeVariable(string variableName, string expression, AnalyzerOperator theOperator)
        {
            VariableName = variableName;
            Expression = expression;
            Operator = theOperator;
        }

        #endregion Constructors

        #region Properties

        [PropertyInfo("Name", "The name of this image procesing action.", "Standard", null)]
        [System.ComponentModel.Browsable(false)]
        public string Name
        {
            get
            {
                return "Examine Variable";
            }
        }

        [PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard", null)]
        [System.ComponentModel.Browsable(false)]
        public string Description
        {
            get
            {
                return "Examines the value of a given variable.";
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

        /// <summary>
        /// Tells callers that Analyze returns an AnalyzerYesNo value, not some other enum.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public override Type AnswerType
        {
            get
            {
                return typeof(AnalyzerYesNo);
            }
        }

        [PropertyInfo("Variable Name", "The name of the variable to check.", "Basic Settings", null, 0)]
        [System.ComponentModel.DefaultValue("")]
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

        [PropertyInfo("Operator", "The operator to use when comparing the expression with the variable's value.",
            "Basic Settings",
            typeof(Converters.AnalyzerOperatorConverter),
            1)]
        [System.ComponentModel.DefaultValue(AnalyzerOperator.EqualTo)]
        public GalsaDex.Framework.WorkFlowManagement.Enums.AnalyzerOperator Operator
        {
            get
            {
                return _operator;
            }
            set
            {
                _operator = value;
            }
        }

        [PropertyInfo("Expression", "The expression to use to check the variable value.", "Basic Settings", null, 2)]
        [System.ComponentModel.DefaultValue("")]
        public string Expression
        {
            get
            {
                return _expression;
            }
            set
            {
                _expression = value;
            }
        }

        #endregion Properties




        #region IAnalyzer Members

        public void PreProcessing()
        {
        }

        /// <summary>
        /// The untyped entry point; it returns the typed result of Analyse as a System.Enum.
        /// </summary>
        public override System.Enum Analyze()
        {
            return Analyse();
        }

        public AnalyzerYesNo Analyse()
        {
            // Progress starts at 0 and is set to 100 only after the answer message.
            PercentageChanged(0);
            // The answer starts as No. That is the value reported if either failure branch below
            // passes through ThrowException without leaving the method.
            AnalyzerYesNo answer = AnalyzerYesNo.No;
            

            // A blank name is reported before the store is looked up.
            if (_variableName.Length == 0)
            {
                ThrowException(new ProcessingException("Variable Name cannot be blank.", this));
            }
            if (_variables != null)
            {
                MessageChanged("Analyzing...");

                // The raw _variableName is used for the lookup, with no tag expansion.
                IVariable variable = _variables.FindByName(_variableName);
                if (variable == null)
                {
                    ThrowException(new AnalyzingException("Unable to check the variable '" + _variableName + "' because it does not exist.", this));
                }

                // The same value type drives both the formatting and the compile target, so the
                // evaluated result has the variable's own system type and the two can be compared.
                System.Type baseType = VariableUtils.VariableValueTypeToSystemType(variable.ValueType);
				// The formatted string takes both the variable store and the value type into
				// account.
				string comparisonString = VariableUtils.FormatExpression(_expression, _variables, variable.ValueType);

                Evaluator evaluator = new Evaluator();
                evaluator.Compile(comparisonString, baseType);
                // The expression is compiled and run fresh on every Analyse call.
                object evaluatedResult = evaluator.Run();
                
                // Both sides are cast to IComparable. A value whose type does not implement it
                // raises InvalidCastException here, while a null value casts to null.
                answer = EvaluateExpression((IComparable)variable.Value, _operator, (IComparable)evaluatedResult, false);
            }
            else
            {
                ThrowException(new AnalyzingException("Unable to check the variable '" + _variableName + "' because there is no variable store.", this));
            }
            // The final message shows the answer's text, so the log records the outcome of every
            // run that gets this far.
            MessageChanged("Result is: " + GetAnswerText(answer));
            PercentageChanged(100);
            return answer;
        }

        #endregion IAnalyzer Members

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
        /// The only return is true; a blank name is reported through ThrowException before that
        /// return.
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

        #region IOperation Members

        public void Initialise()
        {
        }

        #endregion IOperation Members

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
