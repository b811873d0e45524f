/*
 * Dialog form that lets the user pick a colour in an embedded ColorPanel and confirm it with OK or
 * abandon it with Cancel. The caller sets Colour before showing the form, then reads DialogResult
 * and Colour after it closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using GalsaDex.Framework.Controls.ColourPicker;

namespace GalsaDex.Framework.Controls.Forms
{
  public class ColourPickerDialogOLD : System.Windows.Forms.Form
  {
    private ColorPanel colorPanel1;
    private System.Windows.Forms.Button _ok;
    private System.Windows.Forms.Button _cancel;

    public ColourPickerDialogOLD()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Reads and writes the panel's selection directly, so after Cancel this still returns whatever
    /// the panel last held.
    /// </summary>
    public Color Colour
    {
      get
      {
        return colorPanel1.SelectedColor;
      }

      set
      {
        colorPanel1.SelectedColor = value;
      } // Colour
    }

    /// <summary>
    /// Wired to Resize in InitializeComponent, so minimizing hides the form.
    /// </summary>
    private void MainForm_Resize(object sender, System.EventArgs e)
    {
      if(WindowState == FormWindowState.Minimized)
      {
        // We're iconized
        this.Hide();
      }
    }

    private void _ok_Click(object sender, System.EventArgs e)
    {
      DialogResult = DialogResult.OK;
      Close();
    }

    private void _cancel_Click(object sender, System.EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
      Close();
    }

    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if (colorPanel1 != null) colorPanel1.Dispose();
      }

      base.Dispose(disposing);
    }

      private void InitializeComponent() {
          System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GalsaDex.Framework.Controls.ColourPicker.ColourPickerDialog));
          this.colorPanel1 = new GalsaDex.Framework.Controls.ColourPicker.ColorPanel();
          this._cancel = new System.Windows.Forms.Button();
          this._ok = new System.Windows.Forms.Button();
          this.SuspendLayout();
          // 
          // colorPanel1
          // 
          this.colorPanel1.AllowDrop = true;
          this.colorPanel1.Location = new System.Drawing.Point(2, 14);
          this.colorPanel1.Name = "colorPanel1";
          this.colorPanel1.SelectedColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
          this.colorPanel1.Size = new System.Drawing.Size(572, 272);
          this.colorPanel1.TabIndex = 0;
          // 
          // _cancel
          // 
          this._cancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
          this._cancel.Location = new System.Drawing.Point(488, 304);
          this._cancel.Name = "_cancel";
          this._cancel.Size = new System.Drawing.Size(75, 23);
          this._cancel.TabIndex = 1;
          this._cancel.Text = "Cancel";
          this._cancel.Click += new System.EventHandler(this._cancel_Click);
          // 
          // _ok
          // 
          this._ok.FlatStyle = System.Windows.Forms.FlatStyle.System;
          this._ok.Location = new System.Drawing.Point(400, 304);
          this._ok.Name = "_ok";
          this._ok.Size = new System.Drawing.Size(75, 23);
          this._ok.TabIndex = 2;
          this._ok.Text = "OK";
          this._ok.Click += new System.EventHandler(this._ok_Click);
          // 
          // ColourPickerDialog
          // 
          this.AcceptButton = this._ok;
          this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
          this.ClientSize = new System.Drawing.Size(576, 344);
          this.Controls.Add(this._ok);
          this.Controls.Add(this._cancel);
          this.Controls.Add(this.colorPanel1);
          this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
          this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
          this.MaximizeBox = false;
          this.MinimizeBox = false;
          this.Name = "ColourPickerDialog";
          this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
          this.Text = "Please select a colour";
          this.Resize += new System.EventHandler(this.MainForm_Resize);
          this.ResumeLayout(false);
      }

  }
}
