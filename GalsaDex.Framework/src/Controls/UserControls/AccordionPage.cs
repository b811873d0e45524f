/*
 * A Windows Forms user control that forms one page of an accordion-style layout. A title strip
 * docked at the top holds a 24-pixel icon picture box and a bold title label, and the rest of the
 * control is left for page content. Clicking the title label raises TitleClicked so a container
 * can react. The icon is picked from an embedded image list by a PageIcon value. Both constructors
 * build the designer layout first and then show the Warning icon, because ChangeIcon needs the
 * image list that InitializeComponent creates. The next, back, help-point and folder-path events
 * are raised through protected On methods that this class never calls itself.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GalsaDex.Framework.Controls.Events;

namespace GalsaDex.Framework.Controls.UserControls
{
	/// <summary>
	/// Summary description for AccordionPage.
	/// </summary>
	public class AccordionPage : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label _title;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel _titlePanel;
		private System.Windows.Forms.PictureBox _icon;
        protected ImageList _icons;
		/// <summary>
		/// Only a stored flag: setting Selected changes neither the look of the page nor raises any
		/// event here.
		/// </summary>
		private bool _selected = false;
		/// <summary>
		/// Assigning LastFolderPath does not raise LastFolderPathChanged; OnLastFolderPathChanged
		/// has to be called on its own to notify listeners.
		/// </summary>
		private string _lastFolderPath;

		public event System.EventHandler TitleClicked;
		protected void OnTitleClicked()
		{
			// The null check skips raising when nobody has subscribed, which would otherwise
			// throw; every raise passes a new, empty EventArgs.
			if (TitleClicked != null) { TitleClicked(this, new EventArgs()); }
		}
		public event System.EventHandler NextPageClicked;
		protected void OnNextPageClicked()
		{
			if (NextPageClicked != null) { NextPageClicked(this, new EventArgs()); }
		}
		public event System.EventHandler BackPageClicked;
		protected void OnBackPageClicked()
		{
			if (BackPageClicked != null) { BackPageClicked(this, new EventArgs()); }
		}
		public event HelpPointClickedEventHandler HelpPointClicked;
		protected void OnHelpPointClicked(string helpPointId)
		{
			// The id given by the caller is wrapped unchanged in the event arguments, so handlers
			// receive exactly the string passed here.
			if (HelpPointClicked != null) { HelpPointClicked(this, new HelpPointClickedEventArgs(helpPointId)); }
		}
        public event System.EventHandler LastFolderPathChanged;
        protected void OnLastFolderPathChanged()
        {
            if (LastFolderPathChanged != null) { LastFolderPathChanged(this, new EventArgs()); }
        }
        #region "Public properties"
        public string Title
        {
            get { return _title.Text; }
            set { _title.Text = value; }
        }
        /// <summary>
        /// Resizes only the docked title panel. The label and icon keep their designer height of 24
        /// pixels, so a taller panel leaves empty strip below them.
        /// </summary>
        public int TitleHeight
        {
            get { return _titlePanel.Height; }
            set { _titlePanel.Height = value; }
        }
        public bool Selected
        {
            get { return _selected; }
            set { _selected = value; }
        }
        /// <summary>
        /// Hands out the PictureBox itself, so callers can set any image directly without going
        /// through ChangeIcon or the image list.
        /// </summary>
        public PictureBox Icon
        {
            get { return _icon; }
        }
        public string LastFolderPath
        {
            get { return _lastFolderPath; }
            set { _lastFolderPath = value; }
        }
        #endregion
        #region "Public methods"
        /// <summary>
        /// The enum value is cast straight to an index into _icons; for example, a member whose
        /// value is 5 shows the image keyed "arrow.gif". An index with no image behind it makes the
        /// image collection throw.
        /// </summary>
        public void ChangeIcon(PageIcon iconIndex)
        {
            _icon.Image = _icons.Images[(int)iconIndex];
        }
        #endregion
        #region "Constructors"
        public AccordionPage()
		{
			InitializeComponent();
			// Must follow InitializeComponent, because _icons is null until that call creates and
			// fills it.
			ChangeIcon(PageIcon.Warning);
		}
		public AccordionPage(string title)
		{
			InitializeComponent();
			// Set after InitializeComponent so the caller's title replaces the designer's "Title"
			// placeholder text.
			Title = title;
			ChangeIcon(PageIcon.Warning);
		}
        #endregion
        #region "Disposal"
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Managed components, including the image list registered with the container, are
            // released only on an explicit dispose, not during finalisation.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion
        #region "Overrides"
        #endregion
        #region Windows Forms Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccordionPage));
            this._title = new System.Windows.Forms.Label();
            this._titlePanel = new System.Windows.Forms.Panel();
            this._icon = new System.Windows.Forms.PictureBox();
            this._icons = new System.Windows.Forms.ImageList(this.components);
            this._titlePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._icon)).BeginInit();
            this.SuspendLayout();
            // 
            // _title
            // 
            this._title.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._title.BackColor = System.Drawing.Color.Silver;
            this._title.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._title.ForeColor = System.Drawing.Color.White;
            this._title.Location = new System.Drawing.Point(24, 0);
            this._title.Name = "_title";
            this._title.Size = new System.Drawing.Size(656, 24);
            this._title.TabIndex = 0;
            this._title.Text = "Title";
            this._title.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._title.Click += new System.EventHandler(this._title_Click);
            // 
            // _titlePanel
            // 
            this._titlePanel.BackColor = System.Drawing.Color.Silver;
            this._titlePanel.Controls.Add(this._icon);
            this._titlePanel.Controls.Add(this._title);
            this._titlePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._titlePanel.Location = new System.Drawing.Point(0, 0);
            this._titlePanel.Name = "_titlePanel";
            this._titlePanel.Size = new System.Drawing.Size(680, 24);
            this._titlePanel.TabIndex = 1;
            // 
            // _icon
            // 
            this._icon.BackColor = System.Drawing.Color.Transparent;
            this._icon.Location = new System.Drawing.Point(0, 0);
            this._icon.Name = "_icon";
            this._icon.Size = new System.Drawing.Size(24, 24);
            this._icon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this._icon.TabIndex = 1;
            this._icon.TabStop = false;
            // 
            // _icons
            // 
            this._icons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_icons.ImageStream")));
            this._icons.TransparentColor = System.Drawing.Color.Transparent;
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
            this._icons.Images.SetKeyName(16, "StopIcon16x16.gif");
            // 
            // AccordionPage
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this._titlePanel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "AccordionPage";
            this.Size = new System.Drawing.Size(680, 280);
            this._titlePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._icon)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
		#region "Event handlers"
		/// <summary>
		/// Wired only to the label's Click, so clicks on the icon or on the panel beside the label
		/// do not raise TitleClicked.
		/// </summary>
		private void _title_Click(object sender, System.EventArgs e)
		{
			OnTitleClicked();
		}
		private void _number_Click(object sender, System.EventArgs e)
		{
			OnTitleClicked();
		}
		#endregion
		#region "Private implementation (overrides)"
		#endregion
    }
}
