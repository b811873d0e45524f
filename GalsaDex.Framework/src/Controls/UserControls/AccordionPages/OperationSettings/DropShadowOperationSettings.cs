/*
 * Turns a colour, a distance and a softness into a DropShadow, and shows an existing DropShadow in
 * the same inputs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GalsaDex.Framework.Imaging.Processors;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;

namespace GalsaDex.Framework.Controls.UserControls.AccordionPages.OperationSettings
{
    /// <summary>
    /// Settings panel for a drop shadow: its colour, how far it falls and how soft it is, on a
    /// white background.
    /// </summary>
    public class DropShadowOperationSettings : OperationSettingsPanel, IOperationSettingsControl
    {
        private ColourControl _shadow;
        private NumericUpDown _offset;
        private NumericUpDown _blur;

        public DropShadowOperationSettings()
        {
            _shadow = AddRow("Shadow colour:", "_shadow", new ColourControl { Colour = Color.Gray });
            _offset = AddRow("Distance (pixels):", "_offset", Number(0, 500, 5));
            _blur = AddRow("Softness:", "_blur", Number(0, 5, 2));
        }

        public Type OperationType
        {
            get { return typeof(DropShadow); }
        }

        public IOperation GetOperationFromSettings()
        {
            // One distance sets both offsets, so a distance of 5 puts the shadow 5 pixels right
            // and 5 pixels down, toward the bottom right.
            return new DropShadow(_shadow.Colour, Color.White, (int)_offset.Value, (int)_offset.Value, ContentAlignment.BottomRight, (int)_blur.Value, DropShadowMode.UseImageBounds);
        }

        public void PopulateSettingsFromOperation(IOperation operation)
        {
            var shadow = (DropShadow)operation;
            _shadow.Colour = shadow.Shadow;
            // Only the horizontal offset is read back, clamped to 0..500, so 800 shows as 500.
            _offset.Value = Math.Max(_offset.Minimum, Math.Min(_offset.Maximum, shadow.HorizontalOffSet));
            // Softness is clamped to 0..5 the same way; a blur level of 9 shows as 5.
            _blur.Value = Math.Max(_blur.Minimum, Math.Min(_blur.Maximum, shadow.BlurLevel));
        }
    }
}
