namespace GalsaDex.Framework.Controls.UserControls.AccordionPages.OperationSettings
{
    partial class ImageWatermarkOperationSettings
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._textPosition = new System.Windows.Forms.GroupBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this._leftMargin = new GalsaDex.Framework.Controls.UserControls.ScreenMeasurementControl();
            this._bottomMargin = new GalsaDex.Framework.Controls.UserControls.ScreenMeasurementControl();
            this._rightMargin = new GalsaDex.Framework.Controls.UserControls.ScreenMeasurementControl();
            this._topMargin = new GalsaDex.Framework.Controls.UserControls.ScreenMeasurementControl();
            this.label6 = new System.Windows.Forms.Label();
            this._position = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this._opacity = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this._rotation = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this._imagePath = new System.Windows.Forms.TextBox();
            this._browseForImage = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this._textPosition.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._opacity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._rotation)).BeginInit();
            this.SuspendLayout();
            // 
            // _textPosition
            // 
            this._textPosition.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._textPosition.Controls.Add(this.label10);
            this._textPosition.Controls.Add(this.label9);
            this._textPosition.Controls.Add(this.label8);
            this._textPosition.Controls.Add(this.label7);
            this._textPosition.Controls.Add(this._leftMargin);
            this._textPosition.Controls.Add(this._bottomMargin);
            this._textPosition.Controls.Add(this._rightMargin);
            this._textPosition.Controls.Add(this._topMargin);
            this._textPosition.Controls.Add(this.label6);
            this._textPosition.Controls.Add(this._position);
            this._textPosition.Location = new System.Drawing.Point(355, 12);
            this._textPosition.Name = "_textPosition";
            this._textPosition.Size = new System.Drawing.Size(238, 205);
            this._textPosition.TabIndex = 74;
            this._textPosition.TabStop = false;
            this._textPosition.Text = "Image Position";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(11, 157);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(65, 13);
            this.label10.TabIndex = 9;
            this.label10.Text = "Left Margin:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(11, 130);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(80, 13);
            this.label9.TabIndex = 8;
            this.label9.Text = "Bottom Margin:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(11, 103);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(71, 13);
            this.label8.TabIndex = 7;
            this.label8.Text = "Right Margin:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(11, 76);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(64, 13);
            this.label7.TabIndex = 6;
            this.label7.Text = "Top Margin:";
            // 
            // _leftMargin
            // 
            this._leftMargin.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._leftMargin.Location = new System.Drawing.Point(93, 153);
            this._leftMargin.Maximum = new decimal(new int[] {
            30000,
            0,
            0,
            0});
            this._leftMargin.Measurement = new GalsaDex.Framework.Common.Types.ScreenMeasurement(0, GalsaDex.Framework.Common.Types.ScreenUnits.Pixels);
            this._leftMargin.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this._leftMargin.Name = "_leftMargin";
            this._leftMargin.Size = new System.Drawing.Size(130, 21);
            this._leftMargin.SplitterColor = System.Drawing.Color.Lavender;
            this._leftMargin.TabIndex = 5;
            this._leftMargin.Unit = GalsaDex.Framework.Common.Types.ScreenUnits.Pixels;
            this._leftMargin.Value = 3;
            // 
            // _bottomMargin
            // 
            this._bottomMargin.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._bottomMargin.Location = new System.Drawing.Point(93, 126);
            this._bottomMargin.Maximum = new decimal(new int[] {
            30000,
            0,
            0,
            0});
            this._bottomMargin.Measurement = new GalsaDex.Framework.Common.Types.ScreenMeasurement(0, GalsaDex.Framework.Common.Types.ScreenUnits.Pixels);
            this._bottomMargin.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this._bottomMargin.Name = "_bottomMargin";
            this._bottomMargin.Size = new System.Drawing.Size(130, 21);
            this._bottomMargin.SplitterColor = System.Drawing.Color.Lavender;
            this._bottomMargin.TabIndex = 4;
            this._bottomMargin.Unit = GalsaDex.Framework.Common.Types.ScreenUnits.Pixels;
            this._bottomMargin.Value = 3;
            // 
            // _rightMargin
            // 
            this._rightMargin.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._rightMargin.Location = new System.Drawing.Point(93, 99);
            this._rightMargin.Maximum = new decimal(new int[] {
            30000,
            0,
            0,
            0});
            this._rightMargin.Measurement = new GalsaDex.Framework.Common.Types.ScreenMeasurement(0, GalsaDex.Framework.Common.Types.ScreenUnits.Pixels);
            this._rightMargin.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this._rightMargin.Name = "_rightMargin";
            this._rightMargin.Size = new System.Drawing.Size(130, 21);
            this._rightMargin.SplitterColor = System.Drawing.Color.Lavender;
            this._rightMargin.TabIndex = 3;
            this._rightMargin.Unit = GalsaDex.Framework.Common.Types.ScreenUnits.Pixels;
            this._rightMargin.Value = 3;
            // 
            // _topMargin
            // 
            this._topMargin.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._topMargin.Location = new System.Drawing.Point(93, 72);
            this._topMargin.Maximum = new decimal(new int[] {
            30000,
            0,
            0,
            0});
            this._topMargin.Measurement = new GalsaDex.Framework.Common.Types.ScreenMeasurement(0, GalsaDex.Framework.Common.Types.ScreenUnits.Pixels);
            this._topMargin.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this._topMargin.Name = "_topMargin";
            this._topMargin.Size = new System.Drawing.Size(130, 21);
            this._topMargin.SplitterColor = System.Drawing.Color.Lavender;
            this._topMargin.TabIndex = 2;
            this._topMargin.Unit = GalsaDex.Framework.Common.Types.ScreenUnits.Pixels;
            this._topMargin.Value = 3;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(11, 31);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(51, 13);
            this.label6.TabIndex = 1;
            this.label6.Text = "Location:";
            // 
            // _position
            // 
            this._position.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._position.FormattingEnabled = true;
            this._position.Location = new System.Drawing.Point(93, 28);
            this._position.Name = "_position";
            this._position.Size = new System.Drawing.Size(130, 21);
            this._position.TabIndex = 0;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(17, 82);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(48, 13);
            this.label11.TabIndex = 80;
            this.label11.Text = "Opacity:";
            // 
            // _opacity
            // 
            this._opacity.Location = new System.Drawing.Point(76, 80);
            this._opacity.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this._opacity.Name = "_opacity";
            this._opacity.Size = new System.Drawing.Size(83, 21);
            this._opacity.TabIndex = 79;
            this._opacity.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(165, 107);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(54, 21);
            this.label3.TabIndex = 78;
            this.label3.Text = "degrees";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _rotation
            // 
            this._rotation.DecimalPlaces = 1;
            this._rotation.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this._rotation.Location = new System.Drawing.Point(76, 107);
            this._rotation.Maximum = new decimal(new int[] {
            3599,
            0,
            0,
            65536});
            this._rotation.Name = "_rotation";
            this._rotation.Size = new System.Drawing.Size(83, 21);
            this._rotation.TabIndex = 77;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(17, 107);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(54, 21);
            this.label2.TabIndex = 76;
            this.label2.Text = "Rotation:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(17, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(66, 13);
            this.label1.TabIndex = 81;
            this.label1.Text = "Image Path:";
            // 
            // _imagePath
            // 
            this._imagePath.Location = new System.Drawing.Point(20, 37);
            this._imagePath.Name = "_imagePath";
            this._imagePath.Size = new System.Drawing.Size(280, 21);
            this._imagePath.TabIndex = 82;
            // 
            // _browseForImage
            // 
            this._browseForImage.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._browseForImage.Location = new System.Drawing.Point(303, 37);
            this._browseForImage.Name = "_browseForImage";
            this._browseForImage.Size = new System.Drawing.Size(24, 21);
            this._browseForImage.TabIndex = 83;
            this._browseForImage.Text = "...";
            this._browseForImage.Click += new System.EventHandler(this._browseForImage_Click);
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(165, 78);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(54, 21);
            this.label4.TabIndex = 84;
            this.label4.Text = "%";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ImageWatermarkOperationSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label4);
            this.Controls.Add(this._browseForImage);
            this.Controls.Add(this._imagePath);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label11);
            this.Controls.Add(this._opacity);
            this.Controls.Add(this.label3);
            this.Controls.Add(this._rotation);
            this.Controls.Add(this.label2);
            this.Controls.Add(this._textPosition);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ImageWatermarkOperationSettings";
            this.Size = new System.Drawing.Size(604, 365);
            this._textPosition.ResumeLayout(false);
            this._textPosition.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._opacity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._rotation)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.GroupBox _textPosition;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private ScreenMeasurementControl _leftMargin;
        private ScreenMeasurementControl _bottomMargin;
        private ScreenMeasurementControl _rightMargin;
        private ScreenMeasurementControl _topMargin;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox _position;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.NumericUpDown _opacity;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown _rotation;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox _imagePath;
        private System.Windows.Forms.Button _browseForImage;
        private System.Windows.Forms.Label label4;
    }
}
