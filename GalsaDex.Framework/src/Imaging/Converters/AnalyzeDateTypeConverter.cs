using System;
using System.ComponentModel;
using System.Globalization;

using GalsaDex.Framework.Imaging.Analyzers;

/// <summary>
/// Define the GalsaDex.Framework Namespace
/// </summary>
namespace GalsaDex.Framework.Imaging.Converters
{
    /// <summary>
    /// Summary description for AnalyzeDateTypeConverter.
    /// </summary>
    public class AnalyzeDateTypeConverter : EnumConverter
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public AnalyzeDateTypeConverter() : base(typeof(AnalyzeDateType)){}

        #region ConvertToType Methods
        /// <summary>
        /// Checks Returns whether the object can be converted to the new type
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Reports the enum type itself as a target, so a designer asking for a conversion to
            // AnalyzeDateType is accepted even though ConvertTo below only handles string.
            if(destinationType == typeof(AnalyzeDateType))
                return true;

            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Converts the object to the new type
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object valueToConvert, Type destinationType)
        {
            // Only a string target with an AnalyzeDateType value gets the readable label; every
            // other pair falls through to the EnumConverter behaviour.
            if (destinationType == typeof(string) && valueToConvert is AnalyzeDateType)
            {
                AnalyzeDateType dateType = (AnalyzeDateType)valueToConvert;

                // Any value that is not taken, accessed or created, including an undefined numeric
                // value cast to the enum, is shown as "Date Modified".
                if(dateType == AnalyzeDateType.DateTaken)
                    return "Date Taken";
                else if(dateType == AnalyzeDateType.DateAccessed)
                    return "Date Accessed";
                else if(dateType == AnalyzeDateType.DateCreated)
                    return "Date Created";
                else
                    return "Date Modified";
            }
            return base.ConvertTo(context, culture, valueToConvert, destinationType);
        }
        #endregion
        #region ConvertFromType Methods
        /// <summary>
        /// Checks Returns whether the object can be converted from specified type to this type
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Strings are accepted so property grids can write the readable label back into the
            // enum.
            if (sourceType == typeof(string))
                return true;

            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Converts the object from the new type to the specifed type
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object valueToConvert)
        {
            // Matching is exact and case-sensitive against the labels produced by ConvertTo; any
            // other text, including an enum member name, maps to DateModified.
            if (valueToConvert is string)
            {
                if(valueToConvert.ToString() == "Date Taken")
                    return AnalyzeDateType.DateTaken;
                else if(valueToConvert.ToString() == "Date Accessed")
                    return AnalyzeDateType.DateAccessed;
                else if(valueToConvert.ToString() == "Date Created")
                    return AnalyzeDateType.DateCreated;
                else
                    return AnalyzeDateType.DateModified;
            }
            // Non-string input is never passed to the base converter and always yields
            // DateModified.
            return AnalyzeDateType.DateModified;
        }
        #endregion
    }
}
