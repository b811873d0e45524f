/*
 * Collects a free-text bug description and reports the outcome to the caller through DialogResult.
 * The OK handler warns and keeps the dialog open on an empty description; otherwise it shows a
 * confirmation, sets OK and closes. The Cancel handler sets Cancel and closes. The constructor
 * must call InitializeComponent first, because it builds the controls the handlers read and wires
 * them to the handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace GalsaDex.Applications.ImageGenius.WinApp.Forms {
	/// <summary>
	/// Dialog to submit a bug report.
	/// </summary>
	public class SubmitBugReportDialog : System.Windows.Forms.Form {
		private System.Windows.Forms.Label _instructions;
		private System.Windows.Forms.TextBox _description;
		private System.Windows.Forms.Label _descriptionLabel;
		private System.Windows.Forms.Button _cancel;
		private System.Windows.Forms.Button _ok;
		private System.ComponentModel.Container components = null;

		#region Constructor / Application methods.
		public SubmitBugReportDialog() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Event handlers.
		private void _cancel_Click(object sender, EventArgs e) {
			// The Cancel result tells the caller that nothing was submitted.
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Close();
		}

		private void _ok_Click(object sender, EventArgs e) {
			// Only the length is tested, so text made only of spaces still counts as a
			// description.
			if (_description.Text.Length > 0) {
				// Any exception raised in this block, including from the message box, goes to the
				// catch below rather than closing the dialog.
				try {
					// Close off.
					Cursor.Current = Cursors.WaitCursor;
					Cursor.Current = Cursors.Default;
					MessageBox.Show("Bug report received successfully", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
					// The OK result is set only after the user dismisses the confirmation message.
					this.DialogResult = System.Windows.Forms.DialogResult.OK;
					this.Close();
				}
				catch (Exception ex) {
					// The wait cursor is reset and the dialog stays open with the description
					// intact, so the user can try again.
					Cursor.Current = Cursors.Default;
					MessageBox.Show("Failed to send bug report because: " + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			else {
				// The dialog stays open with no result set until a description is entered.
				MessageBox.Show("You need to enter a full description of the bug before the report can be submitted.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// OK is the form's AcceptButton, and AcceptsReturn keeps its default on the multiline
		/// description box. So pressing Enter while typing a description runs the OK handler
		/// instead of starting a new line. The fixed single border and hidden maximize box stop the
		/// user from resizing the dialog.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SubmitBugReportDialog));
			this._instructions = new System.Windows.Forms.Label();
			this._description = new System.Windows.Forms.TextBox();
			this._descriptionLabel = new System.Windows.Forms.Label();
			this._cancel = new System.Windows.Forms.Button();
			this._ok = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _instructions
			// 
			this._instructions.Location = new System.Drawing.Point(16, 16);
			this._instructions.Name = "_instructions";
			this._instructions.Size = new System.Drawing.Size(448, 40);
			this._instructions.TabIndex = 0;
			this._instructions.Text = "To report a bug with Image Genius to our support team, please enter a description" +
				" of the problem in the box below. Please be as descriptive as possible.";
			// 
			// _description
			// 
			this._description.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this._description.Location = new System.Drawing.Point(96, 64);
			this._description.Multiline = true;
			this._description.Name = "_description";
			this._description.Size = new System.Drawing.Size(368, 176);
			this._description.TabIndex = 1;
			// 
			// _descriptionLabel
			// 
			this._descriptionLabel.Location = new System.Drawing.Point(16, 64);
			this._descriptionLabel.Name = "_descriptionLabel";
			this._descriptionLabel.Size = new System.Drawing.Size(80, 23);
			this._descriptionLabel.TabIndex = 2;
			this._descriptionLabel.Text = "Description:";
			// 
			// _cancel
			// 
			this._cancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cancel.Location = new System.Drawing.Point(384, 256);
			this._cancel.Name = "_cancel";
			this._cancel.Size = new System.Drawing.Size(75, 23);
			this._cancel.TabIndex = 3;
			this._cancel.Text = "Cancel";
			this._cancel.Click += new System.EventHandler(this._cancel_Click);
			// 
			// _ok
			// 
			this._ok.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._ok.Location = new System.Drawing.Point(296, 256);
			this._ok.Name = "_ok";
			this._ok.Size = new System.Drawing.Size(75, 23);
			this._ok.TabIndex = 4;
			this._ok.Text = "OK";
			this._ok.Click += new System.EventHandler(this._ok_Click);
			// 
			// SubmitBugReportDialog
			// 
			this.AcceptButton = this._ok;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(474, 296);
			this.Controls.Add(this._ok);
			this.Controls.Add(this._cancel);
			this.Controls.Add(this._descriptionLabel);
			this.Controls.Add(this._description);
			this.Controls.Add(this._instructions);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SubmitBugReportDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Report A Bug";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
