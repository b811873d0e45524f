/*
 * Pairs a NumericUpDown holding a whole amount with a drop-down list of unit names to edit a
 * ScreenMeasurement. Unit names are produced by ScreenUnitsConverter in the current thread
 * culture, and the Unit property parses the selected name back through the same converter, so list
 * items and converter output must match exactly. The cached _measurement is refreshed from both
 * children whenever Measurement is read and whenever either child raises Validated, which is then
 * re-raised as this control's own Validated.
 */
using System;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using GalsaDex.Framework.Common.Types;
using GalsaDex.Framework.Common.Converters;

namespace GalsaDex.Framework.Controls.UserControls
{
    /// <summary>
    /// This control allows the user to enter a value and a Unit e.g. 12 Pixels or 25 Percent.
    /// </summary>
    public class ScreenMeasurementControl : System.Windows.Forms.UserControl
	{
		#region Fields
		/// <summary>
		/// Starts as 0 pixels, while the designer puts 3 in _value, so the two disagree until the
		/// cache is first refreshed.
		/// </summary>
		private ScreenMeasurement		_measurement = new ScreenMeasurement(0, ScreenUnits.Pixels);
		private NumericUpDown			_value;
		private ScreenUnitsConverter	_converter = new ScreenUnitsConverter();
        private ComboBox _unit;
        private Panel _comboPanel;
        private Panel _numericUpDownPanel;
        private System.Windows.Forms.Splitter _splitter;
        private System.ComponentModel.Container components = null;
		#endregion

		#region Constructor
        /// <summary>
        /// Default constuctor.
        /// </summary>
		public ScreenMeasurementControl()
		{
            InitializeComponent();

			// Only two units are offered; selecting by the same converted Pixels string works
			// because equal strings match the list entry.
			_unit.Items.Add(_converter.ConvertTo(null, Thread.CurrentThread.CurrentCulture, ScreenUnits.Pixels, typeof(string)).ToString());
			_unit.Items.Add(_converter.ConvertTo(null, Thread.CurrentThread.CurrentCulture, ScreenUnits.Percent, typeof(string)).ToString());
			_unit.SelectedItem = _converter.ConvertTo(null, Thread.CurrentThread.CurrentCulture, ScreenUnits.Pixels, typeof(string)).ToString();

            // Double buffering and painting only in WM_PAINT reduce flicker when the control
            // redraws.
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
		}
		#endregion

		#region Properties
        /// <summary>
        /// Gets or sets the screen measurement.
        /// </summary>
		public ScreenMeasurement Measurement
		{
			get
			{
				// Pulls both child values first, so the result reflects current input even if
				// neither child has been validated yet.
				_measurement.Value = Value;
				_measurement.Unit = Unit;
				return _measurement;
			}
			set
			{
				// NumericUpDown rejects a Value outside Minimum to Maximum, 0 to 30000 unless
				// changed, so an out-of-range measurement throws here.
				_measurement = value;
				Value = _measurement.Value;
				Unit = _measurement.Unit;
			}
		} // Measurement

        /// <summary>
        /// Gets or sets the measurement value.
        /// </summary>
        public int Value
        {
            get
            {
                // NumericUpDown stores a decimal; the cast drops any fraction, so 12.7 reads as
                // 12.
                return (int)_value.Value;
            }
            set
            {
                _value.Value = value;
            }
        } // Value

        /// <summary>
        /// Gets or sets the units for the measurement.
        /// </summary>
        public ScreenUnits Unit
        {
            get
            {
                // Throws NullReferenceException if no unit is selected, since SelectedItem is then
                // null.
                return (ScreenUnits)_converter.ConvertFrom(null, Thread.CurrentThread.CurrentCulture, _unit.SelectedItem.ToString());
            }
            set
            {
                _unit.SelectedItem = _converter.ConvertTo(null, Thread.CurrentThread.CurrentCulture, value, typeof(string)).ToString();
            }
        } // Unit

        /// <summary>
        /// Gets or sets the minimum value that can be entered.
        /// </summary>
        public decimal Minimum
        {
            get
            {
                return _value.Minimum;
            }
            set
            {
                // Raising Minimum above the current amount pulls the amount up to match, as
                // NumericUpDown enforces its range.
                _value.Minimum = value;
            }
        } // Minimum


        /// <summary>
        /// Gets or sets the maximum value that can be entered.
        /// </summary>
        public decimal Maximum
        {
            get
            {
                return _value.Maximum;
            }
            set
            {
                _value.Maximum = value;
            }
        } // Maximum

        /// <summary>
        /// Gets or sets the increment value for the value.
        /// </summary>
        public decimal Increment
        {
            get
            {
                return _value.Increment;
            }
            set
            {
                _value.Increment = value;
            }
        } // Increment

        public Color SplitterColor
        {
            get
            {
                return _splitter.BackColor;
            }
            set
            {
                _splitter.BackColor = value;
            }
        } // SplitterColor
		#endregion

		#region Overrides
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
        } // Dispose


        #endregion

		#region Event Handlers
        /// <summary>
        /// Validate the unit of the number.
        /// </summary>
        private void _unit_Validated(object sender, System.EventArgs e)
		{
			// Refreshes only the unit in the cache, then raises this control's Validated, so a
			// parent sees either child's validation as validation of the whole control.
			_measurement.Unit = (ScreenUnits)_converter.ConvertFrom(null, Thread.CurrentThread.CurrentCulture, _unit.SelectedItem.ToString());
			OnValidated(e);
        } // _unit_Validated

        /// <summary>
        /// Validate the number.
        /// </summary>
        private void _value_Validated(object sender, System.EventArgs e)
		{
			// The fraction of the decimal is dropped here in the same way as in the Value getter.
			_measurement.Value = (int)_value.Value;
			OnValidated(e);
        } // _value_Validated

        /// <summary>
        /// Pass the event on.
        /// </summary>
        private void _value_GotFocus(object sender, EventArgs e)
        {
            // Forwarded so focus handlers attached to this control run when either child gains
            // focus.
            OnGotFocus(e);
        } // _value_GotFocus

        /// <summary>
        /// Pass the event on.
        /// </summary>
        private void _unit_GotFocus(object sender, EventArgs e)
        {
            OnGotFocus(e);
        } // _unit_GotFocus
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._value = new System.Windows.Forms.NumericUpDown();
            this._comboPanel = new System.Windows.Forms.Panel();
            this._unit = new System.Windows.Forms.ComboBox();
            this._numericUpDownPanel = new System.Windows.Forms.Panel();
            this._splitter = new System.Windows.Forms.Splitter();
            ((System.ComponentModel.ISupportInitialize)(this._value)).BeginInit();
            this._comboPanel.SuspendLayout();
            this._numericUpDownPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _value
            // 
            this._value.Dock = System.Windows.Forms.DockStyle.Fill;
            this._value.Location = new System.Drawing.Point(0, 0);
            this._value.Maximum = new decimal(new int[] {
            30000,
            0,
            0,
            0});
            this._value.Name = "_value";
            this._value.Size = new System.Drawing.Size(45, 20);
            this._value.TabIndex = 0;
            this._value.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this._value.GotFocus += new System.EventHandler(this._value_GotFocus);
            this._value.Validated += new System.EventHandler(this._value_Validated);
            // 
            // _comboPanel
            // 
            this._comboPanel.Controls.Add(this._unit);
            this._comboPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this._comboPanel.Location = new System.Drawing.Point(48, 0);
            this._comboPanel.Name = "_comboPanel";
            this._comboPanel.Size = new System.Drawing.Size(72, 21);
            this._comboPanel.TabIndex = 2;
            // 
            // _unit
            // 
            this._unit.Dock = System.Windows.Forms.DockStyle.Fill;
            this._unit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._unit.Location = new System.Drawing.Point(0, 0);
            this._unit.Name = "_unit";
            this._unit.Size = new System.Drawing.Size(72, 21);
            this._unit.TabIndex = 1;
            this._unit.Validated += new System.EventHandler(this._unit_Validated);
            this._unit.GotFocus += new System.EventHandler(this._unit_GotFocus);
            // 
            // _numericUpDownPanel
            // 
            this._numericUpDownPanel.Controls.Add(this._value);
            this._numericUpDownPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._numericUpDownPanel.Location = new System.Drawing.Point(0, 0);
            this._numericUpDownPanel.Name = "_numericUpDownPanel";
            this._numericUpDownPanel.Padding = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this._numericUpDownPanel.Size = new System.Drawing.Size(48, 21);
            this._numericUpDownPanel.TabIndex = 0;
            // 
            // _splitter
            // 
            this._splitter.BackColor = System.Drawing.Color.Lavender;
            this._splitter.Dock = System.Windows.Forms.DockStyle.Right;
            this._splitter.Location = new System.Drawing.Point(45, 0);
            this._splitter.Name = "_splitter";
            this._splitter.Size = new System.Drawing.Size(3, 21);
            this._splitter.TabIndex = 3;
            this._splitter.TabStop = false;
            // 
            // ScreenMeasurementControl
            // 
            this.Controls.Add(this._splitter);
            this.Controls.Add(this._numericUpDownPanel);
            this.Controls.Add(this._comboPanel);
            this.Name = "ScreenMeasurementControl";
            this.Size = new System.Drawing.Size(120, 21);
            ((System.ComponentModel.ISupportInitialize)(this._value)).EndInit();
            this._comboPanel.ResumeLayout(false);
            this._numericUpDownPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    } // ScreenMeasurementControl
} // GalsaDex.Framework.Controls.UserControls namespace
