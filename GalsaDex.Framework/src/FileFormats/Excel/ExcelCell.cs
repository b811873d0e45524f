/*
 * Holds the content, position and formatting of one spreadsheet cell. Position is a 1-based row
 * and a 1-based column index, and the string constructor turns a one- or two-letter column name
 * such as "C" or "IV" into that index. The constructors and the Row and Column setters throw on
 * out-of-range positions, first resetting the failing field to 1. The text, colour, border, font
 * and width values are only stored here, with defaults such as Arial 10, black text and a white
 * background.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Drawing;

namespace GalsaDex.Framework.FileFormats.Excel
{
	public class ExcelCell
	{
		#region Private Variables

		private string _data = "";
		private int _row = 1;
		private int _column = 1;
		private bool _readOnly = false;
		private bool _autoFitColumn = false;
		private bool _wrapText = false;
		private float _columnWidth = (float)8.43;
		private Font _cellFont = new Font("Arial", 10);
		private ExcelColour _textColour = ExcelColour.Black;
		private ExcelColour _backgroundColour = ExcelColour.White;
		private ExcelBorderStyle _borderStyle = ExcelBorderStyle.None;
		private ExcelBorderWeight _borderWeight = ExcelBorderWeight.Thin;
		private ExcelColour _borderColour = ExcelColour.Black;
		private string _comment = "";

		#endregion

		#region Constructors

		/// <summary>
		/// Takes a case-insensitive column name of one or two letters; empty names and names longer
		/// than two letters throw before any conversion.
		/// </summary>
		public ExcelCell(string column, int row, string data)
		{
			_data = data;
			_row = row;

			// IV is the maximum column name allowed by Excel, a+1=aa
			if(column.Length > 2)
			{
				throw new Exception("The column '" + column + "' is to larage, IV is the maximum column allowed.");
			}

			if(column.Length == 0)
			{
				throw new Exception("A column must be specified, you passed in an empty string into the constructor.");
			}

			// Get the character array for the passed in column name
			char[] chars = column.ToUpper().ToCharArray();
			
			// Check for one character and two character values
			if (chars.GetLength(0) == 1)
			{
				// Letters map by character code minus 64, so 'C' (67) gives column 3 and
				// lower-case 'c' gives the same after upper-casing.
				_column = (int)chars[0];
				_column -= 64;
			} 
			else if (chars.GetLength(0) == 2) 
			{
				// Two letters combine as first*26+second: 'AA' is 1*26+1 = 27, 'IV' is 9*26+22 =
				// 256, and 'IW' gives 257.
				int column1 = (int)chars[0];
				int column2 = (int)chars[1];
				column1 -= 64;
				column2 -= 64;

				// Needs to be the column index
				_column = (column1 * 26) + column2;
			} 
			else 
			{
				_column = 1;
			}

			// Valid-looking names past 256 end here, e.g. 'ZZ' is 26*26+26 = 702.
			if (_column > 256) 
			{
				// Just in case
				_column = 1;
				throw new Exception("The column '" + column + "' is to larage, IV is the maximum column allowed.");
			}

			// Characters below 'A' give zero or negative values, e.g. '1' is 49 - 64 = -15 and '@'
			// gives 0.
			if(_column < 1)
			{
				// Just in case
				_column = 1;
				throw new Exception("The column '" + column + "' is to small, A is the minimum column allowed.");
			}

			// Checked after the column, so a bad column is reported first; _row was already
			// assigned above and is reset to 1 before throwing.
			if(_row < 1)
			{				
				// Just in case it was a typo
				_row = 1;

				throw new Exception("The row index " + row + " is to small, 1 is the minimum row index allowed.");
			}
		}

		/// <summary>
		/// Uses the number as given, checking only that the column is at most 256 and the row at
		/// least 1.
		/// </summary>
		public ExcelCell(int column, int row, string data)
		{
			_data = data;
			_row = row;
			_column = column;

			if(_column > 256) 
			{
				// Just in case
				_column = 1;

				throw new Exception("The column index " + column + " is to larage, 256 is the maximum column index allowed.");
			}

			if(_row < 1)
			{				
				// Just in case it was a typo
				_row = 1;

				throw new Exception("The row index " + row + " is to small, 1 is the minimum row index allowed.");
			}
		}

		#endregion

		#region Public Properites

		public string Data
		{
			get
			{
				return _data;
			}
			set
			{
				_data = value;
			}
		}

		public int Row
		{
			get
			{
				return _row;
			}
			// Assigns before validating, so a rejected value such as 0 leaves Row at 1 rather than
			// at its previous value.
			set
			{
				_row = value;

				if(_row < 1)
				{				
					// Just in case it was a typo
					_row = 1;

					throw new Exception("The row index " + value + " is to small, 1 is the minimum row index allowed.");
				}
			}
		}

		public int Column
		{
			get
			{
				return _column;
			}
			set
			{
				// Valid range is 1 to 256; on either failure the field is left at 1, not at its
				// earlier value, and the exception carries the rejected number.
				_column = value;

				if (_column > 256) 
				{
					_column = 1;
					throw new Exception("The column index " + value + " is to larage, 256 is the maximum column index allowed.");
				}

				if(_column < 1)
				{
					_column = 1;
					throw new Exception("The column index " + value + " is to small, 1 is the minimum column index allowed.");
				}
			}
		}

		public bool ReadyOnly
		{
			get
			{
				return _readOnly;
			}
			set
			{
				_readOnly = value;
			}
		}

		public bool AutoFitColumn
		{
			get
			{
				return _autoFitColumn;
			}
			set
			{
				_autoFitColumn = value;
			}
		}

		public bool WrapText
		{
			get
			{
				return _wrapText;
			}
			set
			{
				_wrapText = value;
			}
		}

		public float ColumnWidth
		{
			get
			{
				return _columnWidth;
			}
			set
			{
				_columnWidth = value;
			}
		}

		public Font Font
		{
			get
			{
				return _cellFont;
			}
			set
			{
				_cellFont = value;
			}
		}

        public ExcelColour TextColour
		{
			get
			{
				return _textColour;
			}
			set
			{
				_textColour = value;
			}
		}
		
		public ExcelColour BackgrondColour
		{
			get
			{
				return _backgroundColour;
			}
			set
			{
				_backgroundColour = value;
			}
		}

		public ExcelBorderStyle BorderStyle
		{
			get
			{
				return _borderStyle;
			}
			set
			{
				_borderStyle = value;
			}
		}
		
		public ExcelBorderWeight BorderWeight
		{
			get
			{
				return _borderWeight;
			}
			set
			{
				_borderWeight = value;
			}
		}

		public ExcelColour BorderColour
		{
			get
			{
				return _borderColour;
			}
			set
			{
				_borderColour = value;
			}
		}

		public string Comment
		{
			get
			{
				return _comment;
			}
			set
			{
				_comment = value;
			}
		}
		#endregion
	}
}
