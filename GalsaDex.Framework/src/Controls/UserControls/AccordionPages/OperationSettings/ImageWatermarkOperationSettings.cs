/*
 * Binds the controls of an image watermark settings panel to an ImageOverlay operation.
 * GetOperationFromSettings reads opacity, path, rotation, position and the four margins through
 * this class's properties and copies them onto a new ImageOverlay; PopulateSettingsFromOperation
 * does the reverse through the same properties. The constructor fills the position list before any
 * property is used, because the Position getter reads the selected list item. The browse button
 * takes its start folder from ParentPage, so ParentPage has to be assigned before the user clicks
 * it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GalsaDex.Framework.Imaging.IO;
using GalsaDex.Framework.Imaging.Processors;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.Common.Types;
using GalsaDex.Framework.Common.Converters;
using GalsaDex.Framework.Controls.CustomOpenFileDialog;
using GalsaDex.Framework.Controls.CustomOpenFileDialog.Controls;

namespace GalsaDex.Framework.Controls.UserControls.AccordionPages.OperationSettings
{
    public partial class ImageWatermarkOperationSettings : UserControl, IOperationSettingsControl
    {
        /// <summary>
        /// Supplies the file-type filter string for the browse dialog.
        /// </summary>
        private SupportedFormats _supportedFormats = new SupportedFormats();
        private AccordionPage _parentPage;

        public ImageWatermarkOperationSettings()
        {
            InitializeComponent();

            // Setup margins
            _topMargin.Measurement = new ScreenMeasurement(0, ScreenUnits.Pixels);
            _rightMargin.Measurement = new ScreenMeasurement(0, ScreenUnits.Pixels);
            _bottomMargin.Measurement = new ScreenMeasurement(0, ScreenUnits.Pixels);
            _leftMargin.Measurement = new ScreenMeasurement(0, ScreenUnits.Pixels);

            // Create the options
            this.PopulateOptions();
        }

        /// <summary>
        /// Gets or sets the parent page.
        /// </summary>
        public AccordionPage ParentPage
        {
            get { return _parentPage; }
            set { _parentPage = value; }
        }

        /// <summary>
        /// Lets callers find out which operation type this panel builds and accepts.
        /// </summary>
        public Type OperationType
        {
            get
            {
                return typeof(ImageOverlay);
            }
        }

        public string OverlayPath
        {
            get
            {
                return _imagePath.Text;
            }
            set
            {
                _imagePath.Text = value;
            }
        }

        /// <summary>
        /// The control allows whole numbers from 0 to 255. The getter truncates the decimal value
        /// to an int. Setting a value outside that range throws ArgumentOutOfRangeException.
        /// </summary>
        public int Opacity
        {
            get
            {
                return (int)_opacity.Value;
            }
            set
            {
                _opacity.Value = value;
            }
        }

        /// <summary>
        /// The control allows 0.0 to 359.9 with one decimal place and steps of 0.5. For example,
        /// assigning 360 throws ArgumentOutOfRangeException.
        /// </summary>
        public float Rotation
        {
            get
            {
                return (float)_rotation.Value;
            }
            set
            {
                _rotation.Value = (decimal)value;
            }
        }

        /// <summary>
        /// Gets or sets the position option.
        /// </summary>
        public System.Drawing.ContentAlignment Position
        {
            // Unwraps the enum value stored in the selected DropDownEnumItem.
            get { return (ContentAlignment)((DropDownEnumItem)_position.SelectedItem).ItemEnum; }
            set
            {
                // Searches every item in the list; if no item matches, the current selection is
                // left unchanged.
                foreach (DropDownEnumItem ddi in _position.Items)
                {
                    if ((ContentAlignment)ddi.ItemEnum == value)
                    {
                        _position.SelectedItem = ddi;
                    }
                }
            }
        }

        public ScreenMeasurement TopMargin
        {
            get { return _topMargin.Measurement; }
            set { _topMargin.Measurement = value; }
        }

        public ScreenMeasurement RightMargin
        {
            get { return _rightMargin.Measurement; }
            set { _rightMargin.Measurement = value; }
        }

        public ScreenMeasurement BottomMargin
        {
            get { return _bottomMargin.Measurement; }
            set { _bottomMargin.Measurement = value; }
        }

        public ScreenMeasurement LeftMargin
        {
            get { return _leftMargin.Measurement; }
            set { _leftMargin.Measurement = value; }
        }
    
        /// <summary>
        /// Creates and populates a new instance of an operation based on the current user settings.
        /// </summary>
        public IOperation GetOperationFromSettings()
        {
            ImageOverlay operation = new ImageOverlay();
            operation.Opacity = this.Opacity;
            operation.OverlayPath = this.OverlayPath;
            operation.Rotation = this.Rotation;
            operation.Position = this.Position;
            operation.TopMargin = this.TopMargin;
            operation.RightMargin = this.RightMargin;
            operation.BottomMargin = this.BottomMargin;
            operation.LeftMargin = this.LeftMargin;
            // Always false when built here. PopulateSettingsFromOperation does not read this
            // setting back.
            operation.ResizeOverlay = false;

            return operation;
        }

        /// <summary>
        /// Populates the user settings from an existing operation
        /// </summary>
        public void PopulateSettingsFromOperation(IOperation operation)
        {
            // Throws InvalidCastException for any operation that is not an ImageOverlay.
            ImageOverlay io = (ImageOverlay)operation;
            this.Opacity = io.Opacity;
            this.OverlayPath = io.OverlayPath;
            this.Rotation = io.Rotation;
            this.Position = io.Position;
            this.TopMargin = io.TopMargin;
            this.RightMargin = io.RightMargin;
            this.BottomMargin = io.BottomMargin;
            this.LeftMargin = io.LeftMargin;
        }

        /// <summary>
        /// Populates the position options.
        /// </summary>
        private void PopulateOptions()
        {
            _position.Items.Clear();
            // Enum.GetValues orders the values by their numeric value, so index 0 is the lowest
            // ContentAlignment member (TopLeft).
            System.Array values = System.Enum.GetValues(typeof(ContentAlignment));
            ContentAlignmentConverter converter = new ContentAlignmentConverter();
            foreach (TextAlignment te in values)
            {
                // Each item keeps the enum value and shows the converter's text for it in the
                // current thread culture.
                DropDownEnumItem ddi = new DropDownEnumItem(te, converter.ConvertTo(null, System.Threading.Thread.CurrentThread.CurrentCulture, (ContentAlignment)te, typeof(string)).ToString());
                _position.Items.Add(ddi);
            }

            _position.SelectedIndex = 0;
        }

        private void _browseForImage_Click(object sender, EventArgs e)
        {
            FormOpenFileDialog dialog = new FormOpenFileDialog();
            // Change the start location of the addons
            dialog.StartLocation = AddonWindowLocation.Right;
            dialog.DefaultViewMode = GalsaDex.Framework.Controls.CustomOpenFileDialog.OS.FolderViewMode.Thumbnails;
            // Opens the dialog in the folder reported by the parent page.
            dialog.OpenDialog.InitialDirectory = _parentPage.LastFolderPath;
            dialog.OpenDialog.AddExtension = true;
            dialog.OpenDialog.Multiselect = false;
            dialog.OpenDialog.Filter = _supportedFormats.Filter();
            dialog.OpenDialog.CheckFileExists = true;
            dialog.OpenDialog.CheckPathExists = true;
            dialog.OpenDialog.Title = "Please select an image";

            // Only an OK result replaces the path; cancelling the dialog keeps the previous text.
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                _imagePath.Text = dialog.OpenDialog.FileName;
            }
        }
    }
}
