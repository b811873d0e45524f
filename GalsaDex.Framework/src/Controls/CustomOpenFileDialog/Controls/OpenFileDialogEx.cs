/*
 * Shows a file-open window built from ordinary Windows Forms controls, with this control docked at
 * its right as an add-on panel. ShowDialog builds a private form that takes its title, filter,
 * start folder, multiple selection and file check from OpenDialog. The form lists a folder's
 * sub-folders and matching files, and calls the add-on's virtual hooks as folders are listed and
 * files are selected. When the user accepts, the chosen full paths are stored in OpenDialog so
 * that its FileNames reports them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using GalsaDex.Framework.Controls.CustomOpenFileDialog.OS;

namespace GalsaDex.Framework.Controls.CustomOpenFileDialog.Controls
{
	/// <summary>
	/// An open file dialog with an add-on panel: this control, shown beside the file list and told
	/// of each file and folder the user selects. The dialog is a managed form that takes its
	/// settings (folder, filter, title, multiple selection, checks) from OpenDialog and leaves the
	/// chosen files in OpenDialog.FileNames, so it runs wherever Windows Forms does.
	/// </summary>
	public class OpenFileDialogEx : UserControl
	{
		/// <summary>
		/// The form reads its settings from this dialog and writes the chosen files into it; this
		/// control never shows it.
		/// </summary>
		private OpenFileDialog _openDialog = new OpenFileDialog();
		private AddonWindowLocation _startLocation = AddonWindowLocation.Right;
		/// <summary>
		/// Thumbnails shows the files as large icons; any other mode shows them as a list.
		/// </summary>
		private FolderViewMode _defaultViewMode = FolderViewMode.Thumbnails;

		public OpenFileDialog OpenDialog
		{
			get { return _openDialog; }
		}

		public AddonWindowLocation StartLocation
		{
			get { return _startLocation; }
			set { _startLocation = value; }
		}

		public FolderViewMode DefaultViewMode
		{
			get { return _defaultViewMode; }
			set { _defaultViewMode = value; }
		}

		/// <summary>
		/// Called with the full path of the first selected file each time the selection includes a
		/// file.
		/// </summary>
		public virtual void OnFileNameChanged(string fileName)
		{
		}

		/// <summary>
		/// Called with the full path of each folder after it is listed, including the start folder.
		/// </summary>
		public virtual void OnFolderNameChanged(string folderName)
		{
		}

		/// <summary>
		/// Called after the form has closed, whatever its result.
		/// </summary>
		public virtual void OnClosingDialog()
		{
		}

		public DialogResult ShowDialog()
		{
			return ShowDialog(null);
		}

		public DialogResult ShowDialog(IWin32Window owner)
		{
			DialogResult result;
			using (FileDialogForm form = new FileDialogForm(this))
			{
				result = form.ShowDialog(owner);
				// Disposing a form disposes its child controls, so the add-on is taken out first
				// and can be shown again.
				form.Controls.Remove(this);
			}
			OnClosingDialog();
			return result;
		}

		/// <summary>
		/// The dialog itself: the folder, its sub-folders and matching files, the file name and
		/// filter, and the add-on docked beside them.
		/// </summary>
		private class FileDialogForm : Form
		{
			private OpenFileDialogEx _addon;
			private TextBox _folder = new TextBox { Name = "_folder", Dock = DockStyle.Fill };
			private Button _up = new Button { Name = "_up", Text = "Up", Dock = DockStyle.Right, Width = 50 };
			private ListView _files = new ListView { Name = "_files", Dock = DockStyle.Fill, HideSelection = false };
			private TextBox _fileName = new TextBox { Name = "_fileName", Dock = DockStyle.Fill };
			private ComboBox _filter = new ComboBox { Name = "_filter", Dock = DockStyle.Right, Width = 220, DropDownStyle = ComboBoxStyle.DropDownList };
			private Button _open = new Button { Name = "_open", Text = "Open", Dock = DockStyle.Right };
			private Button _cancel = new Button { Name = "_cancel", Text = "Cancel", Dock = DockStyle.Right, DialogResult = DialogResult.Cancel };
			/// <summary>
			/// Entry i holds the patterns for item i of the filter combo box; ShowFolder looks them
			/// up by the selected index.
			/// </summary>
			private List<string[]> _patterns = new List<string[]>();
			/// <summary>
			/// The full path of the folder listed; only ShowFolder sets it.
			/// </summary>
			private string _currentFolder;

			public FileDialogForm(OpenFileDialogEx addon)
			{
				_addon = addon;
				OpenFileDialog settings = addon.OpenDialog;
				Text = String.IsNullOrEmpty(settings.Title) ? "Open" : settings.Title;
				Size = new Size(760, 480);
				StartPosition = FormStartPosition.CenterParent;
				_files.MultiSelect = settings.Multiselect;
				_files.View = addon.DefaultViewMode == FolderViewMode.Thumbnails ? View.LargeIcon : View.List;

				Panel top = new Panel { Dock = DockStyle.Top, Height = 24 };
				top.Controls.Add(_folder);
				top.Controls.Add(_up);
				Panel bottom = new Panel { Dock = DockStyle.Bottom, Height = 26 };
				bottom.Controls.Add(_fileName);
				bottom.Controls.Add(_filter);
				bottom.Controls.Add(_open);
				bottom.Controls.Add(_cancel);
				addon.Dock = DockStyle.Right;
				// Docked controls added later take their edges first, so the filling list goes in
				// first and gets the space left by the add-on and the two bars.
				Controls.Add(_files);
				Controls.Add(addon);
				Controls.Add(top);
				Controls.Add(bottom);
				AcceptButton = _open;
				CancelButton = _cancel;

				// The filter is "Name|*.a;*.b|Name|*.c": names and patterns alternate.
				string[] parts = (settings.Filter ?? "").Split('|');
				// Takes name and pattern pairs; a trailing name without patterns is dropped. For
				// example, "Images|*.jpg;*.png|All|*.*" gives Images with [*.jpg, *.png] and All
				// with [*.*].
				for (int i = 0; i + 1 < parts.Length; i += 2)
				{
					_filter.Items.Add(parts[i]);
					_patterns.Add(parts[i + 1].Split(';').Select(p => p.Trim()).ToArray());
				}
				if (_patterns.Count == 0)
				{
					_filter.Items.Add("All Files (*.*)");
					_patterns.Add(new[] { "*.*" });
				}
				// FilterIndex counts from 1 and is clamped to the list: 0 selects item 0, and 5
				// with two filters selects item 1.
				_filter.SelectedIndex = Math.Max(0, Math.Min(settings.FilterIndex - 1, _patterns.Count - 1));

				// TrimEnd makes a path ending in a separator give the parent of that folder rather
				// than the folder itself; when GetParent returns null, the folder stays.
				_up.Click += delegate { DirectoryInfo parent = Directory.GetParent(_currentFolder.TrimEnd(Path.DirectorySeparatorChar)); if (parent != null) ShowFolder(parent.FullName); };
				// Enter in the folder box is its own, not the Open button's (the AcceptButton).
				_folder.PreviewKeyDown += delegate (object s, PreviewKeyDownEventArgs e) { e.IsInputKey = e.KeyCode == Keys.Enter; };
				// A typed folder is opened only if it exists; otherwise the text stays and nothing
				// changes.
				_folder.KeyDown += delegate (object s, KeyEventArgs e) { if (e.KeyCode == Keys.Enter && Directory.Exists(_folder.Text)) ShowFolder(_folder.Text); };
				_filter.SelectedIndexChanged += delegate { if (_currentFolder != null) ShowFolder(_currentFolder); };
				_files.SelectedIndexChanged += delegate { FilesSelected(); };
				_files.DoubleClick += delegate { Open(); };
				_open.Click += delegate { Open(); };

				string start = settings.InitialDirectory;
				ShowFolder(!String.IsNullOrEmpty(start) && Directory.Exists(start) ? start : Environment.CurrentDirectory);
			}

			private void ShowFolder(string folder)
			{
				// Sub-folders are listed first, in brackets, then the files matching any pattern
				// of the selected filter. Each item's Tag holds its full path, which Open and
				// SelectedFiles test to tell folders from files.
				_currentFolder = Path.GetFullPath(folder);
				_folder.Text = _currentFolder;
				_files.BeginUpdate();
				_files.Items.Clear();
				foreach (string sub in Directory.GetDirectories(_currentFolder).OrderBy(d => d))
					_files.Items.Add(new ListViewItem("[" + Path.GetFileName(sub) + "]") { Tag = sub });
				string[] patterns = _patterns[_filter.SelectedIndex];
				foreach (string file in Directory.GetFiles(_currentFolder).OrderBy(f => f))
				{
					if (patterns.Any(p => Matches(Path.GetFileName(file), p)))
						_files.Items.Add(new ListViewItem(Path.GetFileName(file)) { Tag = file });
				}
				_files.EndUpdate();
				_addon.OnFolderNameChanged(_currentFolder);
			}

			private static bool Matches(string name, string pattern)
			{
				// Turns a wildcard into an anchored, case-insensitive regex: "*.jpg" becomes
				// ^.*\.jpg$, so Photo.JPG matches and photo.jpeg does not.
				return Regex.IsMatch(name, "^" + Regex.Escape(pattern).Replace("\\*", ".*").Replace("\\?", ".") + "$", RegexOptions.IgnoreCase);
			}

			private IEnumerable<string> SelectedFiles()
			{
				// File.Exists drops selected folders and any file removed since the listing.
				return _files.SelectedItems.Cast<ListViewItem>().Select(i => (string)i.Tag).Where(File.Exists);
			}

			private void FilesSelected()
			{
				string[] files = SelectedFiles().ToArray();
				// A selection of folders only leaves the file name box as it was.
				if (files.Length == 0)
					return;
				// Several names are quoted and joined with spaces, the form Open splits again; the
				// add-on hears only the first file.
				_fileName.Text = files.Length == 1 ? Path.GetFileName(files[0]) : String.Join(" ", files.Select(f => "\"" + Path.GetFileName(f) + "\""));
				_addon.OnFileNameChanged(files[0]);
			}

			/// <summary>
			/// A selected folder is opened; otherwise the selected files, or the files named in the
			/// file name box, are the result.
			/// </summary>
			private void Open()
			{
				ListViewItem first = _files.SelectedItems.Cast<ListViewItem>().FirstOrDefault();
				// A selected folder is opened instead of closing the dialog.
				if (first != null && Directory.Exists((string)first.Tag))
				{
					ShowFolder((string)first.Tag);
					return;
				}

				// Takes each quoted name, or else the rest of the text from the first non-space
				// character. So "a.jpg" "b.jpg" gives a.jpg and b.jpg, while my photo.jpg gives
				// one name.
				string[] names = Regex.Matches(_fileName.Text, "\"([^\"]+)\"|(\\S.*)").Cast<Match>()
					.Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value.Trim()).ToArray();
				// Path.Combine returns a rooted name unchanged, so a full path typed in the box is
				// used as it is.
				string[] files = names.Select(n => Path.Combine(_currentFolder, n)).ToArray();
				// No name, or several names when multiple selection is off, leaves the dialog open
				// without a message.
				if (files.Length == 0 || (!_addon.OpenDialog.Multiselect && files.Length > 1))
					return;
				if (_addon.OpenDialog.CheckFileExists && !files.All(File.Exists))
				{
					MessageBox.Show(this, "The file '" + files.First(f => !File.Exists(f)) + "' does not exist.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				// OpenFileDialog keeps its result in a private array that FileNames returns.
				typeof(FileDialog).GetField("fileNames", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(_addon.OpenDialog, files);
				// Setting DialogResult closes the modal form, and ShowDialog returns OK.
				DialogResult = DialogResult.OK;
			}
		}
	}
}
