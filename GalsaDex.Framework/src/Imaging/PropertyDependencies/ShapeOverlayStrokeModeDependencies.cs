using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Common.Globalization;
using GalsaDex.Framework.Imaging.Processors;

namespace GalsaDex.Framework.Imaging.PropertyDependencies
{
   /// <summary>
   /// Adds support for enabling/disabling properties of a ShapeOverlay instance based
   /// on the StrokeMode selection.
   /// </summary>
   public class ShapeOverlayStrokeModeDependencies : IPropertyDependency
   {
      /// <summary>
      /// Unused here; because the parameterless constructor is called from this assembly, it loads
      /// this assembly's localization resources.
      /// </summary>
      private GlobalizationUtils _gu = new GlobalizationUtils();

      /// <summary>
      /// Constructor
      /// </summary>
      public ShapeOverlayStrokeModeDependencies()
      {
      }

      /// <summary>
      /// Gets the categories to enable based on the dependent property's value.
      /// </summary>
      public string[] GetCategoriesToEnable(object propertyValue)
      {
         return null;
      }

      /// <summary>
      /// Gets the categories to disable based on the dependent property's value.
      /// </summary>
      public string[] GetCategoriesToDisable(object propertyValue)
      {
         return null;
      }

      /// <summary>
      /// Gets the properties to enable based on the dependent property's value.
      /// </summary>
      public string[] GetPropertiesToEnable(object propertyValue)
      {
         // An exact type comparison; a null value throws, and a value of any other type enables
         // nothing.
         if (propertyValue.GetType() == typeof(StrokeMode))
         {
            StrokeMode mode = (StrokeMode) propertyValue;

            // StrokeMode.None enables nothing; every other mode enables both stroke properties.
            if (mode == StrokeMode.None)
            {
               return null;
            }
            else
            {
               // These names must match the ShapeOverlay property names exactly, and both methods
               // must keep listing the same two names.
               string[] properties = { "StrokeWidth", "StrokeColour" };
               return properties;
            }
         }

         return null;
      }

      /// <summary>
      /// Gets the properties to disable based on the dependent property's value.
      /// </summary>
      public string[] GetPropertiesToDisable(object propertyValue)
      {
         // Mirror of GetPropertiesToEnable, so for any StrokeMode a property is either enabled or
         // disabled, never both.
         if (propertyValue.GetType() == typeof(StrokeMode))
         {
            StrokeMode mode = (StrokeMode)propertyValue;

            if (mode == StrokeMode.None)
            {
               string[] properties = { "StrokeWidth", "StrokeColour" };
               return properties;
            }
            else
            {
               return null;
            }
         }

         return null;
      }
   }
}
