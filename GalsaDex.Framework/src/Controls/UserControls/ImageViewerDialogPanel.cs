using System;
using System.Drawing;
using System.Windows.Forms;

namespace GalsaDex.Framework.Controls.UserControls
{
	/// <summary>
	/// A control to show images.
	/// </summary>
	public partial class ImageViewerDialogPanel : UserControl
	{
		/// <summary>
		/// The histogram instance.
		/// </summary>
		private Imaging.Histogram _histogram = null;

		/// <summary>
		/// The image instance.
		/// </summary>
		private Bitmap _image = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="ImageViewerDialogPanel"/> class.
		/// </summary>
		public ImageViewerDialogPanel()
		{
			InitializeComponent();

			// Selects the first channel, "RGB", so SelectedItem is never null when the histogram
			// is painted.
			this._histogramChannel.SelectedIndex = 0;
		}

		/// <summary>
		/// Initializes the control with the given image.
		/// </summary>
		/// <param name="image">The image.</param>
		public void Init( Bitmap image )
		{
			// The bitmap is held and shown, not copied; the caller keeps ownership and must not
			// dispose it while this panel shows it.
			_image = image;
			// A new histogram is built on every Init, so earlier results are replaced rather than
			// merged.
			_histogram = new Imaging.Histogram();
			_histogram.AnalyzeBitmap( _image );
			_pictureBox.Image = _image;

			this._exifPropertyList.ShowProperties( _image );
		}

		/// <summary>
		/// Positions the picture box according to the current zoom level.
		/// </summary>
		private void PositionPictureBox()
		{
		}

		/// <summary>
		/// Occurs when the histogram display area is painted.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.Windows.Forms.PaintEventArgs"/> instance containing the event data.</param>
		private void _histogramDisplay_Paint( object sender , PaintEventArgs e )
		{
			// Until Init has run, the display is left unpainted.
			if( _histogram != null )
			{
				e.Graphics.Clear( Color.White );

				// The channel is chosen by its display text, so renaming an item in the designer
				// list without changing these cases makes it fall through to the default and draw
				// nothing.
				string channelName = _histogramChannel.SelectedItem.ToString();

				switch( channelName )
				{
					case "RGB":
						{
							// RGB overlays the three channels at an alpha of 100, so overlapping
							// areas stay visible; single channels are drawn opaque.
							_histogram.Render( e.Graphics , Imaging.HistogramChannels.Red , _histogramDisplay.Height , Color.FromArgb( 100 , 255 , 0 , 0 ) );
							_histogram.Render( e.Graphics , Imaging.HistogramChannels.Green , _histogramDisplay.Height , Color.FromArgb( 100 , 0 , 255 , 0 ) );
							_histogram.Render( e.Graphics , Imaging.HistogramChannels.Blue , _histogramDisplay.Height , Color.FromArgb( 100 , 0 , 0 , 255 ) );

							break;
						}
					case "Red":
						{
							_histogram.Render( e.Graphics , Imaging.HistogramChannels.Red , _histogramDisplay.Height , Color.FromArgb( 255 , 255 , 0 , 0 ) );

							break;
						}
					case "Green":
						{
							_histogram.Render( e.Graphics , Imaging.HistogramChannels.Green , _histogramDisplay.Height , Color.FromArgb( 255 , 0 , 255 , 0 ) );

							break;
						}
					case "Blue":
						{
							_histogram.Render( e.Graphics , Imaging.HistogramChannels.Blue , _histogramDisplay.Height , Color.FromArgb( 255 , 0 , 0 , 255 ) );

							break;
						}
					case "Luminance":
						{
							_histogram.Render( e.Graphics , Imaging.HistogramChannels.Luminance , _histogramDisplay.Height , Color.FromArgb( 255 , 100 , 100 , 100 ) );

							break;
						}
					default:
						{
							break;
						}
				}
			}
		}

		/// <summary>
		/// Occurs when the picture box panel is resized.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void _pictureBoxPanel_Resize( object sender , EventArgs e )
		{
		}

		/// <summary>
		/// Occurs when the selected histogram channel is changed.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void _histogramChannel_SelectedIndexChanged( object sender , EventArgs e )
		{
			// Forces a repaint, because the paint handler reads the selected channel only when it
			// runs.
			this._histogramDisplay.Invalidate();
		}

		private void ImageViewerDialogPanel_Load( object sender , EventArgs e )
		{

		}
	}
}
