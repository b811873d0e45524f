/*
 * Collects the settings for a resize step in a wizard: resize method, mode and type from
 * enum-backed drop-down lists, screen or print width and height, print resolution, a resize
 * condition from three radio buttons, and a background colour. The constructor builds the
 * controls, replaces the designer's measurement defaults and then fills the lists, and selecting
 * the first entries runs the mode and type handlers. The mode handler switches the width, height
 * and background inputs on or off, and the type handler switches one of the two group boxes. The
 * wizard reads the results through read-only properties and can call UpdateInterfaceText and
 * UpdateFont again to relocalise or restyle the page.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Timers;
using System.Threading;
using System.Windows.Forms;

using GalsaDex.Framework.Interfaces.Controls;
using GalsaDex.Framework.Common.Globalization;
using GalsaDex.Framework.Common.Types;
using GalsaDex.Framework.Imaging.Converters;
using GalsaDex.Framework.Imaging.Processors;

using GalsaDex.Framework.Controls.ColourPicker;
using System.ComponentModel.Design;
using System.Resources;
using System.Windows.Forms.Design;


namespace GalsaDex.Applications.ImageGenius.Wizards.Pages
{
	/// <summary>
	/// Wizard page for entering the resize settings.
	/// </summary>
	public class EnterResizeSettingsPage : UserControl, IWizardPage
	{
		#region Form Controls

		private System.Windows.Forms.RadioButton _onlyResizeIfTooBig;
		private System.Windows.Forms.RadioButton _onlyResizeIfTooSmall;
		/// <summary>
		/// _method, _mode and _type use the DropDownList style, so the user can only pick a filled
		/// DropDownEnumItem and SelectedItem can be cast back to its enum.
		/// </summary>
		private System.Windows.Forms.ComboBox _method;
		private System.Windows.Forms.ComboBox _mode;

		/// <summary>
		/// No property reads this button directly. It starts checked in the designer, so the page
		/// opens with neither conditional option set.
		/// </summary>
		private System.Windows.Forms.RadioButton _alwaysResize;

		private System.Windows.Forms.Label _methodLabel;
		private System.Windows.Forms.Label _modeLabel;
		/// <summary>
		/// _printTypeGroup holds the print width, height and dpi inputs, and _screenTypeGroup holds
		/// the screen width and height. The type handler enables one group and disables the other
		/// for the Screen and Print values.
		/// </summary>
		private System.Windows.Forms.GroupBox _printTypeGroup;
		private System.Windows.Forms.GroupBox _screenTypeGroup;
		private System.Windows.Forms.ComboBox  _type;
		private System.Windows.Forms.Label     _typeLabel;

		#endregion

		public EnterResizeSettingsPage()
		{
			// Windows Form Designer Support

			InitializeComponent();

			// Set after InitializeComponent so these 100-pixel and 100-inch defaults replace the
			// Percent values the designer assigns.
			_screenWidth.Measurement = new GalsaDex.Framework.Common.Types.ScreenMeasurement(100, ScreenUnits.Pixels);
			_screenHeight.Measurement = new GalsaDex.Framework.Common.Types.ScreenMeasurement(100, ScreenUnits.Pixels);
			_printWidth.Measurement = new GalsaDex.Framework.Common.Types.PrintMeasurement(100, PrintUnits.Inches);
			_printHeight.Measurement = new GalsaDex.Framework.Common.Types.PrintMeasurement(100, PrintUnits.Inches);

			// Runs after the measurements are set. Selecting the first item in each list raises
			// the mode and type change handlers, which set the starting enabled state of the size,
			// background and group controls.
			UpdateInterfaceText();
		}


		// IWizardPage interface implementation

		// Properties

		// Filled in by the designer
		private System.Windows.Forms.Label _screenHeightLabel;
		/// <summary>
		/// Both screen measurement controls are limited to 1 through 30000 in steps of 1 by
		/// InitializeComponent.
		/// </summary>
		private GalsaDex.Framework.Controls.UserControls.ScreenMeasurementControl _screenHeight;

		// Filled in by the designer
		private System.Windows.Forms.Label _screenWidthLabel;
		private GalsaDex.Framework.Controls.UserControls.ScreenMeasurementControl _screenWidth;
		private Label _printHeightLabel;
		private Label _printWidthLabel;
		/// <summary>
		/// The print measurement controls have the same 1 to 30000 limits and step as the screen
		/// ones, in print units.
		/// </summary>
		private GalsaDex.Framework.Controls.UserControls.PrintMeasurementControl _printHeight;
		private GalsaDex.Framework.Controls.UserControls.PrintMeasurementControl _printWidth;
		private Label _dpiLabel;
		private NumericUpDown _resolutionDpi;
		private Label _resolutionLabel;
		/// <summary>
		/// Starts White and disabled. Only the BestFitAndPad mode enables it, and
		/// _backgroundButton_Click writes the picked colour into it.
		/// </summary>
		private GalsaDex.Framework.Controls.UserControls.ColourControl _background;
		private Label _matteLabel;
		private Button _backgroundButton;

		/// <summary>
		/// One instance translates every fixed English string the page shows: the title, the
		/// instructions, the labels and the radio button texts.
		/// </summary>
		private GlobalizationUtils _gu = new GlobalizationUtils();

		/// <summary>
		/// InitializeComponent never assigns this, so it stays null and Dispose skips it.
		/// </summary>
		private System.ComponentModel.Container components = null;


		/// <summary>
		/// The text is translated on every read and not cached, so it follows a change of language.
		/// </summary>
		public string Title
		{
			get
			{
				return _gu.GetText("Resize Settings");
			}
		}


		public string Instructions
		{
			get
			{
				return _gu.GetText("Please enter the resize settings");
			}
		}


		/// <summary>
		/// Returns the page itself, so the wizard hosts this control directly.
		/// </summary>
		public UserControl PageControls
		{
			get
			{
				return this;
			}
		}


		/// <summary>
		/// Needs a selected DropDownEnumItem. UpdateInterfaceText selects the first item whenever
		/// the enum has values, so reading this before that call, or with an empty enum, has no
		/// item to cast.
		/// </summary>
		public ResizeMethod ResizeMethod
		{
			get
			{
				return (ResizeMethod) ((DropDownEnumItem)_method.SelectedItem).ItemEnum;
			}
		}

		/// <summary>
		/// Has the same precondition as ResizeMethod. The selected value also decides which size
		/// and background inputs are enabled.
		/// </summary>
		public ResizeMode ResizeMode
		{
			get
			{
				return (ResizeMode) ((DropDownEnumItem)_mode.SelectedItem).ItemEnum;
			}
		}

		/// <summary>
		/// Has the same precondition as ResizeMethod. Screen or Print decides which measurement
		/// group accepts input.
		/// </summary>
		public ResizeType ResizeType
		{
			get
			{
				return (ResizeType) ((DropDownEnumItem)_type.SelectedItem).ItemEnum;
			}
		}


		/// <summary>
		/// Returns the control's value even while the mode or type disables it, so a disabled field
		/// still reports its last value, 100 pixels by default.
		/// </summary>
		public GalsaDex.Framework.Common.Types.ScreenMeasurement ResizeScreenWidth
		{
			get
			{
				return _screenWidth.Measurement;
			}
		}

		public GalsaDex.Framework.Common.Types.ScreenMeasurement ResizeScreenHeight
		{
			get
			{
				return _screenHeight.Measurement;
			}
		}


		/// <summary>
		/// Like the screen values, this is read even when disabled. The constructor starts it at
		/// 100 inches.
		/// </summary>
		public GalsaDex.Framework.Common.Types.PrintMeasurement ResizePrintWidth
		{
			get
			{
				return _printWidth.Measurement;
			}
		}

		public GalsaDex.Framework.Common.Types.PrintMeasurement ResizePrintHeight
		{
			get
			{
				return _printHeight.Measurement;
			}
		}


		/// <summary>
		/// The control limits this to 1 to 9999 dpi and starts at 72. The cast drops any fraction,
		/// so 150.7 is read as 150.
		/// </summary>
		public int PrintResoultionDpi
		{
			get
			{
				return (int)_resolutionDpi.Value;
			}
		}


		/// <summary>
		/// The three radio buttons share the page as their container, so at most one is checked.
		/// When this and OnlyResizeIfTooSmall are both false, "Always resize" is the choice.
		/// </summary>
		public bool OnlyResizeIfTooBig
		{
			get
			{
				return _onlyResizeIfTooBig.Checked;
			}
		}

		public bool OnlyResizeIfTooSmall
		{
			get
			{
				return _onlyResizeIfTooSmall.Checked;
			}
		}


		/// <summary>
		/// Returns White unless the user picked another colour, and is readable in every mode,
		/// including modes where the picker is disabled.
		/// </summary>
		public Color BackgroundColour
		{
			get
			{
				return _background.Colour;
			}
		}


		// Methods

		public void UpdateInterfaceText()
		{
			// Clearing and refilling resets every list to its first entry, so calling this again
			// discards the user's method, mode and type choices.
			this._method.Items.Clear();

			// A fresh converter is made on each call, and the culture is read at each conversion,
			// so a refill picks up the current thread culture.
			ResizeMethodConverter methodConverter = new ResizeMethodConverter();

			foreach (ResizeMethod resizeMethod in Enum.GetValues(typeof(ResizeMethod)))
			{
				// The display text comes from the converter in the current thread culture, while
				// ItemEnum keeps the enum value the properties return.
				DropDownEnumItem methodItem = new DropDownEnumItem(resizeMethod, methodConverter.ConvertTo(null, Thread.CurrentThread.CurrentCulture, resizeMethod, typeof(string)).ToString());

				_method.Items.Add(methodItem);
			}

			// Setting SelectedIndex to 0 on an empty ComboBox throws ArgumentOutOfRangeException,
			// so an empty enum leaves the list with no selection.
			if (_method.Items.Count > 0)
			{
				_method.SelectedIndex = 0;
			}


			this._mode.Items.Clear();

			ResizeModeConverter modeConverter = new ResizeModeConverter();

			foreach (ResizeMode resizeMode in Enum.GetValues(typeof(ResizeMode)))
			{
				DropDownEnumItem modeItem = new DropDownEnumItem(resizeMode, modeConverter.ConvertTo(null, Thread.CurrentThread.CurrentCulture, resizeMode, typeof(string)).ToString());

				_mode.Items.Add(modeItem);
			}

			if (_mode.Items.Count > 0)
			{
				// Moving the selection to index 0 raises SelectedIndexChanged, which runs
				// _mode_SelectedIndexChanged and sets the inputs for the first mode.
				_mode.SelectedIndex = 0;
			}


			this._type.Items.Clear();

			ResizeTypeConverter typeConverter = new ResizeTypeConverter();

			foreach (ResizeType resizeType in Enum.GetValues(typeof(ResizeType)))
			{
				DropDownEnumItem typeItem = new DropDownEnumItem(resizeType, typeConverter.ConvertTo(null, Thread.CurrentThread.CurrentCulture, resizeType, typeof(string)).ToString());

				_type.Items.Add(typeItem);
			}

			if (_type.Items.Count > 0)
			{
				// The type handler changes only the group boxes, while the mode handler changes
				// the controls inside them, so neither undoes the other's settings.
				_type.SelectedIndex = 0;
			}


			// Only these labels and the radio buttons are translated here. The type label, group
			// titles and the width, height, resolution and background labels keep their designer
			// text.
			_methodLabel.Text = _gu.GetText("Resize Method:");
			_modeLabel.Text = _gu.GetText("Resize Mode:");


			_alwaysResize.Text = _gu.GetText("Always resize");
			_onlyResizeIfTooBig.Text = _gu.GetText("Only resize if original is too big");
			_onlyResizeIfTooSmall.Text = _gu.GetText("Only resize if original is too small");
		}


		/// <summary>
		/// Starting at the page means every nested control is reached, including those inside both
		/// group boxes.
		/// </summary>
		public void UpdateFont(Font font)
		{
			RefreshControlsFonts(this, font);
		}


		/// <summary>
		/// Walks the whole control tree. Bold controls get the new face and size but stay bold; a
		/// new Font is built for each of them. All other controls share the passed font object.
		/// </summary>
		private void RefreshControlsFonts(Control control, Font font)
		{
			// The bold test reads the control's current font, so a control keeps its bold style
			// across repeated calls.
			if (control.Font.Bold)
			{
				control.Font = new Font(font.Name, font.SizeInPoints, FontStyle.Bold);
			}
			else
			{
				control.Font = font;
			}

			// Recursion covers children at any depth, for example the measurement controls inside
			// a group box and whatever child controls they hold.
			foreach (Control e in control.Controls)
			{
				RefreshControlsFonts(e, font);
			}
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// disposing is true only for an explicit Dispose call. Finalization skips this branch
			// and goes straight to the base class.
			if ( disposing )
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
			GalsaDex.Framework.Common.Types.ScreenMeasurement screenMeasurement1 = new GalsaDex.Framework.Common.Types.ScreenMeasurement();
			GalsaDex.Framework.Common.Types.ScreenMeasurement screenMeasurement2 = new GalsaDex.Framework.Common.Types.ScreenMeasurement();
			GalsaDex.Framework.Common.Types.PrintMeasurement printMeasurement1 = new GalsaDex.Framework.Common.Types.PrintMeasurement();
			GalsaDex.Framework.Common.Types.PrintMeasurement printMeasurement2 = new GalsaDex.Framework.Common.Types.PrintMeasurement();
			this._methodLabel = new System.Windows.Forms.Label();
			this._modeLabel = new System.Windows.Forms.Label();
			this._method = new System.Windows.Forms.ComboBox();
			this._mode = new System.Windows.Forms.ComboBox();
			this._onlyResizeIfTooBig = new System.Windows.Forms.RadioButton();
			this._onlyResizeIfTooSmall = new System.Windows.Forms.RadioButton();
			this._alwaysResize = new System.Windows.Forms.RadioButton();
			this._printTypeGroup = new System.Windows.Forms.GroupBox();
			this._dpiLabel = new System.Windows.Forms.Label();
			this._resolutionDpi = new System.Windows.Forms.NumericUpDown();
			this._resolutionLabel = new System.Windows.Forms.Label();
			this._printHeightLabel = new System.Windows.Forms.Label();
			this._printWidthLabel = new System.Windows.Forms.Label();
			this._screenTypeGroup = new System.Windows.Forms.GroupBox();
			this._screenHeightLabel = new System.Windows.Forms.Label();
			this._screenWidthLabel = new System.Windows.Forms.Label();
			this._type = new System.Windows.Forms.ComboBox();
			this._typeLabel = new System.Windows.Forms.Label();
			this._screenHeight = new GalsaDex.Framework.Controls.UserControls.ScreenMeasurementControl();
			this._screenWidth = new GalsaDex.Framework.Controls.UserControls.ScreenMeasurementControl();
			this._printHeight = new GalsaDex.Framework.Controls.UserControls.PrintMeasurementControl();
			this._printWidth = new GalsaDex.Framework.Controls.UserControls.PrintMeasurementControl();
			this._background = new GalsaDex.Framework.Controls.UserControls.ColourControl();
			this._matteLabel = new System.Windows.Forms.Label();
			this._backgroundButton = new System.Windows.Forms.Button();
			this._printTypeGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._resolutionDpi)).BeginInit();
			this._screenTypeGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// _methodLabel
			// 
			this._methodLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._methodLabel.Location = new System.Drawing.Point(14, 11);
			this._methodLabel.Name = "_methodLabel";
			this._methodLabel.Size = new System.Drawing.Size(104, 23);
			this._methodLabel.TabIndex = 0;
			this._methodLabel.Text = "Resize Method:";
			this._methodLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _modeLabel
			// 
			this._modeLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._modeLabel.Location = new System.Drawing.Point(14, 38);
			this._modeLabel.Name = "_modeLabel";
			this._modeLabel.Size = new System.Drawing.Size(104, 23);
			this._modeLabel.TabIndex = 1;
			this._modeLabel.Text = "Resize Mode:";
			this._modeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _method
			// 
			this._method.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._method.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._method.Location = new System.Drawing.Point(118, 11);
			this._method.Name = "_method";
			this._method.Size = new System.Drawing.Size(165, 21);
			this._method.TabIndex = 2;
			// 
			// _mode
			// 
			this._mode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._mode.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._mode.Location = new System.Drawing.Point(118, 38);
			this._mode.Name = "_mode";
			this._mode.Size = new System.Drawing.Size(165, 21);
			this._mode.TabIndex = 3;
			this._mode.SelectedIndexChanged += new System.EventHandler(this._mode_SelectedIndexChanged);
			// 
			// _onlyResizeIfTooBig
			// 
			this._onlyResizeIfTooBig.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._onlyResizeIfTooBig.Location = new System.Drawing.Point(17, 166);
			this._onlyResizeIfTooBig.Name = "_onlyResizeIfTooBig";
			this._onlyResizeIfTooBig.Size = new System.Drawing.Size(288, 24);
			this._onlyResizeIfTooBig.TabIndex = 7;
			this._onlyResizeIfTooBig.Text = "Only resize if original is too big";
			// 
			// _onlyResizeIfTooSmall
			// 
			this._onlyResizeIfTooSmall.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._onlyResizeIfTooSmall.Location = new System.Drawing.Point(17, 190);
			this._onlyResizeIfTooSmall.Name = "_onlyResizeIfTooSmall";
			this._onlyResizeIfTooSmall.Size = new System.Drawing.Size(288, 24);
			this._onlyResizeIfTooSmall.TabIndex = 8;
			this._onlyResizeIfTooSmall.Text = "Only resize if original is too small";
			// 
			// _alwaysResize
			// 
			this._alwaysResize.Checked = true;
			this._alwaysResize.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._alwaysResize.Location = new System.Drawing.Point(17, 142);
			this._alwaysResize.Name = "_alwaysResize";
			this._alwaysResize.Size = new System.Drawing.Size(288, 24);
			this._alwaysResize.TabIndex = 12;
			this._alwaysResize.TabStop = true;
			this._alwaysResize.Text = "Always resize";
			// 
			// _printTypeGroup
			// 
			this._printTypeGroup.Controls.Add(this._dpiLabel);
			this._printTypeGroup.Controls.Add(this._resolutionDpi);
			this._printTypeGroup.Controls.Add(this._resolutionLabel);
			this._printTypeGroup.Controls.Add(this._printHeightLabel);
			this._printTypeGroup.Controls.Add(this._printWidthLabel);
			this._printTypeGroup.Controls.Add(this._printHeight);
			this._printTypeGroup.Controls.Add(this._printWidth);
			this._printTypeGroup.Location = new System.Drawing.Point(306, 105);
			this._printTypeGroup.Name = "_printTypeGroup";
			this._printTypeGroup.Size = new System.Drawing.Size(233, 113);
			this._printTypeGroup.TabIndex = 13;
			this._printTypeGroup.TabStop = false;
			this._printTypeGroup.Text = "Print Resize";
			// 
			// _dpiLabel
			// 
			this._dpiLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._dpiLabel.Location = new System.Drawing.Point(163, 74);
			this._dpiLabel.Name = "_dpiLabel";
			this._dpiLabel.Size = new System.Drawing.Size(27, 23);
			this._dpiLabel.TabIndex = 23;
			this._dpiLabel.Text = "dpi";
			this._dpiLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _resolutionDpi
			// 
			this._resolutionDpi.Location = new System.Drawing.Point(84, 77);
			this._resolutionDpi.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
			this._resolutionDpi.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this._resolutionDpi.Name = "_resolutionDpi";
			this._resolutionDpi.Size = new System.Drawing.Size(73, 21);
			this._resolutionDpi.TabIndex = 22;
			this._resolutionDpi.Value = new decimal(new int[] {
            72,
            0,
            0,
            0});
			// 
			// _resolutionLabel
			// 
			this._resolutionLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._resolutionLabel.Location = new System.Drawing.Point(15, 75);
			this._resolutionLabel.Name = "_resolutionLabel";
			this._resolutionLabel.Size = new System.Drawing.Size(75, 23);
			this._resolutionLabel.TabIndex = 21;
			this._resolutionLabel.Text = "Resolution:";
			this._resolutionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _printHeightLabel
			// 
			this._printHeightLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._printHeightLabel.Location = new System.Drawing.Point(15, 48);
			this._printHeightLabel.Name = "_printHeightLabel";
			this._printHeightLabel.Size = new System.Drawing.Size(53, 23);
			this._printHeightLabel.TabIndex = 20;
			this._printHeightLabel.Text = "Height:";
			this._printHeightLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _printWidthLabel
			// 
			this._printWidthLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._printWidthLabel.Location = new System.Drawing.Point(15, 21);
			this._printWidthLabel.Name = "_printWidthLabel";
			this._printWidthLabel.Size = new System.Drawing.Size(53, 23);
			this._printWidthLabel.TabIndex = 19;
			this._printWidthLabel.Text = "Width:";
			this._printWidthLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _screenTypeGroup
			// 
			this._screenTypeGroup.Controls.Add(this._screenHeightLabel);
			this._screenTypeGroup.Controls.Add(this._screenHeight);
			this._screenTypeGroup.Controls.Add(this._screenWidthLabel);
			this._screenTypeGroup.Controls.Add(this._screenWidth);
			this._screenTypeGroup.Location = new System.Drawing.Point(306, 11);
			this._screenTypeGroup.Name = "_screenTypeGroup";
			this._screenTypeGroup.Size = new System.Drawing.Size(233, 88);
			this._screenTypeGroup.TabIndex = 14;
			this._screenTypeGroup.TabStop = false;
			this._screenTypeGroup.Text = "Screen Resize";
			// 
			// _screenHeightLabel
			// 
			this._screenHeightLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._screenHeightLabel.Location = new System.Drawing.Point(15, 49);
			this._screenHeightLabel.Name = "_screenHeightLabel";
			this._screenHeightLabel.Size = new System.Drawing.Size(53, 23);
			this._screenHeightLabel.TabIndex = 18;
			this._screenHeightLabel.Text = "Height:";
			this._screenHeightLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _screenWidthLabel
			// 
			this._screenWidthLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._screenWidthLabel.Location = new System.Drawing.Point(15, 22);
			this._screenWidthLabel.Name = "_screenWidthLabel";
			this._screenWidthLabel.Size = new System.Drawing.Size(53, 23);
			this._screenWidthLabel.TabIndex = 16;
			this._screenWidthLabel.Text = "Width:";
			this._screenWidthLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _type
			// 
			this._type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._type.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._type.Location = new System.Drawing.Point(118, 65);
			this._type.Name = "_type";
			this._type.Size = new System.Drawing.Size(165, 21);
			this._type.TabIndex = 16;
			this._type.SelectedIndexChanged += new System.EventHandler(this._type_SelectedIndexChanged);
			// 
			// _typeLabel
			// 
			this._typeLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._typeLabel.Location = new System.Drawing.Point(14, 65);
			this._typeLabel.Name = "_typeLabel";
			this._typeLabel.Size = new System.Drawing.Size(104, 23);
			this._typeLabel.TabIndex = 15;
			this._typeLabel.Text = "Resize Type:";
			this._typeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _screenHeight
			// 
			this._screenHeight.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this._screenHeight.Location = new System.Drawing.Point(70, 51);
			this._screenHeight.Maximum = new decimal(new int[] {
            30000,
            0,
            0,
            0});
			screenMeasurement1.Unit = GalsaDex.Framework.Common.Types.ScreenUnits.Percent;
			screenMeasurement1.Value = 0;
			this._screenHeight.Measurement = screenMeasurement1;
			this._screenHeight.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this._screenHeight.Name = "_screenHeight";
			this._screenHeight.Size = new System.Drawing.Size(148, 21);
			this._screenHeight.SplitterColor = System.Drawing.Color.Lavender;
			this._screenHeight.TabIndex = 17;
			this._screenHeight.Unit = GalsaDex.Framework.Common.Types.ScreenUnits.Percent;
			this._screenHeight.Value = 3;
			// 
			// _screenWidth
			// 
			this._screenWidth.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this._screenWidth.Location = new System.Drawing.Point(70, 24);
			this._screenWidth.Maximum = new decimal(new int[] {
            30000,
            0,
            0,
            0});
			screenMeasurement2.Unit = GalsaDex.Framework.Common.Types.ScreenUnits.Percent;
			screenMeasurement2.Value = 0;
			this._screenWidth.Measurement = screenMeasurement2;
			this._screenWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this._screenWidth.Name = "_screenWidth";
			this._screenWidth.Size = new System.Drawing.Size(148, 21);
			this._screenWidth.SplitterColor = System.Drawing.Color.Lavender;
			this._screenWidth.TabIndex = 0;
			this._screenWidth.Unit = GalsaDex.Framework.Common.Types.ScreenUnits.Percent;
			this._screenWidth.Value = 3;
			// 
			// _printHeight
			// 
			this._printHeight.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this._printHeight.Location = new System.Drawing.Point(70, 51);
			this._printHeight.Maximum = new decimal(new int[] {
            30000,
            0,
            0,
            0});
			printMeasurement1.Unit = GalsaDex.Framework.Common.Types.PrintUnits.Inches;
			printMeasurement1.Value = 0F;
			this._printHeight.Measurement = printMeasurement1;
			this._printHeight.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this._printHeight.Name = "_printHeight";
			this._printHeight.Size = new System.Drawing.Size(148, 21);
			this._printHeight.SplitterColor = System.Drawing.Color.Lavender;
			this._printHeight.TabIndex = 1;
			this._printHeight.Unit = GalsaDex.Framework.Common.Types.PrintUnits.Inches;
			this._printHeight.Value = 3F;
			// 
			// _printWidth
			// 
			this._printWidth.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this._printWidth.Location = new System.Drawing.Point(70, 23);
			this._printWidth.Maximum = new decimal(new int[] {
            30000,
            0,
            0,
            0});
			printMeasurement2.Unit = GalsaDex.Framework.Common.Types.PrintUnits.Inches;
			printMeasurement2.Value = 0F;
			this._printWidth.Measurement = printMeasurement2;
			this._printWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this._printWidth.Name = "_printWidth";
			this._printWidth.Size = new System.Drawing.Size(148, 21);
			this._printWidth.SplitterColor = System.Drawing.Color.Lavender;
			this._printWidth.TabIndex = 0;
			this._printWidth.Unit = GalsaDex.Framework.Common.Types.PrintUnits.Inches;
			this._printWidth.Value = 3F;
			// 
			// _background
			// 
			this._background.Colour = System.Drawing.Color.White;
			this._background.Enabled = false;
			this._background.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._background.Location = new System.Drawing.Point(118, 105);
			this._background.Name = "_background";
			this._background.Size = new System.Drawing.Size(140, 21);
			this._background.TabIndex = 53;
			// 
			// _matteLabel
			// 
			this._matteLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._matteLabel.Location = new System.Drawing.Point(14, 105);
			this._matteLabel.Name = "_matteLabel";
			this._matteLabel.Size = new System.Drawing.Size(73, 21);
			this._matteLabel.TabIndex = 52;
			this._matteLabel.Text = "Background:";
			this._matteLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _backgroundButton
			// 
			this._backgroundButton.Enabled = false;
			this._backgroundButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._backgroundButton.Location = new System.Drawing.Point(259, 105);
			this._backgroundButton.Name = "_backgroundButton";
			this._backgroundButton.Size = new System.Drawing.Size(24, 21);
			this._backgroundButton.TabIndex = 51;
			this._backgroundButton.Text = "...";
			this._backgroundButton.Click += new System.EventHandler(this._backgroundButton_Click);
			// 
			// EnterResizeSettingsPage
			// 
			this.Controls.Add(this._background);
			this.Controls.Add(this._matteLabel);
			this.Controls.Add(this._backgroundButton);
			this.Controls.Add(this._type);
			this.Controls.Add(this._typeLabel);
			this.Controls.Add(this._screenTypeGroup);
			this.Controls.Add(this._printTypeGroup);
			this.Controls.Add(this._alwaysResize);
			this.Controls.Add(this._onlyResizeIfTooSmall);
			this.Controls.Add(this._onlyResizeIfTooBig);
			this.Controls.Add(this._mode);
			this.Controls.Add(this._method);
			this.Controls.Add(this._modeLabel);
			this.Controls.Add(this._methodLabel);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "EnterResizeSettingsPage";
			this.Size = new System.Drawing.Size(576, 232);
			this._printTypeGroup.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._resolutionDpi)).EndInit();
			this._screenTypeGroup.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Only the listed modes change enabled states. An unlisted ResizeMode value leaves the
		/// controls as the previous mode left them.
		/// </summary>
		private void _mode_SelectedIndexChanged(object sender, EventArgs e)
		{
			// SelectedItem is always a DropDownEnumItem here, because UpdateInterfaceText fills
			// the list only with those.
			DropDownEnumItem modeItem = (DropDownEnumItem) _mode.SelectedItem;

			switch ((ResizeMode) modeItem.ItemEnum)
			{
				// BestFit, Exact and CropFit need both a width and a height, so all four size
				// inputs and their labels are enabled.
				case ResizeMode.BestFit:
					_screenWidth.Enabled = true;
					_screenHeight.Enabled = true;
					_screenWidthLabel.Enabled = true;
					_screenHeightLabel.Enabled = true;
					_printWidth.Enabled = true;
					_printHeight.Enabled = true;
					_printWidthLabel.Enabled = true;
					_printHeightLabel.Enabled = true;
					// The background colour is only used by BestFitAndPad, so its controls are
					// enabled for that mode alone.
					_background.Enabled = false;
					_backgroundButton.Enabled = false;
					break;

				// Padding needs a fill colour, so this is the only case that enables both the
				// colour control and its button.
				case ResizeMode.BestFitAndPad:
					_screenWidth.Enabled = true;
					_screenHeight.Enabled = true;
					_screenWidthLabel.Enabled = true;
					_screenHeightLabel.Enabled = true;
					_printWidth.Enabled = true;
					_printHeight.Enabled = true;
					_printWidthLabel.Enabled = true;
					_printHeightLabel.Enabled = true;
					_background.Enabled = true;
					_backgroundButton.Enabled = true;
					break;

				case ResizeMode.Exact:
					_screenWidth.Enabled = true;
					_screenHeight.Enabled = true;
					_screenWidthLabel.Enabled = true;
					_screenHeightLabel.Enabled = true;
					_printWidth.Enabled = true;
					_printHeight.Enabled = true;
					_printWidthLabel.Enabled = true;
					_printHeightLabel.Enabled = true;
					_background.Enabled = false;
					_backgroundButton.Enabled = false;
					break;

				case ResizeMode.CropFit:
					_screenWidth.Enabled = true;
					_screenHeight.Enabled = true;
					_screenWidthLabel.Enabled = true;
					_screenHeightLabel.Enabled = true;
					_printWidth.Enabled = true;
					_printHeight.Enabled = true;
					_printWidthLabel.Enabled = true;
					_printHeightLabel.Enabled = true;
					_background.Enabled = false;
					_backgroundButton.Enabled = false;
					break;

				// Only the width is entered for a constant-width resize, so every height input is
				// disabled. FixedHeight does the reverse.
				case ResizeMode.FixedWidth:
					_screenWidth.Enabled = true;
					_screenHeight.Enabled = false;
					_screenWidthLabel.Enabled = true;
					_screenHeightLabel.Enabled = false;
					_printWidth.Enabled = true;
					_printHeight.Enabled = false;
					_printWidthLabel.Enabled = true;
					_printHeightLabel.Enabled = false;
					_background.Enabled = false;
					_backgroundButton.Enabled = false;
					break;

				case ResizeMode.FixedHeight:
					_screenWidth.Enabled = false;
					_screenHeight.Enabled = true;
					_screenWidthLabel.Enabled = false;
					_screenHeightLabel.Enabled = true;
					_printWidth.Enabled = false;
					_printHeight.Enabled = true;
					_printWidthLabel.Enabled = false;
					_printHeightLabel.Enabled = true;
					_background.Enabled = false;
					_backgroundButton.Enabled = false;
					break;
			}
		}

		/// <summary>
		/// Disabling a group box also disables every control inside it. Only the group for the
		/// chosen target accepts input, while its width and height fields still follow the mode
		/// handler's settings.
		/// </summary>
		private void _type_SelectedIndexChanged(object sender, EventArgs e)
		{
			// This cast relies on the same fill as the mode handler: every entry in _type is a
			// DropDownEnumItem.
			DropDownEnumItem typeItem = (DropDownEnumItem) _type.SelectedItem;

			switch ((ResizeType) typeItem.ItemEnum)
			{
				case ResizeType.Screen:
					_screenTypeGroup.Enabled = true;
					_printTypeGroup.Enabled = false;
					break;

				case ResizeType.Print:
					_screenTypeGroup.Enabled = false;
					_printTypeGroup.Enabled = true;
					break;
			}
		}

		private void _backgroundButton_Click(object sender, EventArgs e)
		{
			// A new dialog is created on each click, and its result is copied only on OK.
			ColourPickerDialog colourPickerDialog = new ColourPickerDialog();

			// The picker opens on the current colour. If the dialog closes with any result other
			// than OK, the colour stays as it was.
			colourPickerDialog.Colour = _background.Colour;

            if (colourPickerDialog.ShowDialog() == DialogResult.OK)
			{
				// Only the control is updated. BackgroundColour reads it on demand, so no other
				// state has to change.
				_background.Colour = colourPickerDialog.Colour;
			}
		}
	}
}
