/*
 * Stacks collapsible groups vertically inside a user control. AddGroup subscribes to each group's
 * Expanded and Collapsed events, sets its width to the container's and adds it to both the ordered
 * list and Controls. On load, or when a group changes height, the groups after it are moved in
 * list order and the container's height is reset to fit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GalsaDex.Framework.Controls.UserControls
{
	public partial class CollapsibleGroupContainer : UserControl
	{
		public new bool CanFocus
		{
			get
			{
				return true;
			}
		}

		public Hashtable Categories
		{
			get
			{
				return _categories;
			}
		}

		public Dictionary<string, List<Control>> ControlsCache
		{
			get
			{
				return _controls;
			}
		}

		#region Private Fields

		/// <summary>
		/// Groups in the order they were added; this order, not the Controls order, decides
		/// stacking.
		/// </summary>
		private ArrayList _groups = new ArrayList();
		private int _spacing = 5;
		private Hashtable _categories = new Hashtable();
		private Dictionary<string, List<Control>> _controls = new Dictionary<string, List<Control>>();

		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		public CollapsibleGroupContainer()
		{
			InitializeComponent();

			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.UserPaint, true);
		}

		#region Public Methods

		public void AddGroup(CollapsibleGroup group)
		{
			group.Expanded += new EventHandler(group_Expanded);
			group.Collapsed += new EventHandler(group_Collapsed);
			group.Left = 0;
			// Width is copied at add time; the Right anchor keeps it following later resizes.
			group.Width = this.Width;
			group.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

			_groups.Add(group);

			this.Controls.Add(group);
		}

		#endregion

		#region Private Methods

		private void RefreshGroupPositions()
		{
			RefreshGroupPositions(null);
		}

		/// <summary>
		/// The start group keeps its own Location; only later groups move. Example: start at Y=0
		/// with height 40 and spacing 5, so the next goes to Y=45; if that one is 30 high, the
		/// container height becomes 80.
		/// </summary>
		private void RefreshGroupPositions(CollapsibleGroup group)
		{
			if (group == null)
			{
				if (_groups.Count > 0)
				{
					group = (CollapsibleGroup)_groups[0];
				}
			}

			if (group != null)
			{
				// A group missing from the list gives IndexOf -1, so every listed group is
				// restacked below it.
				int groupIndex = _groups.IndexOf(group) + 1;
				Point nextPosition = new Point(0, group.Location.Y + group.Height + _spacing);
				for (int i = groupIndex; i < _groups.Count; i++)
				{
					CollapsibleGroup nextGroup = (CollapsibleGroup)_groups[i];
					nextGroup.Location = nextPosition;

					nextPosition = new Point(0, nextGroup.Location.Y + nextGroup.Height + _spacing);
				}
				// The height includes one trailing spacing gap after the last group.
				this.Size = new Size(this.Width, nextPosition.Y);
			}
		}

		#endregion

		#region Event Handlers

		private void group_Expanded(object sender, EventArgs e)
		{
			RefreshGroupPositions((CollapsibleGroup)sender);
		}

		private void group_Collapsed(object sender, EventArgs e)
		{
			RefreshGroupPositions((CollapsibleGroup)sender);
		}

		/// <summary>
		/// Control has loaded so we need to refresh the groups
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CollapsibleGroupContainer_Load(object sender, EventArgs e)
		{
			RefreshGroupPositions();
		}

		#endregion
	}
}
