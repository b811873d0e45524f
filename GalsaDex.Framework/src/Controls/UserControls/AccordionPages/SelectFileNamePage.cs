/*
 * Collects how a batch of images should be named, through two alternative panels placed on the
 * same spot: a basic panel with three radio choices, and an advanced panel holding a prefix, mid
 * text, suffix and number settings. The two links swap the panels, and the visible panel decides
 * which Next button and which checks apply. Most checkbox and radio changes run
 * UpdateControlsState, so each input is enabled only while its option is chosen. A Next handler
 * either shows a message box and stays on the page, or marks the page icon OK and raises the
 * next-page event. Back raises the back-page event without any check, and callers read or set
 * every choice through the public properties, which map directly onto the controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GalsaDex.Framework.Controls.UserControls.AccordionPages
{
	/// <summary>
	/// Wizard page offering a simple panel and an advanced panel of naming options; only one panel
	/// is visible at a time.
	/// </summary>
	public class SelectFileNamePage : AccordionPage
	{
		/// <summary>
		/// Shares its location and size with _advancedControls, so only one of the two panels is
		/// ever meant to be visible at a time.
		/// </summary>
		private System.Windows.Forms.Panel _basicControls;
		private System.Windows.Forms.PictureBox _advancedIcon;
		private System.Windows.Forms.LinkLabel _showAdvancedLink;
		private System.Windows.Forms.Panel _advancedControls;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.LinkLabel _hideAdvancedLink;
		private System.Windows.Forms.RadioButton _renameImagesWithNumber;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox _simpleFileName;
		private System.Windows.Forms.RadioButton _renameImagesWithSuffix;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox _simpleSuffix;
		private System.Windows.Forms.GroupBox _customNameGroup;
		private System.Windows.Forms.Label _digitsLabel;
		/// <summary>
		/// Limited to 1 through 99 and starts at 5.
		/// </summary>
		private System.Windows.Forms.NumericUpDown _padding;
		private System.Windows.Forms.TextBox _prefix;
		private System.Windows.Forms.Label _prefixLabel;
		private System.Windows.Forms.Label _filenameMessage;
		/// <summary>
		/// Starts at 1 and, like _padding, is disabled until _includeNumber is checked.
		/// </summary>
		private System.Windows.Forms.NumericUpDown _startingNumber;
		private System.Windows.Forms.TextBox _midText;
		private System.Windows.Forms.Label _midTextLabel;
		private System.Windows.Forms.TextBox _suffix;
		private System.Windows.Forms.Label _suffixLabel;
		private System.Windows.Forms.CheckBox _includeNumber;
		/// <summary>
		/// Starts checked, so the advanced defaults pass AreSettingsValid even though
		/// _includeNumber starts unchecked.
		/// </summary>
		private System.Windows.Forms.CheckBox _includeOriginalFilename;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label _paddingLabel;
		private System.Windows.Forms.RadioButton _customFilename;
		/// <summary>
		/// Paired with _customFilename, which starts checked. This button has no handler of its own
		/// and relies on _customFilename's CheckedChanged to refresh the enabled states.
		/// </summary>
		private System.Windows.Forms.RadioButton _originalFilename;
		private System.Windows.Forms.PictureBox _renameWithNumberHelp;
		private System.Windows.Forms.PictureBox _keepOriginalNameWithSuffixHelp;
		private System.Windows.Forms.Button _basicBack;
		private System.Windows.Forms.Button _basicNext;
		private System.Windows.Forms.RadioButton _keepOriginalFileName;
		private System.Windows.Forms.Button _advancedBack;
		private System.Windows.Forms.Button _advancedNext;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;

		#region ---------- Constructor ----------

		public SelectFileNamePage()
		{
			// Uses a fixed prompt as the title. The other constructor lets the caller supply the
			// title instead.
			this.Constructor("Please select how the images should be named");
		}

		public SelectFileNamePage(string title)
		{
			this.Constructor(title);
		}

		/// <summary>
		/// Shared by both constructors so the designer setup, title and initial enabled states
		/// always happen together.
		/// </summary>
		private void Constructor(string title)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.Title = title;
			// Must follow InitializeComponent, since the controls it reads are created there; it
			// also aligns the enabled states with the designer's default choices.
			UpdateControlsState();
		}

		#endregion


		#region ---------- Event Handlers ----------

		/// <summary>
		/// The two links swap the panels; the visible panel is what UseSimpleSettings reports.
		/// </summary>
		private void _hideAdvancedLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			_advancedControls.Visible = false;
			_basicControls.Visible = true;
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			// Mono leaves a hidden panel where it was when the page is resized, so the panel shown
			// is given the page below its top, as both panels' anchors ask.
			Control shown = _basicControls.Visible ? _basicControls : _advancedControls;
			// At the designer size of 659 by 373, with the panel at Top 24, this gives 659 by 349,
			// which is exactly the panels' designer size.
			shown.Size = new Size(ClientSize.Width, ClientSize.Height - shown.Top);
		}

		private void _showAdvancedLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Switching panels copies nothing between them, because each panel's choices live in
			// separate controls read by separate properties.
			_advancedControls.Visible = true;
			_basicControls.Visible = false;
		}

		private void _basicNext_Click(object sender, System.EventArgs e)
		{
			// An empty suffix would leave the output name identical to the original, so the basic
			// page refuses to continue. The numbered option is not checked here.
			if (_renameImagesWithSuffix.Checked && _simpleSuffix.Text.Length == 0)
			{
				// The message box is modal. The icon is left unchanged and no event is raised, so
				// the user stays on the page.
				MessageBox.Show(
					"You need to enter a file name suffix before you can continue.", 
					this.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
			{
				// The page icon is marked OK before handlers of the next-page event run.
				this.ChangeIcon(PageIcon.OK);
				OnNextPageClicked();
			}
		}

		private void _advancedNext_Click(object sender, System.EventArgs e)
		{
			// On failure AreSettingsValid has already shown its message, so nothing more happens
			// here.
			if (this.AreSettingsValid())
			{
				this.ChangeIcon(PageIcon.OK);
				OnNextPageClicked();
			}
		}

		private bool AreSettingsValid()
		{
			// Only the advanced custom-name mode is checked. With neither the number nor the
			// original name included, every output would get the same name.
			if (this.UseSimpleSettings == false && _customFilename.Checked)
			{
				// For example, with prefix "A", mid text "" and suffix "_Processed", every image
				// would become "A_Processed".
				if (_includeNumber.Checked == false && _includeOriginalFilename.Checked == false)
				{
					MessageBox.Show(
						"These settings mean that all output file names will be the same. You need to include either/both the original file name and a number.", 
						this.Title, 
						MessageBoxButtons.OK, 
						MessageBoxIcon.Information);
					return false;
				}
			}
			return true; // valid
		}

		private void _basicBack_Click(object sender, System.EventArgs e)
		{
			// Going back performs no validation, so settings that are currently invalid can be
			// left behind and returned to later.
			this.OnBackPageClicked();
		}

		private void _advancedBack_Click(object sender, System.EventArgs e)
		{
			this.OnBackPageClicked();
		}

		private void _renameImagesWithSuffix_CheckedChanged(object sender, System.EventArgs e)
		{
			UpdateControlsState();
		}

		private void _renameImagesWithNumber_CheckedChanged(object sender, System.EventArgs e)
		{
			UpdateControlsState();
		}

		private void _simpleFileName_TextChanged(object sender, System.EventArgs e)
		{
			UpdateControlsState();
		}

		private void _simpleSuffix_TextChanged(object sender, System.EventArgs e)
		{
			UpdateControlsState();
		}

		/// <summary>
		/// This radio button is wired through Click rather than CheckedChanged. Selecting it still
		/// unchecks a sibling, whose CheckedChanged handler refreshes the state too.
		/// </summary>
		private void _keepOriginalFileName_Click(object sender, System.EventArgs e)
		{
			UpdateControlsState();
		}

		private void _customFilename_CheckedChanged(object sender, System.EventArgs e)
		{
			UpdateControlsState();
		}

		private void _includeNumber_CheckedChanged(object sender, System.EventArgs e)
		{
			UpdateControlsState();
		}

		private void _keepOriginalNameWithSuffixHelp_Click(object sender, System.EventArgs e)
		{
			// The key string is passed straight to the base page's help handling, so it must match
			// whatever that handling expects.
			OnHelpPointClicked("keepOriginalNameWithSuffix");
		}

		private void _renameWithNumberHelp_Click(object sender, System.EventArgs e)
		{
			OnHelpPointClicked("renameWithNumber");
		}

		#endregion


		#region ---------- Misc methods ----------
	
		/// <summary>
		/// Each input is enabled only while the option that uses it is selected. It reads only
		/// checkbox and radio states, so the text-changed handlers that call it change nothing.
		/// </summary>
		private void UpdateControlsState()
		{
			// Disabling the group also disables every control inside it. The number inputs
			// therefore look disabled whenever the custom option is off, whatever _includeNumber
			// says.
			_customNameGroup.Enabled = _customFilename.Checked;
			// With the designer defaults, the number is unchecked, so the starting number and
			// padding start disabled.
			_startingNumber.Enabled = _includeNumber.Checked;
			_padding.Enabled = _includeNumber.Checked;
			_paddingLabel.Enabled = _includeNumber.Checked;
			_digitsLabel.Enabled = _includeNumber.Checked;
			_simpleSuffix.Enabled = _renameImagesWithSuffix.Checked;
			// When the keep-original option is chosen, neither simple text box is used, and both
			// end up disabled.
			_simpleFileName.Enabled = _renameImagesWithNumber.Checked;
		}


		#endregion



		#region ---------- Properties ----------

		public bool KeepOriginalFilename
		{
			get { return _originalFilename.Checked; }
			// Both radio buttons are set explicitly, because setting Checked to false never
			// selects the other button.
			set 
			{ 	
				_originalFilename.Checked = value;
				// Setting _customFilename raises its CheckedChanged, which refreshes the enabled
				// state of the custom-name group.
				_customFilename.Checked = !_originalFilename.Checked;
			}
		}

		public string Prefix
		{
			get { return _prefix.Text; }
			set { _prefix.Text = value; }
		}

		public string MidText
		{
			get { return _midText.Text; }
			set { _midText.Text = value; }
		}

		public string Suffix
		{
			get { return _suffix.Text; }
			set { _suffix.Text = value; }
		}

		public bool IncludeOriginalFilename
		{
			get { return _includeOriginalFilename.Checked; }
			set { _includeOriginalFilename.Checked = value; }
		}

		public bool IncludeNumber
		{
			get { return _includeNumber.Checked; }
			set { _includeNumber.Checked = value; }
		}

		public int StartingNumber
		{
			get { return (int)_startingNumber.Value; }
			// Values outside the control's Minimum and Maximum throw ArgumentOutOfRangeException.
			set { _startingNumber.Value = (decimal)value; }
		}

		/// <summary>
		/// The control allows 1 to 99 digits; assigning a value outside that range throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public int PaddingToNumberOfDigits
		{
			get { return (int)_padding.Value; }
			set { _padding.Value = (decimal)value; }
		}

		/// <summary>
		/// The advanced panel is always the inverse of the basic panel. Control.Visible reads false
		/// while any parent is hidden, so this property reports false before the page is shown.
		/// </summary>
		public bool UseSimpleSettings
		{
			get { return _basicControls.Visible; }
			set 
			{ 
				_basicControls.Visible = value;
				_advancedControls.Visible = !value;
			}
		}

		public string SimpleFileName
		{
			get { return _simpleFileName.Text; }
			set { _simpleFileName.Text = value; }
		}

		public string SimpleSuffix
		{
			get { return _simpleSuffix.Text; }
			set { _simpleSuffix.Text = value; }
		}

		/// <summary>
		/// Setting one of the three basic radio buttons to true unchecks the other two, since they
		/// share _basicControls. Setting one to false leaves none of them selected.
		/// </summary>
		public bool RenameImagesWithSuffix
		{
			get { return _renameImagesWithSuffix.Checked; }
			set { _renameImagesWithSuffix.Checked = value; }
		}

		public bool RenameImagesWithNumber
		{
			get { return _renameImagesWithNumber.Checked; }
			set { _renameImagesWithNumber.Checked = value; }
		}

		public bool SimpleKeepOriginalFilename 
		{
			get { return _keepOriginalFileName.Checked; }
			// Because this button listens to Click, setting it in code relies on a sibling's
			// CheckedChanged to refresh the enabled states.
			set { _keepOriginalFileName.Checked = value; }
		}
		

		#endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components field stays null here, because InitializeComponent never assigns it.
			// The child controls are disposed through base.Dispose.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectFileNamePage));
			this._basicControls = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this._advancedIcon = new System.Windows.Forms.PictureBox();
			this._showAdvancedLink = new System.Windows.Forms.LinkLabel();
			this._keepOriginalFileName = new System.Windows.Forms.RadioButton();
			this._basicBack = new System.Windows.Forms.Button();
			this._basicNext = new System.Windows.Forms.Button();
			this._renameWithNumberHelp = new System.Windows.Forms.PictureBox();
			this._keepOriginalNameWithSuffixHelp = new System.Windows.Forms.PictureBox();
			this.label3 = new System.Windows.Forms.Label();
			this._simpleSuffix = new System.Windows.Forms.TextBox();
			this._renameImagesWithSuffix = new System.Windows.Forms.RadioButton();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this._simpleFileName = new System.Windows.Forms.TextBox();
			this._renameImagesWithNumber = new System.Windows.Forms.RadioButton();
			this._advancedControls = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this._hideAdvancedLink = new System.Windows.Forms.LinkLabel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this._advancedBack = new System.Windows.Forms.Button();
			this._advancedNext = new System.Windows.Forms.Button();
			this._customNameGroup = new System.Windows.Forms.GroupBox();
			this._digitsLabel = new System.Windows.Forms.Label();
			this._padding = new System.Windows.Forms.NumericUpDown();
			this._prefix = new System.Windows.Forms.TextBox();
			this._prefixLabel = new System.Windows.Forms.Label();
			this._filenameMessage = new System.Windows.Forms.Label();
			this._startingNumber = new System.Windows.Forms.NumericUpDown();
			this._midText = new System.Windows.Forms.TextBox();
			this._midTextLabel = new System.Windows.Forms.Label();
			this._suffix = new System.Windows.Forms.TextBox();
			this._suffixLabel = new System.Windows.Forms.Label();
			this._includeNumber = new System.Windows.Forms.CheckBox();
			this._includeOriginalFilename = new System.Windows.Forms.CheckBox();
			this.label4 = new System.Windows.Forms.Label();
			this._paddingLabel = new System.Windows.Forms.Label();
			this._customFilename = new System.Windows.Forms.RadioButton();
			this._originalFilename = new System.Windows.Forms.RadioButton();
			this._basicControls.SuspendLayout();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._advancedIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._renameWithNumberHelp)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._keepOriginalNameWithSuffixHelp)).BeginInit();
			this._advancedControls.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this._customNameGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._padding)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._startingNumber)).BeginInit();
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
			// _basicControls
			// 
			this._basicControls.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._basicControls.Controls.Add(this.panel2);
			this._basicControls.Controls.Add(this._keepOriginalFileName);
			this._basicControls.Controls.Add(this._basicBack);
			this._basicControls.Controls.Add(this._basicNext);
			this._basicControls.Controls.Add(this._renameWithNumberHelp);
			this._basicControls.Controls.Add(this._keepOriginalNameWithSuffixHelp);
			this._basicControls.Controls.Add(this.label3);
			this._basicControls.Controls.Add(this._simpleSuffix);
			this._basicControls.Controls.Add(this._renameImagesWithSuffix);
			this._basicControls.Controls.Add(this.label2);
			this._basicControls.Controls.Add(this.label1);
			this._basicControls.Controls.Add(this._simpleFileName);
			this._basicControls.Controls.Add(this._renameImagesWithNumber);
			this._basicControls.Location = new System.Drawing.Point(0, 24);
			this._basicControls.Name = "_basicControls";
			this._basicControls.Size = new System.Drawing.Size(659, 349);
			this._basicControls.TabIndex = 2;
			// 
			// panel2
			// 
			this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.panel2.BackColor = System.Drawing.SystemColors.Info;
			this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel2.Controls.Add(this._advancedIcon);
			this.panel2.Controls.Add(this._showAdvancedLink);
			this.panel2.Location = new System.Drawing.Point(21, 302);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(200, 28);
			this.panel2.TabIndex = 52;
			// 
			// _advancedIcon
			// 
			this._advancedIcon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._advancedIcon.Image = ((System.Drawing.Image)(resources.GetObject("_advancedIcon.Image")));
			this._advancedIcon.Location = new System.Drawing.Point(5, 5);
			this._advancedIcon.Name = "_advancedIcon";
			this._advancedIcon.Size = new System.Drawing.Size(16, 16);
			this._advancedIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this._advancedIcon.TabIndex = 26;
			this._advancedIcon.TabStop = false;
			// 
			// _showAdvancedLink
			// 
			this._showAdvancedLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._showAdvancedLink.AutoSize = true;
			this._showAdvancedLink.Location = new System.Drawing.Point(23, 6);
			this._showAdvancedLink.Name = "_showAdvancedLink";
			this._showAdvancedLink.Size = new System.Drawing.Size(164, 13);
			this._showAdvancedLink.TabIndex = 25;
			this._showAdvancedLink.TabStop = true;
			this._showAdvancedLink.Text = "Show advanced filename options";
			this._showAdvancedLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._showAdvancedLink_LinkClicked);
			// 
			// _keepOriginalFileName
			// 
			this._keepOriginalFileName.AutoSize = true;
			this._keepOriginalFileName.Location = new System.Drawing.Point(22, 172);
			this._keepOriginalFileName.Name = "_keepOriginalFileName";
			this._keepOriginalFileName.Size = new System.Drawing.Size(160, 17);
			this._keepOriginalFileName.TabIndex = 51;
			this._keepOriginalFileName.Text = "Keep original photo filename";
			this._keepOriginalFileName.UseVisualStyleBackColor = true;
			this._keepOriginalFileName.Click += new System.EventHandler(this._keepOriginalFileName_Click);
			// 
			// _basicBack
			// 
			this._basicBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._basicBack.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this._basicBack.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._basicBack.ImageIndex = 15;
			this._basicBack.ImageList = this._icons;
			this._basicBack.Location = new System.Drawing.Point(471, 314);
			this._basicBack.Name = "_basicBack";
			this._basicBack.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
			this._basicBack.Size = new System.Drawing.Size(87, 28);
			this._basicBack.TabIndex = 50;
			this._basicBack.Text = "Back";
			this._basicBack.Click += new System.EventHandler(this._basicBack_Click);
			// 
			// _basicNext
			// 
			this._basicNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._basicNext.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this._basicNext.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._basicNext.ImageIndex = 5;
			this._basicNext.ImageList = this._icons;
			this._basicNext.Location = new System.Drawing.Point(564, 314);
			this._basicNext.Name = "_basicNext";
			this._basicNext.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
			this._basicNext.Size = new System.Drawing.Size(87, 28);
			this._basicNext.TabIndex = 49;
			this._basicNext.Text = "Next";
			this._basicNext.Click += new System.EventHandler(this._basicNext_Click);
			// 
			// _renameWithNumberHelp
			// 
			this._renameWithNumberHelp.Cursor = System.Windows.Forms.Cursors.Hand;
			this._renameWithNumberHelp.Image = ((System.Drawing.Image)(resources.GetObject("_renameWithNumberHelp.Image")));
			this._renameWithNumberHelp.Location = new System.Drawing.Point(436, 106);
			this._renameWithNumberHelp.Name = "_renameWithNumberHelp";
			this._renameWithNumberHelp.Size = new System.Drawing.Size(16, 16);
			this._renameWithNumberHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this._renameWithNumberHelp.TabIndex = 35;
			this._renameWithNumberHelp.TabStop = false;
			this._renameWithNumberHelp.Click += new System.EventHandler(this._renameWithNumberHelp_Click);
			// 
			// _keepOriginalNameWithSuffixHelp
			// 
			this._keepOriginalNameWithSuffixHelp.Cursor = System.Windows.Forms.Cursors.Hand;
			this._keepOriginalNameWithSuffixHelp.Image = ((System.Drawing.Image)(resources.GetObject("_keepOriginalNameWithSuffixHelp.Image")));
			this._keepOriginalNameWithSuffixHelp.Location = new System.Drawing.Point(487, 31);
			this._keepOriginalNameWithSuffixHelp.Name = "_keepOriginalNameWithSuffixHelp";
			this._keepOriginalNameWithSuffixHelp.Size = new System.Drawing.Size(16, 16);
			this._keepOriginalNameWithSuffixHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this._keepOriginalNameWithSuffixHelp.TabIndex = 34;
			this._keepOriginalNameWithSuffixHelp.TabStop = false;
			this._keepOriginalNameWithSuffixHelp.Click += new System.EventHandler(this._keepOriginalNameWithSuffixHelp_Click);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(147, 61);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(270, 13);
			this.label3.TabIndex = 33;
			this.label3.Text = "for example: DSC2001.jpg -> DSC2001_Processed.jpg";
			// 
			// _simpleSuffix
			// 
			this._simpleSuffix.Location = new System.Drawing.Point(310, 29);
			this._simpleSuffix.Name = "_simpleSuffix";
			this._simpleSuffix.Size = new System.Drawing.Size(171, 21);
			this._simpleSuffix.TabIndex = 32;
			this._simpleSuffix.Text = "_Processed";
			this._simpleSuffix.TextChanged += new System.EventHandler(this._simpleSuffix_TextChanged);
			// 
			// _renameImagesWithSuffix
			// 
			this._renameImagesWithSuffix.AutoSize = true;
			this._renameImagesWithSuffix.Checked = true;
			this._renameImagesWithSuffix.Location = new System.Drawing.Point(22, 31);
			this._renameImagesWithSuffix.Name = "_renameImagesWithSuffix";
			this._renameImagesWithSuffix.Size = new System.Drawing.Size(288, 17);
			this._renameImagesWithSuffix.TabIndex = 31;
			this._renameImagesWithSuffix.TabStop = true;
			this._renameImagesWithSuffix.Text = "Keep the original filename and add the following suffix:";
			this._renameImagesWithSuffix.UseVisualStyleBackColor = true;
			this._renameImagesWithSuffix.CheckedChanged += new System.EventHandler(this._renameImagesWithSuffix_CheckedChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(147, 133);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(338, 13);
			this.label2.TabIndex = 30;
			this.label2.Text = "for example: Photo00001.jpg, Photo00002.jpg, Photo00003.jpg, etc";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(324, 108);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(110, 13);
			this.label1.TabIndex = 29;
			this.label1.Text = "followed by a number";
			// 
			// _simpleFileName
			// 
			this._simpleFileName.Enabled = false;
			this._simpleFileName.Location = new System.Drawing.Point(150, 104);
			this._simpleFileName.Name = "_simpleFileName";
			this._simpleFileName.Size = new System.Drawing.Size(171, 21);
			this._simpleFileName.TabIndex = 28;
			this._simpleFileName.Text = "Photo";
			this._simpleFileName.TextChanged += new System.EventHandler(this._simpleFileName_TextChanged);
			// 
			// _renameImagesWithNumber
			// 
			this._renameImagesWithNumber.AutoSize = true;
			this._renameImagesWithNumber.Location = new System.Drawing.Point(22, 106);
			this._renameImagesWithNumber.Name = "_renameImagesWithNumber";
			this._renameImagesWithNumber.Size = new System.Drawing.Size(127, 17);
			this._renameImagesWithNumber.TabIndex = 27;
			this._renameImagesWithNumber.Text = "Rename all images as";
			this._renameImagesWithNumber.UseVisualStyleBackColor = true;
			this._renameImagesWithNumber.CheckedChanged += new System.EventHandler(this._renameImagesWithNumber_CheckedChanged);
			// 
			// _advancedControls
			// 
			this._advancedControls.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._advancedControls.Controls.Add(this.panel1);
			this._advancedControls.Controls.Add(this._advancedBack);
			this._advancedControls.Controls.Add(this._advancedNext);
			this._advancedControls.Controls.Add(this._customNameGroup);
			this._advancedControls.Controls.Add(this._customFilename);
			this._advancedControls.Controls.Add(this._originalFilename);
			this._advancedControls.Location = new System.Drawing.Point(0, 24);
			this._advancedControls.Name = "_advancedControls";
			this._advancedControls.Size = new System.Drawing.Size(659, 349);
			this._advancedControls.TabIndex = 3;
			this._advancedControls.Visible = false;
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.panel1.BackColor = System.Drawing.SystemColors.Info;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this._hideAdvancedLink);
			this.panel1.Controls.Add(this.pictureBox1);
			this.panel1.Location = new System.Drawing.Point(21, 302);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(200, 28);
			this.panel1.TabIndex = 53;
			// 
			// _hideAdvancedLink
			// 
			this._hideAdvancedLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._hideAdvancedLink.AutoSize = true;
			this._hideAdvancedLink.Location = new System.Drawing.Point(23, 6);
			this._hideAdvancedLink.Name = "_hideAdvancedLink";
			this._hideAdvancedLink.Size = new System.Drawing.Size(146, 13);
			this._hideAdvancedLink.TabIndex = 26;
			this._hideAdvancedLink.TabStop = true;
			this._hideAdvancedLink.Text = "Show simple filename options";
			this._hideAdvancedLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._hideAdvancedLink_LinkClicked);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(5, 5);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(16, 16);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox1.TabIndex = 27;
			this.pictureBox1.TabStop = false;
			// 
			// _advancedBack
			// 
			this._advancedBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._advancedBack.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this._advancedBack.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._advancedBack.ImageIndex = 15;
			this._advancedBack.ImageList = this._icons;
			this._advancedBack.Location = new System.Drawing.Point(471, 314);
			this._advancedBack.Name = "_advancedBack";
			this._advancedBack.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
			this._advancedBack.Size = new System.Drawing.Size(87, 28);
			this._advancedBack.TabIndex = 52;
			this._advancedBack.Text = "Back";
			this._advancedBack.Click += new System.EventHandler(this._advancedBack_Click);
			// 
			// _advancedNext
			// 
			this._advancedNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._advancedNext.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this._advancedNext.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._advancedNext.ImageIndex = 5;
			this._advancedNext.ImageList = this._icons;
			this._advancedNext.Location = new System.Drawing.Point(564, 314);
			this._advancedNext.Name = "_advancedNext";
			this._advancedNext.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
			this._advancedNext.Size = new System.Drawing.Size(87, 28);
			this._advancedNext.TabIndex = 51;
			this._advancedNext.Text = "Next";
			this._advancedNext.Click += new System.EventHandler(this._advancedNext_Click);
			// 
			// _customNameGroup
			// 
			this._customNameGroup.Controls.Add(this._digitsLabel);
			this._customNameGroup.Controls.Add(this._padding);
			this._customNameGroup.Controls.Add(this._prefix);
			this._customNameGroup.Controls.Add(this._prefixLabel);
			this._customNameGroup.Controls.Add(this._filenameMessage);
			this._customNameGroup.Controls.Add(this._startingNumber);
			this._customNameGroup.Controls.Add(this._midText);
			this._customNameGroup.Controls.Add(this._midTextLabel);
			this._customNameGroup.Controls.Add(this._suffix);
			this._customNameGroup.Controls.Add(this._suffixLabel);
			this._customNameGroup.Controls.Add(this._includeNumber);
			this._customNameGroup.Controls.Add(this._includeOriginalFilename);
			this._customNameGroup.Controls.Add(this.label4);
			this._customNameGroup.Controls.Add(this._paddingLabel);
			this._customNameGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._customNameGroup.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._customNameGroup.Location = new System.Drawing.Point(59, 88);
			this._customNameGroup.Name = "_customNameGroup";
			this._customNameGroup.Size = new System.Drawing.Size(504, 160);
			this._customNameGroup.TabIndex = 49;
			this._customNameGroup.TabStop = false;
			this._customNameGroup.Text = "Custom Filename";
			// 
			// _digitsLabel
			// 
			this._digitsLabel.Location = new System.Drawing.Point(280, 128);
			this._digitsLabel.Name = "_digitsLabel";
			this._digitsLabel.Size = new System.Drawing.Size(104, 21);
			this._digitsLabel.TabIndex = 48;
			this._digitsLabel.Text = "digits";
			this._digitsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _padding
			// 
			this._padding.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._padding.Location = new System.Drawing.Point(200, 128);
			this._padding.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
			this._padding.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this._padding.Name = "_padding";
			this._padding.Size = new System.Drawing.Size(72, 21);
			this._padding.TabIndex = 46;
			this._padding.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
			// 
			// _prefix
			// 
			this._prefix.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._prefix.Location = new System.Drawing.Point(72, 48);
			this._prefix.Name = "_prefix";
			this._prefix.Size = new System.Drawing.Size(90, 21);
			this._prefix.TabIndex = 36;
			// 
			// _prefixLabel
			// 
			this._prefixLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._prefixLabel.Location = new System.Drawing.Point(16, 48);
			this._prefixLabel.Name = "_prefixLabel";
			this._prefixLabel.Size = new System.Drawing.Size(56, 21);
			this._prefixLabel.TabIndex = 37;
			this._prefixLabel.Text = "Prefix:";
			this._prefixLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _filenameMessage
			// 
			this._filenameMessage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._filenameMessage.Location = new System.Drawing.Point(16, 24);
			this._filenameMessage.Name = "_filenameMessage";
			this._filenameMessage.Size = new System.Drawing.Size(472, 15);
			this._filenameMessage.TabIndex = 34;
			this._filenameMessage.Text = "New filename = Prefix + Original Filename + Mid Text + Number + Suffix";
			// 
			// _startingNumber
			// 
			this._startingNumber.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._startingNumber.Location = new System.Drawing.Point(200, 104);
			this._startingNumber.Maximum = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
			this._startingNumber.Name = "_startingNumber";
			this._startingNumber.Size = new System.Drawing.Size(72, 21);
			this._startingNumber.TabIndex = 42;
			this._startingNumber.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// _midText
			// 
			this._midText.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._midText.Location = new System.Drawing.Point(240, 48);
			this._midText.Name = "_midText";
			this._midText.Size = new System.Drawing.Size(90, 21);
			this._midText.TabIndex = 38;
			// 
			// _midTextLabel
			// 
			this._midTextLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._midTextLabel.Location = new System.Drawing.Point(168, 48);
			this._midTextLabel.Name = "_midTextLabel";
			this._midTextLabel.Size = new System.Drawing.Size(72, 21);
			this._midTextLabel.TabIndex = 45;
			this._midTextLabel.Text = "Mid Text:";
			this._midTextLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _suffix
			// 
			this._suffix.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._suffix.Location = new System.Drawing.Point(400, 48);
			this._suffix.Name = "_suffix";
			this._suffix.Size = new System.Drawing.Size(90, 21);
			this._suffix.TabIndex = 39;
			this._suffix.Text = "_Processed";
			// 
			// _suffixLabel
			// 
			this._suffixLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._suffixLabel.Location = new System.Drawing.Point(344, 48);
			this._suffixLabel.Name = "_suffixLabel";
			this._suffixLabel.Size = new System.Drawing.Size(56, 21);
			this._suffixLabel.TabIndex = 44;
			this._suffixLabel.Text = "Suffix:";
			this._suffixLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _includeNumber
			// 
			this._includeNumber.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._includeNumber.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._includeNumber.Location = new System.Drawing.Point(24, 104);
			this._includeNumber.Name = "_includeNumber";
			this._includeNumber.Size = new System.Drawing.Size(176, 21);
			this._includeNumber.TabIndex = 41;
			this._includeNumber.Text = "Include a number starting at";
			this._includeNumber.CheckedChanged += new System.EventHandler(this._includeNumber_CheckedChanged);
			// 
			// _includeOriginalFilename
			// 
			this._includeOriginalFilename.Checked = true;
			this._includeOriginalFilename.CheckState = System.Windows.Forms.CheckState.Checked;
			this._includeOriginalFilename.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._includeOriginalFilename.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._includeOriginalFilename.Location = new System.Drawing.Point(24, 80);
			this._includeOriginalFilename.Name = "_includeOriginalFilename";
			this._includeOriginalFilename.Size = new System.Drawing.Size(264, 21);
			this._includeOriginalFilename.TabIndex = 40;
			this._includeOriginalFilename.Text = "Include original filename (excluding file extension)";
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label4.Location = new System.Drawing.Point(40, 48);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(40, 21);
			this.label4.TabIndex = 37;
			this.label4.Text = "Prefix:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _paddingLabel
			// 
			this._paddingLabel.Location = new System.Drawing.Point(88, 128);
			this._paddingLabel.Name = "_paddingLabel";
			this._paddingLabel.Size = new System.Drawing.Size(112, 21);
			this._paddingLabel.TabIndex = 47;
			this._paddingLabel.Text = "Pad with zeros to:";
			this._paddingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _customFilename
			// 
			this._customFilename.Checked = true;
			this._customFilename.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._customFilename.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._customFilename.Location = new System.Drawing.Point(27, 56);
			this._customFilename.Name = "_customFilename";
			this._customFilename.Size = new System.Drawing.Size(445, 24);
			this._customFilename.TabIndex = 48;
			this._customFilename.TabStop = true;
			this._customFilename.Text = "Save images with a new name made up from the settings below:";
			this._customFilename.CheckedChanged += new System.EventHandler(this._customFilename_CheckedChanged);
			// 
			// _originalFilename
			// 
			this._originalFilename.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._originalFilename.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._originalFilename.Location = new System.Drawing.Point(27, 32);
			this._originalFilename.Name = "_originalFilename";
			this._originalFilename.Size = new System.Drawing.Size(445, 17);
			this._originalFilename.TabIndex = 47;
			this._originalFilename.Text = "Save images with original filename";
			// 
			// SelectFileNamePage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._basicControls);
			this.Controls.Add(this._advancedControls);
			this.Name = "SelectFileNamePage";
			this.Size = new System.Drawing.Size(659, 373);
			this.Controls.SetChildIndex(this._advancedControls, 0);
			this.Controls.SetChildIndex(this._basicControls, 0);
			this._basicControls.ResumeLayout(false);
			this._basicControls.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._advancedIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._renameWithNumberHelp)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._keepOriginalNameWithSuffixHelp)).EndInit();
			this._advancedControls.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this._customNameGroup.ResumeLayout(false);
			this._customNameGroup.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._padding)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._startingNumber)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion


	}
}
