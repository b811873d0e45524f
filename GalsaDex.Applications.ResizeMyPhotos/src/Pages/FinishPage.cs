/*
 * Builds the last accordion page of a run. Its links and buttons do no work themselves: each click
 * is passed on as an event with empty arguments, and the owner of the page decides what to do. The
 * owner reads SaveName when SaveClicked fires. It sets ErrorLogVisible to show the error link,
 * which stays hidden until then.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GalsaDex.Framework.Controls.UserControls;

namespace GalsaDex.Applications.ResizeMyPhotos.Pages {
    /// <summary>
    /// The last step: open the output folder, see the errors if there were any, save these
    /// settings under a name, start again or close.
    /// </summary>
    public class FinishPage : AccordionPage {
        /// <summary>
        /// Holds all of the page's own controls, so the page adds a single child to the base page.
        /// </summary>
        private Panel _content = new Panel { Dock = DockStyle.Fill, Name = "_content" };
        private LinkLabel _openFolder = new LinkLabel { Name = "_openFolder", Text = "Open the folder the photos were saved in", Location = new Point(20, 44), AutoSize = true };
        /// <summary>
        /// Hidden at first; the link appears only after ErrorLogVisible is set to true.
        /// </summary>
        private LinkLabel _showErrorLog = new LinkLabel { Name = "_showErrorLog", Text = "Some photos could not be processed: show the errors", Location = new Point(20, 68), AutoSize = true, Visible = false };
        private TextBox _saveName = new TextBox { Name = "_saveName", Location = new Point(20, 120), Width = 260, Text = "My settings" };
        private Button _save = new Button { Name = "_save", Text = "Save", Location = new Point(290, 118) };
        private Button _startAgain = new Button { Name = "_startAgain", Text = "Start Again", Location = new Point(20, 170), Width = 100 };
        private Button _close = new Button { Name = "_close", Text = "Close", Location = new Point(130, 170) };

        public event EventHandler SaveClicked;
        public event EventHandler StartAgainClicked;
        public event EventHandler OpenFolderClicked;
        public event EventHandler CloseClicked;
        public event EventHandler ShowErrorLogClicked;

        public FinishPage(string title) : base(title) {
            _content.Controls.AddRange(new Control[] {
                new Label { Text = "Your photos have been processed.", Location = new Point(20, 20), AutoSize = true },
                _openFolder, _showErrorLog,
                new Label { Text = "Save these settings to use again, as:", Location = new Point(20, 100), AutoSize = true },
                _saveName, _save, _startAgain, _close });
            Controls.Add(_content);
            // A docked control nearer the front is laid out later, so the filling panel takes only
            // the space left by any other docked control of the page and is not drawn under it.
            _content.BringToFront();
            // Each handler goes through Raise, so a click with no subscriber does nothing.
            _openFolder.LinkClicked += delegate { Raise(OpenFolderClicked); };
            _showErrorLog.LinkClicked += delegate { Raise(ShowErrorLogClicked); };
            _save.Click += delegate { Raise(SaveClicked); };
            _startAgain.Click += delegate { Raise(StartAgainClicked); };
            _close.Click += delegate { Raise(CloseClicked); };
        }

        /// <summary>
        /// The event's delegate is passed in as a parameter, so the null check and the call use the
        /// same value even if a handler is removed in between.
        /// </summary>
        private void Raise(EventHandler handler) {
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// The name the settings are saved under.
        /// </summary>
        public string SaveName {
            // Returns the text exactly as typed, with no trimming. It may be empty, and the
            // default is "My settings" until the user changes it.
            get { return _saveName.Text; }
        }

        /// <summary>
        /// Write-only: the page never reads it back. Setting it to false hides the link again.
        /// </summary>
        public bool ErrorLogVisible {
            set { _showErrorLog.Visible = value; }
        }
    }
}
