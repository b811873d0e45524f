/*
 * Shows a wizard page where the user picks where output images go: their original folder, a named
 * subfolder inside it, or another folder that is typed in or browsed for. Changes to the radios
 * and the path text call UpdateControlsState, which enables only the inputs that belong to the
 * selected choice. Next checks that the chosen option has the text it needs, then marks the page
 * icon OK and raises the next-page event. Back and the help icon raise their own events. The
 * public properties read and write the controls directly, so callers can load and store the
 * choices.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GalsaDex.Framework.Controls.UserControls.AccordionPages
{
    /// <summary>
    /// This wizard page offers three exclusive output choices: original folder, a named subfolder
    /// of it, or a custom folder.
    /// </summary>
    public class SelectFolderPathPage : GalsaDex.Framework.Controls.UserControls.AccordionPage
    {
        /// <summary>
        /// The group holds the path box, the browse button, the maintain-structure checkbox and its
        /// help icon, so disabling the group disables all of them together.
        /// </summary>
        private System.Windows.Forms.GroupBox _customFolderGroup;
        private System.Windows.Forms.TextBox _customFolderPath;
        private System.Windows.Forms.Label _folderPathLabel;
        private System.Windows.Forms.Button _browseForAFolder;
        private System.Windows.Forms.CheckBox _maintainFolderStructure;
        private System.Windows.Forms.RadioButton _customFolder;
        private System.Windows.Forms.RadioButton _originalFolder;
        private System.Windows.Forms.Button _continue;
        private System.Windows.Forms.Panel _controlsPanel;
        private System.Windows.Forms.PictureBox _maintainFolderStructureHelp;
        private System.Windows.Forms.Button _back;
        /// <summary>
        /// Starts disabled with the text "Resized", and is enabled only while the subfolder radio
        /// is checked.
        /// </summary>
        private System.Windows.Forms.TextBox _subFolder;
        private System.Windows.Forms.RadioButton _originalSubFolder;
        /// <summary>
        /// InitializeComponent never assigns this, so it stays null unless other code sets it;
        /// Dispose checks for that.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        /// <summary>
        /// Uses a fixed prompt as the page title when no title is given.
        /// </summary>
        public SelectFolderPathPage()
        {
            this.Constructor("Please select the output folder");
        }

        public SelectFolderPathPage(string title)
        {
            this.Constructor(title);
        }

        /// <summary>
        /// Both constructors go through here, so the designer setup runs once before the title is
        /// set.
        /// </summary>
        private void Constructor(string title)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            this.Title = title;
        }

        /// <summary>
        /// Cancelling the dialog leaves both the text box and the remembered folder unchanged.
        /// </summary>
        private void _browseForAFolder_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog folderDialog = new System.Windows.Forms.FolderBrowserDialog();
            folderDialog.Description = "Select a folder";
            folderDialog.ShowNewFolderButton = true;
            // The dialog starts at the typed path when there is one, otherwise at the last folder
            // used.
            if (_customFolderPath.Text.Length > 0)
                folderDialog.SelectedPath = _customFolderPath.Text;
            else
                folderDialog.SelectedPath = this.LastFolderPath;

            if (folderDialog.ShowDialog() == DialogResult.OK)
            {
                // Setting the text raises TextChanged, which also refreshes the enabled state of
                // the controls.
                _customFolderPath.Text = folderDialog.SelectedPath;
                // The remembered folder and its change event are updated only when the user
                // confirms with OK.
                this.LastFolderPath = folderDialog.SelectedPath;
                this.OnLastFolderPathChanged();
            }
        }

        /// <summary>
        /// All three radios share _controlsPanel as their parent, so checking one unchecks the
        /// others and raises CheckedChanged on the one that was cleared.
        /// </summary>
        private void _originalFolder_CheckedChanged(object sender, System.EventArgs e)
        {
            this.UpdateControlsState();
        }

        private void _customFolder_CheckedChanged(object sender, System.EventArgs e)
        {
            this.UpdateControlsState();
        }

        private void _customFolderPath_TextChanged(object sender, System.EventArgs e)
        {
            this.UpdateControlsState();
        }

        /// <summary>
        /// Wired to the Next button, _continue.
        /// </summary>
        private void _next_Click(object sender, System.EventArgs e)
        {
            // Next is allowed for the original folder, or for a custom folder or subfolder choice
            // with non-empty text. The text is not checked for invalid characters here.
            if (_originalFolder.Checked || (_customFolder.Checked && _customFolderPath.Text.Length > 0) ||
                (_originalSubFolder.Checked && _subFolder.Text.Length > 0))
            {
                // The page icon is set to OK before the next page is requested.
                this.ChangeIcon(PageIcon.OK);
                this.OnNextPageClicked();
            }
            else
            {
                // The page stays where it is and raises no event, so the user can correct the
                // entry.
                System.Windows.Forms.MessageBox.Show("If you would like to save the results in a different folder,\r\nyou need to enter the folder before you can continue.", this.Title, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private void _back_Click(object sender, System.EventArgs e)
        {
            this.OnBackPageClicked();
        }

        private void _maintainFolderStructureHelp_Click(object sender, System.EventArgs e)
        {
            this.OnHelpPointClicked("maintainFolderStructure");
        }

        /// <summary>
        /// The subfolder radio has no handler of its own. Switching to or from it still reaches
        /// this method, because the radio that gets unchecked raises CheckedChanged.
        /// </summary>
        private void UpdateControlsState()
        {
            _customFolderGroup.Enabled = _customFolder.Checked;
            _customFolderGroup.Enabled = _customFolder.Checked;
            _subFolder.Enabled = _originalSubFolder.Checked;
        }

        /// <summary>
        /// These properties read and write the controls directly. Setting a checkbox here raises
        /// the same events as a user click.
        /// </summary>
        public bool IsCustomFolderPath
        {
            get { return _customFolder.Checked; }
            set { _customFolder.Checked = value; }
        }

        /// <summary>
        /// Setting this raises TextChanged in the same way as typing does.
        /// </summary>
        public string CustomFolderPath
        {
            get { return _customFolderPath.Text; }
            set { _customFolderPath.Text = value; }
        }

        /// <summary>
        /// The user can change this checkbox only while the custom folder group is enabled, but
        /// this setter works at any time.
        /// </summary>
        public bool MaintainFolderStructure
        {
            get { return _maintainFolderStructure.Checked; }
            set { _maintainFolderStructure.Checked = value; }
        }

        /// <summary>
        /// Setting this to true unchecks the other radios in the panel. Setting it to false while
        /// it is checked leaves no radio checked, and Next then shows the stop message.
        /// </summary>
        public bool IsOriginalSubFolder
        {
            get { return _originalSubFolder.Checked; }
            set { _originalSubFolder.Checked = value; }
        }

        public string OriginalSubFolder
        {
            get { return _subFolder.Text; }
            set { _subFolder.Text = value; }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only components owned by the designer container are disposed here. Child controls
            // are disposed by the base class.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Designer Created Code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectFolderPathPage));
            this._customFolderGroup = new System.Windows.Forms.GroupBox();
            this._maintainFolderStructureHelp = new System.Windows.Forms.PictureBox();
            this._customFolderPath = new System.Windows.Forms.TextBox();
            this._folderPathLabel = new System.Windows.Forms.Label();
            this._browseForAFolder = new System.Windows.Forms.Button();
            this._maintainFolderStructure = new System.Windows.Forms.CheckBox();
            this._customFolder = new System.Windows.Forms.RadioButton();
            this._originalFolder = new System.Windows.Forms.RadioButton();
            this._continue = new System.Windows.Forms.Button();
            this._controlsPanel = new System.Windows.Forms.Panel();
            this._back = new System.Windows.Forms.Button();
            this._originalSubFolder = new System.Windows.Forms.RadioButton();
            this._subFolder = new System.Windows.Forms.TextBox();
            this._customFolderGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._maintainFolderStructureHelp)).BeginInit();
            this._controlsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _icons
            // 
            this._icons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_icons.ImageStream")));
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
            this._icons.Images.SetKeyName(14, "save.gif");
            this._icons.Images.SetKeyName(15, "arrow_back.gif");
            // 
            // _customFolderGroup
            // 
            this._customFolderGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._customFolderGroup.Controls.Add(this._maintainFolderStructureHelp);
            this._customFolderGroup.Controls.Add(this._customFolderPath);
            this._customFolderGroup.Controls.Add(this._folderPathLabel);
            this._customFolderGroup.Controls.Add(this._browseForAFolder);
            this._customFolderGroup.Controls.Add(this._maintainFolderStructure);
            this._customFolderGroup.Enabled = false;
            this._customFolderGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._customFolderGroup.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._customFolderGroup.Location = new System.Drawing.Point(57, 108);
            this._customFolderGroup.Name = "_customFolderGroup";
            this._customFolderGroup.Size = new System.Drawing.Size(529, 88);
            this._customFolderGroup.TabIndex = 9;
            this._customFolderGroup.TabStop = false;
            this._customFolderGroup.Text = "Output Folder";
            // 
            // _maintainFolderStructureHelp
            // 
            this._maintainFolderStructureHelp.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this._maintainFolderStructureHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            this._maintainFolderStructureHelp.Image = ((System.Drawing.Image)(resources.GetObject("_maintainFolderStructureHelp.Image")));
            this._maintainFolderStructureHelp.Location = new System.Drawing.Point(369, 52);
            this._maintainFolderStructureHelp.Name = "_maintainFolderStructureHelp";
            this._maintainFolderStructureHelp.Size = new System.Drawing.Size(16, 16);
            this._maintainFolderStructureHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this._maintainFolderStructureHelp.TabIndex = 29;
            this._maintainFolderStructureHelp.TabStop = false;
            this._maintainFolderStructureHelp.Click += new System.EventHandler(this._maintainFolderStructureHelp_Click);
            // 
            // _customFolderPath
            // 
            this._customFolderPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._customFolderPath.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._customFolderPath.Location = new System.Drawing.Point(104, 24);
            this._customFolderPath.Name = "_customFolderPath";
            this._customFolderPath.Size = new System.Drawing.Size(377, 21);
            this._customFolderPath.TabIndex = 2;
            this._customFolderPath.TextChanged += new System.EventHandler(this._customFolderPath_TextChanged);
            // 
            // _folderPathLabel
            // 
            this._folderPathLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._folderPathLabel.Location = new System.Drawing.Point(8, 24);
            this._folderPathLabel.Name = "_folderPathLabel";
            this._folderPathLabel.Size = new System.Drawing.Size(96, 20);
            this._folderPathLabel.TabIndex = 3;
            this._folderPathLabel.Text = "Folder Path:";
            this._folderPathLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _browseForAFolder
            // 
            this._browseForAFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._browseForAFolder.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._browseForAFolder.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._browseForAFolder.Location = new System.Drawing.Point(481, 24);
            this._browseForAFolder.Name = "_browseForAFolder";
            this._browseForAFolder.Size = new System.Drawing.Size(24, 20);
            this._browseForAFolder.TabIndex = 4;
            this._browseForAFolder.Text = "...";
            this._browseForAFolder.Click += new System.EventHandler(this._browseForAFolder_Click);
            // 
            // _maintainFolderStructure
            // 
            this._maintainFolderStructure.Checked = true;
            this._maintainFolderStructure.CheckState = System.Windows.Forms.CheckState.Checked;
            this._maintainFolderStructure.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._maintainFolderStructure.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._maintainFolderStructure.Location = new System.Drawing.Point(104, 48);
            this._maintainFolderStructure.Name = "_maintainFolderStructure";
            this._maintainFolderStructure.Size = new System.Drawing.Size(344, 24);
            this._maintainFolderStructure.TabIndex = 5;
            this._maintainFolderStructure.Text = "When processing folders, maintain folder structure";
            // 
            // _customFolder
            // 
            this._customFolder.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._customFolder.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._customFolder.Location = new System.Drawing.Point(25, 76);
            this._customFolder.Name = "_customFolder";
            this._customFolder.Size = new System.Drawing.Size(392, 24);
            this._customFolder.TabIndex = 8;
            this._customFolder.Text = "Save images in another folder";
            this._customFolder.CheckedChanged += new System.EventHandler(this._customFolder_CheckedChanged);
            // 
            // _originalFolder
            // 
            this._originalFolder.Checked = true;
            this._originalFolder.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._originalFolder.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._originalFolder.Location = new System.Drawing.Point(25, 16);
            this._originalFolder.Name = "_originalFolder";
            this._originalFolder.Size = new System.Drawing.Size(392, 24);
            this._originalFolder.TabIndex = 7;
            this._originalFolder.Text = "Save images in their original folder";
            this._originalFolder.CheckedChanged += new System.EventHandler(this._originalFolder_CheckedChanged);
            // 
            // _continue
            // 
            this._continue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._continue.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._continue.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._continue.ImageIndex = 5;
            this._continue.ImageList = this._icons;
            this._continue.Location = new System.Drawing.Point(562, 227);
            this._continue.Name = "_continue";
            this._continue.Padding = new System.Windows.Forms.Padding(0,0,10,0);
            this._continue.Size = new System.Drawing.Size(87, 28);
            this._continue.TabIndex = 10;
            this._continue.Text = "Next";
            this._continue.Click += new System.EventHandler(this._next_Click);
            // 
            // _controlsPanel
            // 
            this._controlsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._controlsPanel.Controls.Add(this._subFolder);
            this._controlsPanel.Controls.Add(this._originalSubFolder);
            this._controlsPanel.Controls.Add(this._back);
            this._controlsPanel.Controls.Add(this._originalFolder);
            this._controlsPanel.Controls.Add(this._continue);
            this._controlsPanel.Controls.Add(this._customFolder);
            this._controlsPanel.Controls.Add(this._customFolderGroup);
            this._controlsPanel.Location = new System.Drawing.Point(0, 24);
            this._controlsPanel.Name = "_controlsPanel";
            this._controlsPanel.Size = new System.Drawing.Size(659, 262);
            this._controlsPanel.TabIndex = 11;
            // 
            // _back
            // 
            this._back.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
            this._back.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this._back.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._back.ImageIndex = 15;
            this._back.ImageList = this._icons;
            this._back.Location = new System.Drawing.Point(469, 227);
            this._back.Name = "_back";
            this._back.Padding = new System.Windows.Forms.Padding(10,0,0,0);
            this._back.Size = new System.Drawing.Size(87, 28);
            this._back.TabIndex = 30;
            this._back.Text = "Back";
            this._back.Click += new System.EventHandler(this._back_Click);
            // 
            // _originalSubFolder
            // 
            this._originalSubFolder.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._originalSubFolder.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._originalSubFolder.Location = new System.Drawing.Point(25, 46);
            this._originalSubFolder.Name = "_originalSubFolder";
            this._originalSubFolder.Size = new System.Drawing.Size(294, 24);
            this._originalSubFolder.TabIndex = 31;
            this._originalSubFolder.Text = "Save images in sub folder inside the original folder called";
            // 
            // _subFolder
            // 
            this._subFolder.Enabled = false;
            this._subFolder.Location = new System.Drawing.Point(317, 47);
            this._subFolder.Name = "_subFolder";
            this._subFolder.Size = new System.Drawing.Size(125, 21);
            this._subFolder.TabIndex = 32;
            this._subFolder.Text = "Resized";
            // 
            // SelectFolderPathPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._controlsPanel);
            this.Name = "SelectFolderPathPage";
            this.Size = new System.Drawing.Size(659, 286);
            this.Controls.SetChildIndex(this._controlsPanel, 0);
            this._customFolderGroup.ResumeLayout(false);
            this._customFolderGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._maintainFolderStructureHelp)).EndInit();
            this._controlsPanel.ResumeLayout(false);
            this._controlsPanel.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
