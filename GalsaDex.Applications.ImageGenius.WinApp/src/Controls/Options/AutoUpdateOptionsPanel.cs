/*
 * Options page with one checkbox that mirrors the AutomaticallyCheckForUpdates setting.
 * LoadSettings copies the setting into the checkbox, UpdateSettings writes the checkbox state
 * back, and ValidateSettings has nothing to check.
 */
using GalsaDex.Applications.ImageGenius.Interfaces;
using GalsaDex.Applications.ImageGenius.WinApp.Interfaces;

namespace GalsaDex.Applications.ImageGenius.WinApp.Controls.Options
{
	/// <summary>
	/// Summary description for AutoUpdateOptionsPanel.
	/// </summary>
	public class AutoUpdateOptionsPanel : OptionsPanel, IOptionsPanel
	{
		#region Fields
		private System.Windows.Forms.CheckBox _automaticallyCheck;
		private System.Windows.Forms.GroupBox groupBox1;
		#endregion

		#region Dispose

		/// <summary>
		/// components stays null unless something assigns it, so the null check keeps Dispose from
		/// failing; the base call then disposes the child controls.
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

		#region General methods
		public void LoadSettings( IImageGeniusSettings settings )
		{
			_automaticallyCheck.Checked = settings.AutomaticallyCheckForUpdates;
		}

		public void UpdateSettings( IImageGeniusSettings settings )
		{
			settings.AutomaticallyCheckForUpdates = _automaticallyCheck.Checked;
		}

		/// <summary>
		/// Empty body: a single checkbox has no invalid state, so this never throws.
		/// </summary>
		public void ValidateSettings()
		{
		}

		#endregion
		#region Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public AutoUpdateOptionsPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
		private void InitializeComponent()
		{
            this._automaticallyCheck = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _automaticallyCheck
            // 
            this._automaticallyCheck.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._automaticallyCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._automaticallyCheck.Location = new System.Drawing.Point(18, 22);
            this._automaticallyCheck.Name = "_automaticallyCheck";
            this._automaticallyCheck.Size = new System.Drawing.Size(472, 24);
            this._automaticallyCheck.TabIndex = 4;
            this._automaticallyCheck.Text = "Automatically check for new updates when Image Genius is running";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this._automaticallyCheck);
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox1.Location = new System.Drawing.Point(8, 32);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(496, 59);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Auto Updates";
            // 
            // AutoUpdateOptionsPanel
            // 
            this.Controls.Add(this.groupBox1);
            this.HeaderText = "Auto Updates";
            this.Name = "AutoUpdateOptionsPanel";
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
	}
}
