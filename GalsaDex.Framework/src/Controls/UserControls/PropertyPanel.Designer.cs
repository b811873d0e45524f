using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace GalsaDex.Framework.Controls.UserControls
{
    partial class PropertyPanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._controlsPanel = new System.Windows.Forms.Panel();
            this._toolTip = new System.Windows.Forms.ToolTip(this.components);
            this._insertVariableMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._insertVariableMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._dummyContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._pathBuilderMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._insertVariableMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // _controlsPanel
            // 
            this._controlsPanel.AutoScroll = true;
            this._controlsPanel.BackColor = System.Drawing.Color.Transparent;
            this._controlsPanel.Location = new System.Drawing.Point(0, 0);
            this._controlsPanel.Name = "_controlsPanel";
            this._controlsPanel.Padding = new System.Windows.Forms.Padding(5);
            this._controlsPanel.Size = new System.Drawing.Size(300, 328);
            this._controlsPanel.TabIndex = 2;
            this._toolTip.SetToolTip(this._controlsPanel, "Operation Settings Panel");
            this._controlsPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this._controlsPanel_MouseDown);
            // 
            // _toolTip
            // 
            this._toolTip.IsBalloon = true;
            this._toolTip.ShowAlways = true;
            // 
            // _insertVariableMenu
            // 
            this._insertVariableMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._insertVariableMenuItem,
            this._pathBuilderMenuItem});
            this._insertVariableMenu.Name = "_insertVariableMenu";
            this._insertVariableMenu.Size = new System.Drawing.Size(156, 70);
            this._insertVariableMenu.Opened += new System.EventHandler(this._insertVariableMenu_Opened);
            // 
            // _insertVariableMenuItem
            // 
            this._insertVariableMenuItem.Name = "_insertVariableMenuItem";
            this._insertVariableMenuItem.Size = new System.Drawing.Size(155, 22);
            this._insertVariableMenuItem.Text = "Insert Variable";
            // 
            // _dummyContextMenu
            // 
            this._dummyContextMenu.Name = "_dummyContextMenu";
            this._dummyContextMenu.Size = new System.Drawing.Size(61, 4);
            // 
            // _pathBuilderMenuItem
            // 
            this._pathBuilderMenuItem.Name = "_pathBuilderMenuItem";
            this._pathBuilderMenuItem.Size = new System.Drawing.Size(155, 22);
            this._pathBuilderMenuItem.Text = "Path Builder...";
            this._pathBuilderMenuItem.Click += new System.EventHandler(this._pathBuilderMenuItem_Click);
            // 
            // PropertyPanel
            // 
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this._controlsPanel);
            this.Name = "PropertyPanel";
            this.Size = new System.Drawing.Size(300, 328);
            this.Load += new System.EventHandler(this.PropertyPanel_Load);
            this.Resize += new System.EventHandler(this.PropertyPanel_Resize);
            this._insertVariableMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Panel _controlsPanel;
        private Object _selectedObject = null;
        private int _padding = 5;
        private string _noPropertiesMessage = "";
        private string _noSelectedObjectMessage = "";
        private Framework.Imaging.IO.SupportedFormats _supportedFormats = new Framework.Imaging.IO.SupportedFormats();
        private Dictionary<Object, CollapsibleGroupContainer> _groupContainerCache = new Dictionary<Object, CollapsibleGroupContainer>();

        private Framework.Interfaces.WorkFlowManagement.IVariableCollection _variables = null;
        /// <summary>
        /// Gets or sets the variable store that contains all the variables available for assignment in the property panel.
        /// </summary>
        public Framework.Interfaces.WorkFlowManagement.IVariableCollection VariableStore
        {
            set { _variables = value; }
        }

        private ToolTip _toolTip;
        private ContextMenuStrip _insertVariableMenu;
        private ToolStripMenuItem _insertVariableMenuItem;

        private ContextMenuStrip _dummyContextMenu;
        private ToolStripMenuItem _pathBuilderMenuItem;
    }
}
