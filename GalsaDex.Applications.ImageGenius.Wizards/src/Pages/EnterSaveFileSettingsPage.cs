/*
 * Wizard page where the user picks whether processed images keep their original filenames or get a
 * new name built from prefix, optional original name, mid text, optional zero-padded number and
 * suffix. The constructor builds the controls, sets which ones are enabled, then applies localized
 * captions. The two radio buttons and the number check box send their change events to
 * SetControlsState, which keeps the dependent controls enabled to match. The host reads the
 * choices back through read-only properties that query the controls at call time.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using GalsaDex.Framework.Interfaces.Controls;
using GalsaDex.Framework.Common.Globalization;

namespace GalsaDex.Applications.ImageGenius.Wizards.Pages
{
	public class EnterSaveFileSettingsPage : System.Windows.Forms.UserControl , IWizardPage
	{
		private GlobalizationUtils _gu = new GlobalizationUtils();

		private System.Windows.Forms.TextBox _midText;
		private System.Windows.Forms.Label _midTextLabel;
		private System.Windows.Forms.TextBox _suffix;
		private System.Windows.Forms.Label _suffixLabel;
		private System.Windows.Forms.NumericUpDown _startingNumber;
		private System.Windows.Forms.CheckBox _includeNumber;
		private System.Windows.Forms.CheckBox _includeOriginalFilename;
		private System.Windows.Forms.TextBox _prefix;
		private System.Windows.Forms.Label _prefixLabel;
		private System.Windows.Forms.RadioButton _customFilename;
		private System.Windows.Forms.RadioButton _originalFilename;
		private System.Windows.Forms.Label _filenameMessage;
		private System.Windows.Forms.GroupBox _customNameGroup;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.NumericUpDown _padding;
		private System.Windows.Forms.Label _paddingLabel;
		private System.Windows.Forms.Label _digitsLabel;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// SetControlsState must run after InitializeComponent because it reads the Checked values
		/// the designer assigns. With those defaults the custom-name group starts enabled and the
		/// number, padding and digits controls start disabled.
		/// </summary>
		public EnterSaveFileSettingsPage()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			SetControlsState();
			UpdateInterfaceText();
		}

		#region Others

		/// <summary>
		/// Replaces the designer's English captions with localized text. It also sets the suffix
		/// box, so calling it again after the user has typed a suffix replaces that entry with the
		/// localized default.
		/// </summary>
		public void UpdateInterfaceText()
		{
			_originalFilename.Text = _gu.GetText("Save images with original filename");
			_customFilename.Text = _gu.GetText("Save images with a new name made up from the settings below:");
			_customNameGroup.Text = _gu.GetText("Custom Filename");
			_filenameMessage.Text = _gu.GetText("New filename = Prefix + Original Filename + Mid Text + Number + Suffix");
			_prefixLabel.Text = _gu.GetText("Prefix:");
			_midTextLabel.Text = _gu.GetText("Mid Text:");
			_suffixLabel.Text = _gu.GetText("Suffix:");
			_includeOriginalFilename.Text = _gu.GetText("Include original filename (excluding file extension)");
			_includeNumber.Text = _gu.GetText("Include a number starting at:");
			_paddingLabel.Text = _gu.GetText("Pad with zeros to:");
			_digitsLabel.Text = _gu.GetText("digits");
			_suffix.Text = _gu.GetText("_Processed");
		}

		public void UpdateFont(System.Drawing.Font font)
		{
			RefreshControlsFonts(this, font);
		}

		/// <summary>
		/// Walks the control tree depth-first from the given control. A bold control gets a new
		/// bold font built from the supplied font's name and point size, so the bold formula label
		/// keeps its emphasis. Every other control takes the supplied font object itself.
		/// </summary>
		private void RefreshControlsFonts(Control control, Font font)
		{
			if(control.Font.Bold)
			{
				control.Font = new Font(font.Name, font.SizeInPoints, FontStyle.Bold);
			}
			else
			{
				control.Font = font;
			}

			foreach(Control ctrl in control.Controls)
			{
				RefreshControlsFonts(ctrl, font);
			}
		}

		#endregion

		#region Events

		/// <summary>
		/// When the selection switches, one button unchecks as the other checks, so both radio
		/// handlers fire. SetControlsState only copies Checked values, so running it twice gives
		/// the same result.
		/// </summary>
		private void _originalFilename_CheckedChanged(object sender, System.EventArgs e)
		{
			SetControlsState();
		}

		private void _customFilename_CheckedChanged(object sender, System.EventArgs e)
		{
			SetControlsState();
		}

		private void _includeNumber_CheckedChanged(object sender, System.EventArgs e)
		{
			SetControlsState();
		}
		#endregion

		#region Controls Enabled/Disabled

		/// <summary>
		/// Disabling the group also disables everything inside it. When the original-filename
		/// option is chosen, the number controls are unusable even if their own Enabled is true.
		/// </summary>
		private void SetControlsState()
		{
			_customNameGroup.Enabled = _customFilename.Checked;
			_startingNumber.Enabled = _includeNumber.Checked;
			_padding.Enabled = _includeNumber.Checked;
			_paddingLabel.Enabled = _includeNumber.Checked;
			_digitsLabel.Enabled = _includeNumber.Checked;
		}

		#endregion

		#region Dispose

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
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._startingNumber = new System.Windows.Forms.NumericUpDown();
			this._midText = new System.Windows.Forms.TextBox();
			this._midTextLabel = new System.Windows.Forms.Label();
			this._suffix = new System.Windows.Forms.TextBox();
			this._suffixLabel = new System.Windows.Forms.Label();
			this._includeNumber = new System.Windows.Forms.CheckBox();
			this._includeOriginalFilename = new System.Windows.Forms.CheckBox();
			this._prefix = new System.Windows.Forms.TextBox();
			this._prefixLabel = new System.Windows.Forms.Label();
			this._customFilename = new System.Windows.Forms.RadioButton();
			this._originalFilename = new System.Windows.Forms.RadioButton();
			this._filenameMessage = new System.Windows.Forms.Label();
			this._customNameGroup = new System.Windows.Forms.GroupBox();
			this._digitsLabel = new System.Windows.Forms.Label();
			this._padding = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this._paddingLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this._startingNumber)).BeginInit();
			this._customNameGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._padding)).BeginInit();
			this.SuspendLayout();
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
			this._midText.Text = "";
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
			// _prefix
			// 
			this._prefix.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._prefix.Location = new System.Drawing.Point(72, 48);
			this._prefix.Name = "_prefix";
			this._prefix.Size = new System.Drawing.Size(90, 21);
			this._prefix.TabIndex = 36;
			this._prefix.Text = "";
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
			// _customFilename
			// 
			this._customFilename.Checked = true;
			this._customFilename.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._customFilename.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._customFilename.Location = new System.Drawing.Point(24, 32);
			this._customFilename.Name = "_customFilename";
			this._customFilename.Size = new System.Drawing.Size(445, 24);
			this._customFilename.TabIndex = 35;
			this._customFilename.TabStop = true;
			this._customFilename.Text = "Save images with a new name made up from the settings below:";
			this._customFilename.CheckedChanged += new System.EventHandler(this._customFilename_CheckedChanged);
			// 
			// _originalFilename
			// 
			this._originalFilename.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._originalFilename.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._originalFilename.Location = new System.Drawing.Point(24, 8);
			this._originalFilename.Name = "_originalFilename";
			this._originalFilename.Size = new System.Drawing.Size(445, 24);
			this._originalFilename.TabIndex = 33;
			this._originalFilename.Text = "Save images with original filename";
			this._originalFilename.CheckedChanged += new System.EventHandler(this._originalFilename_CheckedChanged);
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
			this._customNameGroup.Controls.Add(this.label1);
			this._customNameGroup.Controls.Add(this._paddingLabel);
			this._customNameGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._customNameGroup.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._customNameGroup.Location = new System.Drawing.Point(56, 64);
			this._customNameGroup.Name = "_customNameGroup";
			this._customNameGroup.Size = new System.Drawing.Size(504, 160);
			this._customNameGroup.TabIndex = 46;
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
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(40, 48);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(40, 21);
			this.label1.TabIndex = 37;
			this.label1.Text = "Prefix:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
			// EnterSaveFileSettingsPage
			// 
			this.Controls.Add(this._customNameGroup);
			this.Controls.Add(this._customFilename);
			this.Controls.Add(this._originalFilename);
			this.Name = "EnterSaveFileSettingsPage";
			this.Size = new System.Drawing.Size(576, 232);
			((System.ComponentModel.ISupportInitialize)(this._startingNumber)).EndInit();
			this._customNameGroup.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._padding)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Properties

		public string Title
		{
			get { return _gu.GetText("File Save Settings"); }
		}

		public string Instructions
		{
			get { return _gu.GetText("Please select how each image that is processed should be named when saved."); }
		}
																
		public UserControl PageControls
		{
			get { return this; }
		}

		/// <summary>
		/// These getters read the controls directly, including disabled ones. Callers get prefix,
		/// number and padding values even when this is false and must check it themselves.
		/// </summary>
		public bool IsCustomFilename
		{
			get { return _customFilename.Checked; }
		}

		public string Prefix
		{
			get { return _prefix.Text; }
		}

		public string MidText
		{
			get { return _midText.Text; }
		}

		public string Suffix
		{
			get { return _suffix.Text; }
		}

		public bool IncludeOriginalFilename
		{
			get { return _includeOriginalFilename.Checked; }
		}

		public bool IncludeNumber
		{
			get { return _includeNumber.Checked; }
		}

		public int StartingNumber
		{
			get { return (int) _startingNumber.Value; }
		}

		/// <summary>
		/// The padding box allows 1 through 99 and starts at 5, so this never returns less than 1.
		/// </summary>
		public int PaddingToNumberOfDigits
		{
			get { return (int) _padding.Value; }
		}

		#endregion
	}
}
