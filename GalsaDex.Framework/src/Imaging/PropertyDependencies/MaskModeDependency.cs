using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Properties;
using GalsaDex.Framework.Common.Globalization;
using GalsaDex.Framework.Imaging.Processors;

namespace GalsaDex.Framework.Imaging.PropertyDependencies
{
   /// <summary>
   /// Adds support for ensuring only the correct propeties of a objects
   /// are displayed based on the mask mode.
   /// </summary>
   public class MaskModeDependency : IPropertyDependency
   {
      private GlobalizationUtils _gu = new GlobalizationUtils();

      /// <summary>
      /// Gets the categories to display if the MaskMode value is Image or Colour.
      /// </summary>
      /// <param name="propertyValue">Expected to be of type MaskMode</param>
      /// <returns>string array</returns>
      public string[] GetCategoriesToEnable(object propertyValue)
      {
         // Exact type match; a null value throws, and other types or modes other than Colour and
         // Image give null.
         if (propertyValue.GetType() == typeof(MaskMode))
         {
            MaskMode mode = (MaskMode) propertyValue;

            if (mode == MaskMode.Colour)
            {
               // Category names are localized before being returned, so they must match the
               // localized category names shown by the property grid.
               string[] categories = { _gu.GetText("Colour Mask Settings") };
               return categories;
            }
            else if (mode == MaskMode.Image)
            {
               string[] categories = { _gu.GetText("Image Mask Settings") };
               return categories;
            }
         }

         return null;
      }

      /// <summary>
      /// Gets the categories to hide if the MaskMode value is Image or Colour.
      /// </summary>
      /// <param name="propertyValue">Expected to be of type MaskMode</param>
      /// <returns>string array</returns>
      public string[] GetCategoriesToDisable(object propertyValue)
      {
         if (propertyValue.GetType() == typeof(MaskMode))
         {
            MaskMode mode = (MaskMode)propertyValue;

            // Each mode hides the other mode's category, so the Colour and Image settings are
            // never shown together.
            if (mode == MaskMode.Colour)
            {
               string[] categories = { _gu.GetText("Image Mask Settings") };
               return categories;
            }
            else if (mode == MaskMode.Image)
            {
               string[] categories = { _gu.GetText("Colour Mask Settings") };
               return categories;
            }
         }

         return null;
      }

      /// <summary>
      /// Gets the properties to enable if the MaskMode value is Image or Colour.
      /// </summary>
      /// <param name="propertyValue">Expected to be of type MaskMode</param>
      /// <returns>string array</returns>
      public string[] GetPropertiesToEnable(object propertyValue)
      {
         return null;
      }


      /// <summary>
      /// Gets the properties to hide if the MaskMode value is Image or Colour.
      /// </summary>
      /// <param name="propertyValue">Expected to be of type MaskMode.</param>
      /// <returns>string array</returns>
      public string[] GetPropertiesToDisable(object propertyValue)
      {
         return null;
      }
   }
}
