/*
 * Shows a dialog that lists template folders found on disk beside the assembly, previews the
 * selected one and hands its folder name back through Template. The constructor builds the
 * controls, swaps in translated text and then scans the folders, filling the list. Each selection
 * change runs RefreshPreview, which loads that template's Preview.jpg into _currentPreview. The
 * paint handler draws that same bitmap, so the two share it as their only state. A caller reads
 * Template after the dialog closes with OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using GalsaDex.Framework.Common.Globalization;
using GalsaDex.Framework.Common.Reflection;

namespace GalsaDex.Framework.Controls.Forms
{
	/// <summary>
	/// Lets the user pick an HTML gallery template, showing a preview of each.
	/// </summary>
	public class HTMLGalleryTemplateDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button _cancel;
		private System.Windows.Forms.Button _ok;
		private System.Windows.Forms.GroupBox _previewGroup;
		private System.Windows.Forms.ListView _templates;
		private System.Windows.Forms.PictureBox _preview;
		private System.Windows.Forms.Label _message;
		private System.Windows.Forms.ImageList _icons;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ColumnHeader _templateNameHeader;
         
		/// <summary>
		/// Translates the interface strings in SetControlsText and the OK warning, using the
		/// English text as the lookup key.
		/// </summary>
		private GlobalizationUtils _gu = new GlobalizationUtils();

		/// <summary>
		/// Owned by the dialog. It is disposed before being replaced or cleared.
		/// </summary>
		private Bitmap _currentPreview = null;

		public HTMLGalleryTemplateDialog()
		{
			// The controls must exist before SetControlsText and PopulateTemplatesList touch them,
			// so this call comes first.
			InitializeComponent();
			this.SetControlsText();
			this.PopulateTemplatesList();
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(HTMLGalleryTemplateDialog));
			this._cancel = new System.Windows.Forms.Button();
			this._ok = new System.Windows.Forms.Button();
			this._previewGroup = new System.Windows.Forms.GroupBox();
			this._preview = new System.Windows.Forms.PictureBox();
			this._templates = new System.Windows.Forms.ListView();
			this._templateNameHeader = new System.Windows.Forms.ColumnHeader();
			this._icons = new System.Windows.Forms.ImageList(this.components);
			this._message = new System.Windows.Forms.Label();
			this._previewGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// _cancel
			// 
			this._cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._cancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cancel.Location = new System.Drawing.Point(592, 408);
			this._cancel.Name = "_cancel";
			this._cancel.TabIndex = 3;
			this._cancel.Text = "Cancel";
			this._cancel.Click += new System.EventHandler(this._cancel_Click);
			// 
			// _ok
			// 
			this._ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._ok.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._ok.Location = new System.Drawing.Point(504, 408);
			this._ok.Name = "_ok";
			this._ok.TabIndex = 4;
			this._ok.Text = "OK";
			this._ok.Click += new System.EventHandler(this._ok_Click);
			// 
			// _previewGroup
			// 
			this._previewGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._previewGroup.Controls.Add(this._preview);
			this._previewGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._previewGroup.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._previewGroup.Location = new System.Drawing.Point(240, 48);
			this._previewGroup.Name = "_previewGroup";
			this._previewGroup.Size = new System.Drawing.Size(432, 344);
			this._previewGroup.TabIndex = 5;
			this._previewGroup.TabStop = false;
			this._previewGroup.Text = "Preview";
			// 
			// _preview
			// 
			this._preview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._preview.BackColor = System.Drawing.Color.White;
			this._preview.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_preview.BackgroundImage")));
			this._preview.Location = new System.Drawing.Point(16, 20);
			this._preview.Name = "_preview";
			this._preview.Size = new System.Drawing.Size(400, 310);
			this._preview.TabIndex = 0;
			this._preview.TabStop = false;
			this._preview.Paint += new System.Windows.Forms.PaintEventHandler(this._preview_Paint);
			// 
			// _templates
			// 
			this._templates.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this._templates.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this._templateNameHeader});
			this._templates.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._templates.FullRowSelect = true;
			this._templates.Location = new System.Drawing.Point(16, 48);
			this._templates.MultiSelect = false;
			this._templates.Name = "_templates";
			this._templates.Size = new System.Drawing.Size(208, 344);
			this._templates.SmallImageList = this._icons;
			this._templates.TabIndex = 6;
			this._templates.View = System.Windows.Forms.View.Details;
			this._templates.SelectedIndexChanged += new System.EventHandler(this._templates_SelectedIndexChanged);
			// 
			// _templateNameHeader
			// 
			this._templateNameHeader.Text = "Template Name";
			this._templateNameHeader.Width = 180;
			// 
			// _icons
			// 
			this._icons.ImageSize = new System.Drawing.Size(16, 16);
			this._icons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_icons.ImageStream")));
			this._icons.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// _message
			// 
			this._message.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._message.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._message.Location = new System.Drawing.Point(16, 16);
			this._message.Name = "_message";
			this._message.Size = new System.Drawing.Size(656, 16);
			this._message.TabIndex = 7;
			this._message.Text = "Please select a template from the list below.";
			// 
			// HTMLGalleryTemplateDialog
			// 
			this.AcceptButton = this._ok;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(688, 446);
			this.Controls.Add(this._message);
			this.Controls.Add(this._templates);
			this.Controls.Add(this._previewGroup);
			this.Controls.Add(this._ok);
			this.Controls.Add(this._cancel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimizeBox = false;
			this.Name = "HTMLGalleryTemplateDialog";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select a Template";
			this._previewGroup.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Returns the selected template's folder name, or an empty string when nothing is
		/// selected.
		/// </summary>
		public string Template
		{
			get
			{
				// MultiSelect is off, so at most one item can be selected and index 0 is the whole
				// selection.
				if (this._templates.SelectedItems.Count > 0)
				{
					return this._templates.SelectedItems[0].Text;
				}
				else
				{
					return "";
				}
			}
			// Selects the first item whose text matches exactly. With no match, the selection
			// stays as it was.
			set
			{
				string template = value;
				foreach (ListViewItem item in this._templates.Items)
				{
					if (item.Text == template)
					{
						item.Selected = true;
						// Gives the list focus so the chosen row shows as selected.
						this._templates.Select();
						break;
					}
				}
			}
		}

		/// <summary>
		/// Replaces every designer default caption with its translation, so the designer text only
		/// matters when no translation is found.
		/// </summary>
		private void SetControlsText()
		{
			this.Text = this._gu.GetText("Select a Template");
			this._message.Text = this._gu.GetText("Please select a template from the list below.");
			this._previewGroup.Text = this._gu.GetText("Preview");
			this._ok.Text = this._gu.GetText("OK");
			this._cancel.Text = this._gu.GetText("Cancel");
			this._templateNameHeader.Text = this._gu.GetText("Template Name");
		}

		private void PopulateTemplatesList()
		{
			// Templates live in subfolders of "Templates" beside the assembly. A folder named
			// after the current culture, such as "en-US", takes precedence over "Default". If
			// neither exists, the list stays empty. The invariant culture (no name) has no folder.
			string templatesFolder = System.IO.Path.Combine(ReflectionUtils.GetExecutingAssemblyFolder(), "Templates");
			string cultureName = System.Threading.Thread.CurrentThread.CurrentCulture.Name;
			string currentCultureFolder = System.IO.Path.Combine(templatesFolder, cultureName);

			// An empty culture name would make Path.Combine return the Templates folder itself,
			// and the culture folders would then be listed as templates.
			if (cultureName.Length > 0 && System.IO.Directory.Exists(currentCultureFolder))
			{
				PopulateTemplatesList(currentCultureFolder);
			}
			else
			{
				string defaultFolder = System.IO.Path.Combine(templatesFolder, "Default");
				if (System.IO.Directory.Exists(defaultFolder))
				{
					PopulateTemplatesList(defaultFolder);
				}
			}
		}

		/// <summary>
		/// Only direct subfolders count as templates; deeper folders are not scanned. Items are
		/// appended without clearing, so a second call would add duplicates.
		/// </summary>
		private void PopulateTemplatesList(string templatesFolder)
		{
			if (System.IO.Directory.Exists(templatesFolder))
			{
				string[] directories = System.IO.Directory.GetDirectories(templatesFolder);
				foreach (string directory in directories)
				{
					System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(directory);
					// Each subfolder is one template, all shown with icon 0. The full path goes in
					// Tag so RefreshPreview can find Preview.jpg.
					ListViewItem item = this._templates.Items.Add(directoryInfo.Name, 0);
					item.Tag = directory;
				}

				if (this._templates.Items.Count > 0)
				{
					// Preselecting the first item lets OK work at once and loads its preview
					// through SelectedIndexChanged.
					this._templates.Items[0].Selected = true;
					this._templates.Select();
				}
			}
		}

		/// <summary>
		/// With exactly one selection it swaps in that template's preview; with none it drops the
		/// current bitmap.
		/// </summary>
		private void RefreshPreview()
		{
			if (this._templates.SelectedItems.Count == 1)
			{
				// Tag holds the full folder path stored by PopulateTemplatesList.
				string previewImage = System.IO.Path.Combine(this._templates.SelectedItems[0].Tag.ToString(), "Preview.jpg");
				if (System.IO.File.Exists(previewImage))
				{
					if (this._currentPreview != null)
					{
						// A Bitmap built from a file keeps that file open while it lives, so the
						// old one is released before loading the next.
						this._currentPreview.Dispose();
						this._currentPreview = null;
						System.GC.Collect();
					}
					this._currentPreview = new Bitmap(previewImage);
				}
			}
			else
			{
				if (this._currentPreview != null)
				{
					this._currentPreview.Dispose();
					this._currentPreview = null;
					System.GC.Collect();
				}
			}
			// Forces an immediate repaint, so _preview_Paint draws the new bitmap or nothing.
			this._preview.Refresh();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					// Disposing the container also releases the image list created with it.
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Goes through the same check whether OK is clicked or Enter triggers it as AcceptButton.
		/// </summary>
		private void _ok_Click(object sender, System.EventArgs e)
		{
			// With nothing selected, the dialog stays open.
			if (this._templates.SelectedItems.Count == 0)
			{
				MessageBox.Show(this._gu.GetText("You must select a template from the list on the left before you can continue."), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			else
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		private void _cancel_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult makes ShowDialog return Cancel, so callers should not read
			// Template after this.
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void _templates_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Runs on every selection change, including deselection, when no item is selected.
			this.RefreshPreview();
		}

		private void _preview_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// With no bitmap, nothing is drawn over the white back colour and background image.
			if (this._currentPreview != null)
			{
				int maxWidth = this._preview.ClientSize.Width;
				int maxHeight = this._preview.ClientSize.Height;

				int templateWidth = this._currentPreview.Width;
				int templateHeight = this._currentPreview.Height;

				// Centres the image at natural size without scaling. For example, a 400-wide box
				// and a 300-wide image give 50. An image larger than the box gets a negative
				// offset and is cut equally on both sides.
				double leftPad = (double)(maxWidth - templateWidth) / (double)2;
				double topPad = (double)(maxHeight - templateHeight) / (double)2;

				// Math.Round rounds halves to even, so an odd gap of 101 gives 50.5 and then 50,
				// while 103 gives 51.5 and then 52.
				int left = (int)Math.Round(leftPad);
				int top = (int)Math.Round(topPad);

				// Passing the pixel width and height draws the image one pixel per pixel, whatever
				// resolution the JPEG file records.
				e.Graphics.DrawImage(this._currentPreview, left, top, templateWidth, templateHeight);
			}
		}
	}
}
