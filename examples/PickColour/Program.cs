/*
 * Shows the colour picker dialog starting at SteelBlue and prints the colour in hex with its
 * alpha. The exit code is 0 for OK and 1 for any other close.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GalsaDex.Framework.Controls.ColourPicker;
using GalsaDex.Framework.Controls.ColourPicker.Utils;

// Opens the colour picker dialog and prints the colour chosen with OK.
static class Program
{
    /// <summary>
    /// Windows Forms dialogs need a single-threaded apartment on the main thread.
    /// </summary>
    [STAThread]
    static int Main()
    {
        Application.EnableVisualStyles();
        using (ColourPickerDialog dialog = new ColourPickerDialog())
        {
            dialog.Title = "Pick a colour";
            dialog.Colour = Color.SteelBlue;
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                Console.WriteLine("No colour chosen.");
                return 1;
            }
            Console.WriteLine("{0} (alpha {1})", ColourConverter.ColorToHex(dialog.Colour), dialog.Colour.A);
        }
        return 0;
    }
}
