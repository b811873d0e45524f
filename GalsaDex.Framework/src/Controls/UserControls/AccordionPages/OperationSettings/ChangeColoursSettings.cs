/*
 * Turns three percentage inputs and a tint switch into a ColourBalance, and shows an existing
 * ColourBalance in the same inputs.
 */
using System;
using System.Windows.Forms;
using GalsaDex.Framework.Imaging.Processors;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;

namespace GalsaDex.Framework.Controls.UserControls.AccordionPages.OperationSettings
{
    /// <summary>
    /// Settings panel for changing the colours of the photos: more or less red, green and blue,
    /// or one tint over the whole photo.
    /// </summary>
    public class ChangeColoursSettings : OperationSettingsPanel, IOperationSettingsControl
    {
        private NumericUpDown _red;
        private NumericUpDown _green;
        private NumericUpDown _blue;
        private CheckBox _colorize;

        public ChangeColoursSettings()
        {
            // Each channel runs from -100 to 100 percent and starts at 0.
            _red = AddRow("Red (%):", "_red", Number(-100, 100, 0));
            _green = AddRow("Green (%):", "_green", Number(-100, 100, 0));
            _blue = AddRow("Blue (%):", "_blue", Number(-100, 100, 0));
            _colorize = AddRow("", "_colorize", new CheckBox { Text = "Tint the whole photo with this colour" });
            _colorize.Width = 300;
        }

        public Type OperationType
        {
            get { return typeof(ColourBalance); }
        }

        public IOperation GetOperationFromSettings()
        {
            // The check box picks the mode: checked gives Colorize, unchecked gives Normal.
            return new ColourBalance((int)_red.Value, (int)_green.Value, (int)_blue.Value, _colorize.Checked ? ColourBalanceMode.Colorize : ColourBalanceMode.Normal);
        }

        public void PopulateSettingsFromOperation(IOperation operation)
        {
            var balance = (ColourBalance)operation;
            // Red, Green and Blue must lie within -100..100 here, since NumericUpDown.Value throws
            // ArgumentOutOfRangeException outside Minimum..Maximum and these values are assigned
            // as they are.
            _red.Value = balance.Red;
            _green.Value = balance.Green;
            _blue.Value = balance.Blue;
            // Any mode other than Colorize leaves the box unchecked, and rebuilding from the panel
            // then gives Normal.
            _colorize.Checked = balance.Mode == ColourBalanceMode.Colorize;
        }
    }
}
