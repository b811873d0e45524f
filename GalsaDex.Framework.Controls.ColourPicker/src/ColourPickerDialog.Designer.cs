namespace GalsaDex.Framework.Controls.ColourPicker
{
    partial class ColourPickerDialog
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColourPickerDialog));
            this._startingColour = new System.Windows.Forms.Panel();
            this._currentColourNoAlpha = new System.Windows.Forms.Panel();
            this._web = new System.Windows.Forms.TextBox();
            this._cancel = new System.Windows.Forms.Button();
            this._ok = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._currentColourWithAlpha = new GalsaDex.Framework.Controls.ColourPicker.UserControls.DoubleBufferedPanel();
            this.label18 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this._blue = new GalsaDex.Framework.Controls.ColourPicker.UserControls.ScrollerWithNumberInput();
            this._green = new GalsaDex.Framework.Controls.ColourPicker.UserControls.ScrollerWithNumberInput();
            this._red = new GalsaDex.Framework.Controls.ColourPicker.UserControls.ScrollerWithNumberInput();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this._brightness = new GalsaDex.Framework.Controls.ColourPicker.UserControls.ScrollerWithNumberInput();
            this._saturation = new GalsaDex.Framework.Controls.ColourPicker.UserControls.ScrollerWithNumberInput();
            this._hue = new GalsaDex.Framework.Controls.ColourPicker.UserControls.ScrollerWithNumberInput();
            this._alphaGroup = new System.Windows.Forms.GroupBox();
            this._alpha = new GalsaDex.Framework.Controls.ColourPicker.UserControls.ScrollerWithNumberInput();
            this._desktopColourPickerTimer = new System.Windows.Forms.Timer(this.components);
            this._pickDesktopColour = new System.Windows.Forms.RadioButton();
            this._toolTip = new System.Windows.Forms.ToolTip(this.components);
            this._swatches = new System.Windows.Forms.Panel();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this._images = new System.Windows.Forms.ImageList(this.components);
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this._magnifier = new GalsaDex.Framework.Controls.ColourPicker.UserControls.Magnifier();
            this._trialMode = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._purchaseLicence = new System.Windows.Forms.LinkLabel();
            this.label1 = new System.Windows.Forms.Label();
            this._brightnessBar = new GalsaDex.Framework.Controls.ColourPicker.UserControls.ColourBar();
            this._colourWheel = new GalsaDex.Framework.Controls.ColourPicker.UserControls.ColourWheel();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this._alphaGroup.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this._trialMode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // _startingColour
            // 
            this._startingColour.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._startingColour.Location = new System.Drawing.Point(6, 17);
            this._startingColour.Name = "_startingColour";
            this._startingColour.Size = new System.Drawing.Size(62, 42);
            this._startingColour.TabIndex = 0;
            this._startingColour.Paint += new System.Windows.Forms.PaintEventHandler(this._startingColour_Paint);
            // 
            // _currentColourNoAlpha
            // 
            this._currentColourNoAlpha.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._currentColourNoAlpha.Location = new System.Drawing.Point(6, 85);
            this._currentColourNoAlpha.Name = "_currentColourNoAlpha";
            this._currentColourNoAlpha.Size = new System.Drawing.Size(62, 60);
            this._currentColourNoAlpha.TabIndex = 1;
            // 
            // _web
            // 
            this._web.Location = new System.Drawing.Point(370, 191);
            this._web.Name = "_web";
            this._web.Size = new System.Drawing.Size(74, 21);
            this._web.TabIndex = 12;
            this._web.TextChanged += new System.EventHandler(this._web_TextChanged);
            // 
            // _cancel
            // 
            this._cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._cancel.Location = new System.Drawing.Point(450, 490);
            this._cancel.Name = "_cancel";
            this._cancel.Size = new System.Drawing.Size(76, 26);
            this._cancel.TabIndex = 1;
            this._cancel.Text = "Cancel";
            this._cancel.UseVisualStyleBackColor = true;
            this._cancel.Click += new System.EventHandler(this._cancel_Click);
            // 
            // _ok
            // 
            this._ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._ok.Location = new System.Drawing.Point(368, 490);
            this._ok.Name = "_ok";
            this._ok.Size = new System.Drawing.Size(76, 26);
            this._ok.TabIndex = 0;
            this._ok.Text = "OK";
            this._ok.UseVisualStyleBackColor = true;
            this._ok.Click += new System.EventHandler(this._ok_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._currentColourNoAlpha);
            this.groupBox1.Controls.Add(this._currentColourWithAlpha);
            this.groupBox1.Location = new System.Drawing.Point(370, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(74, 151);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "New";
            // 
            // _currentColourWithAlpha
            // 
            this._currentColourWithAlpha.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._currentColourWithAlpha.Location = new System.Drawing.Point(6, 17);
            this._currentColourWithAlpha.Name = "_currentColourWithAlpha";
            this._currentColourWithAlpha.Size = new System.Drawing.Size(62, 60);
            this._currentColourWithAlpha.TabIndex = 0;
            this._currentColourWithAlpha.Paint += new System.Windows.Forms.PaintEventHandler(this._currentColourWithAlpha_Paint);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(370, 175);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(29, 13);
            this.label18.TabIndex = 8;
            this.label18.Text = "Web";
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this._blue);
            this.groupBox2.Controls.Add(this._green);
            this.groupBox2.Controls.Add(this._red);
            this.groupBox2.Location = new System.Drawing.Point(12, 218);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(514, 98);
            this.groupBox2.TabIndex = 9;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "RGB";
            // 
            // _blue
            // 
            this._blue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._blue.Label = "Blue";
            this._blue.Location = new System.Drawing.Point(6, 66);
            this._blue.Maximum = 255;
            this._blue.Minimum = 0;
            this._blue.Name = "_blue";
            this._blue.Size = new System.Drawing.Size(499, 26);
            this._blue.TabIndex = 2;
            this._blue.Value = 0;
            this._blue.ValueChanged += new System.EventHandler(this._blue_ValueChanged);
            // 
            // _green
            // 
            this._green.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._green.Label = "Green";
            this._green.Location = new System.Drawing.Point(6, 41);
            this._green.Maximum = 255;
            this._green.Minimum = 0;
            this._green.Name = "_green";
            this._green.Size = new System.Drawing.Size(499, 26);
            this._green.TabIndex = 1;
            this._green.Value = 0;
            this._green.ValueChanged += new System.EventHandler(this._green_ValueChanged);
            // 
            // _red
            // 
            this._red.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._red.Label = "Red";
            this._red.Location = new System.Drawing.Point(6, 16);
            this._red.Maximum = 255;
            this._red.Minimum = 0;
            this._red.Name = "_red";
            this._red.Size = new System.Drawing.Size(499, 26);
            this._red.TabIndex = 0;
            this._red.Value = 0;
            this._red.ValueChanged += new System.EventHandler(this._red_ValueChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this._brightness);
            this.groupBox3.Controls.Add(this._saturation);
            this.groupBox3.Controls.Add(this._hue);
            this.groupBox3.Location = new System.Drawing.Point(12, 322);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(514, 102);
            this.groupBox3.TabIndex = 10;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "HSB";
            // 
            // _brightness
            // 
            this._brightness.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._brightness.Label = "Brightness";
            this._brightness.Location = new System.Drawing.Point(6, 66);
            this._brightness.Maximum = 255;
            this._brightness.Minimum = 0;
            this._brightness.Name = "_brightness";
            this._brightness.Size = new System.Drawing.Size(499, 26);
            this._brightness.TabIndex = 2;
            this._brightness.Value = 0;
            this._brightness.ValueChanged += new System.EventHandler(this._hsv_ValueChanged);
            // 
            // _saturation
            // 
            this._saturation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._saturation.Label = "Saturation";
            this._saturation.Location = new System.Drawing.Point(6, 41);
            this._saturation.Maximum = 255;
            this._saturation.Minimum = 0;
            this._saturation.Name = "_saturation";
            this._saturation.Size = new System.Drawing.Size(499, 26);
            this._saturation.TabIndex = 1;
            this._saturation.Value = 0;
            this._saturation.ValueChanged += new System.EventHandler(this._hsv_ValueChanged);
            // 
            // _hue
            // 
            this._hue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._hue.Label = "Hue";
            this._hue.Location = new System.Drawing.Point(6, 16);
            this._hue.Maximum = 255;
            this._hue.Minimum = 0;
            this._hue.Name = "_hue";
            this._hue.Size = new System.Drawing.Size(499, 26);
            this._hue.TabIndex = 0;
            this._hue.Value = 0;
            this._hue.ValueChanged += new System.EventHandler(this._hsv_ValueChanged);
            // 
            // _alphaGroup
            // 
            this._alphaGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._alphaGroup.Controls.Add(this._alpha);
            this._alphaGroup.Location = new System.Drawing.Point(12, 430);
            this._alphaGroup.Name = "_alphaGroup";
            this._alphaGroup.Size = new System.Drawing.Size(514, 49);
            this._alphaGroup.TabIndex = 11;
            this._alphaGroup.TabStop = false;
            this._alphaGroup.Text = "Transparency";
            // 
            // _alpha
            // 
            this._alpha.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._alpha.Label = "Alpha";
            this._alpha.Location = new System.Drawing.Point(6, 15);
            this._alpha.Maximum = 255;
            this._alpha.Minimum = 0;
            this._alpha.Name = "_alpha";
            this._alpha.Size = new System.Drawing.Size(499, 26);
            this._alpha.TabIndex = 0;
            this._alpha.Value = 0;
            this._alpha.ValueChanged += new System.EventHandler(this._alpha_ValueChanged);
            // 
            // _desktopColourPickerTimer
            // 
            this._desktopColourPickerTimer.Interval = 50;
            this._desktopColourPickerTimer.Tick += new System.EventHandler(this._desktopColourPickerTimer_Tick);
            // 
            // _pickDesktopColour
            // 
            this._pickDesktopColour.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._pickDesktopColour.Appearance = System.Windows.Forms.Appearance.Button;
            this._pickDesktopColour.Image = ((System.Drawing.Image)(resources.GetObject("_pickDesktopColour.Image")));
            this._pickDesktopColour.Location = new System.Drawing.Point(6, 86);
            this._pickDesktopColour.Name = "_pickDesktopColour";
            this._pickDesktopColour.Size = new System.Drawing.Size(62, 31);
            this._pickDesktopColour.TabIndex = 0;
            this._pickDesktopColour.TabStop = true;
            this._pickDesktopColour.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._pickDesktopColour.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._toolTip.SetToolTip(this._pickDesktopColour, "Pick a colour from your desktop");
            this._pickDesktopColour.UseVisualStyleBackColor = true;
            this._pickDesktopColour.CheckedChanged += new System.EventHandler(this._pickDesktopColour_CheckedChanged);
            // 
            // _swatches
            // 
            this._swatches.BackColor = System.Drawing.Color.White;
            this._swatches.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._swatches.Location = new System.Drawing.Point(263, 13);
            this._swatches.Name = "_swatches";
            this._swatches.Size = new System.Drawing.Size(101, 199);
            this._swatches.TabIndex = 4;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this._startingColour);
            this.groupBox5.Location = new System.Drawing.Point(450, 13);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(75, 67);
            this.groupBox5.TabIndex = 6;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Original";
            // 
            // _images
            // 
            this._images.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_images.ImageStream")));
            this._images.TransparentColor = System.Drawing.Color.Transparent;
            this._images.Images.SetKeyName(0, "CanvasBackground.gif");
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this._magnifier);
            this.groupBox4.Controls.Add(this._pickDesktopColour);
            this.groupBox4.Location = new System.Drawing.Point(450, 87);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(75, 125);
            this.groupBox4.TabIndex = 7;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Pick";
            // 
            // _magnifier
            // 
            this._magnifier.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._magnifier.BackColor = System.Drawing.Color.Black;
            this._magnifier.Bitmap = null;
            this._magnifier.Location = new System.Drawing.Point(6, 17);
            this._magnifier.Name = "_magnifier";
            this._magnifier.Padding = new System.Windows.Forms.Padding(1);
            this._magnifier.ScaleLevel = 6;
            this._magnifier.Size = new System.Drawing.Size(62, 62);
            this._magnifier.TabIndex = 1;
            // 
            // _trialMode
            // 
            this._trialMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._trialMode.Controls.Add(this.pictureBox1);
            this._trialMode.Controls.Add(this._purchaseLicence);
            this._trialMode.Controls.Add(this.label1);
            this._trialMode.Location = new System.Drawing.Point(12, 490);
            this._trialMode.Name = "_trialMode";
            this._trialMode.Size = new System.Drawing.Size(350, 26);
            this._trialMode.TabIndex = 13;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(90, 5);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(16, 16);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // _purchaseLicence
            // 
            this._purchaseLicence.AutoSize = true;
            this._purchaseLicence.Location = new System.Drawing.Point(109, 7);
            this._purchaseLicence.Name = "_purchaseLicence";
            this._purchaseLicence.Size = new System.Drawing.Size(235, 13);
            this._purchaseLicence.TabIndex = 1;
            this._purchaseLicence.TabStop = true;
            this._purchaseLicence.Text = "Purchase a licence from www.galsadex.example";
            this._purchaseLicence.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._purchaseLicence_LinkClicked);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(3, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(69, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Trial Mode.";
            // 
            // _brightnessBar
            // 
            this._brightnessBar.Location = new System.Drawing.Point(218, 13);
            this._brightnessBar.Name = "_brightnessBar";
            this._brightnessBar.Padding = new System.Windows.Forms.Padding(3, 6, 12, 6);
            this._brightnessBar.Size = new System.Drawing.Size(39, 199);
            this._brightnessBar.TabIndex = 3;
            this._brightnessBar.TopColour = System.Drawing.Color.Red;
            this._brightnessBar.Value = 255;
            this._brightnessBar.ValueChangedByClick += new System.EventHandler(this._brightnessBar_ValueChangedByClick);
            // 
            // _colourWheel
            // 
            this._colourWheel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._colourWheel.Location = new System.Drawing.Point(12, 12);
            this._colourWheel.Name = "_colourWheel";
            this._colourWheel.Size = new System.Drawing.Size(200, 200);
            this._colourWheel.TabIndex = 2;
            this._colourWheel.ColourChangedByClick += new System.EventHandler(this._colourWheel_ColourChangedByClick);
            // 
            // ColourPickerDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(538, 528);
            this.Controls.Add(this._trialMode);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this._brightnessBar);
            this.Controls.Add(this._swatches);
            this.Controls.Add(this._alphaGroup);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this._ok);
            this.Controls.Add(this._cancel);
            this.Controls.Add(this._web);
            this.Controls.Add(this.label18);
            this.Controls.Add(this._colourWheel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ColourPickerDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Pick a color";
            this.Load += new System.EventHandler(this.ColourPickerDialog_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this._alphaGroup.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this._trialMode.ResumeLayout(false);
            this._trialMode.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Panel _startingColour;
        private System.Windows.Forms.Panel _currentColourNoAlpha;
        private GalsaDex.Framework.Controls.ColourPicker.UserControls.DoubleBufferedPanel _currentColourWithAlpha;
        private System.Windows.Forms.TextBox _web;
        private System.Windows.Forms.Button _cancel;
        private System.Windows.Forms.Button _ok;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox _alphaGroup;
        private System.Windows.Forms.Timer _desktopColourPickerTimer;
        private GalsaDex.Framework.Controls.ColourPicker.UserControls.ScrollerWithNumberInput _red;
        private GalsaDex.Framework.Controls.ColourPicker.UserControls.ScrollerWithNumberInput _blue;
        private GalsaDex.Framework.Controls.ColourPicker.UserControls.ScrollerWithNumberInput _green;
        private GalsaDex.Framework.Controls.ColourPicker.UserControls.ScrollerWithNumberInput _brightness;
        private GalsaDex.Framework.Controls.ColourPicker.UserControls.ScrollerWithNumberInput _saturation;
        private GalsaDex.Framework.Controls.ColourPicker.UserControls.ScrollerWithNumberInput _hue;
        private GalsaDex.Framework.Controls.ColourPicker.UserControls.ScrollerWithNumberInput _alpha;
        private System.Windows.Forms.RadioButton _pickDesktopColour;
        private System.Windows.Forms.ToolTip _toolTip;
        private System.Windows.Forms.Panel _swatches;
        private GalsaDex.Framework.Controls.ColourPicker.UserControls.ColourWheel _colourWheel;
        private GalsaDex.Framework.Controls.ColourPicker.UserControls.ColourBar _brightnessBar;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.ImageList _images;
        private GalsaDex.Framework.Controls.ColourPicker.UserControls.Magnifier _magnifier;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Panel _trialMode;
        private System.Windows.Forms.LinkLabel _purchaseLicence;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
