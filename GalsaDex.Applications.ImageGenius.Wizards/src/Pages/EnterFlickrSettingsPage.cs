/*
 * A wizard page that collects Flickr account credentials and upload settings: login, password,
 * image title, description, tags and three visibility flags. The hosting wizard reads Title,
 * Instructions and PageControls through IWizardPage. It then reads the entered values through
 * read-only properties, each returning its control's state at the moment of the read. The
 * constructor builds the controls, masks the password box and localizes the captions. UpdateFont
 * can later push a new font through the whole control tree.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using GalsaDex.Framework.Common.Globalization;
using GalsaDex.Framework.Interfaces.Controls;

namespace GalsaDex.Applications.ImageGenius.Wizards.Pages
{
	public class EnterFlickrSettingsPage : System.Windows.Forms.UserControl, IWizardPage 
	{
        #region Fields

        private System.Windows.Forms.LinkLabel _flickrWebsiteLink;
        private System.Windows.Forms.TextBox _loginID;
        private System.Windows.Forms.TextBox _password;
        private System.Windows.Forms.CheckBox _visibleToPublic;
        private System.Windows.Forms.CheckBox _visibleToFriends;
        private System.Windows.Forms.CheckBox _visibleToFamily;
        private System.Windows.Forms.Label _loginIDLabel;
        private System.Windows.Forms.Label _passwordLabel;
        private System.Windows.Forms.Label _learnMoreLabel;
        private System.Windows.Forms.Label _tagsLabel;
        private System.Windows.Forms.Label _titleLabel;
        private System.Windows.Forms.TextBox _title;
        private System.Windows.Forms.Label _descriptionLabel;
        private System.Windows.Forms.TextBox _description;
        private System.Windows.Forms.GroupBox _loginGroup;
        private System.Windows.Forms.TextBox _tags;
        private System.Windows.Forms.Label _dontHaveAnAcountLabel;

        /// <summary>
        /// One translator shared by Title, Instructions and UpdateInterfaceText; it is created at
        /// declaration, so it already exists when the constructor body calls UpdateInterfaceText.
        /// </summary>
        private GlobalizationUtils _gu = new GlobalizationUtils();
        private System.ComponentModel.Container components = null;

        #endregion

        #region .ctors

        public EnterFlickrSettingsPage()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // InitializeComponent does not set a mask character, so until this line the password
            // box would echo typed characters.
            _password.PasswordChar = '●';

            // Must come after InitializeComponent because it writes to the controls that call
            // creates; it replaces the designer's hard-coded captions with translated ones.
            UpdateInterfaceText();
        }

        #endregion 

        #region Properties

        /// <summary>
        /// Translated on every read rather than cached, so a later language change shows the next
        /// time the wizard asks.
        /// </summary>
        public string Title
        {
            get
            {
                return _gu.GetText("Flickr Details");
            }
        }

        public string Instructions
        {
            get
            {
                return _gu.GetText("Please enter a your flickr account details and settings");
            }
        }

        public UserControl PageControls
        {
            get
            {
                // The page is itself the control the wizard hosts, so no separate panel is built.
                return this;
            }
        }

        public string LoginID
        {
            get
            {
                return _loginID.Text;
            }
        }

        public string Password
        {
            get
            {
                return _password.Text;
            }
        }

        public string ImageTitle
        {
            get
            {
                return _title.Text;
            }
        }

        public string ImageDescription
        {
            get
            {
                return _description.Text;
            }
        }

        public string Tags
        {
            get
            {
                return _tags.Text;
            }
        }

        public bool VisibleToFamily
        {
            get
            {
                return _visibleToFamily.Checked;
            }
        }

        public bool VisibleToFriends
        {
            get
            {
                return _visibleToFriends.Checked;
            }
        }

        public bool VisibleToPublic
        {
            get
            {
                return _visibleToPublic.Checked;
            }
        }

        #endregion

        #region UpdateInterfaceText and UpdateFont Plumbing

        /// <summary>
        /// The link label is not updated here and keeps the text set in InitializeComponent.
        /// </summary>
        public void UpdateInterfaceText()
        {
            _loginGroup.Text = _gu.GetText("Account");
            _loginIDLabel.Text = _gu.GetText("Login ID:");
            _passwordLabel.Text = _gu.GetText("Password:");
            _dontHaveAnAcountLabel.Text = _gu.GetText("Don't have a Flickr account?");
            _learnMoreLabel.Text = _gu.GetText("You can learn more about Flickr and sign up for an account at the Flickr website:");
            _titleLabel.Text = _gu.GetText("Image Title:");
            _descriptionLabel.Text = _gu.GetText("Image Description:");
            _tagsLabel.Text = _gu.GetText("Tags:");
            _visibleToFamily.Text = _gu.GetText("Visible to family");
            _visibleToFriends.Text = _gu.GetText("Visible to friends");
            _visibleToPublic.Text = _gu.GetText("Visible to the public");
        }

        public void UpdateFont(Font font)
        {
            RefreshControlsFonts(this, font);
        }

        /// <summary>
        /// Bold is the only style carried over. For example, with Arial 10 passed in, the bold
        /// Tahoma 8.25 "Don't have a Flickr account?" label becomes Arial 10 bold. Regular controls
        /// are assigned the passed Font object itself, and any other style, such as italic, is
        /// dropped.
        /// </summary>
        private void RefreshControlsFonts(Control control, Font font)
        {
            if(control.Font.Bold)
            {
                control.Font = new Font(font.Name, font.SizeInPoints, FontStyle.Bold);
            }else
            {
                control.Font = font;
            }

            // Recurses after the control's own font is set, so controls nested in the group box
            // are also reached.
            foreach(Control child in control.Controls)
            {
                RefreshControlsFonts(child, font);
            }
        }

        #endregion

        #region Dispose

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not from a finalizer.
			// The null check covers the designer leaving the container unset.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #endregion
        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
		private void InitializeComponent()
		{
            this._loginID = new System.Windows.Forms.TextBox();
            this._loginIDLabel = new System.Windows.Forms.Label();
            this._passwordLabel = new System.Windows.Forms.Label();
            this._password = new System.Windows.Forms.TextBox();
            this._learnMoreLabel = new System.Windows.Forms.Label();
            this._flickrWebsiteLink = new System.Windows.Forms.LinkLabel();
            this._visibleToPublic = new System.Windows.Forms.CheckBox();
            this._visibleToFriends = new System.Windows.Forms.CheckBox();
            this._visibleToFamily = new System.Windows.Forms.CheckBox();
            this._tagsLabel = new System.Windows.Forms.Label();
            this._tags = new System.Windows.Forms.TextBox();
            this._titleLabel = new System.Windows.Forms.Label();
            this._title = new System.Windows.Forms.TextBox();
            this._descriptionLabel = new System.Windows.Forms.Label();
            this._description = new System.Windows.Forms.TextBox();
            this._loginGroup = new System.Windows.Forms.GroupBox();
            this._dontHaveAnAcountLabel = new System.Windows.Forms.Label();
            this._loginGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // _loginID
            // 
            this._loginID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this._loginID.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._loginID.Location = new System.Drawing.Point(88, 27);
            this._loginID.Name = "_loginID";
            this._loginID.Size = new System.Drawing.Size(208, 21);
            this._loginID.TabIndex = 0;
            this._loginID.Text = "";
            // 
            // _loginIDLabel
            // 
            this._loginIDLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._loginIDLabel.Location = new System.Drawing.Point(16, 24);
            this._loginIDLabel.Name = "_loginIDLabel";
            this._loginIDLabel.Size = new System.Drawing.Size(72, 23);
            this._loginIDLabel.TabIndex = 1;
            this._loginIDLabel.Text = "Login ID:";
            this._loginIDLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _passwordLabel
            // 
            this._passwordLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._passwordLabel.Location = new System.Drawing.Point(16, 48);
            this._passwordLabel.Name = "_passwordLabel";
            this._passwordLabel.Size = new System.Drawing.Size(72, 23);
            this._passwordLabel.TabIndex = 3;
            this._passwordLabel.Text = "Password:";
            this._passwordLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _password
            // 
            this._password.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this._password.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._password.Location = new System.Drawing.Point(88, 49);
            this._password.Name = "_password";
            this._password.Size = new System.Drawing.Size(208, 21);
            this._password.TabIndex = 1;
            this._password.Text = "";
            // 
            // _learnMoreLabel
            // 
            this._learnMoreLabel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this._learnMoreLabel.Location = new System.Drawing.Point(312, 33);
            this._learnMoreLabel.Name = "_learnMoreLabel";
            this._learnMoreLabel.Size = new System.Drawing.Size(240, 32);
            this._learnMoreLabel.TabIndex = 4;
            this._learnMoreLabel.Text = "You can learn more about Flickr and sign up for an account at the Flickr website:" +
                "";
            this._learnMoreLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _flickrWebsiteLink
            // 
            this._flickrWebsiteLink.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this._flickrWebsiteLink.Location = new System.Drawing.Point(312, 65);
            this._flickrWebsiteLink.Name = "_flickrWebsiteLink";
            this._flickrWebsiteLink.TabStop = true;
            this._flickrWebsiteLink.Size = new System.Drawing.Size(240, 16);
            this._flickrWebsiteLink.TabIndex = 5;
            this._flickrWebsiteLink.Text = "www.flickr.com";
            this._flickrWebsiteLink.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._flickrWebsiteLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._flickrWebsiteLink_LinkClicked);
            // 
            // _visibleToPublic
            // 
            this._visibleToPublic.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._visibleToPublic.Checked = true;
            this._visibleToPublic.CheckState = System.Windows.Forms.CheckState.Checked;
            this._visibleToPublic.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._visibleToPublic.Location = new System.Drawing.Point(376, 200);
            this._visibleToPublic.Name = "_visibleToPublic";
            this._visibleToPublic.Size = new System.Drawing.Size(128, 16);
            this._visibleToPublic.TabIndex = 6;
            this._visibleToPublic.Text = "Visible to the public";
            // 
            // _visibleToFriends
            // 
            this._visibleToFriends.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._visibleToFriends.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._visibleToFriends.Location = new System.Drawing.Point(376, 176);
            this._visibleToFriends.Name = "_visibleToFriends";
            this._visibleToFriends.Size = new System.Drawing.Size(128, 16);
            this._visibleToFriends.TabIndex = 5;
            this._visibleToFriends.Text = "Visible to friends";
            // 
            // _visibleToFamily
            // 
            this._visibleToFamily.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._visibleToFamily.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._visibleToFamily.Location = new System.Drawing.Point(376, 152);
            this._visibleToFamily.Name = "_visibleToFamily";
            this._visibleToFamily.Size = new System.Drawing.Size(128, 16);
            this._visibleToFamily.TabIndex = 4;
            this._visibleToFamily.Text = "Visible to family";
            // 
            // _tagsLabel
            // 
            this._tagsLabel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this._tagsLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._tagsLabel.Location = new System.Drawing.Point(336, 120);
            this._tagsLabel.Name = "_tagsLabel";
            this._tagsLabel.Size = new System.Drawing.Size(72, 23);
            this._tagsLabel.TabIndex = 10;
            this._tagsLabel.Text = "Tags:";
            this._tagsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _tags
            // 
            this._tags.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this._tags.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._tags.Location = new System.Drawing.Point(376, 120);
            this._tags.Name = "_tags";
            this._tags.Size = new System.Drawing.Size(192, 21);
            this._tags.TabIndex = 3;
            this._tags.Text = "";
            // 
            // _titleLabel
            // 
            this._titleLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._titleLabel.Location = new System.Drawing.Point(8, 120);
            this._titleLabel.Name = "_titleLabel";
            this._titleLabel.Size = new System.Drawing.Size(88, 23);
            this._titleLabel.TabIndex = 12;
            this._titleLabel.Text = "Images Title:";
            this._titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _title
            // 
            this._title.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this._title.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._title.Location = new System.Drawing.Point(96, 120);
            this._title.Name = "_title";
            this._title.Size = new System.Drawing.Size(232, 21);
            this._title.TabIndex = 1;
            this._title.Text = "";
            // 
            // _descriptionLabel
            // 
            this._descriptionLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._descriptionLabel.Location = new System.Drawing.Point(8, 144);
            this._descriptionLabel.Name = "_descriptionLabel";
            this._descriptionLabel.Size = new System.Drawing.Size(88, 40);
            this._descriptionLabel.TabIndex = 14;
            this._descriptionLabel.Text = "Images Description:";
            // 
            // _description
            // 
            this._description.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this._description.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._description.Location = new System.Drawing.Point(96, 144);
            this._description.Multiline = true;
            this._description.Name = "_description";
            this._description.Size = new System.Drawing.Size(232, 72);
            this._description.TabIndex = 2;
            this._description.Text = "";
            // 
            // _loginGroup
            // 
            this._loginGroup.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this._loginGroup.Controls.Add(this._flickrWebsiteLink);
            this._loginGroup.Controls.Add(this._dontHaveAnAcountLabel);
            this._loginGroup.Controls.Add(this._learnMoreLabel);
            this._loginGroup.Controls.Add(this._password);
            this._loginGroup.Controls.Add(this._loginID);
            this._loginGroup.Controls.Add(this._loginIDLabel);
            this._loginGroup.Controls.Add(this._passwordLabel);
            this._loginGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._loginGroup.Location = new System.Drawing.Point(8, 8);
            this._loginGroup.Name = "_loginGroup";
            this._loginGroup.Size = new System.Drawing.Size(560, 88);
            this._loginGroup.TabIndex = 0;
            this._loginGroup.TabStop = false;
            this._loginGroup.Text = "Account";
            // 
            // _dontHaveAnAcountLabel
            // 
            this._dontHaveAnAcountLabel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this._dontHaveAnAcountLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._dontHaveAnAcountLabel.Location = new System.Drawing.Point(312, 17);
            this._dontHaveAnAcountLabel.Name = "_dontHaveAnAcountLabel";
            this._dontHaveAnAcountLabel.Size = new System.Drawing.Size(240, 16);
            this._dontHaveAnAcountLabel.TabIndex = 6;
            this._dontHaveAnAcountLabel.Text = "Don\'t have a Flickr account?";
            // 
            // EnterFlickrSettingsPage
            // 
            this.Controls.Add(this._tags);
            this.Controls.Add(this._loginGroup);
            this.Controls.Add(this._descriptionLabel);
            this.Controls.Add(this._description);
            this.Controls.Add(this._titleLabel);
            this.Controls.Add(this._title);
            this.Controls.Add(this._tagsLabel);
            this.Controls.Add(this._visibleToFamily);
            this.Controls.Add(this._visibleToFriends);
            this.Controls.Add(this._visibleToPublic);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.Name = "EnterFlickrSettingsPage";
            this.Size = new System.Drawing.Size(576, 232);
            this._loginGroup.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Process.Start passes the address to the shell, which opens it in the user's default
        /// browser.
        /// </summary>
        private void _flickrWebsiteLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.flickr.com");
        }

        #endregion
    }
}
