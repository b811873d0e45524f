using System;
using System.ComponentModel;
using System.Drawing;
using GalsaDex.Framework.Imaging.IO;
using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Common.UserInterfaceHints;
using GalsaDex.Framework.Imaging.Converters;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Enums;

namespace GalsaDex.Framework.Imaging.Analyzers
{
	/// <summary>
	/// An image analyzer that checks the format of an image based on its original file extension.
	/// </summary>
	[Serializable]
	public class AnalyzeFormat : ImageAnalyzer, Interfaces.Imaging.IImageAnalyzer
	{
		#region Private Variables
		/// <summary>
		/// Starts as the lookup result for ".jpg" set in the constructor. It can be null if that
		/// lookup finds nothing, and IsValid and Analyse both report that case.
		/// </summary>
		private SupportedFormat _format = null;
		/// <summary>
		/// This one lookup supplies the default format and also maps the file's extension during
		/// Analyse, so both sides of the comparison come from the same source.
		/// </summary>
		private SupportedFormats _formats = new SupportedFormats();
		#endregion

		#region Constructor
		/// <summary>
		/// Creates a new AnalyzeFormat instance.
		/// </summary>
		public AnalyzeFormat() : base()
		{
			// Set default values.
			_format = _formats.GetSupportedFormat(".jpg");
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// The name of this image analyzer.
		/// </summary>
		[PropertyInfo("Name", "The name of this image analyzer.", "Standard", null)]
		public string Name
		{
			get
			{
				// Fixed text. It does not change with the selected format.
				return "Examine Image Format";
			}
		}

		/// <summary>
		/// A description of what this image analyzer action will do.
		/// </summary>
		[PropertyInfo("Description", "A description of what this image analyzer action will do.", "Standard", null)]
		public string Description
		{
			get
			{
				return "Checks the format of the image based on it's orginal file extension.";
			}
		}

		/// <summary>
		/// A suggested category of this image analyzer.
		/// </summary>
		[PropertyInfo("Category Path", "A suggested category of this image analyzer.", "Standard", null)]
		public string CategoryPath
		{
			get
			{
				return "General";
			}
		}

		/// <summary>
		/// The type of results that this image analyzer will be able to return.
		/// </summary>
		[Browsable(false)]
		public override Type AnswerType
		{
			get
			{
				// Must stay in step with the enum that Analyse returns, since callers use this
				// type to interpret the answer.
				return typeof(AnalyzerYesNo);
			}
		}

		/// <summary>
		/// The image format to check for.
		/// </summary>
		[PropertyInfo("Format", "The image format to check for.", "Basic Settings", typeof(SupportedFormatConverter), 0, typeof(FormatForOpeningHint))]
		public SupportedFormat Format
		{
			get
			{
				return _format;
			}
			set
			{
				// Null is accepted here. IsValid rejects it, and Analyse reports it when the
				// original format resolves.
				_format = value;
			}
		}
		#endregion

		#region IImageAnalyzer Members
		/// <summary>
		/// Called before processing starts.
		/// </summary>
		public void PreProcessing()
		{
			// Not used.
		}

		/// <summary>
		/// Called when the Processor needs to analyze the image.
		/// </summary>
		/// <param name="bitmap">The Bitmap image to analyze.</param>
		/// <param name="region">The region we need to analyze.</param>
		public override Enum Analyze(Bitmap bitmap, Region region)
		{
			// Hands off to the strongly typed Analyse, so callers that know the concrete analyzer
			// get AnalyzerYesNo without casting from Enum.
			return Analyse(bitmap, region);
		}

		/// <summary>
		/// Called when the Processor needs to analyze the image.
		/// </summary>
		/// <param name="bitmap">The Bitmap image to analyze.</param>
		/// <param name="region">The region we need to analyze.</param>
		public AnalyzerYesNo Analyse(Bitmap bitmap, Region region)
		{
			// Clear percentage.
			this.PercentageChanged(0);

			// Set Message.
			this.MessageChanged("Analyzing...");

			// Declare variable.
			AnalyzerYesNo result = AnalyzerYesNo.No;

			// Check for Variables.
			if (_variables != null)
			{
				// Define Variables.
				SupportedFormat orginalFormat = null;

				// Get Variable.
				IVariable fileVariable = _variables.FindByName("OriginalFullPath");

				// Check for existance.
				if (fileVariable != null)
				{
					// Get Filename.
					string orginalFilename = fileVariable.Value.ToString();

					// Get Extension.
					string orginalExtension = System.IO.Path.GetExtension(orginalFilename);

					// Get the original format.
					orginalFormat = _formats.GetSupportedFormat(orginalExtension);

					// Check for existance.
					if (orginalFormat != null)
					{
						// Check validity.
						if (_format != null)
						{
							// Yes only when both formats resolve and SupportedFormat.Equals
							// matches them. Every other path leaves result at No.
							if (_format.Equals(orginalFormat))
								result = AnalyzerYesNo.Yes;
						}
						else
							ThrowException(new AnalyzingException("Unable to analyze the file format because the format to check for has not been set.", this));
					}
					else
						ThrowException(new AnalyzingException("Unable to analyze the file format because the original file extension is not a supported image format.", this));
				}
				else
					ThrowException(new AnalyzingException("Unable to analyze the file format because the variable [OriginalFullPath] does not exist.", this));
			}
			else
				ThrowException(new AnalyzingException("Unable to analyze the file format because the variable store does not exist.", this));

			// Show message.
			this.MessageChanged(string.Format("Result is: {0}", GetAnswerText(result)));

			// Update progress.
			this.PercentageChanged(100);

			// Return results.
			return result;
		}
		#endregion

		#region IOperation Members
		/// <summary>
		/// Releases any resources before closing down.
		/// </summary>
		public void Dispose()
		{
			// Not used.
		}

		/// <summary>
		/// Called after processing has completed.
		/// </summary>
		public void PostProcessing()
		{
			// Not used.
		}

		/// <summary>
		/// Checks the validity of this operation properties chosen.
		/// </summary>
		public bool IsValid()
		{
			// Check that somehting has been set.
			if (_format == null)
				ThrowException(new InvalidOperationSettingsException("You must select a format to check against.", this));

			// Must be valid if we got here without an exception being thrown.
			return true;
		}


		/// <summary>
		/// Initialises this operation.
		/// </summary>
		public void Initialise()
		{
			// Not used.
		}
		#endregion

		#region Custom Variables
		/// <summary>
		/// Adds custom variables.
		/// </summary>
		public void AddCustomVariables()
		{
			// Check for null.
			if (_variables != null)
			{
			}
		}
		#endregion
	}
}
