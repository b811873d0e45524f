/*
 * Adds a preview panel to an open-file dialog that shows a scaled thumbnail, file size, original
 * pixel dimensions and format description for the selected image. When the file name changes, the
 * UI thread stores the path and queues GeneratePreview on the thread pool. That worker decodes and
 * resizes the image, caches it per path in _previews and calls RefreshPreview, which moves back to
 * the UI thread and fills the controls for whatever _filePath is current then. _previewsLock
 * guards the cache shared by both threads. OnClosingDialog disposes the cached bitmaps and sets
 * the cache to null, and later workers then skip their work.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using GalsaDex.Framework.Controls.CustomOpenFileDialog.Controls;
using GalsaDex.Framework.Common.Globalization;
using GalsaDex.Framework.Imaging.Processors;
using GalsaDex.Framework.Imaging.IO;
using GalsaDex.Framework.IO;

namespace GalsaDex.Framework.Controls.CustomOpenFileDialog
{
	[Author("Doe, Jane")] 
	public class FormOpenFileDialog : OpenFileDialogEx
	{
		#region class PreviewImage
		/// <summary>
		/// One cached preview: Image is the resized bitmap shown in the picture box, and Dimensions
		/// is the size of the full image before resizing.
		/// </summary>
		private class PreviewImage
		{
			public string FilePath;
			public Size Dimensions;
			public Bitmap Image;
		}
		#endregion

		private string _filePath;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label _dimensions;
		private System.Windows.Forms.PictureBox pbxPreview;
		private System.Windows.Forms.Label lblFormat;
		private System.Windows.Forms.Label lblSize;
		private System.Windows.Forms.Label lblSizeValue;
		private System.Windows.Forms.Label lblFormatValue;
		private System.Windows.Forms.Label _dimensionsValue;
		private SupportedFormats _supportedFormats = new SupportedFormats();

		/// <summary>
		/// Keyed by the exact path string passed to OnFileNameChanged, and set to null once the
		/// dialog closes.
		/// </summary>
		private Dictionary<string, PreviewImage> _previews = new Dictionary<string, PreviewImage>();
		private readonly object _previewsLock = new object();
		/// <summary>
		/// Copied from the picture box size on the UI thread before each job is queued, so the
		/// worker never reads the control itself.
		/// </summary>
		private Size _previewSize = new Size(100, 100);
		private System.ComponentModel.IContainer components = null;

		public FormOpenFileDialog()
		{
			InitializeComponent();
		}

		#region RefreshPreview
		private delegate void VoidDelegate();

		private void RefreshPreview()
		{
			if(this.InvokeRequired)
			{
				// BeginInvoke queues the call on the UI thread without blocking the pool thread
				// that asked for it.
				this.BeginInvoke(new VoidDelegate(RefreshPreview));
				return;
			}

			lock(_previewsLock)
			{
				// This uses the current _filePath, not the path the worker just built. If the user
				// has since selected another file that is not cached yet, the panel is left
				// unchanged until that file's own worker finishes.
				PreviewImage previewImage = (_previews != null && _previews.ContainsKey(_filePath)) ? _previews[_filePath] : null;
				if(previewImage != null)
				{
					pbxPreview.Image = previewImage.Image;
					FileInfo fileInfo = new FileInfo(_filePath);
					lblSizeValue.Text = FileUtils.MakeFileSizeText(fileInfo.Length);
					_dimensionsValue.Text = previewImage.Dimensions.Width.ToString() + " x " +previewImage.Dimensions.Height.ToString();
					lblFormatValue.Text = _supportedFormats.GetSupportedFormat(Path.GetExtension(_filePath)).Description;
				}
			}
		}
		#endregion

		#region OnFileNameChanged
		public override void OnFileNameChanged(string filePath)
		{
			_filePath = filePath;
			// A preview is only started for a path with valid characters and an extension that the
			// supported formats allow opening; in every other case the panel is cleared.
			if (!FileUtils.PathContainsInvalidChars(filePath) && _supportedFormats.IsSupportedForOpening(Path.GetExtension(filePath)))
			{
				pbxPreview.Image		= null;
				_previewSize			= pbxPreview.Size;
				ThreadPool.QueueUserWorkItem(new WaitCallback(GeneratePreview), filePath);
			}
			else
			{
				pbxPreview.Image		= null;
				lblSizeValue.Text		= "";
				_dimensionsValue.Text	= "";
				lblFormatValue.Text		= "";
			}
		}
		#endregion

		#region GeneratePreview
		private void GeneratePreview(object o)
		{
			string filePath = o.ToString();

			try
			{
				bool cached;
				lock(_previewsLock)
					cached = _previews == null || _previews.ContainsKey(filePath);
				if(!cached)
				{
					PreviewImage previewImage		= new PreviewImage();
					previewImage.FilePath			= filePath;

					ImageReader ir = new ImageReader();
					Bitmap frameImage = ir.Read(filePath);
					
					Resize resizeProcessor	= new Resize(_previewSize.Width, _previewSize.Height, ResizeMethod.HighQualityBicubic);
					resizeProcessor.Mode			= ResizeMode.BestFit;
					resizeProcessor.Options			= ResizeOptions.OnlyResizeIfTooBig;
					previewImage.Image				= resizeProcessor.Apply(frameImage);
					// Dimensions come from the decoded frame, so the label shows the original size
					// rather than the thumbnail size.
					previewImage.Dimensions			= new Size(frameImage.Width, frameImage.Height);
					
					frameImage.Dispose();
					ir.Dispose();

					lock(_previewsLock)
					{
						// This re-checks under the lock because another worker for the same path
						// may have added its preview while this one was decoding. The bitmap that
						// is not stored is disposed.
						if(_previews != null && !_previews.ContainsKey(filePath))
							_previews.Add(filePath, previewImage);
						else
							previewImage.Image.Dispose();
					}
				}
				
				// This also runs for cached paths, so reselecting an earlier file shows its
				// preview without decoding it again.
				RefreshPreview();
			}
			catch(Exception)
			{
			}
		}
		#endregion

		#region OnFolderNameChanged
		/// <summary>
		/// Entering another folder clears the panel, but cached previews are kept.
		/// </summary>
		public override void OnFolderNameChanged(string folderName)
		{
			pbxPreview.Image		= null;
			lblSizeValue.Text		= string.Empty;
			_dimensionsValue.Text	= string.Empty;
			lblFormatValue.Text		= string.Empty;
		}
		#endregion

		public override void OnClosingDialog()
		{
			lock(_previewsLock)
			{
				foreach(PreviewImage previewImage in _previews.Values)
				{
					if(previewImage.Image != null)
						previewImage.Image.Dispose();
				}
				// A null cache tells any worker still running that it should neither add previews
				// nor show them.
				_previews = null;
			}
		}

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region InitializeComponent
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.pbxPreview = new System.Windows.Forms.PictureBox();
			this._dimensions = new System.Windows.Forms.Label();
			this.lblFormat = new System.Windows.Forms.Label();
			this.lblSize = new System.Windows.Forms.Label();
			this.lblSizeValue = new System.Windows.Forms.Label();
			this.lblFormatValue = new System.Windows.Forms.Label();
			this._dimensionsValue = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbxPreview)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.groupBox1.Controls.Add(this.pbxPreview);
			this.groupBox1.Location = new System.Drawing.Point(5, 30);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(226, 220);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Preview";
			// 
			// pbxPreview
			// 
			this.pbxPreview.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pbxPreview.Location = new System.Drawing.Point(3, 16);
			this.pbxPreview.Name = "pbxPreview";
			this.pbxPreview.Size = new System.Drawing.Size(220, 201);
			this.pbxPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pbxPreview.TabIndex = 4;
			this.pbxPreview.TabStop = false;
			// 
			// _dimensions
			// 
			this._dimensions.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this._dimensions.Location = new System.Drawing.Point(2, 296);
			this._dimensions.Name = "_dimensions";
			this._dimensions.Size = new System.Drawing.Size(66, 13);
			this._dimensions.TabIndex = 3;
			this._dimensions.Text = "Dimensions:";
			// 
			// lblFormat
			// 
			this.lblFormat.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.lblFormat.Location = new System.Drawing.Point(2, 260);
			this.lblFormat.Name = "lblFormat";
			this.lblFormat.Size = new System.Drawing.Size(42, 13);
			this.lblFormat.TabIndex = 4;
			this.lblFormat.Text = "Format:";
			// 
			// lblSize
			// 
			this.lblSize.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.lblSize.Location = new System.Drawing.Point(2, 278);
			this.lblSize.Name = "lblSize";
			this.lblSize.Size = new System.Drawing.Size(42, 13);
			this.lblSize.TabIndex = 5;
			this.lblSize.Text = "Size:";
			// 
			// lblSizeValue
			// 
			this.lblSizeValue.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.lblSizeValue.Location = new System.Drawing.Point(69, 278);
			this.lblSizeValue.Name = "lblSizeValue";
			this.lblSizeValue.Size = new System.Drawing.Size(159, 13);
			this.lblSizeValue.TabIndex = 8;
			// 
			// lblFormatValue
			// 
			this.lblFormatValue.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.lblFormatValue.Location = new System.Drawing.Point(69, 260);
			this.lblFormatValue.Name = "lblFormatValue";
			this.lblFormatValue.Size = new System.Drawing.Size(159, 13);
			this.lblFormatValue.TabIndex = 7;
			// 
			// _dimensionsValue
			// 
			this._dimensionsValue.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this._dimensionsValue.Location = new System.Drawing.Point(66, 296);
			this._dimensionsValue.Name = "_dimensionsValue";
			this._dimensionsValue.Size = new System.Drawing.Size(162, 13);
			this._dimensionsValue.TabIndex = 6;
			// 
			// FormOpenFileDialog
			// 
			this.Controls.Add(this.lblSizeValue);
			this.Controls.Add(this.lblFormatValue);
			this.Controls.Add(this._dimensionsValue);
			this.Controls.Add(this.lblSize);
			this.Controls.Add(this.lblFormat);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this._dimensions);
			this.Name = "FormOpenFileDialog";
			this.Size = new System.Drawing.Size(237, 318);
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pbxPreview)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
