/*
 * Sends the current image to a printer, or shows it in a print preview dialog, as one step of an
 * image processing workflow. The constructor makes _pageSettings the PrintDocument's default page
 * settings and hooks up the PrintPage handler. Apply stores the image in _bitmap, writes the
 * configured printer, margins, resolution, copies, orientation and colour into _pageSettings and
 * _document.PrinterSettings, and then previews or prints. The PrintPage handler draws _bitmap
 * during that preview or print. Apply returns the CopyAndFormatBitmap result for the input, so the
 * workflow continues with that bitmap.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;

using GalsaDex.Framework.Common;
using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Common.UserInterfaceHints;
using GalsaDex.Framework.Common.Types;
using GalsaDex.Framework.Imaging;
using GalsaDex.Framework.Interfaces.Imaging;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.Imaging.Exif;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;

namespace GalsaDex.Framework.Imaging.Processors
{
    [Serializable]
    public class PrintImage
        : ImageProcessor, IImageProcessor, IProcessor
    {
        /// <summary>
        /// One PrintDocument per instance, reused on every Apply call.
        /// </summary>
        private PrintDocument _document = new PrintDocument();
        private PageSettings _pageSettings = new PageSettings();
        /// <summary>
        /// Set by Apply and read by the PrintPage handler; null until Apply has run.
        /// </summary>
        private Bitmap _bitmap = null;
        
        private string _printerName = "";
        /// <summary>
        /// Each margin defaults to one inch.
        /// </summary>
        private PrintMeasurement _leftMargin = new PrintMeasurement(1, PrintUnits.Inches);
        private PrintMeasurement _rightMargin = new PrintMeasurement(1, PrintUnits.Inches);
        private PrintMeasurement _topMargin = new PrintMeasurement(1, PrintUnits.Inches);
        private PrintMeasurement _bottomMargin = new PrintMeasurement(1, PrintUnits.Inches);
        private int _resolutionDpi = 300;
        private int _copies = 1;
        private bool _colour = true;
        private PrintOrientation _orientation = PrintOrientation.Portrait;
        /// <summary>
        /// Defaults to preview, so nothing reaches a printer until this is turned off.
        /// </summary>
        private bool _previewOnly = true;
        
        public PrintImage()
        {
            // Apply writes page settings only into _pageSettings, so this assignment is how they
            // reach the document.
            _document.DefaultPageSettings = _pageSettings;
            _document.PrintPage += new PrintPageEventHandler(_document_PrintPage);
            // Starts with the printer name from a fresh PrinterSettings, which is the system
            // default printer.
            _printerName = _document.PrinterSettings.PrinterName;
        }

        [PropertyInfo("Name", "The name of this image procesing action.", "Standard", null)]
        public string Name
        {
            get
            {
                return "Print Image";
            }
        }

        [PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard", null)]
        public string Description
        {
            get
            {
                return "Prints the current image on a local or network printer.";
            }
        }

        [PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard", null)]
        public string CategoryPath
        {
            get
            {
                return "Printing";
            }
        }

        [PropertyInfo("Printer Name", "The name of the installed printer to use when printing the image.",
            "Basic Settings", null, 1, typeof(PrinterNameHint))]
        public string PrinterName
        {
            get
            {
                return _printerName;
            }
            set
            {
                _printerName = value;
            }
        }

        [PropertyInfo("Resolution", "The dpi resolution to use between 1 and 9999 when printing.",
            "Basic Settings", null, 2, 1, 9999, 1, "dpi")]
        public int ResolutionDpi
        {
            get
            {
                return _resolutionDpi;
            }
            set
            {
                // Out-of-range values throw and leave the previous resolution in place.
                if (value < 1 || value > 9999)
                {
                    throw new InvalidPropertyValueException(
                        String.Format("The resolution value '{0}' is invalid, it must be a number between 1 and 9999.",
                        value.ToString()), this);
                }
                _resolutionDpi = value;
            }
        }

        [PropertyInfo("Copies", "The number of copies of this image to print between 1 and 99 when printing.",
            "Basic Settings", null, 3, 1, 99, 1)]
        public int Copies
        {
            get
            {
                return _copies;
            }
            set
            {
                // Same rule as ResolutionDpi. The 1 to 99 range also keeps the later cast to short
                // lossless.
                if (value < 1 || value > 99)
                {
                    throw new InvalidPropertyValueException(
                        String.Format("The copies value '{0}' is invalid, it must be a number between 1 and 99.",
                        value.ToString()), this);
                }
                _copies = value;
            }
        }

        [PropertyInfo("Orientation", "How the image should be printed",
            "Basic Settings", null, 4)]
        public PrintOrientation Orientation
        {
            get
            {
                return _orientation;
            }
            set
            {
                _orientation = value;
            }
        }

        [PropertyInfo("Colour Prints", "If it is supported by the selected printer, use colour printing",
            "Basic Settings", null, 5)]
        public bool Colour
        {
            get
            {
                return _colour;
            }
            set
            {
                _colour = value;
            }
        }

        [PropertyInfo("Preview Only", "When processing, do not print but show the print preview instead.",
             "Basic Settings", null, 6)]
        public bool PreviewOnly
        {
            get
            {
                return _previewOnly;
            }
            set
            {
                _previewOnly = value;
            }
        }

        [PropertyInfo("Left Margin", "The distance between the left of the paper and the printed image",
            "Print Margins", null, 10, 1, 30000, 0.5)]
        public PrintMeasurement LeftMargin
        {
            get
            {
                return _leftMargin;
            }
            // The margin setters do no range check; Apply converts whatever is stored.
            set
            {
                _leftMargin = value;
            }
        }

        [PropertyInfo("Right Margin", "The distance between the right of the paper and the printed image",
            "Print Margins", null, 11, 1, 30000, 0.5)]
        public PrintMeasurement RightMargin
        {
            get
            {
                return _rightMargin;
            }
            set
            {
                _rightMargin = value;
            }
        }

        [PropertyInfo("Top Margin", "The distance between the top of the paper and the printed image",
            "Print Margins", null, 12, 1, 30000, 0.5)]
        public PrintMeasurement TopMargin
        {
            get
            {
                return _topMargin;
            }
            set
            {
                _topMargin = value;
            }
        }

        [PropertyInfo("Bottom Margin", "The distance between the bottom of the paper and the printed image",
            "Print Margins", null, 13, 1, 30000, 0.5)]
        public PrintMeasurement BottomMargin
        {
            get
            {
                return _bottomMargin;
            }
            set
            {
                _bottomMargin = value;
            }
        }

        public void Initialise()
        {

        }
        public bool IsValid()
        {
            return true;
        }
        public void PreProcessing()
        {
        }
        public override Bitmap Apply(Bitmap bitmap, Region region)
        {
            _stopping = false;
            
            PercentageChanged(0);
            MessageChanged("Preparing printer settings...");

            // Kept in a field because the PrintPage handler draws it and has no access to Apply's
            // arguments.
            _bitmap = bitmap;
        
            // The printer name is set before IsValid is checked below. A name that matches no
            // installed printer makes IsValid false.
            _document.PrinterSettings.PrinterName = _printerName;
            // Page margins are in hundredths of an inch, so each measurement is converted to
            // inches, scaled by 100 and rounded. The default 1 inch gives 100, and 1.25 inches
            // gives 125.
            _pageSettings.Margins.Top = (int)Math.Round(
                (PrintMeasurement.ConvertPrintMeasuementToInches(_topMargin) * 100));
            _pageSettings.Margins.Right = (int)Math.Round(
                (PrintMeasurement.ConvertPrintMeasuementToInches(_rightMargin) * 100));
            _pageSettings.Margins.Bottom = (int)Math.Round(
                (PrintMeasurement.ConvertPrintMeasuementToInches(_bottomMargin) * 100));
            _pageSettings.Margins.Left = (int)Math.Round(
                (PrintMeasurement.ConvertPrintMeasuementToInches(_leftMargin) * 100));
            // A fresh PrinterResolution marked Custom uses the same dpi horizontally and
            // vertically.
            _pageSettings.PrinterResolution = new PrinterResolution();
            _pageSettings.PrinterResolution.Kind = PrinterResolutionKind.Custom;
            _pageSettings.PrinterResolution.X = _resolutionDpi;
            _pageSettings.PrinterResolution.Y = _resolutionDpi;
            _document.PrinterSettings.Copies = (short)_copies;
            if (_orientation == PrintOrientation.Landscape)
            {
                _pageSettings.Landscape = true;
            }
            else
            {
                _pageSettings.Landscape = false;
            }
            // Colour is requested only when the printer reports colour support; otherwise
            // monochrome is forced whatever Colour says.
            if (_document.PrinterSettings.SupportsColor)
            {
                _pageSettings.Color = _colour;
            }
            else
            {
                _pageSettings.Color = false;
            }

            // Progress jumps to 50 once the settings are in place; the preview or print itself
            // reports no finer steps.
            PercentageChanged(50);

            // With invalid settings nothing is printed or previewed. Only a status message is
            // raised, and the method still returns normally.
            if (_document.PrinterSettings.IsValid)
            {
                if (_previewOnly)
                {
                    MessageChanged("Showing print preview dialog...");
                    // The preview renders its pages through the same PrintPage handler. ShowDialog
                    // is modal, so Apply waits here until the user closes the dialog.
                    PrintPreviewDialog ppd = new PrintPreviewDialog();
                    ppd.Document = _document;
                    ppd.ShowDialog();
                    MessageChanged("Print preview closed");
                }
                else
                {
                    MessageChanged("Printing image...");
                    _document.Print();
                    MessageChanged("Image sent to printer");
                }
            }
            else
            {
                MessageChanged("Printer settings are invalid");
            }

            PercentageChanged(100);
            
            // Returns the CopyAndFormatBitmap result for the input rather than the input object
            // itself.
            return CopyAndFormatBitmap(bitmap);
        }
        public void PostProcessing()
        {

        }

        #region IDisposable Members

        public void Dispose()
        {

        }
        #endregion

        #region IProcessor Members

        public void AddCustomVariables()
        {
            // Do nothing with custom variables
            if (_variables != null)
            { 
            }

        }

        #endregion

        private void _document_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Draws the image once at the top-left corner of the margin area. The point overload
            // of DrawImage sizes the image from its own pixel size and resolution, so it is not
            // scaled to fit the margins. HasMorePages is left false, so each copy prints as one
            // page.
            int x = e.MarginBounds.Left;
            int y = e.MarginBounds.Top;

            e.Graphics.DrawImage(_bitmap, new Point(x, y));
        }
    }
}
