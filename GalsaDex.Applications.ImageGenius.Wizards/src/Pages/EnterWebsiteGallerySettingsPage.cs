/*
 * A wizard page that collects website gallery settings: title, description, template, thumbnail
 * and full image sizes, image quality, homepage URL and four colours. The constructor builds the
 * controls in InitializeComponent and then calls UpdateInterfaceText, which overwrites the
 * designer's English text with translated strings and seeds the template name from a new
 * WebsiteGallery. The template name and the four colours are edited through modal dialogs opened
 * by the "..." buttons, and each dialog writes back only when it returns OK. Callers read the
 * results through read-only properties that read the controls directly, and UpdateFont walks the
 * control tree to apply a new font.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GalsaDex.Framework.Common.Globalization;
using GalsaDex.Framework.Controls.Forms;
using GalsaDex.Framework.Controls.ColourPicker;
using GalsaDex.Framework.Controls.UserControls;
using GalsaDex.Framework.Imaging.Processors;
using GalsaDex.Framework.Interfaces.Controls;

#endregion

namespace GalsaDex.Applications.ImageGenius.Wizards.Pages
{
	/// <summary>
	///		Wizard page for entering the website gallery settings.
	/// </summary>
	public class EnterWebsiteGallerySettingsPage : UserControl, IWizardPage
	{
		#region Class members

		/// <summary>
		/// These input controls are the page's only storage. The properties read them on each
		/// access, so callers always see the current on-screen values and no separate copy is kept.
		/// </summary>
		private TextBox _title;
		private TextBox _description;
		private TextBox _templateName;
		private Button _launchGalleryBrowser;
		private NumericUpDown _thumbnailWidth;
		private NumericUpDown _thumbnailHeight;
		private NumericUpDown _imageQuality;
		private Button _backgroundSelectionButton;
		private ColourControl _backgroundColour;
		private ColourControl _titleColour;
		private ColourControl _descriptionColour;
		private ColourControl _textColour;
		private Button _titleSelectionButton;
		private Button _descriptionSelectionButton;
		private Button _textSelectionButton;
		private TextBox _homepageUrl;
		private NumericUpDown _imageHeight;
		private NumericUpDown _imageWidth;

		#region UI labels

		/// <summary>
		/// Each label's text is set twice: first to English by InitializeComponent, then to the
		/// translated text by UpdateInterfaceText.
		/// </summary>
		private Label _galleryTitleLabel;
		private Label _galleryDescriptionLabel;
		private Label _thumbnailSizeLabel;
		private Label _thumbnailSizeWidthLabel;
		private Label _thumbnailSizeHeightLabel;
		private Label _imageQualityLabel;
		private Label _imageSizeHeightLabel;
		private Label _imageSizeWidthLabel;
		private Label _imageSizeLabel;
		private Label _optionDescriptionLabel;
		private Label _percentLabel;
		private Label _templateLabel;
		private Label _backgroundColourLabel;
		private Label _titleColourLabel;
		private Label _descriptionColourLabel;
		private Label _textColourLabel;
		private Label _homepageUrlLabel;

		#endregion

		/// <summary>
		/// Holds the four colour rows, each a label, a colour control and a "..." button. Their
		/// Location values are relative to this group box, not to the page.
		/// </summary>
		private GroupBox _galleryColoursGroup;
		/// <summary>
		/// This is created at field initialisation, so it is ready before the constructor calls
		/// UpdateInterfaceText.
		/// </summary>
		private GlobalizationUtils _gu = new GlobalizationUtils();
		/// <summary>
		/// InitializeComponent never assigns this, and Dispose disposes it only when it is
		/// non-null.
		/// </summary>
		private Container components = null;

		#endregion

		#region Construction

		public EnterWebsiteGallerySettingsPage()
		{
			InitializeComponent();
			// This must run after InitializeComponent, because every control it writes is created
			// there. It replaces the designer's English label text with translated text.
			UpdateInterfaceText();
		}

		#endregion

		#region IWizardPage members

		/// <summary>
		/// The title is translated again on every read, so it follows the current language.
		/// </summary>
		public string Title => _gu.GetText("Website Gallery Settings");

		public string Instructions => _gu.GetText("Please enter the following website gallery settings.");

		/// <summary>
		/// Returns the page itself, so the wizard host embeds this control directly.
		/// </summary>
		public UserControl PageControls => this;

		#endregion

		#region Properties

		/// <summary>
		/// Returned as typed. This page does not reject an empty title.
		/// </summary>
		public string GalleryTitle => _title.Text;

		/// <summary>
		/// This may be an empty string, because the description is labelled optional.
		/// </summary>
		public string GalleryDescription => _description.Text;

		/// <summary>
		/// The textbox is read-only, so this changes only through the template dialog.
		/// </summary>
		public string TemplateName => _templateName.Text;

		/// <summary>
		/// The controls keep zero decimal places, so this cast loses nothing. Thumbnails range 1 to
		/// 500 and default to 100.
		/// </summary>
		public int ThumbnailWidth => (int)_thumbnailWidth.Value;

		/// <summary>
		/// Uses the same 1 to 500 range and default of 100 as the width but is set separately, so
		/// the two values are not kept in proportion.
		/// </summary>
		public int ThumbnailHeight => (int)_thumbnailHeight.Value;

		/// <summary>
		/// Full images range 50 to 9999 pixels and default to 500.
		/// </summary>
		public int ImageWidth => (int)_imageWidth.Value;

		/// <summary>
		/// Uses the same 50 to 9999 range and default of 500 as ImageWidth.
		/// </summary>
		public int ImageHeight => (int)_imageHeight.Value;

		/// <summary>
		/// The range is 1 to 100: the minimum is set to 1 and the maximum is the NumericUpDown
		/// default. The default value is 70, shown with a percent label.
		/// </summary>
		public int ImageQuality => (int)_imageQuality.Value;

		/// <summary>
		/// Returned as typed and empty by default; this page applies no URL format check.
		/// </summary>
		public string HomepageUrl => _homepageUrl.Text;

		/// <summary>
		/// The designer defaults are White for the background and Black for the title, description
		/// and text colours.
		/// </summary>
		public Color BackgroundColour => _backgroundColour.Colour;

		public Color TitleColour => _titleColour.Colour;

		public Color DescriptionColour => _descriptionColour.Colour;

		public Color TextColour => _textColour.Colour;

		#endregion

		/// <summary>
		/// Calling this again resets the gallery title to its translated default and the template
		/// name to a new WebsiteGallery's GalleryTemplate. That discards anything the user typed or
		/// chose, so call it only before the user has edited the page.
		/// </summary>
		public void UpdateInterfaceText()
		{
			// This gallery is created only to read its default GalleryTemplate value.
			WebsiteGallery gallery = new WebsiteGallery();

			_templateName.Text = gallery.GalleryTemplate;
			_galleryTitleLabel.Text = _gu.GetText("Gallery Title:");
			_galleryDescriptionLabel.Text = _gu.GetText("Gallery Description:");
			_optionDescriptionLabel.Text = _gu.GetText("(optional)");
			_thumbnailSizeLabel.Text = _gu.GetText("Thumbnail Size:");
			_imageSizeLabel.Text = _gu.GetText("Image Size:");
			_imageQualityLabel.Text = _gu.GetText("Quality:");
			// The "width" and "height" strings are looked up once per label, so both size rows
			// show the same translation.
			_thumbnailSizeWidthLabel.Text = _gu.GetText("width");
			_thumbnailSizeHeightLabel.Text = _gu.GetText("height");
			_imageSizeWidthLabel.Text = _gu.GetText("width");
			_imageSizeHeightLabel.Text = _gu.GetText("height");
			_percentLabel.Text = _gu.GetText("%");
			_title.Text = _gu.GetText("My Website Gallery");
			_templateLabel.Text = _gu.GetText("Template:");
			_homepageUrlLabel.Text = _gu.GetText("Homepage Url:");
			_galleryColoursGroup.Text = _gu.GetText("Gallery Colours");
			_backgroundColourLabel.Text = _gu.GetText("Background:");
			_titleColourLabel.Text = _gu.GetText("Title:");
			_descriptionColourLabel.Text = _gu.GetText("Description:");
			_textColourLabel.Text = _gu.GetText("Text:");
		}

		/// <summary>
		/// The walk starts at the page itself, so the page's own font is replaced along with every
		/// descendant's.
		/// </summary>
		public void UpdateFont(Font font)
		{
			RefreshControlsFonts(this, font);
		}

		private void RefreshControlsFonts(Control control, Font font)
		{
			// Bold controls get a new bold Font with the given name and point size, so they stay
			// bold. All other controls share the passed-in Font instance.
			if (control.Font.Bold)
			{
				// For example, passing a 10pt regular Verdana font gives each bold control a new
				// 10pt bold Verdana font.
				control.Font = new Font(font.Name, font.SizeInPoints, FontStyle.Bold);
			}
			else
			{
				control.Font = font;
			}

			// Recursion reaches nested children too, such as the controls inside the colours group
			// box.
			foreach (Control controlChild in control.Controls)
			{
				RefreshControlsFonts(controlChild, font);
			}
		}

		#region Disposal

		/// <summary>
		/// The base call also disposes the child controls added in InitializeComponent.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Each NumericUpDown sits between BeginInit and EndInit, so Minimum, Maximum and Value are
		/// applied together. Anchors set how the page resizes: the template, URL and colour
		/// controls follow the right edge, the size and quality rows follow the bottom edge, and
		/// the description box stretches on all four sides.
		/// </summary>
		private void InitializeComponent()
		{
			this._galleryTitleLabel = new System.Windows.Forms.Label();
			this._galleryDescriptionLabel = new System.Windows.Forms.Label();
			this._title = new System.Windows.Forms.TextBox();
			this._description = new System.Windows.Forms.TextBox();
			this._templateLabel = new System.Windows.Forms.Label();
			this._templateName = new System.Windows.Forms.TextBox();
			this._launchGalleryBrowser = new System.Windows.Forms.Button();
			this._thumbnailWidth = new System.Windows.Forms.NumericUpDown();
			this._thumbnailHeight = new System.Windows.Forms.NumericUpDown();
			this._thumbnailSizeLabel = new System.Windows.Forms.Label();
			this._thumbnailSizeWidthLabel = new System.Windows.Forms.Label();
			this._thumbnailSizeHeightLabel = new System.Windows.Forms.Label();
			this._percentLabel = new System.Windows.Forms.Label();
			this._imageQualityLabel = new System.Windows.Forms.Label();
			this._imageQuality = new System.Windows.Forms.NumericUpDown();
			this._backgroundColour = new GalsaDex.Framework.Controls.UserControls.ColourControl();
			this._backgroundColourLabel = new System.Windows.Forms.Label();
			this._backgroundSelectionButton = new System.Windows.Forms.Button();
			this._titleColour = new GalsaDex.Framework.Controls.UserControls.ColourControl();
			this._titleColourLabel = new System.Windows.Forms.Label();
			this._titleSelectionButton = new System.Windows.Forms.Button();
			this._descriptionColour = new GalsaDex.Framework.Controls.UserControls.ColourControl();
			this._descriptionColourLabel = new System.Windows.Forms.Label();
			this._descriptionSelectionButton = new System.Windows.Forms.Button();
			this._textColourLabel = new System.Windows.Forms.Label();
			this._textColour = new GalsaDex.Framework.Controls.UserControls.ColourControl();
			this._textSelectionButton = new System.Windows.Forms.Button();
			this._homepageUrl = new System.Windows.Forms.TextBox();
			this._homepageUrlLabel = new System.Windows.Forms.Label();
			this._imageSizeHeightLabel = new System.Windows.Forms.Label();
			this._imageSizeWidthLabel = new System.Windows.Forms.Label();
			this._imageSizeLabel = new System.Windows.Forms.Label();
			this._imageHeight = new System.Windows.Forms.NumericUpDown();
			this._imageWidth = new System.Windows.Forms.NumericUpDown();
			this._galleryColoursGroup = new System.Windows.Forms.GroupBox();
			this._optionDescriptionLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this._thumbnailWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._thumbnailHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._imageQuality)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._imageHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._imageWidth)).BeginInit();
			this._galleryColoursGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// _galleryTitleLabel
			// 
			this._galleryTitleLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._galleryTitleLabel.Location = new System.Drawing.Point(8, 24);
			this._galleryTitleLabel.Name = "_galleryTitleLabel";
			this._galleryTitleLabel.Size = new System.Drawing.Size(112, 20);
			this._galleryTitleLabel.TabIndex = 0;
			this._galleryTitleLabel.Text = "Gallery Title:";
			this._galleryTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _galleryDescriptionLabel
			// 
			this._galleryDescriptionLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._galleryDescriptionLabel.Location = new System.Drawing.Point(8, 48);
			this._galleryDescriptionLabel.Name = "_galleryDescriptionLabel";
			this._galleryDescriptionLabel.Size = new System.Drawing.Size(112, 20);
			this._galleryDescriptionLabel.TabIndex = 1;
			this._galleryDescriptionLabel.Text = "Gallery Description:";
			this._galleryDescriptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _title
			// 
			this._title.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._title.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._title.Location = new System.Drawing.Point(120, 24);
			this._title.Name = "_title";
			this._title.Size = new System.Drawing.Size(200, 21);
			this._title.TabIndex = 0;
			this._title.Text = "My Website Gallery";
			// 
			// _description
			// 
			this._description.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._description.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._description.Location = new System.Drawing.Point(120, 48);
			this._description.Multiline = true;
			this._description.Name = "_description";
			this._description.Size = new System.Drawing.Size(200, 88);
			this._description.TabIndex = 1;
			this._description.Text = "";
			// 
			// _templateLabel
			// 
			this._templateLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._templateLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._templateLabel.Location = new System.Drawing.Point(328, 24);
			this._templateLabel.Name = "_templateLabel";
			this._templateLabel.Size = new System.Drawing.Size(88, 20);
			this._templateLabel.TabIndex = 4;
			this._templateLabel.Text = "Template:";
			this._templateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _templateName
			// 
			this._templateName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._templateName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._templateName.Location = new System.Drawing.Point(416, 24);
			this._templateName.Name = "_templateName";
			this._templateName.ReadOnly = true;
			this._templateName.Size = new System.Drawing.Size(128, 21);
			this._templateName.TabIndex = 5;
			this._templateName.TabStop = false;
			this._templateName.Text = "";
			// 
			// _launchGalleryBrowser
			// 
			this._launchGalleryBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._launchGalleryBrowser.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._launchGalleryBrowser.Location = new System.Drawing.Point(544, 24);
			this._launchGalleryBrowser.Name = "_launchGalleryBrowser";
			this._launchGalleryBrowser.Size = new System.Drawing.Size(24, 21);
			this._launchGalleryBrowser.TabIndex = 7;
			this._launchGalleryBrowser.Text = "...";
			this._launchGalleryBrowser.Click += new System.EventHandler(this._launchGalleryBrowser_Click);
			// 
			// _thumbnailWidth
			// 
			this._thumbnailWidth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._thumbnailWidth.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._thumbnailWidth.Location = new System.Drawing.Point(120, 144);
			this._thumbnailWidth.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
			this._thumbnailWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this._thumbnailWidth.Name = "_thumbnailWidth";
			this._thumbnailWidth.Size = new System.Drawing.Size(48, 21);
			this._thumbnailWidth.TabIndex = 2;
			this._thumbnailWidth.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
			// 
			// _thumbnailHeight
			// 
			this._thumbnailHeight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._thumbnailHeight.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._thumbnailHeight.Location = new System.Drawing.Point(216, 144);
			this._thumbnailHeight.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
			this._thumbnailHeight.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this._thumbnailHeight.Name = "_thumbnailHeight";
			this._thumbnailHeight.Size = new System.Drawing.Size(48, 21);
			this._thumbnailHeight.TabIndex = 3;
			this._thumbnailHeight.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
			// 
			// _thumbnailSizeLabel
			// 
			this._thumbnailSizeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._thumbnailSizeLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._thumbnailSizeLabel.Location = new System.Drawing.Point(8, 144);
			this._thumbnailSizeLabel.Name = "_thumbnailSizeLabel";
			this._thumbnailSizeLabel.Size = new System.Drawing.Size(112, 20);
			this._thumbnailSizeLabel.TabIndex = 9;
			this._thumbnailSizeLabel.Text = "Thumbnail Size:";
			this._thumbnailSizeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _thumbnailSizeWidthLabel
			// 
			this._thumbnailSizeWidthLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._thumbnailSizeWidthLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._thumbnailSizeWidthLabel.Location = new System.Drawing.Point(168, 144);
			this._thumbnailSizeWidthLabel.Name = "_thumbnailSizeWidthLabel";
			this._thumbnailSizeWidthLabel.Size = new System.Drawing.Size(48, 20);
			this._thumbnailSizeWidthLabel.TabIndex = 10;
			this._thumbnailSizeWidthLabel.Text = "width";
			this._thumbnailSizeWidthLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _thumbnailSizeHeightLabel
			// 
			this._thumbnailSizeHeightLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._thumbnailSizeHeightLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._thumbnailSizeHeightLabel.Location = new System.Drawing.Point(264, 144);
			this._thumbnailSizeHeightLabel.Name = "_thumbnailSizeHeightLabel";
			this._thumbnailSizeHeightLabel.Size = new System.Drawing.Size(56, 20);
			this._thumbnailSizeHeightLabel.TabIndex = 11;
			this._thumbnailSizeHeightLabel.Text = "height";
			this._thumbnailSizeHeightLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _percentLabel
			// 
			this._percentLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._percentLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._percentLabel.Location = new System.Drawing.Point(184, 200);
			this._percentLabel.Name = "_percentLabel";
			this._percentLabel.Size = new System.Drawing.Size(40, 20);
			this._percentLabel.TabIndex = 14;
			this._percentLabel.Text = "%";
			this._percentLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _imageQualityLabel
			// 
			this._imageQualityLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._imageQualityLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._imageQualityLabel.Location = new System.Drawing.Point(8, 200);
			this._imageQualityLabel.Name = "_imageQualityLabel";
			this._imageQualityLabel.Size = new System.Drawing.Size(112, 20);
			this._imageQualityLabel.TabIndex = 13;
			this._imageQualityLabel.Text = "Quality:";
			this._imageQualityLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _imageQuality
			// 
			this._imageQuality.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._imageQuality.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._imageQuality.Location = new System.Drawing.Point(120, 200);
			this._imageQuality.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this._imageQuality.Name = "_imageQuality";
			this._imageQuality.Size = new System.Drawing.Size(64, 21);
			this._imageQuality.TabIndex = 6;
			this._imageQuality.Value = new decimal(new int[] {
            70,
            0,
            0,
            0});
			// 
			// _backgroundColour
			// 
			this._backgroundColour.Colour = System.Drawing.Color.White;
			this._backgroundColour.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._backgroundColour.Location = new System.Drawing.Point(96, 24);
			this._backgroundColour.Name = "_backgroundColour";
			this._backgroundColour.Size = new System.Drawing.Size(104, 21);
			this._backgroundColour.TabIndex = 0;
			// 
			// _backgroundColourLabel
			// 
			this._backgroundColourLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._backgroundColourLabel.Location = new System.Drawing.Point(16, 24);
			this._backgroundColourLabel.Name = "_backgroundColourLabel";
			this._backgroundColourLabel.Size = new System.Drawing.Size(80, 21);
			this._backgroundColourLabel.TabIndex = 52;
			this._backgroundColourLabel.Text = "Background:";
			this._backgroundColourLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _backgroundSelectionButton
			// 
			this._backgroundSelectionButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._backgroundSelectionButton.Location = new System.Drawing.Point(200, 24);
			this._backgroundSelectionButton.Name = "_backgroundSelectionButton";
			this._backgroundSelectionButton.Size = new System.Drawing.Size(24, 21);
			this._backgroundSelectionButton.TabIndex = 1;
			this._backgroundSelectionButton.Text = "...";
			this._backgroundSelectionButton.Click += new System.EventHandler(this._backgroundSelectionButton_Click);
			// 
			// _titleColour
			// 
			this._titleColour.Colour = System.Drawing.Color.Black;
			this._titleColour.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._titleColour.Location = new System.Drawing.Point(96, 48);
			this._titleColour.Name = "_titleColour";
			this._titleColour.Size = new System.Drawing.Size(104, 21);
			this._titleColour.TabIndex = 2;
			// 
			// _titleColourLabel
			// 
			this._titleColourLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._titleColourLabel.Location = new System.Drawing.Point(16, 48);
			this._titleColourLabel.Name = "_titleColourLabel";
			this._titleColourLabel.Size = new System.Drawing.Size(80, 21);
			this._titleColourLabel.TabIndex = 55;
			this._titleColourLabel.Text = "Title:";
			this._titleColourLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _titleSelectionButton
			// 
			this._titleSelectionButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._titleSelectionButton.Location = new System.Drawing.Point(200, 48);
			this._titleSelectionButton.Name = "_titleSelectionButton";
			this._titleSelectionButton.Size = new System.Drawing.Size(24, 21);
			this._titleSelectionButton.TabIndex = 3;
			this._titleSelectionButton.Text = "...";
			this._titleSelectionButton.Click += new System.EventHandler(this._titleSelectionButton_Click);
			// 
			// _descriptionColour
			// 
			this._descriptionColour.Colour = System.Drawing.Color.Black;
			this._descriptionColour.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._descriptionColour.Location = new System.Drawing.Point(96, 72);
			this._descriptionColour.Name = "_descriptionColour";
			this._descriptionColour.Size = new System.Drawing.Size(104, 21);
			this._descriptionColour.TabIndex = 4;
			// 
			// _descriptionColourLabel
			// 
			this._descriptionColourLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._descriptionColourLabel.Location = new System.Drawing.Point(16, 72);
			this._descriptionColourLabel.Name = "_descriptionColourLabel";
			this._descriptionColourLabel.Size = new System.Drawing.Size(80, 21);
			this._descriptionColourLabel.TabIndex = 58;
			this._descriptionColourLabel.Text = "Description:";
			this._descriptionColourLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _descriptionSelectionButton
			// 
			this._descriptionSelectionButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._descriptionSelectionButton.Location = new System.Drawing.Point(200, 72);
			this._descriptionSelectionButton.Name = "_descriptionSelectionButton";
			this._descriptionSelectionButton.Size = new System.Drawing.Size(24, 21);
			this._descriptionSelectionButton.TabIndex = 5;
			this._descriptionSelectionButton.Text = "...";
			this._descriptionSelectionButton.Click += new System.EventHandler(this._descriptionSelectionButton_Click);
			// 
			// _textColourLabel
			// 
			this._textColourLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._textColourLabel.Location = new System.Drawing.Point(16, 96);
			this._textColourLabel.Name = "_textColourLabel";
			this._textColourLabel.Size = new System.Drawing.Size(80, 21);
			this._textColourLabel.TabIndex = 61;
			this._textColourLabel.Text = "Text:";
			this._textColourLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _textColour
			// 
			this._textColour.Colour = System.Drawing.Color.Black;
			this._textColour.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._textColour.Location = new System.Drawing.Point(96, 96);
			this._textColour.Name = "_textColour";
			this._textColour.Size = new System.Drawing.Size(104, 21);
			this._textColour.TabIndex = 6;
			// 
			// _textSelectionButton
			// 
			this._textSelectionButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._textSelectionButton.Location = new System.Drawing.Point(200, 96);
			this._textSelectionButton.Name = "_textSelectionButton";
			this._textSelectionButton.Size = new System.Drawing.Size(24, 21);
			this._textSelectionButton.TabIndex = 7;
			this._textSelectionButton.Text = "...";
			this._textSelectionButton.Click += new System.EventHandler(this._textSelectionButton_Click);
			// 
			// _homepageUrl
			// 
			this._homepageUrl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._homepageUrl.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._homepageUrl.Location = new System.Drawing.Point(416, 48);
			this._homepageUrl.Name = "_homepageUrl";
			this._homepageUrl.Size = new System.Drawing.Size(152, 21);
			this._homepageUrl.TabIndex = 8;
			this._homepageUrl.Text = "";
			// 
			// _homepageUrlLabel
			// 
			this._homepageUrlLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._homepageUrlLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._homepageUrlLabel.Location = new System.Drawing.Point(328, 48);
			this._homepageUrlLabel.Name = "_homepageUrlLabel";
			this._homepageUrlLabel.Size = new System.Drawing.Size(88, 20);
			this._homepageUrlLabel.TabIndex = 64;
			this._homepageUrlLabel.Text = "Homepage Url:";
			this._homepageUrlLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _imageSizeHeightLabel
			// 
			this._imageSizeHeightLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._imageSizeHeightLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._imageSizeHeightLabel.Location = new System.Drawing.Point(264, 168);
			this._imageSizeHeightLabel.Name = "_imageSizeHeightLabel";
			this._imageSizeHeightLabel.Size = new System.Drawing.Size(56, 20);
			this._imageSizeHeightLabel.TabIndex = 70;
			this._imageSizeHeightLabel.Text = "height";
			this._imageSizeHeightLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _imageSizeWidthLabel
			// 
			this._imageSizeWidthLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._imageSizeWidthLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._imageSizeWidthLabel.Location = new System.Drawing.Point(168, 168);
			this._imageSizeWidthLabel.Name = "_imageSizeWidthLabel";
			this._imageSizeWidthLabel.Size = new System.Drawing.Size(48, 20);
			this._imageSizeWidthLabel.TabIndex = 69;
			this._imageSizeWidthLabel.Text = "width";
			this._imageSizeWidthLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _imageSizeLabel
			// 
			this._imageSizeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._imageSizeLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._imageSizeLabel.Location = new System.Drawing.Point(8, 168);
			this._imageSizeLabel.Name = "_imageSizeLabel";
			this._imageSizeLabel.Size = new System.Drawing.Size(112, 20);
			this._imageSizeLabel.TabIndex = 68;
			this._imageSizeLabel.Text = "Image Size:";
			this._imageSizeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _imageHeight
			// 
			this._imageHeight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._imageHeight.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._imageHeight.Location = new System.Drawing.Point(216, 168);
			this._imageHeight.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
			this._imageHeight.Minimum = new decimal(new int[] {
            50,
            0,
            0,
            0});
			this._imageHeight.Name = "_imageHeight";
			this._imageHeight.Size = new System.Drawing.Size(48, 21);
			this._imageHeight.TabIndex = 5;
			this._imageHeight.Value = new decimal(new int[] {
            500,
            0,
            0,
            0});
			// 
			// _imageWidth
			// 
			this._imageWidth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._imageWidth.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._imageWidth.Location = new System.Drawing.Point(120, 168);
			this._imageWidth.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
			this._imageWidth.Minimum = new decimal(new int[] {
            50,
            0,
            0,
            0});
			this._imageWidth.Name = "_imageWidth";
			this._imageWidth.Size = new System.Drawing.Size(48, 21);
			this._imageWidth.TabIndex = 4;
			this._imageWidth.Value = new decimal(new int[] {
            500,
            0,
            0,
            0});
			// 
			// _galleryColoursGroup
			// 
			this._galleryColoursGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._galleryColoursGroup.Controls.Add(this._descriptionColour);
			this._galleryColoursGroup.Controls.Add(this._descriptionColourLabel);
			this._galleryColoursGroup.Controls.Add(this._descriptionSelectionButton);
			this._galleryColoursGroup.Controls.Add(this._textColourLabel);
			this._galleryColoursGroup.Controls.Add(this._textColour);
			this._galleryColoursGroup.Controls.Add(this._textSelectionButton);
			this._galleryColoursGroup.Controls.Add(this._backgroundColourLabel);
			this._galleryColoursGroup.Controls.Add(this._backgroundSelectionButton);
			this._galleryColoursGroup.Controls.Add(this._titleColour);
			this._galleryColoursGroup.Controls.Add(this._titleColourLabel);
			this._galleryColoursGroup.Controls.Add(this._titleSelectionButton);
			this._galleryColoursGroup.Controls.Add(this._backgroundColour);
			this._galleryColoursGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._galleryColoursGroup.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._galleryColoursGroup.Location = new System.Drawing.Point(328, 80);
			this._galleryColoursGroup.Name = "_galleryColoursGroup";
			this._galleryColoursGroup.Size = new System.Drawing.Size(240, 136);
			this._galleryColoursGroup.TabIndex = 71;
			this._galleryColoursGroup.TabStop = false;
			this._galleryColoursGroup.Text = "Gallery Colours";
			// 
			// _optionDescriptionLabel
			// 
			this._optionDescriptionLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._optionDescriptionLabel.Location = new System.Drawing.Point(8, 64);
			this._optionDescriptionLabel.Name = "_optionDescriptionLabel";
			this._optionDescriptionLabel.Size = new System.Drawing.Size(112, 20);
			this._optionDescriptionLabel.TabIndex = 72;
			this._optionDescriptionLabel.Text = "(optional)";
			this._optionDescriptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// EnterWebsiteGallerySettingsPage
			// 
			this.Controls.Add(this._optionDescriptionLabel);
			this.Controls.Add(this._galleryColoursGroup);
			this.Controls.Add(this._imageSizeHeightLabel);
			this.Controls.Add(this._imageSizeWidthLabel);
			this.Controls.Add(this._imageSizeLabel);
			this.Controls.Add(this._imageHeight);
			this.Controls.Add(this._imageWidth);
			this.Controls.Add(this._homepageUrl);
			this.Controls.Add(this._homepageUrlLabel);
			this.Controls.Add(this._percentLabel);
			this.Controls.Add(this._imageQualityLabel);
			this.Controls.Add(this._imageQuality);
			this.Controls.Add(this._thumbnailSizeHeightLabel);
			this.Controls.Add(this._thumbnailSizeWidthLabel);
			this.Controls.Add(this._thumbnailSizeLabel);
			this.Controls.Add(this._thumbnailHeight);
			this.Controls.Add(this._thumbnailWidth);
			this.Controls.Add(this._launchGalleryBrowser);
			this.Controls.Add(this._templateName);
			this.Controls.Add(this._templateLabel);
			this.Controls.Add(this._description);
			this.Controls.Add(this._title);
			this.Controls.Add(this._galleryDescriptionLabel);
			this.Controls.Add(this._galleryTitleLabel);
			this.Name = "EnterWebsiteGallerySettingsPage";
			this.Size = new System.Drawing.Size(576, 232);
			((System.ComponentModel.ISupportInitialize)(this._thumbnailWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._thumbnailHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._imageQuality)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._imageHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._imageWidth)).EndInit();
			this._galleryColoursGroup.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// A new dialog is created on each click, and its Template value is copied back into the
		/// read-only textbox.
		/// </summary>
		private void _launchGalleryBrowser_Click(object sender, EventArgs e)
		{
			HTMLGalleryTemplateDialog dlg = new HTMLGalleryTemplateDialog();
			// The dialog opens on the current template. If the user cancels, the previous name is
			// kept.
			dlg.Template = _templateName.Text;

			if (dlg.ShowDialog() == DialogResult.OK)
			{
				_templateName.Text = dlg.Template;
			}
		}

		private void _backgroundSelectionButton_Click(object sender, EventArgs e)
		{
			ColourPickerDialog picker = new ColourPickerDialog();
			// The picker is seeded with the current colour. Only OK writes the choice back, so
			// cancelling leaves the colour unchanged.
			picker.Colour = _backgroundColour.Colour;
			if (picker.ShowDialog() == DialogResult.OK)
			{
				_backgroundColour.Colour = picker.Colour;
			}
		}

		/// <summary>
		/// Works like the background handler but for the title colour: the picker is seeded with
		/// the current colour, and the choice is written back only on OK.
		/// </summary>
		private void _titleSelectionButton_Click(object sender, EventArgs e)
		{
			ColourPickerDialog picker = new ColourPickerDialog();
			picker.Colour = _titleColour.Colour;
			if (picker.ShowDialog() == DialogResult.OK)
			{
				_titleColour.Colour = picker.Colour;
			}
		}

		/// <summary>
		/// Works the same way for the description colour, and a cancel leaves it unchanged.
		/// </summary>
		private void _descriptionSelectionButton_Click(object sender, EventArgs e)
		{
			ColourPickerDialog picker = new ColourPickerDialog();
			picker.Colour = _descriptionColour.Colour;
			if (picker.ShowDialog() == DialogResult.OK)
			{
				_descriptionColour.Colour = picker.Colour;
			}
		}

		/// <summary>
		/// Works the same way for the body text colour.
		/// </summary>
		private void _textSelectionButton_Click(object sender, EventArgs e)
		{
			ColourPickerDialog picker = new ColourPickerDialog();
			picker.Colour = _textColour.Colour;
			if (picker.ShowDialog() == DialogResult.OK)
			{
				_textColour.Colour = picker.Colour;
			}
		}
	}
}
