using System.Windows.Forms;

namespace GalsaDex.Framework.Interfaces.Common
{
    /// <summary>
    /// Tells a property editor how to present a setting: as a path, a custom editor or a drop-down.
    /// </summary>
    public interface IUserInterfaceHint
    {
        bool IsFTPRemotePath { get; }
        bool IsFolderPath { get; }
        bool IsFilePath { get; }
        string FilePathDialogFilter { get; }
        string FilePathDialogTitle { get; }
        bool HasCustomEditor { get; }
        object LaunchCustomEditor(object instance, object currentValue);
        bool IsReadOnly { get; }
        bool IsDropDownSelector { get; }
        void PopulateCombo(ComboBox combobox, object value);
    }
}
