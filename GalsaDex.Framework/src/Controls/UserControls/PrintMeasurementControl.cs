/*
 * Composite editor for a print measurement: a two-decimal numeric box for the amount beside a
 * drop-down of unit names, divided by a coloured splitter. The unit names are the localized
 * strings produced by PrintUnitsConverter, and the selected string is converted back to a
 * PrintUnits value whenever the unit is read. The cached Measurement picks up user edits only when
 * a child raises Validated. Each such event, and each child GotFocus, is re-raised on this
 * control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GalsaDex.Framework.Common.Globalization;
using GalsaDex.Framework.Common.Types;
using GalsaDex.Framework.Common.Converters;

namespace GalsaDex.Framework.Controls.UserControls
{
	public class PrintMeasurementControl : UserControl
	{
		private NumericUpDown _value;
		private ComboBox _unit;
		private Panel _comboPanel;
		private Panel _numericUpDownPanel;
		private Splitter _splitter;

		/// <summary>
		/// Last validated measurement; it starts as 0 inches and changes only through the
		/// Measurement setter or the Validated handlers.
		/// </summary>
		private PrintMeasurement _measurement = new PrintMeasurement(0, PrintUnits.Inches);
		private PrintUnitsConverter _converter = new PrintUnitsConverter();
		private System.ComponentModel.Container components = null;

		public PrintMeasurementControl()
		{
			InitializeComponent();

			// Items are added as feet, inches, metres, centimetres, millimetres, each as the same
			// text the Unit getter and setter match against.
			_unit.Items.Add (_converter.ConvertTo(null, System.Threading.Thread.CurrentThread.CurrentCulture, PrintUnits.Feet, typeof(string)).ToString());
			_unit.Items.Add (_converter.ConvertTo(null, System.Threading.Thread.CurrentThread.CurrentCulture, PrintUnits.Inches, typeof(string)).ToString());
			_unit.Items.Add (_converter.ConvertTo(null, System.Threading.Thread.CurrentThread.CurrentCulture, PrintUnits.Metres, typeof(string)).ToString());
			_unit.Items.Add (_converter.ConvertTo(null, System.Threading.Thread.CurrentThread.CurrentCulture, PrintUnits.Centimetres, typeof(string)).ToString());
			_unit.Items.Add (_converter.ConvertTo(null, System.Threading.Thread.CurrentThread.CurrentCulture, PrintUnits.Millimetres, typeof(string)).ToString());

			// Preselecting inches means the Unit getter has a selection to convert from the start.
			_unit.SelectedItem = _converter.ConvertTo(null, System.Threading.Thread.CurrentThread.CurrentCulture, PrintUnits.Inches, typeof(string)).ToString();

			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.UserPaint, true);
		}

		#region Properties
		public PrintMeasurement Measurement
		{
			get { return _measurement; }
			set 
			{ 
				// Stores the new value, then pushes its amount and unit into the child controls so
				// the display matches it.
				_measurement = value;
				Value = _measurement.Value;
				Unit = _measurement.Unit;
			}
		}

		public float Value
		{
			get { return (float)_value.Value; }
			// NumericUpDown throws for values outside Minimum and Maximum, so widen the range
			// before assigning large amounts.
			set { _value.Value = (decimal)value; }
		}

		public PrintUnits Unit
		{
			// Reads the drop-down directly, so it reflects a change at once, while
			// Measurement.Unit waits for validation.
			get { return (PrintUnits)_converter.ConvertFrom(null, System.Threading.Thread.CurrentThread.CurrentCulture, _unit.SelectedItem.ToString()); }
			set { _unit.SelectedItem = _converter.ConvertTo(null, System.Threading.Thread.CurrentThread.CurrentCulture, value, typeof(string)).ToString(); }
		}

		public decimal Minimum
		{
			get { return _value.Minimum; }
			set { _value.Minimum = value; }
		}

		public decimal Maximum
		{
			get { return _value.Maximum; }
			set { _value.Maximum = value; }
		}

		public decimal Increment
		{
			get { return _value.Increment; }
			set { _value.Increment = value; }
		}

		public Color SplitterColor
		{
			get { return _splitter.BackColor; }
			set { _splitter.BackColor = value; }
		}
		#endregion

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}

		#region Component Designer generated code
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
			this._value.DecimalPlaces = 2;
			this._value.Dock = System.Windows.Forms.DockStyle.Fill;
			this._value.Location = new System.Drawing.Point(0, 0);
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
			// PrintMeasurementControl
			// 
			this.Controls.Add(this._splitter);
			this.Controls.Add(this._numericUpDownPanel);
			this.Controls.Add(this._comboPanel);
			this.Name = "PrintMeasurementControl";
			this.Size = new System.Drawing.Size(120, 21);
			((System.ComponentModel.ISupportInitialize)(this._value)).EndInit();
			this._comboPanel.ResumeLayout(false);
			this._numericUpDownPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void _unit_Validated(object sender, EventArgs e)
		{
			// Updates the cache before raising Validated, so handlers of that event see the new
			// unit.
			_measurement.Unit = (PrintUnits)_converter.ConvertFrom(null, System.Threading.Thread.CurrentThread.CurrentCulture, _unit.SelectedItem.ToString());
			this.OnValidated (e);
		}

		private void _value_Validated(object sender, EventArgs e)
		{
			_measurement.Value = (float)_value.Value;
			this.OnValidated (e);
		}

		private void _value_GotFocus(object sender, EventArgs e)
		{
			this.OnGotFocus (e);
		}

		private void _unit_GotFocus(object sender, EventArgs e)
		{
			this.OnGotFocus (e);
		}
	}
}
