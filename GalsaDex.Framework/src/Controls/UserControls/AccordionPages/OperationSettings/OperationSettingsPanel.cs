using System.Drawing;
using System.Windows.Forms;

namespace GalsaDex.Framework.Controls.UserControls.AccordionPages.OperationSettings
{
    /// <summary>
    /// What the settings panels built in code share: their page, and a column of labelled inputs.
    /// </summary>
    public class OperationSettingsPanel : UserControl
    {
        private AccordionPage _parentPage = null;
        private int _nextRow = 20;

        public OperationSettingsPanel()
        {
            Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            Size = new Size(617, 281);
        }

        public AccordionPage ParentPage
        {
            get { return _parentPage; }
            set { _parentPage = value; }
        }

        /// <summary>
        /// Puts the input, named as given, on the next row beside its label.
        /// </summary>
        protected T AddRow<T>(string label, string name, T input) where T : Control
        {
            Controls.Add(new Label { Text = label, Location = new Point(23, _nextRow + 3), Size = new Size(120, 17) });
            input.Name = name;
            input.Location = new Point(150, _nextRow);
            if (input.Width < 168)
                input.Width = 168;
            Controls.Add(input);
            _nextRow += 28;
            return input;
        }

        protected static NumericUpDown Number(int minimum, int maximum, int value)
        {
            return new NumericUpDown { Minimum = minimum, Maximum = maximum, Value = value };
        }
    }
}
