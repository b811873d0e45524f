/*
 * Adapts a Resize operation to and from a two-panel settings control: a simple panel that picks a
 * pixel size from a list or enters a custom one, and an advanced panel that exposes method, mode,
 * options, screen or print sizes, DPI and background colour. PopulateSettingsFromOperation chooses
 * the panel by checking whether the operation matches the fixed simple configuration, and
 * GetOperationFromSettings builds a new Resize from whichever panel is active. The _simpleSettings
 * flag and the visibility of the two panels are kept in step by UseSimpleSettings and the two link
 * handlers. The size list combines ten built-in entries with entries read from CustomSizes.xml in
 * the application startup folder, which AddCurrentSizeToList appends to.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

using GalsaDex.Framework.Controls;
using GalsaDex.Framework.Common.Types;
using GalsaDex.Framework.Imaging;
using GalsaDex.Framework.Imaging.Converters;
using GalsaDex.Framework.Imaging.Processors;
using GalsaDex.Framework.Controls.Events;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;

namespace GalsaDex.Framework.Controls.UserControls.AccordionPages.OperationSettings

{
    public partial class ResizeOperationSettings : UserControl, IOperationSettingsControl
    {
        private AccordionPage _parentPage = null;
        /// <summary>
        /// True when the basic panel is active; it decides which branch GetOperationFromSettings
        /// takes.
        /// </summary>
        private bool _simpleSettings = true;

        public ResizeOperationSettings()
        {
            // InitializeComponent must run first because PopulateControls fills the combo boxes
            // and measurement controls that it creates.
            InitializeComponent();

            // Replaces the designer's fixed combo items with enum-backed items and sets the
            // defaults.
            PopulateControls();
        }

        #region Events 

        public event HelpPointClickedEventHandler HelpPointClicked;
        protected void OnHelpPointClicked(string helpPointId)
        {
            // With no subscribers the call does nothing.
            if(HelpPointClicked != null)
                HelpPointClicked(this, new HelpPointClickedEventArgs(helpPointId));
        }

        #endregion 

        #region Methods 

        public void PopulateSettingsFromOperation(IOperation operation)
        {
            // The cast throws InvalidCastException for anything other than a Resize, matching
            // OperationType.
            Resize resize = (Resize)operation;

            // See if it is a common configuration first, if so set the simple size
            if( resize.Method == ResizeMethod.HighQualityBicubic &&
                resize.Mode == ResizeMode.BestFit &&  
                resize.Options == ResizeOptions.AlwaysResize &&   
                resize.Type == ResizeType.Screen &&   
                resize.ScreenWidth.Unit == ScreenUnits.Pixels &&
                resize.ScreenHeight.Unit == ScreenUnits.Pixels)
            {
                // The simple panel can only express high quality bicubic, best fit, always resize,
                // screen type and pixel units, so only an operation with exactly those values can
                // be shown there without losing settings.
                UseSimpleSettings = true;
                // Pixel values are cast to int; for example 800.0 x 600.0 selects the SVGA list
                // entry.
                SetSimpleSize((int)resize.ScreenWidth.Value, (int)resize.ScreenHeight.Value);
            }
            else
            {
                UseSimpleSettings = false;

                // Setting the type first toggles the radio buttons, and their CheckedChanged
                // handlers show the matching size group box.
                ResizeType = resize.Type;

                if (resize.Type == ResizeType.Screen)
                {
                    ResizeScreenWidth = resize.ScreenWidth;
                    ResizeScreenHeight = resize.ScreenHeight;
                }
                else
                {
                    ResizePrintWidth = resize.PrintWidth;
                    ResizePrintHeight = resize.PrintHeight;
                    PrintResoultionDpi = resize.ResolutionDpi;
                }
            }

            // These are applied in both branches, so the advanced panel reflects the operation
            // even when the simple panel is shown and the user switches over later.
            ResizeMethod = resize.Method;
            ResizeMode = resize.Mode;
            ResizeOptions = resize.Options;
            ResizeType = resize.Type;
            BackgroundColour = resize.BackgroundColour;
        }

        /// <summary>
        /// Builds a fresh Resize each call; the mode that is active at call time decides which
        /// controls are read.
        /// </summary>
        public IOperation GetOperationFromSettings()
        {
            Resize resize = new Resize();

            if (UseSimpleSettings == false)
            {
                // In advanced mode both screen and print sizes are copied whatever the type, and
                // Type tells the consumer which pair applies.
                resize.Method = ResizeMethod;
                resize.Mode = ResizeMode;
                resize.ScreenWidth = ResizeScreenWidth;
                resize.ScreenHeight = ResizeScreenHeight;
                resize.Type = ResizeType;
                resize.PrintWidth = ResizePrintWidth;
                resize.PrintHeight = ResizePrintHeight;
                resize.ResolutionDpi = PrintResoultionDpi;
                resize.Options = ResizeOptions;
                resize.BackgroundColour = BackgroundColour;
            }
            else
            {
                // Simple mode writes the same fixed values that PopulateSettingsFromOperation
                // tests for, so a round trip returns to the simple panel; print sizes, DPI and
                // background colour are not set here.
                resize.Method = ResizeMethod.HighQualityBicubic;
                resize.Mode = ResizeMode.BestFit;
                resize.ScreenWidth = new ScreenMeasurement(SimpleWidth, ScreenUnits.Pixels);
                resize.ScreenHeight = new ScreenMeasurement(SimpleHeight, ScreenUnits.Pixels);
                resize.Type = ResizeType.Screen;
                resize.Options = ResizeOptions.AlwaysResize;
            }

            return resize;
        }

        /// <summary>
        /// Selects the first list entry whose width and height both match, so 640 x 480 picks VGA
        /// even if a custom entry of the same size exists later in the list.
        /// </summary>
        public void SetSimpleSize(int width, int height)
        {
            // Check if the size is already in the list
            foreach (ImageSize size in _size.Items)
            {
                if (size.Width == width && size.Height == height)
                {
                    // Checking the list radio button unchecks the custom one, and the
                    // CheckedChanged handlers enable the list and disable the custom group.
                    _size.SelectedItem = size;
                    _pickSizeFromList.Checked = true;
                    return;
                }
            }

            // Create a custom size
            _useCustomSize.Checked = true;
            // NumericUpDown throws ArgumentOutOfRangeException for values outside its designer
            // range of 1 to 30000, so sizes beyond that range fail here.
            _width.Value = (decimal)width;
            _height.Value = (decimal)height;
        }

        #endregion 

        #region Properties 

        public AccordionPage ParentPage
        {
            get { return _parentPage; }
            set { _parentPage = value; }
        }

        public Type OperationType 
        { 
            get
            {
                return typeof(Resize);
            }
        }

        public bool UseSimpleSettings
        {
            get { return _simpleSettings; }
            // Setting the flag also swaps which docked panel is visible; both panels fill the
            // control, so only the visible one is seen.
            set
            {
                _simpleSettings = value;
                _basicControls.Visible = _simpleSettings;
                _advancedControls.Visible = !_simpleSettings;
            }
        }

        /// <summary>
        /// Reads the custom width when that radio button is checked, otherwise the selected list
        /// entry; RefreshSizeList always selects index 0, so the list normally has a selection.
        /// </summary>
        public int SimpleWidth
        {
            get
            {
                if (_useCustomSize.Checked)
                    return (int)_width.Value;
                else
                {
                    ImageSize size = (ImageSize)_size.SelectedItem;
                    return size.Width;
                }
            }
        }

        public int SimpleHeight
        {
            get
            {
                if (_useCustomSize.Checked)
                    return (int)_height.Value;
                else
                {
                    ImageSize size = (ImageSize)_size.SelectedItem;
                    return size.Height;
                }
            }
        }

        /// <summary>
        /// The getter relies on every item being a DropDownEnumItem, which holds once
        /// PopulateControls has replaced the designer strings.
        /// </summary>
        public ResizeMethod ResizeMethod
        {
            get
            {
                DropDownEnumItem item = (DropDownEnumItem)_method.SelectedItem;
                return (ResizeMethod)item.ItemEnum;
            }
            set
            {
                DropDownEnumItem.SelectItemInComboBox(_method, value);
            }
        }

        public ResizeMode ResizeMode
        {
            get
            {
                DropDownEnumItem item = (DropDownEnumItem)_mode.SelectedItem;
                return (ResizeMode)item.ItemEnum;
            }
            set
            {
                DropDownEnumItem.SelectItemInComboBox(_mode, value);
            }
        }

        public ResizeOptions ResizeOptions
        {
            get
            {
                DropDownEnumItem item = (DropDownEnumItem)_options.SelectedItem;
                return (ResizeOptions)item.ItemEnum;
            }
            set
            {
                DropDownEnumItem.SelectItemInComboBox(_options, value);
            }
        }

        /// <summary>
        /// Only the screen radio button is read; anything other than screen is reported as print.
        /// </summary>
        public ResizeType ResizeType
        {
            get
            {
                if (_useScreenSizes.Checked)
                    return ResizeType.Screen;
                else
                    return ResizeType.Print;
            }
            set
            {
                // Both radio buttons are set explicitly so the pair stays consistent, and each
                // change runs the CheckedChanged handlers that swap the size group boxes.
                if (value == ResizeType.Screen)
                {
                    _useScreenSizes.Checked = true;
                    _usePrintSizes.Checked = false;
                }
                else
                {
                    _useScreenSizes.Checked = false;
                    _usePrintSizes.Checked = true;
                }
            }
        }

        public ScreenMeasurement ResizeScreenWidth
        {
            get
            {
                return _screenWidth.Measurement;
            }
            set
            {
                _screenWidth.Measurement = value;
            }
        }

        public ScreenMeasurement ResizeScreenHeight
        {
            get
            {
                return _screenHeight.Measurement;
            }
            set
            {
            _screenHeight.Measurement = value;
            }
        }

        public PrintMeasurement ResizePrintWidth
        {
            get
            {
                return _printWidth.Measurement;
            }
            set
            {
                _printWidth.Measurement = value;
            }
        }

        public PrintMeasurement ResizePrintHeight
        {
            get
            {
                return _printHeight.Measurement;
            }
            set
            {
                _printHeight.Measurement = value;
            }
        }

        /// <summary>
        /// The setter throws ArgumentOutOfRangeException for values outside the designer range of
        /// 10 to 1000 DPI.
        /// </summary>
        public int PrintResoultionDpi
        {
            get
            {
                return (int)_resolutionDpi.Value;
            }
            set
            {
                _resolutionDpi.Value = (decimal)value;
            }
        }
               
        public Color BackgroundColour
        {
            get
            {
                return _background.Colour;
            }
            set
            {
                _background.Colour = value;
            }
        }

        #endregion 

        #region Privates 

        /// <summary>
        /// Screen sizes default to 100 percent of the source and print sizes to 6 x 4 inches.
        /// </summary>
        private void PopulateControls()
        {
            // Default some values
            _screenWidth.Measurement = new ScreenMeasurement(100, ScreenUnits.Percent);
            _screenHeight.Measurement = new ScreenMeasurement(100, ScreenUnits.Percent);
            _printWidth.Measurement = new PrintMeasurement(6, PrintUnits.Inches);
            _printHeight.Measurement = new PrintMeasurement(4, PrintUnits.Inches);

            RefreshSizeList();
   
            _method.Items.Clear();
            ResizeMethodConverter resizeMethod = new ResizeMethodConverter();
            // Each enum value becomes one item whose display text comes from its converter in the
            // current culture, so combo order follows the enum's value order.
            System.Array resizeMethods = System.Enum.GetValues(typeof(ResizeMethod));
            foreach (ResizeMethod enumItem in resizeMethods)
            {
                DropDownEnumItem enumComboItem = new DropDownEnumItem(enumItem, resizeMethod.ConvertTo(null, System.Threading.Thread.CurrentThread.CurrentCulture, enumItem, typeof(string)).ToString());
                _method.Items.Add(enumComboItem);
            }
            _method.SelectedIndex = 0;

            _mode.Items.Clear();
            ResizeModeConverter resizeMode = new ResizeModeConverter();
            System.Array resizeModes = System.Enum.GetValues(typeof(ResizeMode));
            foreach (ResizeMode enumItem in resizeModes)
            {
                DropDownEnumItem enumComboItem = new DropDownEnumItem(enumItem, resizeMode.ConvertTo(null, System.Threading.Thread.CurrentThread.CurrentCulture, enumItem, typeof(string)).ToString());
                _mode.Items.Add(enumComboItem);
            }
            // Setting the index raises SelectedIndexChanged, which runs _mode_SelectedIndexChanged
            // and sets the initial enabled state of the size and background controls.
            _mode.SelectedIndex = 0;

            _options.Items.Clear();
            ResizeOptionsConverter optionsConverter = new ResizeOptionsConverter();
            System.Array resizeOptions = System.Enum.GetValues(typeof(ResizeOptions));
            foreach (ResizeOptions enumItem in resizeOptions)
            {
                DropDownEnumItem enumComboItem = new DropDownEnumItem(enumItem, optionsConverter.ConvertTo(null, System.Threading.Thread.CurrentThread.CurrentCulture, enumItem, typeof(string)).ToString());
                _options.Items.Add(enumComboItem);
            }
            _options.SelectedIndex = 0;
        }

        private void RefreshSizeList()
        {
            // Clearing first means a refresh after adding a custom size rebuilds the whole list
            // without duplicating the built-in entries.
            _size.Items.Clear();
            _size.Items.Add(new ImageSize("Thumbnail (100 x 100)", 100, 100));
            _size.Items.Add(new ImageSize("Email (500 x 500)", 500, 500));
            _size.Items.Add(new ImageSize("VGA (640 x 480)", 640, 480));
            _size.Items.Add(new ImageSize("NTSC (720 x 480)", 720, 480));
            _size.Items.Add(new ImageSize("PAL (768 x 576)", 768, 576));
            _size.Items.Add(new ImageSize("SVGA (800 x 600)", 800, 600));
            _size.Items.Add(new ImageSize("XGA (1024 x 768)", 1024, 768));
            _size.Items.Add(new ImageSize("HDTV (1280 x 720)", 1280, 720));
            _size.Items.Add(new ImageSize("UXGA (1600 x 1200)", 1600, 1200));
            _size.Items.Add(new ImageSize("HDTV (1920 x 1080)", 1920, 1080));

            // Fetch the saved defaults
            string file = Path.Combine(Application.StartupPath, "CustomSizes.xml");
            XmlDocument xmlDocument = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the file are not fetched
            // while loading.
            xmlDocument.XmlResolver = null;
            if (File.Exists(file))
            {
                xmlDocument.Load(file);
                // Only ImageSize child elements of the root are read; a missing or non-numeric
                // width or height makes int.Parse throw, which aborts the whole refresh.
                XmlNodeList nodes = xmlDocument.DocumentElement.SelectNodes("ImageSize");

                foreach (XmlElement element in nodes)
                {
                    string text     = element.GetAttribute("text");
                    int width       = int.Parse(element.GetAttribute("width"));
                    int height      = int.Parse(element.GetAttribute("height"));

                    _size.Items.Add(new ImageSize(text, width, height));
                }
            }
            // Index 0 is always the thumbnail entry, since the built-in items are added before the
            // saved ones.
            _size.SelectedIndex = 0;
        }

        private void AddCurrentSizeToList()
        {
            // Fetch the existing defaults
            string file = Path.Combine(Application.StartupPath, "CustomSizes.xml");
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            if (File.Exists(file))
            {
                xmlDocument.Load(file);
            }
            else
            {
                // When no file exists yet an empty ImageSizes root is created, so the append below
                // always has a document element.
                xmlDocument.LoadXml("<?xml version=\"1.0\" ?><ImageSizes></ImageSizes>");
            }

            // Add our new custom size
            XmlElement el = xmlDocument.CreateElement("ImageSize");
            // A custom 640 x 480 size produces text such as "Custom 640 x 480" along with width
            // and height attributes.
            el.SetAttribute("text", String.Format("Custom {0} x {1}", _width.Value, _height.Value));
            el.SetAttribute("width", _width.Value.ToString());
            el.SetAttribute("height", _height.Value.ToString());
            xmlDocument.DocumentElement.AppendChild(el);

            // Save back change
            xmlDocument.Save(file);

            // Refresh
            RefreshSizeList();
        }

        /// <summary>
        /// A list entry pairing display text with pixel dimensions; ToString returns the text so
        /// the combo box shows it.
        /// </summary>
        private class ImageSize
        {
            private string _text = null;
            private int _width = 0;
            private int _height = 0;

            public ImageSize(string text, int width, int height)
            {
                _text = text;
                _width = width;
                _height = height;
            }

            public string Text
            {
                get { return _text; }
            }

            public int Width
            {
                get { return _width; }
            }

            public int Height
            {
                get { return _height; }
            }

            public override string ToString()
            {
                return _text;
            }
        }

        #endregion 

        #region Event Handlers 

        private void _hideAdvancedLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            _advancedControls.Visible = false;
            _basicControls.Visible = true;
            // The flag is taken from panel visibility so it matches what the user sees, like the
            // UseSimpleSettings setter.
            _simpleSettings = _basicControls.Visible;
        }

        private void _showAdvancedLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {                                                                
            _advancedControls.Visible = true;
            _basicControls.Visible = false;
            _simpleSettings = _basicControls.Visible;
        }
                
        /// <summary>
        /// The two group boxes share one position, so exactly one is shown, according to the
        /// checked radio button.
        /// </summary>
        private void _useScreenSizes_CheckedChanged(object sender, EventArgs e)
        {
            _screenSizes.Visible = _useScreenSizes.Checked;
            _printSizes.Visible = _usePrintSizes.Checked;
        }

        private void _usePrintSizes_CheckedChanged(object sender, EventArgs e)
        {
            _screenSizes.Visible = _useScreenSizes.Checked;
            _printSizes.Visible = _usePrintSizes.Checked;
        }
        
        private void _addCustomSizeToList_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            AddCurrentSizeToList();
        }

        /// <summary>
        /// Both radio handlers read both buttons, so whichever event fires first or second leaves
        /// the enabled state correct.
        /// </summary>
        private void _pickSizeFromList_CheckedChanged(object sender, EventArgs e)
        {
            _customSize.Enabled = _useCustomSize.Checked;
            _size.Enabled = _pickSizeFromList.Checked;
        }

        private void _useCustomSize_CheckedChanged(object sender, EventArgs e)
        {
            _customSize.Enabled = _useCustomSize.Checked;
            _size.Enabled = _pickSizeFromList.Checked;
        }

        /// <summary>
        /// Every control is re-enabled and the background disabled first, so that switching from
        /// one mode to another never leaves controls disabled from the previous mode.
        /// </summary>
        private void _mode_SelectedIndexChanged(object sender, EventArgs e)
        {
            _screenHeight.Enabled = true;
            _printHeight.Enabled = true;
            _screenWidth.Enabled = true;
            _printWidth.Enabled = true;
            _background.Enabled = false;
            _backgroundButton.Enabled = false;
            
            // A fixed width ignores height, so both height inputs are disabled; the fixed height
            // case below is the mirror.
            if (ResizeMode == ResizeMode.FixedWidth)
            {
                _screenHeight.Enabled = false;
                _printHeight.Enabled = false;
            }
            else if(ResizeMode == ResizeMode.FixedHeight)
            {
                _screenWidth.Enabled = false;
                _printWidth.Enabled = false;
            }
            else if (ResizeMode == ResizeMode.BestFitAndPad)
            {
                _background.Enabled = true;
                _backgroundButton.Enabled = true;
            }
        }

        private void _backgroundButton_Click(object sender, EventArgs e)
        {
            GalsaDex.Framework.Controls.ColourPicker.ColourPickerDialog dialog = new GalsaDex.Framework.Controls.ColourPicker.ColourPickerDialog();
            // The dialog opens on the current colour, and the control changes only when the user
            // confirms with OK.
            dialog.Colour = _background.Colour;

            if (dialog.ShowDialog() == DialogResult.OK)
                _background.Colour = dialog.Colour;
        }
        
        private void _resizeModeHelp_Click(object sender, EventArgs e)
        {
            // The help point ids are raised through HelpPointClicked for the host to resolve.
            OnHelpPointClicked("resizeMode");
        }

        private void _resizeMethodHelp_Click(object sender, EventArgs e)
        {
            OnHelpPointClicked("resizeMethod");
        }
        #endregion 
    }
}
