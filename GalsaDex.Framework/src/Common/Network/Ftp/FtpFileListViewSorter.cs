using System;
using System.Collections;
using System.Windows.Forms;

namespace GalsaDex.Framework.Common.Network.Ftp
{
    /// <summary>
    /// Sort the columns in the FTP ListView.
    /// </summary>
    public class FtpFileListViewSorter : IComparer 
    {
        #region Fields
        /// <summary>
        /// Column index selecting the field to compare: 0 is Name, 1 is Size and 2 is TimeStamp.
        /// Any other value makes every pair compare equal.
        /// </summary>
        private int ColumnToSort;
        /// <summary>
        /// Starts as None, which makes Compare return 0 for every pair, so the sort leaves the
        /// order unchanged until a direction is set.
        /// </summary>
        private SortOrder OrderOfSort;
        private CaseInsensitiveComparer ObjectCompare;
        #endregion

        #region Constructor
        /// <summary>
        /// Default constructor. Set the defualts for the sort.
        /// </summary>
        public FtpFileListViewSorter()
        {
            ColumnToSort = 0;
            OrderOfSort = SortOrder.None;
            ObjectCompare = new CaseInsensitiveComparer();
        } // FtpFileListViewSorter
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the column number to sort by.
        /// </summary>
        public int SortColumn 
        {
            set 
            {
                ColumnToSort = value;
            }
            get
            {
                return ColumnToSort;
            }
        } // SortColumn


        /// <summary>
        /// Gets or sets the sort order.
        /// </summary>
        public SortOrder Order 
        {
            set 
            {
                OrderOfSort = value;
            }
            get 
            {
                return OrderOfSort;
            }
        } // Order
        #endregion

        #region IComparer Interface implementation
        /// <summary>
        /// Determine the sort order of 2 FTP files.
        /// </summary>
        /// <param name="x">First ListViewItem.</param>
        /// <param name="y">Second ListViewItem.</param>
        /// <returns>Correct sort order as an int.</returns>
        public int Compare(Object x, Object y) 
        {
            // Stays 0 when ColumnToSort is outside 0 to 2.
            int compareResult = 0;
            ListViewItem listViewX, listViewY;
            FtpFile ftpX, ftpY;
              
            // Both arguments must be ListViewItems whose Tag holds an FtpFile, or the casts throw
            // InvalidCastException.
            listViewX = (ListViewItem)x;
            listViewY = (ListViewItem)y;

            ftpX = (FtpFile)listViewX.Tag;
            ftpY = (FtpFile)listViewY.Tag;

            switch(ColumnToSort)
            {
                case 0:
                // Names compare ignoring case, so "a.txt" and "A.TXT" tie.
                compareResult = ObjectCompare.Compare(ftpX.Name, ftpY.Name);
                    break;
                case 1:
                    compareResult = ObjectCompare.Compare(ftpX.Size, ftpY.Size);
                    break;
                case 2:
                    compareResult = ObjectCompare.Compare(ftpX.TimeStamp, ftpY.TimeStamp);
                    break;
            } // switch

            if (OrderOfSort == SortOrder.Ascending)
            {
                return compareResult;
            }
            else if (OrderOfSort == SortOrder.Descending)
            {
                // Descending reverses the ascending result, so a result of 1 becomes -1.
                return (-compareResult);
            }
            else
            {
                return 0;
            }
        } // Compare
        #endregion
    } // class FtpFileListViewSorter
} // GalsaDex.Framework.Common.Network.Ftp namespace
