/*
 * Presents a printer name as a drop-down of the printers installed on the machine. Every
 * path-related flag is false and there is no custom editor, so LaunchCustomEditor returns null.
 * PopulateCombo rebuilds the list each time it is called and preselects the entry that matches the
 * current value's text.
 */
using System;
using System.Windows.Forms;

using GalsaDex.Framework.Interfaces.Common;

namespace GalsaDex.Framework.Common.UserInterfaceHints
{
	public class PrinterNameHint : IUserInterfaceHint
	{
        public PrinterNameHint()
        {
        }

        public bool IsFTPRemotePath
        {
            get { return false; }
        }

        public bool IsFolderPath
        {
            get { return false; }
        }

        public bool IsFilePath
        {
            get { return false; }
        }

        public string FilePathDialogFilter
        {
            get { return null; }
        }

        public string FilePathDialogTitle
        {
            get { return null; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool HasCustomEditor
        {
            get { return false; }
        }

        public object LaunchCustomEditor(object instance, object currentValue)
        {
            return null;
        }

        public bool IsDropDownSelector
        {
            get { return true; }
        }

        /// <summary>
        /// Clearing first means repeated calls rebuild the list instead of appending duplicates.
        /// The combo's items are the printer names as strings.
        /// </summary>
        public void PopulateCombo(ComboBox combobox, object value)
        {
            combobox.Items.Clear();

            // InstalledPrinters is read at call time, so a printer added or removed since the last
            // call is reflected here.
            foreach (string p in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
            {
                combobox.Items.Add(p);

                // With a null value or no match, no item is selected.
                if (value != null && p == value.ToString())
                {
                    // Matching is exact and case-sensitive on the string, e.g. a value of "printer
                    // a" does not select "Printer A".
                    combobox.SelectedIndex = combobox.Items.IndexOf(p);
                }
            }
        }
	}
}
