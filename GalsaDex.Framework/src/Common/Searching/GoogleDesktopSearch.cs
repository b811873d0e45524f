/*
 * Queries a locally installed desktop search service over HTTP and returns one page of result URLs
 * at a time. The constructor reads the service's search URL from the current user's registry. If
 * that key or value is missing or empty, the instance is marked not installed and every search
 * returns null. Search builds the query, asks for XML, and reads the total count and each result's
 * url. It keeps the last successful result so that NextPage, PreviousPage and GotoPage can re-run
 * the same query and file type for another page.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using System.Web;
using System.Collections;
using Microsoft.Win32;
using GalsaDex.Framework.Common.Network.HTTP;

namespace GalsaDex.Framework.Common.Searching
{
	public class GoogleDesktopSearch
	{
		private bool _isInstalled = false;
		private string _searchUrl = "";
		private SearchResults _lastSearchResults = null;
		private int _resultsPerPage = 10;

		#region .ctor

		public GoogleDesktopSearch(int resultsPerPage)
		{
			RegistryKey regKey = Registry.CurrentUser.OpenSubKey(@"Software\Google\Google Desktop\API", false);
			
			if (regKey != null)
			{
				// A missing search_url value yields an empty string.
				_searchUrl = Convert.ToString(regKey.GetValue("search_url"));
				regKey.Close();

				if (_searchUrl.Length > 0)
				{
					_isInstalled = true;
				}
			}

			_resultsPerPage = resultsPerPage;
		}

		#endregion

		#region Properties

		public bool IsInstalled
		{
			get
			{
				return _isInstalled;
			}
		}

		#endregion

		#region Internal Search Methods

		public SearchResults Search(string query, string fileType)
		{
			return Search(query, fileType, 1);
		}

		/// <summary>
		/// pageNumber is 1-based and becomes a zero-based result offset, e.g. 10 results per page
		/// and page 3 give start = 10 * 2 = 20.
		/// </summary>
		private SearchResults Search(string query, string fileType, int pageNumber)
		{
			if (_isInstalled)
			{
				//use HTTPClient so no BOM is produced (the UTF8 bom confuses the .net xml parser)
				HTTPClient http = new HTTPClient();
				string content = "";
				
				// A leading dot is dropped so ".pdf" and "pdf" both become "filetype:pdf"; an
				// empty fileType adds no filter.
				if (fileType.StartsWith("."))
					fileType = fileType.Substring(1);
				
				try
				{
					string finalQuery = query;
					if (fileType.Length > 0)
						finalQuery = finalQuery + " filetype:" + fileType;
			
					int start = _resultsPerPage * (pageNumber - 1);	
					//http://{server}/search?q={searchterms}&{format}&num={count?}&start={startindex?}
					content = http.Get(_searchUrl + HTTPUtils.UrlEncode(finalQuery) + "&format=xml" 
						+ "&num=" + _resultsPerPage.ToString()
						+ "&start=" + start.ToString());
			
					XmlDocument doc = new XmlDocument();
					// With no resolver the parser does not fetch external resources such as DTDs
					// referenced by the response.
					doc.XmlResolver = null;
					doc.LoadXml(content);

					int totalResults = 0;
					ArrayList resultArray = new ArrayList();
				
					// If the root has no count attribute, totalResults stays 0.
					if (doc.DocumentElement.HasAttribute("count"))
						totalResults = int.Parse(doc.DocumentElement.GetAttribute("count"));

					XmlNodeList nodes = doc.DocumentElement.SelectNodes("result");

					foreach (XmlElement node in nodes)
					{ 
						string url = node.SelectSingleNode("url").InnerText;
						resultArray.Add(url);
					}

					// Only a fully parsed response replaces the cached results; any exception
					// falls to the catch and returns null, leaving the previous page cached.
					_lastSearchResults = new SearchResults(query, fileType, totalResults, ((string[])(resultArray.ToArray(typeof(string)))),
						_resultsPerPage, pageNumber);
					
					return _lastSearchResults;
				}
				catch
				{
			
				}

				return null;
			}

			return null;
		}

		public SearchResults NextPage()
		{
			if (_lastSearchResults != null)
			{
				int nextPage = _lastSearchResults.CurrentPage + 1;
				
				// On the last page no request is made and the cached results are returned again.
				if (nextPage <= _lastSearchResults.TotalPages)
					return Search(_lastSearchResults.Query, _lastSearchResults.FileType, nextPage);
				else
					return _lastSearchResults;
			}

			return null;
		}

		public SearchResults PreviousPage()
		{
			if (_lastSearchResults != null)
			{
				int prevPage = _lastSearchResults.CurrentPage - 1;
				
				// Page 1 is the lowest; from page 1 the cached results are returned unchanged.
				if (prevPage > 0)
					return Search(_lastSearchResults.Query, _lastSearchResults.FileType, prevPage);
				else
					return _lastSearchResults;
			}

			return null;
		}

		public SearchResults GotoPage(int page)
		{
			if (_lastSearchResults != null)
			{
				// The page number goes to Search as given, with no check against TotalPages.
				return Search(_lastSearchResults.Query, _lastSearchResults.FileType, page);
			}

			return null;
		}

		#endregion
	}
}
