/*
 * A wizard page where the user picks whether to save an image in its original format or in a
 * chosen writable format, and sets options for that format (JPEG fixed quality or maximum file
 * size, GIF palette and interlace, TIFF compression), plus a matte colour and EXIF stripping.
 * PopulateDropDowns fills the format and palette lists. SetControlsState runs from the constructor
 * and from every radio-button and list change handler, and recomputes which controls are enabled
 * and which settings group is visible. The three settings groups share one location and size, so
 * visibility alone decides which one the user sees. Read-only properties hand the choices to the
 * wizard, and ShowFormatSettings hides the matte and format options together.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GalsaDex.Framework.Interfaces.Controls;
using GalsaDex.Framework.Common.Serialization;
using GalsaDex.Framework.Common.Globalization;
using GalsaDex.Framework.Common;
using GalsaDex.Framework.Common.Types;
using GalsaDex.Framework.Imaging;
using GalsaDex.Framework.Imaging.Converters;
using GalsaDex.Framework.Imaging.IO;
using GalsaDex.Framework.Controls.ColourPicker;
using GalsaDex.Framework.Controls.UserControls;

namespace GalsaDex.Applications.ImageGenius.Wizards.Pages
{
	public class EnterSaveFormatSettingsPage : System.Windows.Forms.UserControl, IWizardPage
	{
		/// <summary>
		/// Serves both as the source of the format list and as the lookup by extension that
		/// SetControlsState uses to match the selected item against JPEG, GIF and TIFF.
		/// </summary>
		private SupportedFormats		_supportedFormats				= new SupportedFormats();
		/// <summary>
		/// Translates the wizard title and instruction text.
		/// </summary>
		private GlobalizationUtils		_gu								= new GlobalizationUtils();
		/// <summary>
		/// Starts true; when false, SetControlsState leaves all three settings groups hidden.
		/// </summary>
		private bool					_showFormatSettings				= true;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label _gifPaletteLabel;
		private System.Windows.Forms.ComboBox _gifPalette;
		private System.Windows.Forms.ComboBox _formats;
		private System.Windows.Forms.RadioButton _customFormat;
		private System.Windows.Forms.RadioButton _originalFormat;
		private System.Windows.Forms.CheckBox _gifInterlace;
		private System.Windows.Forms.CheckBox _tiffCompression;
		private System.Windows.Forms.Button _matteSelectionButton;
		private System.Windows.Forms.Label _matteLabel;
		private System.Windows.Forms.NumericUpDown _jpgQuality;
		private System.Windows.Forms.Label _percentLabel;
		private ColourControl _matte;
		private System.Windows.Forms.GroupBox _gifSettings;
		private System.Windows.Forms.GroupBox _jpgSettings;
		private System.Windows.Forms.GroupBox _tiffSettings;
		private System.Windows.Forms.CheckBox _stripExif;
		private System.Windows.Forms.RadioButton _fixedJpgQuality;
		private System.Windows.Forms.RadioButton _maxFileSize;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.NumericUpDown _jpgMaxFileSize;

		public EnterSaveFormatSettingsPage() 
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Must run before SetControlsState, which reads the selected format that
			// PopulateDropDowns sets.
			UpdateInterfaceText();
			SetControlsState();
		}

		#region "Public methods"

		/// <summary>
		/// Rebuilds both drop-downs, so any earlier choice is replaced by the JPEG preselection and
		/// the first palette entry.
		/// </summary>
		public void UpdateInterfaceText()
		{
			PopulateDropDowns();
		}

		/// <summary>
		/// Applies the font to the page itself and, through recursion, to every nested control.
		/// </summary>
		public void UpdateFont(Font font)
		{
			RefreshControlsFonts(this, font);
		}

		private void RefreshControlsFonts(Control control, Font font)
		{
			// Bold controls get a new bold font of the same face and size so their emphasis
			// survives the change; all others share the given font instance.
			if (control.Font.Bold)
			{
				control.Font = new Font(font.Name, font.SizeInPoints, FontStyle.Bold);
			}
			else
			{
				control.Font = font;
			}

			// Recurses so that controls nested in group boxes pick up the new font too.
			foreach(Control child in control.Controls)
			{
				RefreshControlsFonts(child, font);
			}
		}


		#endregion

		#region "Private methods"

		private void SetControlsState()
		{
			// The list and all three groups follow the custom-format radio button, so while the
			// original format is chosen they are disabled but a group can still be visible.
			_formats.Enabled			= _customFormat.Checked;
			_jpgSettings.Enabled	= _customFormat.Checked;
			_gifSettings.Enabled		= _customFormat.Checked;
			_tiffSettings.Enabled		= _customFormat.Checked;

			// These lookups only serve as reference values for Equals below; a selected format
			// that is none of these three shows no settings group.
			SupportedFormat	jpgFormat		= _supportedFormats.GetSupportedFormat(".jpg");
			SupportedFormat	gifFormat		= _supportedFormats.GetSupportedFormat(".gif");
			SupportedFormat	tifFormat		= _supportedFormats.GetSupportedFormat(".tif");

			//Hide all
			_jpgSettings.Visible	= false;
			_gifSettings.Visible	= false;
			_tiffSettings.Visible	= false;

			if (_showFormatSettings)
			{
				// SelectedItem is cast without a null check, so this relies on PopulateDropDowns
				// having selected a format; an empty list of saveable formats would throw here.
				SupportedFormat selectedFormat	= (SupportedFormat)_formats.SelectedItem;

				if (selectedFormat.Equals(jpgFormat))
				{
					_jpgSettings.Visible	= true;
				}
				else if (selectedFormat.Equals(gifFormat))
				{
					_gifSettings.Visible	= true;
				}
				else if (selectedFormat.Equals(tifFormat))
				{
					_tiffSettings.Visible	= true;
				}
			}

			//JPEG
			_jpgQuality.Enabled			= _fixedJpgQuality.Checked;
			// Each JPEG input follows its own radio button, so only one is editable. For example,
			// checking Max file size disables the quality box and enables the size box. This runs
			// whether or not the JPEG group is visible.
			_jpgMaxFileSize.Enabled		= _maxFileSize.Checked;

		}

		private void PopulateDropDowns()
		{
			// Clearing first lets this run again on a language change without duplicating entries.
			_formats.Items.Clear();
			foreach(SupportedFormat format in _supportedFormats.Formats)
			{
				// Only formats that can be written are listed, since this page chooses a save
				// target.
				if (format.CanSave) 
				{
					_formats.Items.Add(format);
				}
			}
			if (_formats.Items.Count > 0)
			{
				// Preselects JPEG; if ".jpg" is not among the saveable formats the selection stays
				// empty and SetControlsState will fail on it.
				_formats.SelectedItem		= _supportedFormats.GetSupportedFormat(".jpg");
			}

			_gifPalette.Items.Clear();
			// Supplies the display text for each palette value.
			GifPaletteTypeConverter	converter	= new GifPaletteTypeConverter();
			Array	palateTypeArray				= Enum.GetValues(typeof(GifPaletteType));
			// Adds one entry per GifPaletteType value, each pairing the enum value with its
			// converted text so GifPalette can recover the value.
			foreach (GifPaletteType item in 	palateTypeArray)
			{
				// The display text is converted with the current thread culture so the palette
				// names follow the user's language.
				DropDownEnumItem dropDownEnumItem	= new DropDownEnumItem(item, converter.ConvertTo(null, System.Threading.Thread.CurrentThread.CurrentCulture, item, typeof(System.String)).ToString());
				_gifPalette.Items.Add(dropDownEnumItem);
			}
			if (_gifPalette.Items.Count > 0)
			{
				// Selects the first palette value so GifPalette never has a null item to cast.
				_gifPalette.SelectedIndex	= 0;
			}
		}

		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only an explicit Dispose call releases the designer components; finalisation skips
			// them.
			if( disposing )
			{
				if(components != null)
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
			this._jpgQuality = new System.Windows.Forms.NumericUpDown();
			this._gifPaletteLabel = new System.Windows.Forms.Label();
			this._customFormat = new System.Windows.Forms.RadioButton();
			this._originalFormat = new System.Windows.Forms.RadioButton();
			this._gifInterlace = new System.Windows.Forms.CheckBox();
			this._tiffCompression = new System.Windows.Forms.CheckBox();
			this._matteSelectionButton = new System.Windows.Forms.Button();
			this._matteLabel = new System.Windows.Forms.Label();
			this._percentLabel = new System.Windows.Forms.Label();
			this._matte = new GalsaDex.Framework.Controls.UserControls.ColourControl();
			this._gifSettings = new System.Windows.Forms.GroupBox();
			this._gifPalette = new System.Windows.Forms.ComboBox();
			this._jpgSettings = new System.Windows.Forms.GroupBox();
			this._maxFileSize = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this._jpgMaxFileSize = new System.Windows.Forms.NumericUpDown();
			this._fixedJpgQuality = new System.Windows.Forms.RadioButton();
			this._tiffSettings = new System.Windows.Forms.GroupBox();
			this._formats = new System.Windows.Forms.ComboBox();
			this._stripExif = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this._jpgQuality)).BeginInit();
			this._gifSettings.SuspendLayout();
			this._jpgSettings.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._jpgMaxFileSize)).BeginInit();
			this._tiffSettings.SuspendLayout();
			this.SuspendLayout();
			// 
			// _jpgQuality
			// 
			this._jpgQuality.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._jpgQuality.Location = new System.Drawing.Point(119, 20);
			this._jpgQuality.Minimum = new System.Decimal(new int[] {
																		1,
																		0,
																		0,
																		0});
			this._jpgQuality.Name = "_jpgQuality";
			this._jpgQuality.Size = new System.Drawing.Size(48, 21);
			this._jpgQuality.TabIndex = 48;
			this._jpgQuality.Value = new System.Decimal(new int[] {
																	  80,
																	  0,
																	  0,
																	  0});
			// 
			// _gifPaletteLabel
			// 
			this._gifPaletteLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._gifPaletteLabel.Location = new System.Drawing.Point(16, 24);
			this._gifPaletteLabel.Name = "_gifPaletteLabel";
			this._gifPaletteLabel.Size = new System.Drawing.Size(64, 21);
			this._gifPaletteLabel.TabIndex = 42;
			this._gifPaletteLabel.Text = "Palette:";
			this._gifPaletteLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _customFormat
			// 
			this._customFormat.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._customFormat.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._customFormat.Location = new System.Drawing.Point(24, 40);
			this._customFormat.Name = "_customFormat";
			this._customFormat.Size = new System.Drawing.Size(168, 21);
			this._customFormat.TabIndex = 37;
			this._customFormat.Text = "Save image in the format:";
			this._customFormat.CheckedChanged += new System.EventHandler(this._customFormat_CheckedChanged);
			// 
			// _originalFormat
			// 
			this._originalFormat.Checked = true;
			this._originalFormat.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._originalFormat.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._originalFormat.Location = new System.Drawing.Point(24, 16);
			this._originalFormat.Name = "_originalFormat";
			this._originalFormat.Size = new System.Drawing.Size(448, 24);
			this._originalFormat.TabIndex = 36;
			this._originalFormat.TabStop = true;
			this._originalFormat.Text = "Save image in the original format";
			this._originalFormat.CheckedChanged += new System.EventHandler(this._originalFormat_CheckedChanged);
			// 
			// _gifInterlace
			// 
			this._gifInterlace.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._gifInterlace.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._gifInterlace.Location = new System.Drawing.Point(88, 48);
			this._gifInterlace.Name = "_gifInterlace";
			this._gifInterlace.Size = new System.Drawing.Size(128, 21);
			this._gifInterlace.TabIndex = 43;
			this._gifInterlace.Text = "Interlace";
			// 
			// _tiffCompression
			// 
			this._tiffCompression.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._tiffCompression.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._tiffCompression.Location = new System.Drawing.Point(24, 32);
			this._tiffCompression.Name = "_tiffCompression";
			this._tiffCompression.Size = new System.Drawing.Size(176, 21);
			this._tiffCompression.TabIndex = 44;
			this._tiffCompression.Text = "Compress Image";
			// 
			// _matteSelectionButton
			// 
			this._matteSelectionButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._matteSelectionButton.Location = new System.Drawing.Point(256, 165);
			this._matteSelectionButton.Name = "_matteSelectionButton";
			this._matteSelectionButton.Size = new System.Drawing.Size(24, 21);
			this._matteSelectionButton.TabIndex = 46;
			this._matteSelectionButton.Text = "...";
			this._matteSelectionButton.Click += new System.EventHandler(this._matteSelectionButton_Click);
			// 
			// _matteLabel
			// 
			this._matteLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._matteLabel.Location = new System.Drawing.Point(24, 165);
			this._matteLabel.Name = "_matteLabel";
			this._matteLabel.Size = new System.Drawing.Size(56, 21);
			this._matteLabel.TabIndex = 47;
			this._matteLabel.Text = "Matte:";
			this._matteLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _percentLabel
			// 
			this._percentLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._percentLabel.Location = new System.Drawing.Point(169, 20);
			this._percentLabel.Name = "_percentLabel";
			this._percentLabel.Size = new System.Drawing.Size(27, 21);
			this._percentLabel.TabIndex = 49;
			this._percentLabel.Text = "%";
			this._percentLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _matte
			// 
			this._matte.Colour = System.Drawing.Color.White;
			this._matte.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._matte.Location = new System.Drawing.Point(80, 165);
			this._matte.Name = "_matte";
			this._matte.Size = new System.Drawing.Size(176, 21);
			this._matte.TabIndex = 50;
			// 
			// _gifSettings
			// 
			this._gifSettings.Controls.Add(this._gifInterlace);
			this._gifSettings.Controls.Add(this._gifPalette);
			this._gifSettings.Controls.Add(this._gifPaletteLabel);
			this._gifSettings.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._gifSettings.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._gifSettings.Location = new System.Drawing.Point(184, 72);
			this._gifSettings.Name = "_gifSettings";
			this._gifSettings.Size = new System.Drawing.Size(224, 80);
			this._gifSettings.TabIndex = 51;
			this._gifSettings.TabStop = false;
			this._gifSettings.Text = "GIF Settings";
			// 
			// _gifPalette
			// 
			this._gifPalette.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._gifPalette.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._gifPalette.Location = new System.Drawing.Point(88, 24);
			this._gifPalette.Name = "_gifPalette";
			this._gifPalette.Size = new System.Drawing.Size(121, 21);
			this._gifPalette.TabIndex = 41;
			// 
			// _jpgSettings
			// 
			this._jpgSettings.Controls.Add(this._maxFileSize);
			this._jpgSettings.Controls.Add(this.label1);
			this._jpgSettings.Controls.Add(this._jpgMaxFileSize);
			this._jpgSettings.Controls.Add(this._fixedJpgQuality);
			this._jpgSettings.Controls.Add(this._percentLabel);
			this._jpgSettings.Controls.Add(this._jpgQuality);
			this._jpgSettings.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._jpgSettings.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._jpgSettings.Location = new System.Drawing.Point(184, 72);
			this._jpgSettings.Name = "_jpgSettings";
			this._jpgSettings.Size = new System.Drawing.Size(224, 80);
			this._jpgSettings.TabIndex = 52;
			this._jpgSettings.TabStop = false;
			this._jpgSettings.Text = "JPEG Settings";
			// 
			// _maxFileSize
			// 
			this._maxFileSize.AutoSize = true;
			this._maxFileSize.Location = new System.Drawing.Point(27, 48);
			this._maxFileSize.Name = "_maxFileSize";
			this._maxFileSize.Size = new System.Drawing.Size(83, 17);
			this._maxFileSize.TabIndex = 53;
			this._maxFileSize.Text = "Max file size";
			this._maxFileSize.UseVisualStyleBackColor = true;
			this._maxFileSize.CheckedChanged += new System.EventHandler(this._maxFileSize_CheckedChanged);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(170, 47);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(27, 21);
			this.label1.TabIndex = 52;
			this.label1.Text = "KB";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _jpgMaxFileSize
			// 
			this._jpgMaxFileSize.Enabled = false;
			this._jpgMaxFileSize.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._jpgMaxFileSize.Location = new System.Drawing.Point(119, 47);
			this._jpgMaxFileSize.Maximum = new System.Decimal(new int[] {
																			10000,
																			0,
																			0,
																			0});
			this._jpgMaxFileSize.Minimum = new System.Decimal(new int[] {
																			1,
																			0,
																			0,
																			0});
			this._jpgMaxFileSize.Name = "_jpgMaxFileSize";
			this._jpgMaxFileSize.Size = new System.Drawing.Size(48, 21);
			this._jpgMaxFileSize.TabIndex = 51;
			this._jpgMaxFileSize.Value = new System.Decimal(new int[] {
																		  100,
																		  0,
																		  0,
																		  0});
			// 
			// _fixedJpgQuality
			// 
			this._fixedJpgQuality.AutoSize = true;
			this._fixedJpgQuality.Checked = true;
			this._fixedJpgQuality.Location = new System.Drawing.Point(27, 21);
			this._fixedJpgQuality.Name = "_fixedJpgQuality";
			this._fixedJpgQuality.Size = new System.Drawing.Size(86, 17);
			this._fixedJpgQuality.TabIndex = 50;
			this._fixedJpgQuality.TabStop = true;
			this._fixedJpgQuality.Text = "Fixed quality";
			this._fixedJpgQuality.UseVisualStyleBackColor = true;
			this._fixedJpgQuality.CheckedChanged += new System.EventHandler(this._useSetJpgPercentage_CheckedChanged);
			// 
			// _tiffSettings
			// 
			this._tiffSettings.Controls.Add(this._tiffCompression);
			this._tiffSettings.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._tiffSettings.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._tiffSettings.Location = new System.Drawing.Point(184, 72);
			this._tiffSettings.Name = "_tiffSettings";
			this._tiffSettings.Size = new System.Drawing.Size(224, 80);
			this._tiffSettings.TabIndex = 53;
			this._tiffSettings.TabStop = false;
			this._tiffSettings.Text = "TIFF Settings";
			// 
			// _formats
			// 
			this._formats.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._formats.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._formats.Location = new System.Drawing.Point(184, 40);
			this._formats.Name = "_formats";
			this._formats.Size = new System.Drawing.Size(354, 21);
			this._formats.TabIndex = 38;
			this._formats.SelectedIndexChanged += new System.EventHandler(this._formats_SelectedIndexChanged);
			// 
			// _stripExif
			// 
			this._stripExif.AutoSize = true;
			this._stripExif.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._stripExif.Location = new System.Drawing.Point(27, 198);
			this._stripExif.Name = "_stripExif";
			this._stripExif.Size = new System.Drawing.Size(301, 17);
			this._stripExif.TabIndex = 54;
			this._stripExif.Text = "Strip EXIF data before saving to make the file size smaller";
			this._stripExif.UseVisualStyleBackColor = true;
			// 
			// EnterSaveFormatSettingsPage
			// 
			this.Controls.Add(this._stripExif);
			this.Controls.Add(this._jpgSettings);
			this.Controls.Add(this._gifSettings);
			this.Controls.Add(this._matte);
			this.Controls.Add(this._matteLabel);
			this.Controls.Add(this._matteSelectionButton);
			this.Controls.Add(this._formats);
			this.Controls.Add(this._customFormat);
			this.Controls.Add(this._originalFormat);
			this.Controls.Add(this._tiffSettings);
			this.Name = "EnterSaveFormatSettingsPage";
			this.Size = new System.Drawing.Size(576, 232);
			((System.ComponentModel.ISupportInitialize)(this._jpgQuality)).EndInit();
			this._gifSettings.ResumeLayout(false);
			this._jpgSettings.ResumeLayout(false);
			this._jpgSettings.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._jpgMaxFileSize)).EndInit();
			this._tiffSettings.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void _matteSelectionButton_Click(object sender, System.EventArgs e)
		{
			// Opens the dialog on the current matte colour so the user starts from it.
			ColourPickerDialog	colourPickerDialog	= new ColourPickerDialog();
			colourPickerDialog.Colour				= _matte.Colour;
			// The matte colour only changes when the dialog is confirmed; cancelling keeps the
			// previous colour.
			if (colourPickerDialog.ShowDialog() == DialogResult.OK)
			{
				_matte.Colour						= colourPickerDialog.Colour;
			}
		}

		/// <summary>
		/// Switching between the two radio buttons raises this handler and the custom-format
		/// handler, so SetControlsState runs for each.
		/// </summary>
		private void _originalFormat_CheckedChanged(object sender, System.EventArgs e)
		{
			SetControlsState();
		}

		private void _customFormat_CheckedChanged(object sender, System.EventArgs e)
		{
			SetControlsState();
		}

		/// <summary>
		/// A new format choice changes which settings group is shown.
		/// </summary>
		private void _formats_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SetControlsState();
		}

		#region IWizardPage Members
		public string Title
		{
			get		
			{
				// Translated on every read, so the title follows the language in effect at that
				// moment.
				return _gu.GetText("Format Save Settings");
			}
		}

		public string Instructions
		{
			get		
			{
				return _gu.GetText("Please enter the destination format settings the image should be saved as.");
			}
		}

		/// <summary>
		/// The page itself is the content the wizard hosts.
		/// </summary>
		public UserControl PageControls
		{
			get		
			{
				return this;
			}
		}

		#endregion

		#region Public attributes

		/// <summary>
		/// False means the image keeps its original format and CustomFormat should be ignored.
		/// </summary>
		public bool IsCustomFormat
		{
			get
			{
				return _customFormat.Checked;
			}
		}

		/// <summary>
		/// Returns the list selection even when IsCustomFormat is false, so callers should check
		/// IsCustomFormat first.
		/// </summary>
		public SupportedFormat CustomFormat
		{
			get
			{
				return (SupportedFormat)_formats.SelectedItem;
			}
		}

		/// <summary>
		/// Read directly from the check box, whether or not the GIF group is visible or enabled.
		/// </summary>
		public bool GifInterlace
		{
			get
			{
				return _gifInterlace.Checked;
			}
		}

		public GifPaletteType GifPalette
		{
			get
			{
				// Relies on _gifPalette always holding a DropDownEnumItem selection, which
				// PopulateDropDowns ensures when the enum has values.
				return (GifPaletteType)((DropDownEnumItem)_gifPalette.SelectedItem).ItemEnum;
			}
		}

		public bool TiffCompression
		{
			get
			{
				return _tiffCompression.Checked;
			}
		}

		/// <summary>
		/// Whole percentage from 1 upward, defaulting to 80.
		/// </summary>
		public int JpegQuality
		{
			get
			{
				// The cast drops any fraction of the decimal Value. The upper bound is the
				// control's default maximum of 100, since the designer sets none.
				return (int)_jpgQuality.Value;
			}
		}

		public Color Matte
		{
			get
			{
				// White unless the user confirms another colour in the picker.
				return _matte.Colour;
			}
		}

		public bool StripExif
		{
			get
			{
				return _stripExif.Checked;
			}
		}

		/// <summary>
		/// True when the JPEG quality should be derived from JpegMaxFileSize rather than taken from
		/// JpegQuality.
		/// </summary>
		public bool CalculateJpgQuality
		{
			get
			{
				// Mirrors the Max file size radio button; when false, JpegQuality applies instead.
				return _maxFileSize.Checked;
			}
		}

		/// <summary>
		/// Maximum size in kilobytes, as the adjacent label shows, limited to 1 to 10000 by the
		/// control.
		/// </summary>
		public int JpegMaxFileSize
		{
			get
			{
				return (int)_jpgMaxFileSize.Value;
			}
		}
		#endregion

		/// <summary>
		/// Toggling between fixed quality and maximum file size switches which JPEG input is
		/// enabled.
		/// </summary>
		private void _useSetJpgPercentage_CheckedChanged(object sender, System.EventArgs e)
		{
			SetControlsState();
		}

		private void _maxFileSize_CheckedChanged(object sender, System.EventArgs e)
		{
			SetControlsState();
		}

		public bool ShowFormatSettings
		{
			get
			{
				return _showFormatSettings;
			}

			// Takes effect at once: the matte controls and settings groups are refreshed. The
			// format radio buttons and list stay visible either way.
			set
			{
				_showFormatSettings = value;
				UpdateControls();
			}
		}

		/// <summary>
		/// The matte controls follow ShowFormatSettings directly; the format groups are then
		/// updated through SetControlsState.
		/// </summary>
		private void UpdateControls()
		{
			_matteLabel.Visible			= _showFormatSettings;
			_matte.Visible				= _showFormatSettings;
			_matteSelectionButton.Visible	= _showFormatSettings;

			// Runs after the matte update so the settings groups also follow the new flag.
			SetControlsState();
		}
	}
}
