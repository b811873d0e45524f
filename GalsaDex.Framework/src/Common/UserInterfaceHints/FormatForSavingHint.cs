using GalsaDex.Framework.Interfaces.Common;

namespace GalsaDex.Framework.Common.UserInterfaceHints
{
   /// <summary>
   /// Like FormatForOpeningHint, for a format to save in: the property panel offers only the
   /// formats that can be saved.
   /// </summary>
   public class FormatForSavingHint : FormatForOpeningHint, IUserInterfaceHint
   {
   }
}
