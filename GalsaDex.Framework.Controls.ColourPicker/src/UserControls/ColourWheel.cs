/*
 * Shows a hue/saturation wheel and lets the user pick a point on it, reporting an HSB value whose
 * hue is the angle and whose saturation is the distance from the centre, both on a 0–255 scale.
 * The constructor takes the size, radius and centre once from the designer size, and Load renders
 * the wheel into a bitmap that Paint draws before the marker circle. A press starts a drag, moves
 * update only while dragging, release updates once more, and leaving ends the drag. Setting Colour
 * moves the marker but does not repaint or raise ColourChangedByClick.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using GalsaDex.Framework.Controls.ColourPicker.Utils;

namespace GalsaDex.Framework.Controls.ColourPicker.UserControls {
    internal class ColourWheel : UserControl {
        #region Constants
        /// <summary>
        /// Number of rim points and hue stops used to build the gradient brush.
        /// </summary>
        private const int COLOR_COUNT = 1536;
        private const double DEGREES_PER_RADIAN = (180 / Math.PI);
        private const int MARKER_SIZE = 3;
        #endregion

        #region Variables
        private bool _dragging = false;
        private int _radius;
        private System.Drawing.Rectangle _rectangle;
        private Bitmap _colorWheel;
        private Point _marker;
        private Point _centrePoint;
        /// <summary>
        /// Clicks write only Hue and Saturation here, so Brightness keeps whatever value was set.
        /// </summary>
        private ColourConverter.HSB _hsv = new ColourConverter.HSB();
        #endregion

        #region Events
        public event EventHandler ColourChangedByClick;

        protected void OnColourChangedByClick() {
            if (ColourChangedByClick != null) {
                ColourChangedByClick(this, new EventArgs());
            }
        }
        #endregion

        public ColourConverter.HSB Colour {
            get { return this._hsv; }
            set {
                this._hsv = value;
                // Converts the 0–255 scales back to degrees and pixels. Hue 64 with saturation 255
                // gives about 90 degrees at the full radius, the point straight above the centre.
                _marker = GetPoint(value.Hue / 255.0 * 360, value.Saturation / 255.0 * _radius, _centrePoint);
            }
        }

        public ColourWheel() {
            InitializeComponent();

            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.UpdateStyles();

            _rectangle = new Rectangle(0, 0, Width, Height);
            // With the designer size 200×200, this gives radius 100 and centre (100, 100).
            _radius = (Math.Min(_rectangle.Width, _rectangle.Height)) / 2;
            _centrePoint = new Point(_radius, _radius);
            _marker = new Point(_radius, _radius);
        }

        private void ColourWheel_Load(object sender, EventArgs e) {
            CreateGradient();
        }

        private void ColourWheel_Paint(object sender, PaintEventArgs e) {
            e.Graphics.DrawImage(_colorWheel, _rectangle);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.DrawEllipse(Pens.Black, (_marker.X - MARKER_SIZE), (_marker.Y - MARKER_SIZE), MARKER_SIZE * 2, MARKER_SIZE * 2);
        }

        private void CreateGradient() {
            // The brush outline is a 1536-sided polygon approximating the circle. Its centre is
            // white and each rim point gets its own fully saturated hue, so saturation falls off
            // toward the middle.
            using (PathGradientBrush pgBrush = new PathGradientBrush(GetPoints(_radius, new Point(_radius, _radius)))) {
                pgBrush.CenterColor = Color.White;
                pgBrush.CenterPoint = new PointF(_radius, _radius);
                pgBrush.SurroundColors = GetColors();
                _colorWheel = new Bitmap(_rectangle.Width, _rectangle.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                using (Graphics graphics = Graphics.FromImage(_colorWheel)) {
                    graphics.SmoothingMode = SmoothingMode.AntiAlias;
                    graphics.FillEllipse(pgBrush, 0, 0, _rectangle.Width, _rectangle.Height);

                    Pen p = new Pen(Color.Black);
                    p.Alignment = PenAlignment.Left;

                    // One pixel smaller, so the outline's right and bottom edges fall inside the
                    // bitmap.
                    Rectangle r = new Rectangle(_rectangle.X, _rectangle.Y, _rectangle.Width - 1, _rectangle.Height - 1);
                    graphics.DrawEllipse(p, r);
                }
            }
        }

        /// <summary>
        /// Angles run anticlockwise from the positive x axis, and y is subtracted because screen y
        /// grows downward. Each offset is floored: 90 degrees at radius 100 from (100, 100) gives
        /// (100, 0).
        /// </summary>
        private Point GetPoint(double degrees, double radius, Point centerPoint) {
            double angle = degrees / DEGREES_PER_RADIAN;
            return new Point((int)(centerPoint.X + Math.Floor(radius * Math.Cos(angle))), (int)(centerPoint.Y - Math.Floor(radius * Math.Sin(angle))));
        }

        private Point[] GetPoints(double radius, Point centerPoint) {
            Point[] points = new Point[COLOR_COUNT];

            for (int i = 0; i <= COLOR_COUNT - 1; i++) {
                points[i] = GetPoint(i * 360.0 / COLOR_COUNT, radius, centerPoint);
            }

            return points;
        }

        private Color[] GetColors() {
            Color[] colors = new Color[COLOR_COUNT];

            for (int i = 0; i <= COLOR_COUNT - 1; i++) {
                // Integer division spreads hues 0 to 254 across the 1536 stops, so each hue is
                // used about six times.
                colors[i] = ColourConverter.HSBtoColor((int)(i * 255 / COLOR_COUNT), 255, 255);
            }

            return colors;
        }

        /// <summary>
        /// pt is relative to the centre in screen coordinates. The Atan result is negated to flip
        /// y, and 180 is added on the left half. For example, (10, −10) gives 45 and (−10, −10)
        /// gives 135. Straight below gives 270, while straight above and the centre itself give 90.
        /// </summary>
        private int CalcDegrees(Point pt) {
            int degrees;
            if (pt.X == 0) {
                if (pt.Y > 0) {
                    degrees = 270;
                } else {
                    degrees = 90;
                }
            } else {
                degrees = (int)(-Math.Atan(pt.Y / (pt.X * 1.0)) * DEGREES_PER_RADIAN);
                if (pt.X < 0) {
                    degrees = degrees + 180;
                }
                degrees = (degrees + 360) % 360;
            }

            return degrees;
        }

        private void ColourWheel_MouseDown(object sender, MouseEventArgs e) {
            _dragging = true;
        }

        private void ColourWheel_MouseUp(object sender, MouseEventArgs e) {
            _dragging = false;
            UpdateColourFromPosition(e.X, e.Y);
        }

        private void ColourWheel_MouseLeave(object sender, EventArgs e) {
            _dragging = false;
        }

        private void ColourWheel_MouseMove(object sender, MouseEventArgs e) {
            if (_dragging) {
                UpdateColourFromPosition(e.X, e.Y);
            }
        }

        /// <summary>
        /// Saturation is distance over radius. Outside the wheel it is clamped to 1 and the marker
        /// is snapped to the rim at the same angle. Hue is truncated, so 90 degrees becomes 63,
        /// which the Colour setter maps back to about 89 degrees.
        /// </summary>
        private void UpdateColourFromPosition(int x, int y) {
            _marker = new Point(x, y);

            Point pt = new Point(x - _centrePoint.X, y - _centrePoint.Y);
            int degrees = CalcDegrees(pt);
            double sat = Math.Sqrt(pt.X * pt.X + pt.Y * pt.Y) / (_radius * 1.0);

            if (sat > 1) {
                sat = 1;
                _marker = GetPoint(degrees, _radius, _centrePoint);
            }

            _hsv.Hue = (int)(degrees * 255 / 360);
            _hsv.Saturation = (int)(sat * 255);

            Refresh();

            OnColourChangedByClick();
        }

        #region Component Designer generated code
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // ColourWheel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ColourWheel";
            this.Size = new System.Drawing.Size(200, 200);
            this.Load += new System.EventHandler(this.ColourWheel_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ColourWheel_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ColourWheel_MouseMove);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ColourWheel_Paint);
            this.MouseLeave += new System.EventHandler(this.ColourWheel_MouseLeave);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ColourWheel_MouseUp);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
