using System;
using System.Drawing;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms;
using GalsaDex.Framework.Interfaces.Controls;
using GalsaDex.Framework.Common.Globalization;
using GalsaDex.Framework.Imaging.Processors;
using GalsaDex.Framework.Imaging.Converters;

namespace GalsaDex.Applications.ImageGenius.Wizards.Pages
{
	/// <summary>
	/// Summary description for EnterWebsiteGalleryExtraSettingsPage.
	/// </summary>
	public class EnterWebsiteGalleryExtraSettingsPage : System.Windows.Forms.UserControl, IWizardPage
	{
		#region Private vars
		private System.Windows.Forms.CheckBox _autoRotate;
		private System.Windows.Forms.ComboBox _ifExisting;
		private System.Windows.Forms.GroupBox _exifPropertiesGroup;
		private System.Windows.Forms.Label _ifGalleryExistsLabel;
		private System.Windows.Forms.TextBox _exifCopyright;
		private System.Windows.Forms.Label _exifCopyrightLabel;
		private System.Windows.Forms.TextBox _exifArtist;
		private System.Windows.Forms.Label _exifArtistLabel;
		private System.Windows.Forms.CheckBox _dropShadow;
		private System.Windows.Forms.CheckBox _autoContrast;
		/// <summary>
		/// Nothing is added to this container here, so it stays null and Dispose checks for that.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Supplies the translated text for the title, the instructions and every caption set in
		/// UpdateInterfaceText.
		/// </summary>
		GlobalizationUtils _gu = new GlobalizationUtils();
		/// <summary>
		/// One converter instance serves both PopulateDropDowns and IfExistingMode, so the display
		/// strings and their conversion back stay paired.
		/// </summary>
		private WebsiteGalleryIfExistingModeConverter _converter = new WebsiteGalleryIfExistingModeConverter();
		#endregion
		#region Constructor/destructor
		/// <summary>
		/// The designer sets fixed English text; UpdateInterfaceText replaces it with translated
		/// text and fills the drop-down before the page is shown.
		/// </summary>
		public EnterWebsiteGalleryExtraSettingsPage()
		{
			// Must run first, because UpdateInterfaceText writes to controls created here; with
			// the calls reversed those fields would still be null.
			InitializeComponent();
			UpdateInterfaceText();
		}
		#endregion

		#region IWizardPage implementation
		public string Title
		{
			// Translated on each read, so the title follows the language in effect when the wizard
			// asks for it.
			get { return _gu.GetText("Website Gallery Extra Settings"); }
		}

		public string Instructions
		{
			get { return _gu.GetText("Please enter the following extra website gallery settings."); }
		}

		public UserControl PageControls
		{
			// The page is its own control, so the wizard host shows this instance directly.
			get { return this; }
		}
		#endregion

		#region Public Interface

		public bool AutoRotate
		{
			// Reflects the box's state at the moment of reading, not a stored copy.
			get { return _autoRotate.Checked; }
		}

		public bool AddDropShadow
		{
			get { return _dropShadow.Checked; }
		}

		public bool AutoContrast
		{
			get { return _autoContrast.Checked; }
		}

		public WebsiteGalleryIfExistingMode IfExistingMode
		{
			get 
			{ 
				// Reads the mode back from the selected display string, so the list text must
				// match what the converter produces for the current culture. PopulateDropDowns
				// always leaves an item selected, so SelectedItem is not null here.
				return (WebsiteGalleryIfExistingMode)_converter.ConvertFrom(null, Thread.CurrentThread.CurrentCulture, _ifExisting.SelectedItem);	
			}
		}

		public string ExifArtist
		{
			// Returns the text exactly as typed, untrimmed, and empty when the box is left blank.
			get { return _exifArtist.Text; }
		}

		public string ExifCopyright
		{
			get { return _exifCopyright.Text; }
		}
		#endregion

		#region Public methods
		public void UpdateInterfaceText()
		{
			// Rebuilding the list clears it and resets the selection to the first entry, so a
			// language change discards the user's earlier choice of mode.
			PopulateDropDowns();

			// Each assignment overwrites the fixed English caption that InitializeComponent set.
			_autoRotate.Text = _gu.GetText("Try to auto rotate the images");
			_autoContrast.Text = _gu.GetText("Try to improve the images using Auto Contrast");
			_dropShadow.Text = _gu.GetText("Add a drop shadow to the images");
			_ifGalleryExistsLabel.Text = _gu.GetText("If a gallery already exists in the selected location:");

			_exifPropertiesGroup.Text = _gu.GetText("Exif Properties");
			_exifArtistLabel.Text = _gu.GetText("Artist:");
			_exifCopyrightLabel.Text = _gu.GetText("Copyright:");
		}

		public void UpdateFont(Font font)
		{
			// Starts at the page itself, so the page and every nested control get the font. For
			// example, with Arial 10pt a bold label becomes Arial 10pt Bold, while other controls
			// take the passed font object itself.
			RefreshControlsFonts(this, font);
		}
		#endregion

		#region Private methods

		/// <summary>
		/// Recurses through a control and it's children and sets the font
		/// </summary>
		/// <param name="control">Control</param>
		/// <param name="font">Font</param>
		private void RefreshControlsFonts(Control control, Font font)
		{
			// Make sure bold is maintained
			if (control.Font.Bold == true)
				control.Font = new Font(font.Name, font.SizeInPoints, System.Drawing.FontStyle.Bold);
			else
				control.Font = font;

			// Recurses into child containers so the boxes and labels inside the Exif group also
			// get the new font.
			foreach(Control c in control.Controls)
				RefreshControlsFonts(c, font);
		}

		private void PopulateDropDowns()
		{
			// Clearing first stops repeated calls from UpdateInterfaceText from appending
			// duplicates, which would turn three entries into six.
			_ifExisting.Items.Clear();
			// Items are display strings built by the converter with the current culture;
			// IfExistingMode converts them back the same way, so both must use the same culture.
			_ifExisting.Items.Add(_converter.ConvertTo(null, Thread.CurrentThread.CurrentCulture, WebsiteGalleryIfExistingMode.Overwrite, typeof(string)).ToString());
			// The order of the Add calls fixes the indexes: Overwrite 0, AddImagesToEnd 1,
			// AddImagesToStart 2.
			_ifExisting.Items.Add(_converter.ConvertTo(null, Thread.CurrentThread.CurrentCulture, WebsiteGalleryIfExistingMode.AddImagesToEnd, typeof(string)).ToString());
			_ifExisting.Items.Add(_converter.ConvertTo(null, Thread.CurrentThread.CurrentCulture, WebsiteGalleryIfExistingMode.AddImagesToStart, typeof(string)).ToString());
			// Defaults to the first entry, Overwrite, so the page never reports an
			// unselected mode.
			_ifExisting.SelectedIndex = 0;
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose call, when disposing is
			// true, not during finalization.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The base call disposes the child controls and releases the window handle.
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._autoRotate = new System.Windows.Forms.CheckBox();
			this._ifGalleryExistsLabel = new System.Windows.Forms.Label();
			this._ifExisting = new System.Windows.Forms.ComboBox();
			this._exifPropertiesGroup = new System.Windows.Forms.GroupBox();
			this._exifCopyright = new System.Windows.Forms.TextBox();
			this._exifCopyrightLabel = new System.Windows.Forms.Label();
			this._exifArtist = new System.Windows.Forms.TextBox();
			this._exifArtistLabel = new System.Windows.Forms.Label();
			this._dropShadow = new System.Windows.Forms.CheckBox();
			this._autoContrast = new System.Windows.Forms.CheckBox();
			this._exifPropertiesGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// _autoRotate
			// 
			this._autoRotate.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._autoRotate.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._autoRotate.Location = new System.Drawing.Point(24, 8);
			this._autoRotate.Name = "_autoRotate";
			this._autoRotate.Size = new System.Drawing.Size(264, 24);
			this._autoRotate.TabIndex = 0;
			this._autoRotate.Text = "Try to auto rotate the images";
			// 
			// _ifGalleryExistsLabel
			// 
			this._ifGalleryExistsLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._ifGalleryExistsLabel.Location = new System.Drawing.Point(24, 96);
			this._ifGalleryExistsLabel.Name = "_ifGalleryExistsLabel";
			this._ifGalleryExistsLabel.Size = new System.Drawing.Size(264, 21);
			this._ifGalleryExistsLabel.TabIndex = 15;
			this._ifGalleryExistsLabel.Text = "If a gallery already exists in the selected location:";
			this._ifGalleryExistsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _ifExisting
			// 
			this._ifExisting.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._ifExisting.Location = new System.Drawing.Point(288, 96);
			this._ifExisting.Name = "_ifExisting";
			this._ifExisting.Size = new System.Drawing.Size(192, 21);
			this._ifExisting.TabIndex = 14;
			// 
			// _exifPropertiesGroup
			// 
			this._exifPropertiesGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this._exifPropertiesGroup.Controls.Add(this._exifCopyright);
			this._exifPropertiesGroup.Controls.Add(this._exifCopyrightLabel);
			this._exifPropertiesGroup.Controls.Add(this._exifArtist);
			this._exifPropertiesGroup.Controls.Add(this._exifArtistLabel);
			this._exifPropertiesGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._exifPropertiesGroup.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._exifPropertiesGroup.Location = new System.Drawing.Point(24, 136);
			this._exifPropertiesGroup.Name = "_exifPropertiesGroup";
			this._exifPropertiesGroup.Size = new System.Drawing.Size(528, 88);
			this._exifPropertiesGroup.TabIndex = 16;
			this._exifPropertiesGroup.TabStop = false;
			this._exifPropertiesGroup.Text = "Exif Properties";
			// 
			// _exifCopyright
			// 
			this._exifCopyright.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._exifCopyright.Location = new System.Drawing.Point(96, 48);
			this._exifCopyright.Name = "_exifCopyright";
			this._exifCopyright.Size = new System.Drawing.Size(408, 21);
			this._exifCopyright.TabIndex = 23;
			// 
			// _exifCopyrightLabel
			// 
			this._exifCopyrightLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._exifCopyrightLabel.Location = new System.Drawing.Point(16, 48);
			this._exifCopyrightLabel.Name = "_exifCopyrightLabel";
			this._exifCopyrightLabel.Size = new System.Drawing.Size(80, 21);
			this._exifCopyrightLabel.TabIndex = 22;
			this._exifCopyrightLabel.Text = "Copyright:";
			this._exifCopyrightLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _exifArtist
			// 
			this._exifArtist.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._exifArtist.Location = new System.Drawing.Point(96, 24);
			this._exifArtist.Name = "_exifArtist";
			this._exifArtist.Size = new System.Drawing.Size(408, 21);
			this._exifArtist.TabIndex = 21;
			// 
			// _exifArtistLabel
			// 
			this._exifArtistLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._exifArtistLabel.Location = new System.Drawing.Point(16, 24);
			this._exifArtistLabel.Name = "_exifArtistLabel";
			this._exifArtistLabel.Size = new System.Drawing.Size(80, 21);
			this._exifArtistLabel.TabIndex = 20;
			this._exifArtistLabel.Text = "Artist:";
			this._exifArtistLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _dropShadow
			// 
			this._dropShadow.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._dropShadow.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._dropShadow.Location = new System.Drawing.Point(24, 56);
			this._dropShadow.Name = "_dropShadow";
			this._dropShadow.Size = new System.Drawing.Size(264, 24);
			this._dropShadow.TabIndex = 17;
			this._dropShadow.Text = "Add a drop shadow to the images";
			// 
			// _autoContrast
			// 
			this._autoContrast.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._autoContrast.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._autoContrast.Location = new System.Drawing.Point(24, 32);
			this._autoContrast.Name = "_autoContrast";
			this._autoContrast.Size = new System.Drawing.Size(264, 24);
			this._autoContrast.TabIndex = 18;
			this._autoContrast.Text = "Try to improve the images using Auto Contrast";
			// 
			// EnterWebsiteGalleryExtraSettingsPage
			// 
			this.Controls.Add(this._autoContrast);
			this.Controls.Add(this._dropShadow);
			this.Controls.Add(this._exifPropertiesGroup);
			this.Controls.Add(this._ifExisting);
			this.Controls.Add(this._ifGalleryExistsLabel);
			this.Controls.Add(this._autoRotate);
			this.Name = "EnterWebsiteGalleryExtraSettingsPage";
			this.Size = new System.Drawing.Size(576, 232);
			this._exifPropertiesGroup.ResumeLayout(false);
			this._exifPropertiesGroup.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		#endregion
	}
}
