using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GalsaDex.Framework.Controls.UserControls
{
	/// <summary>
	/// Scrolling image display built on ScrollablePictureBox. Its designer code names the base
	/// class's scroll bars and re-adds its picture box, so those members must stay reachable from
	/// derived classes.
	/// </summary>
	public class ImageViewer : GalsaDex.Framework.Controls.UserControls.ScrollablePictureBox
	{
		#region Private Members
		private System.ComponentModel.Container components = null;
		#endregion Private Members

		#region Constructors
		public ImageViewer()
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
				if( components != null )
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ImageViewer));
			this.SuspendLayout();
			// 
			// _verticalScrollBar
			// 
			this._verticalScrollBar.Name = "_verticalScrollBar";
			// 
			// _horizontalScrollBar
			// 
			this._horizontalScrollBar.Name = "_horizontalScrollBar";
			// 
			// ImageViewer
			// 
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this._pictureBox);
			this.Name = "ImageViewer";
			this.Controls.SetChildIndex(this._pictureBox, 0);
			this.ResumeLayout(false);

		}
		#endregion Component Designer generated code
	}
}
