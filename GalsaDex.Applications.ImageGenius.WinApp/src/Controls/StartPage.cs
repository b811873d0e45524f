using System;
using System.Drawing;
using System.Windows.Forms;
using GalsaDex.Framework.Common.Globalization;
using GalsaDex.Applications.ImageGenius.Interfaces;

namespace GalsaDex.Applications.ImageGenius.WinApp.Controls
{
	/// <summary>
	/// The first tab: a tile for each pipeline wizard on the left, a tile for each recently used
	/// pipeline file and an Open link on the right.
	/// </summary>
	public class StartPage : UserControl
	{
		private StartPageLinkAndDescriptionGroup _createNew = new StartPageLinkAndDescriptionGroup { Name = "_createNew", Dock = DockStyle.Fill };
		private StartPageLinkAndDescriptionGroup _openExisting = new StartPageLinkAndDescriptionGroup { Name = "_openExisting", Dock = DockStyle.Right, Width = 360 };
		private LinkLabel _openLink = new LinkLabel { Name = "_openLink", Location = new Point(16, 8), AutoSize = true };

		public event EventHandler OpenExistingLinkClicked;

		public StartPage()
		{
			BackColor = ControlPaint.LightLight(SystemColors.GradientInactiveCaption);
			// Mono's scrolling panels fail when squeezed to nothing, so the groups keep a usable size.
			MinimumSize = new Size(600, 300);
			Padding = new Padding(8);
			_openExisting.HeaderArea.Controls.Add(_openLink);
			_openLink.LinkClicked += delegate
			{
				if (OpenExistingLinkClicked != null)
					OpenExistingLinkClicked(this, EventArgs.Empty);
			};
			Controls.Add(_createNew);
			Controls.Add(_openExisting);
			ReloadInterfaceText();
		}

		/// <summary>
		/// The tile's Tag is the wizard.
		/// </summary>
		public StartPageLinkAndDescription AddCreateNewItem(IPipelineWizard wizard)
		{
			return AddItem(_createNew, wizard.Name, wizard.Description, wizard);
		}

		/// <summary>
		/// The tile's Tag is the pipeline file's path; its close box removes it from the list.
		/// </summary>
		public StartPageLinkAndDescription AddOpenExistingItem(string name, string description, string filePath)
		{
			StartPageLinkAndDescription item = AddItem(_openExisting, name, description ?? "", filePath);
			item.LinkAltText = filePath;
			item.ShowCloseBox = true;
			item.CloseBoxTooltipText = new GlobalizationUtils().GetText("Remove from this list");
			item.CloseBoxClicked += delegate { item.Parent.Controls.Remove(item); };
			return item;
		}

		public void ClearWizards()
		{
			_createNew.ClearScrollableArea();
		}

		public void ClearOpenExistingItems()
		{
			_openExisting.ClearScrollableArea();
		}

		public void UpdateFont(Font font)
		{
			Font = font;
		}

		public void ReloadInterfaceText()
		{
			GlobalizationUtils gu = new GlobalizationUtils();
			_createNew.Text = gu.GetText("Create a New Pipeline");
			_openExisting.Text = gu.GetText("Open an Existing Pipeline");
			_openLink.Text = gu.GetText("Open a pipeline file...");
		}

		private StartPageLinkAndDescription AddItem(StartPageLinkAndDescriptionGroup group, string text, string description, object tag)
		{
			StartPageLinkAndDescription item = new StartPageLinkAndDescription();
			item.LinkText = text;
			item.Description = description;
			item.ShowCloseBox = false;
			item.Tag = tag;
			group.AddControlToScrollArea(item);
			return item;
		}
	}
}
