/*
 * Shows the available workflow operations as a sorted tree grouped by backslash-separated category
 * paths, with a title and description panel below it for the selected node. Callers fill the tree
 * through AddOperation, which stores each operation's type in its node's tag. Double-clicking or
 * dragging a node calls CreateDragItems, which builds a fresh operation from that type, then
 * builds a flow chart item and its outgoing lines for the application's selected pipeline.
 * Double-click inserts these straight into the flow chart, while drag passes them to DoDragDrop. A
 * context menu offers unlock and buy actions only for plugins in trial or expired state, and
 * unlocking refreshes the node's trial text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.Interfaces.Controls;
using GalsaDex.Framework.Common.Reflection;
using GalsaDex.Framework.Controls.UserControls;

namespace GalsaDex.Applications.ImageGenius.WinApp.Controls
{
    /// <summary>
    /// Lays the tree and the information panel out in a horizontal split; the application passed to
    /// the constructor supplies the selected pipeline and the item size settings that the drag and
    /// double-click handlers depend on.
    /// </summary>
    public class OperationsList : UserControl
    {
        private TreeView _operations;
        private ImageList _images;
        private TitleDescriptionPanel _information;
        private ToolTip _toolTips;
        private SplitContainer _splitContainer;
        private ContextMenuStrip _contextMenu;
        private ToolStripMenuItem _unlockTrial;
        private ToolStripMenuItem _buyNow;
        private IContainer components;

        /// <summary>
        /// When SelectedPipeline is null, CreateDragItems returns null and double-click does
        /// nothing.
        /// </summary>
        private GalsaDex.Applications.ImageGenius.Interfaces.IImageGeniusApplication _application = null;

        /// <summary>
        /// Only operation leaf nodes get this tag, and category folder nodes keep a null Tag, which
        /// is how AfterSelect and the menu handlers tell them apart. The name is kept apart from
        /// the node text because the displayed text may carry a trial suffix.
        /// </summary>
        private class OperationNodeTag
        {
            private Type _operationType = null;
            private String _operationName = "";
            private String _operationDescription = "";

            public OperationNodeTag(Type operationType, String operationName, String operationDescription)
            {
                _operationType = operationType;
                _operationName = operationName;
                _operationDescription = operationDescription;
            }

            public Type OperationType
            {
                get { return _operationType; }
            }

            public String OperationName
            {
                get { return _operationName; }
            }

            public String OperationDescription
            {
                get { return _operationDescription; }
            }
        }

        public OperationsList(GalsaDex.Applications.ImageGenius.Interfaces.IImageGeniusApplication application)
        {
            InitializeComponent();
            _application = application;
        }

        #region Methods
        
        /// <summary>
        /// Sets the font on this control and then recursively on every child, so it replaces the
        /// Tahoma font the designer gives the tree.
        /// </summary>
        public void UpdateFont(Font font)
        {
            RefreshControlsFonts(this, font);
        }
        
        private void RefreshControlsFonts(Control control, Font font)
        {
            control.Font = font;
            
            foreach (Control c in control.Controls)
            {
                RefreshControlsFonts(c, font);
            }
        }

        public void Clear()
        {
            // Only the tree is checked for disposal; the information panel is reset either way.
            if (!_operations.IsDisposed)
            {
                _operations.Nodes.Clear();
            }

            _information.Title = "";
            _information.Description = "";
        }

        public void ExpandAll()
        {
            _operations.ExpandAll();
        }

        public void CollapseAll()
        {
            _operations.CollapseAll();
        }

        /// <summary>
        /// Walks down the category levels and reuses a node whose text matches exactly, creating a
        /// folder node when none does. For example, CategoryPath "Filters\Blur" finds or creates
        /// "Filters" at the root and then "Blur" beneath it, and the operation node goes under
        /// "Blur". An empty path puts the operation at the root. Operations themselves are not
        /// checked for duplicates, so adding one twice gives two nodes.
        /// </summary>
        public void AddOperation(IOperation operation)
        {
            TreeNode node = null;
            TreeNodeCollection nodes = _operations.Nodes;
            if (operation.CategoryPath.Length > 0)
            {
                // Locate/create the corresponding category nodes
                String[] categories = operation.CategoryPath.Split('\\');
                foreach (String category in categories)
                {
                    // Locate/create the category node for this level
                    Boolean found = false;
                    foreach (TreeNode n in nodes)
                    {
                        if (n.Text == category)
                        {
                            found = true;
                            node = n;
                            break;
                        }
                    }
                    if (!found)
                    {
                        node = nodes.Add(category);
                        node.ImageIndex = (Int32)OperationsListImage.Folder;
                        node.SelectedImageIndex = (Int32)OperationsListImage.Folder;
                    }

                    // Next level down
                    nodes = node.Nodes;
                }
            }

            String trialMsg = "";
            // The trial suffix changes only the displayed text; the tag keeps the plain name for
            // the information panel.
            if (ReflectionUtils.ImplementsInterface(operation, typeof(IExternalOperation)))
            {
                IExternalOperation ext = (IExternalOperation)operation;
                trialMsg = MakeTrialText(ext);
            }
           
            // Add the new operation node
            TreeNode operationNode = nodes.Add(operation.Name + trialMsg);
            operationNode.Tag = new OperationNodeTag(operation.GetType(), operation.Name, operation.Description);
            // Analyzer takes precedence for the icon. End operations and work flow islands share
            // the terminator icon, and everything else gets the processor icon.
            if (ReflectionUtils.ImplementsInterface(operation, typeof(IAnalyzer)))
            {
                operationNode.ImageIndex = (Int32)OperationsListImage.Analyzer;
                operationNode.SelectedImageIndex = (Int32)OperationsListImage.Analyzer;
            }
            else if (ReflectionUtils.ImplementsInterface(operation, typeof(IEndOperation)) || ReflectionUtils.ImplementsInterface(operation, typeof(IWorkFlowIsland)))
            {
                operationNode.ImageIndex = (Int32)OperationsListImage.Terminator;
                operationNode.SelectedImageIndex = (Int32)OperationsListImage.Terminator;
            }
            else
            {
                operationNode.ImageIndex = (Int32)OperationsListImage.Processor;
                operationNode.SelectedImageIndex = (Int32)OperationsListImage.Processor;
            }
        }

        /// <summary>
        /// Worked cases: InTrialMode with 12 days remaining gives " (Trial - 12 days remaining)";
        /// InTrialMode with a negative day count such as -1 gives " (Trial)"; TrialExpired gives "
        /// (Trial Expired)"; any other state gives an empty string.
        /// </summary>
        private static string MakeTrialText(IExternalOperation externalOperation)
        {
            string trialMsg = "";
            if (externalOperation.PluginState == PluginState.InTrialMode)
            {
                trialMsg = " (Trial";
                if (externalOperation.TrialDaysRemaining > -1)
                {
                    trialMsg = trialMsg + " - " + externalOperation.TrialDaysRemaining + " days remaining";
                }
                trialMsg += ")";
            }
            else if (externalOperation.PluginState == PluginState.TrialExpired)
            {
                trialMsg = " (Trial Expired)";
            }
            return trialMsg;
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// The components container owns the context menu, image list and tooltip, so disposing it
        /// releases them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Control Event Handlers

        /// <summary>
        /// Adds the new item directly to the selected pipeline's flow chart. It first tries to
        /// attach the item to the first line that has no ToItem, moving the item to that line's end
        /// snapped to the grid, and then adds the item's own outgoing lines.
        /// </summary>
        private void _operations_DoubleClick(object sender, EventArgs e)
        {
            if (_operations.SelectedNode != null)
            {
                // Create the drag items
                FlowChartDragItems dragItems = CreateDragItems();
                if (dragItems != null && _application.SelectedPipeline != null)
                {
                    IFlowChart fc = _application.SelectedPipeline.FlowChart;
                    IFlowChartItem item = dragItems.FlowChartItems[0];
                    item.IsNewItem = false;
                    if (!fc.Items.Contains(item))
                    {
                        fc.Items.Add(item);
                    }
                    // Try and locate an end point to attach any lines too
                    foreach (IFlowChartLine line in fc.Lines)
                    {
                        // Only the first hanging line is taken, because the break ends the search
                        // after one match.
                        if (line.ToItem == null)
                        {
                            item.Location = fc.GetNearestGridPosition(line.End);
                            line.ToItem = item;
                            break;
                        }
                    }
                    // Add the new item's lines to the flow chart
                    foreach (IFlowChartLine line in dragItems.FlowChartLines)
                    {
                        fc.Lines.Add(line);
                    }
                    // If no hanging end point was found, insert this item after
                    // the first connected line that doesn't lead to a save operation.
                    if (item.Location == Point.Empty)
                    {
                        // An unchanged location means no hanging line was found, because
                        // CreateDragItems always creates the item at (0,0). The loop stops at the
                        // first match, so InsertItemAfterLine runs for one qualifying line only.
                        foreach (IFlowChartLine line in fc.Lines)
                        {
                            // Needs both ends connected and skips lines leading to the new item
                            // itself. The Tag cast expects every connected target to carry an
                            // IWorkFlowItem. The save-type check compares exact types, so
                            // subclasses of SaveImage or SaveImageSimple are not skipped.
                            if (line.ToItem != null && line.FromItem != null && line.ToItem != item)
                            {
                                IWorkFlowItem wfItem = (IWorkFlowItem)line.ToItem.Tag;
                                if (wfItem.Operation.GetType() != typeof(GalsaDex.Framework.Imaging.Processors.SaveImage) &&
                                    wfItem.Operation.GetType() != typeof(GalsaDex.Framework.Imaging.Processors.SaveImageSimple))
                                {
                                    fc.InsertItemAfterLine(item, line);
                                    break;
                                }
                            }
                        }
                    }
                    // Redraws once after every change above has been applied.
                    fc.Refresh();
                }
            }
        }

        /// <summary>
        /// Selects the dragged node first, because CreateDragItems reads SelectedNode rather than
        /// e.Item.
        /// </summary>
        private void _operations_ItemDrag(object sender, ItemDragEventArgs e)
        {
            TreeNode item = (TreeNode)e.Item;
            _operations.SelectedNode = item;
            FlowChartDragItems dragItems = CreateDragItems();
            if (dragItems != null)
            {
                DoDragDrop(dragItems, DragDropEffects.Copy | DragDropEffects.Move);
            }
        }

        /// <summary>
        /// Returns null for a folder node, when no pipeline is selected, or for an expired plugin
        /// after showing a warning. Otherwise it builds a new operation instance from the stored
        /// type through Activator, which needs a public parameterless constructor. It wraps that
        /// instance in a WorkFlowItem and creates one flow chart item at (0,0), sized from the
        /// application settings.
        /// </summary>
        private 
        FlowChartDragItems CreateDragItems()
        {
            FlowChartDragItems dragItems = null;

            if (_operations.SelectedNode.Tag is OperationNodeTag && _application.SelectedPipeline != null)
            {
                OperationNodeTag tag = (OperationNodeTag)_operations.SelectedNode.Tag;
               
                // Create a new operation
                IOperation operation = (IOperation)Activator.CreateInstance(tag.OperationType);
                // The expiry check runs on the freshly created instance, so the state is read at
                // the moment of the drag or double-click rather than when the node was added.
                if (ReflectionUtils.ImplementsInterface(operation, typeof(IExternalOperation)))
                {
                    if (((IExternalOperation)operation).PluginState == PluginState.TrialExpired)
                    {
                        MessageBox.Show("The trial period for this plugin has expired and so it cannot be added to a pipeline. You need to unlock this plugin before it can be used.", "Plugin Expired", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return null;
                    }
                }

                IWorkFlowItem workFlowItem = new GalsaDex.Framework.WorkFlowManagement.WorkFlowItem(operation);
                FlowChartItemType itemType = FlowChartItemType.Operation;
                Int32 width = _application.Settings.FlowChartItemWidth;
                Int32 height = _application.Settings.FlowChartItemHeight;
                // Every generated line uses this default length of 30.
                Int32 lineLength = 30;
                // The item type is chosen in the order analyzer, end operation, work flow island,
                // and falls back to Operation.
                if (ReflectionUtils.ImplementsInterface(operation, typeof(IAnalyzer)))
                {
                    itemType = FlowChartItemType.Analyzer;
                }
                else if (ReflectionUtils.ImplementsInterface(operation, typeof(IEndOperation)))
                {
                    itemType = FlowChartItemType.AutoEndProcessor;
                }
                else if (ReflectionUtils.ImplementsInterface(operation, typeof(IWorkFlowIsland)))
                {
                    itemType = FlowChartItemType.WorkFlowIsland;
                }
                dragItems = new FlowChartDragItems();
                IFlowChartItem flowChartItem = new FlowChartItem(
                    workFlowItem.Operation.Name,
                    new Point(0, 0),
                    width,
                    height,
                    itemType);
                flowChartItem.Tag = workFlowItem;
                flowChartItem.IsNewItem = true;
                dragItems.FlowChartItems.Add(flowChartItem);

                // If this is an analyzer, then we need to add extra lines that flow from the analyzer point to the item
                if (ReflectionUtils.ImplementsInterface(operation, typeof(IAnalyzer)))
                {
                    IAnalyzer analyzer = (IAnalyzer)operation;
                    // Add a line for each possible answer
                    for (Int32 i = 0; i < analyzer.PossibleAnswers.GetLength(0); i++)
                    {
                        // Each possible answer gets one line labelled by the converter, tagged
                        // with its enum value and carrying its index; an analyzer with two answers
                        // produces lines at indices 0 and 1.
                        Enum answer = analyzer.PossibleAnswers[i];
                        // The answer text comes from the converter using the current thread's
                        // culture, so the labels follow that culture.
                        String answerString = analyzer.AnswerConverter.ConvertTo(null, Thread.CurrentThread.CurrentCulture, answer, typeof(String)).ToString();

                        IFlowChartLine flowChartLine = new FlowChartLine(answerString, flowChartItem, null, lineLength, _application.SelectedPipeline.FlowChart, i);
                        flowChartLine.Tag = answer;
                        flowChartLine.DefaultLength = lineLength;
                        flowChartLine.FromItemLocked = true;
                        dragItems.FlowChartLines.Add(flowChartLine);
                    }
                }
                else if (!ReflectionUtils.ImplementsInterface(operation, typeof(IEndOperation)))
                {
                    // Okay thats an easy one, just create a 'hanging' line (i.e. there is no end item yet)
                    IFlowChartLine flowChartLine = new FlowChartLine("", flowChartItem, null, lineLength, _application.SelectedPipeline.FlowChart);
                    
                    // Locked to the new item as its source. Work flow islands get this hanging
                    // line too, since they are not end operations, while end operations get no
                    // lines at all.
                    flowChartLine.FromItemLocked = true;
                    dragItems.FlowChartLines.Add(flowChartLine);
                }

                // If this is the first item to be added to the workflow in the currently selected tab,
                // then make this item the start item
                if (((IWorkFlow)_application.SelectedPipeline.WorkFlow).FirstItem == null)
                {
                    // When the workflow has no FirstItem yet, the new item becomes its start item.
                    flowChartItem.StartItem = true;
                }
            }
            return dragItems;
        }

        /// <summary>
        /// Folder nodes have no tag, so selecting one clears the information panel.
        /// </summary>
        private void _operations_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Tag != null)
            {
                OperationNodeTag tag = (OperationNodeTag)e.Node.Tag;
                _information.Title = tag.OperationName;
                _information.Description = tag.OperationDescription;
            }
            else
            {
                _information.Title = "";
                _information.Description = "";
            }
        }

        private void _operations_MouseMove(object sender, MouseEventArgs e)
        {

        }
        #endregion

        /// <summary>
        /// The tree is sorted, so nodes display alphabetically regardless of the order AddOperation
        /// was called in. Panel2 is fixed, so resizing the control grows or shrinks the tree while
        /// the information panel stays the same height. The context menu is attached to the tree.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(OperationsList));
            this._operations = new TreeView();
            this._contextMenu = new ContextMenuStrip(this.components);
            this._buyNow = new ToolStripMenuItem();
            this._unlockTrial = new ToolStripMenuItem();
            this._images = new ImageList(this.components);
            this._information = new TitleDescriptionPanel();
            this._toolTips = new ToolTip(this.components);
            this._splitContainer = new SplitContainer();
            this._contextMenu.SuspendLayout();
            this._splitContainer.Panel1.SuspendLayout();
            this._splitContainer.Panel2.SuspendLayout();
            this._splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // _operations
            // 
            this._operations.AllowDrop = true;
            this._operations.BackColor = Color.WhiteSmoke;
            this._operations.BorderStyle = BorderStyle.FixedSingle;
            this._operations.ContextMenuStrip = this._contextMenu;
            this._operations.Dock = DockStyle.Fill;
            this._operations.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this._operations.ForeColor = Color.Black;
            this._operations.FullRowSelect = true;
            this._operations.ImageIndex = 0;
            this._operations.ImageList = this._images;
            this._operations.ItemHeight = 18;
            this._operations.Location = new Point(0, 0);
            this._operations.Name = "_operations";
            this._operations.SelectedImageIndex = 0;
            this._operations.Size = new Size(188, 159);
            this._operations.Sorted = true;
            this._operations.TabIndex = 0;
            this._operations.DoubleClick += new EventHandler(this._operations_DoubleClick);
            this._operations.AfterSelect += new TreeViewEventHandler(this._operations_AfterSelect);
            this._operations.MouseMove += new MouseEventHandler(this._operations_MouseMove);
            this._operations.ItemDrag += new ItemDragEventHandler(this._operations_ItemDrag);
            this._operations.MouseDown += new MouseEventHandler(this._operations_MouseDown);
            // 
            // _contextMenu
            // 
            this._contextMenu.Items.AddRange(new ToolStripItem[] {
                this._buyNow,
                this._unlockTrial});
            this._contextMenu.Name = "_contextMenu";
            this._contextMenu.Size = new Size(152, 48);
            this._contextMenu.Opening += new CancelEventHandler(this._contextMenu_Opening);
            // 
            // _buyNow
            // 
            this._buyNow.Image = ((Image)(resources.GetObject("_buyNow.Image")));
            this._buyNow.Name = "_buyNow";
            this._buyNow.Size = new Size(151, 22);
            this._buyNow.Text = "Buy Now...";
            this._buyNow.Click += new EventHandler(this._buyNow_Click);
            // 
            // _unlockTrial
            // 
            this._unlockTrial.Image = ((Image)(resources.GetObject("_unlockTrial.Image")));
            this._unlockTrial.Name = "_unlockTrial";
            this._unlockTrial.Size = new Size(151, 22);
            this._unlockTrial.Text = "Unlock Trial...";
            this._unlockTrial.Click += new EventHandler(this._unlockTrial_Click);
            // 
            // _images
            // 
            this._images.ImageStream = ((ImageListStreamer)(resources.GetObject("_images.ImageStream")));
            this._images.TransparentColor = Color.Transparent;
            this._images.Images.SetKeyName(0, "Folder.gif");
            this._images.Images.SetKeyName(1, "");
            this._images.Images.SetKeyName(2, "");
            this._images.Images.SetKeyName(3, "Terminator.gif");
            // 
            // _information
            // 
            this._information.Description = "";
            this._information.Dock = DockStyle.Fill;
            this._information.Location = new Point(0, 0);
            this._information.Name = "_information";
            this._information.Size = new Size(188, 140);
            this._information.TabIndex = 0;
            this._information.Title = "";
            // 
            // _toolTips
            // 
            this._toolTips.ToolTipIcon = ToolTipIcon.Info;
            // 
            // _splitContainer
            // 
            this._splitContainer.Dock = DockStyle.Fill;
            this._splitContainer.FixedPanel = FixedPanel.Panel2;
            this._splitContainer.Location = new Point(2, 2);
            this._splitContainer.Name = "_splitContainer";
            this._splitContainer.Orientation = Orientation.Horizontal;
            this._splitContainer.Panel1.Controls.Add(this._operations);
            this._splitContainer.Panel2.Controls.Add(this._information);
            this._splitContainer.Size = new Size(188, 304);
            this._splitContainer.SplitterDistance = 159;
            this._splitContainer.SplitterWidth = 5;
            this._splitContainer.TabIndex = 1;
            // 
            // OperationsList
            // 
            this.BackColor = SystemColors.GradientInactiveCaption;
            this.Controls.Add(this._splitContainer);
            this.Name = "OperationsList";
            this.Padding = new Padding(2);
            this.Size = new Size(192, 308);
            this._contextMenu.ResumeLayout(false);
            this._splitContainer.Panel1.ResumeLayout(false);
            this._splitContainer.Panel2.ResumeLayout(false);
            this._splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The values 0 to 3 are used directly as ImageList indices, so this order must match the
        /// images loaded into _images.
        /// </summary>
        private enum OperationsListImage
        {
            Folder,
            Processor,
            Analyzer,
            Terminator
        }

        /// <summary>
        /// Creates a new instance from the stored type and subscribes to its PluginStateChanged
        /// before showing the unlock UI. The UI appears only when the plugin has one and is in
        /// trial or expired state; each click subscribes a fresh instance.
        /// </summary>
        private void _unlockTrial_Click(object sender, EventArgs e)
        {
            TreeNode node = _operations.SelectedNode;
            OperationNodeTag tag = (OperationNodeTag)_operations.SelectedNode.Tag;
            if (tag != null)
            {
                IOperation operation = (IOperation)Activator.CreateInstance(tag.OperationType);
                if (ReflectionUtils.ImplementsInterface(operation, typeof(IExternalOperation)))
                {
                    IExternalOperation extOp = (IExternalOperation)operation;
                    extOp.PluginStateChanged += new EventHandler(externalOperation_PluginStateChanged);
                    if (extOp.HasUnlockUI && (extOp.PluginState == PluginState.InTrialMode || extOp.PluginState == PluginState.TrialExpired))
                    {
                        extOp.ShowUnlockUI();
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites whichever node is selected when the event fires, using the sender's name plus a
        /// freshly computed trial suffix.
        /// </summary>
        void externalOperation_PluginStateChanged(object sender, EventArgs e)
        {
            TreeNode node = _operations.SelectedNode;
            if (node != null)
            {
                IExternalOperation externalOperation = (IExternalOperation)sender;

                String trialMsg = MakeTrialText(externalOperation);
                node.Text = externalOperation.Name + trialMsg;
            }
        }

        /// <summary>
        /// Selects the node under the cursor for any mouse button, so a right-click sets the target
        /// before the context menu's Opening runs. Clicking empty space sets SelectedNode to null.
        /// </summary>
        private void _operations_MouseDown(object sender, MouseEventArgs e)
        {
            _operations.SelectedNode = _operations.HitTest(e.X, e.Y).Node;
        }

        /// <summary>
        /// Starts cancelled and is allowed to open only for an external operation in trial or
        /// expired state. Each menu item is enabled only when the plugin offers the matching UI;
        /// the instance is created just to read that state.
        /// </summary>
        private void _contextMenu_Opening(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            TreeNode node = _operations.SelectedNode;
            OperationNodeTag tag = node != null ? (OperationNodeTag)node.Tag : null;
            if (tag != null)
            {
                IOperation operation = (IOperation)Activator.CreateInstance(tag.OperationType);
                if (ReflectionUtils.ImplementsInterface(operation, typeof(IExternalOperation)))
                {
                    IExternalOperation extOp = (IExternalOperation)operation;
                    if (extOp.PluginState == PluginState.InTrialMode || extOp.PluginState == PluginState.TrialExpired)
                    {
                        e.Cancel = false;
                        _unlockTrial.Enabled = false;
                        _buyNow.Enabled = false;
                        if (extOp.HasUnlockUI)
                        {
                            _unlockTrial.Enabled = true;
                        }
                        if (extOp.HasBuyNowUI)
                        {
                            _buyNow.Enabled = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors the unlock handler but does not subscribe to PluginStateChanged, so the node
        /// text is not refreshed after buying from here.
        /// </summary>
        private void _buyNow_Click(object sender, EventArgs e)
        {
            TreeNode node = _operations.SelectedNode;
            OperationNodeTag tag = (OperationNodeTag)_operations.SelectedNode.Tag;
            if (tag != null)
            {
                IOperation operation = (IOperation)Activator.CreateInstance(tag.OperationType);
                if (ReflectionUtils.ImplementsInterface(operation, typeof(IExternalOperation)))
                {
                    IExternalOperation extOp = (IExternalOperation)operation;
                    if (extOp.HasBuyNowUI && (extOp.PluginState == PluginState.InTrialMode || extOp.PluginState == PluginState.TrialExpired))
                    {
                        extOp.ShowBuyNowUI();
                    }
                }
            }
        }      
    }
}
