/*
 * Holds a variable's name, description, value, kind and value type, and raises VariableChanged
 * after any of these is set through its property. Every constructor chains to the five-argument
 * one. The ones given only a name and value mark the variable System and take the value type from
 * VariableUtils.SystemTypeToVariableValueType. Setters raise the event even when the new value
 * equals the old one, and construction raises nothing.
 */
using System;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.Interfaces.WorkFlowManagement.Delegates;
using GalsaDex.Framework.WorkFlowManagement.Events;

namespace GalsaDex.Framework.WorkFlowManagement
{
    /// <summary>
    /// A named value shared by the steps of a workflow. Variables made from a name and a value
    /// alone are System variables whose value type follows the value.
    /// </summary>
    public class Variable : IVariable
    {
        public event VariableChangedHandler VariableChanged;

        private string _name;
        private string _description;
        private object _value;
        private VariableType _variableType;
        private VariableValueType _valueType;

        public Variable(string name, object value)
            : this(name, value, "")
        {
        }

        /// <summary>
        /// The value type follows the value's runtime type: an int gives Number, a double Decimal,
        /// a DateTime DateTime. A null value has no type to inspect, so it falls back to Text.
        /// </summary>
        public Variable(string name, object value, string description)
            : this(name, value, VariableType.System, value == null ? VariableValueType.Text : VariableUtils.SystemTypeToVariableValueType(value.GetType()), description)
        {
        }

        public Variable(string name, object value, VariableType variableType, VariableValueType valueType)
            : this(name, value, variableType, valueType, "")
        {
        }

        /// <summary>
        /// Fields are set directly rather than through the properties, so building a variable
        /// raises no VariableChanged.
        /// </summary>
        public Variable(string name, object value, VariableType variableType, VariableValueType valueType, string description)
        {
            _name = name;
            _value = value;
            _variableType = variableType;
            _valueType = valueType;
            _description = description;
        }

        protected void OnVariableChanged()
        {
            // The event is null while no handler is subscribed, and invoking it then would throw
            // NullReferenceException.
            if (VariableChanged != null)
            {
                VariableChanged(this, new VariableChangedArgs(this));
            }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; OnVariableChanged(); }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; OnVariableChanged(); }
        }

        public object Value
        {
            get { return _value; }
            // Setting Value leaves ValueType as it was; only the constructors derive it from a
            // value.
            set { _value = value; OnVariableChanged(); }
        }

        public VariableType VariableType
        {
            get { return _variableType; }
            set { _variableType = value; OnVariableChanged(); }
        }

        public VariableValueType ValueType
        {
            get { return _valueType; }
            set { _valueType = value; OnVariableChanged(); }
        }
    }
}
