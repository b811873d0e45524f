/*
 * Hosts a wizard page where the user picks image operations and edits each one's settings. Seven
 * tree nodes are built once, each tagged with a settings control docked into a shared container. A
 * separate not-chosen collection decides which nodes the tree shows and which operations are
 * produced. Each add or remove edits that collection and rebuilds the tree. Next validates the
 * resulting operations before moving on.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GalsaDex.Framework.Controls.UserControls.AccordionPages.OperationSettings;
using GalsaDex.Framework.Controls.Forms;
using GalsaDex.Framework.Controls.Events;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;


namespace GalsaDex.Framework.Controls.UserControls.AccordionPages
{
	public class SelectOperationsPage : AccordionPage
	{
		private System.Windows.Forms.Button _back;
		private System.Windows.Forms.Button _next;
		private System.Windows.Forms.TreeView _tasks;
		private System.Windows.Forms.Button _add;
		private System.Windows.Forms.Button _remove;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label _settingsTitle;
		private System.Windows.Forms.Panel _borderPanel;
		private System.Windows.Forms.Panel _settingsContainer;
		private System.Windows.Forms.Panel _controls;
		private System.Windows.Forms.ToolTip _toolTips;
		private System.Windows.Forms.ImageList _taskIcons;
		private System.Windows.Forms.Panel _noTasksInformation;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.PictureBox pictureBox1;
		#region Dispose
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		private System.ComponentModel.IContainer components = null;
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectOperationsPage));
			this._back = new System.Windows.Forms.Button();
			this._next = new System.Windows.Forms.Button();
			this._tasks = new System.Windows.Forms.TreeView();
			this._taskIcons = new System.Windows.Forms.ImageList(this.components);
			this._add = new System.Windows.Forms.Button();
			this._remove = new System.Windows.Forms.Button();
			this.label14 = new System.Windows.Forms.Label();
			this._settingsTitle = new System.Windows.Forms.Label();
			this._borderPanel = new System.Windows.Forms.Panel();
			this._settingsContainer = new System.Windows.Forms.Panel();
			this._noTasksInformation = new System.Windows.Forms.Panel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this._controls = new System.Windows.Forms.Panel();
			this._toolTips = new System.Windows.Forms.ToolTip(this.components);
			this._borderPanel.SuspendLayout();
			this._settingsContainer.SuspendLayout();
			this._noTasksInformation.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this._controls.SuspendLayout();
			this.SuspendLayout();
			// 
			// _icons
			// 
			this._icons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_icons.ImageStream")));
			this._icons.Images.SetKeyName(0, "");
			this._icons.Images.SetKeyName(1, "");
			this._icons.Images.SetKeyName(2, "information.gif");
			this._icons.Images.SetKeyName(3, "picture_add.gif");
			this._icons.Images.SetKeyName(4, "add.gif");
			this._icons.Images.SetKeyName(5, "arrow.gif");
			this._icons.Images.SetKeyName(6, "cog.gif");
			this._icons.Images.SetKeyName(7, "cross.gif");
			this._icons.Images.SetKeyName(8, "help.gif");
			this._icons.Images.SetKeyName(9, "mouse.gif");
			this._icons.Images.SetKeyName(10, "house.gif");
			this._icons.Images.SetKeyName(11, "Folder.gif");
			this._icons.Images.SetKeyName(12, "Folder_add2.gif");
			this._icons.Images.SetKeyName(13, "flag_finish.gif");
			this._icons.Images.SetKeyName(14, "save.gif");
			this._icons.Images.SetKeyName(15, "arrow_back.gif");
			// 
			// _back
			// 
			this._back.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._back.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this._back.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._back.ImageIndex = 15;
			this._back.ImageList = this._icons;
			this._back.Location = new System.Drawing.Point(614, 315);
			this._back.Name = "_back";
			this._back.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
			this._back.Size = new System.Drawing.Size(87, 28);
			this._back.TabIndex = 33;
			this._back.Text = "Back";
			this._back.Click += new System.EventHandler(this._back_Click);
			// 
			// _next
			// 
			this._next.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._next.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._next.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._next.ImageIndex = 5;
			this._next.ImageList = this._icons;
			this._next.Location = new System.Drawing.Point(707, 315);
			this._next.Name = "_next";
			this._next.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
			this._next.Size = new System.Drawing.Size(87, 28);
			this._next.TabIndex = 32;
			this._next.Text = "Next";
			this._next.Click += new System.EventHandler(this._next_Click);
			// 
			// _tasks
			// 
			this._tasks.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left))));
			this._tasks.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._tasks.FullRowSelect = true;
			this._tasks.HideSelection = false;
			this._tasks.ImageIndex = 0;
			this._tasks.ImageList = this._taskIcons;
			this._tasks.Indent = 19;
			this._tasks.ItemHeight = 32;
			this._tasks.Location = new System.Drawing.Point(5, 30);
			this._tasks.Name = "_tasks";
			this._tasks.Scrollable = false;
			this._tasks.SelectedImageIndex = 0;
			this._tasks.ShowLines = false;
			this._tasks.ShowPlusMinus = false;
			this._tasks.ShowRootLines = false;
			this._tasks.Size = new System.Drawing.Size(137, 279);
			this._tasks.TabIndex = 16;
			this._tasks.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this._tasks_AfterSelect);
			// 
			// _taskIcons
			// 
			this._taskIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_taskIcons.ImageStream")));
			this._taskIcons.TransparentColor = System.Drawing.Color.Transparent;
			this._taskIcons.Images.SetKeyName(0, "resize.gif");
			this._taskIcons.Images.SetKeyName(1, "textwatermark.gif");
			this._taskIcons.Images.SetKeyName(2, "border.gif");
			this._taskIcons.Images.SetKeyName(3, "dropshadow.gif");
			this._taskIcons.Images.SetKeyName(4, "rotate.gif");
			this._taskIcons.Images.SetKeyName(5, "picture-greyscale.gif");
			this._taskIcons.Images.SetKeyName(6, "pictures.png");
			// 
			// _add
			// 
			this._add.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._add.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._add.ImageIndex = 4;
			this._add.ImageList = this._icons;
			this._add.Location = new System.Drawing.Point(5, 315);
			this._add.Name = "_add";
			this._add.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this._add.Size = new System.Drawing.Size(61, 28);
			this._add.TabIndex = 17;
			this._add.Text = "Add";
			this._add.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._toolTips.SetToolTip(this._add, "Add a new task to the list to perform");
			this._add.UseVisualStyleBackColor = true;
			this._add.Click += new System.EventHandler(this._add_Click);
			// 
			// _remove
			// 
			this._remove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._remove.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._remove.ImageIndex = 7;
			this._remove.ImageList = this._icons;
			this._remove.Location = new System.Drawing.Point(72, 315);
			this._remove.Name = "_remove";
			this._remove.Size = new System.Drawing.Size(70, 28);
			this._remove.TabIndex = 18;
			this._remove.Text = "Remove";
			this._remove.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._toolTips.SetToolTip(this._remove, "Remove the selected task from the list");
			this._remove.UseVisualStyleBackColor = true;
			this._remove.Click += new System.EventHandler(this._remove_Click);
			// 
			// label14
			// 
			this.label14.BackColor = System.Drawing.Color.CornflowerBlue;
			this.label14.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label14.ForeColor = System.Drawing.Color.White;
			this.label14.Location = new System.Drawing.Point(5, 5);
			this.label14.Name = "label14";
			this.label14.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this.label14.Size = new System.Drawing.Size(137, 23);
			this.label14.TabIndex = 19;
			this.label14.Text = "Tasks To Perform";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _settingsTitle
			// 
			this._settingsTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._settingsTitle.BackColor = System.Drawing.Color.CornflowerBlue;
			this._settingsTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._settingsTitle.ForeColor = System.Drawing.Color.White;
			this._settingsTitle.Location = new System.Drawing.Point(148, 5);
			this._settingsTitle.Name = "_settingsTitle";
			this._settingsTitle.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this._settingsTitle.Size = new System.Drawing.Size(645, 23);
			this._settingsTitle.TabIndex = 20;
			this._settingsTitle.Text = "Settings";
			this._settingsTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _borderPanel
			// 
			this._borderPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._borderPanel.BackColor = System.Drawing.Color.CornflowerBlue;
			this._borderPanel.Controls.Add(this._settingsContainer);
			this._borderPanel.Location = new System.Drawing.Point(148, 30);
			this._borderPanel.Name = "_borderPanel";
			this._borderPanel.Padding = new System.Windows.Forms.Padding(1);
			this._borderPanel.Size = new System.Drawing.Size(646, 279);
			this._borderPanel.TabIndex = 34;
			// 
			// _settingsContainer
			// 
			this._settingsContainer.BackColor = System.Drawing.SystemColors.Control;
			this._settingsContainer.Controls.Add(this._noTasksInformation);
			this._settingsContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this._settingsContainer.Location = new System.Drawing.Point(1, 1);
			this._settingsContainer.Name = "_settingsContainer";
			this._settingsContainer.Size = new System.Drawing.Size(644, 277);
			this._settingsContainer.TabIndex = 0;
			this._settingsContainer.Resize += new System.EventHandler(this._settingsContainer_Resize);
			// 
			// _noTasksInformation
			// 
			this._noTasksInformation.BackColor = System.Drawing.SystemColors.Info;
			this._noTasksInformation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._noTasksInformation.Controls.Add(this.pictureBox1);
			this._noTasksInformation.Controls.Add(this.label1);
			this._noTasksInformation.Location = new System.Drawing.Point(144, 84);
			this._noTasksInformation.Name = "_noTasksInformation";
			this._noTasksInformation.Size = new System.Drawing.Size(382, 91);
			this._noTasksInformation.TabIndex = 1;
			this._noTasksInformation.Visible = false;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(12, 12);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(16, 16);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox1.TabIndex = 1;
			this.pictureBox1.TabStop = false;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(34, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(331, 70);
			this.label1.TabIndex = 0;
			this.label1.Text = resources.GetString("label1.Text");
			// 
			// _controls
			// 
			this._controls.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._controls.Controls.Add(this.label14);
			this._controls.Controls.Add(this._back);
			this._controls.Controls.Add(this._remove);
			this._controls.Controls.Add(this._next);
			this._controls.Controls.Add(this._borderPanel);
			this._controls.Controls.Add(this._tasks);
			this._controls.Controls.Add(this._add);
			this._controls.Controls.Add(this._settingsTitle);
			this._controls.Location = new System.Drawing.Point(0, 24);
			this._controls.Name = "_controls";
			this._controls.Size = new System.Drawing.Size(800, 349);
			this._controls.TabIndex = 35;
			// 
			// SelectOperationsPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._controls);
			this.Name = "SelectOperationsPage";
			this.Size = new System.Drawing.Size(800, 373);
			this.Controls.SetChildIndex(this._controls, 0);
			this._borderPanel.ResumeLayout(false);
			this._settingsContainer.ResumeLayout(false);
			this._noTasksInformation.ResumeLayout(false);
			this._noTasksInformation.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this._controls.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Nodes the user has not chosen; a node in _taskNodes but absent here is shown in the tree
		/// and turned into an operation.
		/// </summary>
		private List<TreeNode> _taskNodesNotInList = new List<TreeNode>();
		/// <summary>
		/// Every task node in the fixed order built by PopulateDefaultTaskList; this order decides
		/// both display and execution order.
		/// </summary>
		private List<TreeNode> _taskNodes = new List<TreeNode>();
		private ResizeOperationSettings _resizeSettings = new ResizeOperationSettings();
		private BorderOperationSettings _borderSettings = new BorderOperationSettings();
		private TextWatermarkOperationSettings _textWatermarkSettings = new TextWatermarkOperationSettings();
		private DropShadowOperationSettings _dropShadowSettings = new DropShadowOperationSettings();
		private RotateOperationSettings _rotateSettings = new RotateOperationSettings();
        private ChangeColoursSettings _changeColoursSettings = new ChangeColoursSettings();
        private ImageWatermarkOperationSettings _imageWatermarkSettings = new ImageWatermarkOperationSettings();

		public SelectOperationsPage()
		{
			Constructor("Please select your resize settings");
		}
		public SelectOperationsPage(string title)
		{
            Constructor(title);
		}
		/// <summary>
		/// InitializeComponent must run first because SetupTaskListSettings adds controls to
		/// _settingsContainer, and nodes must exist before they are wired up. Only Resize starts
		/// chosen, so the first refresh selects it; the icon stays Warning until Next passes
		/// validation.
		/// </summary>
		private void Constructor(string title)
		{
			InitializeComponent();
			Title = title;
			PopulateDefaultTaskList();
			SetupTaskListSettings(_taskNodes);
			RefreshTaskList();
            ChangeIcon(PageIcon.Warning);
		}
		/// <summary>
		/// IsValid reports failure by throwing InvalidOperationSettingsException; the first failure
		/// shows its message and returns without advancing. An empty list passes, and other
		/// exception types are not caught here.
		/// </summary>
		private void _next_Click(object sender, EventArgs e)
		{
			List<IOperation> operations = OperationsToPerformInOrder;
			foreach(IOperation operation in operations)
			{
				try
				{
					operation.IsValid();
				}
				catch(InvalidOperationSettingsException ex)
				{
					MessageBox.Show(ex.Message,"Invalid settings: "+operation.Name,MessageBoxButtons.OK,MessageBoxIcon.Error);
					return;
				}
			}
            ChangeIcon(PageIcon.OK);
			OnNextPageClicked();
		}

		private void _back_Click(object sender, EventArgs e)
		{
			OnBackPageClicked();
		}

		/// <summary>
		/// Hides every child of the settings container, the no-tasks panel included, then shows the
		/// selected node's control; the Resize node gives the header "Resize Settings".
		/// </summary>
		private void _tasks_AfterSelect(object sender, TreeViewEventArgs e)
		{
			foreach(Control ctrl in _settingsContainer.Controls)
				ctrl.Visible = false;

			if(e.Node.Tag != null)
				((Control)e.Node.Tag).Visible = true;

			_settingsTitle.Text = String.Format("{0} Settings",e.Node.Text);
		}

		private void SettingsHelpPointClicked(object sender, HelpPointClickedEventArgs e)
		{
			OnHelpPointClicked(e.HelpPointId);
		}

		/// <summary>
		/// The picker offers only unchosen nodes; on OK the picked node joins the list and becomes
		/// selected.
		/// </summary>
		private void _add_Click(object sender, EventArgs e)
		{
			OperationSettingsPicker picker = new OperationSettingsPicker(_taskNodesNotInList,_taskIcons);
			if(picker.ShowDialog() == DialogResult.OK)
			{
				AddTask(picker.SelectedTreeNode);
			}
		}

		private void _remove_Click(object sender, EventArgs e)
		{
			RemoveSelectedTask();
		}

		/// <summary>
		/// Builds new operations from the settings controls on every read, in _taskNodes order: if
		/// the user adds Border and then Rotate, Rotate still comes first.
		/// </summary>
		public List<IOperation> OperationsToPerformInOrder
		{
            get
            {
                List<IOperation> operations = new List<IOperation>();
                foreach (TreeNode node in _taskNodes)
                {
                    if (_taskNodesNotInList.Contains(node) == false)
                    {
                        IOperationSettingsControl ctrl = (IOperationSettingsControl)node.Tag;
                        operations.Add(ctrl.GetOperationFromSettings());
                    }
                }
                return operations;
            }
		}
        /// <summary>
        /// Clears the list, then for each operation finds the node whose control's OperationType
        /// equals the operation's exact runtime type, loads its settings and marks it chosen.
        /// Unmatched types are skipped; a second operation of the same type overwrites the first's
        /// settings.
        /// </summary>
        public void PopulateTasks(List<IOperation> operations)
        {
            RemoveAllTasksInListToPerform();
            foreach (IOperation op in operations)
            {
                foreach (TreeNode node in _taskNodes)
                {
                    IOperationSettingsControl ctrl = (IOperationSettingsControl)node.Tag;
                    if (ctrl.OperationType == op.GetType())
                    {
                        ctrl.PopulateSettingsFromOperation(op);
                        if (_taskNodesNotInList.Contains(node))
                            _taskNodesNotInList.Remove(node);
                        break;
                    }
                }
            }
            RefreshTaskList();
        }
        private void RemoveAllTasksInListToPerform()
        {
            _taskNodesNotInList.Clear();
            foreach (TreeNode node in this._taskNodes)
            {
                _taskNodesNotInList.Add(node);
            }
        }
		#region Utility methods

		/// <summary>
		/// Untagged nodes are skipped; all controls fill the container and overlap, so visibility
		/// alone decides which one is seen.
		/// </summary>
		private void SetupTaskListSettings(List<TreeNode> nodes)
		{
			foreach(TreeNode node in nodes)
			{
				Control ctrl = (Control)node.Tag;
				if(ctrl != null)
				{
					ctrl.Location = new System.Drawing.Point(0,0);
					ctrl.Dock = DockStyle.Fill;
					_settingsContainer.Controls.Add(ctrl);
                    ((IOperationSettingsControl)ctrl).ParentPage = this;
				}
			}
		}

		private void PopulateDefaultTaskList()
		{
			TreeNode resize = new TreeNode("Resize",0,0);
			_taskNodes.Add(resize);
			// Only the resize control forwards help-point clicks to the page.
			_resizeSettings.HelpPointClicked += new HelpPointClickedEventHandler(SettingsHelpPointClicked);
			resize.Tag = _resizeSettings;

			TreeNode rotate = new TreeNode("Rotate",4,4);
			_taskNodes.Add(rotate);
			rotate.Tag = _rotateSettings;

            TreeNode changeColours = new TreeNode("Change Colours", 5, 5);
            _taskNodes.Add(changeColours);
			changeColours.Tag = _changeColoursSettings;

			TreeNode border = new TreeNode("Border",2,2);
			_taskNodes.Add(border);
			border.Tag = _borderSettings;

            TreeNode imageWatermark = new TreeNode("Image Watermark", 6, 6);
            _taskNodes.Add(imageWatermark);
			imageWatermark.Tag = _imageWatermarkSettings;

            TreeNode watermark = new TreeNode("Text Watermark", 1, 1);
			_taskNodes.Add(watermark);
			watermark.Tag = _textWatermarkSettings;

			TreeNode dropShadow = new TreeNode("Drop Shadow",3,3);
			_taskNodes.Add(dropShadow);
			dropShadow.Tag = _dropShadowSettings;

			// Every node except Resize starts unchosen, so a new page begins with Resize as its
			// only task.
			_taskNodesNotInList.Add(rotate);
			_taskNodesNotInList.Add(changeColours);
			_taskNodesNotInList.Add(border);
			_taskNodesNotInList.Add(imageWatermark);
			_taskNodesNotInList.Add(watermark);
			_taskNodesNotInList.Add(dropShadow);
		}

		private void RefreshTaskList()
		{
			RefreshTaskList(null);
		}
		/// <summary>
		/// Rebuilds the tree by re-adding the same TreeNode objects in _taskNodes order. Setting
		/// SelectedNode raises AfterSelect, which reveals that node's settings; with no nodes the
		/// no-tasks panel shows instead. Remove is enabled only when the tree has nodes, and Add
		/// only while some node is unchosen.
		/// </summary>
		private void RefreshTaskList(TreeNode nodeToSelect)
		{
			_tasks.Nodes.Clear();
			_settingsTitle.Text = "Settings";
			_remove.Enabled = false;
			_add.Enabled = false;
			foreach(Control ctrl in _settingsContainer.Controls)
				ctrl.Visible = false;

			foreach(TreeNode node in _taskNodes)
			{
				if(_taskNodesNotInList.Contains(node) == false)
				{
					_tasks.Nodes.Add(node);
				}
			}
			if(nodeToSelect == null)
			{
				if(_tasks.Nodes.Count > 0)
					_tasks.SelectedNode = _tasks.Nodes[0];
			}
			else
				_tasks.SelectedNode = nodeToSelect;
			
			if(_tasks.Nodes.Count > 0)
				_remove.Enabled = true;
			else
				_noTasksInformation.Visible = true;

			if(_taskNodesNotInList.Count > 0)
				_add.Enabled = true;
				
		}

		private void RemoveSelectedTask()
		{
			RemoveTask(_tasks.SelectedNode);
		}
		/// <summary>
		/// A null node, as when nothing is selected, changes nothing; otherwise the node becomes
		/// unchosen and the first remaining task is selected.
		/// </summary>
		private void RemoveTask(TreeNode node)
		{
			if(node != null)
			{
				this._taskNodesNotInList.Add(node);
				RefreshTaskList();
			}
		}

		private void AddTask(TreeNode node)
		{
			if(node != null)
			{
				_taskNodesNotInList.Remove(node);
				RefreshTaskList(node);
			}
		}
		#endregion

		/// <summary>
		/// Centres the no-tasks panel; with the designer sizes, (644 - 382) / 2 = 131 and (277 -
		/// 91) / 2 = 93.
		/// </summary>
		private void _settingsContainer_Resize(object sender, EventArgs e)
		{
			int x = (_settingsContainer.Width - _noTasksInformation.Width) / 2;
			int y = (_settingsContainer.Height - _noTasksInformation.Height) / 2;
			_noTasksInformation.Location = new System.Drawing.Point(x,y);
		}

	}
}
