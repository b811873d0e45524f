using System;
using System.IO;
using System.Drawing;
using System.Xml.Serialization;
using System.ComponentModel;

using GalsaDex.Framework.Imaging;
using GalsaDex.Framework.Interfaces.Imaging;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.Imaging.Exif;
using GalsaDex.Framework.Imaging.Converters;
using GalsaDex.Framework.WorkFlowManagement.Enums;
using GalsaDex.Framework.WorkFlowManagement.Converters;
using GalsaDex.Framework.Common.PropertyInfo;

namespace GalsaDex.Framework.Imaging.Analyzers
{
	/// <summary>
	/// Image analyzer that compares one of the image's dates with a given date.
	/// </summary>
	[Serializable]
	[DefaultProperty("Name")]
	[XmlRoot("AnalyzeDates")]
	public class AnalyzeDates : ImageAnalyzer, IImageAnalyzer, IAnalyzer, IOperation, IDisposable
	{
		private AnalyzeDateType _dateType = AnalyzeDateType.DateTaken;
		private AnalyzerNonTextOperator _operator = AnalyzerNonTextOperator.EqualTo;
		/// <summary>
		/// The default is the calendar day on which the instance is created, not the day the
		/// workflow runs.
		/// </summary>
		private DateTime _date = DateTime.Today;

		public AnalyzeDates()
		{
		}

		public AnalyzeDates( AnalyzeDateType dateType, GalsaDex.Framework.WorkFlowManagement.Enums.AnalyzerNonTextOperator theOperator, DateTime date )
		{
			DateType = dateType;
			Operator = theOperator;
			Date = date;
		}
		/*******************************************************
		* Interface IOperation
		*******************************************************/

		/// <summary>
		/// Gets the name of this operation.
		/// </summary>
		[PropertyInfo( "Name", "The name of this image analyzer.", "Standard", null )]
		public string Name
		{
			get
			{
				return "Examine Dates";
			}
		}

		/// <summary>
		/// Gets the description of the image analyzer.
		/// </summary>
		[PropertyInfo( "Description", "A description of what this image analyzer action will do.", "Standard", null )]
		public string Description
		{
			get
			{
				return "Analyzes a particular date for the image. Either Date Created, Date Modified or Date Taken.";
			}
		}

		/// <summary>
		/// Gets the path of the category this operation is related to.
		/// </summary>
		[PropertyInfo( "Category Path", "A suggested category of this image analyzer.", "Standard", null )]
		public string CategoryPath
		{
			get
			{
				return "General";
			}
		}

		/*******************************************************
		* Interface IAnalyzer
		*******************************************************/

		/// <summary>
		/// The type of answer this analyzer returns.
		/// </summary>
		[Browsable( false )]		
		public override Type AnswerType
		{
			get
			{
				return typeof( AnalyzerYesNo );
			}
		}

		/// <summary>
		/// Gets the converter for the answer this analyzer returns.
		/// </summary>
		[Browsable( false )]
		[XmlIgnore]
		public override System.ComponentModel.EnumConverter AnswerConverter
		{
			get
			{
				// Built from AnswerType, so it always converts AnalyzerYesNo values.
				return new System.ComponentModel.EnumConverter( AnswerType );
			}
		}

		/// <summary>
		/// Gets or sets the date type.
		/// </summary>
		[ PropertyInfo("Date Type", "The date to compare.", "Basic Settings", typeof(AnalyzeDateTypeConverter), 0 ),
		DefaultValue( AnalyzeDateType.DateTaken )]
		public AnalyzeDateType DateType
		{
			get{ return _dateType; }
			set{ _dateType = value; }
		}

		/// <summary>
		/// Gets or sets the operator to use when comparing the date.
		/// </summary>
		[ DefaultValue( AnalyzerNonTextOperator.EqualTo), 
		PropertyInfo("Operator", "The operator to use when comparing the date you specified with the image's date.", "Basic Settings", typeof(AnalyzerNonTextOperatorConverter), 1 )]
		public AnalyzerNonTextOperator Operator
		{
			get{ return _operator; }
			set{ _operator = value; }
		}

		/// <summary>
		/// Gets or sets the date.
		/// </summary>
		[PropertyInfo("Date", "The date to compare with the image's date.", "Basic Settings", null, 2 )]
		public DateTime Date
		{
			get{ return _date; }
			set{ _date = value; }
		}

		/// <summary>
		/// Do any pre-processing before calling the Analyze method
		/// </summary>
		public void PreProcessing()
		{
		}

		/// <summary>
		/// Analyzes the image and returns the answer.
		/// </summary>
		public override Enum Analyze( Bitmap bitmap, Region region )
		{
			// Passes the result of the typed Analyse through as an Enum so the workflow can handle
			// every analyzer the same way.
			return Analyse( bitmap, region );
		}

		public AnalyzerYesNo Analyse( Bitmap bitmap, Region region )
		{
			// Progress is reported as 0 here and 100 only after the comparison.
			PercentageChanged( 0 );
			MessageChanged("Analyzing...");

			// Stays today's date when the file path is unavailable or the date type matches no
			// case, so the comparison then runs against today.
			DateTime dateValue = DateTime.Today;
			FileInfo fi = null;

			if( _variables != null )
			{
				// File dates come from the source file's path held in this workflow variable, not
				// from the bitmap itself.
				IVariable var = _variables.FindByName("OriginalFullPath");
				if( var != null )
				{
					string file = var.Value.ToString();
					// Any exception from a malformed or unsupported path leaves fi null, so the
					// file-based dates fall back to today instead of failing the step.
					try{
						fi = new FileInfo( file );
					}catch( Exception ){
						fi = null;
					}
				}
			}

			// With no default case, an unknown date type keeps the today fallback.
			switch( _dateType )
			{
				case AnalyzeDateType.DateTaken:
					// Date taken is read from the bitmap's EXIF data and needs no file path.
					dateValue = ExifProperties.FormatExifDateTime( ExifProperties.GetImageProperty( bitmap, ExifPropertyTags.ExifDateTaken) );
					break;
				case AnalyzeDateType.DateCreated:
					if( fi != null )
					{
						dateValue = fi.CreationTime;
					}
					break;
				case AnalyzeDateType.DateModified:
					if( fi != null )
					{
						dateValue = fi.LastWriteTime;
					}
					break;
				case AnalyzeDateType.DateAccessed:
					if( fi != null )
					{
						dateValue = fi.LastAccessTime;
					}
					break;
			}

			// Strips the time of day so only calendar days are compared, e.g. 14:35:20.500 on a
			// day becomes 00:00:00.000 on that same day.
			dateValue = dateValue.Date;

			// The chosen date gets the same truncation, so a time stored with it cannot make
			// EqualTo fail for images from that day.
			DateTime compareDateValue = _date.Date;

			AnalyzerYesNo answer = EvaluateExpression( dateValue, _operator, compareDateValue );
			PercentageChanged( 100 );
			MessageChanged( string.Format("Result is: {0}", GetAnswerText(answer) ) );

			return answer;
		}

		/// <summary>
		/// Releases any resources held by this analyzer.
		/// </summary>
		public void Dispose()
		{
		}

		/// <summary>
		/// Do any post-processing after calling the Analyze method
		/// </summary>
		public void PostProcessing()
		{
		}

		/// <summary>
		/// Indicates if the properties are valid.
		/// </summary>
		/// <returns>Whether or not the properties are valid.</returns>
		public bool IsValid()
		{
			return true;
		}

		/// <summary>
		/// Makes and needed initializations before doing any work.
		/// </summary>
		public void Initialise()
		{			
		}

		/// <summary>
		/// Any custom variables must be created in this method and added to _variables.
		/// </summary>
		public void AddCustomVariables()
		{
			if( _variables != null )
			{
			}
		}
	}
}
