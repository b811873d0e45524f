/*
 * Shows an image's size and its EXIF tags as two-column rows in a details list. ShowProperties
 * stores the bitmap, loads the tag metadata table and rebuilds the list. Each tag's raw value is
 * reshaped by its metadata before display: exposure becomes a fraction, dates are formatted, coded
 * values are looked up and units are appended. Rows are posted to the UI thread through
 * BeginInvoke, so the control's handle must exist before ShowProperties is called.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using GalsaDex.Framework.Imaging.Exif;
using GalsaDex.Framework.Imaging.IO;

namespace GalsaDex.Framework.Controls.UserControls
{
	public class ExifPropertyList : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ListView _info;
		private System.Windows.Forms.ColumnHeader _infoItemHeader;
		private System.Windows.Forms.ColumnHeader _infoValueHeader;
		/// <summary>
		/// Holds the last bitmap passed to ShowProperties; Dispose disposes it, but a bitmap it
		/// replaces is left to the caller.
		/// </summary>
		private Bitmap _bitmap = null;
		private ExifMetadata _exifMetadata = new ExifMetadata();
		private SupportedFormats _supportedFormats = new SupportedFormats();
		
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ExifPropertyList()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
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
					components.Dispose();

				if (_bitmap != null)
				{
					_bitmap.Dispose();
					_bitmap = null;
				}
			}
			base.Dispose( disposing );
		}
		#endregion Dispose

		#region Public Methods
		public void	ShowProperties(Bitmap bitmap)
		{
			_bitmap = bitmap;
			_exifMetadata.Load();
			ShowFileInfomationThread();
		}
		#endregion Public Methods

		#region Implementation Methods
		private delegate void AddInfoItemDelegate(string text, string value, bool bold);

		private void ShowFileInfomationThread()
		{
			// Clearing happens at once on the calling thread, while the rows added below are
			// posted and appear later, in the order they were queued.
			this._info.Items.Clear();

			if (_bitmap != null)
			{
				AddInfoItemInUIThread("Image Information", "", true);
				AddInfoItemInUIThread("Dimensions:", _bitmap.Width.ToString() + " x " + _bitmap.Height.ToString(), false);
				// A row with empty text acts as a blank spacer line before the EXIF section.
				AddInfoItemInUIThread("", "", false);
				
				ExifPropertyTagValue[] exifPropertyTagValues = ExifProperties.GetAllImagePropertiesForDisplay(_bitmap);
				
				if (exifPropertyTagValues.Length > 0)
				{
					AddInfoItemInUIThread("EXIF Information", "", true);
					
					foreach (ExifPropertyTagValue exifPropertyTagValue in exifPropertyTagValues)
					{	
						string key = exifPropertyTagValue.Tag.ToString();
						string displayValue = exifPropertyTagValue.Value;
					
						ExifTagMetadata metadata = _exifMetadata.FindTagMetadataById((int)exifPropertyTagValue.Tag);
						
						if (metadata != null)
						{
							// The metadata name replaces the raw tag name only when it is
							// non-empty; a tag with no metadata keeps both its raw name and its
							// raw value.
							if (metadata.Name.Length > 0)
								key = metadata.Name;

							if (exifPropertyTagValue.Tag == ExifPropertyTags.ExifExposureTime)
							{
								try
								{
									float value = float.Parse(displayValue);
									// Exposure becomes a shutter fraction: 0.004 gives 1/0.004 =
									// 250 and so "1/250". If parsing fails, the raw value is kept.
									int inverse = (int)Math.Round(1/value);
									displayValue = "1/" + inverse.ToString();
								}
								catch
								{

								}
							}
							
							if (metadata.Type == "DateTime")
							{
								DateTime dt = ExifProperties.FormatExifDateTime(displayValue);
								displayValue = dt.ToShortDateString() + " " + dt.ToShortTimeString();
							}

							if (metadata.HasValueOptions)
								displayValue = metadata.LookUpValueOption(displayValue);

							// Units are applied last, after any option lookup, so the looked-up
							// text gets the suffix.
							if (metadata.Units.Length > 0)
								displayValue = displayValue + " " + metadata.Units;
						}

						AddInfoItemInUIThread(key, displayValue, false);
					}
				}
			}
			else
			{
				this._info.Items.Clear();
			}
		}

		private void AddInfoItem(string text, string value, bool bold)
		{
			// A null value is treated as empty, and an empty value adds no sub-item, so header and
			// spacer rows leave the Value column blank.
			if (value == null)
				value = "";

			if (text != null && _info != null)
			{
				ListViewItem listViewItem = new ListViewItem(text);

				if (bold)
					listViewItem.Font = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));

			
				if (value.Length > 0)
					listViewItem.SubItems.Add(value);

				_info.Items.Add(listViewItem);
			}
		}

		private void AddInfoItemInUIThread(string text, string value, bool bold)
		{
			AddInfoItemDelegate addItem = new AddInfoItemDelegate(AddInfoItem);
			// BeginInvoke queues AddInfoItem on the thread that owns the control and returns
			// without waiting for it to run.
			this.BeginInvoke(addItem, new object[] {text, value, bold});
		}
		#endregion Implementation Methods

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._info = new System.Windows.Forms.ListView();
			this._infoItemHeader = new System.Windows.Forms.ColumnHeader();
			this._infoValueHeader = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// _info
			// 
			this._info.BackColor = System.Drawing.SystemColors.Info;
			this._info.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					this._infoItemHeader,
																					this._infoValueHeader});
			this._info.Dock = System.Windows.Forms.DockStyle.Fill;
			this._info.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._info.FullRowSelect = true;
			this._info.Location = new System.Drawing.Point(0, 0);
			this._info.Name = "_info";
			this._info.Size = new System.Drawing.Size(208, 544);
			this._info.TabIndex = 1;
			this._info.UseCompatibleStateImageBehavior = false;
			this._info.View = System.Windows.Forms.View.Details;
			this._info.Resize += new System.EventHandler(this._info_Resize);
			// 
			// _infoItemHeader
			// 
			this._infoItemHeader.Text = "Item";
			this._infoItemHeader.Width = 130;
			// 
			// _infoValueHeader
			// 
			this._infoValueHeader.Text = "Value";
			this._infoValueHeader.Width = 120;
			// 
			// ExifPropertyList
			// 
			this.Controls.Add(this._info);
			this.Name = "ExifPropertyList";
			this.Size = new System.Drawing.Size(208, 544);
			this.Load += new System.EventHandler(this.ExifPropertyList_Load);
			this.ResumeLayout(false);

		}
		#endregion Component Designer generated code

		private void ExifPropertyList_Load(object sender, System.EventArgs e)
		{
		
		}

		private void _info_Resize(object sender, System.EventArgs e)
		{
			// The Value column takes the width the Item column leaves, less 25. With the designer
			// width of 208 and an Item width of 130, that is 53. If the result is not positive,
			// the column is left unchanged.
			int newWidth = _info.Width - _info.Columns[0].Width - 25;

			if (newWidth > 0)
				_info.Columns[1].Width = newWidth;
		}
	}
}
