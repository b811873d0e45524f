/*
 * Modal dialog that lists bracketed placeholder names, such as [DateTaken], in four groups and
 * lets the user choose one. The constructor builds the controls and then fills the list. The
 * caller shows the form, checks for DialogResult.OK and reads SelectedVariable. OK, Enter (through
 * AcceptButton) and double-click close with OK only when an item is selected, so an OK result from
 * these handlers comes with a non-empty selection.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GalsaDex.Framework.Controls.Forms
{
	public class VariablesPicker : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListView _variables;
		private System.Windows.Forms.Button _cancel;
		private System.Windows.Forms.Button _ok;
		private System.Windows.Forms.ImageList _icons;
		private System.Windows.Forms.ColumnHeader columnHeader1;

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VariablesPicker));
			this._variables = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this._icons = new System.Windows.Forms.ImageList(this.components);
			this._cancel = new System.Windows.Forms.Button();
			this._ok = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _variables
			// 
			this._variables.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right);
			this._variables.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                         this.columnHeader1});
			this._variables.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this._variables.Location = new System.Drawing.Point(12, 12);
			this._variables.MultiSelect = false;
			this._variables.Name = "_variables";
			this._variables.Size = new System.Drawing.Size(251, 398);
			this._variables.SmallImageList = this._icons;
			this._variables.TabIndex = 0;
			this._variables.UseCompatibleStateImageBehavior = false;
			this._variables.View = System.Windows.Forms.View.Details;
			this._variables.DoubleClick += new System.EventHandler(this._variables_DoubleClick);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Data";
			this.columnHeader1.Width = 209;
			// 
			// _icons
			// 
			this._icons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_icons.ImageStream")));
			this._icons.TransparentColor = System.Drawing.Color.Transparent;
			this._icons.Images.SetKeyName(0, "Variables.gif");
			// 
			// _cancel
			// 
			this._cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._cancel.Location = new System.Drawing.Point(174, 416);
			this._cancel.Name = "_cancel";
			this._cancel.Size = new System.Drawing.Size(89, 28);
			this._cancel.TabIndex = 1;
			this._cancel.Text = "Cancel";
			this._cancel.UseVisualStyleBackColor = true;
			this._cancel.Click += new System.EventHandler(this._cancel_Click);
			// 
			// _ok
			// 
			this._ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._ok.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._ok.Location = new System.Drawing.Point(79, 416);
			this._ok.Name = "_ok";
			this._ok.Size = new System.Drawing.Size(89, 28);
			this._ok.TabIndex = 2;
			this._ok.Text = "OK";
			this._ok.UseVisualStyleBackColor = true;
			this._ok.Click += new System.EventHandler(this._ok_Click);
			// 
			// VariablesPicker
			// 
			this.AcceptButton = this._ok;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(275, 456);
			this.Controls.Add(this._ok);
			this.Controls.Add(this._cancel);
			this.Controls.Add(this._variables);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "VariablesPicker";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Data";
			this.ResumeLayout(false);

		}
		private System.ComponentModel.IContainer components = null;

		public VariablesPicker()
		{
			InitializeComponent();
			// Must follow InitializeComponent, which creates _variables and its image list.
			PopulateVariablesList();
		}

		private void PopulateVariablesList()
		{
			// The groups are registered with the list view first, so the items added below can be
			// placed under these headings.
			ListViewGroup numbers = new ListViewGroup("Numbers");
			ListViewGroup original = new ListViewGroup("Original Information");
			ListViewGroup dateTimeNow = new ListViewGroup("Date & Time Now");
			ListViewGroup dateTaken = new ListViewGroup("Date Taken");
			_variables.Groups.Add (numbers);
			_variables.Groups.Add (original);
			_variables.Groups.Add (dateTimeNow);
			_variables.Groups.Add (dateTaken);

			AddVariable ("[ImageNumber]", numbers);
			AddVariable ("[ImageNumberInFolder]", numbers);
			AddVariable ("[TotalImages]", numbers);

			AddVariable ("[OriginalFullPath]", original);
			AddVariable ("[OriginalFileName]", original);
			AddVariable ("[OriginalSize]", original);
			AddVariable ("[OriginalWidth]", original);
			AddVariable ("[OriginalHeight]", original);

			AddVariable ("[Today]", dateTimeNow);
			AddVariable ("[Now]", dateTimeNow);

			AddVariable ("[DateTaken]", dateTaken);
			AddVariable ("[DateTakenDay]", dateTaken);
			AddVariable ("[DateTakenMonth]", dateTaken);
			AddVariable ("[DateTakenYear]", dateTaken);
			AddVariable ("[DateTakenMonthName]", dateTaken);
			AddVariable ("[DateTakenDayOfWeek]", dateTaken);
			AddVariable ("[DateTakenTime]", dateTaken);
			AddVariable ("[DateTakenHour]", dateTaken);
			AddVariable ("[DateTakenMinute]", dateTaken);
			AddVariable ("[DateTakenSecond]", dateTaken);
		}

		private void AddVariable(string variable, ListViewGroup group)
		{
			// Image index 0 is the single image loaded into _icons, so every entry shows the same
			// icon.
			ListViewItem item = _variables.Items.Add (variable, 0);
			item.Group = group;
		}

		#region Public Properties
		public string SelectedVariable 
		{ 
			get 
			{
				// MultiSelect is off, so at most one item can be selected; with none selected the
				// result is an empty string.
				if (_variables.SelectedItems.Count > 0)
					return _variables.SelectedItems[0].Text;
				else
					return "";
			}
		}
		#endregion

		#region Event Handlers
		private void _cancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void _ok_Click(object sender, EventArgs e)
		{
			if (_variables.SelectedItems.Count > 0)
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
			else
			{
				// Without a selection the dialog stays open and DialogResult is left unchanged.
				MessageBox.Show ("You need to select a data item to insert", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		private void _variables_DoubleClick(object sender, EventArgs e)
		{
			// A double-click that leaves nothing selected is ignored rather than closing the form.
			if (_variables.SelectedItems.Count > 0)
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}
		#endregion
	}
}
