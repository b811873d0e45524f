/*
 * Shows three options pages one at a time, in a panel beside a list of their headers. Each page
 * loads the current settings when the dialog is built. OK asks every page to validate, in list
 * order. Only when none throws does it write every page back to the application's settings and
 * close. The pages are created once per dialog and swapped in and out of the page area, so edits
 * on a page that is hidden are kept.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GalsaDex.Applications.ImageGenius.Interfaces;
using GalsaDex.Applications.ImageGenius.WinApp.Controls;
using GalsaDex.Applications.ImageGenius.WinApp.Controls.Options;
using GalsaDex.Applications.ImageGenius.WinApp.Interfaces;

namespace GalsaDex.Applications.ImageGenius.WinApp.Forms
{
	/// <summary>
	/// The options pages, chosen from a list on the left. OK checks every page before any
	/// setting is changed: a page that rejects its values is shown with the reason and the dialog
	/// stays open. Cancel changes nothing.
	/// </summary>
	public class ApplicationOptionsDialog : Form
	{
		private IImageGeniusApplication _application;
		/// <summary>
		/// The list's rows are added in this array's order, so a row index is also the page's index
		/// in ShowPanel and Accept.
		/// </summary>
		private OptionsPanel[] _panels = { new GeneralOptionsPanel(), new PipelineOptionsPanel(), new AutoUpdateOptionsPanel() };
		private ListBox _pages = new ListBox { Name = "_pages", Location = new Point(8, 8), Size = new Size(140, 360), IntegralHeight = false };
		private Panel _pageArea = new Panel { Name = "_pageArea", Location = new Point(156, 8), Size = new Size(520, 360), AutoScroll = true };
		private Button _ok = new Button { Name = "_ok", Text = "OK", Location = new Point(520, 378) };
		private Button _cancel = new Button { Name = "_cancel", Text = "Cancel", Location = new Point(601, 378), DialogResult = DialogResult.Cancel };

		public ApplicationOptionsDialog(IImageGeniusApplication application)
		{
			_application = application;
			Text = "Options";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			ClientSize = new Size(684, 410);
			Controls.AddRange(new Control[] { _pages, _pageArea, _ok, _cancel });
			AcceptButton = _ok;
			CancelButton = _cancel;
			foreach (OptionsPanel panel in _panels)
			{
				((IOptionsPanel)panel).LoadSettings(application.Settings);
				panel.Dock = DockStyle.Fill;
				_pages.Items.Add(panel.HeaderText);
			}
			_pages.SelectedIndexChanged += delegate { ShowPanel(_pages.SelectedIndex); };
			// Setting the index after the handler is attached fires it, so the first page shows
			// when the dialog opens.
			_pages.SelectedIndex = 0;
			_ok.Click += delegate { Accept(); };
		}

		private void ShowPanel(int index)
		{
			// Clearing only takes the previous page out of the area; the page object lives on in
			// _panels with its edits.
			_pageArea.Controls.Clear();
			_pageArea.Controls.Add(_panels[index]);
		}

		private void Accept()
		{
			for (int i = 0; i < _panels.Length; i++)
			{
				try
				{
					((IOptionsPanel)_panels[i]).ValidateSettings();
				}
				catch (Exception e)
				{
					// Selecting the failing page's row shows that page through the
					// SelectedIndexChanged handler before the message appears.
					_pages.SelectedIndex = i;
					MessageBox.Show(this, e.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}
			foreach (OptionsPanel panel in _panels)
				((IOptionsPanel)panel).UpdateSettings(_application.Settings);
			// OK has no DialogResult of its own, so the form closes only here, after every page
			// has been written.
			DialogResult = DialogResult.OK;
		}
	}
}
