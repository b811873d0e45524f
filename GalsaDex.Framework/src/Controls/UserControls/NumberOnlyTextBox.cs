/*
 * Restricts input to numeric characters: key presses other than a number or Backspace are
 * discarded, and text arriving any other way, such as a paste, is wiped out entirely if it holds a
 * non-numeric character.
 */
using System;
using System.Windows.Forms;

namespace GalsaDex.Framework.Controls.UserControls
{
    /// <summary>
    /// Summary description for NumberOnlyTextBox.
    /// </summary>
    public class NumberOnlyTextBox : TextBox
    {
        public NumberOnlyTextBox()
        {
            MaxLength = 5;
        }
        #region Private Methods
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (!Char.IsNumber(e.KeyChar) && e.KeyChar != (char)Keys.Back)
                e.Handled = true;

            base.OnKeyPress(e);
        }
        protected override void OnTextChanged(EventArgs e)
        {
            char[] chrs = this.Text.ToCharArray();
            foreach (char c in chrs)
            {
                if (!Char.IsNumber(c))
                {
                    // Clearing raises another text change, which passes because the text is empty.
                    this.Clear();
                    break;
                }
            }
            base.OnTextChanged(e);
        }
        #endregion
    }
}
