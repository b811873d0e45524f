namespace GalsaDex.Framework.Controls.UserControls {
    using System;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using GalsaDex.Framework.Imaging;
    using GalsaDex.Framework.Imaging.IO;
    using GalsaDex.Framework.IO;

    /// <summary>
    /// One row of an ImageListView: a thumbnail of the image (or nothing for a folder) beside its
    /// name and size. Clicks on the parts count as clicks on the row.
    /// </summary>
    public class ImageListViewItem : UserControl
    {
        private PictureBox _thumbnail;
        private Label _name;
        private Label _details;
        private string _fullPath;
        private bool _selected = false;
        private bool _enableImageRendering = true;

        public ImageListViewItem(string fullPath)
        {
            _fullPath = fullPath;

            _thumbnail = new PictureBox { Location = new Point(4, 4), Size = new Size(48, 48), SizeMode = PictureBoxSizeMode.CenterImage };
            _name = new Label { Location = new Point(58, 6), AutoSize = true, Font = new Font(Font, FontStyle.Bold) };
            _details = new Label { Location = new Point(58, 26), AutoSize = true };
            Controls.Add(_thumbnail);
            Controls.Add(_name);
            Controls.Add(_details);
            Height = 56;
            BackColor = SystemColors.Window;

            _name.Text = Path.GetFileName(fullPath.TrimEnd(Path.DirectorySeparatorChar));
            _details.Text = Directory.Exists(fullPath) ? "Folder: " + fullPath : FileUtils.MakeFileSizeText(FileUtils.GetFileSizeInBytes(fullPath));

            foreach (Control part in Controls)
            {
                part.Click += delegate { OnClick(EventArgs.Empty); };
                part.DoubleClick += delegate { OnDoubleClick(EventArgs.Empty); };
            }
        }

        public string FullPath
        {
            get { return _fullPath; }
        }

        /// <summary>
        /// Shows the item highlighted while it is selected.
        /// </summary>
        public bool Selected
        {
            get { return _selected; }
            set
            {
                _selected = value;
                BackColor = _selected ? SystemColors.Highlight : SystemColors.Window;
                ForeColor = _selected ? SystemColors.HighlightText : SystemColors.WindowText;
            }
        }

        /// <summary>
        /// Whether a thumbnail is drawn; without it the row shows only the text.
        /// </summary>
        public bool EnableImageRendering
        {
            get { return _enableImageRendering; }
            set { _enableImageRendering = value; }
        }

        /// <summary>
        /// Reads the image again and makes its thumbnail; a file that cannot be read gets none.
        /// </summary>
        public void ReloadThumbnail()
        {
            Image old = _thumbnail.Image;
            _thumbnail.Image = null;
            if (old != null)
                old.Dispose();

            if (!_enableImageRendering || !File.Exists(_fullPath))
                return;

            try
            {
                using (ImageReader reader = new ImageReader())
                using (Bitmap image = reader.Read(_fullPath))
                {
                    float scale = Math.Min(1f, Math.Min((float)_thumbnail.Width / image.Width, (float)_thumbnail.Height / image.Height));
                    _thumbnail.Image = new Bitmap(image, Math.Max(1, (int)(image.Width * scale)), Math.Max(1, (int)(image.Height * scale)));
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
