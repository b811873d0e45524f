/*
 * Builds a file path in two pages: the first takes the folder and the second the file name, and
 * Next on the second page joins them into Path. Each page lists the same variable store with
 * descriptions and inserts the chosen variable's bracketed name at the caret. Cancel sets Path to
 * null.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GalsaDex.Framework.Interfaces.Controls;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;

namespace GalsaDex.Applications.ImageGenius.Wizards
{
	/// <summary>
	/// Builds a path in two pages, the folder and then the file name, each typed or made from the
	/// variables the runner sets for each image (inserted as [Name]). Path is the folder and the
	/// file name joined.
	/// </summary>
	public class PathBuilderWizard : IWizard
	{
		private PathBuilderPage _folderPage;
		private PathBuilderPage _fileNamePage;

		public PathBuilderWizard()
		{
			// A fresh application is created only for its variable store. Descriptions are
			// reloaded before the pages are built because each page copies names and descriptions
			// once, in its constructor.
			ImageGeniusApplication application = new ImageGeniusApplication();
			application.ReloadSystemVariableDescriptions();
			_folderPage = new PathBuilderPage("Folder", "Type the folder, or insert variables to make it from each image's details.", application.VariableStore);
			_fileNamePage = new PathBuilderPage("File Name", "Type the file name, or insert variables to make it from each image's details.", application.VariableStore);
		}

		public string Name { get { return "Path Builder"; } }
		public string Description { get { return "Builds a path from variables."; } }
		public string Path { get; private set; }

		public void Initialise(IWizardContainer container) { }
		public IWizardPage GetFirstPage() { return _folderPage; }
		public bool IsFirstPage(IWizardPage page) { return page == _folderPage; }
		public bool IsLastPage(IWizardPage page) { return page == _fileNamePage; }
		/// <summary>
		/// Only the second page can go back, so the folder page is always the answer.
		/// </summary>
		public IWizardPage BackPressed(IWizardPage currentPage) { return _folderPage; }
		public void CancelPressed(IWizardPage currentPage) { Path = null; }

		public IWizardPage NextPressed(IWizardPage currentPage)
		{
			if (currentPage == _folderPage)
				return _fileNamePage;
			// Value is trimmed, so a name made only of spaces is rejected too. Throwing leaves
			// Path unchanged.
			if (_fileNamePage.Value.Length == 0)
				throw new Exception("Enter a file name.");
			// An empty folder gives just the file name, for example "" and "a.jpg" give "a.jpg". A
			// rooted file name replaces the folder entirely.
			Path = System.IO.Path.Combine(_folderPage.Value, _fileNamePage.Value);
			// Returning null means there is no further page.
			return null;
		}

		public void Dispose()
		{
			_folderPage.Dispose();
			_fileNamePage.Dispose();
		}

		/// <summary>
		/// A text box and the variables, one of which Insert (or a double-click) puts at the caret.
		/// </summary>
		private class PathBuilderPage : IWizardPage
		{
			/// <summary>
			/// The controls are built in field initialisers with a fixed 560x240 layout.
			/// </summary>
			private UserControl _controls = new UserControl { Size = new Size(560, 240) };
			private TextBox _value = new TextBox { Name = "_value", Location = new Point(0, 0), Size = new Size(560, 20) };
			private ListView _variables = new ListView { Name = "_variables", Location = new Point(0, 28), Size = new Size(470, 210), View = View.Details, FullRowSelect = true, MultiSelect = false };
			private Button _insert = new Button { Name = "_insert", Text = "Insert", Location = new Point(480, 28) };

			public PathBuilderPage(string title, string instructions, IVariableCollection variables)
			{
				Title = title;
				Instructions = instructions;
				_variables.Columns.Add("Variable", 160);
				_variables.Columns.Add("Description", 290);
				foreach (IVariable variable in variables)
					_variables.Items.Add(new ListViewItem(new[] { "[" + variable.Name + "]", variable.Description }));
				_controls.Controls.AddRange(new Control[] { _value, _variables, _insert });
				_insert.Click += delegate { Insert(); };
				_variables.DoubleClick += delegate { Insert(); };
			}

			public string Title { get; private set; }
			public string Instructions { get; private set; }
			public UserControl PageControls { get { return _controls; } }
			/// <summary>
			/// The text is trimmed, so leading or trailing spaces never reach Path.
			/// </summary>
			public string Value { get { return _value.Text.Trim(); } }

			public void UpdateFont(Font font) { _controls.Font = font; }
			public void UpdateInterfaceText() { }
			/// <summary>
			/// Disposing the container also disposes the text box, list and button added to it.
			/// </summary>
			public void Dispose() { _controls.Dispose(); }

			private void Insert()
			{
				// SelectedText replaces any selected text, or inserts at the caret when nothing is
				// selected.
				if (_variables.SelectedItems.Count > 0)
					_value.SelectedText = _variables.SelectedItems[0].Text;
			}
		}
	}
}
