/*
 * Edits the pipeline settings in an options panel. LoadSettings copies the loop protection limit,
 * the flow chart item width and height, the "Show Me" image path and the saved pipelines folder
 * from a settings object into the panel's controls, and UpdateSettings writes the control values
 * back onto a settings object. The two browse buttons fill the path text boxes from a file or
 * folder dialog, so a chosen path reaches the settings only when UpdateSettings next runs.
 * InitializeComponent must run first, since the other methods use the controls it creates.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GalsaDex.Applications.ImageGenius.WinApp.Interfaces;
using GalsaDex.Framework.Imaging.IO;
using GalsaDex.Applications.ImageGenius.Interfaces;

namespace GalsaDex.Applications.ImageGenius.WinApp.Controls.Options {

	/// <summary>
	/// Options panel to do with the pipelines, flowchart-ness, etc.
	/// </summary>
	public class PipelineOptionsPanel : OptionsPanel, IOptionsPanel {
		private System.Windows.Forms.GroupBox _pipelinesGroup;
		private System.Windows.Forms.Label _operationDimensionsXLabel;
		private System.Windows.Forms.Label _operationDimensionsPixelsLabel;
		private System.Windows.Forms.NumericUpDown _operationHeight;
		private System.Windows.Forms.NumericUpDown _operationWidth;
		private System.Windows.Forms.Label _defaultOperationDimensionsLabel;
		private System.Windows.Forms.Label _infinateLoopHitsPerLabel;
		private System.Windows.Forms.NumericUpDown _infinateLoopProtectionLimit;
		private System.Windows.Forms.Label _infinateLoopLabel;
		private System.Windows.Forms.TextBox _showMeFilePath;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button _showMeBrowse;
		private System.Windows.Forms.Button _savedPipelinesFolderBrowse;
		private System.Windows.Forms.TextBox _savedPipelinesFolderPath;
		private System.Windows.Forms.Label label2;
		#region Constructor / App methods.
		public PipelineOptionsPanel() {
			InitializeComponent();
		}

		/// <summary>
		/// Assigning NumericUpDown.Value outside its Minimum and Maximum throws
		/// ArgumentOutOfRangeException, so a stored width or height must lie in 10 to 500 and a
		/// loop limit in 5 to 9999. A stored width of 600, for example, stops loading at that
		/// assignment and leaves the height and the path boxes unset.
		/// </summary>
		public void LoadSettings(IImageGeniusSettings settings) {
			_infinateLoopProtectionLimit.Value = settings.PipelinesInfinateLoopProtectionLimit;
			_operationWidth.Value = settings.FlowChartItemWidth;
			_operationHeight.Value = settings.FlowChartItemHeight;
			_showMeFilePath.Text = settings.ShowMeImagePath;
			_savedPipelinesFolderPath.Text = settings.PipelineSaveFolderPath;

			SetControlsEnabledState();
		}

		public void UpdateSettings(IImageGeniusSettings settings) {
			// Value is a decimal, and with the control's default of no decimal places it holds a
			// whole number, so the int cast loses nothing within these ranges.
			settings.PipelinesInfinateLoopProtectionLimit = (int) _infinateLoopProtectionLimit.Value;
			settings.FlowChartItemWidth = (int) _operationWidth.Value;
			settings.FlowChartItemHeight = (int) _operationHeight.Value;
			settings.ShowMeImagePath = _showMeFilePath.Text;
			settings.PipelineSaveFolderPath = _savedPipelinesFolderPath.Text;
		}

        public void ValidateSettings() {
        }        
        #endregion
        #region Event Handlers.
        private void _showMeBrowse_Click(object sender, System.EventArgs e) {
			SupportedFormats formats = new SupportedFormats();

			// The path box is written only when the user confirms with OK, and cancelling keeps
			// the earlier text.
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Multiselect = false;
			openFileDialog.Filter = formats.Filter();
			openFileDialog.CheckFileExists = true;
			openFileDialog.CheckPathExists = true;
			openFileDialog.Title = "Select an image to use with the 'Show Me' preview";
			if (openFileDialog.ShowDialog() == DialogResult.OK) {
				this._showMeFilePath.Text = openFileDialog.FileName;
			}
		}

		private void _snapToGrid_CheckedChanged(object sender, System.EventArgs e) {
			SetControlsEnabledState();
		}
		#endregion
		#region Utility methods.
		private void SetControlsEnabledState() {
		}
		#endregion
		#region Component Designer generated code
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this._pipelinesGroup = new System.Windows.Forms.GroupBox();
			this._savedPipelinesFolderBrowse = new System.Windows.Forms.Button();
			this._savedPipelinesFolderPath = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this._showMeBrowse = new System.Windows.Forms.Button();
			this._showMeFilePath = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this._operationDimensionsXLabel = new System.Windows.Forms.Label();
			this._operationDimensionsPixelsLabel = new System.Windows.Forms.Label();
			this._operationHeight = new System.Windows.Forms.NumericUpDown();
			this._operationWidth = new System.Windows.Forms.NumericUpDown();
			this._defaultOperationDimensionsLabel = new System.Windows.Forms.Label();
			this._infinateLoopHitsPerLabel = new System.Windows.Forms.Label();
			this._infinateLoopProtectionLimit = new System.Windows.Forms.NumericUpDown();
			this._infinateLoopLabel = new System.Windows.Forms.Label();
			this._pipelinesGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._operationHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._operationWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._infinateLoopProtectionLimit)).BeginInit();
			this.SuspendLayout();
			// 
			// _pipelinesGroup
			// 
			this._pipelinesGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._pipelinesGroup.Controls.Add(this._savedPipelinesFolderBrowse);
			this._pipelinesGroup.Controls.Add(this._savedPipelinesFolderPath);
			this._pipelinesGroup.Controls.Add(this.label2);
			this._pipelinesGroup.Controls.Add(this._showMeBrowse);
			this._pipelinesGroup.Controls.Add(this._showMeFilePath);
			this._pipelinesGroup.Controls.Add(this.label1);
			this._pipelinesGroup.Controls.Add(this._operationDimensionsXLabel);
			this._pipelinesGroup.Controls.Add(this._operationDimensionsPixelsLabel);
			this._pipelinesGroup.Controls.Add(this._operationHeight);
			this._pipelinesGroup.Controls.Add(this._operationWidth);
			this._pipelinesGroup.Controls.Add(this._defaultOperationDimensionsLabel);
			this._pipelinesGroup.Controls.Add(this._infinateLoopHitsPerLabel);
			this._pipelinesGroup.Controls.Add(this._infinateLoopProtectionLimit);
			this._pipelinesGroup.Controls.Add(this._infinateLoopLabel);
			this._pipelinesGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._pipelinesGroup.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._pipelinesGroup.Location = new System.Drawing.Point(8, 34);
			this._pipelinesGroup.Name = "_pipelinesGroup";
			this._pipelinesGroup.Size = new System.Drawing.Size(499, 155);
			this._pipelinesGroup.TabIndex = 6;
			this._pipelinesGroup.TabStop = false;
			this._pipelinesGroup.Text = "Pipelines";
			// 
			// _savedPipelinesFolderBrowse
			// 
			this._savedPipelinesFolderBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._savedPipelinesFolderBrowse.Location = new System.Drawing.Point(459, 119);
			this._savedPipelinesFolderBrowse.Name = "_savedPipelinesFolderBrowse";
			this._savedPipelinesFolderBrowse.Size = new System.Drawing.Size(30, 21);
			this._savedPipelinesFolderBrowse.TabIndex = 17;
			this._savedPipelinesFolderBrowse.Text = "...";
			this._savedPipelinesFolderBrowse.UseVisualStyleBackColor = true;
			this._savedPipelinesFolderBrowse.Click += new System.EventHandler(this._savedPipelinesFolderBrowse_Click);
			// 
			// _savedPipelinesFolderPath
			// 
			this._savedPipelinesFolderPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._savedPipelinesFolderPath.Location = new System.Drawing.Point(208, 119);
			this._savedPipelinesFolderPath.Name = "_savedPipelinesFolderPath";
			this._savedPipelinesFolderPath.Size = new System.Drawing.Size(245, 21);
			this._savedPipelinesFolderPath.TabIndex = 16;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(13, 117);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(184, 23);
			this.label2.TabIndex = 15;
			this.label2.Text = "Saved pipelines folder path:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _showMeBrowse
			// 
			this._showMeBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._showMeBrowse.Location = new System.Drawing.Point(459, 92);
			this._showMeBrowse.Name = "_showMeBrowse";
			this._showMeBrowse.Size = new System.Drawing.Size(30, 21);
			this._showMeBrowse.TabIndex = 14;
			this._showMeBrowse.Text = "...";
			this._showMeBrowse.UseVisualStyleBackColor = true;
			this._showMeBrowse.Click += new System.EventHandler(this._showMeBrowse_Click);
			// 
			// _showMeFilePath
			// 
			this._showMeFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._showMeFilePath.Location = new System.Drawing.Point(208, 92);
			this._showMeFilePath.Name = "_showMeFilePath";
			this._showMeFilePath.Size = new System.Drawing.Size(245, 21);
			this._showMeFilePath.TabIndex = 13;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(13, 90);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(184, 23);
			this.label1.TabIndex = 12;
			this.label1.Text = "\"Show Me\" image file path:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _operationDimensionsXLabel
			// 
			this._operationDimensionsXLabel.Location = new System.Drawing.Point(264, 26);
			this._operationDimensionsXLabel.Name = "_operationDimensionsXLabel";
			this._operationDimensionsXLabel.Size = new System.Drawing.Size(8, 23);
			this._operationDimensionsXLabel.TabIndex = 11;
			this._operationDimensionsXLabel.Text = "x";
			this._operationDimensionsXLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _operationDimensionsPixelsLabel
			// 
			this._operationDimensionsPixelsLabel.AutoSize = true;
			this._operationDimensionsPixelsLabel.Location = new System.Drawing.Point(334, 28);
			this._operationDimensionsPixelsLabel.Name = "_operationDimensionsPixelsLabel";
			this._operationDimensionsPixelsLabel.Size = new System.Drawing.Size(34, 13);
			this._operationDimensionsPixelsLabel.TabIndex = 10;
			this._operationDimensionsPixelsLabel.Text = "pixels";
			this._operationDimensionsPixelsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _operationHeight
			// 
			this._operationHeight.Location = new System.Drawing.Point(274, 26);
			this._operationHeight.Maximum = new decimal(new int[] {
														500,
														0,
														0,
														0});
			this._operationHeight.Minimum = new decimal(new int[] {
														  10,
														  0,
														  0,
														  0});
			this._operationHeight.Name = "_operationHeight";
			this._operationHeight.Size = new System.Drawing.Size(56, 21);
			this._operationHeight.TabIndex = 9;
			this._operationHeight.Value = new decimal(new int[] {
														  40,
														  0,
														  0,
														  0});
			// 
			// _operationWidth
			// 
			this._operationWidth.Location = new System.Drawing.Point(208, 26);
			this._operationWidth.Maximum = new decimal(new int[] {
														 500,
														 0,
														 0,
														 0});
			this._operationWidth.Minimum = new decimal(new int[] {
														 10,
														 0,
														 0,
														 0});
			this._operationWidth.Name = "_operationWidth";
			this._operationWidth.Size = new System.Drawing.Size(56, 21);
			this._operationWidth.TabIndex = 8;
			this._operationWidth.Value = new decimal(new int[] {
														 100,
														 0,
														 0,
														 0});
			// 
			// _defaultOperationDimensionsLabel
			// 
			this._defaultOperationDimensionsLabel.Location = new System.Drawing.Point(13, 23);
			this._defaultOperationDimensionsLabel.Name = "_defaultOperationDimensionsLabel";
			this._defaultOperationDimensionsLabel.Size = new System.Drawing.Size(200, 23);
			this._defaultOperationDimensionsLabel.TabIndex = 7;
			this._defaultOperationDimensionsLabel.Text = "Default operation dimensions (w x h):";
			this._defaultOperationDimensionsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _infinateLoopHitsPerLabel
			// 
			this._infinateLoopHitsPerLabel.Location = new System.Drawing.Point(268, 55);
			this._infinateLoopHitsPerLabel.Name = "_infinateLoopHitsPerLabel";
			this._infinateLoopHitsPerLabel.Size = new System.Drawing.Size(104, 23);
			this._infinateLoopHitsPerLabel.TabIndex = 6;
			this._infinateLoopHitsPerLabel.Text = "hits per operation";
			this._infinateLoopHitsPerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _infinateLoopProtectionLimit
			// 
			this._infinateLoopProtectionLimit.Location = new System.Drawing.Point(208, 58);
			this._infinateLoopProtectionLimit.Maximum = new decimal(new int[] {
														 9999,
														 0,
														 0,
														 0});
			this._infinateLoopProtectionLimit.Minimum = new decimal(new int[] {
														 5,
														 0,
														 0,
														 0});
			this._infinateLoopProtectionLimit.Name = "_infinateLoopProtectionLimit";
			this._infinateLoopProtectionLimit.Size = new System.Drawing.Size(56, 21);
			this._infinateLoopProtectionLimit.TabIndex = 1;
			this._infinateLoopProtectionLimit.Value = new decimal(new int[] {
														 50,
														 0,
														 0,
														 0});
			// 
			// _infinateLoopLabel
			// 
			this._infinateLoopLabel.Location = new System.Drawing.Point(13, 55);
			this._infinateLoopLabel.Name = "_infinateLoopLabel";
			this._infinateLoopLabel.Size = new System.Drawing.Size(184, 23);
			this._infinateLoopLabel.TabIndex = 0;
			this._infinateLoopLabel.Text = "Infinate loop protection limit:";
			this._infinateLoopLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// PipelineOptionsPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._pipelinesGroup);
			this.HeaderText = "Pipeline Options";
			this.Name = "PipelineOptionsPanel";
			this.Size = new System.Drawing.Size(515, 376);
			this.Controls.SetChildIndex(this._pipelinesGroup, 0);
			this._pipelinesGroup.ResumeLayout(false);
			this._pipelinesGroup.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._operationHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._operationWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._infinateLoopProtectionLimit)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

        private System.ComponentModel.IContainer components = null;

		private void _savedPipelinesFolderBrowse_Click(object sender, EventArgs e) {
			FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
			folderBrowserDialog.Description = "Select a folder";
			folderBrowserDialog.ShowNewFolderButton = true;
			// Starting from the current text lets the dialog open on the folder already chosen.
			folderBrowserDialog.SelectedPath = this._savedPipelinesFolderPath.Text;

			if (folderBrowserDialog.ShowDialog() == DialogResult.OK) {
				this._savedPipelinesFolderPath.Text = folderBrowserDialog.SelectedPath;
			}
		}
	}
}
