namespace GalsaDex.Framework.Controls.ColourPicker.UserControls
{
    partial class Magnifier
    {
        private System.ComponentModel.IContainer components;
        private DoubleBufferedPanel _magnifier;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            if (disposing && _bitmap != null)
            {
                _bitmap.Dispose();
                _bitmap = null;
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._magnifier = new DoubleBufferedPanel();
            this.SuspendLayout();
            //
            // _magnifier
            //
            this._magnifier.BackColor = System.Drawing.Color.White;
            this._magnifier.Dock = System.Windows.Forms.DockStyle.Fill;
            this._magnifier.Location = new System.Drawing.Point(1, 1);
            this._magnifier.Name = "_magnifier";
            this._magnifier.Size = new System.Drawing.Size(110, 35);
            this._magnifier.TabIndex = 56;
            this._magnifier.Paint += new System.Windows.Forms.PaintEventHandler(_magnifier_Paint);
            //
            // Magnifier
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this._magnifier);
            this.Name = "Magnifier";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Size = new System.Drawing.Size(112, 37);
            this.Paint += new System.Windows.Forms.PaintEventHandler(Magnifier_Paint);
            this.ResumeLayout(false);
        }
    }
}
