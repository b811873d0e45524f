using System.Windows.Forms;

namespace GalsaDex.Framework.Controls.ColourPicker.UserControls
{
    /// <summary>
    /// A panel that paints through a back buffer, so the previews it shows don't flicker when
    /// they are refreshed.
    /// </summary>
    internal class DoubleBufferedPanel : Panel
    {
        public DoubleBufferedPanel()
        {
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
        }
    }
}
