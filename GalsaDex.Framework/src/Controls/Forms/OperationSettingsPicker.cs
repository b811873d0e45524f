/*
 * Shows a caller-supplied list of tree nodes with their icons and returns the one the user picks.
 * The AfterSelect handler records the latest selection in a field, and SelectedTreeNode exposes
 * that field. Add, double-click and Cancel each empty the tree, set DialogResult to OK or Cancel,
 * and close the form.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;

namespace GalsaDex.Framework.Controls.Forms
{
	public class OperationSettingsPicker : System.Windows.Forms.Form
	{
		/// <summary>
		/// Updated only by AfterSelect and restored after the tree is cleared, so it stays null
		/// until a selection is made.
		/// </summary>
		TreeNode _selectedTreeNode = null;
		private System.Windows.Forms.TreeView _tasks;
		private System.Windows.Forms.Button _add;
		private System.Windows.Forms.Button _cancel;
		private System.ComponentModel.IContainer components = null;

		public OperationSettingsPicker()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public OperationSettingsPicker(List<TreeNode> tasks, ImageList icons)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			_tasks.ImageList = icons;

			foreach(TreeNode node in tasks)
			{
				_tasks.Nodes.Add(node);
			}

			// An empty list leaves no preselection, so Add can still report OK while
			// SelectedTreeNode is null.
			if (_tasks.Nodes.Count > 0)
			{
				_tasks.SelectedNode = _tasks.Nodes[0];
			}
		}

		/// <summary>
		/// Reads the saved field rather than _tasks.SelectedNode, because the tree is emptied
		/// before the form closes.
		/// </summary>
		public TreeNode SelectedTreeNode
		{
			get{return _selectedTreeNode;}
		}

		#region Overrides
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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


		#region Control  Handlers

		private void _add_Click(object sender, System.EventArgs e)
		{
			// The nodes are detached so the caller can add them to another tree. SelectedTreeNode
			// keeps the chosen node after clearing, which on Mono selects the nodes it removes.
			TreeNode selectedTreeNode = _selectedTreeNode;
			_tasks.Nodes.Clear();
			_selectedTreeNode = selectedTreeNode;

			DialogResult = DialogResult.OK;
			Close();
		}

		private void _cancel_Click(object sender, System.EventArgs e)
		{
			// Cancel does not restore _selectedTreeNode after clearing, so callers should check
			// DialogResult before reading SelectedTreeNode.
			_tasks.Nodes.Clear();
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void _tasks_DoubleClick(object sender, System.EventArgs e)
		{
			// Same save, clear and restore sequence as Add, so double-click returns whichever node
			// is currently selected.
			TreeNode selectedTreeNode = _selectedTreeNode;
			_tasks.Nodes.Clear();
			_selectedTreeNode = selectedTreeNode;

			DialogResult = DialogResult.OK;
			Close();
		}


		private void _tasks_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			_selectedTreeNode = _tasks.SelectedNode;
		}

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this._tasks = new System.Windows.Forms.TreeView();
			this._add = new System.Windows.Forms.Button();
			this._cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _tasks
			// 
			this._tasks.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this._tasks.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this._tasks.FullRowSelect = true;
			this._tasks.HideSelection = false;
			this._tasks.Indent = 19;
			this._tasks.ItemHeight = 32;
			this._tasks.Location = new System.Drawing.Point(5, 5);
			this._tasks.Name = "_tasks";
			this._tasks.Scrollable = false;
			this._tasks.ShowLines = false;
			this._tasks.ShowPlusMinus = false;
			this._tasks.ShowRootLines = false;
			this._tasks.Size = new System.Drawing.Size(192, 289);
			this._tasks.TabIndex = 17;
			this._tasks.DoubleClick += new System.EventHandler(this._tasks_DoubleClick);
			this._tasks.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this._tasks_AfterSelect);
			// 
			// _add
			// 
			this._add.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this._add.Location = new System.Drawing.Point(10, 300);
			this._add.Name = "_add";
			this._add.Size = new System.Drawing.Size(89, 27);
			this._add.TabIndex = 18;
			this._add.Text = "Add";
			this._add.UseVisualStyleBackColor = true;
			this._add.Click += new System.EventHandler(this._add_Click);
			// 
			// _cancel
			// 
			this._cancel.Location = new System.Drawing.Point(103, 300);
			this._cancel.Name = "_cancel";
			this._cancel.Size = new System.Drawing.Size(89, 27);
			this._cancel.TabIndex = 19;
			this._cancel.Text = "Cancel";
			this._cancel.UseVisualStyleBackColor = true;
			this._cancel.Click += new System.EventHandler(this._cancel_Click);
			// 
			// OperationSettingsPicker
			// 
			this.AcceptButton = this._add;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(202, 332);
			this.Controls.Add(this._cancel);
			this.Controls.Add(this._add);
			this.Controls.Add(this._tasks);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "OperationSettingsPicker";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select a task to add";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
