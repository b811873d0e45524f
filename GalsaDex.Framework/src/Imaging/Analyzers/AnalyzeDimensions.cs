#region Using Directives

using System;

using System.ComponentModel;

using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Enums;
using GalsaDex.Framework.WorkFlowManagement.Converters;

using GalsaDex.Framework.Common.PropertyInfo;

#endregion

namespace GalsaDex.Framework.Imaging.Analyzers
{
	/// <summary>
	/// Represents an image analyzer that analyze the image's dimension.
	/// </summary>
	[Serializable]
	public class AnalyzeDimensions : Imaging.ImageAnalyzer , Interfaces.Imaging.IImageAnalyzer , IDisposable
	{
		#region Public Properties

		/// <summary>
		/// Gets the name of this Image Analyzer.
		/// </summary>
		[PropertyInfo( "Name" , "The name of this image analyzer." , "Standard" , ( Type ) null )]
		public string Name
		{
			get
			{
				return "Examine Dimensions";
			}
		}

		/// <summary>
		/// Gets the description of this Image Analyzer.
		/// </summary>
		[PropertyInfo( "Description" , "A description of what this image analyzer action will do." , "Standard" , ( Type ) null )]
		public string Description
		{
			get
			{
				return "Analyzes the dimensions (width and height) of the image.";
			}
		}

		/// <summary>
		/// Gets the category of this Image Analyzer.
		/// </summary>
		[PropertyInfo( "Category Path" , "A suggested category of this image analyzer." , "Standard" , ( Type ) null )]
		public string CategoryPath
		{
			get
			{
				return "Size";
			}
		}

		#endregion

		#region Base Properties

		/// <summary>
		/// Gets the type of the answer.
		/// </summary>
		[Browsable( false )]
		public override Type AnswerType
		{
			get
			{
				return typeof( AnalyzerYesNo );
			}
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// The dimension to use for analysis.
		/// </summary>
		[DefaultValue( Dimension.Width ) ]
		[PropertyInfo( "Dimension" , "The image's dimension to compare to the value." , "Basic Settings" , typeof( Converters.DimensionConverter ) , 0 )]
		public Dimension Dimension
		{
			get
			{
				return _dimension;
			}
			set
			{
				_dimension = value;
			}
		}

		/// <summary>
		/// The comparison operator.
		/// </summary>
		[DefaultValue( AnalyzerOperator.EqualTo )]
		[PropertyInfo( "Operator" , "The operator to use when comparing the value with the image's dimensions." , "Basic Settings" , typeof( Framework.WorkFlowManagement.Converters.AnalyzerNonTextOperatorConverter ) , 1 )]
		public AnalyzerNonTextOperator Operator
		{
			get
			{
				return this._operator;
			}
			set
			{
				this._operator = value;
			}
		}

		/// <summary>
		/// The value to check the dimension against.
		/// </summary>
		[DefaultValue( 100 )]
		[PropertyInfo( "Value" , "The number of pixels to compare the image's dimensions with. Valid values are whole numbers greater than zero." , "Basic Settings" , ( Type ) null , 2 , 1d , int.MaxValue , 1d , "pixels_lowercase" )]
		public int Value
		{
			get
			{
				return _value;
			}
			set
			{
				// Zero and negative values are rejected with InvalidPropertyValueException, so the
				// setter guarantees Value is at least 1; this matches the range of 1 to
				// int.MaxValue declared in the PropertyInfo attribute.
				if( value < 1 )
				{
					throw new Framework.WorkFlowManagement.Exceptions.InvalidPropertyValueException( string.Format( "The value '{0}' is invalid, it must be a whole number greater than zero." , value.ToString() ) , this );
				}

				this._value = value;
			}
		}

		#endregion

		#region Private Vars

		/// <summary>
		/// Backing variable for Operator.
		/// </summary>
		private AnalyzerNonTextOperator _operator = AnalyzerNonTextOperator.EqualTo;

		/// <summary>
		/// Backing variable for Dimension.
		/// </summary>
		private Dimension _dimension = Dimension.Width;

		/// <summary>
		/// Backing variable for Value.
		/// </summary>
		private int _value = 100;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="AnalyzeDimensions"/> class.
		/// </summary>
		public AnalyzeDimensions( ) : base()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AnalyzeDimensions"/> class.
		/// </summary>
		public AnalyzeDimensions(int theValue , AnalyzerNonTextOperator theOperator , Dimension dimension ) : this()
		{
			// The constructor goes through the property setters, so an invalid value throws here
			// too, before Operator and Dimension are set.
			this.Value = theValue;
			this.Operator = theOperator;
			this.Dimension = dimension;
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Runs any pre-processing required before processing.
		/// </summary>
		public void PreProcessing()
		{
		}

		#region Base Overrides

		/// <summary>
		/// Analyze the bitmap using an image region.
		/// </summary>
		/// <param name="bitmap">The bitmap to analyze.</param>
		/// <param name="region">The image region to use.</param>
		/// <returns>The analysis answer.</returns>
		public override Enum Analyze( System.Drawing.Bitmap bitmap , System.Drawing.Region region )
		{
			// call our internal Analyse method, instead, and return the value

			return ( Analyse( bitmap , region ) );
		}

		#endregion

		/// <summary>
		/// Analyzes the bitmap using an image region.
		/// </summary>
		/// <param name="bitmap">The bitmap to analyze.</param>
		/// <param name="region">The image region to use.</param>
		/// <returns>The analysis answer.</returns>
		public AnalyzerYesNo Analyse( System.Drawing.Bitmap bitmap , System.Drawing.Region region )
		{
			PercentageChanged( 0 );
			MessageChanged( "Analyzing..." );

			// Starts at No, so a Dimension value outside the four handled cases yields No.
			AnalyzerYesNo answer = AnalyzerYesNo.No;

			if( this._dimension == Dimension.Width )
			{
				// A null bitmap throws at this point, even if the base class was set to pass nulls
				// through.
				answer = EvaluateExpression( bitmap.Width , _operator , _value );
			}
			else if( this._dimension == Dimension.Height )
			{
				answer = EvaluateExpression( bitmap.Height , _operator , _value );
			}
			else if( this._dimension == Dimension.WidthAndHeight )
			{
				AnalyzerYesNo answer1 = EvaluateExpression( bitmap.Width , _operator , _value );
				AnalyzerYesNo answer2 = EvaluateExpression( bitmap.Height , _operator , _value );

				// Both sides must pass. For example, with GreaterThan 100, a 200x50 picture gives
				// No, while the WidthOrHeight branch below gives Yes.
				if( answer1 == AnalyzerYesNo.Yes && answer2 == AnalyzerYesNo.Yes )
				{
					answer = AnalyzerYesNo.Yes;
				}
				else
				{
					answer = AnalyzerYesNo.No;
				}
			}
			else if( this._dimension == Dimension.WidthOrHeight )
			{
				AnalyzerYesNo answer1 = EvaluateExpression( bitmap.Width , _operator , _value );
				AnalyzerYesNo answer2 = EvaluateExpression( bitmap.Height , _operator , _value );

				if( answer1 == AnalyzerYesNo.Yes || answer2 == AnalyzerYesNo.Yes )
				{
					answer = AnalyzerYesNo.Yes;
				}
				else
				{
					answer = AnalyzerYesNo.No;
				}
			}

			// The result message is sent before progress reaches 100, so listeners see the answer
			// text by the time progress reports completion.
			MessageChanged( string.Format( "Result is: {0}" , GetAnswerText( answer ) ) );
			PercentageChanged( 100 );

			// return our answer

			return answer;
		}

		/// <summary>
		/// Performs tasks defined by the application or the resetting of unmanaged resources. See http://msdn.microsoft.com/en-us/library/system.idisposable.aspx
		/// </summary>
		public void Dispose()
		{
			// No-op
		}

		/// <summary>
		/// Runs any post-processing required after processing.
		/// </summary>
		public void PostProcessing()
		{
		}

		/// <summary>
		/// Checks if the object is valid.
		/// </summary>
		/// <returns>Wehther or not the object is valid.</returns>
		public bool IsValid()
		{
			return true;
		}

		/// <summary>
		/// Runs initial code when we are added to the container.
		/// </summary>
		public void Initialise()
		{
		}

		/// <summary>
		/// Adds custom varaibles to the variables list.
		/// </summary>
		public void AddCustomVariables()
		{
			if( this._variables != null )
			{
			}
		}

		#endregion
	}
}
