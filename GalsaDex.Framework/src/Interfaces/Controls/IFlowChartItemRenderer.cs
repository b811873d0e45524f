/*
 * Draws one flow chart item onto a Graphics at a zoom percentage with a font.
 */
using System.Drawing;

namespace GalsaDex.Framework.Interfaces.Controls
{
    public interface IFlowChartItemRenderer
    {
        void Render(IFlowChartItem item, Graphics graphics, int zoomPercent, Font font);
    }
}
