/*
 * Hosts an ImageViewer that shows a bitmap over a tiled transparency pattern and fills the panel.
 * The viewer is only built when Init is called, so the panel stays empty until then.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using GalsaDex.Framework.Controls.UserControls;
using GalsaDex.Framework.Controls.Scrolling;
using GalsaDex.Framework.Controls.Colour;
using GalsaDex.Framework.Interfaces.Imaging.Surface;
using GalsaDex.Framework.Imaging.Surface;

namespace GalsaDex.Framework.Controls.UserControls
{
	public class ImageViewerDialogPanel : System.Windows.Forms.UserControl
	{
		#region Private Members
		GalsaDex.Framework.Controls.UserControls.ImageViewer _imageViewer;
		/// <summary>
		/// Holds the bitmap from Init; this panel's Dispose does not dispose it.
		/// </summary>
		private Bitmap _image;
		private System.ComponentModel.Container components = null;
		#endregion Private Members

		#region Constructors
		public ImageViewerDialogPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		#endregion Constructors

		#region Dispose
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion Dispose

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// ImageViewerDialogPanel
			// 
			this.AutoScroll = true;
			this.BackColor = SystemColors.GradientInactiveCaption;
			this.Name = "ImageViewerDialogPanel";
			this.Size = new System.Drawing.Size(456, 456);

		}
		#endregion Component Designer generated code

		public void Init(Bitmap image)
		{
			this._image = image;
			// The image must be stored before Initialise runs, because Initialise hands _image to
			// the new viewer.
			Initialise();
			RedrawPanel();
		}

		#region Implementation Methods
		private void Initialise()
		{
			// Double buffering, with all painting done in WM_PAINT, lets the panel repaint without
			// flicker.
			this.SetStyle(ControlStyles.DoubleBuffer, true); 
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true); 

			_imageViewer = new GalsaDex.Framework.Controls.UserControls.ImageViewer();
			_imageViewer.Name = "_imageViewer";
			// The 32 by 32 pattern tile sits behind the image, so any transparent parts of the
			// image show the pattern.
			_imageViewer.BackgroundImage = Resources.BackgroundPatterns.GetTransparentPatternBitmap(32, 32);
			_imageViewer.Image = this._image;
			// Fill docking makes the viewer follow the panel's size.
			_imageViewer.Dock = DockStyle.Fill;
			
			this.Controls.Add(_imageViewer);

		}
		#endregion
	}
}
