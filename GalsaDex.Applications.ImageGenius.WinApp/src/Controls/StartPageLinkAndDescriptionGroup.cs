/*
 * A user control that stacks link-and-description items vertically in a scrolling panel inside a
 * captioned group box, with a header panel above them. AddControlToScrollArea places each item at
 * a running top offset, sizes it by whether it has a description, and moves the offset down by the
 * item's height plus the spacing. ClearScrollableArea removes the items and resets that offset, so
 * call it before rebuilding the list.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GalsaDex.Applications.ImageGenius.WinApp.Controls
{
	public class StartPageLinkAndDescriptionGroup : System.Windows.Forms.UserControl
	{
		#region Designer
		private System.Windows.Forms.GroupBox _group;
		private System.Windows.Forms.Panel _controlsContainer;
		private System.Windows.Forms.Panel _headerPanel;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion Designer
		#region Construction

		public StartPageLinkAndDescriptionGroup()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		#endregion Construction

		#region Properties
		
		/// <summary>
		/// Text is forwarded to the group box, so the caption shown on screen is the group's text
		/// rather than the user control's own.
		/// </summary>
		public override System.String Text 
		{
			get 
			{
				return _group.Text;
			}
			set 
			{
				_group.Text = value;
			}
		}


		/// <summary>
		/// Gives callers the panel docked above the scroll area, so they can put their own controls
		/// there.
		/// </summary>
		public Panel HeaderArea
		{
			get
			{
				return _headerPanel;
			}
		}

		/// <summary>
		/// The height and spacing values are read only when an item is added, so changing them
		/// later does not resize or move items that are already placed.
		/// </summary>
		private int _itemWithDescriptionHeight = 100;

		public int ItemWithDescriptionHeight
		{
			get
			{
				return _itemWithDescriptionHeight;
			}
			set
			{
				_itemWithDescriptionHeight = value;
			}
		}

		private int _itemWithoutDescriptionHeight = 32;

		public int ItemWithoutDescriptionHeight
		{
			get
			{
				return _itemWithoutDescriptionHeight;
			}
			set
			{
				_itemWithoutDescriptionHeight = value;
			}
		}

		private int _itemSpacing = 10;

		public int ItemSpacing
		{
			get
			{
				return _itemSpacing;
			}
			set
			{
				_itemSpacing = value;
			}
		}
		#endregion Properties
		
		#region Methods
		#region Public Methods

		/// <summary>
		/// Running layout cursor: the top of the next item, starting 4 pixels below the panel's top
		/// edge.
		/// </summary>
		private int _nextItemTop = 4;
		private int _lastItemBottom = 0;

		public void ClearScrollableArea()
		{
			_controlsContainer.Controls.Clear();
			// This is reset to the same starting value, so a rebuilt list lines up exactly like
			// the first one.
			_nextItemTop = 4;
			_lastItemBottom = 0;
		}


		public void AddControlToScrollArea (StartPageLinkAndDescription control)
		{
			// Anchoring on both sides makes each item stretch with the panel when it is resized.
			control.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			control.Location = new Point(16, _nextItemTop);


			// Each item is 32 pixels narrower than the panel, leaving a 16-pixel margin on each
			// side; with the designer width of 314, items are 282 wide.
			if ( control.Description.Length > 0 )
				control.Size = new Size(_controlsContainer.Width - 32, _itemWithDescriptionHeight);
			else
				control.Size = new Size(_controlsContainer.Width - 32, _itemWithoutDescriptionHeight);
			
			// Example: the first item with a description sits at top 4 with height 100, so with
			// spacing 10 the next item starts at 114.
			_nextItemTop += control.Height + _itemSpacing;
			_lastItemBottom = control.Top + control.Height;
	
			_controlsContainer.Controls.Add(control);
		}

		#endregion Public Methods

		#region Protection Methods
		#region IDispose
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion IDispose

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._group = new System.Windows.Forms.GroupBox();
			this._controlsContainer = new System.Windows.Forms.Panel();
			this._headerPanel = new System.Windows.Forms.Panel();
			this._group.SuspendLayout();
			this.SuspendLayout();
			// 
			// _group
			// 
			this._group.Controls.Add(this._controlsContainer);
			this._group.Controls.Add(this._headerPanel);
			this._group.Dock = System.Windows.Forms.DockStyle.Fill;
			this._group.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._group.Location = new System.Drawing.Point(0, 0);
			this._group.Name = "_group";
			this._group.Size = new System.Drawing.Size(320, 336);
			this._group.TabIndex = 0;
			this._group.TabStop = false;
			this._group.Text = "groupBox1";
			// 
			// _controlsContainer
			// 
			this._controlsContainer.AutoScroll = true;
			this._controlsContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this._controlsContainer.Location = new System.Drawing.Point(3, 48);
			this._controlsContainer.Name = "_controlsContainer";
			this._controlsContainer.Size = new System.Drawing.Size(314, 285);
			this._controlsContainer.TabIndex = 1;
			// 
			// _headerPanel
			// 
			this._headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this._headerPanel.Location = new System.Drawing.Point(3, 16);
			this._headerPanel.Name = "_headerPanel";
			this._headerPanel.Size = new System.Drawing.Size(314, 32);
			this._headerPanel.TabIndex = 2;
			// 
			// StartPageLinkAndDescriptionGroup
			// 
			this.Controls.Add(this._group);
			this.Name = "StartPageLinkAndDescriptionGroup";
			this.Size = new System.Drawing.Size(320, 336);
			this._group.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion Component Designer generated code
		#endregion Protection Methods
		#endregion Methods
	}


}
