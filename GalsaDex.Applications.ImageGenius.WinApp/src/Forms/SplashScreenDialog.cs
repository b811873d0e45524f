using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using GalsaDex.Applications.ImageGenius.Interfaces;
using GalsaDex.Framework.Interfaces.Common;

namespace GalsaDex.Applications.ImageGenius.WinApp.Forms {
	/// <summary>
	/// Splash screen showing the version, edition and registration details.
	/// </summary>
	public class SplashScreenDialog : System.Windows.Forms.Form {
		private System.Windows.Forms.Label _version;
		private System.Windows.Forms.Label _copyrightNotice;
		private System.Windows.Forms.Label _edition;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label _registrationCode;
		private System.Windows.Forms.Label _registeredToEmail;
		private System.Windows.Forms.Label _registeredToName;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region Constructor / Application methods.
		/// <summary>
		/// Edition is read in every branch, so both application and application.Edition must be
		/// non-null.
		/// </summary>
		public SplashScreenDialog(IImageGeniusApplication application) {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Display the version details in the program as well.
			this._version.Text = System.Windows.Forms.Application.ProductVersion;
			// The end year is taken from the clock at display time and replaces the fixed year set
			// in the designer.
			this._copyrightNotice.Text = string.Format("Copyright GalsaDex Ltd 2006-{0}. All rights reserved.", DateTime.Now.Year);

			// The edition of this program we have.
			if (application.RunningMode == RunningMode.Trial) {
				// Time-limited runs add "Trial", expired runs add "Trial Expired", and every other
				// mode shows the plain edition name.
				this._edition.Text = application.Edition.Name + " Trial";
			}
			else if (application.RunningMode == RunningMode.LicenceExpired) {
				this._edition.Text = application.Edition.Name + " Trial Expired";
			}
			else {
				this._edition.Text = application.Edition.Name;
			}

			// Add the registration details of the user if they have registered.
			if (application.LicenceInformation != null && application.RunningMode == RunningMode.Full) {
				// The three registration labels start hidden with no text, so they stay hidden in
				// every mode other than Full, or when LicenceInformation is null.
				this._registeredToName.Text = application.LicenceInformation.LicencedTo;
				this._registeredToEmail.Text = application.LicenceInformation.Email;
				this._registrationCode.Text = application.LicenceInformation.RegistrationCode;
				this._registeredToName.Visible = true;
				this._registeredToEmail.Visible = true;
				this._registrationCode.Visible = true;
			}
		}

		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashScreenDialog));
			this._version = new System.Windows.Forms.Label();
			this._copyrightNotice = new System.Windows.Forms.Label();
			this._edition = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this._registrationCode = new System.Windows.Forms.Label();
			this._registeredToEmail = new System.Windows.Forms.Label();
			this._registeredToName = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// _version
			// 
			this._version.BackColor = System.Drawing.Color.White;
			this._version.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._version.ForeColor = System.Drawing.Color.Black;
			this._version.Location = new System.Drawing.Point(74, 28);
			this._version.Name = "_version";
			this._version.Size = new System.Drawing.Size(363, 17);
			this._version.TabIndex = 4;
			this._version.Text = "X.X.X.X";
			this._version.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _copyrightNotice
			// 
			this._copyrightNotice.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._copyrightNotice.ForeColor = System.Drawing.Color.Gray;
			this._copyrightNotice.Location = new System.Drawing.Point(74, 456);
			this._copyrightNotice.Name = "_copyrightNotice";
			this._copyrightNotice.Size = new System.Drawing.Size(363, 18);
			this._copyrightNotice.TabIndex = 5;
			this._copyrightNotice.Text = "Copyright GalsaDex Ltd 2006-2007. All rights reserved.";
			this._copyrightNotice.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _edition
			// 
			this._edition.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._edition.Location = new System.Drawing.Point(74, 6);
			this._edition.Name = "_edition";
			this._edition.Size = new System.Drawing.Size(363, 18);
			this._edition.TabIndex = 6;
			this._edition.Text = "BETA Version";
			this._edition.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(74, 27);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(363, 363);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox1.TabIndex = 15;
			this.pictureBox1.TabStop = false;
			// 
			// _registrationCode
			// 
			this._registrationCode.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._registrationCode.Location = new System.Drawing.Point(74, 428);
			this._registrationCode.Name = "_registrationCode";
			this._registrationCode.Size = new System.Drawing.Size(363, 15);
			this._registrationCode.TabIndex = 18;
			this._registrationCode.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this._registrationCode.Visible = false;
			// 
			// _registeredToEmail
			// 
			this._registeredToEmail.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._registeredToEmail.Location = new System.Drawing.Point(74, 413);
			this._registeredToEmail.Name = "_registeredToEmail";
			this._registeredToEmail.Size = new System.Drawing.Size(363, 15);
			this._registeredToEmail.TabIndex = 17;
			this._registeredToEmail.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this._registeredToEmail.Visible = false;
			// 
			// _registeredToName
			// 
			this._registeredToName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._registeredToName.Location = new System.Drawing.Point(74, 398);
			this._registeredToName.Name = "_registeredToName";
			this._registeredToName.Size = new System.Drawing.Size(363, 15);
			this._registeredToName.TabIndex = 16;
			this._registeredToName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this._registeredToName.Visible = false;
			// 
			// SplashScreenDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(500, 483);
			this.Controls.Add(this._registrationCode);
			this.Controls.Add(this._registeredToEmail);
			this.Controls.Add(this._registeredToName);
			this.Controls.Add(this._edition);
			this.Controls.Add(this._copyrightNotice);
			this.Controls.Add(this._version);
			this.Controls.Add(this.pictureBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "SplashScreenDialog";
			this.Padding = new System.Windows.Forms.Padding(1);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "SplashScreenDialog";
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
