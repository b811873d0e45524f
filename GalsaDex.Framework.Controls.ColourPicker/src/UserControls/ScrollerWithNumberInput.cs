/*
 * Pairs a labelled horizontal scroll bar with a numeric box over the same range, 0–255 by default.
 * Each user change is copied into the other control and then ValueChanged is raised. The _updating
 * flag stops the copy from bouncing back, because writing the numeric box's value raises its own
 * ValueChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GalsaDex.Framework.Controls.ColourPicker.UserControls {
    internal class ScrollerWithNumberInput : UserControl {
        public event EventHandler ValueChanged;

        protected void OnValueChanged() {
            if (ValueChanged != null) {
                ValueChanged(this, new EventArgs());
            }
        }

        public int Maximum {
            get { return _scroll.Maximum; }
            set {
                _scroll.Maximum = value;
                _number.Maximum = value;
            }
        }

        public int Minimum {
            get { return _scroll.Minimum; }
            set {
                _scroll.Minimum = value;
                _number.Minimum = value;
            }
        }

        public int Value {
            get { return _scroll.Value; }
            set {
                // Writing _number raises its ValueChanged when the number differs, so setting
                // Value from code also raises this control's ValueChanged.
                _scroll.Value = value;
                _number.Value = value;
            }
        }

        public string Label {
            get { return _label.Text; }
            set { _label.Text = value; }
        }

        /// <summary>
        /// True only while one inner control is being copied into the other.
        /// </summary>
        private bool _updating = false;

        public ScrollerWithNumberInput() {
            InitializeComponent();
        }

        private void _scroll_Scroll(object sender, ScrollEventArgs e) {
            if (!_updating) {
                _updating = true;
                _number.Value = _scroll.Value;
                _updating = false;

                OnValueChanged();
            }
        }

        /// <summary>
        /// The cast drops any fraction of the decimal value.
        /// </summary>
        private void _number_ValueChanged(object sender, EventArgs e) {
            if (!_updating) {
                _updating = true;
                _scroll.Value = (int)_number.Value;
                _updating = false;

                OnValueChanged();
            }
        }

        #region Component Designer generated code
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label _label;
        /// <summary>
        /// LargeChange is 1, so the thumb can reach Maximum. A larger step would cap user scrolling
        /// at Maximum − LargeChange + 1.
        /// </summary>
        private System.Windows.Forms.HScrollBar _scroll;
        private System.Windows.Forms.NumericUpDown _number;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this._label = new System.Windows.Forms.Label();
            this._scroll = new System.Windows.Forms.HScrollBar();
            this._number = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this._number)).BeginInit();
            this.SuspendLayout();
            // 
            // _label
            // 
            this._label.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._label.Location = new System.Drawing.Point(3, 3);
            this._label.Name = "_label";
            this._label.Size = new System.Drawing.Size(64, 20);
            this._label.TabIndex = 34;
            this._label.Text = "Label";
            this._label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _scroll
            // 
            this._scroll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._scroll.LargeChange = 1;
            this._scroll.Location = new System.Drawing.Point(70, 3);
            this._scroll.Maximum = 255;
            this._scroll.Name = "_scroll";
            this._scroll.Size = new System.Drawing.Size(409, 20);
            this._scroll.TabIndex = 33;
            this._scroll.Scroll += new System.Windows.Forms.ScrollEventHandler(this._scroll_Scroll);
            // 
            // _number
            // 
            this._number.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._number.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._number.Location = new System.Drawing.Point(482, 3);
            this._number.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this._number.Name = "_number";
            this._number.Size = new System.Drawing.Size(64, 21);
            this._number.TabIndex = 35;
            this._number.ValueChanged += new System.EventHandler(this._number_ValueChanged);
            // 
            // ScrollerWithNumberInput
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._label);
            this.Controls.Add(this._scroll);
            this.Controls.Add(this._number);
            this.Name = "ScrollerWithNumberInput";
            this.Size = new System.Drawing.Size(550, 26);
            ((System.ComponentModel.ISupportInitialize)(this._number)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
