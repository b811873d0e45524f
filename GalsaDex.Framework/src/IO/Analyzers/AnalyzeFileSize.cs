using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Common.UserInterfaceHints;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Converters;
using GalsaDex.Framework.WorkFlowManagement.Enums;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;

namespace GalsaDex.Framework.IO.Analyzers
{
	/// <summary>
	/// AnalyzeFileSize analyzes the size of a given file and returns a simple
	/// YES or NO answer depending on the analysis result.
	/// </summary>
	[Serializable()]
	[XmlRoot("AnalyzeDimensions")]
	[DefaultProperty("Name")]
	public class AnalyzeFileSize : WorkFlowAnalyzer, IWorkFlowAnalyzer
	{
		#region Private Instance Variables
		private string					_fullFilePath = "";
		private AnalyzerOperator		_operator = AnalyzerOperator.EqualTo;
		/// <summary>
		/// The default is 100 bytes, with EqualTo as the operator.
		/// </summary>
		private long					_size = 100;
		#endregion

		#region Public Constructors
		/// <summary>
		/// Constructs the analyzer with the default options of testing that
		/// the file is exactly 100 bytes.
		/// </summary>
		public AnalyzeFileSize()
		{
		}

		/// <summary>
		/// Constructs a new AnalyzeFileSize analyzer.
		/// </summary>
		/// <param name="fullFilePath">The full path to the file.</param>
		/// <param name="theOperator">The operator to compare the size with.</param>
		/// <param name="size">The size of the file in bytes. This must
		/// be a whole number greater than zero.</param>
		public AnalyzeFileSize(string fullFilePath,AnalyzerOperator theOperator,int size)
		{
			FullFilePath = fullFilePath;
			// Size is set through the property, so its range check applies. The int argument
			// widens to long without loss.
			Size = size;
			Operator = theOperator;
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// The name of this analyzer.
		/// </summary>
		[PropertyInfo("Name", "The name of this image analyzer.", @"Standard")]
		public string Name
		{
			get
			{
				return ("Examine File Size");
			}
		}
		/// <summary>
		/// The description of this analyzer.
		/// </summary>
		[PropertyInfo("Description", "A description of what this image analyzer action will do.", @"Standard")]
		public string Description
		{
			get
			{
				return ("Examines the size of a given file");
			}
		}

		[PropertyInfo("Category Path", "A suggested category of this image analyzer.", @"Standard")]
		public string CategoryPath
		{
			get
			{
				return (@"Files");
			}
		}

		/// <summary>
		/// Gets the answer type. The framework provides an enum of type
		/// AnalyzerYesNo, you can provide your own enum type of you wish.
		/// </summary>
		[Browsable(false)]
		public override Type AnswerType
		{
			get
			{
				return (typeof(AnalyzerYesNo));
			}
		}

		/// <summary>
		/// The path of the file that is to be examined.
		/// </summary>
		[PropertyInfo("Full File Path", "The full path of the file to analyze.", "Basic Settings", null, 0, typeof(FilePathHint))]
		public string FullFilePath
		{
			get
			{
				return (_fullFilePath);
			}
			set
			{
				_fullFilePath = value;
			}
		}

		/// <summary>
		/// The logical operator to use when comparing the size with
		/// the value within the Size property.
		/// </summary>
		[PropertyInfo("Operator", "The operator to use when comparing the value with the image's dimensions.", "Basic Settings", typeof(AnalyzerOperatorConverter), 1)]
		public AnalyzerOperator Operator
		{
			get 
			{
				return (_operator); 
			}
			set 
			{
				_operator = value; 
			}
		}

		/// <summary>
		/// The size of the file in bytes that is expected, this property along with
		/// the Operator determines whether the file will be examined as a success.
		/// </summary>
		[PropertyInfo("Size", "The size in bytes with which to compare to the file. Valid values are whole numbers greater than zero.", "Basic Settings", null, 2, 1, Int64.MaxValue, 1, "bytes")]
		public long Size
		{
			get
			{
				return (_size);
			}
			set
			{
				// Zero and negative sizes are rejected. This matches the 1 to Int64.MaxValue range
				// given in the property attribute.
				if (value < 1)
				{
					throw new InvalidPropertyValueException("The size '" + value.ToString() + "' is invalid, it must be a whole number greater than zero.", this);
				}
				_size = value;
			}
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// This function called before the Analyze() function is called, you can
		/// normally leave this blank.
		/// </summary>
		public void PreProcessing()
		{
		}

		/// <summary>
		/// This function performs the analysis and returns the answer as an enum type. The
		/// proper way to use the WorkFlowAnalyzer. Call this function to get the user 
		/// friendly output.
		/// </summary>
		public override Enum Analyze()
		{
			// This returns the typed Analyse result boxed as Enum, which satisfies the
			// WorkFlowAnalyzer contract.
			return (Analyse());
		}

		/// <summary>
		/// This function performs the analysis and returns the answer as an enum type. The
		/// proper way to use the WorkFlowAnalyzer.
		/// </summary>
		public AnalyzerYesNo Analyse()
		{
			PercentageChanged(0);

			// First, replace any variables with the string being analyzed.
			string fullFilePath = VariableUtils.ReplaceVariableTags(_fullFilePath, _variables);

			// This stays No if ThrowException returns without throwing. The final message then
			// reports No for a failed analysis.
			AnalyzerYesNo operationResult = AnalyzerYesNo.No;

			// Make sure we have something to work with.
			if (fullFilePath.Length == 0)
			{
				ThrowException(new AnalyzingException("Unable to analyze the file because the file path is empty.", this));
			}

			try
			{
				MessageChanged("Analyzing...");
				// FileInfo.Length throws FileNotFoundException for a missing file, and that ends
				// up in the catch below. A missing file is therefore an error, not a No answer.
				FileInfo fileInfo = new FileInfo(fullFilePath);

				// Based on the options specified determined whether it passes the test.
				long fileSize;
				fileSize = fileInfo.Length;

				// The long file size and the long _size are compared as boxed longs, so Equals and
				// CompareTo see matching types. ignoreCase only matters if a text operator is
				// chosen. In that case the sizes are compared as decimal strings: for example,
				// 1500 with StartsWith 15 gives Yes.
				operationResult = EvaluateExpression(fileSize,_operator,_size,true);
			}
			catch (System.Exception ex)
			{
				ThrowException(new AnalyzingException("Unable to analyze invalid path '" + fullFilePath + "'.", this, ex));
			}
			MessageChanged("Result is: " + GetAnswerText(operationResult));
			PercentageChanged(100);
			return(operationResult);
		}

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources
		/// </summary>
		public void Dispose()
		{
		}

		/// <summary>
		/// This function called after the Analyze() function is called, you can
		/// normally leave this blank.
		/// </summary>
		public void PostProcessing()
		{
		}

		/// <summary>
		/// Check it all the settings are valid. Call this method before applying on a 
		/// Process Controller.
		/// </summary>
		public bool IsValid()
		{
			// Only the raw setting is checked. Substitution and existence are checked only when
			// Analyse runs.
			if (_fullFilePath.Length == 0)
			{
				ThrowException(new InvalidOperationSettingsException("The file path cannot be left blank.", this));
			}
			return (true);
		}

		/// <summary>
		/// Get called at the end of loading the workflow item and all its sub items.
		/// </summary>
		public void Initialise()
		{
		}
		#endregion

		#region IWorkFlowItem Members
		/// <summary>
		/// Adds all custom variables available to the global variables list.
		/// </summary>
		public void AddCustomVariables()
		{

			if (_variables != null)
			{
			}
		}
		#endregion

	}
}
