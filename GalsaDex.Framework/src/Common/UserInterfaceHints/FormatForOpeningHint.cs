using GalsaDex.Framework.Interfaces.Common;

using System.Windows.Forms;

namespace GalsaDex.Framework.Common.UserInterfaceHints
{
   /// <summary>
   /// This UI hint class is used for format properties -- it requests no special
   /// path browsing or custom editing for the property.
   /// </summary>
   public class FormatForOpeningHint : IUserInterfaceHint
   {
      /// <summary>
      /// Constructor
      /// </summary>
      public FormatForOpeningHint()
      {
      }

      /// <summary>
      /// Indicates if the property is a path to an FTP remote path
      /// </summary>
      public bool IsFTPRemotePath
      {
         // Every flag is false and both dialog strings are empty, so the editor treats a format
         // property as plain text, with no browsing or custom editor.
         get { return false; }
      }

      /// <summary>
      /// Indicates if the property is a path to a physical folder
      /// </summary>
      public bool IsFolderPath
      {
         get { return false; }
      }

      /// <summary>
      /// Indicates if the property is a path to a file
      /// </summary>
      public bool IsFilePath
      {
         get { return false; }
      }

      /// <summary>
      /// Gets the dialog filter to use for the file dialog
      /// </summary>
      public string FilePathDialogFilter
      {
         get { return ""; }
      }

      /// <summary>
      /// Gets the dialog title to use for the file dialog
      /// </summary>
      public string FilePathDialogTitle
      {
         get { return ""; }
      }

      /// <summary>
      /// Indicates if this hint includes a custom editor
      /// </summary>
      public bool HasCustomEditor
      {
         get { return false; }
      }

      /// <summary>
      /// Launches a custom editor for the specified property
      /// </summary>
      /// <param name="instance">The object instance</param>
      /// <param name="currentValue">The current property value</param>
      /// <returns>An object that specifies the new property value</returns>
      public object LaunchCustomEditor(object instance, object currentValue)
      {
         // Gives back the value unchanged, so calling the editor never alters the property.
         return currentValue;
      }


      /// <summary>
      /// Determines if a property necessarily shouldn't have a read/write grid item (TextBox or ComboBox etc).
      /// </summary>
      public bool IsReadOnly
      {
         get { return false; }
      }

      /// <summary>
      /// Determines if a property is edited with a drop down selector.
      /// </summary>
      public bool IsDropDownSelector
      {
         get { return false; }
      }


      /// <summary>
      /// Specifies how a read/write combo box should be populated with values for this property.
      /// </summary>
      public void PopulateCombo(ComboBox combobox, object value)
      {
      }
   }
}
