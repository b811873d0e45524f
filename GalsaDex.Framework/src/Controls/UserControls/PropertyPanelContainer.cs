/*
 * Wraps a PropertyPanel and adds a bottom strip under a splitter. The strip holds a description
 * label and two links. Selection, messages, enabling, validation and two events pass straight
 * through to the inner panel. When the inner panel reports a focused property item, the label
 * shows its name and description. Clicks on the links are raised again as the container's own
 * events, with the container as sender.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GalsaDex.Framework.Controls.Events;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;

namespace GalsaDex.Framework.Controls.UserControls
{
    /// <summary>
    /// A property panel with, below a splitter, the description of the property being edited and
    /// the "Show Me" links that preview the selected operation on an image.
    /// </summary>
    public class PropertyPanelContainer : UserControl
    {
        private PropertyPanel _propertyPanel = new PropertyPanel { Name = "_propertyPanel", Dock = DockStyle.Fill };
        private Splitter _splitter = new Splitter { Name = "_splitter", Dock = DockStyle.Bottom };
        private Panel _bottomPanel = new Panel { Name = "_bottomPanel", Dock = DockStyle.Bottom, Height = 80 };
        private Label _description = new Label { Name = "_description", Dock = DockStyle.Fill };
        private LinkLabel _showMe = new LinkLabel { Name = "_showMe", Text = "Show Me", Dock = DockStyle.Bottom, Height = 18 };
        private LinkLabel _changeShowMeImage = new LinkLabel { Name = "_changeShowMeImage", Text = "Change Show Me Image...", Dock = DockStyle.Bottom, Height = 18 };

        public event EventHandler ShowMeClicked;
        public event EventHandler ChangeShowMeImageClicked;

        public PropertyPanelContainer()
        {
            // WinForms docks from the end of the collection back, so the image link sits at the
            // very bottom, Show Me above it, and the description fills what is left.
            _bottomPanel.Controls.AddRange(new Control[] { _description, _showMe, _changeShowMeImage });
            // By the same docking order, the bottom panel is placed first, the splitter above it,
            // and the property panel fills the remaining space.
            Controls.AddRange(new Control[] { _propertyPanel, _splitter, _bottomPanel });
            // The text shows as "DisplayName: Description" for the item that last got focus.
            _propertyPanel.PropertyItemFocused += delegate(object sender, PropertyItemFocusedArgs e) { _description.Text = e.DisplayName + ": " + e.Description; };
            // With no subscriber, a click on a link is ignored.
            _showMe.LinkClicked += delegate { if (ShowMeClicked != null) ShowMeClicked(this, EventArgs.Empty); };
            _changeShowMeImage.LinkClicked += delegate { if (ChangeShowMeImageClicked != null) ChangeShowMeImageClicked(this, EventArgs.Empty); };
        }

        /// <summary>
        /// Subscriptions are stored on the inner panel rather than on the container, so the inner
        /// panel decides when and with what sender these events fire.
        /// </summary>
        public event EventHandler PropertyChanged
        {
            add { _propertyPanel.PropertyChanged += value; }
            remove { _propertyPanel.PropertyChanged -= value; }
        }

        public event PathBuilderClickedEventHandler PathBuilderClicked
        {
            add { _propertyPanel.PathBuilderClicked += value; }
            remove { _propertyPanel.PathBuilderClicked -= value; }
        }

        public Object SelectedObject
        {
            get { return _propertyPanel.SelectedObject; }
            set { _propertyPanel.SelectedObject = value; }
        }

        public string NoPropertiesMessage
        {
            get { return _propertyPanel.NoPropertiesMessage; }
            set { _propertyPanel.NoPropertiesMessage = value; }
        }

        public string NoSelectedObjectMessage
        {
            get { return _propertyPanel.NoSelectedObjectMessage; }
            set { _propertyPanel.NoSelectedObjectMessage = value; }
        }

        /// <summary>
        /// The variable store can be set but not read back through the container.
        /// </summary>
        public IVariableCollection VariableStore
        {
            set { _propertyPanel.VariableStore = value; }
        }

        public Color SplitterColour
        {
            get { return _splitter.BackColor; }
            set { _splitter.BackColor = value; }
        }

        /// <summary>
        /// Rebuilds the property controls for the selected object.
        /// </summary>
        public override void Refresh()
        {
            // The inner panel is refreshed before base.Refresh repaints the container.
            _propertyPanel.Refresh();
            base.Refresh();
        }

        public void ValidateControls()
        {
            _propertyPanel.ValidateControls();
        }

        public void RemoveObjectFromCache(object objectToRemove)
        {
            _propertyPanel.RemoveObjectFromCache(objectToRemove);
        }

        /// <summary>
        /// Only the Show Me link is affected; the image link stays as it is.
        /// </summary>
        public void EnableShowMeLink()
        {
            _showMe.Enabled = true;
        }

        public void DisableShowMeLink()
        {
            _showMe.Enabled = false;
        }

        /// <summary>
        /// Only the property grid is affected; the description and both links stay usable.
        /// </summary>
        public void EnablePanel()
        {
            _propertyPanel.Enabled = true;
        }

        public void DisablePanel()
        {
            _propertyPanel.Enabled = false;
        }
    }
}
