// Stand-in for the Crownwood Magic Library's docking manager (Crownwood.Magic.Docking), written from
// what ImageGenius's main window calls, on plain WinForms. Each side a content is docked to gets a
// Zone: a panel docked to that side of the container, resized by a Splitter. A zone stacks its
// WindowContents, split by Splitters; a WindowContent shows a caption with a close button and, when
// it holds more than one visible content, a tab button for each at its foot. Contents are shown and
// hidden, and the layout (which contents are visible, their sides and sizes) is saved to and loaded
// from an XML file. There is no floating, auto-hiding or dragging of panels.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Crownwood.Magic.Common;

namespace Crownwood.Magic.Docking
{
	public enum State
	{
		DockLeft,
		DockRight,
		DockBottom
	}

	public class DockingManager
	{
		public delegate void ContentHandler(Content c, EventArgs cea);

		public event ContentHandler ContentShown;
		public event ContentHandler ContentHidden;

		private ContainerControl _container;
		private List<Zone> _zones = new List<Zone>();
		private Color _activeColor = SystemColors.ActiveCaption;
		private Color _activeTextColor = SystemColors.ActiveCaptionText;
		private Color _backColor = SystemColors.Control;
		private Color _resizeBarColor = SystemColors.Control;
		private Font _captionFont = Control.DefaultFont;

		// One look is drawn whatever the style.
		public DockingManager(ContainerControl container, VisualStyle vs)
		{
			_container = container;
			Contents = new ContentCollection();
		}

		public ContentCollection Contents { get; private set; }

		// Zones go just outside the inner control, or else just inside the outer one.
		public Control InnerControl { get; set; }
		public Control OuterControl { get; set; }

		public Color ActiveColor { get { return _activeColor; } set { _activeColor = value; Restyle(); } }
		public Color ActiveTextColor { get { return _activeTextColor; } set { _activeTextColor = value; Restyle(); } }
		public Color BackColor { get { return _backColor; } set { _backColor = value; Restyle(); } }
		public Color ResizeBarColor { get { return _resizeBarColor; } set { _resizeBarColor = value; Restyle(); } }
		public Font CaptionFont { get { return _captionFont; } set { _captionFont = value; Restyle(); } }

		/// <summary>
		/// Docks the content in a new window of a new zone on the given side.
		/// </summary>
		public WindowContent AddContentWithState(Content content, State state)
		{
			Zone zone = new Zone(this, state);
			_zones.Add(zone);
			Control.ControlCollection controls = _container.Controls;
			int index = InnerControl != null ? controls.GetChildIndex(InnerControl) + 1 : OuterControl != null ? controls.GetChildIndex(OuterControl) : 0;
			controls.Add(zone);
			controls.Add(zone.Bar);
			controls.SetChildIndex(zone, index);
			controls.SetChildIndex(zone.Bar, index);
			WindowContent window = new WindowContent(this, zone);
			zone.Windows.Add(window);
			window.Add(content);
			zone.Arrange();
			return window;
		}

		/// <summary>
		/// Docks the content in a new window at the given position in the zone's stack.
		/// </summary>
		public void AddContentToZone(Content content, Zone zone, int index)
		{
			WindowContent window = new WindowContent(this, zone);
			zone.Windows.Insert(index, window);
			window.Add(content);
			zone.Arrange();
		}

		/// <summary>
		/// Adds the content to the window as another tab.
		/// </summary>
		public void AddContentToWindowContent(Content content, WindowContent window)
		{
			window.Add(content);
			window.ParentZone.Arrange();
		}

		public void ShowContent(Content content)
		{
			content.Visible = true;
			content.Window.Selected = content;
			content.Window.ParentZone.Arrange();
			ContentShown?.Invoke(content, EventArgs.Empty);
		}

		public void HideContent(Content content)
		{
			content.Visible = false;
			content.Window.ParentZone.Arrange();
			ContentHidden?.Invoke(content, EventArgs.Empty);
		}

		/// <summary>
		/// Writes each docked content's title, visibility, side and size.
		/// </summary>
		public void SaveConfigToFile(string filename, Encoding encoding)
		{
			using (XmlTextWriter writer = new XmlTextWriter(filename, encoding))
			{
				writer.Formatting = Formatting.Indented;
				writer.WriteStartElement("DockingConfig");
				foreach (Content content in Contents.List)
				{
					if (content.Window != null)
					{
						writer.WriteStartElement("Content");
						writer.WriteAttributeString("Title", content.Title);
						writer.WriteAttributeString("Visible", XmlConvert.ToString(content.Visible));
						writer.WriteAttributeString("State", content.Window.ParentZone.State.ToString());
						writer.WriteAttributeString("Width", XmlConvert.ToString(content.DisplaySize.Width));
						writer.WriteAttributeString("Height", XmlConvert.ToString(content.DisplaySize.Height));
						writer.WriteEndElement();
					}
				}
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// Applies a saved layout to the docked contents of the same titles; others keep theirs.
		/// </summary>
		public void LoadConfigFromFile(string filename)
		{
			XmlDocument document = new XmlDocument();
			document.Load(filename);
			foreach (XmlElement element in document.DocumentElement.SelectNodes("Content"))
			{
				Content content = Contents.List.Find(c => c.Title == element.GetAttribute("Title") && c.Window != null);
				if (content != null)
				{
					content.Visible = XmlConvert.ToBoolean(element.GetAttribute("Visible"));
					content.DisplaySize = new Size(XmlConvert.ToInt32(element.GetAttribute("Width")), XmlConvert.ToInt32(element.GetAttribute("Height")));
					State state = (State)Enum.Parse(typeof(State), element.GetAttribute("State"));
					if (state != content.Window.ParentZone.State)
					{
						Zone old = content.Window.ParentZone;
						content.Window.Remove(content);
						Zone zone = _zones.Find(z => z.State == state);
						if (zone != null)
						{
							AddContentToZone(content, zone, zone.Windows.Count);
						}
						else
						{
							AddContentWithState(content, state);
						}
						old.Arrange();
					}
				}
			}
			Restyle();
		}

		private void Restyle()
		{
			foreach (Zone zone in _zones)
			{
				zone.Arrange();
			}
		}
	}

	public class ContentCollection
	{
		internal List<Content> List = new List<Content>();

		public Content Add(Control control, string title, ImageList imageList, int imageIndex)
		{
			Content content = new Content(control, title, imageList, imageIndex);
			List.Add(content);
			return content;
		}
	}

	public class Content
	{
		internal Control Control;
		internal WindowContent Window;
		internal ToolStripButton Button = new ToolStripButton();
		private string _title;
		private string _fullTitle;

		internal Content(Control control, string title, ImageList imageList, int imageIndex)
		{
			Control = control;
			_title = _fullTitle = title;
			if (imageList != null && imageIndex < imageList.Images.Count)
			{
				Button.Image = imageList.Images[imageIndex];
			}
			Button.Click += delegate
			{
				Window.Selected = this;
				Window.Arrange();
			};
		}

		public bool Visible { get; internal set; }

		// DisplaySize is the docked size and follows the splitters; the others are kept as given.
		public Size DisplaySize { get; set; }
		public Size FloatingSize { get; set; }
		public Size AutoHideSize { get; set; }

		// Title is shown on the tab button, FullTitle in the caption.
		public string Title { get { return _title; } set { _title = value; Window?.Arrange(); } }
		public string FullTitle { get { return _fullTitle; } set { _fullTitle = value; Window?.Arrange(); } }
	}

	public class Zone : Panel
	{
		internal State State { get; private set; }
		internal Splitter Bar = new Splitter();
		internal List<WindowContent> Windows = new List<WindowContent>();
		private DockingManager _manager;

		internal Zone(DockingManager manager, State state)
		{
			_manager = manager;
			State = state;
			Dock = Bar.Dock = state == State.DockLeft ? DockStyle.Left : state == State.DockRight ? DockStyle.Right : DockStyle.Bottom;
			Bar.SplitterMoved += delegate
			{
				foreach (WindowContent window in Windows)
				{
					foreach (Content content in window.Contents)
					{
						content.DisplaySize = Across ? new Size(content.DisplaySize.Width, Height) : new Size(Width, content.DisplaySize.Height);
					}
				}
			};
		}

		// A bottom zone lays its windows side by side; the side zones stack them.
		internal bool Across
		{
			get { return State == State.DockBottom; }
		}

		/// <summary>
		/// Lays out the windows that have a visible content, the last one filling the rest, and
		/// hides the zone when there is none.
		/// </summary>
		internal void Arrange()
		{
			SuspendLayout();
			Controls.Clear();
			foreach (WindowContent window in Windows)
			{
				window.Arrange();
			}
			List<WindowContent> shown = Windows.FindAll(w => w.Selected != null);
			// Docking goes from the last control added to the first, so the stack is added bottom up.
			for (int i = shown.Count - 1; i >= 0; i--)
			{
				WindowContent window = shown[i];
				if (i == shown.Count - 1)
				{
					window.Dock = DockStyle.Fill;
				}
				else
				{
					window.Dock = window.Bar.Dock = Across ? DockStyle.Left : DockStyle.Top;
					Size size = window.Selected.DisplaySize;
					if (Across)
					{
						window.Width = size.Width;
					}
					else
					{
						window.Height = size.Height;
					}
					window.Bar.BackColor = _manager.ResizeBarColor;
					Controls.Add(window.Bar);
				}
				Controls.Add(window);
			}
			Visible = Bar.Visible = shown.Count > 0;
			BackColor = _manager.BackColor;
			Bar.BackColor = _manager.ResizeBarColor;
			if (shown.Count > 0)
			{
				Size size = shown[0].Selected.DisplaySize;
				if (Across)
				{
					Height = size.Height;
				}
				else
				{
					Width = size.Width;
				}
			}
			ResumeLayout();
		}
	}

	public class WindowContent : Panel
	{
		internal List<Content> Contents = new List<Content>();
		internal Content Selected;
		internal Splitter Bar = new Splitter();
		private DockingManager _manager;
		private Label _caption = new Label();
		private Label _close = new Label();
		private ToolStrip _tabs = new ToolStrip();
		private bool _active;

		internal WindowContent(DockingManager manager, Zone zone)
		{
			_manager = manager;
			ParentZone = zone;
			_caption.Dock = DockStyle.Top;
			_caption.TextAlign = ContentAlignment.MiddleLeft;
			_close.Text = "\u00d7";
			_close.Dock = DockStyle.Right;
			_close.Width = 20;
			_close.TextAlign = ContentAlignment.MiddleCenter;
			_close.Click += delegate { _manager.HideContent(Selected); };
			_caption.Controls.Add(_close);
			_tabs.Dock = DockStyle.Bottom;
			_tabs.GripStyle = ToolStripGripStyle.Hidden;
			Controls.Add(_caption);
			Controls.Add(_tabs);
			Bar.SplitterMoved += delegate
			{
				foreach (Content content in Contents)
				{
					content.DisplaySize = ParentZone.Across ? new Size(Width, content.DisplaySize.Height) : new Size(content.DisplaySize.Width, Height);
				}
			};
		}

		public Zone ParentZone { get; private set; }

		internal void Add(Content content)
		{
			content.Window = this;
			content.Visible = true;
			// Stacked on a side, a content starts no lower than its control was designed.
			if (!ParentZone.Across)
			{
				content.DisplaySize = new Size(content.DisplaySize.Width, Math.Max(content.DisplaySize.Height, content.Control.Height));
			}
			content.Control.Dock = DockStyle.Fill;
			Contents.Add(content);
			Controls.Add(content.Control);
			Controls.SetChildIndex(content.Control, 0);
			_tabs.Items.Add(content.Button);
		}

		internal void Remove(Content content)
		{
			content.Window = null;
			Contents.Remove(content);
			Controls.Remove(content.Control);
			_tabs.Items.Remove(content.Button);
		}

		/// <summary>
		/// Shows the selected content (the first visible one if the selected one is hidden), its
		/// title in the caption, and the tab buttons when more than one content is visible.
		/// </summary>
		internal void Arrange()
		{
			if (Selected == null || !Selected.Visible || Selected.Window != this)
			{
				Selected = Contents.Find(c => c.Visible);
			}
			foreach (Content content in Contents)
			{
				content.Control.Visible = content == Selected;
				content.Button.Visible = content.Visible;
				content.Button.Checked = content == Selected;
				content.Button.Text = content.Title;
			}
			_tabs.Visible = Contents.FindAll(c => c.Visible).Count > 1;
			_caption.Text = Selected == null ? "" : Selected.FullTitle;
			_caption.Font = _manager.CaptionFont;
			_caption.Height = _manager.CaptionFont.Height + 6;
			_caption.BackColor = _active ? _manager.ActiveColor : _manager.BackColor;
			_caption.ForeColor = _active ? _manager.ActiveTextColor : SystemColors.ControlText;
		}

		// The caption takes the active colours while the focus is in the window.
		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter(e);
			_active = true;
			Arrange();
		}

		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave(e);
			_active = false;
			Arrange();
		}
	}
}
