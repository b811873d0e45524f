/*
 * Lets the user choose an output image format and its settings as one page of an accordion. The
 * constructor builds the controls, then fills the format list with the formats that can be saved,
 * choosing JPEG by default, and fills the GIF palette list. Changing the format or either JPEG
 * radio button calls UpdateControlsState, which shows the settings group for that format and
 * enables either the quality box or the size box. The public properties read and write the
 * controls directly. The Next, Back and help-icon clicks are passed to the AccordionPage base.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using GalsaDex.Framework.Common;
using GalsaDex.Framework.Common.Types;
using GalsaDex.Framework.Imaging.IO;
using GalsaDex.Framework.Imaging.Converters;

namespace GalsaDex.Framework.Controls.UserControls.AccordionPages
{
	/// <summary>
	/// UserControl to select an image format for writing
	/// </summary>
	public class SelectImageFormatPage : AccordionPage 
	{
		private System.Windows.Forms.Panel _controlsPanel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox _tiffSettings;
		private System.Windows.Forms.CheckBox _tiffCompression;
		private System.Windows.Forms.GroupBox _jpgSettings;
		private System.Windows.Forms.GroupBox _gifSettings;
		private System.Windows.Forms.CheckBox _gifInterlace;
		/// <summary>
		/// Holds DropDownEnumItem entries, each pairing a GifPaletteType value with its display
		/// text.
		/// </summary>
		private System.Windows.Forms.ComboBox _gifPalette;
		private System.Windows.Forms.Label _gifPaletteLabel;
		/// <summary>
		/// Holds SupportedFormat objects. With no DisplayMember set, each entry shows its ToString
		/// text.
		/// </summary>
		private System.Windows.Forms.ComboBox _formats;
		private System.Windows.Forms.CheckBox _stripExif;
		private System.Windows.Forms.PictureBox _stripExifHelp;
		private System.Windows.Forms.PictureBox _imageFormatHelp;
		private System.Windows.Forms.Button _back;
		private System.Windows.Forms.Button _next;
		/// <summary>
		/// Paired with _fixedJpgQuality inside the JPEG group. At most one of the two is meant to
		/// be checked.
		/// </summary>
		private System.Windows.Forms.RadioButton _maxFileSize;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.NumericUpDown _jpgMaxFileSize;
		private System.Windows.Forms.RadioButton _fixedJpgQuality;
		private System.Windows.Forms.Label _percentLabel;
		private System.Windows.Forms.NumericUpDown _jpgQuality;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The format list is filled from this instance, and UpdateControlsState looks up its JPEG,
		/// GIF and TIFF entries from it too. Matching is by Equals, so both must describe the same
		/// formats.
		/// </summary>
		private GalsaDex.Framework.Imaging.IO.SupportedFormats _supportedFormats = new SupportedFormats();
		
		/// <summary>
		/// Passes the default prompt, so both constructors share the same setup in Constructor.
		/// </summary>
		public SelectImageFormatPage()
		{
			Constructor("Please select the format to save the images in");
		}

		public SelectImageFormatPage(string title)
		{
			Constructor(title);		
		}

		private void Constructor(string title)
		{
			InitializeComponent();

			// Must run after InitializeComponent. Setting the selected format raises
			// SelectedIndexChanged, which calls UpdateControlsState on the controls created there.
			PopulateDropDowns();
			Title = title;
		}


		private void PopulateDropDowns()
		{
			//Populate the Custom Format list	

			_formats.Items.Clear();

			// The list order follows the order of the Formats collection.
			foreach(SupportedFormat format in _supportedFormats.Formats)
			{
				// Only formats that can be written are offered.
				if (format.CanSave)
				{
					_formats.Items.Add(format);
				}
			}
			
			// With no savable formats nothing is selected, so SelectedIndexChanged never fires and
			// UpdateControlsState is not called here.
			if (_formats.Items.Count > 0)
			{
				// JPEG becomes the default only if the object returned here Equals one of the
				// listed entries.
				_formats.SelectedItem = _supportedFormats.GetSupportedFormat(".jpg");
			}

			//Populate drop down
			_gifPalette.Items.Clear();
			GifPaletteTypeConverter converter = new GifPaletteTypeConverter();

			// Enum.GetValues returns the values sorted by their underlying number, so index 0 is
			// the palette type with the lowest value.
			Array paletteTypes = Enum.GetValues(typeof(GifPaletteType));
			foreach(GifPaletteType paletteType in paletteTypes)
			{
				// The label comes from the converter in the current thread's culture. The enum
				// value is kept in the item so the GifPalette getter can read it back.
				DropDownEnumItem ddi = new DropDownEnumItem(paletteType, converter.ConvertTo(null, System.Threading.Thread.CurrentThread.CurrentCulture, paletteType, typeof(string)).ToString());	
				_gifPalette.Items.Add(ddi);			
			}

			if (_gifPalette.Items.Count > 0)
			{
				// Selecting the first palette means the GifPalette getter has a selection to cast.
				_gifPalette.SelectedIndex = 0;
			}

		}

		/// <summary>
		/// The JPEG, GIF and TIFF group boxes sit at the same position, so at most one may be
		/// visible. All are hidden first. A format with no settings shows none.
		/// </summary>
		private void UpdateControlsState()
		{
			// These are looked up again on every call. If a lookup returns null, Equals(null) is
			// false, so that group just stays hidden.
			SupportedFormat jpgFormat = _supportedFormats.GetSupportedFormat(".jpg");
			SupportedFormat gifFormat = _supportedFormats.GetSupportedFormat(".gif");
			SupportedFormat tifFormat = _supportedFormats.GetSupportedFormat(".tif");

			_jpgSettings.Visible = false;
			_gifSettings.Visible = false;
			_tiffSettings.Visible = false;
			

			// Assumes a format is selected; a null selection throws at Equals.
			SupportedFormat selectedFormat = (SupportedFormat) _formats.SelectedItem;

			// The checks stop at the first match, so a format equal to JPEG never reaches the GIF
			// or TIFF checks.
			if (selectedFormat.Equals(jpgFormat))
			{

				_jpgSettings.Visible = true;	
			}
			else if (selectedFormat.Equals(gifFormat))
			{
				_gifSettings.Visible = true;
			}
			else if (selectedFormat.Equals(tifFormat))
			{
				_tiffSettings.Visible = true;
			}

			// Fixed quality and maximum file size are exclusive, so only the number box for the
			// checked option is editable.
			if (_maxFileSize.Checked) 
			{
				// The designer starts with _fixedJpgQuality checked and _jpgMaxFileSize disabled,
				// which is the same state the else branch produces.
				_jpgQuality.Enabled = false;
				_jpgMaxFileSize.Enabled = true;			
			}
			else
			{
				_jpgQuality.Enabled = true;
				_jpgMaxFileSize.Enabled = false;
			}

		}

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
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectImageFormatPage));
			this._controlsPanel = new System.Windows.Forms.Panel();
			this._back = new System.Windows.Forms.Button();
			this._next = new System.Windows.Forms.Button();
			this._imageFormatHelp = new System.Windows.Forms.PictureBox();
			this._stripExifHelp = new System.Windows.Forms.PictureBox();
			this._stripExif = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this._jpgSettings = new System.Windows.Forms.GroupBox();
			this._maxFileSize = new System.Windows.Forms.RadioButton();
			this.label2 = new System.Windows.Forms.Label();
			this._jpgMaxFileSize = new System.Windows.Forms.NumericUpDown();
			this._fixedJpgQuality = new System.Windows.Forms.RadioButton();
			this._percentLabel = new System.Windows.Forms.Label();
			this._jpgQuality = new System.Windows.Forms.NumericUpDown();
			this._gifSettings = new System.Windows.Forms.GroupBox();
			this._gifInterlace = new System.Windows.Forms.CheckBox();
			this._gifPalette = new System.Windows.Forms.ComboBox();
			this._gifPaletteLabel = new System.Windows.Forms.Label();
			this._formats = new System.Windows.Forms.ComboBox();
			this._tiffSettings = new System.Windows.Forms.GroupBox();
			this._tiffCompression = new System.Windows.Forms.CheckBox();
			this._controlsPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._imageFormatHelp)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._stripExifHelp)).BeginInit();
			this._jpgSettings.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._jpgMaxFileSize)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._jpgQuality)).BeginInit();
			this._gifSettings.SuspendLayout();
			this._tiffSettings.SuspendLayout();
			this.SuspendLayout();
			// 
			// _icons
			// 
			this._icons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_icons.ImageStream")));
			this._icons.Images.SetKeyName(0, "");
			this._icons.Images.SetKeyName(1, "");
			this._icons.Images.SetKeyName(2, "information.gif");
			this._icons.Images.SetKeyName(3, "picture_add.gif");
			this._icons.Images.SetKeyName(4, "add.gif");
			this._icons.Images.SetKeyName(5, "arrow.gif");
			this._icons.Images.SetKeyName(6, "cog.gif");
			this._icons.Images.SetKeyName(7, "cross.gif");
			this._icons.Images.SetKeyName(8, "help.gif");
			this._icons.Images.SetKeyName(9, "mouse.gif");
			this._icons.Images.SetKeyName(10, "house.gif");
			this._icons.Images.SetKeyName(11, "Folder.gif");
			this._icons.Images.SetKeyName(12, "Folder_add2.gif");
			this._icons.Images.SetKeyName(13, "flag_finish.gif");
			this._icons.Images.SetKeyName(14, "save.gif");
			this._icons.Images.SetKeyName(15, "arrow_back.gif");
			// 
			// _controlsPanel
			// 
			this._controlsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._controlsPanel.Controls.Add(this._back);
			this._controlsPanel.Controls.Add(this._next);
			this._controlsPanel.Controls.Add(this._imageFormatHelp);
			this._controlsPanel.Controls.Add(this._stripExifHelp);
			this._controlsPanel.Controls.Add(this._stripExif);
			this._controlsPanel.Controls.Add(this.label1);
			this._controlsPanel.Controls.Add(this._jpgSettings);
			this._controlsPanel.Controls.Add(this._gifSettings);
			this._controlsPanel.Controls.Add(this._formats);
			this._controlsPanel.Controls.Add(this._tiffSettings);
			this._controlsPanel.Location = new System.Drawing.Point(0, 24);
			this._controlsPanel.Name = "_controlsPanel";
			this._controlsPanel.Size = new System.Drawing.Size(659, 349);
			this._controlsPanel.TabIndex = 2;
			// 
			// _back
			// 
			this._back.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._back.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this._back.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._back.ImageIndex = 15;
			this._back.ImageList = this._icons;
			this._back.Location = new System.Drawing.Point(470, 312);
			this._back.Name = "_back";
			this._back.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
			this._back.Size = new System.Drawing.Size(87, 28);
			this._back.TabIndex = 69;
			this._back.Text = "Back";
			this._back.Click += new System.EventHandler(this._back_Click);
			// 
			// _next
			// 
			this._next.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._next.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this._next.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._next.ImageIndex = 5;
			this._next.ImageList = this._icons;
			this._next.Location = new System.Drawing.Point(563, 312);
			this._next.Name = "_next";
			this._next.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
			this._next.Size = new System.Drawing.Size(87, 28);
			this._next.TabIndex = 68;
			this._next.Text = "Next";
			this._next.Click += new System.EventHandler(this._next_Click);
			// 
			// _imageFormatHelp
			// 
			this._imageFormatHelp.Cursor = System.Windows.Forms.Cursors.Hand;
			this._imageFormatHelp.Image = ((System.Drawing.Image)(resources.GetObject("_imageFormatHelp.Image")));
			this._imageFormatHelp.Location = new System.Drawing.Point(441, 50);
			this._imageFormatHelp.Name = "_imageFormatHelp";
			this._imageFormatHelp.Size = new System.Drawing.Size(16, 16);
			this._imageFormatHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this._imageFormatHelp.TabIndex = 67;
			this._imageFormatHelp.TabStop = false;
			this._imageFormatHelp.Click += new System.EventHandler(this._imageFormatHelp_Click);
			// 
			// _stripExifHelp
			// 
			this._stripExifHelp.Cursor = System.Windows.Forms.Cursors.Hand;
			this._stripExifHelp.Image = ((System.Drawing.Image)(resources.GetObject("_stripExifHelp.Image")));
			this._stripExifHelp.Location = new System.Drawing.Point(372, 174);
			this._stripExifHelp.Name = "_stripExifHelp";
			this._stripExifHelp.Size = new System.Drawing.Size(16, 16);
			this._stripExifHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this._stripExifHelp.TabIndex = 65;
			this._stripExifHelp.TabStop = false;
			this._stripExifHelp.Click += new System.EventHandler(this._stripExifHelp_Click);
			// 
			// _stripExif
			// 
			this._stripExif.AutoSize = true;
			this._stripExif.Location = new System.Drawing.Point(83, 174);
			this._stripExif.Name = "_stripExif";
			this._stripExif.Size = new System.Drawing.Size(290, 17);
			this._stripExif.TabIndex = 64;
			this._stripExif.Text = "Strip EXIF meta data from images to make them smaller";
			this._stripExif.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(27, 51);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(45, 13);
			this.label1.TabIndex = 63;
			this.label1.Text = "Format:";
			// 
			// _jpgSettings
			// 
			this._jpgSettings.Controls.Add(this._maxFileSize);
			this._jpgSettings.Controls.Add(this.label2);
			this._jpgSettings.Controls.Add(this._jpgMaxFileSize);
			this._jpgSettings.Controls.Add(this._fixedJpgQuality);
			this._jpgSettings.Controls.Add(this._percentLabel);
			this._jpgSettings.Controls.Add(this._jpgQuality);
			this._jpgSettings.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._jpgSettings.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this._jpgSettings.Location = new System.Drawing.Point(83, 75);
			this._jpgSettings.Name = "_jpgSettings";
			this._jpgSettings.Size = new System.Drawing.Size(224, 80);
			this._jpgSettings.TabIndex = 61;
			this._jpgSettings.TabStop = false;
			this._jpgSettings.Text = "JPEG Settings";
			// 
			// _maxFileSize
			// 
			this._maxFileSize.AutoSize = true;
			this._maxFileSize.Location = new System.Drawing.Point(26, 49);
			this._maxFileSize.Name = "_maxFileSize";
			this._maxFileSize.Size = new System.Drawing.Size(83, 17);
			this._maxFileSize.TabIndex = 59;
			this._maxFileSize.Text = "Max file size";
			this._maxFileSize.UseVisualStyleBackColor = true;
			this._maxFileSize.CheckedChanged += new System.EventHandler(this._maxFileSize_CheckedChanged);
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.label2.Location = new System.Drawing.Point(169, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(27, 21);
			this.label2.TabIndex = 58;
			this.label2.Text = "KB";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _jpgMaxFileSize
			// 
			this._jpgMaxFileSize.Enabled = false;
			this._jpgMaxFileSize.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this._jpgMaxFileSize.Location = new System.Drawing.Point(118, 48);
			this._jpgMaxFileSize.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
			this._jpgMaxFileSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this._jpgMaxFileSize.Name = "_jpgMaxFileSize";
			this._jpgMaxFileSize.Size = new System.Drawing.Size(48, 21);
			this._jpgMaxFileSize.TabIndex = 57;
			this._jpgMaxFileSize.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
			// 
			// _fixedJpgQuality
			// 
			this._fixedJpgQuality.AutoSize = true;
			this._fixedJpgQuality.Checked = true;
			this._fixedJpgQuality.Location = new System.Drawing.Point(26, 22);
			this._fixedJpgQuality.Name = "_fixedJpgQuality";
			this._fixedJpgQuality.Size = new System.Drawing.Size(86, 17);
			this._fixedJpgQuality.TabIndex = 56;
			this._fixedJpgQuality.TabStop = true;
			this._fixedJpgQuality.Text = "Fixed quality";
			this._fixedJpgQuality.UseVisualStyleBackColor = true;
			this._fixedJpgQuality.CheckedChanged += new System.EventHandler(this._fixedJpgQuality_CheckedChanged);
			// 
			// _percentLabel
			// 
			this._percentLabel.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this._percentLabel.Location = new System.Drawing.Point(168, 21);
			this._percentLabel.Name = "_percentLabel";
			this._percentLabel.Size = new System.Drawing.Size(27, 21);
			this._percentLabel.TabIndex = 55;
			this._percentLabel.Text = "%";
			this._percentLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _jpgQuality
			// 
			this._jpgQuality.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this._jpgQuality.Location = new System.Drawing.Point(118, 21);
			this._jpgQuality.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this._jpgQuality.Name = "_jpgQuality";
			this._jpgQuality.Size = new System.Drawing.Size(48, 21);
			this._jpgQuality.TabIndex = 54;
			this._jpgQuality.Value = new decimal(new int[] {
            80,
            0,
            0,
            0});
			// 
			// _gifSettings
			// 
			this._gifSettings.Controls.Add(this._gifInterlace);
			this._gifSettings.Controls.Add(this._gifPalette);
			this._gifSettings.Controls.Add(this._gifPaletteLabel);
			this._gifSettings.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._gifSettings.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this._gifSettings.Location = new System.Drawing.Point(83, 75);
			this._gifSettings.Name = "_gifSettings";
			this._gifSettings.Size = new System.Drawing.Size(224, 80);
			this._gifSettings.TabIndex = 60;
			this._gifSettings.TabStop = false;
			this._gifSettings.Text = "GIF Settings";
			// 
			// _gifInterlace
			// 
			this._gifInterlace.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._gifInterlace.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this._gifInterlace.Location = new System.Drawing.Point(88, 48);
			this._gifInterlace.Name = "_gifInterlace";
			this._gifInterlace.Size = new System.Drawing.Size(128, 21);
			this._gifInterlace.TabIndex = 43;
			this._gifInterlace.Text = "Interlace";
			// 
			// _gifPalette
			// 
			this._gifPalette.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._gifPalette.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this._gifPalette.Location = new System.Drawing.Point(88, 24);
			this._gifPalette.Name = "_gifPalette";
			this._gifPalette.Size = new System.Drawing.Size(121, 21);
			this._gifPalette.TabIndex = 41;
			// 
			// _gifPaletteLabel
			// 
			this._gifPaletteLabel.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this._gifPaletteLabel.Location = new System.Drawing.Point(16, 24);
			this._gifPaletteLabel.Name = "_gifPaletteLabel";
			this._gifPaletteLabel.Size = new System.Drawing.Size(64, 21);
			this._gifPaletteLabel.TabIndex = 42;
			this._gifPaletteLabel.Text = "Palette:";
			this._gifPaletteLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _formats
			// 
			this._formats.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._formats.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this._formats.Location = new System.Drawing.Point(83, 48);
			this._formats.Name = "_formats";
			this._formats.Size = new System.Drawing.Size(352, 21);
			this._formats.TabIndex = 56;
			this._formats.SelectedIndexChanged += new System.EventHandler(this._formats_SelectedIndexChanged);
			// 
			// _tiffSettings
			// 
			this._tiffSettings.Controls.Add(this._tiffCompression);
			this._tiffSettings.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._tiffSettings.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this._tiffSettings.Location = new System.Drawing.Point(83, 75);
			this._tiffSettings.Name = "_tiffSettings";
			this._tiffSettings.Size = new System.Drawing.Size(224, 80);
			this._tiffSettings.TabIndex = 62;
			this._tiffSettings.TabStop = false;
			this._tiffSettings.Text = "TIFF Settings";
			// 
			// _tiffCompression
			// 
			this._tiffCompression.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._tiffCompression.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this._tiffCompression.Location = new System.Drawing.Point(24, 32);
			this._tiffCompression.Name = "_tiffCompression";
			this._tiffCompression.Size = new System.Drawing.Size(176, 21);
			this._tiffCompression.TabIndex = 44;
			this._tiffCompression.Text = "Compress Image";
			// 
			// SelectImageFormatPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._controlsPanel);
			this.Name = "SelectImageFormatPage";
			this.Size = new System.Drawing.Size(659, 373);
			this.Controls.SetChildIndex(this._controlsPanel, 0);
			this._controlsPanel.ResumeLayout(false);
			this._controlsPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._imageFormatHelp)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._stripExifHelp)).EndInit();
			this._jpgSettings.ResumeLayout(false);
			this._jpgSettings.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._jpgMaxFileSize)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._jpgQuality)).EndInit();
			this._gifSettings.ResumeLayout(false);
			this._tiffSettings.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		#region Control Event Handlers

		/// <summary>
		/// The icon is changed before the base raises its next-page notification, so handlers of
		/// that notification already see the OK icon.
		/// </summary>
		private void _next_Click(object sender, System.EventArgs e)
		{
			ChangeIcon(PageIcon.OK);
	
			OnNextPageClicked();
		}

		private void _back_Click(object sender, System.EventArgs e)
		{
			OnBackPageClicked();
		}

		/// <summary>
		/// Also fires during PopulateDropDowns when JPEG is selected, which sets the first visible
		/// group.
		/// </summary>
		private void _formats_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateControlsState();
		}

		/// <summary>
		/// Toggling one radio button unchecks the other, so this handler and
		/// _fixedJpgQuality_CheckedChanged both run. UpdateControlsState gives the same result each
		/// time, so running it twice is harmless.
		/// </summary>
		private void _maxFileSize_CheckedChanged(object sender, System.EventArgs e)
		{
			UpdateControlsState();
		}

		private void _fixedJpgQuality_CheckedChanged(object sender, System.EventArgs e)
		{
			UpdateControlsState();
		}

		/// <summary>
		/// The string key tells the base which help topic was asked for. _stripExifHelp_Click
		/// passes "stripExif" instead.
		/// </summary>
		private void _imageFormatHelp_Click(object sender, System.EventArgs e)
		{
			OnHelpPointClicked("imageFormat");
		}

		private void _stripExifHelp_Click(object sender, System.EventArgs e)
		{
			OnHelpPointClicked("stripExif");
		}

		#endregion

		#region Control Properties

		/// <summary>
		/// The setter selects the list's own instance that Equals the value. A value that is not
		/// listed leaves the selection unchanged.
		/// </summary>
		public SupportedFormat CustomFormat
		{
			// Returns null when nothing is selected, for example when no format can be saved.
			get { return (SupportedFormat) _formats.SelectedItem; }
			set 
			{ 
				// The loop does not stop at a match. If several entries equal the value, the last
				// one ends up selected.
				foreach (SupportedFormat supportedFormat in _formats.Items)
				{
					if (supportedFormat.Equals(value))
					{
						_formats.SelectedItem = supportedFormat;	
					}
				}
			}
		}

		/// <summary>
		/// Read and written whatever the selected format, even while the GIF group is hidden.
		/// </summary>
		public bool GifInterlace
		{
			get { return _gifInterlace.Checked; }
			set {_gifInterlace.Checked = value; }
		}


		public GifPaletteType GifPalette
		{
			// Throws if no palette is selected.
			get { return (GifPaletteType) ((DropDownEnumItem) _gifPalette.SelectedItem).ItemEnum; } 
			set { DropDownEnumItem.SelectItemInComboBox(_gifPalette, value); }
		}

		public bool TiffCompression
		{
			get { return _tiffCompression.Checked; }
			set { _tiffCompression.Checked = value; }
		}


		public int JpegQuality
		{
			get { return (int)_jpgQuality.Value; }
			// Values outside 1..100 make NumericUpDown throw ArgumentOutOfRangeException.
			set { _jpgQuality.Value = value; }
		}

		/// <summary>
		/// The designer default is 100 KB. The value is used only when JpegAutoQualityFromSize is
		/// true.
		/// </summary>
		public int JpegMaxSizeKB
		{
			get { return (int)_jpgMaxFileSize.Value; }
			// The accepted range is 1..10000 KB; other values throw.
			set {_jpgMaxFileSize.Value = value; }
		}

		public bool JpegAutoQualityFromSize
		{
			get { return _maxFileSize.Checked; }
			// Setting true checks _maxFileSize and unchecks _fixedJpgQuality. The CheckedChanged
			// handlers then enable the size box and disable the quality box.
			set
			{
				_maxFileSize.Checked = value;
				// Both radio buttons are set explicitly. Unchecking one does not check the other,
				// so false would otherwise leave both unchecked.
				_fixedJpgQuality.Checked = !_maxFileSize.Checked;
			}
		}


		/// <summary>
		/// Not tied to any one format's group, so it stays visible and applies whatever format is
		/// chosen.
		/// </summary>
		public bool StripExif
		{
			get { return _stripExif.Checked;}
			set { _stripExif.Checked = value;}
		}


		#endregion
	}
}
