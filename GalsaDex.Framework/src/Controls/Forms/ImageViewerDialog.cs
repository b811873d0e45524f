/*
 * Shows one or two bitmaps in a tabbed dialog, each inside its own viewer panel. The constructors
 * only obtain the bitmaps, either read from a file path or passed in. The Load handler then hands
 * each non-null bitmap to its panel and removes the tab of any null one. The images therefore have
 * to be set before the form is shown.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using GalsaDex.Framework.Controls.UserControls;
using GalsaDex.Framework.Imaging.IO;

namespace GalsaDex.Framework.Controls.Forms
{
	/// <summary>
	/// Shows a result image and its original in separate tabs. A tab whose image is null is removed
	/// on load.
	/// </summary>
	public class ImageViewerDialog : System.Windows.Forms.Form 
	{
		private System.Windows.Forms.TabControl _imageTabs;
		private System.Windows.Forms.TabPage _resultsTab;
		private System.Windows.Forms.TabPage _originalTab;
		private ImageViewerDialogPanel _resultsPanel;
		private ImageViewerDialogPanel _originalPanel;
		private GalsaDex.Framework.Imaging.IO.SupportedFormats _supportedFormats = new GalsaDex.Framework.Imaging.IO.SupportedFormats();
		/// <summary>
		/// Held until Load, where a non-null value is passed to its panel and a null value removes
		/// its tab.
		/// </summary>
		private Bitmap _resultImage = null;
		private Bitmap _originalImage = null;
	
		/// <summary>
		/// The file is loaded as the original only, so the result tab is dropped, and the path
		/// becomes the window title.
		/// </summary>
		public ImageViewerDialog(string fullImagePath)
		{
			InitializeComponent();
			
			ImageReader imageReader = new ImageReader();
			_originalImage = imageReader.Read(fullImagePath);
			// The reader is disposed straight after reading, and only the returned bitmap is kept.
			imageReader.Dispose();

			this.Text = fullImagePath;
			// Replaces the plain GradientInactiveCaption back colour that InitializeComponent sets
			// with a lighter tint of it, so this line must come after that call.
			this.BackColor = ControlPaint.LightLight(SystemColors.GradientInactiveCaption);
		}

		/// <summary>
		/// Either bitmap may be null, and its tab is then removed on load.
		/// </summary>
		public ImageViewerDialog(Bitmap result, Bitmap original)
		{
			InitializeComponent();

			_resultImage = result;
			_originalImage = original;

			this.BackColor = ControlPaint.LightLight(SystemColors.GradientInactiveCaption);
		}

		#region Dispose
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{

			}
			base.Dispose(disposing);
		}
		#endregion Dispose

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._imageTabs = new System.Windows.Forms.TabControl();
			this._resultsTab = new System.Windows.Forms.TabPage();
			this._resultsPanel = new ImageViewerDialogPanel();
			this._originalTab = new System.Windows.Forms.TabPage();
			this._originalPanel = new ImageViewerDialogPanel();
			this._imageTabs.SuspendLayout();
			this._resultsTab.SuspendLayout();
			this._originalTab.SuspendLayout();
			this.SuspendLayout();
			// 
			// _imageTabs
			// 
			this._imageTabs.Controls.Add(this._resultsTab);
			this._imageTabs.Controls.Add(this._originalTab);
			this._imageTabs.Dock = System.Windows.Forms.DockStyle.Fill;
			this._imageTabs.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._imageTabs.Location = new System.Drawing.Point(5, 5);
			this._imageTabs.Multiline = true;
			this._imageTabs.Name = "_imageTabs";
			this._imageTabs.SelectedIndex = 0;
			this._imageTabs.Size = new System.Drawing.Size(772, 513);
			this._imageTabs.TabIndex = 3;
		
			// 
			// _resultsTab
			// 
			this._resultsTab.Controls.Add(this._resultsPanel);
			this._resultsTab.Location = new System.Drawing.Point(4, 22);
			this._resultsTab.Name = "_resultsTab";
			this._resultsTab.Padding = new System.Windows.Forms.Padding(3);
			this._resultsTab.Size = new System.Drawing.Size(764, 487);
			this._resultsTab.TabIndex = 0;
			this._resultsTab.Text = "Result";
			this._resultsTab.UseVisualStyleBackColor = true;
			// 
			// _resultsPanel
			// 
			this._resultsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._resultsPanel.Location = new System.Drawing.Point(3, 3);
			this._resultsPanel.Name = "_resultsPanel";
			this._resultsPanel.Size = new System.Drawing.Size(758, 481);
			this._resultsPanel.TabIndex = 0;
			// 
			// _originalTab
			// 
			this._originalTab.Controls.Add(this._originalPanel);
			this._originalTab.Location = new System.Drawing.Point(4, 22);
			this._originalTab.Name = "_originalTab";
			this._originalTab.Padding = new System.Windows.Forms.Padding(3);
			this._originalTab.Size = new System.Drawing.Size(764, 487);
			this._originalTab.TabIndex = 1;
			this._originalTab.Text = "Original";
			this._originalTab.UseVisualStyleBackColor = true;
			// 
			// _originalPanel
			// 
			this._originalPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._originalPanel.Location = new System.Drawing.Point(3, 3);
			this._originalPanel.Name = "_originalPanel";
			this._originalPanel.Size = new System.Drawing.Size(758, 481);
			this._originalPanel.TabIndex = 1;
			// 
			// ImageViewerDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
			this.ClientSize = new System.Drawing.Size(782, 523);
			this.Controls.Add(this._imageTabs);
			this.Name = "ImageViewerDialog";
			this.Padding = new System.Windows.Forms.Padding(5);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Image Viewer";
			this.Load += new System.EventHandler(this.ImageViewerDialog_Load);
			this._imageTabs.ResumeLayout(false);
			this._resultsTab.ResumeLayout(false);
			this._originalTab.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion Component Designer generated code

		#region Implementation Methods
		private void ImageViewerDialog_Load(object sender, System.EventArgs e)
		{
			// Double buffering with all painting done in WM_PAINT reduces flicker when the panels
			// redraw their images.
			this.SetStyle(ControlStyles.DoubleBuffer, true); 
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true); 
		
			if (_resultImage != null)
			{
				_resultsPanel.Init(_resultImage);
			}
			else
			{
				// If both images are null, no tabs remain.
				_imageTabs.TabPages.Remove(_resultsTab);
			}
		
			if (_originalImage != null)
			{
				_originalPanel.Init(_originalImage);
			}
			else
			{
				_imageTabs.TabPages.Remove(_originalTab);
			}
		
		}

		/// <summary>
		/// Setting Cancel before closing makes ShowDialog return Cancel to the caller.
		/// </summary>
		private void _close_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
		#endregion Implementation Methods
	}
}
