/*
 * A start-page tile: a filled panel holds an icon, a link, a description and a close picture, and
 * the padding around it shows the control's back colour as a border. Link and close clicks are
 * re-raised as the tile's own events with the tile as sender. The properties forward text,
 * tooltips and visibility straight to the child controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GalsaDex.Applications.ImageGenius.WinApp.Controls
{
	public class StartPageLinkAndDescription : System.Windows.Forms.UserControl	{
		private System.Windows.Forms.Label _description;
		private System.Windows.Forms.LinkLabel _link;
		private System.Windows.Forms.Panel _background;
		private System.Windows.Forms.ToolTip _toolTips;
		private System.Windows.Forms.PictureBox _close;
		private System.Windows.Forms.PictureBox _icon;
		private System.ComponentModel.IContainer components;

		#region Events
		public event EventHandler	LinkClicked;
		/// <summary>
		/// Listeners tell tiles apart by sender, since the args are empty.
		/// </summary>
		protected void OnLinkClicked()	{
			if (LinkClicked != null)
				LinkClicked(this, EventArgs.Empty);
		}
		public event EventHandler	CloseBoxClicked;
		protected void OnCloseBoxClicked()	{
			if (CloseBoxClicked != null)
				CloseBoxClicked(this, EventArgs.Empty);
		}
		#endregion

		#region Properties
		/// <summary>
		/// The border is the padding around the docked panel; at the default width of 1, a 288 by
		/// 62 control leaves a 286 by 60 panel.
		/// </summary>
		public int BorderWidth	{
			get { return DockPadding.All;	}
			set { DockPadding.All = value;	}
		}
		/// <summary>
		/// The panel covers everything inside the padding, so this back colour shows only as the
		/// border ring.
		/// </summary>
		public Color BorderColour	{
			get	{ return BackColor; }
			set	{ BackColor = value; }
		}

		public string LinkText	{
			get	{ return _link.Text; }
			set	{ _link.Text = value; }
		}
		/// <summary>
		/// The alt text is stored in the shared tooltip component rather than on the link, so
		/// reading it returns whatever that tooltip holds for the label.
		/// </summary>
		public string LinkAltText	{
			get { return _toolTips.GetToolTip(_link); }
			set { _toolTips.SetToolTip(_link, value); }
		}

		public string Description	{
			get	{ return _description.Text; }
			set	{ _description.Text = value; }
		}

		public bool ShowCloseBox {
			get	{ return _close.Visible; }
			set	{ _close.Visible = value; }
		}

		public string CloseBoxTooltipText	{
			get	{ return _toolTips.GetToolTip(_close); }
			set	{ _toolTips.SetToolTip(_close, value); }
		}

		public PictureBox Icon	{
			get	{ return _icon; }
			// Swapping the icon removes the old picture box from the panel and adds the new one.
			// The new box keeps its own location and size, because nothing is copied over from the
			// old one.
			set	{
				_background.Controls.Remove(_icon);
				_icon = value;
				_background.Controls.Add(_icon);
			}
		}
		#endregion
		
		#region Constructor and Dispose
		public StartPageLinkAndDescription()	{			
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		/// <summary>
		/// The tooltip belongs to components, so disposing it here releases the tooltip; the base
		/// call releases child controls.
		/// </summary>
		protected override void Dispose( bool disposing )	{
			if( disposing )	{
				if(components != null)	{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( StartPageLinkAndDescription ) );
			this._description = new System.Windows.Forms.Label();
			this._link = new System.Windows.Forms.LinkLabel();
			this._background = new System.Windows.Forms.Panel();
			this._icon = new System.Windows.Forms.PictureBox();
			this._close = new System.Windows.Forms.PictureBox();
			this._toolTips = new System.Windows.Forms.ToolTip( this.components );
			this._background.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._icon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._close)).BeginInit();
			this.SuspendLayout();
			// 
			// _description
			// 
			this._description.Anchor = (( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) 
				| System.Windows.Forms.AnchorStyles.Left ) 
				| System.Windows.Forms.AnchorStyles.Right;
			this._description.AutoEllipsis = true;
			this._description.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._description.ForeColor = System.Drawing.SystemColors.ControlDark;
			this._description.Location = new System.Drawing.Point(27, 24);
			this._description.Margin = new System.Windows.Forms.Padding(0);
			this._description.Name = "_description";
			this._description.Size = new System.Drawing.Size(254, 36);
			this._description.TabIndex = 3;
			this._description.Text = "Line1\r\nLine2";
			// 
			// _link
			// 
			this._link.Anchor = (( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) 
				| System.Windows.Forms.AnchorStyles.Right );
			this._link.AutoEllipsis = true;
			this._link.Cursor = System.Windows.Forms.Cursors.Default;
			this._link.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._link.Location = new System.Drawing.Point(27, 7);
			this._link.Name = "_link";
			this._link.Size = new System.Drawing.Size(235, 17);
			this._link.TabIndex = 2;
			this._link.TabStop = true;
			this._link.Text = "Link Text";
			this._toolTips.SetToolTip( this._link, "Alt Text" );
			this._link.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._link_LinkClicked);
			// 
			// _background
			// 
			this._background.BackColor = System.Drawing.Color.WhiteSmoke;
			this._background.Controls.Add( this._icon );
			this._background.Controls.Add( this._close );
			this._background.Controls.Add( this._description );
			this._background.Controls.Add( this._link );
			this._background.Dock = System.Windows.Forms.DockStyle.Fill;
			this._background.Location = new System.Drawing.Point(1, 1);
			this._background.Name = "_background";
			this._background.Size = new System.Drawing.Size(286, 60);
			this._background.TabIndex = 4;
			// 
			// _icon
			// 
			this._icon.Image = ((System.Drawing.Image)( resources.GetObject( "_icon.Image" ) ));
			this._icon.Location = new System.Drawing.Point(8, 6);
			this._icon.Name = "_icon";
			this._icon.Size = new System.Drawing.Size(16, 16);
			this._icon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this._icon.TabIndex = 5;
			this._icon.TabStop = false;
			// 
			// _close
			// 
			this._close.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this._close.Cursor = System.Windows.Forms.Cursors.Hand;
			this._close.Image = ((System.Drawing.Image)(resources.GetObject("_close.Image")));
			this._close.Location = new System.Drawing.Point(268, 4);
			this._close.Name = "_close";
			this._close.Size = new System.Drawing.Size(12, 11);
			this._close.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this._close.TabIndex = 4;
			this._close.TabStop = false;
			this._toolTips.SetToolTip(this._close, "Remove this item");
			this._close.Click += new System.EventHandler(this._close_Click);
			// 
			// StartPageLinkAndDescription
			// 
			this.BackColor = System.Drawing.Color.LightGray;
			this.Controls.Add( this._background );
			this.Name = "StartPageLinkAndDescription";
			this.Padding = new System.Windows.Forms.Padding(1);
			this.Size = new System.Drawing.Size(288, 62);
			this._background.ResumeLayout(false);
			this._background.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._icon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._close)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Which link area was clicked is dropped, so every click on the label becomes one
		/// parameterless LinkClicked.
		/// </summary>
		private void _link_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)	{
			OnLinkClicked();
		}

		/// <summary>
		/// Clicking the close picture only raises CloseBoxClicked; the tile does not hide or remove
		/// itself here.
		/// </summary>
		private void _close_Click(object sender, System.EventArgs e)	{
			OnCloseBoxClicked();
		}
	}
}
