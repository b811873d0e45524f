/*
 * A bordered group with a clickable header that shows or hides its content area by resizing the
 * whole control. Callers add child controls to ControlsPanel, then call InitLayout, which measures
 * the lowest child bottom into _controlsSize and expands or collapses. Clicking the header icon or
 * title toggles the state. Each change swaps the header image, sets the height and raises Expanded
 * or Collapsed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GalsaDex.Framework.Controls.UserControls
{
    public class CollapsibleGroup : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.Panel _masterPanel;
        private System.Windows.Forms.Panel _titlePanel;
        private System.Windows.Forms.Panel _controlsPanel;
        private System.Windows.Forms.PictureBox _icon;
        private System.Windows.Forms.Label _title;
        private System.Windows.Forms.ImageList _icons;
        private System.Windows.Forms.Panel _controlsPanelPanel;
        private System.Windows.Forms.Panel _inputsPanel;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Height the content area needs when expanded; starts at the control's own size and is
        /// replaced by CalculateControlSize only when it finds children.
        /// </summary>
        private Size _controlsSize = new Size(0, 0);
        private CollapsibleGroupState _state = CollapsibleGroupState.Expanded;

        // Constructor

        public CollapsibleGroup()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
            // Captures the designer size (240 by 27) so Expand has a height before any
            // measurement.
            _controlsSize = new Size(this.Width, this.Height);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
        }

        // Destructor

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // Custom properties

        public bool CanFocus 
        { 
            get
            {
                return true;
            }
        }

        public Panel ControlsPanel
        {
            get
            {
                // Callers add content here; it is docked inside _controlsPanel, below the title
                // bar.
                return _inputsPanel;
            }
        }

        public string Title
        {
            get
            {
                return _title.Text;
            }
            set
            {
                _title.Text = value;
            }
        }


        // Custom events

        public event EventHandler Expanded;

        protected void OnExpanded()
        {
            if (Expanded != null)
                Expanded(this, new EventArgs());
        }

        public event EventHandler Collapsed;

        protected void OnCollapsed()
        {
            if (Collapsed != null)
                Collapsed(this, new EventArgs());
        }

        // WinForms

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CollapsibleGroup));
            this._masterPanel = new System.Windows.Forms.Panel();
            this._controlsPanelPanel = new System.Windows.Forms.Panel();
            this._controlsPanel = new System.Windows.Forms.Panel();
            this._inputsPanel = new System.Windows.Forms.Panel();
            this._titlePanel = new System.Windows.Forms.Panel();
            this._title = new System.Windows.Forms.Label();
            this._icon = new System.Windows.Forms.PictureBox();
            this._icons = new System.Windows.Forms.ImageList(this.components);
            this._masterPanel.SuspendLayout();
            this._controlsPanelPanel.SuspendLayout();
            this._controlsPanel.SuspendLayout();
            this._titlePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._icon)).BeginInit();
            this.SuspendLayout();
            // 
            // _masterPanel
            // 
            this._masterPanel.Controls.Add(this._controlsPanelPanel);
            this._masterPanel.Controls.Add(this._titlePanel);
            this._masterPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._masterPanel.Location = new System.Drawing.Point(1, 1);
            this._masterPanel.Name = "_masterPanel";
            this._masterPanel.Size = new System.Drawing.Size(238, 25);
            this._masterPanel.TabIndex = 0;
            // 
            // _controlsPanelPanel
            // 
            this._controlsPanelPanel.BackColor = System.Drawing.Color.Lavender;
            this._controlsPanelPanel.Controls.Add(this._controlsPanel);
            this._controlsPanelPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._controlsPanelPanel.Location = new System.Drawing.Point(0, 24);
            this._controlsPanelPanel.Name = "_controlsPanelPanel";
            this._controlsPanelPanel.Padding = new Padding(0, 2, 0, 0);
            
            this._controlsPanelPanel.Size = new System.Drawing.Size(238, 1);
            this._controlsPanelPanel.TabIndex = 2;
            this._controlsPanelPanel.Paint += new PaintEventHandler(_controlsPanelPanel_Paint);

            // 
            // _controlsPanel
            // 
            this._controlsPanel.BackColor = System.Drawing.Color.Transparent;
            this._controlsPanel.Controls.Add(this._inputsPanel);
            this._controlsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._controlsPanel.Location = new System.Drawing.Point(0, 2);
            this._controlsPanel.Name = "_controlsPanel";
            this._controlsPanel.Size = new System.Drawing.Size(238, 0);
            this._controlsPanel.TabIndex = 1;
            this._controlsPanel.ControlRemoved += new ControlEventHandler(_controlsPanel_ControlRemoved);
            this._controlsPanel.ControlAdded += new ControlEventHandler(_controlsPanel_ControlAdded);
            // 
            // _inputsPanel
            // 
            this._inputsPanel.BackColor = System.Drawing.Color.Transparent;
            this._inputsPanel.Dock = DockStyle.Fill;
            this._inputsPanel.Location = new System.Drawing.Point(0, 0);
            this._inputsPanel.Name = "_inputsPanel";
            this._inputsPanel.Size = new System.Drawing.Size(238, 0);
            this._inputsPanel.TabIndex = 2;
            
            // 
            // _titlePanel
            // 
            this._titlePanel.BackColor = System.Drawing.Color.White;
            this._titlePanel.Controls.Add(this._title);
            this._titlePanel.Controls.Add(this._icon);
            this._titlePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._titlePanel.Location = new System.Drawing.Point(0, 0);
            this._titlePanel.Name = "_titlePanel";
            this._titlePanel.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this._titlePanel.Size = new System.Drawing.Size(238, 24);
            this._titlePanel.TabIndex = 0;
            this._titlePanel.Paint += new PaintEventHandler(_titlePanel_Paint);

            // 
            // _title
            // 
            this._title.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._title.BackColor = System.Drawing.Color.Transparent;
            this._title.Cursor = System.Windows.Forms.Cursors.Hand;
            this._title.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._title.ForeColor = System.Drawing.Color.White;
            this._title.Location = new System.Drawing.Point(24, 3);
            this._title.Name = "_title";
            this._title.Size = new System.Drawing.Size(214, 17);
            this._title.TabIndex = 1;
            this._title.Text = "Advanced Settings";
            this._title.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._title.Click += new System.EventHandler(this._title_Click);
            this._title.FontChanged += new EventHandler(_title_FontChanged);
            // 
            // _icon
            // 
            this._icon.Cursor = System.Windows.Forms.Cursors.Hand;
            this._icon.Image = ((System.Drawing.Image)(resources.GetObject("_icon.Image")));
            this._icon.Location = new System.Drawing.Point(5, 4);
            this._icon.Name = "_icon";
            this._icon.Size = new System.Drawing.Size(14, 14);
            this._icon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this._icon.TabIndex = 0;
            this._icon.TabStop = false;
            this._icon.Click += new System.EventHandler(this._icon_Click);

            this._icons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_icons.ImageStream")));
            this._icons.TransparentColor = System.Drawing.Color.Transparent;
            this._icons.Images.SetKeyName(0, "");
            this._icons.Images.SetKeyName(1, "");

            // 
            // CollapsibleGroup
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this._masterPanel);
            this.Name = "CollapsibleGroup";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Size = new System.Drawing.Size(240, 27);
            this.Load += new System.EventHandler(this.CollapsibleGroup_Load);
            this._masterPanel.ResumeLayout(false);
            this._controlsPanelPanel.ResumeLayout(false);
            this._controlsPanel.ResumeLayout(false);
            this._titlePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._icon)).EndInit();
            this.ResumeLayout(false);

        }

        private void CollapsibleGroup_Load(object sender, EventArgs e)
        {
        }

        private void _controlsPanel_ControlAdded(object sender, ControlEventArgs e)
        {
            CalculateControlSize();
        }

        private void _controlsPanel_ControlRemoved(object sender, ControlEventArgs e)
        {
            CalculateControlSize();
        }

        private void _icon_Click(object sender, EventArgs e)
        {
            ToggleState();
        }

        private void _title_Click(object sender, EventArgs e)
        {
            ToggleState();
        }

        private void _titlePanel_Paint(object sender, PaintEventArgs e)
        {
            // Fills the whole header, behind the transparent title label, with a vertical gradient
            // from the inactive caption colour at the top to the active caption colour at the
            // bottom.
            Rectangle gradient_rectangle = new Rectangle(0, 0, _titlePanel.Width, _titlePanel.Height);

            Color startColor = SystemColors.GradientActiveCaption;
            Color endColor = SystemColors.GradientInactiveCaption;
            System.Drawing.Drawing2D.LinearGradientBrush b = new System.Drawing.Drawing2D.LinearGradientBrush(
                gradient_rectangle, endColor, startColor, System.Drawing.Drawing2D.LinearGradientMode.Vertical);

            e.Graphics.FillRectangle(b, gradient_rectangle);

        }

        private void _controlsPanelPanel_Paint(object sender, PaintEventArgs e)
        {

        }

        private void _title_FontChanged(object sender, EventArgs e)
        {
            // Assigning a new Font raises FontChanged again, but the replacement is bold, so the
            // second call stops here; any font given to the title, including through UpdateFont,
            // ends up bold at the same size.
            if (!_title.Font.Bold)
            {
                _title.Font = new Font(_title.Font.FontFamily, _title.Font.SizeInPoints, FontStyle.Bold);
            }
        }

        public void UpdateFont(Font font)
        {
            RefreshControlsFonts(this, font);
        }


        /// <summary>
        /// Walks the whole child tree depth-first, giving every nested control the same font.
        /// </summary>
        private void RefreshControlsFonts(Control control, Font font)
        {
            control.Font = font;
            foreach (Control c in control.Controls)
                RefreshControlsFonts(c, font);
        }

        // Custom functions (API)

        public void InitLayout(bool expand)
        {
            // Measures first so Expand uses the children's current layout; either branch raises
            // its state event.
            CalculateControlSize();
            if (expand)
                Expand();
            else
                Collapse();
        }

        /// <summary>
        /// Extra pixels added below the lowest child; a change takes effect at the next
        /// CalculateControlSize.
        /// </summary>
        private int _padding = 7;

        public int InnerPadding
        {
            set
            {
                _padding = value;
            }
            get
            {
                return _padding;
            }
        }


        /// <summary>
        /// Finds the lowest child bottom in ControlsPanel and adds _padding: children at Y=10
        /// height 20 and Y=40 height 25 give 65 + 7 = 72.
        /// </summary>
        private void CalculateControlSize()
        {
            int controlsBottomMostPosition = 0;
            int tempControlPosition;
            foreach (Control c in ControlsPanel.Controls)
            {
                tempControlPosition = c.Location.Y + c.Size.Height;
                if (tempControlPosition > controlsBottomMostPosition)
                    controlsBottomMostPosition = tempControlPosition;
            }

            // With no children in _controlsPanel the previous size is kept.
            if (_controlsPanel.Controls.Count > 0)
                _controlsSize = new Size(this.Width, controlsBottomMostPosition + _padding);
        }


        public void Expand()
        {
            _icon.Image = _icons.Images[1];
            // Title bar plus the 2-pixel top padding of _controlsPanelPanel plus measured content:
            // 24 + 2 + 72 = 98 for the example above.
            this.Size = new Size(this.Size.Width, _titlePanel.Height + _controlsPanelPanel.DockPadding.Top + _controlsSize.Height);
            _state = CollapsibleGroupState.Expanded;
            OnExpanded();
        }

        public void Collapse()
        {
            // Image 0 marks collapsed, image 1 expanded.
            _icon.Image = _icons.Images[0];
            this.Size = new Size(this.Size.Width, _titlePanel.Height + 5);
            _state = CollapsibleGroupState.Collapsed;
            OnCollapsed();
        }

        /// <summary>
        /// Driven by clicks on the header icon or title; reads _state, which only Expand and
        /// Collapse change.
        /// </summary>
        public void ToggleState()
        {
            if (_state == CollapsibleGroupState.Expanded)
                Collapse();
            else
                Expand();
        }

       
    }


}
