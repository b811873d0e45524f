/*
 * Draws one flow chart line onto a Graphics at a zoom percentage with a font.
 */
using System.Drawing;

namespace GalsaDex.Framework.Interfaces.Controls
{
    public interface IFlowChartLineRenderer
    {
        void Render(IFlowChartLine line, Graphics graphics, int zoomPercent, Font font);
    }
}
