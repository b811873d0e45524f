/*
 * Options page for thumbnail display and the thumbnail cache folder. LoadSettings copies settings
 * into the controls and records the loaded folder in _currentCacheFolderPath, which the cache-size
 * label and Empty Cache button use. ValidateSettings checks the folder only while thumbnails are
 * on, and UpdateSettings writes the controls back. The startup group is built hidden.
 */
using System;
using System.Windows.Forms;
using System.IO;
using GalsaDex.Framework;
using GalsaDex.Framework.IO;
using GalsaDex.Applications.ImageGenius.Interfaces;

namespace GalsaDex.Applications.ImageGenius.WinApp.Controls.Options
{
	/// <summary>
	/// Summary description for GeneralOptionsPanel.
	/// </summary>
	public class GeneralOptionsPanel : OptionsPanel, Interfaces.IOptionsPanel
	{
		#region General fields

		/// <summary>
		/// Folder as loaded from settings; typing or browsing a new path leaves it unchanged, so
		/// sizing and emptying stay on this folder until the next LoadSettings.
		/// </summary>
		private string _currentCacheFolderPath;
		private System.Windows.Forms.GroupBox _startupGroup;
		private System.Windows.Forms.CheckBox _showTips;
		private System.Windows.Forms.CheckBox _minimiseOnClose;
		private System.Windows.Forms.CheckBox _autoLaunch;
		private System.Windows.Forms.GroupBox _cacheGroup;
		private System.Windows.Forms.CheckBox _showThumbnails;
		private System.Windows.Forms.Label _cacheSize;
		private System.Windows.Forms.Label _cacheSizeLabel;
		private System.Windows.Forms.Button _browseForCacheFolder;
		private System.Windows.Forms.Button _emptyCache;
		private System.Windows.Forms.Label _cacheFolderLabel;
		private System.Windows.Forms.TextBox _cacheFolderPath;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.NumericUpDown _thumbnailHeight;
		private System.Windows.Forms.NumericUpDown _thumbnailWidth;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Panel _thumbnailsPanel;
		private System.Windows.Forms.CheckBox _clearCacheFolderOnExit;
		#endregion

		#region Dispose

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

		#region General methods

		public void LoadSettings( IImageGeniusSettings settings )
		{
			_showThumbnails.Checked = settings.ShowImagesToProcessThumbnail;
			// NumericUpDown throws ArgumentOutOfRangeException if a stored size lies outside its
			// 10 to 500 range, e.g. a stored width of 600.
			_thumbnailWidth.Value = settings.ImagesToProcessThumbnailWidth;
			_thumbnailHeight.Value = settings.ImagesToProcessThumbnailHeight;
			_cacheFolderPath.Text = settings.ImagesToProcessThumbnailCacheFolderPath;
			_currentCacheFolderPath = settings.ImagesToProcessThumbnailCacheFolderPath;
			_clearCacheFolderOnExit.Checked = settings.ClearImageCacheOnExit;

			// Runs after the path fields are set because it reads _currentCacheFolderPath; the
			// enabled state is applied explicitly because setting Checked to its current value
			// raises no CheckedChanged.
			UpdateCacheSize();
			SetControlsEnabledState();
		}

		public void UpdateSettings( IImageGeniusSettings settings)
		{
			settings.ShowImagesToProcessThumbnail = _showThumbnails.Checked;
			// The spinners hold values from 10 to 500, so the cast to int cannot overflow.
			settings.ImagesToProcessThumbnailWidth = (int)_thumbnailWidth.Value;
			settings.ImagesToProcessThumbnailHeight = (int)_thumbnailHeight.Value;
			settings.ImagesToProcessThumbnailCacheFolderPath = _cacheFolderPath.Text;
			settings.ClearImageCacheOnExit = _clearCacheFolderOnExit.Checked;
		}

		/// <summary>
		/// With thumbnails off, any path passes, even an empty one. Problems are reported by
		/// throwing an Exception whose message explains them, and a missing folder is created only
		/// if the user answers Yes.
		/// </summary>
		public void ValidateSettings()
		{
			if( _showThumbnails.Checked == true )
			{
				if( _cacheFolderPath.Text.Length == 0 )
				{
					throw new Exception( "The thumbnails cache folder path is empty. You must select a folder for caching thumbnails." );
				}

				if( Directory.Exists( _cacheFolderPath.Text ) == false )
				{
					if( MessageBox.Show( "The thumbnail cache folder '" + _cacheFolderPath.Text + "' doesn't exist. Create it?", 
						"Thumbnails", MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes )
					{
						try
						{
							// A failure here is rethrown with the folder path and the original
							// message.
							Directory.CreateDirectory( _cacheFolderPath.Text );
						}
						catch( Exception ex )
						{
							throw new Exception( "The thumbnails cache folder '" + _cacheFolderPath.Text + "' could not be created because: " + ex.Message );
						}
					}
					else
					{
						throw new Exception( "The thumbnails cache folder must exist. You must select a vaild folder for caching thumbnails." );
					}
				}
			}
		}
		#endregion

		#region Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public GeneralOptionsPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
		private void InitializeComponent()
		{
            this._startupGroup = new System.Windows.Forms.GroupBox();
            this._showTips = new System.Windows.Forms.CheckBox();
            this._minimiseOnClose = new System.Windows.Forms.CheckBox();
            this._autoLaunch = new System.Windows.Forms.CheckBox();
            this._cacheGroup = new System.Windows.Forms.GroupBox();
            this._thumbnailsPanel = new System.Windows.Forms.Panel();
            this._cacheFolderPath = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this._cacheFolderLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this._emptyCache = new System.Windows.Forms.Button();
            this._thumbnailHeight = new System.Windows.Forms.NumericUpDown();
            this._browseForCacheFolder = new System.Windows.Forms.Button();
            this._thumbnailWidth = new System.Windows.Forms.NumericUpDown();
            this._cacheSizeLabel = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this._cacheSize = new System.Windows.Forms.Label();
            this._showThumbnails = new System.Windows.Forms.CheckBox();
            this._clearCacheFolderOnExit = new System.Windows.Forms.CheckBox();
            this._startupGroup.SuspendLayout();
            this._cacheGroup.SuspendLayout();
            this._thumbnailsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._thumbnailHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._thumbnailWidth)).BeginInit();
            this.SuspendLayout();
            // 
            // _startupGroup
            // 
            this._startupGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._startupGroup.Controls.Add(this._showTips);
            this._startupGroup.Controls.Add(this._minimiseOnClose);
            this._startupGroup.Controls.Add(this._autoLaunch);
            this._startupGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._startupGroup.Location = new System.Drawing.Point(5, 243);
            this._startupGroup.Name = "_startupGroup";
            this._startupGroup.Size = new System.Drawing.Size(496, 112);
            this._startupGroup.TabIndex = 7;
            this._startupGroup.TabStop = false;
            this._startupGroup.Text = "Startup and Shutdown";
            this._startupGroup.Visible = false;
            // 
            // _showTips
            // 
            this._showTips.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._showTips.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._showTips.Location = new System.Drawing.Point(16, 75);
            this._showTips.Name = "_showTips";
            this._showTips.Size = new System.Drawing.Size(472, 24);
            this._showTips.TabIndex = 2;
            this._showTips.Text = "Show tips at startup";
            // 
            // _minimiseOnClose
            // 
            this._minimiseOnClose.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._minimiseOnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._minimiseOnClose.Location = new System.Drawing.Point(16, 51);
            this._minimiseOnClose.Name = "_minimiseOnClose";
            this._minimiseOnClose.Size = new System.Drawing.Size(472, 24);
            this._minimiseOnClose.TabIndex = 1;
            this._minimiseOnClose.Text = "When main Image Genius window closes, minimise to system tray";
            // 
            // _autoLaunch
            // 
            this._autoLaunch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._autoLaunch.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._autoLaunch.Location = new System.Drawing.Point(16, 27);
            this._autoLaunch.Name = "_autoLaunch";
            this._autoLaunch.Size = new System.Drawing.Size(472, 24);
            this._autoLaunch.TabIndex = 0;
            this._autoLaunch.Text = "Automatically launch Image Genius when Windows starts";
            // 
            // _cacheGroup
            // 
            this._cacheGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._cacheGroup.Controls.Add(this._thumbnailsPanel);
            this._cacheGroup.Controls.Add(this._showThumbnails);
            this._cacheGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cacheGroup.Location = new System.Drawing.Point(5, 26);
            this._cacheGroup.Name = "_cacheGroup";
            this._cacheGroup.Size = new System.Drawing.Size(496, 185);
            this._cacheGroup.TabIndex = 6;
            this._cacheGroup.TabStop = false;
            this._cacheGroup.Text = "Thumbnails";
            // 
            // _thumbnailsPanel
            // 
            this._thumbnailsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._thumbnailsPanel.Controls.Add(this._clearCacheFolderOnExit);
            this._thumbnailsPanel.Controls.Add(this._cacheFolderPath);
            this._thumbnailsPanel.Controls.Add(this.label1);
            this._thumbnailsPanel.Controls.Add(this._cacheFolderLabel);
            this._thumbnailsPanel.Controls.Add(this.label2);
            this._thumbnailsPanel.Controls.Add(this._emptyCache);
            this._thumbnailsPanel.Controls.Add(this._thumbnailHeight);
            this._thumbnailsPanel.Controls.Add(this._browseForCacheFolder);
            this._thumbnailsPanel.Controls.Add(this._thumbnailWidth);
            this._thumbnailsPanel.Controls.Add(this._cacheSizeLabel);
            this._thumbnailsPanel.Controls.Add(this.label3);
            this._thumbnailsPanel.Controls.Add(this._cacheSize);
            this._thumbnailsPanel.Location = new System.Drawing.Point(16, 51);
            this._thumbnailsPanel.Name = "_thumbnailsPanel";
            this._thumbnailsPanel.Size = new System.Drawing.Size(472, 128);
            this._thumbnailsPanel.TabIndex = 17;
            // 
            // _cacheFolderPath
            // 
            this._cacheFolderPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._cacheFolderPath.Location = new System.Drawing.Point(131, 38);
            this._cacheFolderPath.Name = "_cacheFolderPath";
            this._cacheFolderPath.Size = new System.Drawing.Size(296, 21);
            this._cacheFolderPath.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(219, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(8, 23);
            this.label1.TabIndex = 16;
            this.label1.Text = "x";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cacheFolderLabel
            // 
            this._cacheFolderLabel.Location = new System.Drawing.Point(3, 36);
            this._cacheFolderLabel.Name = "_cacheFolderLabel";
            this._cacheFolderLabel.Size = new System.Drawing.Size(136, 23);
            this._cacheFolderLabel.TabIndex = 1;
            this._cacheFolderLabel.Text = "Thumbnail Cache Folder:";
            this._cacheFolderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(291, 2);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(39, 23);
            this.label2.TabIndex = 15;
            this.label2.Text = "pixels";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _emptyCache
            // 
            this._emptyCache.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._emptyCache.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._emptyCache.Location = new System.Drawing.Point(369, 69);
            this._emptyCache.Name = "_emptyCache";
            this._emptyCache.Size = new System.Drawing.Size(88, 25);
            this._emptyCache.TabIndex = 2;
            this._emptyCache.Text = "Empty Cache";
            this._emptyCache.Click += new System.EventHandler(this._emptyCache_Click);
            // 
            // _thumbnailHeight
            // 
            this._thumbnailHeight.Location = new System.Drawing.Point(229, 5);
            this._thumbnailHeight.Maximum = new System.Decimal(new int[] {
																			 500,
																			 0,
																			 0,
																			 0});
            this._thumbnailHeight.Minimum = new System.Decimal(new int[] {
																			 10,
																			 0,
																			 0,
																			 0});
            this._thumbnailHeight.Name = "_thumbnailHeight";
            this._thumbnailHeight.Size = new System.Drawing.Size(56, 21);
            this._thumbnailHeight.TabIndex = 14;
            this._thumbnailHeight.Value = new System.Decimal(new int[] {
																		   170,
																		   0,
																		   0,
																		   0});
            // 
            // _browseForCacheFolder
            // 
            this._browseForCacheFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._browseForCacheFolder.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._browseForCacheFolder.Location = new System.Drawing.Point(433, 38);
            this._browseForCacheFolder.Name = "_browseForCacheFolder";
            this._browseForCacheFolder.Size = new System.Drawing.Size(24, 21);
            this._browseForCacheFolder.TabIndex = 3;
            this._browseForCacheFolder.Text = "...";
            this._browseForCacheFolder.Click += new System.EventHandler(this._browseForCacheFolder_Click);
            // 
            // _thumbnailWidth
            // 
            this._thumbnailWidth.Location = new System.Drawing.Point(163, 5);
            this._thumbnailWidth.Maximum = new System.Decimal(new int[] {
																			500,
																			0,
																			0,
																			0});
            this._thumbnailWidth.Minimum = new System.Decimal(new int[] {
																			10,
																			0,
																			0,
																			0});
            this._thumbnailWidth.Name = "_thumbnailWidth";
            this._thumbnailWidth.Size = new System.Drawing.Size(56, 21);
            this._thumbnailWidth.TabIndex = 13;
            this._thumbnailWidth.Value = new System.Decimal(new int[] {
																		  170,
																		  0,
																		  0,
																		  0});
            // 
            // _cacheSizeLabel
            // 
            this._cacheSizeLabel.Location = new System.Drawing.Point(3, 70);
            this._cacheSizeLabel.Name = "_cacheSizeLabel";
            this._cacheSizeLabel.Size = new System.Drawing.Size(128, 23);
            this._cacheSizeLabel.TabIndex = 4;
            this._cacheSizeLabel.Text = "Thumbnail Cache Size:";
            this._cacheSizeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(3, 2);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(160, 23);
            this.label3.TabIndex = 12;
            this.label3.Text = "Thumbnail dimensions (w x h):";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cacheSize
            // 
            this._cacheSize.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._cacheSize.Location = new System.Drawing.Point(131, 70);
            this._cacheSize.Name = "_cacheSize";
            this._cacheSize.Size = new System.Drawing.Size(232, 23);
            this._cacheSize.TabIndex = 5;
            this._cacheSize.Text = "0 bytes";
            this._cacheSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _showThumbnails
            // 
            this._showThumbnails.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._showThumbnails.Location = new System.Drawing.Point(16, 20);
            this._showThumbnails.Name = "_showThumbnails";
            this._showThumbnails.Size = new System.Drawing.Size(472, 24);
            this._showThumbnails.TabIndex = 6;
            this._showThumbnails.Text = "Show thumbnails when images in the processing list are selected";
            this._showThumbnails.CheckedChanged += new System.EventHandler(this._showThumbnails_CheckedChanged);
            // 
            // _clearCacheFolderOnExit
            // 
            this._clearCacheFolderOnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._clearCacheFolderOnExit.AutoSize = true;
            this._clearCacheFolderOnExit.Location = new System.Drawing.Point(236, 102);
            this._clearCacheFolderOnExit.Name = "_clearCacheFolderOnExit";
            this._clearCacheFolderOnExit.Size = new System.Drawing.Size(221, 17);
            this._clearCacheFolderOnExit.TabIndex = 17;
            this._clearCacheFolderOnExit.Text = "Empty cache when the application closes";
            this._clearCacheFolderOnExit.UseVisualStyleBackColor = true;
            // 
            // GeneralOptionsPanel
            // 
            this.Controls.Add(this._startupGroup);
            this.Controls.Add(this._cacheGroup);
            this.HeaderText = "General";
            this.Name = "GeneralOptionsPanel";
            this.Size = new System.Drawing.Size(512, 456);
            this.Controls.SetChildIndex(this._cacheGroup, 0);
            this.Controls.SetChildIndex(this._startupGroup, 0);
            this._startupGroup.ResumeLayout(false);
            this._cacheGroup.ResumeLayout(false);
            this._thumbnailsPanel.ResumeLayout(false);
            this._thumbnailsPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._thumbnailHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._thumbnailWidth)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

		#region Event handlers

		/// <summary>
		/// Deletes each top-level file in the loaded cache folder and records any file that fails
		/// without stopping. If the folder itself can't be listed, nothing is deleted and no
		/// message appears.
		/// </summary>
		private void _emptyCache_Click(object sender, System.EventArgs e)
		{
			bool fail = false;
			try
			{
				string[] files = Directory.GetFiles( _currentCacheFolderPath );
				foreach( string file in files )
				{
					try
					{
						File.Delete( file );
					}
					catch( Exception )
					{
						fail = true;
					}
				}
			}
			catch( Exception )
			{
			}

			// Refreshes the size label before the warning, so the dialog appears over the updated
			// total.
			UpdateCacheSize();

			if( fail == true )
			{
				MessageBox.Show( "Some files in the cache could not be deleted (they may be in use).", "Cache", 
					MessageBoxButtons.OK, MessageBoxIcon.Information );
			}

		}

		/// <summary>
		/// Sums top-level files only, so files of 1,024 and 2,048 bytes show the text for 3,072;
		/// any error shows the text for 0.
		/// </summary>
		private void UpdateCacheSize()
		{
			try
			{
				string[] files = Directory.GetFiles( _currentCacheFolderPath );
				long totalSize = 0L;
				foreach( string file in files )
				{
					FileInfo fileInfo = new FileInfo( file );
					totalSize += fileInfo.Length;
				}
				_cacheSize.Text = FileUtils.MakeFileSizeText( totalSize );
			}
			catch( Exception )
			{
				_cacheSize.Text = FileUtils.MakeFileSizeText( 0L );
			}
		}

		private void _showThumbnails_CheckedChanged(object sender, System.EventArgs e)
		{
			SetControlsEnabledState();
		}

		/// <summary>
		/// Disabling the panel disables every control inside it, so they follow the Show thumbnails
		/// checkbox.
		/// </summary>
		private void SetControlsEnabledState()
		{
			_thumbnailsPanel.Enabled = _showThumbnails.Checked;
		}

		/// <summary>
		/// Cancelling leaves the text unchanged; a chosen path is checked only when
		/// ValidateSettings runs.
		/// </summary>
		private void _browseForCacheFolder_Click(object sender, System.EventArgs e)
		{
			FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
			folderBrowserDialog.Description = "Select a folder to use as the thumbnail cache";
			folderBrowserDialog.ShowNewFolderButton = true;
			if( folderBrowserDialog.ShowDialog() == DialogResult.OK )
			{
				_cacheFolderPath.Text = folderBrowserDialog.SelectedPath;
			}
		}
		#endregion
	}
}
