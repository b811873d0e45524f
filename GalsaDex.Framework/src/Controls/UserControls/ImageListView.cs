/*
 * Shows a vertical, scrollable stack of ImageListViewItem controls and tracks which of them are
 * selected. AddItem registers an item and subscribes to its click, double-click and key events,
 * but the item only appears once RefreshList rebuilds the child controls and lays them out top to
 * bottom. _items holds every registered item, and _selectedItems is rebuilt from each item's
 * Selected flag after a selection change, after which SelectedItemsChanged is raised. When the
 * list is empty, the centred drag-here panel is shown instead.
 */
namespace GalsaDex.Framework.Controls.UserControls {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    public partial class ImageListView : UserControl
    {
        /// <summary>
        /// Every registered item, in the order RefreshList lays them out.
        /// </summary>
        private List<ImageListViewItem> _items = new List<ImageListViewItem>();
        /// <summary>
        /// Items whose Selected flag was true at the last rebuild; exposed through SelectedItems.
        /// </summary>
        private List<ImageListViewItem> _selectedItems = new List<ImageListViewItem>();
        private int _padding = 5;
        private bool _enableImageRendering = true;

        public ImageListView()
        {
            InitializeComponent();    
        }

        /// <summary>
        /// Registers the item without adding it to Controls, so it stays hidden until RefreshList
        /// runs. Passing the same item twice lists it twice and attaches its handlers twice.
        /// </summary>
        public ImageListViewItem AddItem(ImageListViewItem item)
        {
            _items.Add(item);
            item.EnableImageRendering = _enableImageRendering;    
            item.Click += new EventHandler(item_Click);
            item.DoubleClick += new EventHandler(item_DoubleClick);
            item.KeyDown += new KeyEventHandler(item_KeyDown);
            return item;
        }

        private void item_DoubleClick(object sender, EventArgs e)
        {
            this.Focus();
            ImageListViewItem thisItem = (ImageListViewItem)sender;
            // A double-click sets only this item selected and leaves the other items as they were,
            // then rebuilds the selection from every item's flag.
            thisItem.Selected = true;
            _selectedItems.Clear();
            foreach (ImageListViewItem item in _items)
            {
                if (item.Selected)
                {
                    _selectedItems.Add(item);
                }
            }
            OnSelectedItemsChanged();
            this.OnDoubleClick(e);
        }

        private void item_KeyDown(object sender, KeyEventArgs e)
        {
            this.OnKeyDown(e);
        }

        private void item_Click(object sender, EventArgs e)
        {
            this.Focus();
            ImageListViewItem thisItem = (ImageListViewItem)sender;
            // A plain click toggles this item, so clicking an already selected item deselects it.
            thisItem.Selected = !thisItem.Selected;
            _selectedItems.Clear();
            foreach (ImageListViewItem item in _items)
            {
                // The test uses ==, so holding Control and Shift together falls through to the
                // plain-click branch. With only Control or only Shift held, the other items keep
                // their selection.
                if (ModifierKeys == Keys.Control)
                {
                    // ctrl + click
                }
                else if (ModifierKeys == Keys.Shift)
                {
                    // shift + click                
                }
                else
                {
                    if (item != thisItem)    
                    {
                        item.Selected = false;
                    }                    
                }
                if (item.Selected)
                {
                    _selectedItems.Add(item);
                }
            }
            OnSelectedItemsChanged();
        }

        public bool EnableImageRendering
        {
            get
            { 
                return _enableImageRendering; 
            }
            set 
            { 
                _enableImageRendering = value; 
            }
        }

        public ImageListViewItem[] SelectedItems
        {
            get
            {
                // Returns a new array on each call, so callers can't change the internal list
                // through it.
                return _selectedItems.ToArray();
            }
        }

        public void RemoveItem(ImageListViewItem item)
        {
            // Only the lists change; the control stays in Controls and on screen until RefreshList
            // rebuilds them.
            _items.Remove(item);
            _selectedItems.Remove(item);
        }

        public void RemoveAllItems()
        {
            _items.Clear();
            _selectedItems.Clear();
        }

        public void RefreshList()
        {
            this.SuspendLayout();
            // Clearing also removes the drag-here panel, which is added back below only when the
            // list is empty.
            this.Controls.Clear();
            int loc = _padding;
            foreach (ImageListViewItem item in _items)
            {
                item.EnableImageRendering = _enableImageRendering;
                // Items stack vertically with _padding between them. With heights of 100, the
                // first sits at y 5, the second at 110 and the third at 215, and each is 10 pixels
                // narrower than the control.
                item.Location = new Point(_padding, loc);
                item.Width = this.Width - (_padding * 2);
                item.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                loc += (item.Height + _padding);
                this.Controls.Add(item);
                item.ReloadThumbnail();
            }
            if (_items.Count == 0)
            {
                this.Controls.Add(_dragHereMessage);
            }
            this.ResumeLayout(true);
        }

        private void ImageListView_Click(object sender, EventArgs e)
        {
            // Clicking empty space in the control clears every selection.
            this.Focus();
            _selectedItems.Clear();
            foreach (ImageListViewItem item in _items)
            {
                item.Selected = false;
            }
            OnSelectedItemsChanged();
        }

        public void SelectAllItems()
        {
            _selectedItems.Clear();
            foreach (ImageListViewItem item in _items)
            {
                item.Selected = true;
                _selectedItems.Add(item);
            }
            OnSelectedItemsChanged();
        }

        #region Events

        public event EventHandler SelectedItemsChanged;

        protected void OnSelectedItemsChanged()
        {
            if (SelectedItemsChanged != null)
            {
                SelectedItemsChanged(this, new EventArgs());
            }
        }

        public event EventHandler ItemsDropped;

        protected void OnItemsDropped()
        {
            if (ItemsDropped != null)
            {
                ItemsDropped(this, new EventArgs());
            }
        }

        #endregion

        #region Event Handers

        private void ImageListView_Resize(object sender, EventArgs e)
        {
            // Centres the drag-here panel: a control 520 wide and a panel 363 wide give x = (520 -
            // 363) / 2 = 78.
            int locx = (this.Width - _dragHereMessage.Width) / 2;
            int locy = (this.Height - _dragHereMessage.Height) / 2;
            _dragHereMessage.Location = new Point(locx, locy);
        }

        #endregion
    }
}
