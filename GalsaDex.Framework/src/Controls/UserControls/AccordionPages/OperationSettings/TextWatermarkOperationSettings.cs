/*
 * Provides an editing page for a text overlay operation, where most settings live in input
 * controls and typed properties read and write those controls, converting values where needed.
 * GetOperationFromSettings builds a new TextOverlay from the properties, and
 * PopulateSettingsFromOperation writes one back through the same properties, so the two must cover
 * the same settings. The font is not held by any control; it is kept in a field and shown as text
 * in a read-only box. Colour is split between an RGB colour control and an opacity percentage,
 * which TextColour joins into one ARGB colour. The constructor fills both drop-down lists before
 * any getter can read their selected items.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GalsaDex.Framework.Common;
using GalsaDex.Framework.Common.Converters;
using GalsaDex.Framework.Common.Types;
using GalsaDex.Framework.Controls.ColourPicker;
using GalsaDex.Framework.Controls.Forms;
using GalsaDex.Framework.Imaging.Processors;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;

namespace GalsaDex.Framework.Controls.UserControls.AccordionPages.OperationSettings
{
    /// <summary>
    /// Settings page for the TextOverlay operation. It maps the controls to a TextOverlay and back.
    /// </summary>
    public class TextWatermarkOperationSettings : UserControl, IOperationSettingsControl
    {
        /// <summary>
        /// Only the ParentPage property reads or writes this field; nothing else in this class uses
        /// it.
        /// </summary>
        private AccordionPage _parentPage;
        private Label label1;
        private TextBox _text;
        /// <summary>
        /// Apart from this starting value, only the TextFont setter and the font dialog handler
        /// replace it, and both refresh _fontDisplay afterwards.
        /// </summary>
        private Font _font = new Font("Arial",12);

        private ColourControl _colour;
        private Label _matteLabel;
        private Button _colourButton;
        private System.Windows.Forms.LinkLabel _insertVariable;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown _rotation;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox _fontDisplay;
        private System.Windows.Forms.Button _browseFonts;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox _alignment;
        private System.Windows.Forms.GroupBox _textPosition;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox _position;
        private ScreenMeasurementControl _topMargin;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private ScreenMeasurementControl _leftMargin;
        private ScreenMeasurementControl _bottomMargin;
        private ScreenMeasurementControl _rightMargin;
        private System.Windows.Forms.Label label11;
        /// <summary>
        /// The designer sets no Minimum or Maximum here, so the NumericUpDown defaults of 0 to 100
        /// apply and every value maps to an alpha from 0 to 255.
        /// </summary>
        private System.Windows.Forms.NumericUpDown _opacity;
        private System.Windows.Forms.Label label12;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public TextWatermarkOperationSettings()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // InitializeComponent ends by setting each margin's Value to 3; this resets every
            // margin to zero pixels.
            _topMargin.Measurement = new ScreenMeasurement(0,ScreenUnits.Pixels);
            _rightMargin.Measurement = new ScreenMeasurement(0, ScreenUnits.Pixels);
            _bottomMargin.Measurement = new ScreenMeasurement(0, ScreenUnits.Pixels);
            _leftMargin.Measurement = new ScreenMeasurement(0, ScreenUnits.Pixels);
            // Fills both drop-down lists and selects their first entries, so the TextAlignment and
            // Position getters work even before an operation is loaded.
            PopulateOptions();
            // Shows the default Arial 12 font before any operation is loaded.
            RefreshFontDisplay();
        }

        #region IOperationSettingsControl  Members

        public AccordionPage ParentPage
        {
            get
            {
                return _parentPage;
            }
            set
            {
                _parentPage = value;
            }
        }

        /// <summary>
        /// PopulateSettingsFromOperation casts its argument to this same type.
        /// </summary>
        public Type OperationType
        {
            get
            {
                return typeof(TextOverlay);
            }
        }

        #endregion

        public string TextWatermark
        {
            get
            {
                // Returned as typed, including any text placed by the variable picker; there is no
                // trimming or empty check, so an empty string goes through to the operation.
                return _text.Text;
            }
            set
            {
                _text.Text = value;
            }
        }

        public Font TextFont
        {
            get
            {
                return _font;
            }
            set
            {
                _font = value;
                // Keeps the read-only font box in step with the stored font.
                RefreshFontDisplay();
            }
        }
        public Color TextColour
        {
            get
            {
              // Opacity is kept as a percentage (0 to 100) and mapped to alpha 0 to 255, e.g. 50%
              // gives Math.Round(127.5) = 128 and 100% gives 255. The colour control itself holds
              // no alpha.
              return Color.FromArgb((int)Math.Round(2.55f * (float)_opacity.Value), _colour.Colour);                
            }
            set
            {
                // The alpha is dropped here so the colour control always holds a fully opaque
                // colour.
                _colour.Colour = Color.FromArgb(value.R,value.G,value.B);
                // The colour control keeps only RGB, so alpha is carried by the opacity box. Alpha
                // 128 becomes 128 / 2.55 = 50.2, stored as 50%, so a round trip can shift alpha by
                // one step (128 reads back as 128, 127 as 128).
                _opacity.Value = (int)Math.Round((float)value.A / 2.55f);
            }
        }

        public TextAlignment TextAlignment
        {
            get
            {
                return (TextAlignment)((DropDownEnumItem)_alignment.SelectedItem).ItemEnum;
            }
            set
            {
                DropDownEnumItem.SelectItemInComboBox(_alignment, value);
            }
        }

        public float Rotation
        {
            get
            {
                // Decimal to float conversion; the control keeps one decimal place, so 45.5 reads
                // back as 45.5f.
                return (float)_rotation.Value;
            }
            set
            {
                // NumericUpDown throws for values outside its Minimum and Maximum, which the
                // designer sets to 0 and 359.9 degrees in 0.5 steps.
                _rotation.Value = (decimal)value;
            }
        }

        public ContentAlignment Position
        {
            get
            {
                return (ContentAlignment)((DropDownEnumItem)_position.SelectedItem).ItemEnum;
            }
            set
            {
                // If no entry matches, the current selection is left as it was.
                foreach (DropDownEnumItem item in _position.Items)
                {
                    // There is no break, so every item is compared and, with duplicate values, the
                    // last match is the one selected.
                    if ((ContentAlignment) item.ItemEnum == value)
                    {
                        _position.SelectedItem = item;
                    }
                }
            }
        }

        /// <summary>
        /// The four margin properties pass ScreenMeasurement values straight to and from their
        /// controls with no conversion or range check here; the designer gives each control a range
        /// of 0 to 30000 in steps of 1.
        /// </summary>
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
        /// Builds a new TextOverlay on each call from the property getters, so conversions such as
        /// opacity to alpha happen here; a setting added to the page needs a line here and in
        /// PopulateSettingsFromOperation.
        /// </summary>
        public IOperation GetOperationFromSettings()
        {
            TextOverlay operation = new TextOverlay();
            operation.Text =  TextWatermark;
            operation.Font = TextFont;
            operation.TextColour = TextColour;
            operation.TextAlignment = TextAlignment;
            operation.Rotation = Rotation;
            operation.Position = Position;
            operation.TopMargin = TopMargin;
            operation.RightMargin = RightMargin;
            operation.BottomMargin = BottomMargin;
            operation.LeftMargin = LeftMargin;
            // The page keeps no reference to the returned operation.
            return operation;
        }

        /// <summary>
        /// Mirrors GetOperationFromSettings property by property, so each value passes through the
        /// setters, which refresh the font display and split the colour into RGB and opacity.
        /// </summary>
        public void PopulateSettingsFromOperation(IOperation operation)
        {
            // Throws InvalidCastException for anything but a TextOverlay, the type OperationType
            // reports.
            TextOverlay settings = (TextOverlay)operation;
            TextWatermark = settings.Text;
            TextFont = settings.Font;
            TextColour = settings.TextColour;
            TextAlignment = settings.TextAlignment;
            // A rotation outside 0 to 359.9 makes the NumericUpDown throw
            // ArgumentOutOfRangeException, and the position and margins after this line are then
            // not applied.
            Rotation = settings.Rotation;
            Position = settings.Position;
            TopMargin = settings.TopMargin;
            RightMargin = settings.RightMargin;
            BottomMargin = settings.BottomMargin;
            LeftMargin = settings.LeftMargin;
        }

        #region Private Members

        /// <summary>
        /// Fills the alignment list from every TextAlignment value and the position list from every
        /// ContentAlignment value, each entry pairing an enum value with its display text, then
        /// selects the first entry of each list.
        /// </summary>
        private void PopulateOptions()
        {
            // Clearing first means a second call rebuilds the list instead of adding duplicate
            // entries.
            _alignment.Items.Clear();
            Array alignments = Enum.GetValues(typeof(TextAlignment));
            DropDownEnumItem thisitem;
            foreach (TextAlignment alignment in alignments)
            {
                // The display text is the enum member name from ToString.
                thisitem = new DropDownEnumItem(alignment, alignment.ToString());
                _alignment.Items.Add(thisitem);
            }
            // Selecting the first entry means the TextAlignment getter never casts a null
            // SelectedItem; DropDownList style keeps the user from clearing it.
            _alignment.SelectedIndex = 0;

            _position.Items.Clear();
            Array positions = Enum.GetValues(typeof(ContentAlignment));

            ContentAlignmentConverter converter = new ContentAlignmentConverter();

            foreach (TextAlignment position in positions)
            {
                // Here the display text comes from ContentAlignmentConverter for the current
                // culture rather than from the enum member name.
                thisitem = new DropDownEnumItem(position, converter.ConvertTo(null, System.Threading.Thread.CurrentThread.CurrentCulture, (ContentAlignment)position, typeof(string)).ToString());
                _position.Items.Add(thisitem);
            }
            _position.SelectedIndex = 0;
        }

        private void RefreshFontDisplay()
        {
            FontConverter converter = new FontConverter();
            // Shows the font as FontConverter formats it for the current culture, e.g. "Arial,
            // 12pt".
            _fontDisplay.Text = converter.ConvertTo(null, System.Threading.Thread.CurrentThread.CurrentCulture, _font, typeof(string)).ToString();
        }

        #endregion 

        #region Event Handlers

        /// <summary>
        /// Opens the picker on the current RGB colour and writes the result back only on OK;
        /// cancelling leaves the colour unchanged.
        /// </summary>
        private void _colourButton_Click(object sender, EventArgs e)
        {
            ColourPickerDialog dialog = new ColourPickerDialog();
            dialog.Colour = _colour.Colour;
            // Alpha is hidden because transparency is set through the opacity box, and TextColour
            // would overwrite any alpha picked here.
            dialog.ShowAlphaControls = false;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                _colour.Colour = dialog.Colour;
            }
        }

        private void _browseFonts_Click(object sender, EventArgs e)
        {
            FontDialog dialog = new FontDialog();
            // Only installed fonts can be chosen, so the stored font can be rendered.
            dialog.FontMustExist = true;
            dialog.Font = _font;
            // The text colour is set through the colour control and opacity box, so the font
            // dialog's own colour choice is hidden.
            dialog.ShowColor = false;
            dialog.ShowHelp = false;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // The field is assigned directly rather than through TextFont, so the display is
                // refreshed by hand, as the setter would do.
                _font = dialog.Font;
                RefreshFontDisplay();
            }
        }

        private void _insertVariable_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            VariablesPicker picker = new VariablesPicker();
            if (picker.ShowDialog() == DialogResult.OK)
            {
                // An empty choice leaves the text untouched.
                if (picker.SelectedVariable.Length > 0)
                {
                    string selectedvariable = picker.SelectedVariable;
                    // With no selection the variable goes in at the caret and the caret moves past
                    // it. Otherwise the selected text is replaced and the inserted variable is
                    // left selected.
                    if (_text.SelectionLength == 0)
                    {
                        // The start is read before Text is replaced so the insert position is not
                        // lost; e.g. caret at 6 and a 5-character variable put the variable at 6
                        // to 10 and the caret at 11.
                        int start = _text.SelectionStart;
                        _text.Text = _text.Text.Insert(start, selectedvariable);
                        _text.SelectionStart = start + selectedvariable.Length;
                        // Focus goes back to the text box so the new caret position shows.
                        _text.Focus();
                    }
                    else
                    {
                        int start = _text.SelectionStart;
                        // E.g. "Hello World" with "World" selected (start 6, length 5) becomes
                        // "Hello ", and the variable is then inserted at 6 and left selected.
                        string temptext = _text.Text.Remove(start, _text.SelectionLength);
                        _text.Text = temptext.Insert(start, selectedvariable);
                        _text.SelectionStart = start;
                        _text.SelectionLength = selectedvariable.Length;
                        _text.Focus();
                    }
                }
            }
        }
        #endregion

        #region Automatically Generated Code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only when disposing is true; base.Dispose runs in
            // both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Disposing the base UserControl also disposes the child controls added to its
            // Controls collection in InitializeComponent.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextWatermarkOperationSettings));
            GalsaDex.Framework.Common.Types.ScreenMeasurement screenMeasurement1 = new GalsaDex.Framework.Common.Types.ScreenMeasurement();
            GalsaDex.Framework.Common.Types.ScreenMeasurement screenMeasurement2 = new GalsaDex.Framework.Common.Types.ScreenMeasurement();
            GalsaDex.Framework.Common.Types.ScreenMeasurement screenMeasurement3 = new GalsaDex.Framework.Common.Types.ScreenMeasurement();
            GalsaDex.Framework.Common.Types.ScreenMeasurement screenMeasurement4 = new GalsaDex.Framework.Common.Types.ScreenMeasurement();
            this.label1 = new System.Windows.Forms.Label();
            this._text = new System.Windows.Forms.TextBox();
            this._matteLabel = new System.Windows.Forms.Label();
            this._colourButton = new System.Windows.Forms.Button();
            this._insertVariable = new System.Windows.Forms.LinkLabel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this._rotation = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this._fontDisplay = new System.Windows.Forms.TextBox();
            this._browseFonts = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this._alignment = new System.Windows.Forms.ComboBox();
            this._textPosition = new System.Windows.Forms.GroupBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this._leftMargin = new GalsaDex.Framework.Controls.UserControls.ScreenMeasurementControl();
            this._bottomMargin = new GalsaDex.Framework.Controls.UserControls.ScreenMeasurementControl();
            this._rightMargin = new GalsaDex.Framework.Controls.UserControls.ScreenMeasurementControl();
            this._topMargin = new GalsaDex.Framework.Controls.UserControls.ScreenMeasurementControl();
            this.label6 = new System.Windows.Forms.Label();
            this._position = new System.Windows.Forms.ComboBox();
            this._colour = new GalsaDex.Framework.Controls.UserControls.ColourControl();
            this.label11 = new System.Windows.Forms.Label();
            this._opacity = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._rotation)).BeginInit();
            this._textPosition.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._opacity)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(33, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Text:";
            // 
            // _text
            // 
            this._text.Location = new System.Drawing.Point(66, 12);
            this._text.Multiline = true;
            this._text.Name = "_text";
            this._text.Size = new System.Drawing.Size(278, 44);
            this._text.TabIndex = 1;
            this._text.Text = "Type your text here";
            // 
            // _matteLabel
            // 
            this._matteLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._matteLabel.Location = new System.Drawing.Point(7, 88);
            this._matteLabel.Name = "_matteLabel";
            this._matteLabel.Size = new System.Drawing.Size(45, 21);
            this._matteLabel.TabIndex = 61;
            this._matteLabel.Text = "Colour:";
            this._matteLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _colourButton
            // 
            this._colourButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._colourButton.Location = new System.Drawing.Point(236, 88);
            this._colourButton.Name = "_colourButton";
            this._colourButton.Size = new System.Drawing.Size(24, 21);
            this._colourButton.TabIndex = 60;
            this._colourButton.Text = "...";
            this._colourButton.Click += new System.EventHandler(this._colourButton_Click);
            // 
            // _insertVariable
            // 
            this._insertVariable.AutoSize = true;
            this._insertVariable.Location = new System.Drawing.Point(83, 59);
            this._insertVariable.Name = "_insertVariable";
            this._insertVariable.Size = new System.Drawing.Size(261, 13);
            this._insertVariable.TabIndex = 63;
            this._insertVariable.TabStop = true;
            this._insertVariable.Text = "Insert special data (such as date taken) into the text";
            this._insertVariable.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._insertVariable_LinkClicked);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(65, 58);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(16, 16);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 64;
            this.pictureBox1.TabStop = false;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(7, 169);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(54, 21);
            this.label2.TabIndex = 65;
            this.label2.Text = "Rotation:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _rotation
            // 
            this._rotation.DecimalPlaces = 1;
            this._rotation.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this._rotation.Location = new System.Drawing.Point(66, 169);
            this._rotation.Maximum = new decimal(new int[] {
            3599,
            0,
            0,
            65536});
            this._rotation.Name = "_rotation";
            this._rotation.Size = new System.Drawing.Size(83, 21);
            this._rotation.TabIndex = 66;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(152, 169);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(54, 21);
            this.label3.TabIndex = 67;
            this.label3.Text = "degrees";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(7, 142);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(33, 21);
            this.label4.TabIndex = 68;
            this.label4.Text = "Font:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _fontDisplay
            // 
            this._fontDisplay.Location = new System.Drawing.Point(66, 142);
            this._fontDisplay.Name = "_fontDisplay";
            this._fontDisplay.ReadOnly = true;
            this._fontDisplay.Size = new System.Drawing.Size(168, 21);
            this._fontDisplay.TabIndex = 69;
            // 
            // _browseFonts
            // 
            this._browseFonts.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._browseFonts.Location = new System.Drawing.Point(236, 142);
            this._browseFonts.Name = "_browseFonts";
            this._browseFonts.Size = new System.Drawing.Size(24, 21);
            this._browseFonts.TabIndex = 70;
            this._browseFonts.Text = "...";
            this._browseFonts.Click += new System.EventHandler(this._browseFonts_Click);
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(7, 196);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(60, 21);
            this.label5.TabIndex = 71;
            this.label5.Text = "Alignment:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _alignment
            // 
            this._alignment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._alignment.FormattingEnabled = true;
            this._alignment.Location = new System.Drawing.Point(66, 196);
            this._alignment.Name = "_alignment";
            this._alignment.Size = new System.Drawing.Size(168, 21);
            this._alignment.TabIndex = 72;
            // 
            // _textPosition
            // 
            this._textPosition.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._textPosition.Controls.Add(this.label10);
            this._textPosition.Controls.Add(this.label9);
            this._textPosition.Controls.Add(this.label8);
            this._textPosition.Controls.Add(this.label7);
            this._textPosition.Controls.Add(this._leftMargin);
            this._textPosition.Controls.Add(this._bottomMargin);
            this._textPosition.Controls.Add(this._rightMargin);
            this._textPosition.Controls.Add(this._topMargin);
            this._textPosition.Controls.Add(this.label6);
            this._textPosition.Controls.Add(this._position);
            this._textPosition.Location = new System.Drawing.Point(355, 12);
            this._textPosition.Name = "_textPosition";
            this._textPosition.Size = new System.Drawing.Size(238, 205);
            this._textPosition.TabIndex = 73;
            this._textPosition.TabStop = false;
            this._textPosition.Text = "Text Position";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(11, 157);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(65, 13);
            this.label10.TabIndex = 9;
            this.label10.Text = "Left Margin:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(11, 130);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(80, 13);
            this.label9.TabIndex = 8;
            this.label9.Text = "Bottom Margin:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(11, 103);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(71, 13);
            this.label8.TabIndex = 7;
            this.label8.Text = "Right Margin:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(11, 76);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(64, 13);
            this.label7.TabIndex = 6;
            this.label7.Text = "Top Margin:";
            // 
            // _leftMargin
            // 
            this._leftMargin.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._leftMargin.Location = new System.Drawing.Point(93, 153);
            this._leftMargin.Maximum = new decimal(new int[] {
            30000,
            0,
            0,
            0});
            screenMeasurement1.Unit = GalsaDex.Framework.Common.Types.ScreenUnits.Pixels;
            screenMeasurement1.Value = 0;
            this._leftMargin.Measurement = screenMeasurement1;
            this._leftMargin.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this._leftMargin.Name = "_leftMargin";
            this._leftMargin.Size = new System.Drawing.Size(130, 21);
            this._leftMargin.SplitterColor = System.Drawing.Color.Lavender;
            this._leftMargin.TabIndex = 5;
            this._leftMargin.Unit = GalsaDex.Framework.Common.Types.ScreenUnits.Pixels;
            this._leftMargin.Value = 3;
            // 
            // _bottomMargin
            // 
            this._bottomMargin.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._bottomMargin.Location = new System.Drawing.Point(93, 126);
            this._bottomMargin.Maximum = new decimal(new int[] {
            30000,
            0,
            0,
            0});
            screenMeasurement2.Unit = GalsaDex.Framework.Common.Types.ScreenUnits.Pixels;
            screenMeasurement2.Value = 0;
            this._bottomMargin.Measurement = screenMeasurement2;
            this._bottomMargin.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this._bottomMargin.Name = "_bottomMargin";
            this._bottomMargin.Size = new System.Drawing.Size(130, 21);
            this._bottomMargin.SplitterColor = System.Drawing.Color.Lavender;
            this._bottomMargin.TabIndex = 4;
            this._bottomMargin.Unit = GalsaDex.Framework.Common.Types.ScreenUnits.Pixels;
            this._bottomMargin.Value = 3;
            // 
            // _rightMargin
            // 
            this._rightMargin.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._rightMargin.Location = new System.Drawing.Point(93, 99);
            this._rightMargin.Maximum = new decimal(new int[] {
            30000,
            0,
            0,
            0});
            screenMeasurement3.Unit = GalsaDex.Framework.Common.Types.ScreenUnits.Pixels;
            screenMeasurement3.Value = 0;
            this._rightMargin.Measurement = screenMeasurement3;
            this._rightMargin.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this._rightMargin.Name = "_rightMargin";
            this._rightMargin.Size = new System.Drawing.Size(130, 21);
            this._rightMargin.SplitterColor = System.Drawing.Color.Lavender;
            this._rightMargin.TabIndex = 3;
            this._rightMargin.Unit = GalsaDex.Framework.Common.Types.ScreenUnits.Pixels;
            this._rightMargin.Value = 3;
            // 
            // _topMargin
            // 
            this._topMargin.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._topMargin.Location = new System.Drawing.Point(93, 72);
            this._topMargin.Maximum = new decimal(new int[] {
            30000,
            0,
            0,
            0});
            screenMeasurement4.Unit = GalsaDex.Framework.Common.Types.ScreenUnits.Pixels;
            screenMeasurement4.Value = 0;
            this._topMargin.Measurement = screenMeasurement4;
            this._topMargin.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this._topMargin.Name = "_topMargin";
            this._topMargin.Size = new System.Drawing.Size(130, 21);
            this._topMargin.SplitterColor = System.Drawing.Color.Lavender;
            this._topMargin.TabIndex = 2;
            this._topMargin.Unit = GalsaDex.Framework.Common.Types.ScreenUnits.Pixels;
            this._topMargin.Value = 3;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(11, 31);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(51, 13);
            this.label6.TabIndex = 1;
            this.label6.Text = "Location:";
            // 
            // _position
            // 
            this._position.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._position.FormattingEnabled = true;
            this._position.Location = new System.Drawing.Point(93, 28);
            this._position.Name = "_position";
            this._position.Size = new System.Drawing.Size(130, 21);
            this._position.TabIndex = 0;
            // 
            // _colour
            // 
            this._colour.Colour = System.Drawing.Color.Black;
            this._colour.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._colour.Location = new System.Drawing.Point(66, 88);
            this._colour.Name = "_colour";
            this._colour.Size = new System.Drawing.Size(168, 21);
            this._colour.TabIndex = 62;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(7, 117);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(48, 13);
            this.label11.TabIndex = 75;
            this.label11.Text = "Opacity:";
            // 
            // _opacity
            // 
            this._opacity.Location = new System.Drawing.Point(66, 115);
            this._opacity.Name = "_opacity";
            this._opacity.Size = new System.Drawing.Size(80, 21);
            this._opacity.TabIndex = 74;
            this._opacity.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // label12
            // 
            this.label12.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(150, 113);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(54, 21);
            this.label12.TabIndex = 76;
            this.label12.Text = "%";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TextWatermarkOperationSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label11);
            this.Controls.Add(this._opacity);
            this.Controls.Add(this._textPosition);
            this.Controls.Add(this._alignment);
            this.Controls.Add(this.label5);
            this.Controls.Add(this._browseFonts);
            this.Controls.Add(this._fontDisplay);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this._rotation);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this._insertVariable);
            this.Controls.Add(this._colour);
            this.Controls.Add(this._matteLabel);
            this.Controls.Add(this._colourButton);
            this.Controls.Add(this._text);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "TextWatermarkOperationSettings";
            this.Size = new System.Drawing.Size(604, 365);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._rotation)).EndInit();
            this._textPosition.ResumeLayout(false);
            this._textPosition.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._opacity)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion
    }
}
