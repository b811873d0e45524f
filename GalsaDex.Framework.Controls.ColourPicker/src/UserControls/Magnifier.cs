using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace GalsaDex.Framework.Controls.ColourPicker.UserControls
{
    /// <summary>
    /// A custom magnifier for that allows viewing a screen capture
    /// at a given scale
    /// </summary>
    internal partial class Magnifier : UserControl
    {
        private Bitmap _bitmap;
        private int _scale = 4;

        /// <summary>
        /// Default construction
        /// </summary>
        public Magnifier()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the scale level with which to magnify the screen capture
        /// </summary>
        public int ScaleLevel
        {
            get
            {
                return _scale;
            }
            set
            {
                // No repaint here; a new scale shows on the next paint.
                _scale = value;
            }
        }

        /// <summary>
        /// Gets or sets the screenshot bitmap
        /// </summary>
        /// <remarks>
        /// The magnifier bitmap should have an odd number of pixels horizontally and
        /// vertically, i.e. 5x5, 9x9, etc.
        /// </remarks>
        public Bitmap Bitmap
        {
            get
            {
                return _bitmap;
            }
            set
            {
                // The control owns the bitmap it is given. The previous one is disposed here, so
                // callers must not use a bitmap after replacing it.
                if (_bitmap != null)
                {
                    _bitmap.Dispose();
                    _bitmap = null;
                }

                _bitmap = value;

                if (_bitmap != null)
                {
                    //make sure we have an odd number of x and y so that there's always a center pixel
                    if (_bitmap.Width % 2 == 0 || _bitmap.Height % 2 == 0)
                    {
                        throw new Exception("The magnifier bitmap must have an odd number of pixels across the width and height");
                    }
                }

                RefreshViewer();
            }
        }

        /// <summary>
        /// Gets the color of the center pixel of the magnifier
        /// </summary>
        /// <returns>The color of the center pixel</returns>
        public Color GetCenterPixel()
        {
            if (_bitmap != null)
            {
                // Odd sizes make the halved width and height the exact centre, e.g. a 9x9 patch
                // gives pixel (4, 4).
                return _bitmap.GetPixel(
                    _bitmap.Width / 2,
                    _bitmap.Height / 2
                );
            }

            // With no bitmap the centre colour reads as black.
            return Color.Black;
        }

        /// <summary>
        /// Repaints the magnifier
        /// </summary>
        private void RefreshViewer()
        {
            _magnifier.Refresh();
        }

        private void Magnifier_Paint(object sender, PaintEventArgs e)
        {
            // A repaint of the outer control also forces the inner panel to redraw immediately.
            RefreshViewer();
        }

        private void _magnifier_Paint(object sender, PaintEventArgs e)
        {
            // Any area beyond the scaled image stays white.
            e.Graphics.Clear(Color.White);

            if (_bitmap != null)
            {
                // Nearest neighbour keeps each captured pixel a sharp block of scale by scale
                // instead of blending it with its neighbours.
                e.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
                e.Graphics.DrawImage(
                    _bitmap,
                    new Rectangle(
                        0, 0,
                        _bitmap.Width * _scale,
                        _bitmap.Height * _scale
                    )
                );

                Pen p = new Pen(Color.White);
                p.Alignment = PenAlignment.Outset;

                int xStart = (_bitmap.Width / 2) * _scale;
                int yStart = (_bitmap.Height / 2) * _scale;

                e.Graphics.DrawRectangle(
                    p,
                    new Rectangle(
                        xStart - 1, yStart - 1,
                        _scale + 1, _scale + 1
                    )
                );

                // The black frame sits one pixel outside the white one on every side, so the
                // marker stays visible on both light and dark pixels.
                e.Graphics.DrawRectangle(
                    new Pen(Color.Black),
                    new Rectangle(
                        xStart - 2, yStart - 2,
                        _scale + 3, _scale + 3
                    )
                );
            }
        }
    }
}
