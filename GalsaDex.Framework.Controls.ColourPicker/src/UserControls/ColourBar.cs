/*
 * Draws a vertical gradient from TopColour down to black and lets the user pick a value from 0 to
 * 255 by pressing or dragging along it, shown by a black triangle on the right. Load turns the
 * padding and height into the pixel track and a value-per-pixel scale, and Paint and the mouse
 * handlers both convert through them. Pressing starts a drag, moving updates only while dragging,
 * releasing updates once more and ends it, and leaving the control ends it without an update.
 * ValueChangedByClick fires only for mouse input, and setting Value or TopColour does not repaint.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using GalsaDex.Framework.Controls.ColourPicker.Utils;

namespace GalsaDex.Framework.Controls.ColourPicker.UserControls {
    internal class ColourBar : UserControl {
        #region Variables
        /// <summary>
        /// Selected value, 0 at the bottom (black) up to 255 at the top.
        /// </summary>
        private int _value = 255;
        private bool _dragging = false;
        private Color _topColour = Color.White;
        /// <summary>
        /// _min and _max are the top and bottom y of the usable track, set in Load.
        /// </summary>
        private int _min;
        private int _max;
        /// <summary>
        /// Value units per pixel. With the designer height 294 and padding 6/6, _min is 6, _max is
        /// 286 and this is 255/280, about 0.91.
        /// </summary>
        private double _scaling;
        #endregion

        #region Events
        public event EventHandler ValueChangedByClick;

        protected void OnValueChangedByClick() {
            if (ValueChangedByClick != null) {
                ValueChangedByClick(this, new EventArgs());
            }
        }
        #endregion

        public System.Drawing.Color TopColour { get { return this._topColour; } set { this._topColour = value; } }
        public int Value { get { return this._value; } set { this._value = value; } }

        public ColourBar() {
            InitializeComponent();

            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.UpdateStyles();
        }

        private void ColourBar_Load(object sender, EventArgs e) {
            _min = Padding.Top;
            _max = Height - Padding.Bottom - 2;

            _scaling = 255.0 / (_max - _min);
        }

        private void ColourBar_Paint(object sender, PaintEventArgs e) {
            DrawGradient(e.Graphics);

            // Inverts the scale so that higher values sit higher. With the numbers above, 255
            // gives y 6 and 0 gives y 286.
            int y = (int)(_max - (_value / _scaling));
            DrawBrightnessPointer(new Point(Width - Padding.Right + 1, y), e.Graphics);
        }

        private void DrawGradient(Graphics g) {
            // Spans the padded area less two pixels in each dimension, so its bottom edge falls on
            // _max.
            Rectangle gradientRectangle = new Rectangle(Padding.Left, Padding.Top, Width - Padding.Left - Padding.Right - 2, Height - Padding.Top - Padding.Bottom - 2);

            using (LinearGradientBrush br = new LinearGradientBrush(gradientRectangle, _topColour, Color.Black, LinearGradientMode.Vertical)) {
                g.FillRectangle(br, gradientRectangle);
            }

            g.DrawRectangle(new Pen(Color.Black), gradientRectangle);
        }

        /// <summary>
        /// Builds a triangle with its tip at pt pointing left, 7 pixels wide and 10 high.
        /// </summary>
        private void DrawBrightnessPointer(Point pt, Graphics g) {
            Point[] points = new Point[3];
            points[0] = pt;
            points[1] = new Point(pt.X + 7, pt.Y + 5);
            points[2] = new Point(pt.X + 7, pt.Y - 5);

            g.FillPolygon(Brushes.Black, points);
        }

        private void ColourBar_MouseDown(object sender, MouseEventArgs e) {
            _dragging = true;
        }

        private void ColourBar_MouseLeave(object sender, EventArgs e) {
            _dragging = false;
        }

        private void ColourBar_MouseMove(object sender, MouseEventArgs e) {
            if (_dragging) {
                UpdateValueFromPosition(e.X, e.Y);
            }
        }
        
        private void ColourBar_MouseUp(object sender, MouseEventArgs e) {
            _dragging = false;
            UpdateValueFromPosition(e.X, e.Y);
        }

        /// <summary>
        /// Only y is used. It is clamped to the track, so dragging above or below the bar gives 255
        /// or 0. For example, y 146 gives (286 − 146) × 0.91, about 127.
        /// </summary>
        private void UpdateValueFromPosition(int x, int y) {
            if (y < _min) {
                y = _min;
            } else if( y > _max) {
                y = _max;
            }

            _value = (int)((_max - y) * _scaling);
            Refresh();

            OnValueChangedByClick();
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
            // ColourBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ColourBar";
            this.Padding = new System.Windows.Forms.Padding(3, 6, 12, 6);
            this.Size = new System.Drawing.Size(63, 294);
            this.Load += new System.EventHandler(this.ColourBar_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ColourBar_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ColourBar_MouseMove);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ColourBar_Paint);
            this.MouseLeave += new System.EventHandler(this.ColourBar_MouseLeave);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ColourBar_MouseUp);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
