/*
 * Wizard page where the user picks whether processed images are saved in their original folder or
 * in another folder, with an option to keep the folder structure. The constructor builds the
 * controls, enables or disables the output-folder group to match the selected radio button, then
 * applies localized captions. A browse button fills the path box from a folder dialog. The host
 * reads the choices back through read-only properties that query the controls at call time.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using GalsaDex.Framework.Interfaces.Controls;
using GalsaDex.Framework.Common.Globalization;

namespace GalsaDex.Applications.ImageGenius.Wizards.Pages
{
	public class EnterSaveFolderSettingsPage : System.Windows.Forms.UserControl , IWizardPage
	{
		private GlobalizationUtils _gu = new GlobalizationUtils();

		private System.Windows.Forms.RadioButton _originalFolder;
		private System.Windows.Forms.RadioButton _customFolder;
		private System.Windows.Forms.TextBox _customFolderPath;
		private System.Windows.Forms.Button _browseForAFolder;
		private System.Windows.Forms.CheckBox _maintainFolderStructure;
		private System.Windows.Forms.Label _folderPathLabel;
		private System.Windows.Forms.GroupBox _customFolderGroup;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// With the designer defaults, where the original-folder option is checked,
		/// SetControlsState starts the output-folder group disabled.
		/// </summary>
		public EnterSaveFolderSettingsPage()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			SetControlsState();
			UpdateInterfaceText();
		}

		#region Others

		public void UpdateInterfaceText()
		{
			_originalFolder.Text = _gu.GetText("Save images in their original folder");
			_customFolder.Text = _gu.GetText("Save images in another folder");
			_customFolderGroup.Text = _gu.GetText("Output Folder");
			_folderPathLabel.Text = _gu.GetText("Folder Path:");
			_maintainFolderStructure.Text = _gu.GetText("Maintain folder structure");
		}

		public void UpdateFont(System.Drawing.Font font)
		{
			RefreshControlsFonts(this, font);
		}

		/// <summary>
		/// Follows the same recursion as the file-settings page. Bold controls are rebuilt bold
		/// from the new font's name and size, and all others take the font object itself.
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

		private void _originalFolder_CheckedChanged(object sender, System.EventArgs e)
		{
			SetControlsState();
		}

		private void _customFolder_CheckedChanged(object sender, System.EventArgs e)
		{
			SetControlsState();
		}

		private void _browseForAFolder_Click(object sender, System.EventArgs e)
		{
			LaunchFolderBrowser();
		}
		
		#endregion

		#region Controls Enabled/Disabled

		/// <summary>
		/// Both radio handlers call this. The group, and with it the path box, browse button and
		/// structure check box inside it, is enabled only while the custom-folder option is
		/// checked.
		/// </summary>
		private void SetControlsState()
		{
			_customFolderGroup.Enabled = _customFolder.Checked;
		}

		#endregion

		#region Misc

		/// <summary>
		/// The dialog opens at whatever path is typed in the box. The box changes only when the
		/// user confirms with OK, so cancelling leaves the typed text as it was.
		/// </summary>
		private void LaunchFolderBrowser()
		{
			FolderBrowserDialog fbd = new FolderBrowserDialog();
			fbd.Description = "Select a folder";
			fbd.ShowNewFolderButton = true;
			fbd.SelectedPath = _customFolderPath.Text;

			if(fbd.ShowDialog() == DialogResult.OK)
			{
				_customFolderPath.Text = fbd.SelectedPath;
			}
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
			this._originalFolder = new System.Windows.Forms.RadioButton();
			this._customFolder = new System.Windows.Forms.RadioButton();
			this._customFolderPath = new System.Windows.Forms.TextBox();
			this._folderPathLabel = new System.Windows.Forms.Label();
			this._browseForAFolder = new System.Windows.Forms.Button();
			this._maintainFolderStructure = new System.Windows.Forms.CheckBox();
			this._customFolderGroup = new System.Windows.Forms.GroupBox();
			this._customFolderGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// _originalFolder
			// 
			this._originalFolder.Checked = true;
			this._originalFolder.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._originalFolder.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._originalFolder.Location = new System.Drawing.Point(24, 16);
			this._originalFolder.Name = "_originalFolder";
			this._originalFolder.Size = new System.Drawing.Size(392, 24);
			this._originalFolder.TabIndex = 0;
			this._originalFolder.TabStop = true;
			this._originalFolder.Text = "Save images in their original folder";
			this._originalFolder.CheckedChanged += new System.EventHandler(this._originalFolder_CheckedChanged);
			// 
			// _customFolder
			// 
			this._customFolder.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._customFolder.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._customFolder.Location = new System.Drawing.Point(24, 40);
			this._customFolder.Name = "_customFolder";
			this._customFolder.Size = new System.Drawing.Size(392, 24);
			this._customFolder.TabIndex = 1;
			this._customFolder.Text = "Save images in another folder";
			this._customFolder.CheckedChanged += new System.EventHandler(this._customFolder_CheckedChanged);
			// 
			// _customFolderPath
			// 
			this._customFolderPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._customFolderPath.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._customFolderPath.Location = new System.Drawing.Point(104, 24);
			this._customFolderPath.Name = "_customFolderPath";
			this._customFolderPath.Size = new System.Drawing.Size(320, 21);
			this._customFolderPath.TabIndex = 2;
			// 
			// _folderPathLabel
			// 
			this._folderPathLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._folderPathLabel.Location = new System.Drawing.Point(8, 24);
			this._folderPathLabel.Name = "_folderPathLabel";
			this._folderPathLabel.Size = new System.Drawing.Size(96, 20);
			this._folderPathLabel.TabIndex = 3;
			this._folderPathLabel.Text = "Folder Path:";
			this._folderPathLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _browseForAFolder
			// 
			this._browseForAFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._browseForAFolder.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._browseForAFolder.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._browseForAFolder.Location = new System.Drawing.Point(424, 24);
			this._browseForAFolder.Name = "_browseForAFolder";
			this._browseForAFolder.Size = new System.Drawing.Size(24, 20);
			this._browseForAFolder.TabIndex = 4;
			this._browseForAFolder.Text = "...";
			this._browseForAFolder.Click += new System.EventHandler(this._browseForAFolder_Click);
			// 
			// _maintainFolderStructure
			// 
			this._maintainFolderStructure.Checked = true;
			this._maintainFolderStructure.CheckState = System.Windows.Forms.CheckState.Checked;
			this._maintainFolderStructure.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._maintainFolderStructure.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._maintainFolderStructure.Location = new System.Drawing.Point(104, 48);
			this._maintainFolderStructure.Name = "_maintainFolderStructure";
			this._maintainFolderStructure.Size = new System.Drawing.Size(344, 24);
			this._maintainFolderStructure.TabIndex = 5;
			this._maintainFolderStructure.Text = "Maintain folder structure";
			// 
			// _customFolderGroup
			// 
			this._customFolderGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._customFolderGroup.Controls.Add(this._customFolderPath);
			this._customFolderGroup.Controls.Add(this._folderPathLabel);
			this._customFolderGroup.Controls.Add(this._browseForAFolder);
			this._customFolderGroup.Controls.Add(this._maintainFolderStructure);
			this._customFolderGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._customFolderGroup.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._customFolderGroup.Location = new System.Drawing.Point(56, 72);
			this._customFolderGroup.Name = "_customFolderGroup";
			this._customFolderGroup.Size = new System.Drawing.Size(472, 88);
			this._customFolderGroup.TabIndex = 6;
			this._customFolderGroup.TabStop = false;
			this._customFolderGroup.Text = "Output Folder";
			// 
			// EnterSaveFolderSettingsPage
			// 
			this.Controls.Add(this._customFolderGroup);
			this.Controls.Add(this._customFolder);
			this.Controls.Add(this._originalFolder);
			this.Name = "EnterSaveFolderSettingsPage";
			this.Size = new System.Drawing.Size(576, 232);
			this._customFolderGroup.ResumeLayout(false);
			this._customFolderGroup.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		#region Properties

		public string Title
		{
			get { return _gu.GetText("Folder Save Settings"); }
		}

		public string Instructions
		{
			get { return _gu.GetText("Please enter the destination folder settings where images should be saved."); }
		}
																
		public UserControl PageControls
		{
			get { return this; }
		}

		/// <summary>
		/// These getters read the controls as they stand. CustomFolderPath may be empty or hold
		/// text typed without browsing, and MaintainFolderStructure returns its value even while
		/// the custom-folder option is off.
		/// </summary>
		public bool IsCustomFolderPath
		{
			get { return _customFolder.Checked; }
		}

		public string CustomFolderPath
		{
			get { return _customFolderPath.Text; }
		}

		public bool MaintainFolderStructure
		{
			get { return _maintainFolderStructure.Checked; }
		}
		
		#endregion
	}
}
