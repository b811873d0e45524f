/*
 * A wizard welcome page shows introductory text, a box for previously saved settings, an About
 * link, an update notice and a Start button. Clicking Start raises the base page's next-page
 * event, and the update link raises DownloadUpdatesClicked. The owner fills SettingsList, decides
 * when UpdateLinkVisible is shown and reads CheckForUpdates. Construction must go through
 * Constructor so the controls exist before the title and icon are set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using GalsaDex.Framework.Controls.UserControls;
using GalsaDex.Applications.ResizeMyPhotos.Forms;

namespace GalsaDex.Applications.ResizeMyPhotos.Pages {
    public class WelcomePage : AccordionPage {
        private Button _start;
        private Panel _controls;
        private GroupBox _previousSettings;
        private Label label1;
        private Label label3;
        private Label label4;
        private Label label9;
        private Label label8;
        private Panel _settingsList;
        private LinkLabel _downloadUpdates;
        private Panel _updatesPanel;
        private PictureBox pictureBox1;
        private CheckBox _checkForUpdates;
        private LinkLabel _about;

        #region oldcode
        private System.ComponentModel.IContainer components = null;

		public WelcomePage() {
            Constructor("Welcome");
		}

		public WelcomePage(string title) {
            Constructor(title);
        }

		/// <summary>
		/// Disposes the components container only when disposing managed resources, then lets the
		/// base page release its own controls.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing && components != null) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Builds the child controls and wires their handlers. Layout is suspended on each
        /// container while children are added and resumed at the end, so positions are worked out
        /// once. _icons comes from the base page, and _start takes image index 5 from it.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WelcomePage));
            this._start = new Button();
            this._controls = new Panel();
            this._about = new LinkLabel();
            this._checkForUpdates = new CheckBox();
            this._updatesPanel = new Panel();
            this.pictureBox1 = new PictureBox();
            this._downloadUpdates = new LinkLabel();
            this.label9 = new Label();
            this.label8 = new Label();
            this.label4 = new Label();
            this.label3 = new Label();
            this.label1 = new Label();
            this._previousSettings = new GroupBox();
            this._settingsList = new Panel();
            this._controls.SuspendLayout();
            this._updatesPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this._previousSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // _icons
            // 
            this._icons.ImageStream = ((ImageListStreamer)(resources.GetObject("_icons.ImageStream")));
            this._icons.Images.SetKeyName(0, "");
            this._icons.Images.SetKeyName(1, "");
            this._icons.Images.SetKeyName(2, "information.gif");
            this._icons.Images.SetKeyName(3, "picture_add.gif");
            this._icons.Images.SetKeyName(4, "add.gif");
            this._icons.Images.SetKeyName(5, "arrow.gif");
            this._icons.Images.SetKeyName(6, "cog.gif");
            this._icons.Images.SetKeyName(7, "cross.gif");
            this._icons.Images.SetKeyName(8, "help.gif");
            this._icons.Images.SetKeyName(9, "mouse.gif");
            this._icons.Images.SetKeyName(10, "house.gif");
            this._icons.Images.SetKeyName(11, "Folder.gif");
            this._icons.Images.SetKeyName(12, "Folder_add2.gif");
            this._icons.Images.SetKeyName(13, "flag_finish.gif");
            // 
            // _start
            // 
            this._start.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this._start.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._start.ImageAlign = ContentAlignment.MiddleRight;
            this._start.ImageIndex = 5;
            this._start.ImageList = this._icons;
            this._start.Location = new Point(580, 277);
            this._start.Name = "_start";
            this._start.Padding = new Padding(0, 0, 10, 0);
            this._start.Size = new Size(87, 28);
            this._start.TabIndex = 2;
            this._start.Text = "Start";
            this._start.UseVisualStyleBackColor = true;
            this._start.Click += new EventHandler(this._start_Click);
            // 
            // _controls
            // 
            this._controls.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this._controls.Controls.Add(this._about);
            this._controls.Controls.Add(this._checkForUpdates);
            this._controls.Controls.Add(this._updatesPanel);
            this._controls.Controls.Add(this.label9);
            this._controls.Controls.Add(this.label8);
            this._controls.Controls.Add(this.label4);
            this._controls.Controls.Add(this.label3);
            this._controls.Controls.Add(this.label1);
            this._controls.Controls.Add(this._previousSettings);
            this._controls.Controls.Add(this._start);
            this._controls.Location = new Point(0, 24);
            this._controls.Name = "_controls";
            this._controls.Size = new Size(680, 317);
            this._controls.TabIndex = 3;
            // 
            // _about
            // 
            this._about.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this._about.AutoSize = true;
            this._about.Location = new Point(631, 23);
            this._about.Name = "_about";
            this._about.Size = new Size(36, 13);
            this._about.TabIndex = 14;
            this._about.TabStop = true;
            this._about.Text = "About";
            this._about.LinkClicked += new LinkLabelLinkClickedEventHandler(this._about_LinkClicked);
            // 
            // _checkForUpdates
            // 
            this._checkForUpdates.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this._checkForUpdates.AutoSize = true;
            this._checkForUpdates.Checked = true;
            this._checkForUpdates.CheckState = CheckState.Checked;
            this._checkForUpdates.Location = new Point(357, 284);
            this._checkForUpdates.Name = "_checkForUpdates";
            this._checkForUpdates.Size = new Size(179, 17);
            this._checkForUpdates.TabIndex = 11;
            this._checkForUpdates.Text = "Automatically check for updates";
            this._checkForUpdates.UseVisualStyleBackColor = true;
            // 
            // _updatesPanel
            // 
            this._updatesPanel.Controls.Add(this.pictureBox1);
            this._updatesPanel.Controls.Add(this._downloadUpdates);
            this._updatesPanel.Location = new Point(357, 210);
            this._updatesPanel.Name = "_updatesPanel";
            this._updatesPanel.Size = new Size(270, 26);
            this._updatesPanel.TabIndex = 10;
            this._updatesPanel.Visible = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new Point(4, 5);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(16, 16);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 10;
            this.pictureBox1.TabStop = false;
            // 
            // _downloadUpdates
            // 
            this._downloadUpdates.AutoSize = true;
            this._downloadUpdates.Location = new Point(22, 6);
            this._downloadUpdates.Name = "_downloadUpdates";
            this._downloadUpdates.Size = new Size(229, 13);
            this._downloadUpdates.TabIndex = 9;
            this._downloadUpdates.TabStop = true;
            this._downloadUpdates.Text = "There is a new version available, update now?";
            this._downloadUpdates.LinkClicked += new LinkLabelLinkClickedEventHandler(this._downloadUpdates_LinkClicked);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new Point(358, 153);
            this.label9.Name = "label9";
            this.label9.Size = new Size(246, 13);
            this.label9.TabIndex = 8;
            this.label9.Text = "Drag your photos on to a previous settings box...";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(358, 133);
            this.label8.Name = "label8";
            this.label8.Size = new Size(17, 13);
            this.label8.TabIndex = 7;
            this.label8.Text = "or";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(358, 115);
            this.label4.Name = "label4";
            this.label4.Size = new Size(251, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "When you are ready to begin, simply press start...";
            // 
            // label3
            // 
            this.label3.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.label3.Location = new Point(358, 50);
            this.label3.Name = "label3";
            this.label3.Size = new Size(309, 65);
            this.label3.TabIndex = 5;
            this.label3.Text = "This tool is designed to resize your digital photos in bulk. Simply follow the steps one-by-one and at the end your photos will be resized.";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            this.label1.Location = new Point(358, 23);
            this.label1.Name = "label1";
            this.label1.Size = new Size(203, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Welcome to Just Resize My Photos";
            // 
            // _previousSettings
            // 
            this._previousSettings.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left)));
            this._previousSettings.Controls.Add(this._settingsList);
            this._previousSettings.Location = new Point(12, 12);
            this._previousSettings.Name = "_previousSettings";
            this._previousSettings.Padding = new Padding(6);
            this._previousSettings.Size = new Size(329, 293);
            this._previousSettings.TabIndex = 3;
            this._previousSettings.TabStop = false;
            this._previousSettings.Text = "Your previously saved settings";
            // 
            // _settingsList
            // 
            this._settingsList.AutoScroll = true;
            this._settingsList.AutoScrollMargin = new Size(5, 5);
            this._settingsList.BackColor = Color.White;
            this._settingsList.BorderStyle = BorderStyle.FixedSingle;
            this._settingsList.Dock = DockStyle.Fill;
            this._settingsList.Location = new Point(6, 20);
            this._settingsList.Name = "_settingsList";
            this._settingsList.Size = new Size(317, 267);
            this._settingsList.TabIndex = 0;
            // 
            // WelcomePage
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._controls);
            this.Name = "WelcomePage";
            this.Size = new Size(680, 341);
            this.Title = "Welcome";
            this.Controls.SetChildIndex(this._controls, 0);
            this._controls.ResumeLayout(false);
            this._controls.PerformLayout();
            this._updatesPanel.ResumeLayout(false);
            this._updatesPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this._previousSettings.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Both constructors route here so the designer setup always runs before Title and the icon
        /// are applied; the given title replaces the "Welcome" set in InitializeComponent.
        /// </summary>
        public void Constructor(string title) {
            InitializeComponent();
			Title = title;
            ChangeIcon(PageIcon.MouseCursor);
        }

        private void _start_Click(object sender, EventArgs e) {
            // The page only raises its next-page event; moving to the following step is left to
            // whoever listens.
            OnNextPageClicked();
        }

        private void _downloadUpdates_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            OnDownloadUpdatesClicked();
        }

        /// <summary>
        /// Opens the about box modally, blocking the wizard until it closes.
        /// </summary>
        private void _about_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            About about = new About();
            about.ShowDialog();
        }

        #endregion

        /// <summary>
        /// Handlers receive this page as the sender and empty event args.
        /// </summary>
        public event EventHandler DownloadUpdatesClicked;
        /// <summary>
        /// Does nothing when no handler is attached, so the update link is inert until someone
        /// subscribes.
        /// </summary>
        protected void OnDownloadUpdatesClicked() {
            if (DownloadUpdatesClicked != null) {
                DownloadUpdatesClicked(this, new EventArgs());
            }
        }

        #region getters and setters
        /// <summary>
        /// Exposed so the owner can fill the saved-settings area, which starts empty.
        /// </summary>
        public Panel SettingsList {
            get { return _settingsList; }
        }

        /// <summary>
        /// Hidden by default; the owner shows it only once an update is known to exist.
        /// </summary>
        public bool UpdateLinkVisible {
            get { return _updatesPanel.Visible; }
            set { _updatesPanel.Visible = value; }
        }

        /// <summary>
        /// Mirrors the checkbox, which starts checked; the page only exposes the value, and its
        /// owner decides what to do with it.
        /// </summary>
        public bool CheckForUpdates {
            get { return _checkForUpdates.Checked; }
            set { _checkForUpdates.Checked = value; }
        }
        #endregion
    }
}
