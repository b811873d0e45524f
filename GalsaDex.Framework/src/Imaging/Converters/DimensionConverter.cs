using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using GalsaDex.Framework.Common.Globalization;
using GalsaDex.Framework.Imaging.Analyzers;

namespace GalsaDex.Framework.Imaging.Converters
{
   /// <summary>
   /// A custom converter for the Dimension enum which provides readable
   /// names for its values.
   /// </summary>
   public class DimensionConverter : EnumConverter
   {
      #region Constructors

      /// <summary>
      /// Constructor
      /// </summary>
      public DimensionConverter() : base(typeof(Dimension))
      {

      }

      #endregion

      #region TypeConverter Methods

      #region ConvertTo / CanConvertTo

      /// <summary>
      /// Indicates if the converter can convert to the specified type.
      /// </summary>
      public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
      {
         // Reports that it can convert to Dimension itself; ConvertTo only handles string and
         // leaves every other target to the base class.
         if (destinationType == typeof(Dimension))
         {
            return true;
         }

         return base.CanConvertTo(context, destinationType);
      }

      /// <summary>
      /// Converts the provided enum value to a string using its readable name.
      /// </summary>
      public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object valueToConvert, Type destinationType)
      {
         if (destinationType == typeof(string))
         {
            if (valueToConvert is Dimension)
            {
               // Each readable name here must match a string in ConvertFrom exactly, or a value
               // will not survive a round trip.
               switch ((Dimension) valueToConvert)
               {
                  case Dimension.Width:
                     return "Width";

                  case Dimension.Height:
                     return "Height";

                  case Dimension.WidthAndHeight:
                     return "Width and Height";

                  case Dimension.WidthOrHeight:
                     return "Width or Height";
               }
            }
         }
         // Values missing from the switch fall back to the base EnumConverter, which uses the
         // member name.
         return base.ConvertTo(context, culture, valueToConvert, destinationType);
      }

      #endregion

      #region ConvertFrom / CanConvertFrom

      /// <summary>
      /// Indicates if the converter can convert the specified type to the required enum values.
      /// </summary>
      public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
      {
         if (sourceType == typeof(string))
         {
            return true;
         }

         return base.CanConvertFrom(context, sourceType);
      }

      /// <summary>
      /// Converts from the string representation of the enum value to the enum value.
      /// </summary>
      public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object valueToConvert)
      {
         // The comparison is case-sensitive and exact, so "width" or a name with trailing spaces
         // falls through to the default.
         if (valueToConvert is string)
         {
            if (valueToConvert.ToString() == "Width")
            {
               return Dimension.Width;
            }
            else if (valueToConvert.ToString() == "Height")
            {
               return Dimension.Height;
            }
            else if (valueToConvert.ToString() == "Width and Height")
            {
               return Dimension.WidthAndHeight;
            }
            else if (valueToConvert.ToString() == "Width or Height")
            {
               return Dimension.WidthOrHeight;
            }
            else
            {
               // Unknown text, and any input that is not a string, becomes Width rather than
               // raising an error, so invalid input is silently changed.
               return Dimension.Width;
            }
         }

         return Dimension.Width;
      }

      #endregion

      #endregion
   }
}
