/*
 * Holds descriptive metadata for one EXIF tag: id, name, description, units, category and a value
 * type name. It also keeps an optional table that turns raw value keys into display text. Callers
 * build it with the constructor, register options with AddValueOption, optionally set
 * ValueOptionOtherwise as the fallback, and then resolve values through LookUpValueOption.
 */
using System;
using System.Collections;

namespace GalsaDex.Framework.Imaging.Exif
{
    public class ExifTagMetadata
    {
        #region Private Fields

        private int _id = 0;
        private string _name = "";
        private string _description = "";
        private string _units = "";
        private string _category = "";
        /// <summary>
        /// Maps raw value keys to display text; with the default comparer, keys match
        /// case-sensitively and a null key throws.
        /// </summary>
        private Hashtable _valueOptions = new Hashtable();
        /// <summary>
        /// Fallback that LookUpValueOption returns for unknown keys; it stays null unless set.
        /// </summary>
        private string _valueOptionOtherwise = null;
        private string _type = "string"; // Can be: string, integer (or int), float, rational, bool (or boolean)

        #endregion Private Fields

        #region Public Constructors

        public ExifTagMetadata(int id, string name, string description, string category, string units, string type)
        {
            _id = id;
            _name = name;
            _description = description;
            _category = category;
            _units = units;
            // Replaces the "string" default with whatever the caller passes, including null.
            _type = type;
        }

        #endregion Public Constructors

        #region Public Properties

        public int Id
        {
            get
            {
                return _id;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }
        }

        public string Units
        {
            get
            {
                return _units;
            }
        }

        public string Type
        {
            get
            {
                return _type;
            }
        }

        public string ValueOptionOtherwise
        {
            get
            {
                return _valueOptionOtherwise;
            }
            set
            {
                _valueOptionOtherwise = value;
            }
        }

        public bool HasValueOptions
        {
            get
            {
                if (_valueOptions.Count > 0)
                    return true;
                else
                    return false;
            }
        }

        #endregion Public Properties

        #region Public Methods

        public void AddValueOption(string key, string value)
        {
            // Duplicate keys are ignored, so the first text registered for a key wins; adding "1"
            // with "Normal" and then "1" with "Other" keeps "Normal".
            if (!_valueOptions.ContainsKey(key))
                _valueOptions.Add(key, value);
        }

        public string LookUpValueOption(string key)
        {
            // An unknown key returns the fallback, which is null when no fallback was set, so
            // callers must handle null.
            if (_valueOptions.ContainsKey(key))
                return _valueOptions[key].ToString();
            else
                return _valueOptionOtherwise;
        }

        #endregion Public Methods
    }
}
