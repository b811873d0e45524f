namespace GalsaDex.Framework.Controls.UserControls
{
	partial class ImageViewerDialogPanel
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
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
			this._master = new System.Windows.Forms.SplitContainer();
			this._exifListAndHistogram = new System.Windows.Forms.SplitContainer();
			this._histogramPanel = new System.Windows.Forms.Panel();
			this._histogramDisplayBorderPanel = new System.Windows.Forms.Panel();
			this._histogramDisplay = new System.Windows.Forms.PictureBox();
			this._histogramChannel = new System.Windows.Forms.ComboBox();
			this._histogramLabel = new System.Windows.Forms.Label();
			this._pictureBoxPanel = new System.Windows.Forms.Panel();
			this._pictureBox = new System.Windows.Forms.PictureBox();
			this._exifPropertyList = new GalsaDex.Framework.Controls.UserControls.ExifPropertyList();
			this._master.Panel1.SuspendLayout();
			this._master.Panel2.SuspendLayout();
			this._master.SuspendLayout();
			this._exifListAndHistogram.Panel1.SuspendLayout();
			this._exifListAndHistogram.Panel2.SuspendLayout();
			this._exifListAndHistogram.SuspendLayout();
			this._histogramPanel.SuspendLayout();
			this._histogramDisplayBorderPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._histogramDisplay)).BeginInit();
			this._pictureBoxPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._pictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// _master
			// 
			this._master.Dock = System.Windows.Forms.DockStyle.Fill;
			this._master.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this._master.IsSplitterFixed = true;
			this._master.Location = new System.Drawing.Point(0, 0);
			this._master.Name = "_master";
			// 
			// _master.Panel1
			// 
			this._master.Panel1.Controls.Add(this._exifListAndHistogram);
			// 
			// _master.Panel2
			// 
			this._master.Panel2.Controls.Add(this._pictureBoxPanel);
			this._master.Size = new System.Drawing.Size(551, 371);
			this._master.SplitterDistance = 273;
			this._master.TabIndex = 3;
			// 
			// _exifListAndHistogram
			// 
			this._exifListAndHistogram.Dock = System.Windows.Forms.DockStyle.Fill;
			this._exifListAndHistogram.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
			this._exifListAndHistogram.IsSplitterFixed = true;
			this._exifListAndHistogram.Location = new System.Drawing.Point(0, 0);
			this._exifListAndHistogram.Name = "_exifListAndHistogram";
			this._exifListAndHistogram.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// _exifListAndHistogram.Panel1
			// 
			this._exifListAndHistogram.Panel1.Controls.Add(this._exifPropertyList);
			// 
			// _exifListAndHistogram.Panel2
			// 
			this._exifListAndHistogram.Panel2.Controls.Add(this._histogramPanel);
			this._exifListAndHistogram.Size = new System.Drawing.Size(273, 371);
			this._exifListAndHistogram.SplitterDistance = 181;
			this._exifListAndHistogram.TabIndex = 1;
			// 
			// _histogramPanel
			// 
			this._histogramPanel.Controls.Add(this._histogramDisplayBorderPanel);
			this._histogramPanel.Controls.Add(this._histogramChannel);
			this._histogramPanel.Controls.Add(this._histogramLabel);
			this._histogramPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._histogramPanel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._histogramPanel.Location = new System.Drawing.Point(0, 0);
			this._histogramPanel.Name = "_histogramPanel";
			this._histogramPanel.Size = new System.Drawing.Size(273, 186);
			this._histogramPanel.TabIndex = 0;
			// 
			// _histogramDisplayBorderPanel
			// 
			this._histogramDisplayBorderPanel.BackColor = System.Drawing.Color.Black;
			this._histogramDisplayBorderPanel.Controls.Add(this._histogramDisplay);
			this._histogramDisplayBorderPanel.Location = new System.Drawing.Point(7, 35);
			this._histogramDisplayBorderPanel.Name = "_histogramDisplayBorderPanel";
			this._histogramDisplayBorderPanel.Size = new System.Drawing.Size(258, 146);
			this._histogramDisplayBorderPanel.TabIndex = 42;
			// 
			// _histogramDisplay
			// 
			this._histogramDisplay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._histogramDisplay.BackColor = System.Drawing.Color.White;
			this._histogramDisplay.Location = new System.Drawing.Point(1, 1);
			this._histogramDisplay.Name = "_histogramDisplay";
			this._histogramDisplay.Size = new System.Drawing.Size(256, 144);
			this._histogramDisplay.TabIndex = 23;
			this._histogramDisplay.TabStop = false;
			this._histogramDisplay.Paint += new System.Windows.Forms.PaintEventHandler(this._histogramDisplay_Paint);
			// 
			// _histogramChannel
			// 
			this._histogramChannel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._histogramChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._histogramChannel.Items.AddRange(new object[] {
            "RGB",
            "Red",
            "Green",
            "Blue",
            "Luminance"});
			this._histogramChannel.Location = new System.Drawing.Point(81, 7);
			this._histogramChannel.Name = "_histogramChannel";
			this._histogramChannel.Size = new System.Drawing.Size(184, 21);
			this._histogramChannel.TabIndex = 41;
			this._histogramChannel.SelectedIndexChanged += new System.EventHandler(this._histogramChannel_SelectedIndexChanged);
			// 
			// _histogramLabel
			// 
			this._histogramLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._histogramLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._histogramLabel.Location = new System.Drawing.Point(9, 7);
			this._histogramLabel.Name = "_histogramLabel";
			this._histogramLabel.Size = new System.Drawing.Size(64, 21);
			this._histogramLabel.TabIndex = 40;
			this._histogramLabel.Text = "Histogram:";
			this._histogramLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _pictureBoxPanel
			// 
			this._pictureBoxPanel.AutoScroll = true;
			this._pictureBoxPanel.BackColor = System.Drawing.Color.White;
			this._pictureBoxPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._pictureBoxPanel.Controls.Add(this._pictureBox);
			this._pictureBoxPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._pictureBoxPanel.Location = new System.Drawing.Point(0, 0);
			this._pictureBoxPanel.Name = "_pictureBoxPanel";
			this._pictureBoxPanel.Size = new System.Drawing.Size(274, 371);
			this._pictureBoxPanel.TabIndex = 1;
			this._pictureBoxPanel.Resize += new System.EventHandler(this._pictureBoxPanel_Resize);
			// 
			// _pictureBox
			// 
			this._pictureBox.BackColor = System.Drawing.Color.Transparent;
			this._pictureBox.Location = new System.Drawing.Point(0, 0);
			this._pictureBox.Name = "_pictureBox";
			this._pictureBox.Size = new System.Drawing.Size(100, 50);
			this._pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this._pictureBox.TabIndex = 0;
			this._pictureBox.TabStop = false;
			// 
			// _exifPropertyList
			// 
			this._exifPropertyList.Dock = System.Windows.Forms.DockStyle.Fill;
			this._exifPropertyList.Location = new System.Drawing.Point(0, 0);
			this._exifPropertyList.Name = "_exifPropertyList";
			this._exifPropertyList.Size = new System.Drawing.Size(273, 181);
			this._exifPropertyList.TabIndex = 0;
			// 
			// ImageViewerDialogPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._master);
			this.Name = "ImageViewerDialogPanel";
			this.Size = new System.Drawing.Size(551, 371);
			this.Load += new System.EventHandler(this.ImageViewerDialogPanel_Load);
			this._master.Panel1.ResumeLayout(false);
			this._master.Panel2.ResumeLayout(false);
			this._master.ResumeLayout(false);
			this._exifListAndHistogram.Panel1.ResumeLayout(false);
			this._exifListAndHistogram.Panel2.ResumeLayout(false);
			this._exifListAndHistogram.ResumeLayout(false);
			this._histogramPanel.ResumeLayout(false);
			this._histogramDisplayBorderPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._histogramDisplay)).EndInit();
			this._pictureBoxPanel.ResumeLayout(false);
			this._pictureBoxPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._pictureBox)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.SplitContainer _master;
		private System.Windows.Forms.SplitContainer _exifListAndHistogram;
		private ExifPropertyList _exifPropertyList;
		private System.Windows.Forms.Panel _histogramPanel;
		private System.Windows.Forms.Panel _histogramDisplayBorderPanel;
		private System.Windows.Forms.PictureBox _histogramDisplay;
		private System.Windows.Forms.ComboBox _histogramChannel;
		private System.Windows.Forms.Label _histogramLabel;
		private System.Windows.Forms.Panel _pictureBoxPanel;
		private System.Windows.Forms.PictureBox _pictureBox;
	}
}
