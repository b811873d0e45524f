using System;

namespace GalsaDex.Applications.ResizeMyPhotos.Controls
{
    partial class SaveSettingsBox
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
	  	private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

		/// <summary> 
        /// Clean up any resources being used.
        /// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SaveSettingsBox));
            this._box = new System.Windows.Forms.Panel();
            this._saveName = new System.Windows.Forms.Label();
            this._delete = new System.Windows.Forms.LinkLabel();
            this._date = new System.Windows.Forms.Label();
            this._dragIcon = new System.Windows.Forms.PictureBox();
            this._dragText = new System.Windows.Forms.Label();
            this._box.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dragIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // _box
            // 
            this._box.BackColor = System.Drawing.Color.Lavender;
            this._box.Controls.Add(this._saveName);
            this._box.Controls.Add(this._delete);
            this._box.Controls.Add(this._date);
            this._box.Controls.Add(this._dragIcon);
            this._box.Controls.Add(this._dragText);
            this._box.Dock = System.Windows.Forms.DockStyle.Fill;
            this._box.Location = new System.Drawing.Point(0, 0);
            this._box.Name = "_box";
            this._box.Size = new System.Drawing.Size(298, 45);
            this._box.TabIndex = 2;
            this._box.Click += new System.EventHandler(this._box_Click);
            // 
            // _saveName
            // 
            this._saveName.AutoSize = true;
            this._saveName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._saveName.Location = new System.Drawing.Point(3, 3);
            this._saveName.Name = "_saveName";
            this._saveName.Size = new System.Drawing.Size(97, 13);
            this._saveName.TabIndex = 2;
            this._saveName.Text = "My Saved Name";
            this._saveName.Click += new System.EventHandler(this._saveName_Click);
            // 
            // _delete
            // 
            this._delete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._delete.AutoSize = true;
            this._delete.Location = new System.Drawing.Point(257, 27);
            this._delete.Name = "_delete";
            this._delete.Size = new System.Drawing.Size(38, 13);
            this._delete.TabIndex = 4;
            this._delete.TabStop = true;
            this._delete.Text = "Delete";
            this._delete.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._delete_LinkClicked);
            // 
            // _date
            // 
            this._date.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._date.Location = new System.Drawing.Point(200, 3);
            this._date.Name = "_date";
            this._date.Size = new System.Drawing.Size(95, 13);
            this._date.TabIndex = 3;
            this._date.Text = "17 Dec 06";
            this._date.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this._date.Click += new System.EventHandler(this._date_Click);
            // 
            // _dragIcon
            // 
            this._dragIcon.Image = ((System.Drawing.Image)(resources.GetObject("_dragIcon.Image")));
            this._dragIcon.Location = new System.Drawing.Point(3, 24);
            this._dragIcon.Name = "_dragIcon";
            this._dragIcon.Size = new System.Drawing.Size(16, 16);
            this._dragIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this._dragIcon.TabIndex = 1;
            this._dragIcon.TabStop = false;
            this._dragIcon.Click += new System.EventHandler(this._dragIcon_Click);
            // 
            // _dragText
            // 
            this._dragText.AutoSize = true;
            this._dragText.ForeColor = System.Drawing.Color.DarkGray;
            this._dragText.Location = new System.Drawing.Point(21, 25);
            this._dragText.Name = "_dragText";
            this._dragText.Size = new System.Drawing.Size(180, 13);
            this._dragText.TabIndex = 0;
            this._dragText.Text = "Drag photos here to resize them now";
            this._dragText.Click += new System.EventHandler(this._dragText_Click);
            // 
            // SaveSettingsBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._box);
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Name = "SaveSettingsBox";
            this.Size = new System.Drawing.Size(298, 45);
            this._box.ResumeLayout(false);
            this._box.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dragIcon)).EndInit();
            this.ResumeLayout(false);

        } 
		#endregion

        private System.Windows.Forms.Panel _box;
        private System.Windows.Forms.LinkLabel _delete;
        private System.Windows.Forms.Label _date;
        private System.Windows.Forms.Label _saveName;
        private System.Windows.Forms.PictureBox _dragIcon;
        private System.Windows.Forms.Label _dragText;
    }
}
