/*
 * A WinForms user control that shows a bitmap in an inner PictureBox with its own scroll bars,
 * zoom, optional centering and auto-scroll during drag. Setting Picture or Zoom computes
 * ImageBounds, whose setter calls RecalculateScrollBars. The scroll bars' ValueChanged handlers
 * store negated offsets and invalidate, and the Paint handler translates the Graphics by those
 * offsets before drawing. Mouse and drag events from the inner PictureBox are raised again with
 * coordinates from ClientPointToScrolledPoint, which removes the scroll offset and, for mouse
 * events, the zoom. During DragOver, when the data matches one of AutoScrollTypes and the cursor
 * is near an edge, the matching scroll bar steps by SmallChange.
 */
namespace GalsaDex.Framework.Controls.UserControls {
    using System;
    using System.ComponentModel;
	using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using GalsaDex.Framework.Controls.Events;

    public class ScrollablePictureBox : UserControl {

        // Variables
        protected float _verticalOffset = 0;
		/// <summary>
		/// Together with _verticalOffset, holds the negated scroll bar value set in the
		/// ValueChanged handlers, so it is zero or negative; Paint translates by it, and the point
		/// conversions add or subtract it.
		/// </summary>
		protected float _horizontalOffset = 0;
        /// <summary>
        /// Zoomed size of the picture in pixels, compared against the picture box client size to
        /// size the scroll bar ranges.
        /// </summary>
        protected Size _imageBounds = Size.Empty;
        protected Bitmap _picture = null;
        /// <summary>
        /// Distance in pixels from each edge of the picture box client area inside which DragOver
        /// scrolls.
        /// </summary>
        protected int _autoScrollThreshold   = 15;
        protected bool _autoScrollDuringDrag = true;
        /// <summary>
        /// Percent of actual size; 100 draws one image pixel per screen pixel, and Scale and
        /// Unscale divide by it.
        /// </summary>
        protected int _zoomPercent = 100;
        protected bool _centerPicture = false;
        /// <summary>
        /// Data types tested with GetDataPresent during DragOver; while the list is empty, drag
        /// auto-scroll never starts.
        /// </summary>
        protected List<Type> _autoScrollTypes = new List<Type>();

		// Events
        public event PaintEventHandler           Paint;
        /// <summary>
        /// These mouse events are raised with coordinates converted to image space, not the inner
        /// PictureBox's client coordinates.
        /// </summary>
        public event MouseEventHandler           MouseDown;
        public event MouseEventHandler           MouseUp;
        public event MouseEventHandler           MouseMove;
        /// <summary>
        /// The drag events carry a scroll-corrected but unzoomed point together with the original
        /// DragEventArgs.
        /// </summary>
        public event ScrollingDragEventHandler   ScrollingDragDrop;
        public event ScrollingDragEventHandler   ScrollingDragEnter;
        public event ScrollingDragEventHandler   ScrollingDragOver;
        public event EventHandler                DragLeave;
        public event EventHandler                Click;

        // Controls
        protected PictureBox    _pictureBox;
        protected VScrollBar    _verticalScrollBar;
        protected HScrollBar    _horizontalScrollBar;
        private Panel           _panel2;
        private Panel           _panel3;
        private Panel           _panel5;
        private Panel           _panel6;
        private ToolTip         toolTip;
        private System.ComponentModel.IContainer components;
        private Panel _verticalPanel;
        private Panel _horizontalPanel;
        private Panel panel1;
        
        public ScrollablePictureBox() {
			InitializeComponent();

            // Set ScrollablePictureBox style 
            // DoubleBuffer             : improve graphic improve graphics rendering
            // AllPaintingInWmPaint     : same;
            // UserPaint                : Custom paint behaviour
            SetStyle(ControlStyles.DoubleBuffer,            true);
            SetStyle(ControlStyles.AllPaintingInWmPaint,    true);
            SetStyle(ControlStyles.UserPaint,               true);

            // Update Styles
            UpdateStyles();
        }

        protected override void Dispose(bool disposing) {
            if(disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        // Refreshing
        public override void Refresh() {
            // Repaints the inner picture box, which does the actual image drawing, before the
            // control itself.
            _pictureBox.Refresh();
            base.Refresh();
        }

		#region Windows Form Designer generated code
        /// <summary>
        /// Layout: _panel5 fills the control and holds _horizontalPanel docked at the bottom plus
        /// _panel6, then panel1, then _pictureBox; _verticalPanel docked right holds the vertical
        /// bar above _panel2, a bottom corner filler matching the horizontal bar's height.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this._pictureBox = new System.Windows.Forms.PictureBox();
            this._verticalScrollBar = new System.Windows.Forms.VScrollBar();
            this._horizontalScrollBar = new System.Windows.Forms.HScrollBar();
            this._verticalPanel = new System.Windows.Forms.Panel();
            this._panel3 = new System.Windows.Forms.Panel();
            this._panel2 = new System.Windows.Forms.Panel();
            this._horizontalPanel = new System.Windows.Forms.Panel();
            this._panel5 = new System.Windows.Forms.Panel();
            this._panel6 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this._verticalPanel.SuspendLayout();
            this._panel3.SuspendLayout();
            this._horizontalPanel.SuspendLayout();
            this._panel5.SuspendLayout();
            this._panel6.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _pictureBox
            // 
            this._pictureBox.BackColor = System.Drawing.Color.White;
            this._pictureBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._pictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._pictureBox.Location = new System.Drawing.Point(0, 0);
            this._pictureBox.Name = "_pictureBox";
            this._pictureBox.Size = new System.Drawing.Size(320, 286);
            this._pictureBox.TabIndex = 0;
            this._pictureBox.TabStop = false;
            this._pictureBox.Click += new System.EventHandler(this._pictureBox_Click);
            this._pictureBox.DragEnter += new System.Windows.Forms.DragEventHandler(this._pictureBox_DragEnter);
            this._pictureBox.DragLeave += new System.EventHandler(this._pictureBox_DragLeave);
            this._pictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this._pictureBox_Paint);
            this._pictureBox.DragDrop += new System.Windows.Forms.DragEventHandler(this._pictureBox_DragDrop);
            this._pictureBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this._pictureBox_MouseUp);
            this._pictureBox.DragOver += new System.Windows.Forms.DragEventHandler(this._pictureBox_DragOver);
            this._pictureBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this._pictureBox_MouseMove);
            this._pictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this._pictureBox_MouseDown);
            // 
            // _verticalScrollBar
            // 
            this._verticalScrollBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this._verticalScrollBar.LargeChange = 100;
            this._verticalScrollBar.Location = new System.Drawing.Point(0, 0);
            this._verticalScrollBar.Name = "_verticalScrollBar";
            this._verticalScrollBar.Size = new System.Drawing.Size(16, 286);
            this._verticalScrollBar.SmallChange = 10;
            this._verticalScrollBar.TabIndex = 1;
            this._verticalScrollBar.ValueChanged += new System.EventHandler(this._verticalScrollBar_ValueChanged);
            this._verticalScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this._verticalScrollBar_Scroll);
            // 
            // _horizontalScrollBar
            // 
            this._horizontalScrollBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this._horizontalScrollBar.LargeChange = 100;
            this._horizontalScrollBar.Location = new System.Drawing.Point(0, 0);
            this._horizontalScrollBar.Name = "_horizontalScrollBar";
            this._horizontalScrollBar.Size = new System.Drawing.Size(320, 18);
            this._horizontalScrollBar.SmallChange = 10;
            this._horizontalScrollBar.TabIndex = 2;
            this._horizontalScrollBar.ValueChanged += new System.EventHandler(this._horizontalScrollBar_ValueChanged);
            this._horizontalScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this._horizontalScrollBar_Scroll);
            // 
            // _verticalPanel
            // 
            this._verticalPanel.Controls.Add(this._panel3);
            this._verticalPanel.Controls.Add(this._panel2);
            this._verticalPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this._verticalPanel.Location = new System.Drawing.Point(320, 0);
            this._verticalPanel.Name = "_verticalPanel";
            this._verticalPanel.Size = new System.Drawing.Size(16, 304);
            this._verticalPanel.TabIndex = 3;
            // 
            // _panel3
            // 
            this._panel3.Controls.Add(this._verticalScrollBar);
            this._panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this._panel3.Location = new System.Drawing.Point(0, 0);
            this._panel3.Name = "_panel3";
            this._panel3.Size = new System.Drawing.Size(16, 286);
            this._panel3.TabIndex = 3;
            // 
            // _panel2
            // 
            this._panel2.BackColor = System.Drawing.SystemColors.Control;
            this._panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._panel2.Location = new System.Drawing.Point(0, 286);
            this._panel2.Name = "_panel2";
            this._panel2.Size = new System.Drawing.Size(16, 18);
            this._panel2.TabIndex = 2;
            // 
            // _horizontalPanel
            // 
            this._horizontalPanel.BackColor = System.Drawing.SystemColors.Control;
            this._horizontalPanel.Controls.Add(this._horizontalScrollBar);
            this._horizontalPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._horizontalPanel.Location = new System.Drawing.Point(0, 286);
            this._horizontalPanel.Name = "_horizontalPanel";
            this._horizontalPanel.Size = new System.Drawing.Size(320, 18);
            this._horizontalPanel.TabIndex = 4;
            // 
            // _panel5
            // 
            this._panel5.Controls.Add(this._panel6);
            this._panel5.Controls.Add(this._horizontalPanel);
            this._panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this._panel5.Location = new System.Drawing.Point(0, 0);
            this._panel5.Name = "_panel5";
            this._panel5.Size = new System.Drawing.Size(320, 304);
            this._panel5.TabIndex = 5;
            // 
            // _panel6
            // 
            this._panel6.Controls.Add(this.panel1);
            this._panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this._panel6.Location = new System.Drawing.Point(0, 0);
            this._panel6.Name = "_panel6";
            this._panel6.Size = new System.Drawing.Size(320, 286);
            this._panel6.TabIndex = 5;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this._pictureBox);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(320, 286);
            this.panel1.TabIndex = 1;
            // 
            // ScrollablePictureBox
            // 
            this.Controls.Add(this._panel5);
            this.Controls.Add(this._verticalPanel);
            this.Name = "ScrollablePictureBox";
            this.Size = new System.Drawing.Size(336, 304);
            this.Resize += new System.EventHandler(this.ScrollablePictureBox_Resize);
            this._verticalPanel.ResumeLayout(false);
            this._panel3.ResumeLayout(false);
            this._horizontalPanel.ResumeLayout(false);
            this._panel5.ResumeLayout(false);
            this._panel6.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// Returns the live list, so callers add types to it directly to enable drag auto-scroll
        /// for that data.
        /// </summary>
        public List<Type> AutoScrollTypes {
            get {
                return _autoScrollTypes;
            }
        }

        public BorderStyle CanvasBorderStyle {
            get {
                return _pictureBox.BorderStyle;
            }
            set {
                _pictureBox.BorderStyle = value;
            }
        }

        public bool CenterPicture {
            get {
                return _centerPicture;
            }
            set {
                _centerPicture = value;
            }
        }

        public bool CanFocus {
            get {
                return true;
            }
        }

        /// <summary>
        /// Ignored while no picture is set. Otherwise it recomputes ImageBounds, e.g. a 640x480
        /// bitmap at 150 gives 960x720, which also resets the scroll ranges.
        /// </summary>
        public new int Zoom {
            get {
                return _zoomPercent;
            }
            set {
                if(_picture != null) {
                    _zoomPercent = value;
                    ImageBounds = new Size(
                        (int)Math.Round(_picture.Width / 100f * _zoomPercent), 
                        (int)Math.Round(_picture.Height / 100f * _zoomPercent)
                        );
                    _pictureBox.Invalidate();
                }
            }
        }

        public bool AutoScrollDuringDrag {
            get {
                return _autoScrollDuringDrag;
            }
            set {
                _autoScrollDuringDrag = value;
            }
        }

        public int AutoScrollThreshold {
            get {
                return _autoScrollThreshold;
            }
            set {
                _autoScrollThreshold = value;
            }
        }

        public override Color BackColor {
            get {
                return _pictureBox.BackColor;
            }
            set {
                _pictureBox.BackColor = value;
            }
        }


        /// <summary>
        /// Hides or shows both scroll bar panels; Paint centers only while _horizontalPanel is
        /// hidden.
        /// </summary>
        public bool ShowScrollbars {
            set {
                _verticalPanel.Visible = value;
                _horizontalPanel.Visible = value;
            }
        }

        /// <summary>
        /// The control takes ownership: the previous bitmap is disposed before the new one is
        /// stored. Setting null clears the picture but leaves ImageBounds and the scroll bars
        /// unchanged.
        /// </summary>
        public Bitmap Picture {
            get {
                return _picture;
            }
            set {
                if(_picture != null) {
                    _picture.Dispose();
                }
                _picture = value;
                if(_picture != null) {
                    ImageBounds = new Size(
                        (int)Math.Round(_picture.Width / 100f * _zoomPercent),
                        (int)Math.Round(_picture.Height / 100f * _zoomPercent)
                        );
				}
                _pictureBox.Invalidate();
            }
        }

        public string ToolTipText {
            get {
                return toolTip.GetToolTip(_pictureBox);
            }
            set {
                toolTip.SetToolTip(_pictureBox, value);
            }
        }

        public override Image BackgroundImage {
            get {
                return _pictureBox.BackgroundImage;
            }
            set {
                _pictureBox.BackgroundImage = value;
                _pictureBox.Invalidate();
            }
        }

        /// <summary>
        /// Every set runs RecalculateScrollBars, so assigning a size directly also resizes the
        /// scroll ranges.
        /// </summary>
        public Size ImageBounds {
            get {
                return _imageBounds;
            }
            set {
                _imageBounds.Width  = value.Width;
                _imageBounds.Height = value.Height;
                this.RecalculateScrollBars();
            }
        }

        public override bool AllowDrop {
            get {
                return _pictureBox.AllowDrop;
            }
            set {
                _pictureBox.AllowDrop = value;
            }
        }


        #region Events
        /// <summary>
        /// The transform is reset and translated by the negative offsets, so drawing at 0,0 puts
        /// the image's scrolled origin at the view's top left.
        /// </summary>
        private void _pictureBox_Paint(object sender, PaintEventArgs e) {
            // Reset Transform to origin
            e.Graphics.ResetTransform();
			e.Graphics.TranslateTransform(_horizontalOffset, _verticalOffset);
            

            if(_picture != null) {
                try {
					// Draw the picture with the proper offsets
                    
                    if(_centerPicture && !_horizontalPanel.Visible) {
                        // Centering branch: used only while the horizontal bar panel is hidden,
                        // and it draws at unzoomed size; a 200 px wide picture in a 320 px view
                        // gives x = 60.
                        int viewWidth  = _pictureBox.ClientSize.Width;
                        int viewHeight = _pictureBox.ClientSize.Height;
                        int pictureWidth  = _picture.Width;
                        int pictureHeight = _picture.Height;
						int x = (int) Math.Round(((viewWidth  - pictureWidth) / 2f));
						int y = (int) Math.Round(((viewHeight - pictureHeight)/ 2f));

						e.Graphics.DrawImage(_picture, x, y, pictureWidth, pictureHeight);
                    }
                    else {
                        // Set InterpolationMode to nearest neighbour when zooming.
                        e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
						// Draws at zoomed size, e.g. 200 px at 150 percent becomes 300 px; nearest
						// neighbour keeps enlarged pixels as sharp blocks.
						e.Graphics.DrawImage(_picture, 0, 0, 
                            (int)Math.Round(_picture.Width / 100f * _zoomPercent),
                            (int)Math.Round(_picture.Height / 100f * _zoomPercent)
                            );
					}

                }
                catch(Exception ){}
			}
            // Subscribers paint after the image with the Graphics still translated, so they draw
            // in scrolled coordinates.
            if(Paint != null) Paint(sender, e);
        }
        
        /// <summary>
        /// The scroll handlers are empty; offsets are updated in ValueChanged instead, which also
        /// fires for changes made in code, such as auto-scroll and RecalculateScrollBars.
        /// </summary>
        private void _verticalScrollBar_Scroll(object sender, ScrollEventArgs e) {}
        private void _horizontalScrollBar_Scroll(object sender, ScrollEventArgs e) {}

        private void _horizontalScrollBar_ValueChanged(object sender, EventArgs e) {
            // A bar value of 30 gives an offset of -30, shifting the image 30 px left.
            _horizontalOffset = 0 - this._horizontalScrollBar.Value;
            _pictureBox.Invalidate();
        }

        private void _verticalScrollBar_ValueChanged(object sender, EventArgs e) {
            _verticalOffset = 0 - this._verticalScrollBar.Value;
            _pictureBox.Invalidate();
        }

        private void _pictureBox_MouseDown(object sender, MouseEventArgs e) {
            
            // Takes focus on any press so the control receives keyboard input afterwards.
            this.Focus();
            if(MouseDown != null) {
                // Example at 200 percent with offset -30: a click at client x 20 is reported as
                // image x 25.
                Point p = ClientPointToScrolledPoint(e.X, e.Y);
                MouseDown(sender, new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta));
            }
		}

        private void _pictureBox_MouseUp(object sender, MouseEventArgs e) {
            if(MouseUp != null) {
				Point p = ClientPointToScrolledPoint(e.X, e.Y);
                MouseUp(sender, new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta));
            }
        }

        private void _pictureBox_MouseMove(object sender, MouseEventArgs e) {
            if(MouseMove != null) {
				Point p = ClientPointToScrolledPoint(e.X, e.Y);
                MouseMove(sender, new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta));
            }
        }

        
        private void _pictureBox_Click(object sender, System.EventArgs e) {
            if(Click != null) {
                Click(sender, e);
            }
        }

        #endregion

        /// <summary>
        /// A new size changes the client area, so the scroll ranges are recomputed and the picture
        /// repainted at once.
        /// </summary>
        private void ScrollablePictureBox_Resize(object sender, System.EventArgs e) {
            this.RecalculateScrollBars();
            _pictureBox.Refresh();
        }

        #region Drag & Drop

        private void _pictureBox_DragDrop(object sender, System.Windows.Forms.DragEventArgs e) {
            if(ScrollingDragDrop != null) {
                // DragEventArgs X and Y are screen coordinates, so they are first mapped to the
                // picture box client area; passing false skips zoom scaling.
                Point client = _pictureBox.PointToClient(new Point(e.X, e.Y));
                ScrollingDragDrop(sender, new ScrollingDragEventArgs(this.ClientPointToScrolledPoint(client.X, client.Y, false), e));
            }
        }

        private void _pictureBox_DragEnter(object sender, System.Windows.Forms.DragEventArgs e) {
            if(ScrollingDragEnter != null) {
                Point client = _pictureBox.PointToClient(new Point(e.X, e.Y));
                ScrollingDragEnter(sender, new ScrollingDragEventArgs(this.ClientPointToScrolledPoint(client.X, client.Y, false), e));
            }
        }

        private void _pictureBox_DragLeave(object sender, System.EventArgs e) {
            if(DragLeave != null) {
                DragLeave(sender, e);
            }
        }

        private void _pictureBox_DragOver(object sender, System.Windows.Forms.DragEventArgs e) {

            // Auto-scroll needs both the setting and a dragged data type found in
            // _autoScrollTypes.
            if(_autoScrollDuringDrag) {
                bool enableAutoScroll = false;
                foreach(Type data in _autoScrollTypes) {
                    if(e.Data.GetDataPresent(data)) {
                        enableAutoScroll = true;
                        break;
                    }
                }                

				Point p;

                if(enableAutoScroll) {
                    // The horizontal and vertical tests are independent, so in a corner both bars
                    // step. With threshold 15 and a 320 px view, x above 305 scrolls right and x
                    // below 15 scrolls left.
                    p = _pictureBox.PointToClient(new Point(e.X, e.Y));
                    // Right
                    if(p.X > _pictureBox.ClientSize.Width - _autoScrollThreshold) {
                        AutoScrollRight();
                    }
                    // Left
                    else if(p.X < _autoScrollThreshold) {
                        AutoScrollLeft();
                    }

                    // Down
                    if(p.Y > _pictureBox.ClientSize.Height - _autoScrollThreshold) {
                        AutoScrollDown();
                    }
                    // Up
                    else if(p.Y < _autoScrollThreshold) {
                        AutoScrollUp();
                    }
                }
            }

            // Subscribers are notified after any auto-scroll step, so the reported point already
            // uses the new offset.
            if(ScrollingDragOver != null) {
                Point client = _pictureBox.PointToClient(new Point(e.X, e.Y));
                ScrollingDragOver(sender, new ScrollingDragEventArgs(this.ClientPointToScrolledPoint(client.X, client.Y, false), e));
            }
        }
        #endregion

        #region Utility Methods
        /// <summary>
        /// Client pixels to image pixels: at 200 percent, 100/200 * 50 = 25.
        /// </summary>
        protected int Scale(int n) {
             return (int)Math.Round(100f/_zoomPercent * (float)n);
        }

		/// <summary>
		/// Inverse of Scale: at 200 percent, 25 / 0.5 = 50.
		/// </summary>
		protected int Unscale(int n) {
			 return (int)Math.Round((float)n / (100f/_zoomPercent));
		}

        /// <summary>
        /// Converts image-relative points with current scroll offset to client-relative points
        /// </summary>
        /// <param name="x">X value of image-relative point</param>
        /// <param name="y">Y value of image-relative point</param>
        /// <returns>Returns a new Point corresponding to the scrolled image point relative to the client window</returns>
        public Point ScrolledPointToClientPoint(int x, int y) {
            return ScrolledPointToClientPoint(x,y,true);
        }

        /// <summary>
        /// Converts image-relative points with current scroll offset to client-relative points
        /// </summary>
        /// <param name="x">X value of image-relative point</param>
        /// <param name="y">Y value of image-relative point</param>
        /// <param name="unscale">Should the point be unscaled? If overridden, the point is not automatically unscaled</param>
        /// <returns>Returns a new Point corresponding to the scrolled image point relative to the client window</returns>
		public Point ScrolledPointToClientPoint(int x, int y, bool unscale) {
                // The offsets are added in client pixels after the optional unscale: image x 25 at
                // 200 percent with offset -30 gives 50 - 30 = 20.
                int x2 = (int)Math.Round(_horizontalOffset);
                int y2 = (int)Math.Round(_verticalOffset);
                
                if(unscale) {
                    x = this.Unscale(x);
                    y = this.Unscale(y);
                }

				return new Point(x + x2, y + y2);
        }

        /// <summary>
        /// Converts client-relative points to scrolled (Scale and scroll corrected) points for use with layers and canvas
        /// </summary>
        /// <param name="x">X value of the canvas-relative point</param>
        /// <param name="y">Y value of the canvas-relative point</param>
        /// <returns>Returns a new Point corresponding to the canvas-relative image point</returns>
		public Point ClientPointToScrolledPoint(int x, int y) {
			return ClientPointToScrolledPoint(x,y,true);
        }

        /// <summary>
        /// Converts client-relative points to scrolled (Scale and scroll corrected) points for use with layers and canvas
        /// </summary>
        /// <param name="x">X value of the canvas-relative point</param>
        /// <param name="y">Y value of the canvas-relative point</param>
        /// <param name="scale">Scale the coordinates. If overridden, point is not automatically scaled</param>
        /// <returns>Returns a new Point corresponding to the canvas-relative image point</returns>
		public Point ClientPointToScrolledPoint(int x, int y, bool scale) {
                // With scaling, both the point and the offsets are scaled before subtracting:
                // client x 20, offset -30, 200 percent gives 10 - (-15) = 25.
                int x2 = (int)Math.Round(_horizontalOffset);
                int y2 = (int)Math.Round(_verticalOffset);
                if(scale) {
                    x = Scale(x);
                    y = Scale(y);
                    x2 = Scale(x2);
                    y2 = Scale(y2);
                }
				return new Point(x - x2,  y - y2);
		}
        #endregion

        #region Auto Scroll Methods
        private bool AutoScrollRight() {
            // Steps only while Value plus SmallChange stays at or below Maximum minus 90; the
            // returned flag reports whether a step happened.
            if(_horizontalScrollBar.Enabled && _horizontalScrollBar.Value <= _horizontalScrollBar.Maximum - 90 - _horizontalScrollBar.SmallChange) {
                _horizontalScrollBar.Value += _horizontalScrollBar.SmallChange;
                return true;
            }
            return false;
        }

        private bool AutoScrollLeft() {
            // Steps only when Value is at least SmallChange, so Value never drops below 0, the
            // default Minimum, which would throw.
            if(_horizontalScrollBar.Enabled && _horizontalScrollBar.Value >= _horizontalScrollBar.SmallChange) {
                _horizontalScrollBar.Value -= _horizontalScrollBar.SmallChange;
                return true;
            }
            return false;
        }

        private bool AutoScrollDown() {
            // Same limit as AutoScrollRight, applied to the vertical bar.
            if(_verticalScrollBar.Enabled && _verticalScrollBar.Value <= _verticalScrollBar.Maximum - 90 - _verticalScrollBar.SmallChange) {
                _verticalScrollBar.Value += _verticalScrollBar.SmallChange;
                return true;
            }
            return false;
        }

        private bool AutoScrollUp() {
            // Same lower bound as AutoScrollLeft, applied to the vertical bar.
            if(_verticalScrollBar.Enabled && _verticalScrollBar.Value >= _verticalScrollBar.SmallChange) {
                _verticalScrollBar.Value -= _verticalScrollBar.SmallChange;
                return true;
            }
            return false;
        }
        #endregion
 
        /// <summary>
        /// When the image is narrower than the view but the view is still scrolled, Maximum shrinks
        /// to the current scroll amount and Value is pinned there, keeping the position;
        /// unscrolled, the bar is disabled. Otherwise Maximum is the overflow plus LargeChange,
        /// since users can reach only Maximum - LargeChange + 1: 960 px in a 320 px view gives 740,
        /// and centering sets Value to 370. Setting Value fires ValueChanged, which updates the
        /// offset.
        /// </summary>
        private void RecalculateScrollBars() {
            if(_imageBounds.Width < _pictureBox.ClientSize.Width) {
                if(_horizontalOffset < 0) {                    
                    _horizontalScrollBar.Maximum = (int)Math.Abs(_horizontalOffset);
                    _horizontalScrollBar.Value = _horizontalScrollBar.Maximum;
                } else {
                    _horizontalScrollBar.Enabled = false;
                }
            } else {
                _horizontalScrollBar.Enabled = true;
                _horizontalScrollBar.Maximum = _imageBounds.Width - _pictureBox.ClientSize.Width + _horizontalScrollBar.LargeChange;
                if(_centerPicture && _horizontalPanel.Visible) {
                    _horizontalScrollBar.Value = _horizontalScrollBar.Maximum / 2;
                }
			}
            
            
            // Same rules for the vertical bar, using heights and _verticalOffset.
            if(_imageBounds.Height < _pictureBox.ClientSize.Height) {
                if(_verticalOffset < 0) {
                    _verticalScrollBar.Maximum = (int)Math.Abs(_verticalOffset);
                    _verticalScrollBar.Value = _verticalScrollBar.Maximum;
                } else {
                    _verticalScrollBar.Enabled = false;
                }
            } else {
                _verticalScrollBar.Enabled = true;
                _verticalScrollBar.Maximum = _imageBounds.Height - _pictureBox.ClientSize.Height + _verticalScrollBar.LargeChange;
                if(_centerPicture && _verticalPanel.Visible) {
                    _verticalScrollBar.Value = _verticalScrollBar.Maximum / 2;
                }
            }


		}
    }
}
