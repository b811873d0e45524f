/*
 * Builds a colour Border from three inputs and fills those inputs back from an existing Border, so
 * one panel both creates and edits the operation.
 */
using System;
using System.Windows.Forms;
using GalsaDex.Framework.Imaging.Processors;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;

namespace GalsaDex.Framework.Controls.UserControls.AccordionPages.OperationSettings
{
    /// <summary>
    /// Settings panel for a coloured border: its colour, its width, and whether it is drawn over
    /// the edge of the image or around it.
    /// </summary>
    public class BorderOperationSettings : OperationSettingsPanel, IOperationSettingsControl
    {
        private ColourControl _colour;
        private NumericUpDown _thickness;
        private CheckBox _overlay;

        public BorderOperationSettings()
        {
            _colour = AddRow("Colour:", "_colour", new ColourControl { Colour = System.Drawing.Color.Black });
            // Width runs from 1 to 1000 pixels, starting at 10.
            _thickness = AddRow("Width (pixels):", "_thickness", Number(1, 1000, 10));
            _overlay = AddRow("", "_overlay", new CheckBox { Text = "Draw the border over the edge of the photo" });
            _overlay.Width = 300;
        }

        public Type OperationType
        {
            get { return typeof(Border); }
        }

        public IOperation GetOperationFromSettings()
        {
            var border = new Border();
            // The panel offers no mode choice, so every border it builds is a colour border.
            border.Mode = BorderMode.Colour;
            border.BorderColour = _colour.Colour;
            border.Thickness = (int)_thickness.Value;
            border.Overlay = _overlay.Checked;
            return border;
        }

        public void PopulateSettingsFromOperation(IOperation operation)
        {
            // Throws InvalidCastException when given an operation other than a Border.
            var border = (Border)operation;
            _colour.Colour = border.BorderColour;
            // Clamped because NumericUpDown.Value rejects values outside Minimum..Maximum: a
            // thickness of 0 shows as 1, and 2500 as 1000.
            _thickness.Value = Math.Max(_thickness.Minimum, Math.Min(_thickness.Maximum, border.Thickness));
            _overlay.Checked = border.Overlay;
        }
    }
}
