using System.Collections;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.Interfaces.WorkFlowManagement.Delegates;
using GalsaDex.Framework.WorkFlowManagement.Events;

namespace GalsaDex.Framework.WorkFlowManagement
{
    /// <summary>
    /// Class that represents a collection of Variables that a DataObject can have.
    /// </summary>
    public class VariableCollection : IVariableCollection
    {

        #region Events

        /// <summary>
        /// Event raised when a variable in the collection changes.
        /// </summary>
        public event VariableChangedHandler VariableChanged;

        /// <summary>
        /// Execute event handler
        /// </summary>
        /// <param name="variable">Variable that changed</param>
        protected void OnVariableChanged(IVariable variable)
        {
            // Handlers are called in turn on the caller's thread; an exception from a handler
            // reaches the caller.
            if (VariableChanged != null)
            {
                VariableChangedArgs args = new VariableChangedArgs();
                args.Variable = variable;
                VariableChanged(this, args);
            }
        }

        /// <summary>
        /// Event raised when a variable is added to the collection.
        /// </summary>
        public event VariableAddedHandler VariableAdded;

        /// <summary>
        /// Execute event handler
        /// </summary>
        /// <param name="variable">Variable that was added</param>
        protected void OnVariableAdded(IVariable variable)
        {
            if (VariableAdded != null)
            {
                VariableAddedArgs args = new VariableAddedArgs();
                args.Variable = variable;
                VariableAdded(this, args);
            }
        }


        /// <summary>
        /// Event raised when a variable is deleted from the collection.
        /// </summary>
        public event VariableDeletedHandler VariableDeleted;

        /// <summary>
        /// Execute event handler
        /// </summary>
        /// <param name="variable">Variable that was deleted</param>
        protected void OnVariableDeleted(IVariable variable)
        {
            if (VariableDeleted != null)
            {
                VariableDeletedArgs args = new VariableDeletedArgs();
                args.Variable = variable;
                VariableDeleted(this, args);
            }
        }

        /// <summary>
        /// Fired when a variable is changed, cause the variable changed event handler
        /// to be fired.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event details</param>
        private void variable_VariableChanged(object sender, IVariableChangedArgs e)
        {
            OnVariableChanged(e.Variable);
        }

        #endregion

        #region Fields

        /// <summary>
        /// Keyed by variable name, so names are unique and comparisons are case-sensitive.
        /// </summary>
        private Hashtable _variables = new Hashtable();

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public VariableCollection()
        {

        }

        #endregion

        #region VariableCollection Methods

        /// <summary>
        /// Determines the number of objects in the collection.
        /// </summary>
        public int Count
        {
            get
            {
                return _variables.Count;
            }
        }

        /// <summary>
        /// Adds a variable (by name and variable type).
        /// The variable type is a runtime type, eg System.Boolean, System.Int32 etc..
        /// Generics are not supported.
        /// </summary>
        /// <param name="variableName">Name of variable</param>
        /// <param name="variableValue">Value of variable</param>
        /// <returns>IVariable</returns>
        public IVariable Add(string variableName, object variableValue)
        {
            return Add(new Variable(variableName, variableValue));
        }

        /// <summary>
        /// Adds a variable. If a variable with the same name already exists in the
        /// collection, its value and description are updated instead.
        /// </summary>
        /// <param name="variable">Variable to add</param>
        /// <returns>IVariable</returns>
        public IVariable Add(IVariable variable)
        {
            // A duplicate name does not add the new object; its value is copied onto the existing
            // variable, and the object passed in is returned even though it is not in the
            // collection.
            if (!_variables.ContainsKey(variable.Name))
            {
                _variables.Add(variable.Name, variable);
                // Each variable is subscribed when added and not unsubscribed on Remove or Clear,
                // so removed variables can still raise VariableChanged through this collection.
                variable.VariableChanged += new VariableChangedHandler(variable_VariableChanged);
                OnVariableAdded(variable);
            }
            else
            {
                // If the duplicate's value is null the Set call does nothing, and the stored
                // variable stays as it was.
                Set(variable.Name, variable.Value, variable.Description);
            }

            return variable;
        }

        /// <summary>
        /// Sets the value of a variable. If the variable does not exist, the variable is created (With no description).
        /// </summary>
        /// <param name="variableName">Name of variable</param>
        /// <param name="variableValue">Value to set it to</param>
        public void Set(string variableName, object variableValue)
        {
            // With the empty description an existing variable keeps its description.
            Set(variableName, variableValue, "");
        }

        /// <summary>
        /// Sets the value of a variable. If the variable does not exist, the variable is created.
        /// </summary>
        /// <param name="variableName">Name of variable</param>
        /// <param name="variableValue">Value to set it to</param>
        /// <param name="description">The description to use if the variable has to be created and added 
        /// to the list of variables.</param>
        public void Set(string variableName, object variableValue, string description)
        {
            // A null value is ignored, so Set cannot clear a value or create a variable with no
            // value.
            if (variableValue != null)
            {
                IVariable variable = FindByName(variableName);

                if (variable != null)
                {
                    // The value type follows the runtime type of the new value, so an Int32
                    // variable set to a string becomes a string variable.
                    variable.ValueType = VariableUtils.SystemTypeToVariableValueType(variableValue.GetType());
                    variable.Value = variableValue;

                    if (description.Length > 0)
                    {
                        variable.Description = description;
                    }
                }
                else
                {
                    Add(new Variable(variableName, variableValue, description));
                }
            }
        }

        /// <summary>
        /// Removes a variable from the collection.
        /// </summary>
        /// <param name="variable">Variable to remove</param>
        public void Remove(IVariable variable)
        {
            if (_variables.ContainsKey(variable.Name))
            {
                _variables.Remove(variable.Name);
                // Deleted is raised only when the name was present; removing by name can remove a
                // different object that shares the name.
                OnVariableDeleted(variable);
            }
        }

        /// <summary>
        /// Obtains a variable by searching for a variable with a certain name.
        /// If a variable is not found, NULL is returned.
        /// </summary>
        /// <param name="name">Name to search for</param>
        /// <returns>IVariable</returns>
        public IVariable FindByName(string name)
        {
            // Names written as "[name]" are looked up by their inner name; Trim removes every
            // leading and trailing bracket, so "[[x]]" finds "x".
            if (name.StartsWith("[") && name.EndsWith("]"))
            {
                name = name.Trim('[', ']');
            }

            if (_variables.ContainsKey(name))
            {
                return (IVariable)_variables[name];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Obtains a variable by searching for variable with a certain value.
        /// If a variable is not found, NULL is returned.
        /// </summary>
        /// <param name="variableValue">Value to search for</param>
        /// <returns>IVariable</returns>
        public IVariable FindByValue(object variableValue)
        {
            IVariable result = null;

            //Obtain enumerator
            IDictionaryEnumerator enumerator = _variables.GetEnumerator();

            //For each Variable
            while (enumerator.MoveNext())
            {
                //Obtain entry
                DictionaryEntry entry = (DictionaryEntry)enumerator.Current;
                // Any IVariable implementation stored here is searched.
                IVariable variable = (IVariable)entry.Value;

                // A variable whose Value is null never matches; the order of the search follows the
                // hash table, so which variable is found among equal values is not defined.
                if (variable.Value != null && variable.Value.Equals(variableValue))
                {
                    result = variable;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Determines if a variable is contained within the collection.
        /// </summary>
        /// <param name="variable">Variable to search for</param>
        /// <returns>bool</returns>
        public bool Contains(IVariable variable)
        {
            return _variables.ContainsKey(variable.Name);
        }

        /// <summary>
        /// Clears the collection of all variables.
        /// </summary>
        public void Clear()
        {
            // No VariableDeleted events are raised for the variables cleared.
            _variables.Clear();
        }

        /// <summary>
        /// Obtains an enumerator for this table.
        /// </summary>
        /// <returns>IEnumerator</returns>
        public IEnumerator GetEnumerator()
        {
            // Enumerates variables in hash table order, not in the order they were added.
            return _variables.Values.GetEnumerator();
        }

        #endregion
    }
}
