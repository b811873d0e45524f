/*
 * Builds the fixed-size About dialog that shows the product name in bold and the version read from
 * Application.ProductVersion. The form has no code of its own to close it: the OK button's
 * DialogResult ends a modal ShowDialog.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GalsaDex.Applications.ResizeMyPhotos.Forms {
    /// <summary>
    /// The program's name and version.
    /// </summary>
    public class About : Form {
        public About() {
            Text = "About Just Resize My Photos";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(300, 110);
            // With DialogResult.OK on the button, a click closes a form shown by ShowDialog and
            // returns OK, so no click handler is needed.
            Button ok = new Button { Name = "_ok", Text = "OK", Location = new Point(213, 76), DialogResult = DialogResult.OK };
            Controls.AddRange(new Control[] {
                new Label { Name = "_product", Text = "Just Resize My Photos", Font = new Font(Font, FontStyle.Bold), Location = new Point(12, 12), AutoSize = true },
                new Label { Name = "_version", Text = "Version " + Application.ProductVersion, Location = new Point(12, 36), AutoSize = true },
                ok });
            // Pressing Enter anywhere in the dialog clicks OK.
            AcceptButton = ok;
        }
    }
}
