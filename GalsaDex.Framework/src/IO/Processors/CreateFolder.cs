/*
 * A work-flow step that creates a folder from a path that may contain variable tags. The
 * base-class flags decide which of PreProcessing, Apply and PostProcessing actually acts. Each one
 * that acts calls InternalApply, which resolves the tags, creates the directory and reports
 * progress and messages through the base class. Failures are raised through ThrowException as
 * ProcessingException, while IsValid checks the unresolved setting and raises
 * InvalidOperationSettingsException.
 */
using System;
using System.IO;
using System.ComponentModel;
using GalsaDex.Framework.Common.Globalization;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;

namespace GalsaDex.Framework.IO.Processors
{
	[Serializable()]
	public class CreateFolder : ProcessorWithPrePostSupport, IWorkFlowProcessor
	{
		/// <summary>
		/// Starts empty so that the Length checks in IsValid and InternalApply work before a path
		/// is set.
		/// </summary>
		private string _path = "";

		public CreateFolder()
		{
		}

		public CreateFolder(string path)
		{
			this.Path				= path;
		}

		#region Properties
		[Common.PropertyInfo.PropertyInfo("Name", "The name of this image procesing action.", "Standard", null)]
		public string Name
		{
			get{ return "Create Folder"; }
		}

		[Common.PropertyInfo.PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard", null)]
		public string Description
		{
			get{ return "Creates a new folder based on the supplied path."; }
		}

		[Common.PropertyInfo.PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard", null)]
		public string CategoryPath
		{
			get { return "Folders"; }
		}

		[Common.PropertyInfo.PropertyInfo("Path", "The full path of the folder to create.", "Basic Settings", null, 0, typeof(Common.UserInterfaceHints.FolderPathHint))]
		public string Path
		{
			get { return _path; }
			set { _path = value; }
		}
		#endregion

		#region IWorkFlowProcessor Members

		public void PreProcessing()
		{
			if (this._applyBeforeProcessing)
			{
				this.InternalApply();
			}
		}

		public override void Apply()
		{
			if (this._applyEveryTime)
			{
				this.InternalApply();
			}
		}

		public void PostProcessing()
		{
			if (this._applyAfterProcessing)
			{
				this.InternalApply();
			}
		}
		#endregion

		#region Operation Methods
		private void InternalApply()
		{
			this.PercentageChanged(0);

			// Tags are replaced with the current values in _variables, so a path made only of tags
			// can resolve to an empty string here even though IsValid accepted it.
			string um_path = VariableUtils.ReplaceVariableTags(this._path, this._variables);

			//Check that we have the required variables
			if(um_path.Length == 0)
			{
				this.ThrowException(new ProcessingException("Unable to create a new folder because the path is empty.", this)); 
			}

			try
			{
				this.MessageChanged("Creating folder '" + um_path + "'...");
				// CreateDirectory also creates any missing parent folders and does nothing if the
				// folder already exists, so an existing folder still counts as success.
				System.IO.Directory.CreateDirectory(um_path);

				// Confirms the folder exists afterwards before reporting success.
				if(System.IO.Directory.Exists(um_path))
				{
					this.MessageChanged("Folder created successfully");
				}
				else
				{
					this.ThrowException(new ProcessingException("Unable to create the folder '" + um_path + "'", this)); 
				}
			}
			catch(Exception exc)
			{
				// The original exception is passed as the inner exception, and its message is
				// added to the text.
				this.ThrowException(new ProcessingException("Unable to create the folder '" + um_path + "' for the following reason: " + exc.Message, this, exc)); 
			}

			this.PercentageChanged(100);
		}

		#region IOperation Members

		public void Dispose()
		{
		}

		/// <summary>
		/// This checks the raw _path, before variable tags are resolved.
		/// </summary>
		public bool IsValid()
		{
			if(this._path.Length == 0)
			{
				this.ThrowException(new InvalidOperationSettingsException("The folder path to create cannot be left blank.", this)); 
			}

			return true;
		}

		public void Initialise()
		{
		}

		/// <summary>
		/// No custom variables are added for this step.
		/// </summary>
		public void AddCustomVariables()
		{
			if(this._variables != null)
			{
			}
		}
		#endregion
		#endregion
	}
}
