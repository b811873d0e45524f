/*
 * Describes how a member should be shown in an editor: its label, description, category, optional
 * TypeConverter, sort ordinal, password or multiline flags, numeric range and step, a trailing
 * label, a UI hint type and a dependency type. Overloads that take a callingType build a
 * GlobalizationUtils from that type's assembly. The DisplayName, Description, Category and
 * PostLabel getters then pass the stored text through its GetText on every read. Overloads without
 * callingType leave that helper null, so those getters return the raw strings. Any converter type
 * is instantiated once, inside the constructor.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Common.Reflection;
using GalsaDex.Framework.Common.Globalization;

namespace GalsaDex.Framework.Common.PropertyInfo
{
    /// <summary>
    /// Applies to any target and may be repeated on one target. Inherited = true lets reflection
    /// calls that ask for inherited attributes also see it on derived members.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = true, AllowMultiple = true)]
    public sealed class PropertyInfoAttribute : Attribute
    {
		/// <summary>
		/// The four text fields start empty but hold whatever a constructor passes, including null.
		/// </summary>
		private string _displayName = "";
        private string _description = "";
        private string _category = "";
        /// <summary>
        /// A converter instance created from the supplied type; it stays null when no converter
        /// type is given.
        /// </summary>
        private TypeConverter _typeConverter = null;
        private int _ordinal = 0;
        private bool _password = false;
        private bool _multiline = false;
        /// <summary>
        /// The range defaults of 0 to 100 in steps of 1 stay in effect for every overload that
        /// takes no numeric arguments.
        /// </summary>
        private double _numericMin = 0;
        private double _numericMax = 100;
        private double _numericInterval = 1;
        private string _postLabel = "";
        /// <summary>
        /// Stays null unless the supplied type passes the IUserInterfaceHint check in a
        /// constructor.
        /// </summary>
        private Type _userInterfaceHintType = null;
        /// <summary>
        /// Set only by the two callingType overloads that take a propertyDependency argument; it is
        /// stored without any check.
        /// </summary>
        private Type _propertyDependency = null;
        /// <summary>
        /// Non-null only after a callingType overload runs; the text getters choose between GetText
        /// and the raw string based on this field.
        /// </summary>
        private GlobalizationUtils _gu = null;

        public PropertyInfoAttribute(Type callingType, string displayName, string description, string category, Type typeConverter, Type propertyDependency, int ordinal)
        {
            // Assembly.GetAssembly throws ArgumentNullException for a null callingType. Because
            // attribute constructors run when attributes are read through reflection, that error
            // appears at lookup time.
            _gu = new GlobalizationUtils(Assembly.GetAssembly(callingType));
            _displayName = displayName;
            _description = description;
            _category = category;
            _ordinal = ordinal;
            _propertyDependency = propertyDependency;
            if (typeConverter != null)
            {
                // CreateInstance needs a public parameterless constructor, and the cast fails with
                // InvalidCastException if the type does not derive from TypeConverter. Both errors
                // surface when the attribute is retrieved.
                _typeConverter = (TypeConverter)Activator.CreateInstance(typeConverter);
            }
        }

        /// <summary>
        /// Unlike the overloads without callingType, this one stores postLabel exactly as given,
        /// with no "pixels_lowercase" mapping, before GetText sees it.
        /// </summary>
        public PropertyInfoAttribute(Type callingType, string displayName, string description, string category, Type typeConverter, int ordinal, string postLabel)
        {
            _gu = new GlobalizationUtils(Assembly.GetAssembly(callingType));
            _displayName = displayName;
            _description = description;
            _category = category;
            _ordinal = ordinal;
            _postLabel = postLabel;
            if (typeConverter != null)
            {
                _typeConverter = (TypeConverter)Activator.CreateInstance(typeConverter);
            }
        }

        /// <summary>
        /// Takes range, step and trailing label together; postLabel again skips the
        /// "pixels_lowercase" mapping.
        /// </summary>
        public PropertyInfoAttribute(Type callingType, string displayName, string description, string category, Type typeConverter, int ordinal, double numericMin, double numericMax, double numericInterval, string postLabel)
        {
            _gu = new GlobalizationUtils(Assembly.GetAssembly(callingType));
            _displayName = displayName;
            _description = description;
            _category = category;
            _ordinal = ordinal;
            _numericMin = numericMin;
            _numericMax = numericMax;
            _numericInterval = numericInterval;
            _postLabel = postLabel;
            if (typeConverter != null)
            {
                _typeConverter = (TypeConverter)Activator.CreateInstance(typeConverter);
            }
        }

        /// <summary>
        /// Sets the numeric range and step but leaves the trailing label at its empty default.
        /// </summary>
        public PropertyInfoAttribute(Type callingType, string displayName, string description, string category, Type typeConverter, int ordinal, double numericMin, double numericMax, double numericInterval)
        {
            _gu = new GlobalizationUtils(Assembly.GetAssembly(callingType));
            _displayName = displayName;
            _description = description;
            _category = category;
            _ordinal = ordinal;
            _numericMin = numericMin;
            _numericMax = numericMax;
            _numericInterval = numericInterval;
            if (typeConverter != null)
            {
                _typeConverter = (TypeConverter)Activator.CreateInstance(typeConverter);
            }
        }

        /// <summary>
        /// Sets the password and multiline flags; the numeric range keeps its 0 to 100 default.
        /// </summary>
        public PropertyInfoAttribute(Type callingType, string displayName, string description, string category, Type typeConverter, int ordinal, bool password, bool multiline)
        {
            _gu = new GlobalizationUtils(Assembly.GetAssembly(callingType));
            _displayName = displayName;
            _description = description;
            _category = category;
            _ordinal = ordinal;
            _password = password;
            _multiline = multiline;
            if (typeConverter != null)
            {
                _typeConverter = (TypeConverter)Activator.CreateInstance(typeConverter);
            }
        }

        /// <summary>
        /// The base callingType overload with an ordinal; several converter-less overloads further
        /// down chain into it or its siblings.
        /// </summary>
        public PropertyInfoAttribute(Type callingType, string displayName, string description, string category, Type typeConverter, int ordinal)
        {
            _gu = new GlobalizationUtils(Assembly.GetAssembly(callingType));
            _displayName = displayName;
            _description = description;
            _category = category;
            _ordinal = ordinal;
            if (typeConverter != null)
            {
                _typeConverter = (TypeConverter)Activator.CreateInstance(typeConverter);
            }
        }

        public PropertyInfoAttribute(Type callingType, string displayName, string description, string category, Type typeConverter, int ordinal, Type userInterfaceHintType)
        {
            _gu = new GlobalizationUtils(Assembly.GetAssembly(callingType));
            _displayName = displayName;
            _description = description;
            _category = category;
            _ordinal = ordinal;
            if (userInterfaceHintType != null)
            {
                // A hint type that fails the interface check is dropped without error, so
                // UserInterfaceHintType reads null just as if none had been passed.
                if (ReflectionUtils.ImplementsInterface(userInterfaceHintType, typeof(IUserInterfaceHint)))
                {
                    _userInterfaceHintType = userInterfaceHintType;
                }
            }
            if (typeConverter != null)
            {
                _typeConverter = (TypeConverter)Activator.CreateInstance(typeConverter);
            }
        }

		/// <summary>
		/// With no ordinal argument, _ordinal keeps its default of 0.
		/// </summary>
		public PropertyInfoAttribute(Type callingType, string displayName, string description, string category, Type typeConverter)
        {
            _gu = new GlobalizationUtils(Assembly.GetAssembly(callingType));
            _displayName = displayName;
            _description = description;
            _category = category;
            if (typeConverter != null)
            {
                _typeConverter = (TypeConverter)Activator.CreateInstance(typeConverter);
            }
        }

        /// <summary>
        /// The only overload that sets both a dependency type and a UI hint type.
        /// </summary>
        public PropertyInfoAttribute(Type callingType, string displayName, string description, string category, Type typeConverter, Type propertyDependency, int ordinal, Type userInterfaceHintType)
        {
            _gu = new GlobalizationUtils(Assembly.GetAssembly(callingType));
            _displayName = displayName;
            _description = description;
            _category = category;
            _ordinal = ordinal;
            _propertyDependency = propertyDependency;
            if (userInterfaceHintType != null)
            {
                if (ReflectionUtils.ImplementsInterface(userInterfaceHintType, typeof(IUserInterfaceHint)))
                {
                    _userInterfaceHintType = userInterfaceHintType;
                }
            }
            if (typeConverter != null)
            {
                _typeConverter = (TypeConverter)Activator.CreateInstance(typeConverter);
            }
        }

        /// <summary>
        /// postLabel should be in English and can be set to "pixels_lowercase" to make it lower.
        /// Non-English welcome to set it properly.
        /// </summary>
        public PropertyInfoAttribute(string displayName, string description, string category, Type typeConverter, int ordinal, string postLabel)
        {
            _displayName = displayName;
            _description = description;
            _category = category;
            _ordinal = ordinal;
            _postLabel = postLabel;
            // This mapping happens only in the two callingType-less overloads that take postLabel.
            // Because _gu is null in them, PostLabel later returns "pixels" itself; for example,
            // passing "pixels_lowercase" yields "pixels".
            if (_postLabel == "pixels_lowercase")
            {
				_postLabel = "pixels";
            }
            if (typeConverter != null)
            {
                _typeConverter = (TypeConverter)Activator.CreateInstance(typeConverter);
            }
        }

        /// <summary>
        /// postLabel should be in English and can be set to "pixels_lowercase" to make it lower.
        /// Non-English welcome to set it properly.
        /// </summary>
        public PropertyInfoAttribute(string displayName, string description, string category, Type typeConverter, int ordinal, double numericMin, double numericMax, double numericInterval, string postLabel)
        {
            _displayName = displayName;
            _description = description;
            _category = category;
            _ordinal = ordinal;
            _numericMin = numericMin;
            _numericMax = numericMax;
            _numericInterval = numericInterval;
            _postLabel = postLabel;
            if (_postLabel == "pixels_lowercase")
            {
				_postLabel = "pixels";
            }
            if (typeConverter != null)
            {
                _typeConverter = (TypeConverter)Activator.CreateInstance(typeConverter);
            }
        }

        /// <summary>
        /// Like the overload above it but without a trailing label, so PostLabel returns the empty
        /// default.
        /// </summary>
        public PropertyInfoAttribute(string displayName, string description, string category, Type typeConverter, int ordinal, double numericMin, double numericMax, double numericInterval)
        {
            _displayName = displayName;
            _description = description;
            _category = category;
            _ordinal = ordinal;
            _numericMin = numericMin;
            _numericMax = numericMax;
            _numericInterval = numericInterval;
            if (typeConverter != null)
            {
                _typeConverter = (TypeConverter)Activator.CreateInstance(typeConverter);
            }
        }

        /// <summary>
        /// Sets the password and multiline flags without a callingType, so the text getters return
        /// the raw strings.
        /// </summary>
        public PropertyInfoAttribute(string displayName, string description, string category, Type typeConverter, int ordinal, bool password, bool multiline)
        {
            _displayName = displayName;
            _description = description;
            _category = category;
            _ordinal = ordinal;
            _password = password;
            _multiline = multiline;
            if (typeConverter != null)
            {
                _typeConverter = (TypeConverter)Activator.CreateInstance(typeConverter);
            }
        }

        public PropertyInfoAttribute(string displayName, string description, string category, Type typeConverter, int ordinal)
        {
            _displayName = displayName;
            _description = description;
            _category = category;
            _ordinal = ordinal;
            if (typeConverter != null)
            {
                _typeConverter = (TypeConverter)Activator.CreateInstance(typeConverter);
            }
        }

        /// <summary>
        /// Sets the hint type under the same interface check as the callingType version, but it has
        /// no globalization helper.
        /// </summary>
        public PropertyInfoAttribute(string displayName, string description, string category, Type typeConverter, int ordinal, Type userInterfaceHintType)
        {
            _displayName = displayName;
            _description = description;
            _category = category;
            _ordinal = ordinal;
            if (userInterfaceHintType != null)
            {
                // A type that does not implement IUserInterfaceHint is ignored here as well,
                // leaving the field null.
                if (ReflectionUtils.ImplementsInterface(userInterfaceHintType, typeof(IUserInterfaceHint)))
                {
                    _userInterfaceHintType = userInterfaceHintType;
                }
            }
            if (typeConverter != null)
            {
                _typeConverter = (TypeConverter)Activator.CreateInstance(typeConverter);
            }
        }

        /// <summary>
        /// Passing null resolves to the (string, string, string, Type) overload, because null
        /// cannot convert to the int of the other four-argument overload. The result has ordinal 0
        /// and no converter.
        /// </summary>
        public PropertyInfoAttribute(string displayName, string description, string category)
            : this(displayName, description, category, null)
        {
        }

        // The overloads below take no converter; each passes null for it to the overload above
        // that has one.
        public PropertyInfoAttribute(string displayName, string description, string category, int ordinal)
            : this(displayName, description, category, null, ordinal)
        {
        }

        /// <summary>
        /// Chains to the callingType-less numeric overload that takes postLabel, so the
        /// "pixels_lowercase" mapping still applies.
        /// </summary>
        public PropertyInfoAttribute(string displayName, string description, string category, int ordinal, double numericMin, double numericMax, double numericInterval, string postLabel)
            : this(displayName, description, category, null, ordinal, numericMin, numericMax, numericInterval, postLabel)
        {
        }

        /// <summary>
        /// Forwards to the callingType overload with an ordinal, so the text is still read through
        /// GetText.
        /// </summary>
        public PropertyInfoAttribute(Type callingType, string displayName, string description, string category, int ordinal)
            : this(callingType, displayName, description, category, null, ordinal)
        {
        }

        /// <summary>
        /// Forwards to the callingType password and multiline overload with no converter.
        /// </summary>
        public PropertyInfoAttribute(Type callingType, string displayName, string description, string category, int ordinal, bool password, bool multiline)
            : this(callingType, displayName, description, category, null, ordinal, password, multiline)
        {
        }

        /// <summary>
        /// Forwards to the callingType numeric overload without a trailing label.
        /// </summary>
        public PropertyInfoAttribute(Type callingType, string displayName, string description, string category, int ordinal, double numericMin, double numericMax, double numericInterval)
            : this(callingType, displayName, description, category, null, ordinal, numericMin, numericMax, numericInterval)
        {
        }

        /// <summary>
        /// Forwards to the callingType numeric overload with a trailing label, which does not apply
        /// the "pixels_lowercase" mapping.
        /// </summary>
        public PropertyInfoAttribute(Type callingType, string displayName, string description, string category, int ordinal, double numericMin, double numericMax, double numericInterval, string postLabel)
            : this(callingType, displayName, description, category, null, ordinal, numericMin, numericMax, numericInterval, postLabel)
        {
        }

        /// <summary>
        /// The target of the three-string overload; ordinal, flags and range all keep their
        /// defaults.
        /// </summary>
        public PropertyInfoAttribute(string displayName, string description, string category, Type typeConverter)
        {
            _displayName = displayName;
            _description = description;
            _category = category;
            if (typeConverter != null)
            {
                _typeConverter = (TypeConverter)Activator.CreateInstance(typeConverter);
            }
        }

        /// <summary>
        /// Not cached: when _gu is set, each read calls GetText again on the stored string.
        /// </summary>
        public string DisplayName
        {
            get 
			{
                if (_gu != null)
                {
                    return _gu.GetText(_displayName);
                }
                else
                {
                    return _displayName;
                }
            }
        }

        /// <summary>
        /// Follows the same rule as DisplayName: GetText when a callingType was given, otherwise
        /// the raw string.
        /// </summary>
        public string Description
        {
            get 
			{
                if (_gu != null)
                {
                    return _gu.GetText(_description);
                }
                else
                {
                    return _description;
                }
            }
        }

        /// <summary>
        /// The category text is resolved the same way on each read.
        /// </summary>
        public string Category
        {
            get 
			{
                if (_gu != null)
                {
                    return _gu.GetText(_category);
                }
                else
                {
                    return _category;
                }
            }
        }

        /// <summary>
        /// When _gu is set, the stored postLabel goes through GetText even if no label was
        /// supplied.
        /// </summary>
        public string PostLabel
        {
            get 
			{
                if (_gu != null)
                {
                    return _gu.GetText(_postLabel);
                }
                else
                {
                    return _postLabel;
                }
            }
        }

        /// <summary>
        /// Returns the single instance built in the constructor, so every caller of this attribute
        /// instance shares it.
        /// </summary>
        public TypeConverter Converter
        {
            get { return _typeConverter; }
        }

        /// <summary>
        /// Defaults to 0 for overloads that take no ordinal.
        /// </summary>
        public int Ordinal
        {
            get { return _ordinal; }
        }

        /// <summary>
        /// False unless a password and multiline overload set it.
        /// </summary>
        public bool Password
        {
            get { return _password; }
        }

        public bool Multiline
        {
            get { return _multiline; }
        }

        /// <summary>
        /// The three numeric getters return the stored values as given, or 0, 100 and 1 when no
        /// numeric overload was used.
        /// </summary>
        public double NumericMin
        {
            get { return _numericMin; }
        }

        public double NumericMax
        {
            get { return _numericMax; }
        }

        public double NumericInterval
        {
            get { return _numericInterval; }
        }

        /// <summary>
        /// Null when no hint type was given or when it failed the IUserInterfaceHint check.
        /// </summary>
        public Type UserInterfaceHintType
        {
            get { return _userInterfaceHintType; }
        }

        /// <summary>
        /// Null except when one of the two dependency-taking callingType overloads was used.
        /// </summary>
        public Type PropertyDependency
        {
            get { return _propertyDependency; }
        }
    }
}
