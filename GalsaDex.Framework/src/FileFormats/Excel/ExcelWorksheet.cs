using System;
using System.Data;

namespace GalsaDex.Framework.FileFormats.Excel
{
	/// <summary>
	/// Represents a worksheet of an excel file.
	/// </summary>
	public class ExcelWorksheet
	{
		string _sheetName = "";
		ExcelCellList _cells = new ExcelCellList();
		/// <summary>
		/// Highest bounds start at 1, so an empty sheet or one holding only lower indices still
		/// reports 1 as the highest.
		/// </summary>
		int _highestRowIndex = 1;
		/// <summary>
		/// Lowest bounds start at int.MaxValue and stay there until a cell is added, which callers
		/// must treat as "no cells".
		/// </summary>
		int _lowestRowIndex = int.MaxValue;
		int _highestColumnIndex = 1;
		int _lowestColumnIndex = int.MaxValue;
		DataSet _data = null;
		bool _protect = false;
		string _protectionPassword = "";

		public ExcelWorksheet(string sheetName)
		{
			_sheetName = sheetName;

			// The bounds are only ever widened as cells are added, never narrowed by a removal;
			// only a clear resets them.
			_cells.CellAdded += new GalsaDex.Framework.FileFormats.Excel.ExcelCellEventHandler(_cells_CellAdded);
			_cells.CellsCleared += new EventHandler(_cells_CellsCleared);
		}

		public DataTable LoadedData
		{
			get
			{
				if(_data == null)
					return null;
				else
					return _data.Tables[0];
			}
		}

		#region Protection
		public bool Protect
		{
			get { return _protect; }
			set { _protect = value; }
		}
		public string ProtectionPassword
		{
			get { return _protectionPassword; }
			set { _protectionPassword = value; }
		}
		#endregion

		#region Properties
		
		/// <summary>
		/// The lowest column index of a cell in the sheet.
		/// </summary>
		public int LowestColumnIndex
		{
			get { return _lowestColumnIndex; }
		}

		/// <summary>
		/// The lowest row index of a cell in the sheet.
		/// </summary>
		public int LowestRowIndex
		{
			get { return _lowestRowIndex; }
		}

		/// <summary>
		/// The highest column index of a cell in the sheet.
		/// </summary>
		public int HighestColumnIndex
		{
			get { return _highestColumnIndex; }
		}

		/// <summary>
		/// The highest row index of a cell in the sheet.
		/// </summary>
		public int HighestRowIndex
		{
			get { return _highestRowIndex; }
		}

		/// <summary>
		/// The name of the sheet.
		/// </summary>
		public string SheetName
		{
			get { return _sheetName; }
			set { _sheetName = value; }
		}

		/// <summary>
		/// The cells of the sheet.
		/// </summary>
		public ExcelCellList Cells
		{
			get { return _cells; }
		}

		#endregion

		private void _cells_CellAdded(object sender, ExcelCellEventArgs e)
		{
			if(e.Cell.Column > _highestColumnIndex)
				_highestColumnIndex = e.Cell.Column;

			if(e.Cell.Row > _highestRowIndex)
				_highestRowIndex = e.Cell.Row;

			if(e.Cell.Column < _lowestColumnIndex)
				_lowestColumnIndex = e.Cell.Column;

			if(e.Cell.Row < _lowestRowIndex)
				_lowestRowIndex = e.Cell.Row;
		}

		private void _cells_CellsCleared(object sender, System.EventArgs e)
		{
			// Resets to the same starting values the fields are declared with, so bounds after a
			// clear match a new sheet.
			_highestRowIndex = 1;
			_lowestRowIndex = int.MaxValue;
			_highestColumnIndex = 1;
			_lowestColumnIndex = int.MaxValue;
		}

		internal void SetDataSet(DataSet data)
		{
			_data = data;
		}
	}
}
