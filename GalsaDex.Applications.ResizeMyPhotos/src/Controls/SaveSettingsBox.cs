/*
 * Shows a saved name and date in one clickable box. Clicks on its panel, labels or icon are
 * re-raised as the control's own Click, the Delete link raises DeleteClicked instead, and SaveName
 * and Date read and write the labels' text directly.
 */
using System;
using System.Windows.Forms;

namespace GalsaDex.Applications.ResizeMyPhotos.Controls
{
    public partial class SaveSettingsBox : System.Windows.Forms.UserControl
    {
        public SaveSettingsBox()
        {
            InitializeComponent();
        }

        #region Event DeleteClicked

        public event EventHandler DeleteClicked;
        protected void OnDeleteClicked()
        {
            // With no subscribers nothing is raised; handlers get a fresh EventArgs, not the
            // link's event data.
            if (DeleteClicked != null) DeleteClicked(this, new EventArgs());
        }

        #endregion
        #region Property SaveName

        public string SaveName
        {
            get { return _saveName.Text; }
            set
            {
                _saveName.Text = value;
            } 
        }

        #endregion  
        #region Property Date

        public string Date
        {
            get { return _date.Text; }
            set
            {
                _date.Text = value;
            } 
        }

        #endregion
 
        private void _delete_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnDeleteClicked();
        }

        /// <summary>
        /// A child control keeps its own clicks, so each handler forwards them to OnClick;
        /// otherwise Click subscribers would miss clicks landing on a label or the icon.
        /// </summary>
        private void _box_Click(object sender, EventArgs e)
        {
            this.OnClick(e);
        }

        private void _saveName_Click(object sender, EventArgs e)
        {
            this.OnClick(e);
        }

        private void _dragText_Click(object sender, EventArgs e)
        {
            this.OnClick(e);
        }

        private void _dragIcon_Click(object sender, EventArgs e)
        {
            this.OnClick(e);
        }

        private void _date_Click(object sender, EventArgs e)
        {
            this.OnClick(e);
        }
    }
}
