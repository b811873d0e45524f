namespace GalsaDex.Framework.Controls.UserControls.AccordionPages.OperationSettings
{
    partial class ResizeOperationSettings
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResizeOperationSettings));
            GalsaDex.Framework.Common.Types.PrintMeasurement printMeasurement1 = new GalsaDex.Framework.Common.Types.PrintMeasurement();
            GalsaDex.Framework.Common.Types.PrintMeasurement printMeasurement2 = new GalsaDex.Framework.Common.Types.PrintMeasurement();
            GalsaDex.Framework.Common.Types.ScreenMeasurement screenMeasurement1 = new GalsaDex.Framework.Common.Types.ScreenMeasurement();
            GalsaDex.Framework.Common.Types.ScreenMeasurement screenMeasurement2 = new GalsaDex.Framework.Common.Types.ScreenMeasurement();
            this._advancedControls = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._hideAdvancedLink = new System.Windows.Forms.LinkLabel();
            this._background = new ColourControl();
            this._matteLabel = new System.Windows.Forms.Label();
            this._backgroundButton = new System.Windows.Forms.Button();
            this._resizeMethodHelp = new System.Windows.Forms.PictureBox();
            this._printSizes = new System.Windows.Forms.GroupBox();
            this.label9 = new System.Windows.Forms.Label();
            this._resolutionDpi = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this._printHeight = new PrintMeasurementControl();
            this._printWidth = new PrintMeasurementControl();
            this._resizeModeHelp = new System.Windows.Forms.PictureBox();
            this._usePrintSizes = new System.Windows.Forms.RadioButton();
            this._useScreenSizes = new System.Windows.Forms.RadioButton();
            this._mode = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this._options = new System.Windows.Forms.ComboBox();
            this._screenSizes = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this._screenHeight = new ScreenMeasurementControl();
            this._screenWidth = new ScreenMeasurementControl();
            this._method = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this._basicControls = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this._advancedIcon = new System.Windows.Forms.PictureBox();
            this._showAdvancedLink = new System.Windows.Forms.LinkLabel();
            this._useCustomSize = new System.Windows.Forms.RadioButton();
            this._pickSizeFromList = new System.Windows.Forms.RadioButton();
            this._customSize = new System.Windows.Forms.GroupBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this._width = new System.Windows.Forms.NumericUpDown();
            this._addCustomSizeToList = new System.Windows.Forms.LinkLabel();
            this.label11 = new System.Windows.Forms.Label();
            this._height = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this._size = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this._advancedControls.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._resizeMethodHelp)).BeginInit();
            this._printSizes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._resolutionDpi)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._resizeModeHelp)).BeginInit();
            this._screenSizes.SuspendLayout();
            this._basicControls.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._advancedIcon)).BeginInit();
            this._customSize.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._width)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._height)).BeginInit();
            this.SuspendLayout();
            // 
            // _advancedControls
            // 
            this._advancedControls.Controls.Add(this.panel1);
            this._advancedControls.Controls.Add(this._background);
            this._advancedControls.Controls.Add(this._matteLabel);
            this._advancedControls.Controls.Add(this._backgroundButton);
            this._advancedControls.Controls.Add(this._resizeMethodHelp);
            this._advancedControls.Controls.Add(this._resizeModeHelp);
            this._advancedControls.Controls.Add(this._usePrintSizes);
            this._advancedControls.Controls.Add(this._useScreenSizes);
            this._advancedControls.Controls.Add(this._mode);
            this._advancedControls.Controls.Add(this.label4);
            this._advancedControls.Controls.Add(this.label3);
            this._advancedControls.Controls.Add(this._options);
            this._advancedControls.Controls.Add(this._screenSizes);
            this._advancedControls.Controls.Add(this._method);
            this._advancedControls.Controls.Add(this.label2);
            this._advancedControls.Controls.Add(this._printSizes);
            this._advancedControls.Dock = System.Windows.Forms.DockStyle.Fill;
            this._advancedControls.Location = new System.Drawing.Point(0, 0);
            this._advancedControls.Name = "_advancedControls";
            this._advancedControls.Size = new System.Drawing.Size(712, 355);
            this._advancedControls.TabIndex = 8;
            this._advancedControls.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.panel1.BackColor = System.Drawing.SystemColors.Info;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this._hideAdvancedLink);
            this.panel1.Location = new System.Drawing.Point(11, 318);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(200, 28);
            this.panel1.TabIndex = 57;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(5, 5);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(16, 16);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 25;
            this.pictureBox1.TabStop = false;
            // 
            // _hideAdvancedLink
            // 
            this._hideAdvancedLink.AutoSize = true;
            this._hideAdvancedLink.Location = new System.Drawing.Point(24, 6);
            this._hideAdvancedLink.Name = "_hideAdvancedLink";
            this._hideAdvancedLink.Size = new System.Drawing.Size(133, 13);
            this._hideAdvancedLink.TabIndex = 14;
            this._hideAdvancedLink.TabStop = true;
            this._hideAdvancedLink.Text = "Show simple resize options";
            this._hideAdvancedLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._hideAdvancedLink_LinkClicked);
            // 
            // _background
            // 
            this._background.Colour = System.Drawing.Color.White;
            this._background.Enabled = false;
            this._background.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._background.Location = new System.Drawing.Point(97, 102);
            this._background.Name = "_background";
            this._background.Size = new System.Drawing.Size(168, 21);
            this._background.TabIndex = 56;
            // 
            // _matteLabel
            // 
            this._matteLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._matteLabel.Location = new System.Drawing.Point(22, 102);
            this._matteLabel.Name = "_matteLabel";
            this._matteLabel.Size = new System.Drawing.Size(73, 21);
            this._matteLabel.TabIndex = 55;
            this._matteLabel.Text = "Background:";
            this._matteLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _backgroundButton
            // 
            this._backgroundButton.Enabled = false;
            this._backgroundButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._backgroundButton.Location = new System.Drawing.Point(267, 102);
            this._backgroundButton.Name = "_backgroundButton";
            this._backgroundButton.Size = new System.Drawing.Size(24, 21);
            this._backgroundButton.TabIndex = 54;
            this._backgroundButton.Text = "...";
            this._backgroundButton.Click += new System.EventHandler(this._backgroundButton_Click);
            // 
            // _resizeMethodHelp
            // 
            this._resizeMethodHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            this._resizeMethodHelp.Image = ((System.Drawing.Image)(resources.GetObject("_resizeMethodHelp.Image")));
            this._resizeMethodHelp.Location = new System.Drawing.Point(271, 50);
            this._resizeMethodHelp.Name = "_resizeMethodHelp";
            this._resizeMethodHelp.Size = new System.Drawing.Size(16, 16);
            this._resizeMethodHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this._resizeMethodHelp.TabIndex = 27;
            this._resizeMethodHelp.TabStop = false;
            this._resizeMethodHelp.Click += new System.EventHandler(this._resizeMethodHelp_Click);
            // 
            // _printSizes
            // 
            this._printSizes.Controls.Add(this.label9);
            this._printSizes.Controls.Add(this._resolutionDpi);
            this._printSizes.Controls.Add(this.label7);
            this._printSizes.Controls.Add(this.label8);
            this._printSizes.Controls.Add(this._printHeight);
            this._printSizes.Controls.Add(this._printWidth);
            this._printSizes.Location = new System.Drawing.Point(341, 62);
            this._printSizes.Name = "_printSizes";
            this._printSizes.Size = new System.Drawing.Size(230, 108);
            this._printSizes.TabIndex = 9;
            this._printSizes.TabStop = false;
            this._printSizes.Text = "Print Size";
            this._printSizes.Visible = false;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(16, 79);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(28, 13);
            this.label9.TabIndex = 9;
            this.label9.Text = "DPI:";
            // 
            // _resolutionDpi
            // 
            this._resolutionDpi.Location = new System.Drawing.Point(64, 77);
            this._resolutionDpi.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this._resolutionDpi.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this._resolutionDpi.Name = "_resolutionDpi";
            this._resolutionDpi.Size = new System.Drawing.Size(150, 20);
            this._resolutionDpi.TabIndex = 8;
            this._resolutionDpi.Value = new decimal(new int[] {
            72,
            0,
            0,
            0});
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(16, 52);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(41, 13);
            this.label7.TabIndex = 7;
            this.label7.Text = "Height:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(16, 24);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(38, 13);
            this.label8.TabIndex = 6;
            this.label8.Text = "Width:";
            // 
            // _printHeight
            // 
            this._printHeight.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._printHeight.Location = new System.Drawing.Point(64, 49);
            this._printHeight.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            printMeasurement1.Unit = GalsaDex.Framework.Common.Types.PrintUnits.Inches;
            printMeasurement1.Value = 0F;
            this._printHeight.Measurement = printMeasurement1;
            this._printHeight.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this._printHeight.Name = "_printHeight";
            this._printHeight.Size = new System.Drawing.Size(150, 21);
            this._printHeight.SplitterColor = System.Drawing.SystemColors.Control;
            this._printHeight.TabIndex = 1;
            this._printHeight.Unit = GalsaDex.Framework.Common.Types.PrintUnits.Inches;
            this._printHeight.Value = 3F;
            // 
            // _printWidth
            // 
            this._printWidth.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._printWidth.Location = new System.Drawing.Point(64, 21);
            this._printWidth.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            printMeasurement2.Unit = GalsaDex.Framework.Common.Types.PrintUnits.Inches;
            printMeasurement2.Value = 0F;
            this._printWidth.Measurement = printMeasurement2;
            this._printWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this._printWidth.Name = "_printWidth";
            this._printWidth.Size = new System.Drawing.Size(150, 21);
            this._printWidth.SplitterColor = System.Drawing.SystemColors.Control;
            this._printWidth.TabIndex = 0;
            this._printWidth.Unit = GalsaDex.Framework.Common.Types.PrintUnits.Inches;
            this._printWidth.Value = 3F;
            // 
            // _resizeModeHelp
            // 
            this._resizeModeHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            this._resizeModeHelp.Image = ((System.Drawing.Image)(resources.GetObject("_resizeModeHelp.Image")));
            this._resizeModeHelp.Location = new System.Drawing.Point(271, 24);
            this._resizeModeHelp.Name = "_resizeModeHelp";
            this._resizeModeHelp.Size = new System.Drawing.Size(16, 16);
            this._resizeModeHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this._resizeModeHelp.TabIndex = 26;
            this._resizeModeHelp.TabStop = false;
            this._resizeModeHelp.Click += new System.EventHandler(this._resizeModeHelp_Click);
            // 
            // _usePrintSizes
            // 
            this._usePrintSizes.AutoSize = true;
            this._usePrintSizes.Location = new System.Drawing.Point(331, 39);
            this._usePrintSizes.Name = "_usePrintSizes";
            this._usePrintSizes.Size = new System.Drawing.Size(134, 17);
            this._usePrintSizes.TabIndex = 17;
            this._usePrintSizes.Text = "Resize using print sizes";
            this._usePrintSizes.UseVisualStyleBackColor = true;
            this._usePrintSizes.CheckedChanged += new System.EventHandler(this._usePrintSizes_CheckedChanged);
            // 
            // _useScreenSizes
            // 
            this._useScreenSizes.AutoSize = true;
            this._useScreenSizes.Checked = true;
            this._useScreenSizes.Location = new System.Drawing.Point(331, 16);
            this._useScreenSizes.Name = "_useScreenSizes";
            this._useScreenSizes.Size = new System.Drawing.Size(146, 17);
            this._useScreenSizes.TabIndex = 16;
            this._useScreenSizes.TabStop = true;
            this._useScreenSizes.Text = "Resize using screen sizes";
            this._useScreenSizes.UseVisualStyleBackColor = true;
            this._useScreenSizes.CheckedChanged += new System.EventHandler(this._useScreenSizes_CheckedChanged);
            // 
            // _mode
            // 
            this._mode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._mode.FormattingEnabled = true;
            this._mode.Items.AddRange(new object[] {
            "Best Fit",
            "Crop Fit",
            "Extact",
            "Fixed Width",
            "Fixed Height"});
            this._mode.Location = new System.Drawing.Point(97, 21);
            this._mode.Name = "_mode";
            this._mode.Size = new System.Drawing.Size(168, 21);
            this._mode.TabIndex = 12;
            this._mode.SelectedIndexChanged += new System.EventHandler(this._mode_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(22, 24);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(37, 13);
            this.label4.TabIndex = 13;
            this.label4.Text = "Mode:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(22, 78);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(46, 13);
            this.label3.TabIndex = 11;
            this.label3.Text = "Options:";
            // 
            // _options
            // 
            this._options.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._options.FormattingEnabled = true;
            this._options.Items.AddRange(new object[] {
            "Always resize",
            "Only resize if the image is too small",
            "Only resize if the image is too big"});
            this._options.Location = new System.Drawing.Point(97, 75);
            this._options.Name = "_options";
            this._options.Size = new System.Drawing.Size(168, 21);
            this._options.TabIndex = 10;
            // 
            // _screenSizes
            // 
            this._screenSizes.Controls.Add(this.label6);
            this._screenSizes.Controls.Add(this.label5);
            this._screenSizes.Controls.Add(this._screenHeight);
            this._screenSizes.Controls.Add(this._screenWidth);
            this._screenSizes.Location = new System.Drawing.Point(341, 62);
            this._screenSizes.Name = "_screenSizes";
            this._screenSizes.Size = new System.Drawing.Size(230, 81);
            this._screenSizes.TabIndex = 8;
            this._screenSizes.TabStop = false;
            this._screenSizes.Text = "Screen Size";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(17, 52);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 13);
            this.label6.TabIndex = 5;
            this.label6.Text = "Height:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(17, 24);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(38, 13);
            this.label5.TabIndex = 4;
            this.label5.Text = "Width:";
            // 
            // _screenHeight
            // 
            this._screenHeight.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._screenHeight.Location = new System.Drawing.Point(62, 49);
            this._screenHeight.Maximum = new decimal(new int[] {
            30000,
            0,
            0,
            0});
            screenMeasurement1.Unit = GalsaDex.Framework.Common.Types.ScreenUnits.Pixels;
            screenMeasurement1.Value = 0;
            this._screenHeight.Measurement = screenMeasurement1;
            this._screenHeight.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._screenHeight.Name = "_screenHeight";
            this._screenHeight.Size = new System.Drawing.Size(152, 21);
            this._screenHeight.SplitterColor = System.Drawing.SystemColors.Control;
            this._screenHeight.TabIndex = 1;
            this._screenHeight.Unit = GalsaDex.Framework.Common.Types.ScreenUnits.Pixels;
            this._screenHeight.Value = 3;
            // 
            // _screenWidth
            // 
            this._screenWidth.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._screenWidth.Location = new System.Drawing.Point(62, 21);
            this._screenWidth.Maximum = new decimal(new int[] {
            30000,
            0,
            0,
            0});
            screenMeasurement2.Unit = GalsaDex.Framework.Common.Types.ScreenUnits.Pixels;
            screenMeasurement2.Value = 0;
            this._screenWidth.Measurement = screenMeasurement2;
            this._screenWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._screenWidth.Name = "_screenWidth";
            this._screenWidth.Size = new System.Drawing.Size(152, 21);
            this._screenWidth.SplitterColor = System.Drawing.SystemColors.Control;
            this._screenWidth.TabIndex = 0;
            this._screenWidth.Unit = GalsaDex.Framework.Common.Types.ScreenUnits.Pixels;
            this._screenWidth.Value = 3;
            // 
            // _method
            // 
            this._method.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._method.FormattingEnabled = true;
            this._method.Items.AddRange(new object[] {
            "High Quality Bicubic",
            "High Quality Bilinear",
            "Normal Bicubic",
            "Normal Bilinear",
            "Nearest Neighbour",
            "Hermite",
            "Mitchell",
            "Lanczos"});
            this._method.Location = new System.Drawing.Point(97, 48);
            this._method.Name = "_method";
            this._method.Size = new System.Drawing.Size(168, 21);
            this._method.TabIndex = 7;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(22, 51);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(46, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Method:";
            // 
            // _basicControls
            // 
            this._basicControls.BackColor = System.Drawing.SystemColors.Control;
            this._basicControls.Controls.Add(this.panel2);
            this._basicControls.Controls.Add(this._useCustomSize);
            this._basicControls.Controls.Add(this._pickSizeFromList);
            this._basicControls.Controls.Add(this._customSize);
            this._basicControls.Controls.Add(this._size);
            this._basicControls.Controls.Add(this.label1);
            this._basicControls.Dock = System.Windows.Forms.DockStyle.Fill;
            this._basicControls.Location = new System.Drawing.Point(0, 0);
            this._basicControls.Name = "_basicControls";
            this._basicControls.Size = new System.Drawing.Size(712, 355);
            this._basicControls.TabIndex = 16;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.panel2.BackColor = System.Drawing.SystemColors.Info;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this._advancedIcon);
            this.panel2.Controls.Add(this._showAdvancedLink);
            this.panel2.Location = new System.Drawing.Point(11, 318);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(200, 28);
            this.panel2.TabIndex = 27;
            // 
            // _advancedIcon
            // 
            this._advancedIcon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._advancedIcon.Image = ((System.Drawing.Image)(resources.GetObject("_advancedIcon.Image")));
            this._advancedIcon.Location = new System.Drawing.Point(5, 5);
            this._advancedIcon.Name = "_advancedIcon";
            this._advancedIcon.Size = new System.Drawing.Size(16, 16);
            this._advancedIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this._advancedIcon.TabIndex = 24;
            this._advancedIcon.TabStop = false;
            // 
            // _showAdvancedLink
            // 
            this._showAdvancedLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._showAdvancedLink.AutoSize = true;
            this._showAdvancedLink.Location = new System.Drawing.Point(24, 6);
            this._showAdvancedLink.Name = "_showAdvancedLink";
            this._showAdvancedLink.Size = new System.Drawing.Size(152, 13);
            this._showAdvancedLink.TabIndex = 15;
            this._showAdvancedLink.TabStop = true;
            this._showAdvancedLink.Text = "Show advanced resize options";
            this._showAdvancedLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._showAdvancedLink_LinkClicked);
            // 
            // _useCustomSize
            // 
            this._useCustomSize.AutoSize = true;
            this._useCustomSize.Location = new System.Drawing.Point(27, 73);
            this._useCustomSize.Name = "_useCustomSize";
            this._useCustomSize.Size = new System.Drawing.Size(142, 17);
            this._useCustomSize.TabIndex = 26;
            this._useCustomSize.Text = "Use a custom image size";
            this._useCustomSize.UseVisualStyleBackColor = true;
            this._useCustomSize.CheckedChanged += new System.EventHandler(this._useCustomSize_CheckedChanged);
            // 
            // _pickSizeFromList
            // 
            this._pickSizeFromList.AutoSize = true;
            this._pickSizeFromList.Checked = true;
            this._pickSizeFromList.Location = new System.Drawing.Point(27, 18);
            this._pickSizeFromList.Name = "_pickSizeFromList";
            this._pickSizeFromList.Size = new System.Drawing.Size(145, 17);
            this._pickSizeFromList.TabIndex = 25;
            this._pickSizeFromList.TabStop = true;
            this._pickSizeFromList.Text = "Pick image size from a list";
            this._pickSizeFromList.UseVisualStyleBackColor = true;
            this._pickSizeFromList.CheckedChanged += new System.EventHandler(this._pickSizeFromList_CheckedChanged);
            // 
            // _customSize
            // 
            this._customSize.Controls.Add(this.pictureBox2);
            this._customSize.Controls.Add(this.label13);
            this._customSize.Controls.Add(this.label10);
            this._customSize.Controls.Add(this._width);
            this._customSize.Controls.Add(this._addCustomSizeToList);
            this._customSize.Controls.Add(this.label11);
            this._customSize.Controls.Add(this._height);
            this._customSize.Controls.Add(this.label12);
            this._customSize.Enabled = false;
            this._customSize.Location = new System.Drawing.Point(128, 96);
            this._customSize.Name = "_customSize";
            this._customSize.Size = new System.Drawing.Size(306, 97);
            this._customSize.TabIndex = 23;
            this._customSize.TabStop = false;
            this._customSize.Text = "Custom Size";
            // 
            // pictureBox2
            // 
            this.pictureBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(17, 65);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(16, 16);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox2.TabIndex = 25;
            this.pictureBox2.TabStop = false;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(117, 21);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(41, 13);
            this.label13.TabIndex = 24;
            this.label13.Text = "Height:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(15, 21);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(38, 13);
            this.label10.TabIndex = 23;
            this.label10.Text = "Width:";
            // 
            // _width
            // 
            this._width.Location = new System.Drawing.Point(18, 37);
            this._width.Maximum = new decimal(new int[] {
            30000,
            0,
            0,
            0});
            this._width.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._width.Name = "_width";
            this._width.Size = new System.Drawing.Size(77, 20);
            this._width.TabIndex = 17;
            this._width.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // _addCustomSizeToList
            // 
            this._addCustomSizeToList.AutoSize = true;
            this._addCustomSizeToList.Location = new System.Drawing.Point(35, 66);
            this._addCustomSizeToList.Name = "_addCustomSizeToList";
            this._addCustomSizeToList.Size = new System.Drawing.Size(241, 13);
            this._addCustomSizeToList.TabIndex = 22;
            this._addCustomSizeToList.TabStop = true;
            this._addCustomSizeToList.Text = "Add this custom size to the list above for next time";
            this._addCustomSizeToList.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._addCustomSizeToList_LinkClicked);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(101, 41);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(12, 13);
            this.label11.TabIndex = 18;
            this.label11.Text = "x";
            // 
            // _height
            // 
            this._height.Location = new System.Drawing.Point(120, 38);
            this._height.Maximum = new decimal(new int[] {
            30000,
            0,
            0,
            0});
            this._height.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._height.Name = "_height";
            this._height.Size = new System.Drawing.Size(77, 20);
            this._height.TabIndex = 19;
            this._height.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(203, 41);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(33, 13);
            this.label12.TabIndex = 20;
            this.label12.Text = "pixels";
            // 
            // _size
            // 
            this._size.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._size.FormattingEnabled = true;
            this._size.Location = new System.Drawing.Point(128, 38);
            this._size.Name = "_size";
            this._size.Size = new System.Drawing.Size(306, 21);
            this._size.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(50, 41);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(62, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Image Size:";
            // 
            // ResizeOperationSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._basicControls);
            this.Controls.Add(this._advancedControls);
            this.Name = "ResizeOperationSettings";
            this.Size = new System.Drawing.Size(712, 355);
            this._advancedControls.ResumeLayout(false);
            this._advancedControls.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._resizeMethodHelp)).EndInit();
            this._printSizes.ResumeLayout(false);
            this._printSizes.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._resolutionDpi)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._resizeModeHelp)).EndInit();
            this._screenSizes.ResumeLayout(false);
            this._screenSizes.PerformLayout();
            this._basicControls.ResumeLayout(false);
            this._basicControls.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._advancedIcon)).EndInit();
            this._customSize.ResumeLayout(false);
            this._customSize.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._width)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._height)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel _advancedControls;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.LinkLabel _hideAdvancedLink;
        private ColourControl _background;
        private System.Windows.Forms.Label _matteLabel;
        private System.Windows.Forms.Button _backgroundButton;
        private System.Windows.Forms.PictureBox _resizeMethodHelp;
        private System.Windows.Forms.GroupBox _printSizes;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.NumericUpDown _resolutionDpi;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private PrintMeasurementControl _printHeight;
        private PrintMeasurementControl _printWidth;
        private System.Windows.Forms.PictureBox _resizeModeHelp;
        private System.Windows.Forms.RadioButton _usePrintSizes;
        private System.Windows.Forms.RadioButton _useScreenSizes;
        private System.Windows.Forms.ComboBox _mode;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox _options;
        private System.Windows.Forms.GroupBox _screenSizes;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private ScreenMeasurementControl _screenHeight;
        private ScreenMeasurementControl _screenWidth;
        private System.Windows.Forms.ComboBox _method;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel _basicControls;
        private System.Windows.Forms.RadioButton _useCustomSize;
        private System.Windows.Forms.RadioButton _pickSizeFromList;
        private System.Windows.Forms.PictureBox _advancedIcon;
        private System.Windows.Forms.GroupBox _customSize;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.NumericUpDown _width;
        private System.Windows.Forms.LinkLabel _addCustomSizeToList;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.NumericUpDown _height;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.LinkLabel _showAdvancedLink;
        private System.Windows.Forms.ComboBox _size;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel2;
    }
}
