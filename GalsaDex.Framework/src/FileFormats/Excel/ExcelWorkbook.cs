/*
 * Reads and writes Excel workbooks for the ExcelWorksheetList held in _worksheets. Load drives a
 * hidden Excel instance through late-bound COM calls only to list the names of visible sheets,
 * ends that instance, then reads each named sheet through the Jet OLE DB provider in
 * LoadWorksheetFromFile, optionally turning non-empty values into ExcelCell objects. Save goes the
 * other way: it starts a hidden Excel instance, creates one sheet per ExcelWorksheet, writes and
 * formats every cell, and saves an XLS workbook. Both entry points first record the IDs of running
 * EXCEL processes, then kill any EXCEL process not in that record, including on failure through
 * KillNewExcelProcesses.
 */
using System;
using System.IO;
using System.Data;
using System.Data.OleDb;
using System.Collections;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;		

namespace GalsaDex.Framework.FileFormats.Excel
{
	#region Excel Workbook Class
	/// <summary>
	/// Holds a list of worksheets that Load replaces and Save writes; an instance can be loaded
	/// more than once because each Load clears the list first.
	/// </summary>
	public class ExcelWorkbook
	{
		//Excel automation constants
		private const int XlVAlignTop = -4160;
		private const int XlPatternSolid = 1;
		/// <summary>
		/// Used in Save to clear the two borders looked up with indexes 5 and 6 before four other
		/// borders are styled.
		/// </summary>
		private const int XlLineStyleNone = -4142;
		private const int XlWorkbookNormal = -4143;
		private const int XlNoChange = 1;

		/// <summary>
		/// Shared state between Load and Save: Load clears and refills it, Save walks it in order,
		/// so the order here becomes the sheet order in the saved file.
		/// </summary>
		private ExcelWorksheetList _worksheets = new ExcelWorksheetList();

		public ExcelWorkbook()
		{
		
		}

		/// <summary>
		/// Returns the live list rather than a copy, so worksheets added through it are what Save
		/// writes, and a later Load discards them.
		/// </summary>
		public ExcelWorksheetList Worksheets
		{
			get
			{
				return _worksheets;
			}
		}

		#region ExcelFile Private Load Methods
		/// <summary>
		/// Reads one sheet through the Jet OLE DB provider and returns it without adding it to
		/// _worksheets; the caller does that. The sheet is addressed as [name$], so sheetName must
		/// name a sheet in the file, and the whole sheet is filled into a DataSet and handed to
		/// SetDataSet before any cells are built.
		/// </summary>
		private ExcelWorksheet LoadWorksheetFromFile(string filepath, string sheetName, bool populateInternalStructure)
		{
			if (File.Exists(filepath))
			{
				//Make sure that the required registry entry exist or the data read won't work
				RegistryKey registryKey = Registry.LocalMachine.OpenSubKey( "Software\\Microsoft\\Jet\\4.0\\Engines\\Excel" );
				// Jet guesses a column's type from its first rows unless TypeGuessRows is 0, so
				// this check refuses to load when it is non-zero, and a missing key is reported as
				// Jet not being installed.
				if (registryKey != null)
				{
					int typeGuessRowsValue = (int) registryKey.GetValue( "TypeGuessRows" );
					registryKey.Close();
					if (typeGuessRowsValue != 0)
					{
						throw new Exception("The registry setting 'TypeGuessRows' is not set to zero. This will cause mixed data type columns to skip some data when loading.");
					}
				}
				else
				{
					throw new Exception("The registry key 'Software\\Microsoft\\Jet\\4.0\\Engines\\Excel' does not exist. This may mean that the Jet data access components are not installed.");
				}

				ExcelWorksheet worksheet = new ExcelWorksheet(sheetName);

				//Create the connection string and setup the connection
				string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + filepath + ";Extended Properties=\"Excel 8.0;HDR=No;IMEX=1;\";";
				// HDR=No makes Jet treat the first sheet row as data rather than column names, so
				// DataTable row 0 is sheet row 1; IMEX=1 asks Jet to read mixed-type columns as
				// text.
				OleDbConnection connection = new OleDbConnection();
				connection.ConnectionString = connectionString;

				try
				{
					// Any failure to open is replaced by a permissions message, and the original
					// exception is not kept as an inner exception.
					connection.Open();
				}
				catch (Exception)
				{
					throw new Exception("Unable to connect to the Excel file. The file exists, but there is still a problem. Make sure that this user has the correct Windows security permissions to connect to this file.");
				}

				//Load the original data table first
				OleDbDataAdapter adapter = new OleDbDataAdapter("SELECT * FROM [" + sheetName + "$]", connection);
				DataSet ds = new DataSet();
				// Fill loads every row the provider returns for the sheet into a new DataTable in
				// ds.
				adapter.Fill(ds);
				worksheet.SetDataSet(ds);

				// When false, no ExcelCell objects are built, and the caller gets only what
				// SetDataSet stored.
				if (populateInternalStructure)
				{
					//Build our proprietary workbook structure from the data set
					for (int rowIndex = 0; rowIndex < worksheet.LoadedData.Rows.Count; rowIndex++)
					{
						DataRow dataRow = worksheet.LoadedData.Rows[rowIndex];
						// found starts true and is cleared by any non-empty value, so it stays
						// true only for a row in which every column converts to an empty string;
						// such a row ends the scan and later rows are not read.
						bool found = true;
						for (int columnIndex = 0; columnIndex < worksheet.LoadedData.Columns.Count; columnIndex++)
						{
							if (dataRow[columnIndex].ToString().Length > 0)
							{
								found = false;
								// DataTable indexes are zero-based but ExcelCell takes one-based
								// positions, column first: the value at row 0, column 2 becomes
								// ExcelCell(3, 1, text), the sheet's C1. Values are kept as
								// strings, and DBNull gives an empty string, so empty cells get no
								// ExcelCell.
								ExcelCell excelCell = new ExcelCell(columnIndex + 1, rowIndex + 1, dataRow[columnIndex].ToString());
								worksheet.Cells.Add(excelCell);
							}
						}

						//Stop looking at rows if we found an entire emptey row
						if (found)
							break;
					}
				}

				//Cleanup objects
				if (connection.State == ConnectionState.Open)
					connection.Close();
				connection.Dispose	();
				adapter.Dispose();

				return worksheet;
			}
			else
			{
				throw new Exception("Unable to load Excel sheet because the file does not exist.");
			}
		}

		#endregion
		
		#region ExcelFile Public Load Methods
		/// <summary>
		/// Loads with cell building on and the Excel version read from the registry.
		/// </summary>
		public void Load(string filepath)
		{
			Load(filepath, true, ExcelVersion.AutoDetect);
		}

		/// <summary>
		/// Same as the full overload with the Excel version read from the registry.
		/// </summary>
		public void Load(string filepath, bool populateInternalStructure)
		{
			Load(filepath, populateInternalStructure, ExcelVersion.AutoDetect);
		}

		/// <summary>
		/// Replaces _worksheets with the visible sheets of the file, in the order Excel lists them.
		/// Sheet names come from Excel automation but contents come from LoadWorksheetFromFile, so
		/// both Excel and the Jet provider must be installed. Failures inside the try block are
		/// rethrown as one exception with the original as its inner exception.
		/// </summary>
		public void Load(string filepath, bool populateInternalStructure, ExcelVersion excelVersion)
		{
			if (File.Exists(filepath))
			{
				// Cleared before anything can fail, so a failed load leaves the list empty or
				// holding only the sheets read before the failure.
				this._worksheets.Clear();

				// Keys are the IDs of EXCEL processes already running; once automation is
				// finished, any EXCEL process whose ID is not a key is taken to be the one this
				// call started and is killed.
				Hashtable idhash = new Hashtable();

				Process [] prs = Process.GetProcessesByName("EXCEL");
				Process pr;
				foreach (Process pr_loopVariable in prs)
				{
					pr = pr_loopVariable;
					idhash.Add(pr.Id, pr.Id);
				}


				object[] paramsArray = new object[1];
				// A null argument array is passed for property reads that take no arguments.
				object[] misValue = null;
				object[] paramsArray1 = null;

				object oExcel = null;
				object oBooks = null;
				object oBook  = null;
				object oSheets = null;

				//start the job...
				try
				{
					//Start a new workbook in Excel
					oExcel = Activator.CreateInstance(Type.GetTypeFromProgID("Excel.Application"));

					// Detection runs after Excel is created, so a missing or unknown version also
					// goes through the catch below and its process cleanup.
					if (excelVersion == ExcelVersion.AutoDetect)
					{
						excelVersion = DetectExcelVersion();
					}

					//Stop Excel from starting up with a worksheet loaded, start with an empty one
					paramsArray[0] = false;
					oExcel.GetType().InvokeMember("Visible",BindingFlags.SetProperty,null,oExcel,paramsArray);

					//Make sure that any errors are caught by us so the program does not hang on messages etc
					oExcel.GetType().InvokeMember("UserControl",BindingFlags.SetProperty,null,oExcel,paramsArray);

					//Open the existing excel file, depending on the version of excel provide the correct no of parameters
					oBooks = oExcel.GetType().InvokeMember("Workbooks",BindingFlags.GetProperty,null,oExcel,misValue);
					// Excel2000 gets 13 Open arguments while ExcelXP and Excel2003 get the same
					// 14; the file path comes first in each case. Any other version value throws
					// before Open is called.
					switch (excelVersion)
					{
						case ExcelVersion.Excel2003:
							paramsArray1 = new object[14];
							paramsArray1[0] = filepath;
							paramsArray1[1] = 0;
							paramsArray1[2] = true;
							paramsArray1[3] = 5;
							paramsArray1[4] = "";
							paramsArray1[5] = "";
							paramsArray1[6] = true;
							paramsArray1[7] = 1;
							paramsArray1[8] = "\t";
							paramsArray1[9] = false;
							paramsArray1[10] = false;
							paramsArray1[11] = 0;
							paramsArray1[12] = true;
							paramsArray1[13] = false;
							break;
						case ExcelVersion.ExcelXP:
							paramsArray1 = new object[14];
							paramsArray1[0] = filepath;
							paramsArray1[1] = 0;
							paramsArray1[2] = true;
							paramsArray1[3] = 5;
							paramsArray1[4] = "";
							paramsArray1[5] = "";
							paramsArray1[6] = true;
							paramsArray1[7] = 1;
							paramsArray1[8] = "\t";
							paramsArray1[9] = false;
							paramsArray1[10] = false;
							paramsArray1[11] = 0;
							paramsArray1[12] = true;
							paramsArray1[13] = false;
							break;
						case ExcelVersion.Excel2000:
							paramsArray1 = new object[13];
							paramsArray1[0] = filepath;
							paramsArray1[1] = 0;
							paramsArray1[2] = true;
							paramsArray1[3] = 5;
							paramsArray1[4] = "";
							paramsArray1[5] = "";
							paramsArray1[6] = true;
							paramsArray1[7] = 1;
							paramsArray1[8] = "\t";
							paramsArray1[9] = false;
							paramsArray1[10] = false;
							paramsArray1[11] = 0;
							paramsArray1[12] = true;
							break;
						default:
							throw new Exception("Invalid number of parameters for Open method");
					}
					oBook = oBooks.GetType().InvokeMember("Open",BindingFlags.InvokeMethod,null,oBooks,paramsArray1);

					oSheets = oBook.GetType().InvokeMember("Worksheets",BindingFlags.GetProperty,null,oBook,misValue);
					int sheetCount = (int)oSheets.GetType().InvokeMember("Count",BindingFlags.GetProperty,null,oSheets,misValue);
					
					// Only names are gathered here; sheets whose Visible value is 0 are skipped,
					// so a workbook of three sheets with the second hidden yields two names.
					ArrayList worksheetNames = new ArrayList();

					//Process each worksheet
					for (int sheetCounter = 1; sheetCounter <= sheetCount; sheetCounter++)
					{
						paramsArray = new object[1];
						paramsArray[0] = sheetCounter;
						// The Worksheets collection is one-based, which is why sheetCounter runs
						// from 1 to Count inclusive.
						object _excelSheet = oSheets.GetType().InvokeMember("Item",BindingFlags.GetProperty,null,oSheets,paramsArray);
						int visibleFlag = (int)_excelSheet.GetType().InvokeMember("Visible",BindingFlags.GetProperty,null,_excelSheet,misValue);
						//Ignore worksheets that are hidden
						if (visibleFlag != 0)
						{
							//Get the name of the worksheet
							string sheetName = (string) _excelSheet.GetType().InvokeMember("Name",BindingFlags.GetProperty,null,_excelSheet,misValue);
							worksheetNames.Add(sheetName);
						}

						//Explicit releases help us to manage our memory well
						Marshal.ReleaseComObject(_excelSheet);
						_excelSheet = null;
					}

					//Explicit releases help us to manage our memory well
					Marshal.ReleaseComObject(oSheets);
					Marshal.ReleaseComObject(oBooks);
					Marshal.ReleaseComObject(oBook);
					Marshal.ReleaseComObject(oExcel);

					// Because oExcel is nulled here, the catch block's oExcel check is false for
					// failures during the later sheet loading, so no process cleanup runs for
					// those.
					oExcel = null;
					oBooks = null;
					oBook = null;
					oSheets = null;

					GC.Collect();

					// Excel is ended by killing each EXCEL process missing from the earlier
					// record, and this happens before any sheet is read through OLE DB.
					prs = Process.GetProcessesByName("EXCEL");
					foreach (Process pr_loopVariable in prs)
					{
						pr = pr_loopVariable;
						if (!idhash.ContainsKey(pr.Id))
							pr.Kill();
					}

					//Load the worksheets into memory
					foreach (string _worksheetName in worksheetNames)
					{
						// Each sheet is read over its own OLE DB connection, in the order the
						// visible names were gathered.
						ExcelWorksheet worksheet = LoadWorksheetFromFile(filepath, _worksheetName, populateInternalStructure);
						_worksheets.Add(worksheet);
					}
				}
				catch (Exception ex)
				{
					// oExcel is non-null only between CreateInstance and the nulling above, so
					// process cleanup runs only for failures in that span.
					if (oExcel != null)
						KillNewExcelProcesses(idhash);
					throw new Exception("Unable to load Excel file: " + ex.Message, ex);
				}
			}
			else
			{
				throw new Exception("Cannot open Excel file, the file does not exist.");
			}
		}
		#endregion

		#region ExcelFile Save Method
		/// <summary>
		/// Writes every worksheet in _worksheets to filepath as an XLS workbook through a hidden
		/// Excel instance, replacing any file already there. Failures inside the outer try are
		/// rethrown with the original as inner exception after new EXCEL processes are killed.
		/// </summary>
		public void Save(string filepath)
		{
			//Write the worksheets into an Excel workbook and then save it
			//start the job...
			object[] paramsArray = new object[1];
			object oExcel = null;
			object oBooks = null;
			object oBook  = null;
			object oSheets = null;
			object oSheet = null;

			// Record of EXCEL process IDs taken before Excel is started; errors while taking it
			// are ignored.
			Hashtable idhash = new Hashtable();
			try
			{

				//Get the processes before we start using them
				try
				{
					Process [] prs = Process.GetProcessesByName("EXCEL");
					Process pr;
					foreach (Process pr_loopVariable in prs)
					{
						pr = pr_loopVariable;
						idhash.Add(pr.Id, pr.Id);
					}
				}
				catch (Exception)
				{
				} 
	
				//Start a new workbook in Excel
				oExcel = Activator.CreateInstance(Type.GetTypeFromProgID("Excel.Application"));

				//Stop Excel from starting up with a worksheet loaded, start with an empty one
				paramsArray[0] = false;
				oExcel.GetType().InvokeMember("Visible",BindingFlags.SetProperty,null,oExcel,paramsArray);

				//Make sure that any errors are caught by us so the program does not hang on messages etc
				oExcel.GetType().InvokeMember("UserControl",BindingFlags.SetProperty,null,oExcel,paramsArray);

				//Get a collection of current workbooks.
				object[] method1Parameters = null;
				oBooks = oExcel.GetType().InvokeMember("Workbooks",BindingFlags.GetProperty,null,oExcel,method1Parameters);

				//Add an empty workbook
				object[] method2Parameters = new object[1];
				method2Parameters[0] = Type.Missing;
				// Workbooks.Add with Type.Missing creates a new workbook that comes with Excel's
				// default sheets; those are hidden later rather than deleted.
				oBook = oBooks.GetType().InvokeMember("Add",BindingFlags.InvokeMethod,null,oBooks,method2Parameters);

				//Get a collection of current worksheets
				oSheets = oBook.GetType().InvokeMember("Sheets",BindingFlags.GetProperty,null,oBook,method1Parameters);

				//Create the worksheets that we want
				//Populate the cells with the worksheet data

				//Each new worksheet is added after the one created before it
				object afterSheet = System.Type.Missing;
				// afterSheet chains the additions: the first Add gets Type.Missing as its After
				// argument, and each later Add goes after the sheet made in the previous pass,
				// keeping the order of _worksheets.
				foreach (ExcelWorksheet worksheet in _worksheets)
				{
					object[] paramsArray4 = new object[4];
					paramsArray4[0] = Type.Missing;
					paramsArray4[1] = afterSheet;
					paramsArray4[2] = Type.Missing;
					paramsArray4[3] = Type.Missing;

					// Sheets.Add takes Before, After, Count and Type; only After is supplied.
					oSheet = oSheets.GetType().InvokeMember("Add",BindingFlags.InvokeMethod,null,oSheets,paramsArray4);
					paramsArray[0] = worksheet.SheetName;
					oSheet.GetType().InvokeMember("Name",BindingFlags.SetProperty,null,oSheet,paramsArray);

					object oCells = oSheet.GetType().InvokeMember("Cells",BindingFlags.GetProperty,null,oSheet,method1Parameters);

					foreach (ExcelCell excelCell in worksheet.Cells)
					{
						object[] parms = new object[3];
						parms[0] = excelCell.Row;
						parms[1] = excelCell.Column;
						parms[2] = excelCell.Data;
						// Setting Item with row and column as indexes writes Data into that cell;
						// positions are one-based, matching what LoadWorksheetFromFile produces.
						oCells.GetType().InvokeMember("Item",BindingFlags.SetProperty,null,oCells,parms);

						//Get the cell object
						parms = new object[2];
						parms[0] = excelCell.Row;
						parms[1] = excelCell.Column;
						// The same cell is fetched again as an object so that formatting can be
						// applied to it.
						object oCell = oCells.GetType().InvokeMember("Item",BindingFlags.GetProperty,null,oCells,parms);

						//Set the top alignment
						parms = new object[1];
						parms[0] = XlVAlignTop;
						oCell.GetType().InvokeMember("VerticalAlignment",BindingFlags.SetProperty,null,oCell,parms);

						//Set the column width
						parms = new object[1];
						parms[0] = excelCell.ColumnWidth;
						// Width is set per cell, so when several cells share a column, the last
						// one written in Cells order sets its width unless AutoFit below changes
						// it.
						oCell.GetType().InvokeMember("ColumnWidth",BindingFlags.SetProperty,null,oCell,parms);

						//Font Name
						object objFont = oCell.GetType().InvokeMember("Font",BindingFlags.GetProperty,null,oCell,method1Parameters);
						objFont.GetType().InvokeMember("Name",BindingFlags.SetProperty,null,objFont,new object[] {excelCell.Font.Name});
						objFont.GetType().InvokeMember("Size",BindingFlags.SetProperty,null,objFont,new object[] {excelCell.Font.Size});
						objFont.GetType().InvokeMember("Bold",BindingFlags.SetProperty,null,objFont,new object[] {excelCell.Font.Bold});
						objFont.GetType().InvokeMember("Italic",BindingFlags.SetProperty,null,objFont,new object[] {excelCell.Font.Italic});
						objFont.GetType().InvokeMember("ColorIndex",BindingFlags.SetProperty,null,objFont,new object[] {(int)excelCell.TextColour});
						// Underline is set only when requested; otherwise the font keeps its
						// default.
						if (excelCell.Font.Underline)
							objFont.GetType().InvokeMember("Underline",BindingFlags.SetProperty,null,objFont,new object[] {2});
	
						//Cell Background Colour
						object objInterior = oCell.GetType().InvokeMember("Interior",BindingFlags.GetProperty,null,oCell,method1Parameters);
						objInterior.GetType().InvokeMember("ColorIndex",BindingFlags.SetProperty,null,objInterior,new object[] {(int)excelCell.BackgrondColour});
						// Background colour and a solid pattern are applied to every cell,
						// whatever its BackgrondColour value.
						objInterior.GetType().InvokeMember("Pattern",BindingFlags.SetProperty,null,objInterior,new object[] {XlPatternSolid});

						//Cell borders - have to specify a border in ALL 4 directions
						if (excelCell.BorderStyle != ExcelBorderStyle.None)
						{
							// Two borders are cleared with XlLineStyleNone and four others get the
							// cell's style, weight and colour, all four being set together as the
							// comment above requires.
							object objBorders = oCell.GetType().InvokeMember("Borders",BindingFlags.GetProperty,null,oCell,method1Parameters);

							object objBorder = objBorders.GetType().InvokeMember("Item",BindingFlags.GetProperty,null,objBorders,new object[] {6});	
							objBorder.GetType().InvokeMember("LineStyle",BindingFlags.SetProperty,null,objBorder,new object[] {XlLineStyleNone});
							objBorder = objBorders.GetType().InvokeMember("Item",BindingFlags.GetProperty,null,objBorders,new object[] {5});	
							objBorder.GetType().InvokeMember("LineStyle",BindingFlags.SetProperty,null,objBorder,new object[] {XlLineStyleNone});

							objBorder = objBorders.GetType().InvokeMember("Item",BindingFlags.GetProperty,null,objBorders,new object[] {7});	
							objBorder.GetType().InvokeMember("LineStyle",BindingFlags.SetProperty,null,objBorder,new object[] {(int)excelCell.BorderStyle});
							objBorder.GetType().InvokeMember("Weight",BindingFlags.SetProperty,null,objBorder,new object[] {(int)excelCell.BorderWeight});
							objBorder.GetType().InvokeMember("ColorIndex",BindingFlags.SetProperty,null,objBorder,new object[] {(int)excelCell.BorderColour});

							objBorder = objBorders.GetType().InvokeMember("Item",BindingFlags.GetProperty,null,objBorders,new object[] {10});
							objBorder.GetType().InvokeMember("LineStyle",BindingFlags.SetProperty,null,objBorder,new object[] {(int)excelCell.BorderStyle});
							objBorder.GetType().InvokeMember("Weight",BindingFlags.SetProperty,null,objBorder,new object[] {(int)excelCell.BorderWeight});
							objBorder.GetType().InvokeMember("ColorIndex",BindingFlags.SetProperty,null,objBorder,new object[] {(int)excelCell.BorderColour});

							objBorder = objBorders.GetType().InvokeMember("Item",BindingFlags.GetProperty,null,objBorders,new object[] {8});
							objBorder.GetType().InvokeMember("LineStyle",BindingFlags.SetProperty,null,objBorder,new object[] {(int)excelCell.BorderStyle});
							objBorder.GetType().InvokeMember("Weight",BindingFlags.SetProperty,null,objBorder,new object[] {(int)excelCell.BorderWeight});
							objBorder.GetType().InvokeMember("ColorIndex",BindingFlags.SetProperty,null,objBorder,new object[] {(int)excelCell.BorderColour});

							objBorder = objBorders.GetType().InvokeMember("Item",BindingFlags.GetProperty,null,objBorders,new object[] {9});
							objBorder.GetType().InvokeMember("LineStyle",BindingFlags.SetProperty,null,objBorder,new object[] {(int)excelCell.BorderStyle});
							objBorder.GetType().InvokeMember("Weight",BindingFlags.SetProperty,null,objBorder,new object[] {(int)excelCell.BorderWeight});
							objBorder.GetType().InvokeMember("ColorIndex",BindingFlags.SetProperty,null,objBorder,new object[] {(int)excelCell.BorderColour});
						}

						//Auto Fit Column?
						if (excelCell.AutoFitColumn)
						{
							// AutoFit works on the whole column, so it sizes for cells already
							// written in that column but not for ones written after this cell.
							object objMyRange = oCell.GetType().InvokeMember("EntireColumn",BindingFlags.GetProperty,null,oCell,method1Parameters);
							objMyRange.GetType().InvokeMember("AutoFit",BindingFlags.InvokeMethod,null,objMyRange,method1Parameters);
						}

						//Set the wrap text property on
						if (excelCell.WrapText)
						{
							object[] colWidthParams = new object[1];
							colWidthParams[0] = true;
							oCell.GetType().InvokeMember("WrapText",BindingFlags.SetProperty,null,oCell,colWidthParams);
						}

						// Comment must be non-null here, since its Length is read.
						if (excelCell.Comment.Length > 0)
						{
							//Add a comment
							oCell.GetType().InvokeMember("AddComment",BindingFlags.InvokeMethod,null,oCell,new object[] {excelCell.Comment});
							object objComment = oCell.GetType().InvokeMember("Comment",BindingFlags.GetProperty,null,oCell,method1Parameters);

							object objShape = objComment.GetType().InvokeMember("Shape",BindingFlags.GetProperty,null,objComment,method1Parameters);
							// The shape exists only after AddComment has run, so scaling must
							// follow it; width and height are scaled alike.
							objShape.GetType().InvokeMember("ScaleWidth",BindingFlags.InvokeMethod,null,objShape,new object[] {2, false, Type.Missing});
							objShape.GetType().InvokeMember("ScaleHeight",BindingFlags.InvokeMethod,null,objShape,new object[] {2, false, Type.Missing});
						}

						//Cell locking
						if (!excelCell.ReadyOnly)
						{
							// Excel cells start locked, so only cells that are not ReadyOnly are
							// unlocked; with Protect on, just those stay editable.
							object[] lockParameters = new object[1];
							lockParameters[0] = false;
							oCell.GetType().InvokeMember("Locked",BindingFlags.SetProperty,null,oCell,lockParameters);
						}
					}
					//Apply worksheet protection
					if (worksheet.Protect)
					{
						// Protect gets the password first, then four flags; it runs after every
						// cell of the sheet is written and its locking set.
						object[] lockParameters = new object[5];
						lockParameters[0] = worksheet.ProtectionPassword;
						lockParameters[1] = true;
						lockParameters[2] = true;
						lockParameters[3] = true;
						lockParameters[4] = false;
						oSheet.GetType().InvokeMember("Protect",BindingFlags.InvokeMethod,null,oSheet,lockParameters);
					}

					//The next worksheet is added after this one
					afterSheet = oSheet;
				}

				//Hide the default worksheets that come after the ones we created
				if (_worksheets.Count > 0)
				{
					// The hide loop relies on the created sheets taking positions 1 to the count
					// of _worksheets: with 2 worksheets and a new workbook holding 3 default
					// sheets, Count is 5 and positions 3 to 5 are hidden. With an empty list
					// nothing is hidden and only the default sheets are saved.
					int numberOfCreatedSheets = (int)oSheets.GetType().InvokeMember("Count",BindingFlags.GetProperty,null,oSheets,method1Parameters);
					for (int i = (_worksheets.Count + 1); i <= numberOfCreatedSheets; i++)
					{
						object[] parms6 = new object[1];
						parms6[0] = i;
						// paramsArray is reused, now holding 0 so that the Visible assignment
						// hides the sheet.
						paramsArray[0] = 0;
						oSheet = oSheets.GetType().InvokeMember("Item",BindingFlags.GetProperty,null,oSheets,parms6);
						oSheet.GetType().InvokeMember("Visible",BindingFlags.SetProperty,null,oSheet,paramsArray);
						Marshal.ReleaseComObject(oSheet);
						oSheet = null;
					}
				}

				//Format Excel file as a normal XLS workbook
				object[] paramsSaveAs = new object[11];
				paramsSaveAs[0] = filepath;
				paramsSaveAs[1] = XlWorkbookNormal;
				paramsSaveAs[2] = null;
				paramsSaveAs[3] = null;
				paramsSaveAs[4] = false;
				paramsSaveAs[5] = false;
				paramsSaveAs[6] = XlNoChange;
				paramsSaveAs[7] = false;
				paramsSaveAs[8] = false;
				paramsSaveAs[9] = null;
				paramsSaveAs[10] = null;

				//Get rid of an existing file if it exists, otherwise the save file dialog  will prompt for a replace etc
				if (File.Exists(filepath))
				{
					File.Delete(filepath);
				}

				//Save as Excel file
				oBook.GetType().InvokeMember("SaveAs",BindingFlags.InvokeMethod,null,oBook,paramsSaveAs);


				// A successful save also ends by killing new EXCEL processes; errors there are
				// swallowed so they cannot turn a finished save into a failure.
				try
				{
					//Get all the currently running Excels and KILL them...
					Process [] prs = Process.GetProcessesByName("EXCEL");
					Process pr;
					foreach (Process pr_loopVariable in prs)
					{
						pr = pr_loopVariable;
						if (!idhash.ContainsKey(pr.Id))
							pr.Kill();
					}
				}
				catch (Exception)
				{
				} 
			}

			catch (Exception ex)
			{
				// Cleanup runs only once Excel was created; KillNewExcelProcesses swallows its own
				// errors, so the wrapped exception below is the one thrown.
				if (oExcel != null)
					KillNewExcelProcesses(idhash);
				throw new Exception("Unable to save Excel file: " + ex.Message, ex);
			}
		}
		#endregion

		/// <summary>
		/// Kills every EXCEL process whose ID is not a key of idhash, ignoring any error, including
		/// one that stops the loop part way.
		/// </summary>
		private static void KillNewExcelProcesses(Hashtable idhash)
		{
			try
			{
				foreach (Process pr in Process.GetProcessesByName("EXCEL"))
				{
					if (!idhash.ContainsKey(pr.Id))
						pr.Kill();
				}
			}
			catch (Exception)
			{
			}
		}

		#region Private Methods - DetectExcelVersion()
		/// <summary>
		/// Maps the default value of the CurVer key under Excel.Application to an ExcelVersion.
		/// Only three ProgID strings are recognised; a missing key or any other string throws, so
		/// AutoDetect is never returned.
		/// </summary>
		private ExcelVersion DetectExcelVersion()
		{
			ExcelVersion returnCode = ExcelVersion.AutoDetect;

			RegistryKey registryKey = Registry.ClassesRoot.OpenSubKey( "Excel.Application\\CurVer", false );
			string version = "";
					
			if (registryKey != null)
			{
				version = registryKey.GetValue("").ToString();
				registryKey.Close();
			}
			else
			{
				throw new Exception("Unable to detect the Excel installation, check that Excel is installed on this machine.");
			}
			
			switch (version)
			{
				case "Excel.Application.9":
					returnCode = ExcelVersion.Excel2000;
					break;
				case "Excel.Application.10":
					returnCode = ExcelVersion.ExcelXP;
					break;
				case "Excel.Application.11":
					returnCode = ExcelVersion.Excel2003;
					break;
				default:
					throw new Exception("Unable to detect the Excel version (" + version + ")");
			}

			return returnCode;
		}
		#endregion
	}

	#endregion
}
