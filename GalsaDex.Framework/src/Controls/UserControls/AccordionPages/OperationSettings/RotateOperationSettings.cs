/*
 * Lets the user set up a rotate operation: automatic from EXIF information, or manual with 90, 180
 * or 270 degrees and a direction chosen from the RotateDirection values. The radio buttons and the
 * combo box are the only state, and the properties read and write them directly.
 * GetOperationFromSettings turns the current choices into a new Rotate, and
 * PopulateSettingsFromOperation pushes an existing Rotate back into the controls. The Manual
 * Settings group is enabled only while Manual is checked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GalsaDex.Framework.Common.Types;
using GalsaDex.Framework.Imaging.Converters;
using GalsaDex.Framework.Imaging.Processors;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;

namespace GalsaDex.Framework.Controls.UserControls.AccordionPages.OperationSettings
{
    public class RotateOperationSettings : UserControl, IOperationSettingsControl
    {
        private System.ComponentModel.IContainer components = null;
        private RadioButton _auto;
        private RadioButton _manual;
        private GroupBox _manualSettings;
        private Label label2;
        private Label label1;
        private ComboBox _direction;
        private RadioButton _degrees270;
        private RadioButton _degrees180;
        private RadioButton _degrees90;
        private AccordionPage _parentPage = null;

        #region Construction

        public RotateOperationSettings()
        {
            InitializeComponent();
            // PopulateControls has to run after InitializeComponent, because it fills the
            // _direction combo box that InitializeComponent creates.
            PopulateControls();
        }

        #endregion

        #region IOperationSettingsControl Members

        public AccordionPage ParentPage
        {
            get { return _parentPage; }
            set { _parentPage = value; }
        }

        /// <summary>
        /// Populates the controls in the UI
        /// </summary>
        private void PopulateControls()
        {
            // Adds one DropDownEnumItem per RotateDirection value, in Enum.GetValues order,
            // labelled by RotateDirectionConverter using the current thread culture.
            _direction.Items.Clear();
            RotateDirectionConverter converter = new RotateDirectionConverter();

            Array rotateDirections = Enum.GetValues(typeof(RotateDirection));
            foreach (RotateDirection direction in rotateDirections)
            {
                DropDownEnumItem ddi = new DropDownEnumItem(direction, converter.ConvertTo(null, System.Threading.Thread.CurrentThread.CurrentCulture, direction, typeof(String)).ToString());
                _direction.Items.Add(ddi);
            }

            // Preselects the first entry so that the RotateDirection getter always finds an item
            // to cast.
            _direction.SelectedIndex = 0;
        }

        public RotateMode RotateMode
        {
            get
            {
                if (_auto.Checked)
                {
                    return RotateMode.Auto;
                }
                else
                {
                    return RotateMode.Manual;
                }
            }
            set
            {
                // Sets both radio buttons explicitly and enables the group box here, as well as in
                // the CheckedChanged handlers.
                _auto.Checked = value == RotateMode.Auto;
                _manual.Checked = !_auto.Checked;

                _manualSettings.Enabled = _manual.Checked;
            }
        }

        public float Rotation
        {
            get
            {
                if (_degrees270.Checked)
                {
                    return 270;
                }
                else if (_degrees180.Checked)
                {
                    return 180;
                }

                // Any state other than 270 or 180 being checked reads as 90, including when no
                // degree button is checked.
                return 90;
            }
            set
            {
                if (value == 270)
                {
                    _degrees270.Checked = true;
                    _degrees180.Checked = false;
                    _degrees90.Checked = false;
                }
                else if (value == 180)
                {
                    _degrees270.Checked = false;
                    _degrees180.Checked = true;
                    _degrees90.Checked = false;
                }
                else
                {
                    // Any value other than 270 or 180 selects 90, so setting 45 reads back as 90.
                    _degrees270.Checked = false;
                    _degrees180.Checked = false;
                    _degrees90.Checked = true;
                }
            }
        }

        public RotateDirection RotateDirection
        {
            get
            {
                // Casts the selected combo item, which throws if nothing is selected.
                return (RotateDirection)((DropDownEnumItem)_direction.SelectedItem).ItemEnum;
            }
            set
            {
                DropDownEnumItem.SelectItemInComboBox(_direction, value);
            }
        }

        public Type OperationType
        {
            get { return typeof(Framework.Imaging.Processors.Rotate); }
        }

        public GalsaDex.Framework.Interfaces.WorkFlowManagement.IOperation GetOperationFromSettings()
        {
            // UpdateOrientationExif and a white Background are fixed here, because the page has no
            // controls for them.
            var operation = new Framework.Imaging.Processors.Rotate();
            operation.Mode = RotateMode;
            operation.UpdateOrientationExif = true;
            operation.Degrees = Rotation;
            operation.Direction = RotateDirection;
            operation.Background = Color.White;

            return operation;
        }

        public void PopulateSettingsFromOperation(GalsaDex.Framework.Interfaces.WorkFlowManagement.IOperation operation)
        {
            // Throws InvalidCastException if the operation is not a Rotate. Only Mode, Degrees and
            // Direction are read back into the controls.
            var rotate = (Framework.Imaging.Processors.Rotate)operation;
            RotateMode = rotate.Mode;
            Rotation = rotate.Degrees;
            RotateDirection = rotate.Direction;

        }

        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The starting state is Auto and 90 degrees checked, with the Manual Settings group
        /// disabled. The degree buttons sit inside _manualSettings, so they form a separate radio
        /// group from _auto and _manual.
        /// </summary>
        private void InitializeComponent()
        {
            _auto = new RadioButton();
            _manual = new RadioButton();
            _manualSettings = new GroupBox();
            _direction = new ComboBox();
            label1 = new Label();
            label2 = new Label();
            _degrees90 = new RadioButton();
            _degrees180 = new RadioButton();
            _degrees270 = new RadioButton();
            _manualSettings.SuspendLayout();
            SuspendLayout();
            _auto.AutoSize = true;
            _auto.Checked = true;
            _auto.Location = new Point(23, 23);
            _auto.Name = "_auto";
            _auto.Size = new System.Drawing.Size(265, 17);
            _auto.TabIndex = 0;
            _auto.TabStop = true;
            _auto.Text = "Automatically rotate photos from EXIF information";
            this._auto.UseVisualStyleBackColor = true;
            this._auto.CheckedChanged += new System.EventHandler(this._auto_CheckedChanged);
            this._manual.AutoSize = true;
            this._manual.Location = new System.Drawing.Point(23, 47);
            this._manual.Name = "_manual";
            this._manual.Size = new System.Drawing.Size(251, 17);
            this._manual.TabIndex = 1;
            this._manual.TabStop = true;
            this._manual.Text = "Manually set how the photos should be rotated";
            this._manual.UseVisualStyleBackColor = true;
            this._manual.CheckedChanged += new System.EventHandler(this._manual_CheckedChanged);
            this._manualSettings.Controls.Add(this._degrees270);
            this._manualSettings.Controls.Add(this._degrees180);
            this._manualSettings.Controls.Add(this._degrees90);
            this._manualSettings.Controls.Add(this._direction);
            this._manualSettings.Controls.Add(this.label1);
            this._manualSettings.Controls.Add(this.label2);
            this._manualSettings.Enabled = false;
            this._manualSettings.Location = new System.Drawing.Point(40, 75);
            this._manualSettings.Name = "_manualSettings";
            this._manualSettings.Size = new System.Drawing.Size(338, 156);
            this._manualSettings.TabIndex = 2;
            this._manualSettings.TabStop = false;
            this._manualSettings.Text = "Manual Settings";
            this._direction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._direction.FormattingEnabled = true;
            this._direction.Location = new System.Drawing.Point(96, 114);
            this._direction.Name = "_direction";
            this._direction.Size = new System.Drawing.Size(168, 21);
            this._direction.TabIndex = 75;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(21, 114);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 21);
            this.label1.TabIndex = 74;
            this.label1.Text = "Direction:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(21, 27);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 21);
            this.label2.TabIndex = 68;
            this.label2.Text = "Rotate by:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._degrees90.AutoSize = true;
            this._degrees90.Checked = true;
            this._degrees90.Location = new System.Drawing.Point(96, 31);
            this._degrees90.Name = "_degrees90";
            this._degrees90.Size = new System.Drawing.Size(79, 17);
            this._degrees90.TabIndex = 76;
            this._degrees90.Text = "90 degrees";
            this._degrees90.UseVisualStyleBackColor = true;
            this._degrees180.AutoSize = true;
            this._degrees180.Location = new System.Drawing.Point(96, 54);
            this._degrees180.Name = "_degrees180";
            this._degrees180.Size = new System.Drawing.Size(85, 17);
            this._degrees180.TabIndex = 77;
            this._degrees180.Text = "180 degrees";
            this._degrees180.UseVisualStyleBackColor = true;
            this._degrees270.AutoSize = true;
            this._degrees270.Location = new System.Drawing.Point(96, 77);
            this._degrees270.Name = "_degrees270";
            this._degrees270.Size = new System.Drawing.Size(85, 17);
            this._degrees270.TabIndex = 78;
            this._degrees270.Text = "270 degrees";
            this._degrees270.UseVisualStyleBackColor = true;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(this._manualSettings);
            Controls.Add(this._manual);
            Controls.Add(this._auto);
            base.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            base.Name = "RotateOperationSettings";
            base.Size = new System.Drawing.Size(617, 281);
            this._manualSettings.ResumeLayout(false);
            this._manualSettings.PerformLayout();
            ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Both handlers fire when the Auto/Manual pair toggles, and both compute from
        /// _manual.Checked, so the result is the same whichever fires first.
        /// </summary>
        private void _auto_CheckedChanged(object sender, EventArgs e)
        {
            _manualSettings.Enabled = _manual.Checked;
        }

        private void _manual_CheckedChanged(object sender, EventArgs e)
        {
            _manualSettings.Enabled = _manual.Checked;
        }
    }
}
