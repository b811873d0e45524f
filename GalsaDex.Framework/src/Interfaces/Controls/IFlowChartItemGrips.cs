/*
 * Holds the eight resize handles around an item, both by name and as a Points array. A grip point
 * can be mapped to a Windows Forms Cursor and to a GripLocation value.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GalsaDex.Framework.Interfaces.Controls
{
    public interface IFlowChartItemGrips
    {
        Point[] Points { get; }
        Point TopLeft { get; set; }
        Point TopCentre { get; set; }
        Point TopRight { get; set; }
        Point MiddleLeft { get; set; }
        Point MiddleRight { get; set; }
        Point BottomLeft { get; set; }
        Point BottomCentre { get; set; }
        Point BottomRight { get; set; }

        Cursor GetCursorForGripPoint(Point grip);
        GripLocation GetLocationForGripPoint(Point grip);
    }
}
