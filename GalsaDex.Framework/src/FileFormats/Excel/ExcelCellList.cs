using System;
using System.Collections;

namespace GalsaDex.Framework.FileFormats.Excel
{
	/// <summary>
	/// Carries the cell for the add and remove events of ExcelCellList.
	/// </summary>
	public class ExcelCellEventArgs
	{
		/// <summary>
		/// The cell instance
		/// </summary>
		private ExcelCell _cell = null;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="cell">The cell instance</param>
		public ExcelCellEventArgs(ExcelCell cell)
		{
			_cell = cell;
		}

		/// <summary>
		/// Gets the cell instance
		/// </summary>
		public ExcelCell Cell
		{
			get { return _cell; }
		}
	}

	/// <summary>
	/// Event handler for adding/removing cells
	/// </summary>
	public delegate void ExcelCellEventHandler(object sender, ExcelCellEventArgs ea);

	/// <summary>
	/// List of ExcelCells
	/// </summary>
	public class ExcelCellList 
	{
		/// <summary>
		/// Called after each cell is added
		/// </summary>
		public event ExcelCellEventHandler CellAdded;

		/// <summary>
		/// Called after each cell is removed
		/// </summary>
		public event ExcelCellEventHandler CellRemoved;

		/// <summary>
		/// Called after all cells are removed
		/// </summary>
		public event EventHandler CellsCleared;



		/// <summary>
		/// The list keeps insertion order and the hashtable finds cells by position. Add and Remove
		/// must update both.
		/// </summary>
		private ArrayList _list = new ArrayList();
		private Hashtable _hashtable = new Hashtable();

		/// <summary>
		/// Constructor
		/// </summary>
		public ExcelCellList()
		{
		}

		/// <summary>
		/// Adds a new cell to the list
		/// </summary>
		/// <param name="cell">The cell to add</param>
		public void Add(ExcelCell cell)
		{
			_list.Add(cell);
			// The key is "column,row", e.g. column 3 and row 7 give "3,7". A second cell at the
			// same position makes Hashtable.Add throw. The list has already been updated by then,
			// and no event is raised.
			_hashtable.Add(cell.Column.ToString() + "," + cell.Row.ToString(), cell);

			// call the CellAdded event
			if (CellAdded!=null)
				CellAdded(this, new ExcelCellEventArgs(cell));
		}

		/// <summary>
		/// Removes a cell from the list
		/// </summary>
		/// <param name="cell">The cell to remove</param>
		public void Remove(ExcelCell cell)
		{
			_list.Remove(cell);
			// The key is built from the cell's current column and row, so changing them after Add
			// leaves the old key in the hashtable.
			_hashtable.Remove(cell.Column.ToString() + "," + cell.Row.ToString());

			// call the CellRemoved event
			if (CellRemoved!=null)
				CellRemoved(this, new ExcelCellEventArgs(cell));
		}

		/// <summary>
		/// Clears all cells
		/// </summary>
		public void Clear()
		{
			_list.Clear();
			_hashtable.Clear();

			// call the CellsCleared event
			if (CellsCleared!=null)
				CellsCleared(this, new EventArgs());
		}
		
		/// <summary>
		/// The amount of cells in the list
		/// </summary>
		public int Count
		{
			get { return _list.Count; }
		}

		/// <summary>
		/// Gets an enumerator
		/// </summary>
		/// <returns>IEnumerator</returns>
		public IEnumerator GetEnumerator()
		{
			return _list.GetEnumerator();
		}

		/// <summary>
		/// Gets an enumerator starting at a starting index
		/// </summary>
		/// <param name="index">The starting index</param>
		/// <param name="count">The amount of items to enumerate</param>
		/// <returns>IEnumerator</returns>
		public IEnumerator GetEnumerator(int index, int count)
		{
			return _list.GetEnumerator(index, count);
		}

		/// <summary>
		/// Gets a cell at the specified index
		/// </summary>
		public ExcelCell this[int index] 
		{
			get { return (ExcelCell)_list[index]; }
			// Replaces the list entry and the position lookup. The events are not raised.
			set
			{
				ExcelCell old = (ExcelCell)_list[index];
				if (old != null)
					_hashtable.Remove(old.Column.ToString() + "," + old.Row.ToString());
				_list[index] = value;
				if (value != null)
					_hashtable[value.Column.ToString() + "," + value.Row.ToString()] = value;
			}
		}

		/// <summary>
		/// Gets a cell given a column and row
		/// </summary>
		/// <param name="column">The column of the cell</param>
		/// <param name="row">The row of the cell</param>
		/// <returns>The cell, or null if there is none at that position</returns>
		public ExcelCell GetCellAt(int column, int row)
		{
			ExcelCell cell = null;

			// Returns null when no cell has been added at that column and row.
			if (_hashtable.ContainsKey(column.ToString() + "," + row.ToString()))
			{
				cell = (ExcelCell)_hashtable[column.ToString() + "," + row.ToString()];
			}
			return cell;
		}
	}
}
