using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Properties;
using GalsaDex.Framework.Common.Globalization;
using GalsaDex.Framework.Imaging.Processors;

namespace GalsaDex.Framework.Imaging.PropertyDependencies
{
   /// <summary>
   /// Adds support for ensuring only the correct propeties of a objects
   /// are displayed based on the resize flag.
   /// </summary>
   public class ImageOverlayResizeDependency : IPropertyDependency
   {
      private GlobalizationUtils _gu = new GlobalizationUtils();

      /// <summary>
      /// Gets the categories to display if the resize flag is set.
      /// </summary>
      /// <param name="propertyValue">Expected to be of type bool</param>
      /// <returns>string array</returns>
      public string[] GetCategoriesToEnable(object propertyValue)
      {
         // Exact type match on bool; null throws and other types give null.
         if (propertyValue.GetType() == typeof(bool))
         {
            bool resize = (bool) propertyValue;

            // True shows the Resize Overlay category and GetCategoriesToDisable hides it for
            // false, so each value leads to exactly one of the two actions.
            if (resize)
            {
               string[] categories = { _gu.GetText("Resize Overlay") };
               return categories;
            }
         }

         return null;
      }

      /// <summary>
      /// Gets the categories to hide if the resize flag is not set.
      /// </summary>
      /// <param name="propertyValue">Expected to be of type bool</param>
      /// <returns>string array</returns>
      public string[] GetCategoriesToDisable(object propertyValue)
      {
         if (propertyValue.GetType() == typeof(bool))
         {
            bool resize = (bool)propertyValue;

            if (resize == false)
            {
               string[] categories = { _gu.GetText("Resize Overlay") };
               return categories;
            }
         }

         return null;
      }

      /// <summary>
      /// Gets the properties to enable based on the resize flag.
      /// </summary>
      /// <param name="propertyValue">Expected to be of type bool</param>
      /// <returns>string array</returns>
      public string[] GetPropertiesToEnable(object propertyValue)
      {
         // Only whole categories depend on the resize flag; no single property is switched.
         return null;
      }


      /// <summary>
      /// Gets the properties to hide based on the resize flag.
      /// </summary>
      /// <param name="propertyValue">Expected to be of type bool.</param>
      /// <returns>string array</returns>
      public string[] GetPropertiesToDisable(object propertyValue)
      {
         return null;
      }
   }
}
