/*
 * Builds the accordion page shown while photos are processed: a message, a progress bar and a Stop
 * button. The page only displays what it is given; its owner sets Message and Percentage and
 * handles StopClicked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GalsaDex.Framework.Controls.UserControls;

namespace GalsaDex.Applications.ResizeMyPhotos.Pages {
    /// <summary>
    /// Shows what the run is doing and how far it has got, with a button that stops it.
    /// </summary>
    public class ProcessingPage : AccordionPage {
        private Panel _content = new Panel { Dock = DockStyle.Fill, Name = "_content" };
        private Label _message = new Label { Name = "_message", Location = new Point(20, 20), Size = new Size(600, 20), Text = "Processing..." };
        private ProgressBar _progress = new ProgressBar { Name = "_progress", Location = new Point(20, 48), Size = new Size(600, 20) };
        private Button _stop = new Button { Name = "_stop", Text = "Stop", Location = new Point(545, 80) };

        public event EventHandler StopClicked;

        public ProcessingPage(string title) : base(title) {
            _content.Controls.AddRange(new Control[] { _message, _progress, _stop });
            Controls.Add(_content);
            _content.BringToFront();
            // The button only raises StopClicked; stopping the work is up to the subscriber.
            _stop.Click += delegate { if (StopClicked != null) StopClicked(this, EventArgs.Empty); };
        }

        public string Message {
            set { _message.Text = value; }
        }

        public int Percentage {
            // ProgressBar throws when Value falls outside its default 0 to 100 range, so the input
            // is clamped first. For example, 120 becomes 100 and -5 becomes 0.
            set { _progress.Value = Math.Max(0, Math.Min(100, value)); }
        }
    }
}
