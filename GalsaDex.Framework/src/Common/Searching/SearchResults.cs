namespace GalsaDex.Framework.Common.Searching
{
	/// <summary>
	/// One page of a search: the query, the records on this page and where the page stands among
	/// all pages of the total.
	/// </summary>
	public class SearchResults
	{
		private string _query;
		private string _fileType;
		private int _totalRecords;
		private string[] _records;
		private int _recordsPerPage;
		private int _currentPage;

		public SearchResults(string query, string fileType, int totalRecords, string[] records, int recordsPerPage, int currentPage)
		{
			_query = query;
			_fileType = fileType;
			_totalRecords = totalRecords;
			_records = records;
			_recordsPerPage = recordsPerPage;
			_currentPage = currentPage;
		}

		public string Query
		{
			get { return _query; }
		}

		public string FileType
		{
			get { return _fileType; }
		}

		public int TotalRecords
		{
			get { return _totalRecords; }
		}

		public string[] Records
		{
			get { return _records; }
		}

		public int CurrentPage
		{
			get { return _currentPage; }
		}

		/// <summary>
		/// Whole pages needed for the total, rounded up.
		/// </summary>
		public int TotalPages
		{
			get { return (_totalRecords + _recordsPerPage - 1) / _recordsPerPage; }
		}
	}
}
