/*
 * Hosts an IWizard in a fixed dialog. Back, Next and Cancel go to the wizard, and the page it
 * answers with is shown through ShowPage. ShowPage swaps the page's control into the panel,
 * refreshes the title, instructions and buttons, then raises WizardPageChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GalsaDex.Framework.Controls.Events;
using GalsaDex.Framework.Interfaces.Controls;
using GalsaDex.Framework.Interfaces.Controls.Delegates;

namespace GalsaDex.Framework.Controls.Forms
{
	/// <summary>
	/// Shows a wizard's pages one at a time with Back, Next (Finish on the last page) and Cancel.
	/// The wizard chooses the pages; it finishes with OK when Next returns no page, and an
	/// exception from Next is shown as a message while the page stays.
	/// </summary>
	public class WizardContainer : Form, IWizardContainer
	{
		private IWizard _wizard;
		private IWizardPage _currentPage = null;
		/// <summary>
		/// Passed to each page through UpdateFont every time that page is shown, not only to the
		/// form's own controls.
		/// </summary>
		private Font _font;
		private Label _title = new Label { Name = "_title", Location = new Point(12, 8), Size = new Size(576, 20) };
		private Label _instructions = new Label { Name = "_instructions", Location = new Point(12, 30), Size = new Size(576, 32) };
		private Panel _pagePanel = new Panel { Name = "_pagePanel", Location = new Point(12, 66), Size = new Size(576, 232) };
		private Label _message = new Label { Name = "_message", Location = new Point(12, 302), Size = new Size(576, 32), ForeColor = Color.Red };
		private Button _back = new Button { Name = "_back", Text = "< Back", Location = new Point(351, 340) };
		private Button _next = new Button { Name = "_next", Location = new Point(432, 340) };
		private Button _cancel = new Button { Name = "_cancel", Text = "Cancel", Location = new Point(513, 340) };

		public event WizardPageChangedEventHandler WizardPageChanged;

		public WizardContainer(IWizard wizard, Font font)
		{
			_wizard = wizard;
			_font = font;
			Font = font;
			Text = wizard.Name;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = MinimizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(600, 374);
			_title.Font = new Font(font, FontStyle.Bold);
			Controls.AddRange(new Control[] { _title, _instructions, _pagePanel, _message, _back, _next, _cancel });
			// Escape clicks the Cancel button, so the wizard's CancelPressed runs just as for a
			// mouse click.
			CancelButton = _cancel;
			_back.Click += delegate { MoveBack(); };
			_next.Click += delegate { MoveNext(); };
			_cancel.Click += delegate { Cancel(); };

			// Initialise runs before the first page is asked for, so the wizard can use the
			// container from the start.
			_wizard.Initialise(this);
			ShowPage(_wizard.GetFirstPage());
		}

		public IWizard Wizard
		{
			get { return _wizard; }
		}

		public IWizardPage CurrentPage
		{
			get { return _currentPage; }
		}

		/// <summary>
		/// ShowPage leaves Next's enabled state alone, so a wizard that disables it must enable it
		/// again itself.
		/// </summary>
		public bool NextButtonEnabled
		{
			get { return _next.Enabled; }
			set { _next.Enabled = value; }
		}

		/// <summary>
		/// ShowPage resets this on every page change, from whether the new page is the wizard's
		/// first.
		/// </summary>
		public bool BackButtonEnabled
		{
			get { return _back.Enabled; }
			set { _back.Enabled = value; }
		}

		public bool CancelButtonEnabled
		{
			get { return _cancel.Enabled; }
			set { _cancel.Enabled = value; }
		}

		public Form WindowsForm
		{
			get { return this; }
		}

		public Icon TitleBarIcon
		{
			get { return Icon; }
			set { Icon = value; }
		}

		public void MoveNext()
		{
			IWizardPage next;
			try
			{
				next = _wizard.NextPressed(_currentPage);
			}
			catch (Exception ex)
			{
				// The error shows in the red message row while the current page and its inputs
				// stay.
				_message.Text = ex.Message;
				return;
			}

			// No next page means the wizard is done; setting DialogResult to OK closes a dialog
			// shown modally.
			if (next == null)
				DialogResult = DialogResult.OK;
			else
				ShowPage(next);
		}

		public void MoveBack()
		{
			IWizardPage previous = _wizard.BackPressed(_currentPage);
			if (previous != null)
				ShowPage(previous);
		}

		public void Cancel()
		{
			// The wizard is told, with the page the user was on, before the dialog closes.
			_wizard.CancelPressed(_currentPage);
			DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// The wizard keeps its pages for the next run, so a page is only taken out of the panel,
		/// never disposed with the form.
		/// </summary>
		private void ShowPage(IWizardPage page)
		{
			IWizardPage previous = _currentPage;
			_currentPage = page;
			// Clear only removes the previous page's control from the panel; the page keeps it for
			// later use.
			_pagePanel.Controls.Clear();
			// Set on each showing, so a page kept from an earlier run takes the current font.
			page.UpdateFont(_font);
			page.PageControls.Location = Point.Empty;
			_pagePanel.Controls.Add(page.PageControls);
			_title.Text = page.Title;
			_instructions.Text = page.Instructions;
			_message.Text = "";
			_back.Enabled = !_wizard.IsFirstPage(page);
			_next.Text = _wizard.IsLastPage(page) ? "Finish" : "Next >";

			// The previous page is null for the page shown from the constructor.
			if (WizardPageChanged != null)
				WizardPageChanged(this, new WizardPageChangedEventArgs(page, previous));
		}

		protected override void Dispose(bool disposing)
		{
			// Clearing first takes the current page's control out of the form, so base.Dispose,
			// which disposes child controls, does not reach it.
			if (disposing)
				_pagePanel.Controls.Clear();
			base.Dispose(disposing);
		}
	}
}
