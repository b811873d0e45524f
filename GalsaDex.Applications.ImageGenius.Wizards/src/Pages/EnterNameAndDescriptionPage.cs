/*
 * A wizard page that collects a name and an optional description for a new pipeline. The wizard
 * host reads Title, Instructions and PageControls through IWizardPage, and later reads
 * PipelineName and PipelineDescription, which return the text boxes' current contents. The
 * constructor builds the controls first and then localizes their text. UpdateFont restyles the
 * whole control tree.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GalsaDex.Framework.Common.Globalization;
using GalsaDex.Framework.Interfaces.Controls;

namespace GalsaDex.Applications.ImageGenius.Wizards.Pages
{
	public class EnterNameAndDescriptionPage : System.Windows.Forms.UserControl, IWizardPage
	{
		private System.Windows.Forms.TextBox _name;
		private System.Windows.Forms.TextBox _description;
		
		private System.Windows.Forms.Label _nameLabel;
		private System.Windows.Forms.Label _descriptionLabel;
		private System.Windows.Forms.Label _optionalLabel;
		
		private GlobalizationUtils _gu = new GlobalizationUtils();

		private System.ComponentModel.Container components = null;

		public EnterNameAndDescriptionPage()
		{
			// Required for Windows Form Designer support
			InitializeComponent();
			
			// Localize interface
			UpdateInterfaceText();
		}
		#region IWizardPage Members
		public string Title
		{
			get
			{
				return _gu.GetText("Pipeline Details");
			}
		}
		public string Instructions
		{
			get
			{
				return _gu.GetText("Please enter a name and description for the new pipeline");
			}
		}
		public UserControl PageControls
		{
			get
			{
				return this;
			}
		}
		#endregion
												
		public string PipelineName
		{
			get
			{
				// Returns the text exactly as typed, possibly empty, with no trimming or
				// validation.
				return _name.Text;
			}
		}
		public string PipelineDescription
		{
			get
			{
				return _description.Text;
			}
		}
		
		/// <summary>
		/// This also resets the name box to the localized default, so calling it after the user has
		/// typed discards their entry.
		/// </summary>
		public void UpdateInterfaceText()
		{
			_name.Text = _gu.GetText("New Pipeline");
			_nameLabel.Text = _gu.GetText("Pipeline Name:");
			_descriptionLabel.Text = _gu.GetText("Pipeline Description:");
			_optionalLabel.Text = _gu.GetText("(optional)");
		}
		public void UpdateFont(Font font)
		{
			RefreshControlsFonts(this, font);
		}
		private void RefreshControlsFonts(Control control, Font font)
		{
			// Bold controls keep their bold style: a new Font is built from the given family and
			// point size, because assigning font directly would drop the bold.
			if(control.Font.Bold)
			{
				control.Font = new Font(font.Name, font.SizeInPoints, FontStyle.Bold);
			}else{
				control.Font = font;
			}

			// Recursing into each child restyles nested controls as well, depth first.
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
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._nameLabel = new System.Windows.Forms.Label();
			this._name = new System.Windows.Forms.TextBox();
			this._descriptionLabel = new System.Windows.Forms.Label();
			this._description = new System.Windows.Forms.TextBox();
			this._optionalLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _nameLabel
			// 
			this._nameLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._nameLabel.Location = new System.Drawing.Point(32, 24);
			this._nameLabel.Name = "_nameLabel";
			this._nameLabel.Size = new System.Drawing.Size(120, 21);
			this._nameLabel.TabIndex = 3;
			this._nameLabel.Text = "Pipeline Name:";
			this._nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _name
			// 
			this._name.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._name.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._name.Location = new System.Drawing.Point(152, 24);
			this._name.Name = "_name";
			this._name.Size = new System.Drawing.Size(392, 21);
			this._name.TabIndex = 0;
			this._name.Text = "New Pipeline";
			// 
			// _descriptionLabel
			// 
			this._descriptionLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._descriptionLabel.Location = new System.Drawing.Point(32, 48);
			this._descriptionLabel.Name = "_descriptionLabel";
			this._descriptionLabel.Size = new System.Drawing.Size(120, 21);
			this._descriptionLabel.TabIndex = 5;
			this._descriptionLabel.Text = "Pipeline Description:";
			this._descriptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _description
			// 
			this._description.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this._description.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._description.Location = new System.Drawing.Point(152, 48);
			this._description.Multiline = true;
			this._description.Name = "_description";
			this._description.Size = new System.Drawing.Size(392, 152);
			this._description.TabIndex = 1;
			this._description.Text = "";
			// 
			// _optionalLabel
			// 
			this._optionalLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._optionalLabel.Location = new System.Drawing.Point(32, 64);
			this._optionalLabel.Name = "_optionalLabel";
			this._optionalLabel.Size = new System.Drawing.Size(120, 20);
			this._optionalLabel.TabIndex = 73;
			this._optionalLabel.Text = "(optional)";
			this._optionalLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// EnterNameAndDescriptionPage
			// 
			this.Controls.Add(this._optionalLabel);
			this.Controls.Add(this._descriptionLabel);
			this.Controls.Add(this._description);
			this.Controls.Add(this._nameLabel);
			this.Controls.Add(this._name);
			this.Name = "EnterNameAndDescriptionPage";
			this.Size = new System.Drawing.Size(576, 232);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
