using System.Windows.Forms;

namespace GalsaDex.Framework.Common.UserInterfaceHints
{
	/// <summary>
	/// This hint is used when a property of type Image need to show the user a
	/// file path rather than a large image thumbnail on the UI.
	/// </summary>
	public class ImageFilePathForOpeningHint : GalsaDex.Framework.Interfaces.Common.IUserInterfaceHint
	{
		/// <summary>
		/// Creates a new instance of the <see cref="ImageFilePathForOpeningHint"/> class.
		/// </summary>
		public ImageFilePathForOpeningHint( )
		{
		}

		/// <summary>
		/// Gets if the UI should treat this property as an remote ftp path.
		/// </summary>
		public bool IsFTPRemotePath
		{
			get
			{
				return false;
			}
		}
		/// <summary>
		/// Gets if the UI should treat this property as an folder path.
		/// </summary>
		public bool IsFolderPath
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Gets if the UI should treat this property as an file path.
		/// </summary>
		public bool IsFilePath
		{
			// All three path flags are false, which leaves the null filter and title below without
			// a path setting to go with.
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Gets the file filter (for the file selection dialog).
		/// </summary>
		public string FilePathDialogFilter
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Gets the title (for the file selection dialog).
		/// </summary>
		public string FilePathDialogTitle
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Gets if the propertygrid should show a custom editor.
		/// </summary>
		public bool HasCustomEditor
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Launches the custom editor.
		/// </summary>
		/// <param name="instance">The instance.</param>
		/// <param name="currentValue">The current value.</param>
		/// <returns></returns>
		public object LaunchCustomEditor( object instance, object currentValue )
		{
			// The current value is returned as is, so launching the editor never changes the
			// property.
			return currentValue;
		}

		/// <summary>
		/// Gets if the user can change this property or not.
		/// </summary>
		public bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Gets if this property should have a drop down selection list 
		/// whereby the available answers are limited to the drop down options.
		/// </summary>
		public bool IsDropDownSelector
		{
			get
			{
				// With no drop-down selector, PopulateCombo adds nothing to the combo box.
				return false;
			}
		}

		/// <summary>
		/// Populates the combo box with the possible values for this property.
		/// </summary>
		/// <param name="combobox">The combo box.</param>
		/// <param name="value">The current value.</param>
		public void PopulateCombo( ComboBox combobox, object value )
		{
		}
	}
}
