/*
 * A wizard page that is its own page control, with boxes for account and album details whose text
 * is returned as typed. Captions are passed through GlobalizationUtils, and UpdateFont refits the
 * page and every nested control to a chosen font.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GalsaDex.Framework.Common.Globalization;
using GalsaDex.Framework.Interfaces.Controls;

namespace GalsaDex.Applications.ImageGenius.Wizards.Pages
{
	/// <summary>
	/// A wizard page that gathers the First4Fotos account and the album the photos go into.
	/// </summary>
	public class EnterFirst4FotosDetailsPage : System.Windows.Forms.UserControl, IWizardPage
	{
		private System.Windows.Forms.TextBox _userName;
		private System.Windows.Forms.TextBox _password;
		private System.Windows.Forms.TextBox _albumName;
		private System.Windows.Forms.Label _userNameLabel;
		private System.Windows.Forms.Label _passwordLabel;
		private System.Windows.Forms.Label _albumNameLabel;
		private System.Windows.Forms.GroupBox _accountGroup;

		private GlobalizationUtils _gu = new GlobalizationUtils();

		private System.ComponentModel.Container components = null;

		public EnterFirst4FotosDetailsPage()
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			// Localize interface
			UpdateInterfaceText();
		}

		#region IWizardPage Members
		public string Title
		{
			get { return _gu.GetText("First4Fotos Details"); }
		}

		public string Instructions
		{
			get { return _gu.GetText("Please enter your First4Fotos account details and the album to upload your photos into"); }
		}

		public UserControl PageControls
		{
			get { return this; }
		}
		#endregion

		public string UserName
		{
			get { return _userName.Text; }
		}

		public string Password
		{
			// Returns the unmasked text; the mask only affects what is displayed.
			get { return _password.Text; }
		}

		public string AlbumName
		{
			get { return _albumName.Text; }
		}

		public void UpdateInterfaceText()
		{
			_accountGroup.Text = _gu.GetText("Account");
			_userNameLabel.Text = _gu.GetText("User Name:");
			_passwordLabel.Text = _gu.GetText("Password:");
			_albumNameLabel.Text = _gu.GetText("Album Name:");
		}

		public void UpdateFont(Font font)
		{
			RefreshControlsFonts(this, font);
		}

		/// <summary>
		/// Recurses through every child control. A bold control stays bold in the new face and
		/// size, for example Tahoma 8.25 bold becomes Verdana 10 bold. Other controls take the font
		/// as given.
		/// </summary>
		private void RefreshControlsFonts(Control control, Font font)
		{
			if(control.Font.Bold)
			{
				control.Font = new Font(font.Name, font.SizeInPoints, FontStyle.Bold);
			}else{
				control.Font = font;
			}

			foreach(Control c in control.Controls)
			{
				RefreshControlsFonts(c, font);
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this._accountGroup = new System.Windows.Forms.GroupBox();
			this._userNameLabel = new System.Windows.Forms.Label();
			this._userName = new System.Windows.Forms.TextBox();
			this._passwordLabel = new System.Windows.Forms.Label();
			this._password = new System.Windows.Forms.TextBox();
			this._albumNameLabel = new System.Windows.Forms.Label();
			this._albumName = new System.Windows.Forms.TextBox();
			this._accountGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// _userNameLabel
			// 
			this._userNameLabel.Location = new System.Drawing.Point(16, 24);
			this._userNameLabel.Name = "_userNameLabel";
			this._userNameLabel.Size = new System.Drawing.Size(96, 21);
			this._userNameLabel.TabIndex = 3;
			this._userNameLabel.Text = "User Name:";
			this._userNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _userName
			// 
			this._userName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._userName.Location = new System.Drawing.Point(112, 24);
			this._userName.Name = "_userName";
			this._userName.Size = new System.Drawing.Size(248, 21);
			this._userName.TabIndex = 0;
			// 
			// _passwordLabel
			// 
			this._passwordLabel.Location = new System.Drawing.Point(16, 48);
			this._passwordLabel.Name = "_passwordLabel";
			this._passwordLabel.Size = new System.Drawing.Size(96, 21);
			this._passwordLabel.TabIndex = 4;
			this._passwordLabel.Text = "Password:";
			this._passwordLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _password
			// 
			this._password.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._password.Location = new System.Drawing.Point(112, 48);
			this._password.Name = "_password";
			this._password.PasswordChar = '*';
			this._password.Size = new System.Drawing.Size(248, 21);
			this._password.TabIndex = 1;
			// 
			// _accountGroup
			// 
			this._accountGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._accountGroup.Controls.Add(this._userNameLabel);
			this._accountGroup.Controls.Add(this._userName);
			this._accountGroup.Controls.Add(this._passwordLabel);
			this._accountGroup.Controls.Add(this._password);
			this._accountGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._accountGroup.Location = new System.Drawing.Point(24, 16);
			this._accountGroup.Name = "_accountGroup";
			this._accountGroup.Size = new System.Drawing.Size(528, 88);
			this._accountGroup.TabIndex = 0;
			this._accountGroup.TabStop = false;
			this._accountGroup.Text = "Account";
			// 
			// _albumNameLabel
			// 
			this._albumNameLabel.Location = new System.Drawing.Point(40, 120);
			this._albumNameLabel.Name = "_albumNameLabel";
			this._albumNameLabel.Size = new System.Drawing.Size(96, 21);
			this._albumNameLabel.TabIndex = 5;
			this._albumNameLabel.Text = "Album Name:";
			this._albumNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _albumName
			// 
			this._albumName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._albumName.Location = new System.Drawing.Point(136, 120);
			this._albumName.Name = "_albumName";
			this._albumName.Size = new System.Drawing.Size(248, 21);
			this._albumName.TabIndex = 1;
			// 
			// EnterFirst4FotosDetailsPage
			// 
			this.Controls.Add(this._accountGroup);
			this.Controls.Add(this._albumNameLabel);
			this.Controls.Add(this._albumName);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "EnterFirst4FotosDetailsPage";
			this.Size = new System.Drawing.Size(576, 232);
			this._accountGroup.ResumeLayout(false);
			this._accountGroup.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
