/*
 * Runs a Windows Forms colour picker that keeps one working colour in _colour and the colour it
 * was given in _originalColour. Every input (RGB, HSB and alpha sliders, the colour wheel, the
 * brightness bar, the hex text box, the swatch grid and desktop sampling) writes _colour first and
 * then calls UpdateControls with an UpdateType naming its source, which decides which groups of
 * controls are rewritten from _colour. While that rewrite runs, the _updating flag is raised so
 * the ValueChanged and TextChanged events it triggers are ignored rather than fed back. Desktop
 * picking is a 50 ms timer switched on and off by the Pick button, with the screen cursor swapped
 * while it runs. A licence check at construction decides whether the trial notice is shown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.IO;
using System.Diagnostics;
using System.ComponentModel;

using GalsaDex.Framework.Controls.ColourPicker.Utils;
using GalsaDex.Framework.Controls.ColourPicker.UserControls;
using GalsaDex.Framework.Controls.ColourPicker.Licencing;

namespace GalsaDex.Framework.Controls.ColourPicker
{
    /// <summary>
    /// ColourPickerDialog class
    /// </summary>
    [LicenseProvider(typeof(ColourPickerDialogLicenceProvider))]
    public partial class ColourPickerDialog : Form
    {
        /// <summary>
        /// Set once at construction. UpdateVisibleControls reads it to show OK beside Cancel in
        /// RunningMode.Dialog, or to hide OK and relabel Cancel as Exit in any other mode.
        /// </summary>
        private RunningMode _mode;
        /// <summary>
        /// Licence returned by LicenseManager.Validate through the provider named on the class
        /// attribute. It stays null when validation threw, and Dispose releases it when present.
        /// </summary>
        private License _license;

        /// <summary>
        /// The default constructor.
        /// </summary>
        public ColourPickerDialog()
        {
            // Parameterless construction runs as a dialog, with both OK and Cancel visible.
            Constructor(RunningMode.Dialog);
        }

        /// <summary>
        /// Constructor with a passed in RunningMode
        /// </summary>
        /// <param name="mode">The mode in which to run the control</param>
        public ColourPickerDialog(RunningMode mode)
        {
            Constructor(mode);
        }
        
        /// <summary>
        /// Shared body of both constructors. The steps depend on each other in order: the licence
        /// result toggles _trialMode, so the controls must exist first. _mode must be stored before
        /// UpdateVisibleControls reads it.
        /// </summary>
        private void Constructor(RunningMode mode)
        {
            // Have to initialize the components before anything else
            InitializeComponent();

            // Do some licence checking.
            try
            {
                // LicenseManager.Validate throws LicenseException when no valid licence is
                // granted, so reaching the next line means the trial notice can stay hidden.
                _license = LicenseManager.Validate(typeof(ColourPickerDialog), this);
                _trialMode.Visible = false;
            }
            catch (LicenseException e)
            {
                // A failed check does not stop construction. The user is told once, and the trial
                // panel with its purchase link is shown along the bottom of the form.
                MessageBox.Show(String.Format("A valid licence couldn't be found for ColourPickerDialog.NET.\r\nPlease purchase a licence from www.galsadex.example and embed the file as directed.\r\nColourPickerDialog.NET will now run in trial mode.\r\n({0})", e.Message), "ColourPickerDialog.NET", MessageBoxButtons.OK, MessageBoxIcon.Error);
                _trialMode.Visible = true;
            }

            // The cursor resource is read once here; desktop picking uses the same cursor.
            _eyeDropperStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("GalsaDex.Framework.Controls.ColourPicker.Cursors.dropper.cur");
            // The stream is kept open for the form's lifetime and closed in Dispose. The same
            // cursor is later given to every swatch panel in RenderSwatches and set on screen
            // while picking.
            _eyeDropperCursor = new Cursor(_eyeDropperStream);

            // Fills every control from _colour, which is still the default white until the Colour
            // property is set.
            UpdateControls(UpdateType.All);
            _mode = mode;
            UpdateVisibleControls();
        }

        /// <summary>
        /// Gets or sets the currently selected colour
        /// </summary>
        public Color Colour
        {
            get
            {
                return _colour;
            }
            set
            {
                // Setting the colour also makes it the Original colour drawn in _startingColour.
                // The value a caller sets before showing the form is therefore what the user
                // compares against; choices made inside the form change only _colour.
                _colour = value;
                _originalColour = _colour;

                // Repaint the original colour panel
                _startingColour.Refresh();

                // And update the rest
                UpdateControls(UpdateType.All);
            }
        }

        /// <summary>
        /// Gets or sets the form title
        /// </summary>
        public String Title
        {
            get
            {
                return this.Text;
            }
            set
            {
                // Title is simply another name for the form caption.
                this.Text = value;
            }
        }

        /// <summary>
        /// Sets whether or not to show the alpha controls/preview
        /// </summary>
        public Boolean ShowAlphaControls
        {
            get
            {
                return _showAlpha;
            }
            set
            {
                // Applied at once, so the form resizes even if it is already visible.
                _showAlpha = value;
                UpdateVisibleControls();
            }
        }

        private void UpdateVisibleControls()
        {
            // With alpha shown, the New group holds two previews: the checkered alpha preview at
            // the top and the opaque one below it at 85. Without alpha, the opaque preview fills
            // the group from 17 down, 128 tall.
            if (_showAlpha)
            {
                // Show the alpha stuff
                _alphaGroup.Visible = true;
                _currentColourWithAlpha.Visible = true;
                _currentColourNoAlpha.Height = 60;
                _currentColourNoAlpha.Top = 85;

                // Larger form
                this.Height = 560;
            }
            else
            {
                // Hide the alpha stuff
                _alphaGroup.Visible = false;
                _currentColourWithAlpha.Visible = false;
                _currentColourNoAlpha.Height = 128;
                _currentColourNoAlpha.Top = 17;

                // Smaller form
                this.Height = 500;
            }

            // Only RunningMode.Dialog offers OK. Otherwise the single remaining button closes the
            // form, and its label reads Exit.
            if (_mode == RunningMode.Dialog)
            {
                _ok.Visible = true;
                _cancel.Text = "Cancel";
            }
            else
            {
                _ok.Visible = false;
                _cancel.Text = "Exit";
            }
        }
                
        /// <summary>
        /// Builds one small clickable panel per named colour inside _swatches. It runs from Load,
        /// and clearing first means a repeat call does not stack duplicate panels.
        /// </summary>
        private void RenderSwatches()
        {
            // Clear the swatches panel
            _swatches.Controls.Clear();


            // Each entry is a known named colour, so its Name is available for the tooltip and its
            // alpha is 255.
            List<Color> colours = new List<Color>();
            colours.Add(Color.FromName("Black"));
            colours.Add(Color.FromName("White"));
            colours.Add(Color.FromName("DimGray"));
            colours.Add(Color.FromName("Gray"));
            colours.Add(Color.FromName("DarkGray"));
            colours.Add(Color.FromName("Silver"));
            colours.Add(Color.FromName("LightGray"));
            colours.Add(Color.FromName("Maroon"));
            colours.Add(Color.FromName("DarkRed"));
            colours.Add(Color.FromName("Red"));
            colours.Add(Color.FromName("Brown"));
            colours.Add(Color.FromName("Firebrick"));
            colours.Add(Color.FromName("IndianRed"));
            colours.Add(Color.FromName("LightCoral"));
            colours.Add(Color.FromName("RosyBrown"));
            colours.Add(Color.FromName("Salmon"));
            colours.Add(Color.FromName("Tomato"));
            colours.Add(Color.FromName("DarkSalmon"));
            colours.Add(Color.FromName("Coral"));
            colours.Add(Color.FromName("OrangeRed"));
            colours.Add(Color.FromName("LightSalmon"));
            colours.Add(Color.FromName("Sienna"));
            colours.Add(Color.FromName("Chocolate"));
            colours.Add(Color.FromName("SaddleBrown"));
            colours.Add(Color.FromName("SandyBrown"));
            colours.Add(Color.FromName("PeachPuff"));
            colours.Add(Color.FromName("Peru"));
            colours.Add(Color.FromName("Bisque"));
            colours.Add(Color.FromName("DarkOrange"));
            colours.Add(Color.FromName("BurlyWood"));
            colours.Add(Color.FromName("Tan"));
            colours.Add(Color.FromName("AntiqueWhite"));
            colours.Add(Color.FromName("NavajoWhite"));
            colours.Add(Color.FromName("BlanchedAlmond"));
            colours.Add(Color.FromName("PapayaWhip"));
            colours.Add(Color.FromName("Moccasin"));
            colours.Add(Color.FromName("Orange"));
            colours.Add(Color.FromName("Wheat"));
            colours.Add(Color.FromName("DarkGoldenrod"));
            colours.Add(Color.FromName("Goldenrod"));
            colours.Add(Color.FromName("Gold"));
            colours.Add(Color.FromName("Khaki"));
            colours.Add(Color.FromName("LemonChiffon"));
            colours.Add(Color.FromName("PaleGoldenrod"));
            colours.Add(Color.FromName("DarkKhaki"));
            colours.Add(Color.FromName("LightGoldenrodYellow"));
            colours.Add(Color.FromName("Olive"));
            colours.Add(Color.FromName("Yellow"));
            colours.Add(Color.FromName("OliveDrab"));
            colours.Add(Color.FromName("YellowGreen"));
            colours.Add(Color.FromName("DarkOliveGreen"));
            colours.Add(Color.FromName("GreenYellow"));
            colours.Add(Color.FromName("Chartreuse"));
            colours.Add(Color.FromName("LawnGreen"));
            colours.Add(Color.FromName("DarkSeaGreen"));
            colours.Add(Color.FromName("LightGreen"));
            colours.Add(Color.FromName("ForestGreen"));
            colours.Add(Color.FromName("LimeGreen"));
            colours.Add(Color.FromName("PaleGreen"));
            colours.Add(Color.FromName("DarkGreen"));
            colours.Add(Color.FromName("Green"));
            colours.Add(Color.FromName("Lime"));
            colours.Add(Color.FromName("SeaGreen"));
            colours.Add(Color.FromName("MediumSeaGreen"));
            colours.Add(Color.FromName("SpringGreen"));
            colours.Add(Color.FromName("MediumSpringGreen"));
            colours.Add(Color.FromName("MediumAquamarine"));
            colours.Add(Color.FromName("Aquamarine"));
            colours.Add(Color.FromName("Turquoise"));
            colours.Add(Color.FromName("LightSeaGreen"));
            colours.Add(Color.FromName("MediumTurquoise"));
            colours.Add(Color.FromName("DarkSlateGray"));
            colours.Add(Color.FromName("PaleTurquoise"));
            colours.Add(Color.FromName("Teal"));
            colours.Add(Color.FromName("DarkCyan"));
            colours.Add(Color.FromName("Cyan"));
            colours.Add(Color.FromName("Aqua"));
            colours.Add(Color.FromName("DarkTurquoise"));
            colours.Add(Color.FromName("CadetBlue"));
            colours.Add(Color.FromName("PowderBlue"));
            colours.Add(Color.FromName("LightBlue"));
            colours.Add(Color.FromName("DeepSkyBlue"));
            colours.Add(Color.FromName("SkyBlue"));
            colours.Add(Color.FromName("LightSkyBlue"));
            colours.Add(Color.FromName("SteelBlue"));
            colours.Add(Color.FromName("DodgerBlue"));
            colours.Add(Color.FromName("SlateGray"));
            colours.Add(Color.FromName("LightSlateGray"));
            colours.Add(Color.FromName("LightSteelBlue"));
            colours.Add(Color.FromName("CornflowerBlue"));
            colours.Add(Color.FromName("RoyalBlue"));
            colours.Add(Color.FromName("MidnightBlue"));
            colours.Add(Color.FromName("Navy"));
            colours.Add(Color.FromName("DarkBlue"));
            colours.Add(Color.FromName("MediumBlue"));
            colours.Add(Color.FromName("Blue"));
            colours.Add(Color.FromName("SlateBlue"));
            colours.Add(Color.FromName("DarkSlateBlue"));
            colours.Add(Color.FromName("MediumSlateBlue"));
            colours.Add(Color.FromName("MediumPurple"));
            colours.Add(Color.FromName("BlueViolet"));
            colours.Add(Color.FromName("Indigo"));
            colours.Add(Color.FromName("DarkOrchid"));
            colours.Add(Color.FromName("DarkViolet"));
            colours.Add(Color.FromName("MediumOrchid"));
            colours.Add(Color.FromName("Thistle"));
            colours.Add(Color.FromName("Plum"));
            colours.Add(Color.FromName("Violet"));
            colours.Add(Color.FromName("Purple"));
            colours.Add(Color.FromName("DarkMagenta"));
            colours.Add(Color.FromName("Magenta"));
            colours.Add(Color.FromName("Fuchsia"));
            colours.Add(Color.FromName("Orchid"));
            colours.Add(Color.FromName("MediumVioletRed"));
            colours.Add(Color.FromName("DeepPink"));
            colours.Add(Color.FromName("HotPink"));
            colours.Add(Color.FromName("PaleVioletRed"));
            colours.Add(Color.FromName("Crimson"));
            colours.Add(Color.FromName("Pink"));
            colours.Add(Color.FromName("LightPink"));

            // Render them out
            Int32 top = 1;
            Int32 left = 1;
            // Each cell is 13 by 13 with a 1-pixel gap, so the step is 14. With the 101-wide
            // panel, left runs 1, 15, 29, ..., 99; the next step to 113 exceeds 101, so the row
            // wraps to left 1, top 15.
            Size swatchSize = new Size(13, 13);

            // Allow for width of swatches +1 for the border
            foreach (Color swatchColour in colours)
            {
                Console.WriteLine("colours.Add(Color.FromName(\"" + swatchColour.Name + "\"));");

                // Create a panel
                Panel swatchPanel = new Panel();
                swatchPanel.Location = new Point(left, top);
                swatchPanel.Size = swatchSize;
                swatchPanel.BorderStyle = BorderStyle.FixedSingle;
                swatchPanel.BackColor = swatchColour;
                // The colour is stored in Tag so the one shared click handler can read it back
                // from the sender.
                swatchPanel.Tag = swatchColour;
                swatchPanel.Cursor = _eyeDropperCursor;
                swatchPanel.Click += new EventHandler(swatchPanel_Click);

                // Add a ToolTip
                _toolTip.SetToolTip(swatchPanel, String.Format("{0}, {1}, {2} ({3})", swatchPanel.BackColor.R, swatchPanel.BackColor.G, swatchPanel.BackColor.B, swatchColour.Name));

                _swatches.Controls.Add(swatchPanel);

                // The width check runs after advancing, so a cell is placed at any left value up
                // to the panel width before wrapping.
                left += swatchSize.Width + 1;
                if (left > _swatches.Width)
                {
                    left = 1;
                    top += swatchSize.Height + 1;
                }
            }
        }

        /// <summary>
        /// Rewrites controls from _colour, leaving alone the group that was the source. RGB
        /// refreshes the HSB sliders, wheel and bar. HSB and BrightnessBar refresh the RGB sliders.
        /// Web and All refresh both groups, AllButNoWheel does the same but skips the wheel, and
        /// Alpha refreshes neither. Alpha, both previews and the hex text are rewritten for every
        /// type.
        /// </summary>
        private void UpdateControls(UpdateType updateType)
        {
            // Stays true for the whole method, so each ValueChanged and TextChanged raised by the
            // assignments below is ignored by the handlers. Without it, every assignment would
            // recompute _colour and call back in here.
            _updating = true;

            // Update the values
            ColourConverter.HSB hsb = ColourConverter.RGBtoHSB(new ColourConverter.RGB(_colour.R, _colour.G, _colour.B));
            // Update everything else to reflect the changes
            if (updateType == UpdateType.HSB || updateType == UpdateType.Web || updateType == UpdateType.All || updateType == UpdateType.AllButNoWheel || updateType == UpdateType.BrightnessBar)
            {
                _red.Value = _colour.R;
                _green.Value = _colour.G;
                _blue.Value = _colour.B;
            }
            if (updateType == UpdateType.RGB || updateType == UpdateType.Web || updateType == UpdateType.All || updateType == UpdateType.AllButNoWheel)
            {
                // The HSB sliders are rewritten only when they were not the source. Values the
                // user set there are therefore not replaced by ones recomputed from the rounded
                // RGB colour.
                _hue.Value = hsb.Hue;
                _saturation.Value = hsb.Saturation;
                _brightness.Value = hsb.Brightness;

                if (updateType != UpdateType.AllButNoWheel)
                {
                    _colourWheel.Colour = hsb;
                    _colourWheel.Refresh();
                }

                // The bar's top end is the current hue and saturation at full brightness 255, so
                // the bar spans that colour's brightness range. Its marker follows the brightness
                // slider just set.
                _brightnessBar.TopColour = ColourConverter.HSBtoColor(_hue.Value, _saturation.Value, 255);
                _brightnessBar.Value = _brightness.Value;
                _brightnessBar.Refresh();
            }

            // The bar itself was the source, so only the brightness slider is synced from the new
            // colour. Hue and saturation keep their values.
            if (updateType == UpdateType.BrightnessBar)
            {
                // Update the brightness control when the brightness bar has been moved
                _brightness.Value = hsb.Brightness;
            }

            _alpha.Value = _colour.A;
            // FromArgb(255, colour) keeps R, G and B and forces A to 255, so this preview always
            // shows the colour opaque.
            _currentColourNoAlpha.BackColor = Color.FromArgb(255, _colour);
            _currentColourNoAlpha.Refresh();
            // This preview draws _colour in its Paint handler, so a refresh is all it needs.
            _currentColourWithAlpha.Refresh();

            // Writing the text raises TextChanged, which the handler ignores because _updating is
            // still set.
            _web.Text = ColourConverter.ColorToHex(_colour);
            
            _updating = false;
        }

        private Color _colour = Color.White;
        private Color _originalColour = Color.White;

        /// <summary>
        /// Changes the on-screen cursor while desktop picking runs. It is reset when picking stops
        /// and in Dispose.
        /// </summary>
        private ScreenCursor _screenCursor = new ScreenCursor();

        private Boolean _updating;

        /// <summary>
        /// Starts true, so the form first appears at the larger size with the alpha controls.
        /// </summary>
        private Boolean _showAlpha = true;

        // Whether the left button has been up since picking started: under Mono the press on Pick
        // checks it as it takes the focus, and that press must not end the pick.
        private Boolean _releasedSincePickStarted;

        private Cursor _eyeDropperCursor;
        private Stream _eyeDropperStream;

        /// <summary>
        /// Disposes the designer components, puts back any cursor set for picking, closes the
        /// cursor resource stream and releases the licence.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // The cursor is reset whether or not a pick is running, so a form disposed mid-pick
            // does not leave the dropper cursor in place.
            if (disposing)
            {
                // Ditch the screen cursor
                _screenCursor.ResetCursor();
                
                // Get rid of the cursor
                if (_eyeDropperStream != null)
                {
                    // This is the stream the dropper cursor was created from in the constructor.
                    _eyeDropperStream.Close();
                    _eyeDropperStream.Dispose();
                }

                // Get rid of the licence.
                if (_license != null)
                {
                    // Cleared after disposal so a second Dispose call skips it.
                    _license.Dispose();
                    _license = null;
                }
            }

            base.Dispose(disposing);
        }


        /// <summary>
        /// Copies an 11 by 11 block of the screen centred on the pointer into a 24-bit RGB bitmap,
        /// which has no alpha. It shows the block in the magnifier and takes the magnifier's centre
        /// pixel as the new colour, keeping the current alpha slider value.
        /// </summary>
        private void GetCurrentDesktopPixelColour()
        {
            // Determine the area to grab
            Size area = new Size(11, 11);

            // Get the cursor position
            Point location = Cursor.Position;

            // Set the top left
            location.X = location.X - (area.Width / 2);
            // Integer halving gives 5 here. For a pointer at (100, 200), the copy starts at (95,
            // 195), so the pointer's pixel lands at (5, 5), the middle of the 11-pixel block.
            location.Y = location.Y - (area.Height / 2);

            // Create a bitmap the magnifier will use
            Bitmap bitmap = new Bitmap(area.Width, area.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            // Get a graphics context
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                // And copy the bitmap from the screen
                graphics.CopyFromScreen(location, new Point(0, 0), area);
            }

            // Give the magnifier the bitmap
            _magnifier.Bitmap = bitmap;

            // Set the current colour
            _colour = Color.FromArgb(_alpha.Value, _magnifier.GetCenterPixel());

            // Update the controls
            UpdateControls(UpdateType.All);
        }

        #region Event Handlers
        private void swatchPanel_Click(object sender, EventArgs e)
        {
            // Swatch colours are opaque named colours, so picking one also sets alpha back to 255.
            _colour = (Color)((Panel)sender).Tag;
            UpdateControls(UpdateType.All);
        }

        private void _red_ValueChanged(object sender, EventArgs e)
        {
            // Ignored while UpdateControls is writing the sliders; otherwise the sync would feed
            // back into itself.
            if (!_updating)
            {
                _colour = Color.FromArgb(_colour.A, _red.Value, _colour.G, _colour.B);
                UpdateControls(UpdateType.RGB);
            }
        }

        private void _green_ValueChanged(object sender, EventArgs e)
        {
            if (!_updating)
            {
                _colour = Color.FromArgb(_colour.A, _colour.R, _green.Value, _colour.B);
                UpdateControls(UpdateType.RGB);
            }
        }

        private void _blue_ValueChanged(object sender, EventArgs e)
        {
            if (!_updating)
            {
                _colour = Color.FromArgb(_colour.A, _colour.R, _colour.G, _blue.Value);
                UpdateControls(UpdateType.RGB);
            }
        }

        /// <summary>
        /// Shared by all three HSB sliders. The colour is rebuilt from their current values, then
        /// the wheel and bar are updated here, because UpdateType.HSB only rewrites the RGB
        /// sliders.
        /// </summary>
        private void _hsv_ValueChanged(object sender, EventArgs e)
        {
            if (!_updating)
            {
                ColourConverter.RGB rgb = ColourConverter.HSBtoRGB(_hue.Value, _saturation.Value, _brightness.Value);
                _colour = Color.FromArgb(_colour.A, rgb.Red, rgb.Green, rgb.Blue);
                UpdateControls(UpdateType.HSB);

                _colourWheel.Colour = new ColourConverter.HSB(_hue.Value, _saturation.Value, _brightness.Value);
                _colourWheel.Refresh();

                _brightnessBar.TopColour = ColourConverter.HSBtoColor(_hue.Value, _saturation.Value, 255);
                _brightnessBar.Value = _brightness.Value;
                _brightnessBar.Refresh();
            }
        }

        private void _colourWheel_ColourChangedByClick(object sender, EventArgs e)
        {
            // The wheel supplies hue and saturation, and brightness comes from the slider.
            // AllButNoWheel leaves the wheel on the point just clicked while the sliders and bar
            // follow.
            ColourConverter.RGB rgb = ColourConverter.HSBtoRGB(_colourWheel.Colour.Hue, _colourWheel.Colour.Saturation, _brightness.Value);
            _colour = Color.FromArgb(_colour.A, rgb.Red, rgb.Green, rgb.Blue);
            UpdateControls(UpdateType.AllButNoWheel);
        }

        private void _brightnessBar_ValueChangedByClick(object sender, EventArgs e)
        {
            // Hue and saturation come from the sliders and brightness from the bar. Alpha is
            // carried over from the current colour.
            ColourConverter.RGB rgb = ColourConverter.HSBtoRGB(_hue.Value, _saturation.Value, _brightnessBar.Value);
            _colour = Color.FromArgb(_colour.A, rgb.Red, rgb.Green, rgb.Blue);
            UpdateControls(UpdateType.BrightnessBar);
        }

        private void _alpha_ValueChanged(object sender, EventArgs e)
        {
            if (!_updating)
            {
                // Only alpha changes here. UpdateType.Alpha skips both slider groups, since RGB
                // and HSB are unaffected.
                _colour = Color.FromArgb(_alpha.Value, _colour.R, _colour.G, _colour.B);
                UpdateControls(UpdateType.Alpha);
            }
        }

        /// <summary>
        /// Acts only once the text is long enough for a full colour: "#FF8000" (7 characters with
        /// #) or "FF8000" (6 without) pass, while "#FF80" or "FF80" do nothing yet.
        /// </summary>
        private void _web_TextChanged(object sender, EventArgs e)
        {
            // Check the length of the web string and ensure we are trying to set a colour
            if (((_web.Text.Length >= 7) && _web.Text.StartsWith("#")) ||
                ((_web.Text.Length >= 6) && !_web.Text.StartsWith("#")))
            {
                // Ensure we're not just updating
                if (!_updating)
                {
                    // Only R, G and B come from the text. Alpha is kept from the current colour.
                    _colour = Color.FromArgb(_colour.A, ColourConverter.HexToColor(_web.Text));
                    // UpdateType.Web ends by rewriting _web.Text from ColorToHex, which moves the
                    // caret, so the caret is moved back to the end afterwards.
                    UpdateControls(UpdateType.Web);

                    // Ensure the text cursor is at the end
                    _web.SelectionStart = _web.Text.Length;
                }
            }
        }

        private void _ok_Click(object sender, EventArgs e)
        {
            // DialogResult is set before Close, so ShowDialog returns OK to the caller, which can
            // then read Colour.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void _cancel_Click(object sender, EventArgs e)
        {
            // In non-dialog mode this button reads Exit but still returns Cancel.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void _currentColourWithAlpha_Paint(object sender, PaintEventArgs e)
        {
            // Fills with the checkered image 0 first, then paints the colour with its alpha over
            // it, so lower alpha lets more of the pattern show through.
            Rectangle r = new Rectangle(0, 0, _currentColourWithAlpha.Width, _currentColourWithAlpha.Height);

            e.Graphics.FillRectangle(new TextureBrush(_images.Images[0]), r);
            e.Graphics.FillRectangle(new SolidBrush(_colour), r);
        }

        private void _startingColour_Paint(object sender, PaintEventArgs e)
        {
            // Same layering as the alpha preview, but for the colour given through the Colour
            // property.
            Rectangle r = new Rectangle(0, 0, _startingColour.Width, _startingColour.Height);

            e.Graphics.FillRectangle(new TextureBrush(_images.Images[0]), r);
            e.Graphics.FillRectangle(new SolidBrush(_originalColour), r);
        }

        #endregion

        /// <summary>
        /// Runs every 50 ms while desktop picking is on. Pressing the left mouse button, once it has
        /// been up since picking started, unchecks the button, and that stops the timer and
        /// restores the cursor through CheckedChanged.
        /// </summary>
        private void _desktopColourPickerTimer_Tick(object sender, EventArgs e)
        {
            // Exact comparison, so only the left button pressed on its own counts as the press
            // that ends picking.
            if (Control.MouseButtons == MouseButtons.Left)
            {
                if (_releasedSincePickStarted)
                {
                    // Unchecking raises CheckedChanged, which stops this timer, releases capture
                    // and restores the cursor.
                    _pickDesktopColour.Checked = false;
                }
            }
            else
            {
                _releasedSincePickStarted = true;
                // The button holds the mouse while picking (the click that checked it has let it
                // go), so a click over another window ends the pick too.
                _pickDesktopColour.Capture = true;
                // Samples on every tick while the button is up, so the magnifier and all controls
                // follow the pointer at the timer rate.
                GetCurrentDesktopPixelColour();
            }
        }

        private void _pickDesktopColour_CheckedChanged(object sender, EventArgs e)
        {
            if (_pickDesktopColour.Checked)
            {
                // Cleared at each start so the press that checked Pick cannot end the pick. The
                // first tick with the button up sets it.
                _releasedSincePickStarted = false;
                _desktopColourPickerTimer.Enabled = true;
                // The dropper cursor is shown across the screen, not just over this form.
                _screenCursor.SetCursor(_eyeDropperCursor);
            }
            else
            {
                _desktopColourPickerTimer.Enabled = false;
                _pickDesktopColour.Capture = false;
                // The cursor set for picking must be put back here, or it stays changed after
                // picking ends.
                _screenCursor.ResetCursor();
            }
        }

        private void _purchaseLicence_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Passing a web address to Process.Start asks the shell to open it. Any failure is
                // reported in a message box instead of escaping the handler.
                Process.Start("http://www.galsadex.example");
            }
            catch (Exception )
            {
                MessageBox.Show("Unable to launch www.galsadex.example", "ColourPickerDialog.NET", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ColourPickerDialog_Load(object sender, EventArgs e)
        {
            // By Load, the constructor has already created _eyeDropperCursor, which every swatch
            // panel uses.
            RenderSwatches();
        }
    }
}
