/*
 * A colour swatch with its name beside it: a click on either part, while the control is enabled,
 * opens the colour picker. A colour chosen with OK goes through the Colour setter, which repaints
 * the swatch, rewrites the text and raises ColourChanged.
 */
namespace GalsaDex.Framework.Controls.UserControls {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;
    using GalsaDex.Framework.Controls.ColourPicker;

    /// <summary>
    /// A colour swatch with the colour written beside it. Clicking it opens the colour picker
    /// dialog, and the colour chosen there becomes its colour.
    /// </summary>
    public class ColourControl : UserControl
    {
        private Panel _swatch;
        private Label _text;
        private Color _colour = Color.Black;

        public event EventHandler ColourChanged;

        public ColourControl()
        {
            _swatch = new Panel { Dock = DockStyle.Left, Width = 30, BorderStyle = BorderStyle.FixedSingle, Name = "_swatch" };
            _text = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, Name = "_text" };
            Controls.Add(_text);
            // The swatch is added after the label so it docks first and takes the left edge; the
            // Fill label then takes the rest.
            Controls.Add(_swatch);
            Size = new Size(168, 21);
            _swatch.Click += delegate { PickColour(); };
            _text.Click += delegate { PickColour(); };
            // Goes through the setter so the swatch and text show black from the start.
            Colour = _colour;
        }

        public Color Colour
        {
            get { return _colour; }
            set
            {
                _colour = value;
                // The swatch is painted fully opaque; the stored colour keeps its own alpha.
                _swatch.BackColor = Color.FromArgb(255, value);
                _text.Text = ColourAsText;
                // Raised on every set, even when the value is unchanged.
                if (ColourChanged != null)
                    ColourChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The colour as the colour converter writes it, such as "Red" or "10, 20, 30".
        /// </summary>
        public string ColourAsText
        {
            get { return TypeDescriptor.GetConverter(typeof(Color)).ConvertToString(null, CultureInfo.CurrentCulture, _colour); }
        }

        private void PickColour()
        {
            if (!Enabled)
                return;
            using (ColourPickerDialog dialog = new ColourPickerDialog())
            {
                dialog.Colour = _colour;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    Colour = dialog.Colour;
            }
        }
    }
}
