/*
 * Orders ListViewItem objects by the text of one column so rows can be sorted by that column. The
 * column index and direction are stored in fields that the SortColumn and Order properties can
 * change between sorts. The comparer for cell texts is fixed at construction and is
 * case-insensitive unless another is passed in. Compare returns 0, treating the items as equal,
 * whenever the order is None or either item lacks the column.
 */
using System;
using System.Windows.Forms;
using System.Collections;

namespace GalsaDex.Framework.Controls
{
    public class ListViewColumnSorter : IComparer
    {
        private int _columnToSort;
        private SortOrder _orderOfSort;
        private IComparer _comparer;
        public ListViewColumnSorter()
        {
            _columnToSort = 0;
            _orderOfSort = SortOrder.None;
            _comparer = new CaseInsensitiveComparer();
        }

        public ListViewColumnSorter(int columnToSort, SortOrder orderOfSort)
        {
            _columnToSort = columnToSort;
            _orderOfSort = orderOfSort;
            _comparer = new CaseInsensitiveComparer();
        }

        public ListViewColumnSorter(int columnToSort, SortOrder orderOfSort, IComparer objectCompare)
        {
            _columnToSort = columnToSort;
            _orderOfSort = orderOfSort;
            // The supplied comparer receives the two cell Text strings, so it must accept string
            // arguments.
            _comparer = objectCompare;
        }

        public int Compare(object x, object y)
        {
            int compareResult;
            ListViewItem listviewX, listviewY;
            // Both arguments must be ListViewItem; anything else throws InvalidCastException at
            // these casts.
            listviewX = (ListViewItem)x;
            listviewY = (ListViewItem)y;
            ListViewItem.ListViewSubItem xValue = null;
            ListViewItem.ListViewSubItem yValue = null;

            // Subitem 0 is the item's own text; a column index at or past an item's subitem count
            // leaves its value null.
            if (_columnToSort < listviewX.SubItems.Count)
            {
                xValue = listviewX.SubItems[_columnToSort];
            }

            if (_columnToSort < listviewY.SubItems.Count)
            {
                yValue = listviewY.SubItems[_columnToSort];
            }

            if (xValue != null && yValue != null)
            {
                compareResult = _comparer.Compare(xValue.Text, yValue.Text);

                if (_orderOfSort == SortOrder.Ascending)
                {
                    return compareResult;
                }
                else if (_orderOfSort == SortOrder.Descending)
                {
                    // Negating reverses the ascending result: "b" against "A" compares positive,
                    // so Descending returns a negative value and "b" sorts first.
                    return (-compareResult);
                }
                else
                {
                    return 0; 
                }
            }
            else
            {
                return 0;
            }
        }

        public int SortColumn
        {
            set { _columnToSort = value; }
            get { return _columnToSort; }
        }

        public SortOrder Order
        {
            set { _orderOfSort = value; }
            get { return _orderOfSort; }
        }
    }
}
