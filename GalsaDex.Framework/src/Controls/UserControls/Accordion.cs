namespace GalsaDex.Framework.Controls.UserControls {
    using System;
    using System.Collections.ObjectModel;
    using System.Windows.Forms;

    /// <summary>
    /// Stacks accordion pages one under another: the selected page is open and fills the space
    /// the others leave, and every other page shows only its title. A page's Next and Back open
    /// the page after or before it, and with title clicks enabled a click on a title opens that
    /// page.
    /// </summary>
    public class Accordion : UserControl
    {
        /// <summary>
        /// The pages in order; adding one puts it into the accordion.
        /// </summary>
        public class PageCollection : Collection<AccordionPage>
        {
            private Accordion _owner;

            internal PageCollection(Accordion owner)
            {
                _owner = owner;
            }

            protected override void InsertItem(int index, AccordionPage page)
            {
                base.InsertItem(index, page);
                _owner.PageAdded(page);
            }
        }

        public event EventHandler SelectedPageChanged;

        private PageCollection _pages;
        private AccordionPage _selectedPage = null;
        private bool _enableTitleClicks = true;
        private int _separationHeight = 1;
        private int _titleHeight = 25;

        public Accordion()
        {
            _pages = new PageCollection(this);
        }

        public PageCollection Pages
        {
            get { return _pages; }
        }

        public AccordionPage SelectedPage
        {
            get { return _selectedPage; }
        }

        public bool EnableTitleClicks
        {
            get { return _enableTitleClicks; }
            set { _enableTitleClicks = value; }
        }

        /// <summary>
        /// The gap between two pages.
        /// </summary>
        public int SeparationHeight
        {
            get { return _separationHeight; }
            set { _separationHeight = value; PerformLayout(); }
        }

        /// <summary>
        /// The height of every page's title.
        /// </summary>
        public int TitleHeight
        {
            get { return _titleHeight; }
            set
            {
                _titleHeight = value;
                foreach (AccordionPage page in _pages)
                    page.TitleHeight = value;
                PerformLayout();
            }
        }

        /// <summary>
        /// Opens the page, closes the one that was open and raises SelectedPageChanged.
        /// </summary>
        public void ShowPage(AccordionPage page)
        {
            if (_selectedPage != null)
                _selectedPage.Selected = false;
            _selectedPage = page;
            page.Selected = true;
            PerformLayout();
            if (SelectedPageChanged != null)
                SelectedPageChanged(this, EventArgs.Empty);
        }

        private void PageAdded(AccordionPage page)
        {
            page.TitleHeight = _titleHeight;
            page.NextPageClicked += delegate { Move(page, 1); };
            page.BackPageClicked += delegate { Move(page, -1); };
            page.TitleClicked += delegate { if (_enableTitleClicks) ShowPage(page); };
            Controls.Add(page);
            page.BringToFront();
            if (_selectedPage == null)
                ShowPage(page);
            else
                PerformLayout();
        }

        private void Move(AccordionPage page, int step)
        {
            int index = _pages.IndexOf(page) + step;
            if (index >= 0 && index < _pages.Count)
                ShowPage(_pages[index]);
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            int closed = _titleHeight + _separationHeight;
            int open = Math.Max(_titleHeight, ClientSize.Height - closed * (_pages.Count - 1));
            int top = 0;
            foreach (AccordionPage page in _pages)
            {
                // Every page keeps the open height, so its anchored controls keep their margins;
                // a closed page's content lies under the page after it, which is in front.
                int height = page == _selectedPage ? open : _titleHeight;
                page.SetBounds(0, top, ClientSize.Width, open);
                top += height + _separationHeight;
            }
        }
    }
}
