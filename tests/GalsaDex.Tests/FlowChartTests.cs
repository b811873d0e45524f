/*
 * Builds flow charts, drops and drags their items and line ends through raised drag and mouse
 * events, and checks the chart's geometry and the workflow wired to it. Chart subscribes handlers
 * so added items join the workflow and changes to a line's target item link or unlink it; Item
 * makes a 100 by 40 item whose Tag is its workflow item. Drop and Drag replay a drag-and-drop and
 * a press, move and release, and the workflow is read back through each item's Tag.
 */
using System.Drawing;
using System.Windows.Forms;
using GalsaDex.Framework.Controls.UserControls;
using GalsaDex.Framework.Imaging.ImageProcessing;
using GalsaDex.Framework.Interfaces.Controls;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Processors;
using Xunit;

namespace GalsaDex.Tests
{
    public class FlowChartTests
    {
        /// <summary>A chart with ImageGenius's handlers: items join the workflow, lines link it.</summary>
        static FlowChart Chart(IWorkFlow workFlow)
        {
            var chart = new FlowChart();
            chart.FlowChartItemAdded += (s, e) =>
            {
                // The Tag is the WorkFlowItem that Item set.
                workFlow.Add((IWorkFlowItem)e.Item.Tag);
                if (e.Item.StartItem)
                    workFlow.FirstItem = (IWorkFlowItem)e.Item.Tag;
            };
            chart.FlowChartLineToItemChanged += (s, e) =>
            {
                var from = (IWorkFlowItem)e.Line.FromItem.Tag;
                // The old target is unlinked first, so moving a line end leaves no stale link
                // behind.
                if (e.OldItem != null)
                    workFlow.UnLink(from, (IWorkFlowItem)e.OldItem.Tag);
                // A null ToItem means the line now hangs free, so only the unlink takes place.
                if (e.Line.ToItem != null)
                    workFlow.Link(from, (IWorkFlowItem)e.Line.ToItem.Tag);
            };
            return chart;
        }

        static FlowChartItem Item(IOperation operation, int x, int y)
        {
            // Every item is 100 by 40, sizes the geometry checks below depend on.
            return new FlowChartItem(operation.Name, new Point(x, y), 100, 40, FlowChartItemType.Standard) { Tag = new WorkFlowItem(operation) };
        }

        /// <summary>Drops an operation as the operations list drags it: its item and a hanging line.</summary>
        static IFlowChartItem Drop(FlowChart chart, IWorkFlow workFlow, IOperation operation, int x, int y)
        {
            var dragItems = new FlowChartDragItems();
            var item = Item(operation, 0, 0);
            item.IsNewItem = true;
            // The first operation dropped becomes the start item, as the workflow has no first
            // item yet.
            item.StartItem = workFlow.FirstItem == null;
            dragItems.FlowChartItems.Add(item);
            // Each dropped item brings a line from itself that ends nowhere; FromItemLocked keeps
            // its start on the item.
            dragItems.FlowChartLines.Add(new FlowChartLine("", item, null, 30, chart) { FromItemLocked = true });
            // DragEventArgs takes screen coordinates, so the chart point is converted first.
            Point screen = chart.PointToScreen(new Point(x, y));
            Ui.Raise(chart, "OnDragDrop", new DragEventArgs(new DataObject(dragItems), 0, screen.X, screen.Y, DragDropEffects.Copy, DragDropEffects.Copy));
            return item;
        }

        static void Drag(FlowChart chart, Point from, Point to)
        {
            // One press, one move and one release, all with the left button.
            Ui.Raise(chart, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, from.X, from.Y, 0));
            Ui.Raise(chart, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, to.X, to.Y, 0));
            Ui.Raise(chart, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, to.X, to.Y, 0));
        }

        [Fact]
        public void DroppedOperationsAreLinkedInTheWorkFlowByDraggingALineEndOntoAnItem()
        {
            var workFlow = new ImageProcessingWorkFlow(new VariableCollection());
            var chart = Chart(workFlow);
            int duplicates = 0;
            chart.DuplicateFlowChartItemLink += (s, e) => duplicates++;
            using (Ui.Host(chart))
            {
                IFlowChartItem start = Drop(chart, workFlow, new StartOperation(), 60, 20);
                IFlowChartItem pause = Drop(chart, workFlow, new Pause(), 60, 140);
                // The item lands at the drop point itself.
                Assert.Equal(new Point(60, 140), pause.Location);
                Assert.Equal(2, workFlow.Items.Count);
                Assert.Same(start.Tag, workFlow.FirstItem);
                // Only the item dropped last is selected.
                Assert.Equal(new[] { pause }, chart.SelectedItems);

                // The first line is the hanging line that came with the start item.
                IFlowChartLine line = chart.Lines[0];
                // (110, 160) lies inside the pause item, which covers x 60–160 and y 140–180.
                Drag(chart, line.End, new Point(110, 160));
                Assert.Same(pause, line.ToItem);
                Assert.True(workFlow.IsLinked((IWorkFlowItem)start.Tag, (IWorkFlowItem)pause.Tag));

                var second = new FlowChartLine("", start, null, chart) { FromItemLocked = true };
                chart.Lines.Add(second);
                // A second line from start to pause would repeat a link, so the chart raises the
                // duplicate event and leaves the line hanging.
                Drag(chart, second.End, new Point(110, 160));
                Assert.Equal(1, duplicates);
                Assert.Null(second.ToItem);

                // Letting go over empty space frees the line end, and the handler unlinks start
                // from pause.
                Drag(chart, line.End, new Point(400, 400));
                Assert.Null(line.ToItem);
                Assert.False(workFlow.IsLinked((IWorkFlowItem)start.Tag, (IWorkFlowItem)pause.Tag));
            }
        }

        [Fact]
        public void AMovedItemSnapsToTheGridAndTakesItsLinesAlong()
        {
            var chart = new FlowChart { SnapToGrid = true, GridSize = new Size(20, 20) };
            var item = Item(new Pause(), 30, 30);
            var next = Item(new EndOperation(), 30, 200);
            chart.Items.Add(item);
            chart.Items.Add(next);
            var line = new FlowChartLine("", item, next, chart);
            chart.Lines.Add(line);
            using (Ui.Host(chart))
            {
                // Example: the pointer moves by (37, 34); to the nearest 20 that is (40, 40), and
                // (30, 30) plus (40, 40) is the (70, 70) expected.
                Drag(chart, new Point(50, 40), new Point(87, 74));
                Assert.Equal(new Point(70, 70), item.Location);
                // (120, 110) is the bottom centre of the moved item: 70 + 50 across and 70 + 40
                // down.
                Assert.Equal(new Point(120, 110), line.Start);
                // (80, 200) is the top centre of the item that did not move, so only this line's
                // start moved.
                Assert.Equal(new Point(80, 200), line.End);
            }
        }

        [Fact]
        public void RemovingAnItemRemovesTheLinesFromItAndUnlinksTheLinesToIt()
        {
            var workFlow = new ImageProcessingWorkFlow(new VariableCollection());
            var chart = Chart(workFlow);
            var start = Item(new StartOperation(), 30, 30);
            var pause = Item(new Pause(), 30, 110);
            var end = Item(new EndOperation(), 30, 190);
            foreach (var item in new[] { start, pause, end })
                chart.Items.Add(item);
            var toPause = new FlowChartLine("", start, pause, chart);
            var fromPause = new FlowChartLine("", pause, end, chart);
            chart.Lines.Add(toPause);
            chart.Lines.Add(fromPause);
            workFlow.Link((IWorkFlowItem)start.Tag, (IWorkFlowItem)pause.Tag);
            workFlow.Link((IWorkFlowItem)pause.Tag, (IWorkFlowItem)end.Tag);
            // Delete is modelled by removing each selected item from the workflow and the chart.
            chart.KeyDown += (s, e) =>
            {
                foreach (IFlowChartItem item in chart.SelectedItems)
                {
                    workFlow.Remove((IWorkFlowItem)item.Tag);
                    chart.Items.Remove(item);
                }
            };
            using (Ui.Host(chart))
            {
                // (60, 130) lies inside the pause item, which covers x 30–130 and y 110–150, so
                // the click selects it.
                Ui.Click(chart, 60, 130);
                Ui.Raise(chart, "OnKeyDown", new KeyEventArgs(Keys.Delete));
                Assert.False(chart.Items.Contains(pause));
                // The line from the pause item is gone, while the line into it stays with no
                // target.
                Assert.Equal(1, chart.Lines.Count);
                Assert.Same(toPause, chart.Lines[0]);
                Assert.Null(toPause.ToItem);
                // The start item is no longer linked to anything in the workflow.
                Assert.Equal(0, ((IWorkFlowItem)start.Tag).ItemsLinkedTo.Count);
            }
        }

        [Fact]
        public void DisabledItemsAreDrawnGrey()
        {
            var chart = new FlowChart();
            var enabled = Item(new Pause(), 30, 30);
            var disabled = Item(new Pause(), 30, 110);
            chart.Items.Add(enabled);
            chart.Items.Add(disabled);
            using (Ui.Host(chart))
            {
                disabled.Disabled = true;
                // Refresh repaints the chart with the changed disabled state.
                chart.Refresh();
                using (var bitmap = new Bitmap(chart.Width, chart.Height))
                {
                    chart.DrawToBitmap(bitmap, new Rectangle(Point.Empty, chart.Size));
                    // (35, 35) lies inside the enabled item and (35, 115) inside the disabled one,
                    // which is filled light grey.
                    Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(35, 35).ToArgb());
                    Assert.Equal(Color.LightGray.ToArgb(), bitmap.GetPixel(35, 115).ToArgb());
                }
            }
        }
    }
}
