// Stand-in for the Crownwood Magic Library's tab control (Crownwood.Magic.Controls.TabControl and
// TabPage), written from what ImageGenius's main window calls, on plain WinForms: a strip of tab
// buttons, with a close button at its right, above the selected page. The close button only raises
// ClosePressed; the caller removes the page.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Crownwood.Magic.Common;

namespace Crownwood.Magic.Controls
{
	public class TabControl : Panel
	{
		public enum VisualAppearance
		{
			MultiDocument
		}

		public event EventHandler ClosePressed;
		public event EventHandler SelectionChanged;

		internal ToolStrip Strip = new ToolStrip();
		private TabPage _selected;

		public TabControl()
		{
			TabPages = new TabPageCollection(this);
			ToolStripButton close = new ToolStripButton("\u00d7");
			close.Alignment = ToolStripItemAlignment.Right;
			close.Click += delegate { ClosePressed?.Invoke(this, EventArgs.Empty); };
			Strip.Items.Add(close);
			Strip.GripStyle = ToolStripGripStyle.Hidden;
			Strip.Dock = DockStyle.Top;
			Controls.Add(Strip);
		}

		public TabPageCollection TabPages { get; private set; }

		// One look is drawn whatever the appearance and style.
		public VisualAppearance Appearance { get; set; }
		public VisualStyle Style { get; set; }
		public bool IDEPixelArea { get; set; }

		public bool IDEPixelBorder
		{
			get { return BorderStyle == BorderStyle.FixedSingle; }
			set { BorderStyle = value ? BorderStyle.FixedSingle : BorderStyle.None; }
		}

		public TabPage SelectedTab
		{
			get { return _selected; }
		}

		public int SelectedIndex
		{
			get { return TabPages.List.IndexOf(_selected); }
		}

		internal void ShowPage(TabPage page)
		{
			if (page != _selected)
			{
				_selected = page;
				foreach (TabPage p in TabPages.List)
				{
					p.Visible = p.Button.Checked = p == page;
				}
				SelectionChanged?.Invoke(this, EventArgs.Empty);
			}
		}
	}

	public class TabPageCollection : IEnumerable
	{
		internal List<TabPage> List = new List<TabPage>();
		private TabControl _owner;

		internal TabPageCollection(TabControl owner)
		{
			_owner = owner;
		}

		public TabPage this[int index]
		{
			get { return List[index]; }
		}

		/// <summary>
		/// Adds the page after the others; it is selected only when it is the first.
		/// </summary>
		public TabPage Add(TabPage page)
		{
			List.Add(page);
			page.Visible = false;
			_owner.Controls.Add(page);
			_owner.Controls.SetChildIndex(page, 0);
			_owner.Strip.Items.Insert(List.Count - 1, page.Button);
			if (List.Count == 1)
			{
				_owner.ShowPage(page);
			}
			return page;
		}

		/// <summary>
		/// Removes the page; when it was selected, the page that takes its place (or the new last
		/// one) is selected.
		/// </summary>
		public void Remove(TabPage page)
		{
			int index = List.IndexOf(page);
			List.Remove(page);
			_owner.Controls.Remove(page);
			_owner.Strip.Items.Remove(page.Button);
			if (page == _owner.SelectedTab)
			{
				_owner.ShowPage(List.Count == 0 ? null : List[Math.Min(index, List.Count - 1)]);
			}
		}

		public IEnumerator GetEnumerator()
		{
			return List.GetEnumerator();
		}
	}

	public class TabPage : Panel
	{
		internal ToolStripButton Button = new ToolStripButton();

		public TabPage(string title, Control control)
		{
			Title = title;
			Dock = DockStyle.Fill;
			control.Dock = DockStyle.Fill;
			Controls.Add(control);
			Button.Click += delegate { Selected = true; };
		}

		public string Title
		{
			get { return Button.Text; }
			set { Button.Text = value; }
		}

		public bool Selected
		{
			get { return Parent is TabControl owner && owner.SelectedTab == this; }
			set
			{
				if (value)
				{
					((TabControl)Parent).ShowPage(this);
				}
			}
		}
	}
}
