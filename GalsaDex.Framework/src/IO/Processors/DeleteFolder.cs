using System;
using System.ComponentModel;
using System.Xml.Serialization;

using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Common.UserInterfaceHints;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;
using GalsaDex.Framework.WorkFlowManagement.Processors;

namespace GalsaDex.Framework.IO.Processors
{
	/// <summary>
	/// The DeleteFolder class deletes a folder.
	/// </summary>
	[Serializable()]
	public class DeleteFolder : ProcessorWithPrePostSupport, IWorkFlowProcessor
	{
		#region Private Instance Variables
		private string _folderPath = "";
		#endregion

		#region Public Constructors
		/// <summary>
		/// Constructs a new DeleteFolder object with the default values. 
		/// </summary>
		public DeleteFolder()
		{
		}

		/// <summary>
		/// Constructs a new DeleteFolder object with the given values.
		/// </summary>
		/// <param name="folderPath">The folder path.</param>
		public DeleteFolder(string folderPath)
		{
			FolderPath = folderPath;
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// The name of this process.
		/// </summary>
		/// <value>
		/// The name.
		/// </value>
		[PropertyInfo("Name", "The name of this image procesing action.", @"Standard")]
		public string Name
		{
			get
			{
				return "Delete Folder";
			}
		}

		/// <summary>
		/// The description of this process.
		/// </summary>
		/// <value>
		/// The description.
		/// </value>
		[PropertyInfo("Description", "A description of what this image procesing action will do.", @"Standard")]
		public string Description
		{
			get
			{
				return "Deletes a given folder and all it's content.";
			}
		}

		[PropertyInfo("Category Path", "A suggested category of this image processing action.", @"Standard")]
		public string CategoryPath
		{
			get
			{
				return (@"Folders");
			}
		}

		/// <summary>
		/// The full path of the folder to delete.
		/// </summary>
		/// <value>
		/// The image path.
		/// </value>
		[PropertyInfo("Folder Path", "The full path of the file to delete.", "Basic Settings", null, 0, typeof(FolderPathHint))]
		public string FolderPath
		{
			get
			{
				return _folderPath;
			}
			set
			{
				_folderPath = value;
			}
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// This runs only when the before-processing option is set. Apply and PostProcessing are
		/// gated the same way by their own flags, so one step can delete before, during and after a
		/// run independently.
		/// </summary>
		public void PreProcessing()
		{
			if (_applyBeforeProcessing)
			{
				InternalApply();
			}
		}

		/// <summary>
		/// All code to perform the delete operation goes here. Only called if the EveryTime
		/// option is true.
		/// </summary>
		public override void Apply()
		{
			if (_applyEveryTime)
			{
				InternalApply();
			}
		}

		public void PostProcessing()
		{
			if (_applyAfterProcessing)
			{
				InternalApply();
			}
		}

		private void InternalApply()
		{			
			PercentageChanged(0);
			// Variable tags are resolved on every call, so each pre, per-item or post run deletes
			// whatever path the current variables produce.
			string folderPath = VariableUtils.ReplaceVariableTags(_folderPath, _variables);

			// First, we check that there is a folder path, we can't allow an empty on.
			if (folderPath.Length == 0)
			{
				ThrowException(new ProcessingException("Unable to delete the folder because the path is empty.", this));
			}

			try
			{
				MessageChanged("Deleting folder '" + folderPath + "'...");
				FileUtils.DeleteFolder(folderPath);
				MessageChanged("Deleted folder successfully");
			}
			catch (System.Exception ex)
			{
				// The underlying exception is kept as the inner exception, and its message is
				// added to the text so the reason shows without unwrapping it.
				ThrowException(new ProcessingException("Failed to delete folder '" + folderPath + "' because: " + ex.Message, this, ex));
			}
			// The progress report only reaches 100 if ThrowException returns rather than throwing.
			PercentageChanged(100);
		}
		
		/// <summary>
		/// Releases unmanaged and - optionally - managed resources
		/// </summary>
		public void Dispose()
		{
		}

		/// <summary>
		/// Check it all the settings are valid. Call this method before applying on a 
		/// Process Controller.
		/// </summary>
		public bool IsValid()
		{
			// This checks the raw setting, before variable substitution. A path that holds only
			// variable tags passes here and is checked again when the step is applied.
			if (_folderPath.Length == 0)
			{
				ThrowException(new InvalidOperationSettingsException("The folder path to delete cannot be left blank.", this));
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
		/// Adds all internal custom variables to the global variables list.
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
